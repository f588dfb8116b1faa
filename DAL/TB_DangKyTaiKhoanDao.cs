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
    }
}
