using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietVatTuDao : BaseDao<DM_ChiTietVatTu>
    {
        public DM_ChiTietVatTuDao(ISession session) : base(session) { }
        public DM_ChiTietVatTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
