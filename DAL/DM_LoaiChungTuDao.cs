using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuDao : BaseDao<DM_LoaiChungTu>
    {
        public DM_LoaiChungTuDao(ISession session) : base(session) { }
        public DM_LoaiChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
