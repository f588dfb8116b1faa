using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanDao : BaseDao<DM_TaiKhoan>
    {
        public DM_TaiKhoanDao(ISession session) : base(session) { }
        public DM_TaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Every account-detail-group link.</summary>
        public IList<DM_TaiKhoanChiTiet> GetTaiKhoanChiTiet()
        {
            return session.CreateQuery("from DM_TaiKhoanChiTiet").List<DM_TaiKhoanChiTiet>();
        }
    }
}
