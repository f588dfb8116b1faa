using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietCongNoDao : BaseDao<DM_ChiTietCongNo>
    {
        public DM_ChiTietCongNoDao(ISession session) : base(session) { }
        public DM_ChiTietCongNoDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
