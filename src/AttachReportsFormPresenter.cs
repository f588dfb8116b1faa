/*
 * Serves a form that links report entries to a voucher type (DM_LoaiChungTu). It reloads a type,
 * lists DMS_ChungTuReport rows and the DM_LoaiChungTuReport rows for a type, and saves or deletes
 * them. Each method builds a new DAO over the one ISession opened in the constructor, so every
 * call shares that session's cached entities. Only the delete opens an explicit transaction.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
namespace Daldadex.MVP
{
    public class AttachReportsFormPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;

        public AttachReportsFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// Reloads the type by its ID instead of returning the object passed in, so the caller gets
        /// the instance tracked by this presenter's session.
        /// </summary>
        public DM_LoaiChungTu GetTypeVoucher(DM_LoaiChungTu lct)
        {
           DM_LoaiChungTuDao lctdao = new DM_LoaiChungTuDao(normalSession, null);
            return lctdao.GetById(lct.ID, true);
        }
        public List<DMS_ChungTuReport> GetAllReport()
        {

            DMS_ChungTuReportDao dmct = new DMS_ChungTuReportDao(normalSession, null);

            return dmct.GetAllChungTuReport();
        }

        public IList<DM_LoaiChungTuReport> GetDetailReport(DM_LoaiChungTu loaiCT)
        {
            DMS_ChungTuReportDao ctdao = new DMS_ChungTuReportDao(normalSession, null);
            return ctdao.GetDetailCTReport(loaiCT);
        }

        /// <summary>
        /// The whole list goes to SaveAll in one call, and no transaction is opened here, so
        /// whether the rows are stored is decided inside SaveAll.
        /// </summary>
        public void SaveListReportCT(IList<DM_LoaiChungTuReport> item)
        {
            DMS_ChungTuReportDao ctdao = new DMS_ChungTuReportDao(normalSession, null);
            ctdao.SaveAll(item);
        }

        public void SaveAccountReportCT(DMS_ChungTuReport item)
        {
            DMS_ChungTuReportDao ctdao = new DMS_ChungTuReportDao(normalSession, null);
            ctdao.SaveRow(item);
        }

        /// <summary>
        /// If DeleteByIdDMReport throws, Commit is never reached and disposing the transaction
        /// rolls it back, so nothing is deleted.
        /// </summary>
        public void DeleteLCTReport(Guid ID)
        {
            using (ITransaction trans=normalSession.BeginTransaction())
            {
                DMS_ChungTuReportDao ctdao = new DMS_ChungTuReportDao(normalSession, null);
                ctdao.DeleteByIdDMReport(ID);
                trans.Commit();
            }
        }
        public List<DMS_TuyChon> LoadLayoutGrid()
        {
            DMS_TuyChonDao tuychondao = new DMS_TuyChonDao(normalSession, stateSession);
            // The GUID is hard-coded, so every call reads the DMS_TuyChon rows for the same
            // record.
            return tuychondao.GetOptionById(new Guid("ebb37b68-fd9e-4230-a07e-825f5f315c56"));
        }
    }
}
