using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomChiTietDao : BaseDao<DMS_NhomChiTiet>
    {
        public DMS_NhomChiTietDao(ISession session) : base(session) { }
        public DMS_NhomChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The groups whose group type is TypeID.</summary>
        public IList<DMS_NhomChiTiet> ListType(int TypeID)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.DMS_NhomType.TypeID = :type order by n.STT, n.Ma")
                .SetParameter("type", TypeID).List<DMS_NhomChiTiet>();
        }

        /// <summary>The group that holds the catalogue item ID; null when there is none.</summary>
        public DMS_NhomChiTiet LoadNhomDVDanhMucCon(Guid ID)
        {
            return session.CreateQuery("select n from DMS_NhomChiTiet n, DM_ChiTiet c where c.ID = :id and n.ID = c.IDNhom")
                .SetParameter("id", ID).SetMaxResults(1).UniqueResult<DMS_NhomChiTiet>();
        }

        /// <summary>The groups linked to an account.</summary>
        public IList<DMS_NhomChiTiet> LoadNhomDVTaiKhoan()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID in (select l.IDNhomChiTiet from DM_TaiKhoanChiTiet l) order by n.STT, n.Ma")
                .List<DMS_NhomChiTiet>();
        }

        public DMS_NhomChiTiet LoadDMS_NhomChiTiet(Guid id)
        {
            return session.Get<DMS_NhomChiTiet>(id);
        }

        /// <summary>The groups whose code the tax code ms names (one code or several joined by commas).</summary>
        public IList<DMS_NhomChiTiet> ListTax(string ms)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Ma in (:ms) order by n.STT, n.Ma")
                .SetParameterList("ms", Array.ConvertAll(ms.Split(','), m => m.Trim())).List<DMS_NhomChiTiet>();
        }

        /// <summary>The parent groups (no Cha), ordered by their state.</summary>
        public IList<DMS_NhomChiTiet> GetNhomChaTheotrangThai()
        {
            return session.CreateQuery("from DMS_NhomChiTiet where Cha is null order by TrangThai, STT, Ma").List<DMS_NhomChiTiet>();
        }

        public DMS_NhomChiTiet GetNhomChiTietDVID(Guid id)
        {
            return session.Get<DMS_NhomChiTiet>(id);
        }

        public void SaveRowList(List<DMS_NhomChiTiet> list)
        {
            SaveAll(list);
        }

        /// <summary>The group whose code is NC5, or null.</summary>
        public DMS_NhomChiTiet LoadNhomTheoMaNC5()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Ma = :ma")
                .SetParameter("ma", "NC5").SetMaxResults(1).UniqueResult<DMS_NhomChiTiet>();
        }

        /// <summary>The parent (Cha) of the group with this ID; empty when it has none.</summary>
        public IList<DMS_NhomChiTiet> GetCha(Guid ID)
        {
            return session.CreateQuery("from DMS_NhomChiTiet p where p.ID = (select c.Cha from DMS_NhomChiTiet c where c.ID = :id)")
                .SetParameter("id", ID).List<DMS_NhomChiTiet>();
        }

        public DMS_NhomChiTiet LoadDMS_NhomCT(Guid ID)
        {
            return session.Get<DMS_NhomChiTiet>(ID);
        }

        public IList<DMS_NhomChiTiet> GetNhomCTKhacID(Guid id)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID <> :id order by n.STT")
                .SetParameter("id", id).List<DMS_NhomChiTiet>();
        }

        /// <summary>The groups whose parent (Cha) is ID.</summary>
        public IList<DMS_NhomChiTiet> LoadNhomTheoCha(Guid ID)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Cha = :cha order by n.STT")
                .SetParameter("cha", ID).List<DMS_NhomChiTiet>();
        }

        public IList<DMS_NhomChiTiet> LoadNhomDVCha(Guid ID)
        {
            return LoadNhomTheoCha(ID);
        }

        /// <summary>All groups with their group type.</summary>
        public IList<DMS_NhomChiTiet> ListFetchAll()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n left join fetch n.DMS_NhomType order by n.STT")
                .List<DMS_NhomChiTiet>();
        }

        /// <summary>The highest order number (STT) of the groups; 0 when there are none.</summary>
        public int LoadSTTMax()
        {
            return Convert.ToInt32(session.CreateQuery("select max(n.STT) from DMS_NhomChiTiet n").UniqueResult<object>() ?? 0);
        }

        public DMS_NhomChiTiet GetNhomCTTheoID(Guid id)
        {
            return session.Get<DMS_NhomChiTiet>(id);
        }

        /// <summary>All groups with their type, in order, for the closing-transfer settings.</summary>
        public IList<DMS_NhomChiTiet> GetAll11()
        {
            return ListFetchAll();
        }

        /// <summary>TypeID of the group type that holds the warehouses.</summary>
        public const int LoaiKho = 8;

        /// <summary>The groups linked to the account other than its warehouse groups.</summary>
        public IList<DMS_NhomChiTiet> GetListDetail(DM_TaiKhoan tk)
        {
            return ListByAccountAndType(tk, "<>");
        }

        /// <summary>The warehouse groups linked to the account.</summary>
        public IList<DMS_NhomChiTiet> GetListKho(DM_TaiKhoan tk)
        {
            return ListByAccountAndType(tk, "=");
        }

        private IList<DMS_NhomChiTiet> ListByAccountAndType(DM_TaiKhoan tk, string compare)
        {
            return session.CreateQuery("select g from DMS_NhomChiTiet g, DM_TaiKhoanChiTiet l where l.IDNhomChiTiet = g.ID and l.IDTaiKhoan = :tk and g.DMS_NhomType.TypeID " + compare + " :kho order by g.STT, g.Ma")
                .SetParameter("tk", tk.IDTaiKhoan).SetParameter("kho", LoaiKho).List<DMS_NhomChiTiet>();
        }

        /// <summary>The account-group links whose group exists.</summary>
        public IList<DM_TaiKhoanChiTiet> ListDetailFetch()
        {
            return session.CreateQuery("select tc from DM_TaiKhoanChiTiet tc, DMS_NhomChiTiet n where tc.IDNhomChiTiet = n.ID").List<DM_TaiKhoanChiTiet>();
        }

        /// <summary>The detail groups linked to the account, in their order.</summary>
        public IList<DMS_NhomChiTiet> GetNhomCTByIDTaiKhoan(DM_TaiKhoan tk)
        {
            return ListDetailByAccount(tk);
        }

        /// <summary>The detail groups linked to the account, in their order.</summary>
        public IList<DMS_NhomChiTiet> ListDetailByAccount(DM_TaiKhoan tk)
        {
            return session.CreateQuery(
                "from DMS_NhomChiTiet n where n.ID in (select l.IDNhomChiTiet from DM_TaiKhoanChiTiet l where l.IDTaiKhoan = :id) order by n.STT")
                .SetGuid("id", tk.IDTaiKhoan).List<DMS_NhomChiTiet>();
        }

        /// <summary>The detail groups linked to any of the accounts, in their order.</summary>
        public IList<DMS_NhomChiTiet> ListDetailByList(IList<DM_TaiKhoan> accounts)
        {
            List<Guid> ids = new List<Guid>();
            foreach (DM_TaiKhoan tk in accounts)
                ids.Add(tk.IDTaiKhoan);
            NHibernate.Criterion.DetachedCriteria linked = NHibernate.Criterion.DetachedCriteria.For<DM_TaiKhoanChiTiet>()
                .Add(NHibernate.Criterion.Restrictions.In("IDTaiKhoan", ids.ToArray()))
                .SetProjection(NHibernate.Criterion.Projections.Property("IDNhomChiTiet"));
            return session.CreateCriteria<DMS_NhomChiTiet>().Add(NHibernate.Criterion.Subqueries.PropertyIn("ID", linked))
                .AddOrder(NHibernate.Criterion.Order.Asc("STT")).List<DMS_NhomChiTiet>();
        }

        /// <summary>The catalogue items of the group, in code order.</summary>
        public IList<DM_ChiTiet> ListObjectByGroup(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DM_ChiTiet where IDNhom = :id order by Ma").SetGuid("id", nct.ID).List<DM_ChiTiet>();
        }

        /// <summary>Every group, in its order.</summary>
        public IList<DMS_NhomChiTiet> SelectAll()
        {
            return session.CreateQuery("from DMS_NhomChiTiet order by STT").List<DMS_NhomChiTiet>();
        }

        /// <summary>Every group with its group type fetched, in its order.</summary>
        public IList<DMS_NhomChiTiet> ListFetchAccount()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n left join fetch n.DMS_NhomType order by n.STT").List<DMS_NhomChiTiet>();
        }

        /// <summary>The asset catalogue items, in code order.</summary>
        public IList<DM_ChiTiet> ListObject()
        {
            return session.CreateQuery("from DM_ChiTietTaiSan order by Ma").List<DM_ChiTiet>();
        }

        /// <summary>The asset catalogue items under the departments (parent items) with these codes; empty when none is named.</summary>
        public IList<DM_ChiTiet> ListObjectDepartment(List<string> codes)
        {
            if (codes.Count == 0) return new List<DM_ChiTiet>();
            return session.CreateQuery(
                "from DM_ChiTietTaiSan t where t.Cha in (select d.ID from DM_ChiTiet d where d.Ma in (:codes)) order by t.Ma")
                .SetParameterList("codes", codes).List<DM_ChiTiet>();
        }
    }
}
