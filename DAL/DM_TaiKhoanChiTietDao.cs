/*
 * Reads and writes DM_TaiKhoanChiTiet rows, which link accounts (IDTaiKhoan) to detail groups
 * (IDNhomChiTiet). Most queries filter on one side of that link and return the rows or entities on
 * the other side. The account and group queries use an "in" subquery over the link table, so an
 * entity comes back once even when several link rows match it.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanChiTietDao : BaseDao<DM_TaiKhoanChiTiet>
    {
        public DM_TaiKhoanChiTietDao(ISession session) : base(session) { }
        public DM_TaiKhoanChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void SaveListTK(IList<DM_TaiKhoanChiTiet> item)
        {
            SaveAll(item);
        }

        /// <summary>The detail groups linked to the account.</summary>
        public List<DMS_NhomChiTiet> ListLikeAccount(DM_TaiKhoan tk)
        {
            // Returns the groups linked to the account, ordered by STT rather than by code.
            return new List<DMS_NhomChiTiet>(session.CreateQuery("from DMS_NhomChiTiet n where n.ID in (select tc.IDNhomChiTiet from DM_TaiKhoanChiTiet tc where tc.IDTaiKhoan = :id) order by n.STT")
                .SetGuid("id", tk.IDTaiKhoan).List<DMS_NhomChiTiet>());
        }

        /// <summary>Every account-group link.</summary>
        public IList<DM_TaiKhoanChiTiet> ListAllFetch()
        {
            return GetAll();
        }

        /// <summary>The group links of the account.</summary>
        public List<DM_TaiKhoanChiTiet> ListDetailAccount(DM_TaiKhoan tk)
        {
            // Overloaded by argument type: with an account it filters on IDTaiKhoan and copies the
            // rows into a new List; the group overload filters on IDNhomChiTiet and returns
            // NHibernate's IList as is.
            return new List<DM_TaiKhoanChiTiet>(session.CreateQuery("from DM_TaiKhoanChiTiet where IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).List<DM_TaiKhoanChiTiet>());
        }

        /// <summary>The account links of the group.</summary>
        public IList<DM_TaiKhoanChiTiet> ListDetailAccount(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DM_TaiKhoanChiTiet where IDNhomChiTiet = :id")
                .SetGuid("id", nct.ID).List<DM_TaiKhoanChiTiet>();
        }

        /// <summary>The accounts linked to the group, in code order.</summary>
        public IList<DM_TaiKhoan> GetByGroup(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery(
                "from DM_TaiKhoan a where a.IDTaiKhoan in (select l.IDTaiKhoan from DM_TaiKhoanChiTiet l where l.IDNhomChiTiet = :id) order by a.Ma")
                .SetGuid("id", nct.ID).List<DM_TaiKhoan>();
        }

        /// <summary>Deletes every account-group link.</summary>
        public void DelAll()
        {
            // Has no where clause, so it clears every link for all accounts and groups, not just
            // those of one account.
            Write(() => session.CreateQuery("delete from DM_TaiKhoanChiTiet").ExecuteUpdate());
        }

        /// <summary>The other accounts that share a detail group with the account, in code order.</summary>
        public List<DM_TaiKhoan> ListGroupAccount(DM_TaiKhoan tk)
        {
            // Works in two steps: the inner query collects tk's groups, and the outer one collects
            // every account linked to any of them, minus tk itself. For example, with A and B in
            // G1 and C only in G2, passing A returns just B.
            return new List<DM_TaiKhoan>(session.CreateQuery(
                "from DM_TaiKhoan a where a.IDTaiKhoan <> :id and a.IDTaiKhoan in (select l.IDTaiKhoan from DM_TaiKhoanChiTiet l where l.IDNhomChiTiet in (select m.IDNhomChiTiet from DM_TaiKhoanChiTiet m where m.IDTaiKhoan = :id)) order by a.Ma")
                .SetGuid("id", tk.IDTaiKhoan).List<DM_TaiKhoan>());
        }
    }
}
