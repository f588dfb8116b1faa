using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_HistoryDataDao : BaseDao<TB_HistoryBackup>
    {
        public TB_HistoryDataDao(ISession session) : base(session) { }
        public TB_HistoryDataDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
