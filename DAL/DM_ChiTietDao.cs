using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Metadata;

namespace Daldadex.DAL
{
    public class DM_ChiTietDao<T> : BaseDao<T>
    {
        public DM_ChiTietDao(ISession session) : base(session) { }
        public DM_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
        private ICriteria ItemCriteria()
        {
            return session.CreateCriteria(typeof(T));
        }

        /// <summary>The item (or row of the kind) with this ID, null when none.</summary>
        public T GetObjectByID(Guid id)
        {
            return session.Get<T>(id);
        }

        public T getDanhMucTheoID(Guid id)
        {
            return session.Get<T>(id);
        }

        /// <summary>The items of a group, in tree order (MaAo).</summary>
        public List<T> HGetByIDNhom(Guid idNhom)
        {
            return new List<T>(ItemCriteria().Add(Restrictions.Eq("IDNhom", idNhom)).AddOrder(Order.Asc("MaAo")).AddOrder(Order.Asc("Ma")).List<T>());
        }

        /// <summary>Every item, group by group in tree order.</summary>
        public IList<T> getDanhMucChiTiet()
        {
            return ItemCriteria().AddOrder(Order.Asc("IDNhom")).AddOrder(Order.Asc("MaAo")).List<T>();
        }

        public IList<T> getDanhMucDuaVaoID(Guid id)
        {
            return ItemCriteria().Add(Restrictions.Eq("ID", id)).List<T>();
        }

        public IList<T> getDanhMucByID(DM_ChiTiet ct)
        {
            return getDanhMucDuaVaoID(ct.ID);
        }

        /// <summary>The items with this code in the group, leaving out the item with this ID (the one edited).</summary>
        public IList<T> getDanhMucByMa(string ma, Guid idNhom, Guid id)
        {
            return ItemCriteria().Add(Restrictions.Eq("Ma", ma)).Add(Restrictions.Eq("IDNhom", idNhom))
                .Add(Restrictions.Not(Restrictions.Eq("ID", id))).List<T>();
        }

        /// <summary>The items of the group other than the one with this ID.</summary>
        public IList<T> getDanhMucByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return ItemCriteria().Add(Restrictions.Eq("IDNhom", nhom.ID)).Add(Restrictions.Not(Restrictions.Eq("ID", id)))
                .AddOrder(Order.Asc("MaAo")).List<T>();
        }

        /// <summary>The children of the item with this ID within the group.</summary>
        public IList<T> getDanhMucByMaCha(Guid id, DMS_NhomChiTiet nhom)
        {
            return ItemCriteria().Add(Restrictions.Eq("Cha", id)).Add(Restrictions.Eq("IDNhom", nhom.ID)).AddOrder(Order.Asc("MaAo")).List<T>();
        }

        /// <summary>The child nodes of the item with this ID.</summary>
        public IList<T> getNoDeDMChiTietByID(Guid id)
        {
            return ItemCriteria().Add(Restrictions.Eq("Cha", id)).AddOrder(Order.Asc("MaAo")).List<T>();
        }

        /// <summary>The top nodes of a group: its items without a parent.</summary>
        public IList<T> getNoDeDMChiTiet(Guid idNhom)
        {
            return ItemCriteria().Add(Restrictions.Eq("IDNhom", idNhom)).Add(Restrictions.IsNull("Cha")).AddOrder(Order.Asc("MaAo")).List<T>();
        }

        /// <summary>The parent of ct (empty when it has none).</summary>
        public IList<T> GetDMCTByID_MaCha(DM_ChiTiet ct)
        {
            if (ct.Cha == null)
                return new List<T>();
            return ItemCriteria().Add(Restrictions.Eq("ID", ct.Cha.Value)).List<T>();
        }

        /// <summary>The branch of the group whose MaAo starts with maAo: the item and the items under it, in tree order.</summary>
        public IList<T> GetCayThuMuc(string maAo, DMS_NhomChiTiet nhom)
        {
            return ItemCriteria().Add(Restrictions.Eq("IDNhom", nhom.ID)).Add(Restrictions.Like("MaAo", maAo, MatchMode.Start))
                .AddOrder(Order.Asc("MaAo")).List<T>();
        }

        public IList<T> LoadCayDMChiTiet(DM_ChiTiet ct, DMS_NhomChiTiet nhom)
        {
            return GetCayThuMuc(ct.MaAo, nhom);
        }

