using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_UserDao : BaseDao<TB_User>
    {
        public TB_UserDao(ISession session) : base(session) { }
        public TB_UserDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
