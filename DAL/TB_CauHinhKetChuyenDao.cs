using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_CauHinhKetChuyenDao : BaseDao<TB_CauHinhKetChuyen>
    {
        public TB_CauHinhKetChuyenDao(ISession session) : base(session) { }
        public TB_CauHinhKetChuyenDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }
    }
}