        /// <summary>The items of ct's group with the same MaAo as ct.</summary>
        public IList<T> GetDMChitietDVMaAo(DM_ChiTiet ct)
        {
            return ItemCriteria().Add(Restrictions.Eq("IDNhom", ct.IDNhom)).Add(Restrictions.Eq("MaAo", ct.MaAo)).List<T>();
        }

        public void SavelistDMCT(IList<T> items)
        {
            SaveKinds(items.Cast<DM_ChiTiet>());
        }

        public override List<T> SaveRow(T item)
        {
            SaveKinds(new[] { (DM_ChiTiet)(object)item });
            return GetAll();
        }

        /// <summary>Deletes the stored item with the ID of item, whatever its kind.</summary>
        public void DeleteDanhMuc(T item)
        {
            DeleteById(((DM_ChiTiet)(object)item).ID);
        }

        /// <summary>
        /// Recomputes MaAo for every item: its parent's MaAo followed by its place among its
        /// siblings (by STT, then Ma) in four digits, so MaAo orders each group as a tree and an
        /// item's MaAo begins every MaAo of its branch and no other.
        /// </summary>
        public void UpdateMaAoDanhMuc()
        {
            IList<DM_ChiTiet> all = session.CreateQuery("from DM_ChiTiet order by STT, Ma").List<DM_ChiTiet>();
            Dictionary<Guid, DM_ChiTiet> byId = all.ToDictionary(c => c.ID);
            ILookup<Guid?, DM_ChiTiet> children = all.ToLookup(c => c.Cha.HasValue && byId.ContainsKey(c.Cha.Value)
                && byId[c.Cha.Value].IDNhom == c.IDNhom ? c.Cha : null);
            Write(() =>
            {
                foreach (IGrouping<Guid, DM_ChiTiet> nhom in children[null].GroupBy(c => c.IDNhom))
                    SetMaAo(nhom.ToList(), "", children);
            });
        }

        private void SetMaAo(IList<DM_ChiTiet> siblings, string maAoCha, ILookup<Guid?, DM_ChiTiet> children)
        {
            for (int i = 0; i < siblings.Count; i++)
            {
                siblings[i].MaAo = maAoCha + (i + 1).ToString("D4");
                SetMaAo(children[siblings[i].ID].ToList(), siblings[i].MaAo, children);
            }
        }

        /// <summary>The catalogue items of a group.</summary>
        public List<T> getDanhMucByIDNhom(DMS_NhomChiTiet nhom)
        {
            return new List<T>(session.CreateCriteria(typeof(T)).Add(NHibernate.Criterion.Restrictions.Eq("IDNhom", nhom.ID))
                .AddOrder(NHibernate.Criterion.Order.Asc("Ma")).List<T>());
        }

        /// <summary>Every catalogue item of kind T, by code.</summary>
        public IList<T> ListDetail()
        {
            return session.CreateCriteria(typeof(T)).AddOrder(Order.Asc("Ma")).List<T>();
        }

        public void SaveList(IList<T> ll)
        {
            SaveAll(ll);
        }

        /// <summary>The items with these IDs.</summary>
        public IList<T> GetList(List<Guid> ids)
        {
            return session.CreateCriteria(typeof(T)).Add(Restrictions.In("ID", ids)).List<T>();
        }

        /// <summary>
        /// Stores items, plain or of a kind. The presenters store each item first as a plain DM_ChiTiet,
        /// to which a joined subclass cannot add its row: a row stored as another kind is deleted and
        /// the item stored again as its own. A plain item saved under the id of an item stored as a
        /// kind updates the stored item's plain fields.
        /// </summary>
        public void SaveKinds(IEnumerable<DM_ChiTiet> items)
        {
            Write(() =>
            {
                foreach (DM_ChiTiet item in items)
                {
                    DM_ChiTiet stored = session.Get<DM_ChiTiet>(item.ID);
                    if (stored != null && stored.GetType() != item.GetType())
                    {
                        if (item.GetType() == typeof(DM_ChiTiet))
                        {
                            IClassMetadata meta = session.SessionFactory.GetClassMetadata(typeof(DM_ChiTiet));
                            meta.SetPropertyValues(stored, meta.GetPropertyValues(item));
                            continue;
                        }
                        session.Delete(stored);
                        session.Flush();
                    }
                    Store(item);
                }
            });
        }
    }
}
