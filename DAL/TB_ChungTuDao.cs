using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChungTuDao : BaseDao<TB_ChungTu>
    {
        public TB_ChungTuDao(ISession session) : base(session) { }
        public TB_ChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
