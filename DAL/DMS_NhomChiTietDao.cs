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

        /// <summary>The asset catalogue items under the departments (parent items) with these codes.</summary>
        public IList<DM_ChiTiet> ListObjectDepartment(List<string> codes)
        {
            return session.CreateQuery(
                "from DM_ChiTietTaiSan t where t.Cha in (select d.ID from DM_ChiTiet d where d.Ma in (:codes)) order by t.Ma")
                .SetParameterList("codes", codes).List<DM_ChiTiet>();
        }
    }
}
