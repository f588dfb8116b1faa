/*
 * Reads and saves DMS_ChungTuReport records and the DM_LoaiChungTuReport links that attach voucher
 * kinds to a report, through one regular session opened in the constructor. The form loads the
 * report list and the voucher kinds, lets the user edit the links, and then saves them. Removing
 * links by ID is the only step here that runs inside a transaction.
 */
using System;
using System.Collections.Generic;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Entity;
using NHibernate.Criterion;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class ResgisterVoucherFormPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;
        public ResgisterVoucherFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }
        public DMS_ChungTuReport GetTypeReport(DMS_ChungTuReport lct)
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            // Looks the report up again by lct.ID, so the returned object comes from the session
            // rather than being the caller's instance. The second argument is passed to the DAO
            // unchanged.
            return dao.GetById(lct.ID, true);
        }

        public List<DMS_ChungTuReport> GetAllReport()
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            return dao.GetAllChungTuReport();
        }

        public IList<DM_LoaiChungTuReport> GetReport(DMS_ChungTuReport loaiCT)
        {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession,null);
            return dao.GetCTReport(loaiCT);
        }

        public List<DM_LoaiChungTu> GetTypeVocher()
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession,stateSession);
            return dao.GetAllTypeVourcher();
        }

        public void SaveListReportCT(IList<DM_LoaiChungTuReport> item){
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            dao.SaveAll(item);
        }

        public void DeleteLCTReport(Guid ID){
            // The commit applies the delete of the rows matched by ID. If DeleteByIdDMReport
            // throws, disposing the transaction rolls the delete back.
            using (ITransaction transaction = normalSession.BeginTransaction()){
                DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
                dao.DeleteByIdDMReport(ID);
                transaction.Commit();
            }
        }

        public void SaveRow(DMS_ChungTuReport item) {
            DMS_ChungTuReportDao dao = new DMS_ChungTuReportDao(normalSession, null);
            dao.SaveRow(item);
        }
    }
}
