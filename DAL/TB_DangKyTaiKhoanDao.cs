/*
 * Reads and saves account registrations (TB_DangKyTaiKhoan), which link an account to a flag. Both
 * lookups filter by the account's IDTaiKhoan. Both save methods store their items one by one
 * inside a single Write callback.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_DangKyTaiKhoanDao : BaseDao<TB_DangKyTaiKhoan>
    {
        public TB_DangKyTaiKhoanDao(ISession session) : base(session) { }
        public TB_DangKyTaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The registrations of the account.</summary>
        public IList<TB_DangKyTaiKhoan> GetByIDTaiKhoan(DM_TaiKhoan tk)
        {
            return session.CreateQuery("from TB_DangKyTaiKhoan where DM_TaiKhoan.IDTaiKhoan = :id").SetGuid("id", tk.IDTaiKhoan).List<TB_DangKyTaiKhoan>();
        }

        /// <summary>The property registrations of the account.</summary>
        public IList<TB_DangKyTaiKhoan> GetDangKyTK(DM_TaiKhoan tk)
        {
            // Uses the same filter as GetByIDTaiKhoan, so it returns every registration of the
            // account.
            return session.CreateQuery("from TB_DangKyTaiKhoan where DM_TaiKhoan.IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).List<TB_DangKyTaiKhoan>();
        }

        public void SaveSelectDangKyTaiKhoan(IList<TB_DangKyTaiKhoan> items)
        {
            // An empty list stores nothing.
            Write(() => { foreach (TB_DangKyTaiKhoan item in items) Store(item); });
        }

        public void SaveDangKyTaiKhoan(List<TB_DangKyTaiKhoan> items)
        {
            // List<T> implements IList<T>, so the list is passed straight to
            // SaveSelectDangKyTaiKhoan.
            SaveSelectDangKyTaiKhoan(items);
        }
    }
}
