using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_TKThueDao : BaseDao<TB_TKThue>
    {
        public TB_TKThueDao(ISession session) : base(session) { }
        public TB_TKThueDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
