using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomChiTietDao : BaseDao<DMS_NhomChiTiet>
    {
        public DMS_NhomChiTietDao(ISession session) : base(session) { }
        public DMS_NhomChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
