using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietLaiDao : BaseDao<DM_ChiTietLai>
    {
        public DM_ChiTietLaiDao(ISession session) : base(session) { }
        public DM_ChiTietLaiDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
