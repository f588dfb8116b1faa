using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChiTietRowDao : BaseDao<TB_ChiTietRow>
    {
        public TB_ChiTietRowDao(ISession session) : base(session) { }
        public TB_ChiTietRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
