using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TBS_TCReportChiTieuDao : BaseDao<TBS_TCReportChiTieus>
    {
        public TBS_TCReportChiTieuDao(ISession session) : base(session) { }
        public TBS_TCReportChiTieuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
