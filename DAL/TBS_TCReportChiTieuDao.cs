/*
 * Reads and saves report lines (TBS_TCReportChiTieus) through the NHibernate session that BaseDao
 * provides. Reading returns every line with one report code, sorted by STT. Saving passes the item
 * to Store inside a Write callback.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TBS_TCReportChiTieuDao : BaseDao<TBS_TCReportChiTieus>
    {
        public TBS_TCReportChiTieuDao(ISession session) : base(session) { }
        public TBS_TCReportChiTieuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The lines of a report, in order.</summary>
        public IList<TBS_TCReportChiTieus> GetReportChiTieusDVMaReport(string maReport)
        {
            // The code is bound as a parameter. A code that no line carries gives an empty list,
            // not null.
            return session.CreateQuery("from TBS_TCReportChiTieus where MaReport = :ma order by STT").SetParameter("ma", maReport).List<TBS_TCReportChiTieus>();
        }

        public void SaveTBS_TCReportChiTieu(TBS_TCReportChiTieus item)
        {
            Write(() => Store(item));
        }
    }
}
