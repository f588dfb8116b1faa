using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietTaiSanDao : BaseDao<DM_ChiTietTaiSan>
    {
        public DM_ChiTietTaiSanDao(ISession session) : base(session) { }
        public DM_ChiTietTaiSanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
