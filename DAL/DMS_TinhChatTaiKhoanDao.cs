using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_TinhChatTaiKhoanDao : BaseDao<DMS_TinhChatTaiKhoan>
    {
        public DMS_TinhChatTaiKhoanDao(ISession session) : base(session) { }
        public DMS_TinhChatTaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
