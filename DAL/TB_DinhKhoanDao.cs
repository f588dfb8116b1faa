using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_DinhKhoanDao : BaseDao<TB_DinhKhoan>
    {
        public TB_DinhKhoanDao(ISession session) : base(session) { }
        public TB_DinhKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
