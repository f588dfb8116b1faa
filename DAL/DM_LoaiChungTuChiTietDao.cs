using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuChiTietDao : BaseDao<DM_LoaiChungTuChiTiet>
    {
        public DM_LoaiChungTuChiTietDao(ISession session) : base(session) { }
        public DM_LoaiChungTuChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
