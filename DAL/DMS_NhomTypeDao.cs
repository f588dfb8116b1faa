using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomTypeDao : BaseDao<DMS_NhomType>
    {
        public DMS_NhomTypeDao(ISession session) : base(session) { }
        public DMS_NhomTypeDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
