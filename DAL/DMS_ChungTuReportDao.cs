using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_ChungTuReportDao : BaseDao<DMS_ChungTuReport>
    {
        public DMS_ChungTuReportDao(ISession session) : base(session) { }
        public DMS_ChungTuReportDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
