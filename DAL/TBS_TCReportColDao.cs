using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TBS_TCReportColDao : BaseDao<TBS_TCReportCols>
    {
        public TBS_TCReportColDao(ISession session) : base(session) { }
        public TBS_TCReportColDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
