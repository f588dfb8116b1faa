using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_TuyChonDao : BaseDao<DMS_TuyChon>
    {
        public DMS_TuyChonDao(ISession session) : base(session) { }
        public DMS_TuyChonDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
