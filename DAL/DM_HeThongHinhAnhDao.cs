using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_HeThongHinhAnhDao : BaseDao<DM_HeThongHinhAnh>
    {
        public DM_HeThongHinhAnhDao(ISession session) : base(session) { }
        public DM_HeThongHinhAnhDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
