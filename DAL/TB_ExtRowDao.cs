using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ExtRowDao : BaseDao<TB_ExtRow>
    {
        public TB_ExtRowDao(ISession session) : base(session) { }
        public TB_ExtRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
