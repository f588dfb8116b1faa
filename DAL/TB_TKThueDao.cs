/*
 * Lists the saved VAT return of one month, sorted by line code, through the session that BaseDao
 * holds. ToKhai_Thue reads the previous month's return this way to fill line [22].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Linq;

namespace Daldadex.DAL
{
    public class TB_TKThueDao : BaseDao<TB_TKThue>
    {
        public TB_TKThueDao(ISession session) : base(session) { }
        public TB_TKThueDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The saved return of the month: one row per line code.</summary>
        public List<TB_TKThue> ListToKhaiThue(int thang, int nam)
        {
            // A month with no saved return gives an empty list.
            return session.Query<TB_TKThue>().Where(t => t.Thang == thang && t.Nam == nam).OrderBy(t => t.Ma).ToList();
        }
    }
}
