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

        /// <summary>The detail groups linked to the account with this code.</summary>
        public IList<DMS_NhomChiTiet> ListTax(string ms)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID in (select tc.IDNhomChiTiet from DM_TaiKhoanChiTiet tc, DM_TaiKhoan tk where tc.IDTaiKhoan = tk.IDTaiKhoan and tk.Ma = :ma) order by n.STT")
                .SetString("ma", ms).List<DMS_NhomChiTiet>();
        }

        /// <summary>The account-group links whose group exists.</summary>
        public IList<DM_TaiKhoanChiTiet> ListDetailFetch()
        {
            return session.CreateQuery("select tc from DM_TaiKhoanChiTiet tc, DMS_NhomChiTiet n where tc.IDNhomChiTiet = n.ID").List<DM_TaiKhoanChiTiet>();
        }
    }
}
