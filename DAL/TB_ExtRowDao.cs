using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ExtRowDao : BaseDao<TB_ExtRow>
    {
        public TB_ExtRowDao(ISession session) : base(session) { }
        public TB_ExtRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The tax lines of one kind (Flag).</summary>
        public IList<TB_ExtRow> ListInput(string flag)
        {
            return session.CreateQuery("from TB_ExtRow where Flag = :flag order by NgayHoaDon, SoHoaDon")
                .SetString("flag", flag).List<TB_ExtRow>();
        }
    }
}
