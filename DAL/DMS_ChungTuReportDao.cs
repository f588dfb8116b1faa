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

        public List<DMS_ChungTuReport> GetAllChungTuReport()
        {
            return new List<DMS_ChungTuReport>(session.CreateQuery("from DMS_ChungTuReport order by STT, Ma").List<DMS_ChungTuReport>());
        }

        /// <summary>The report links of a voucher type.</summary>
        public IList<DM_LoaiChungTuReport> GetDetailCTReport(DM_LoaiChungTu lct)
        {
            return session.CreateQuery("from DM_LoaiChungTuReport where IDLoaiChungTu = :id").SetParameter("id", lct.ID).List<DM_LoaiChungTuReport>();
        }

        /// <summary>The voucher-type links of a report.</summary>
        public IList<DM_LoaiChungTuReport> GetCTReport(DMS_ChungTuReport report)
        {
            return session.CreateQuery("from DM_LoaiChungTuReport where IDReport = :id").SetParameter("id", report.ID).List<DM_LoaiChungTuReport>();
        }

        /// <summary>Stores every link of the list.</summary>
        public void SaveAll(IList<DM_LoaiChungTuReport> items)
        {
            Write(() => { foreach (DM_LoaiChungTuReport item in items) Store(item); });
        }

        /// <summary>Deletes one voucher-type/report link by its ID.</summary>
        public void DeleteByIdDMReport(Guid id)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuReport where ID = :id").SetParameter("id", id).ExecuteUpdate());
        }

        /// <summary>The reports linked to a hidden voucher type.</summary>
        public IList<DMS_ChungTuReport> GetChungTuDV_Loai_An()
        {
            return session.CreateQuery("from DMS_ChungTuReport r where r.ID in (select l.IDReport from DM_LoaiChungTuReport l, DM_LoaiChungTu t where l.IDLoaiChungTu = t.ID and t.An = :an) order by r.STT, r.Ma")
                .SetParameter("an", true).List<DMS_ChungTuReport>();
        }

        /// <summary>The report books: reports filed under a group (Nhom, a voucher type).</summary>
        public IList<DMS_ChungTuReport> GetSoSach()
        {
            return session.CreateQuery("from DMS_ChungTuReport where Nhom is not null order by STT, Ma").List<DMS_ChungTuReport>();
        }

        /// <summary>The report with this code, or null.</summary>
        public DMS_ChungTuReport GetReportDVMa(string ma)
        {
            return session.CreateQuery("from DMS_ChungTuReport where Ma = :ma").SetParameter("ma", ma).SetMaxResults(1).UniqueResult<DMS_ChungTuReport>();
        }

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

        /// <summary>The voucher types that group reports (named by a report's Nhom).</summary>
        public IList<DM_LoaiChungTu> GetNhomReport()
        {
            return session.CreateQuery("from DM_LoaiChungTu l where l.ID in (select r.Nhom from DMS_ChungTuReport r) order by l.STT")
                .List<DM_LoaiChungTu>();
        }
    }
}
