using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietDao<T> : BaseDao<T>
    {
        public DM_ChiTietDao(ISession session) : base(session) { }
        public DM_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
