using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_ChungTuReportDao : BaseDao<DMS_ChungTuReport>
    {
        public DMS_ChungTuReportDao(ISession session) : base(session) { }
        public DMS_ChungTuReportDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public DMS_ChungTuReport GetChungTuDVID(Guid ID)
        {
            return session.Get<DMS_ChungTuReport>(ID);
        }

        /// <summary>The reports shown in the menu (An false), in their order.</summary>
        public IList<DMS_ChungTuReport> ListReport()
        {
            return session.CreateQuery("from DMS_ChungTuReport r where r.An = :an order by r.STT")
                .SetParameter("an", false).List<DMS_ChungTuReport>();
        }

        /// <summary>Every report book, hidden ones too, in their order.</summary>
        public IList<DMS_ChungTuReport> GetSoSach()
        {
            return session.CreateQuery("from DMS_ChungTuReport r order by r.STT").List<DMS_ChungTuReport>();
        }

        /// <summary>The voucher types that group reports (named by a report's Nhom).</summary>
        public IList<DM_LoaiChungTu> GetNhomReport()
        {
            return session.CreateQuery("from DM_LoaiChungTu l where l.ID in (select r.Nhom from DMS_ChungTuReport r) order by l.STT")
                .List<DM_LoaiChungTu>();
        }
    }
}
