using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietHopDongDao : BaseDao<DM_ChiTietHopDong>
    {
        public DM_ChiTietHopDongDao(ISession session) : base(session) { }
        public DM_ChiTietHopDongDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
