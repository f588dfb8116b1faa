/*
 * Backs a report-definition form. It reads report headers, report items (ChiTieu), columns, column
 * values and definitions, plus accounts and detail groups for choosing sources, then saves or
 * deletes those records. Every DAO is built over one ISession opened in the constructor, so
 * entities loaded by one call stay tracked for later ones. GetallTBS_TCReportDefinition clears
 * that cache. Deletes run in explicit transactions, while saves leave commit handling to the DAO.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
namespace Daldadex.MVP
{
    public class ReportChiTietFormPresenter
    {
        private ISession normalSession;
        public ReportChiTietFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// Looks up one DMS_ChungTuReport by its code string Ma.
        /// </summary>
        public DMS_ChungTuReport GetReportDVMa(string Ma)
        {
            DMS_ChungTuReportDao dmct = new DMS_ChungTuReportDao(normalSession, null);

            return dmct.GetReportDVMa(Ma);

        }
        /// <summary>
        /// Both this method and GetReportReportCol take a report code and return all item or column
        /// rows for that report.
        /// </summary>
        public IList<TBS_TCReportChiTieus> GetReportChiTieusDVMaReport(string MaReport)
        {
            TBS_TCReportChiTieuDao dmctCTIEU = new TBS_TCReportChiTieuDao(normalSession, null);

            return dmctCTIEU.GetReportChiTieusDVMaReport(MaReport);

        }
        public IList<TBS_TCReportCols> GetReportReportCol(string MaReport)
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);

            return dmctCTIEU.GetReportReportCol(MaReport);

        }

        /// <summary>
        /// The DAO query can run up to three times: a null test, a count test and the fetch of
        /// element 0. A null result and an empty list both make the method return null.
        /// </summary>
        public TBS_TCReportColValues ReportChiTieuGroup(int IDChiTieu)
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            if (dmctCTIEU.ReportChiTieuGroup(IDChiTieu) != null && dmctCTIEU.ReportChiTieuGroup(IDChiTieu).Count > 0)
                return dmctCTIEU.ReportChiTieuGroup(IDChiTieu)[0];
            else
                return null;

        }

        /// <summary>
        /// Same null-or-empty pattern as ReportChiTieuGroup, keyed by column ID; returns the first
        /// match or null.
        /// </summary>
        public TBS_TCReportCols GetReportReportColDVIDCol(int IDCol)
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            if (dmctCTIEU.GetReportReportColDVIDCol(IDCol)!=null&&dmctCTIEU.GetReportReportColDVIDCol(IDCol).Count>0)
              return dmctCTIEU.GetReportReportColDVIDCol(IDCol)[0];
            else
                return null;
        }

        public IList<TBS_TCReportColValues> GetallTBS_TCReportColValues()
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            return dmctCTIEU.GetallTBS_TCReportColValues();

        }

        public IList<TBS_TCReportDefinitions> GetallTBS_TCReportDefinitions()
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            return dmctCTIEU.GetallTBS_TCReportDefinitions();
        }
        /// <summary>
        /// Clear detaches every entity the session holds, so the definition is read from the
        /// database rather than the session cache. Any entity loaded earlier through this presenter
        /// stops being tracked, and later changes to it are no longer flushed automatically.
        /// </summary>
        public TBS_TCReportDefinitions GetallTBS_TCReportDefinition(Guid IDD)
        {
            normalSession.Clear();
             TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            return dmctCTIEU.GetallTBS_TCReportDefinition(IDD);
        }
        /// <summary>
        /// Overload keyed by item ID, column ID and report code, unlike the parameterless version,
        /// which returns all definitions.
        /// </summary>
        public IList<TBS_TCReportDefinitions> GetallTBS_TCReportDefinitions(int IDChiTieu, int IDCol, string Mareport)
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            return dmctCTIEU.GetallTBS_TCReportDefinitions(IDChiTieu, IDCol, Mareport);
        }

        public IList<TBS_TCCachTinh> GetDaTa()
        {
            TBS_TCReportColDao dmctCTIEU = new TBS_TCReportColDao(normalSession, null);
            return dmctCTIEU.GetDaTa();

        }

        public IList<DM_TaiKhoan> GetTaiKhoan()
        {
            DM_TaiKhoanDao tkct = new DM_TaiKhoanDao(normalSession, null);
            return tkct.GetAll();
        }

        public IList<DM_TaiKhoanChiTiet> GetTaiKhoanChiTiet()
        {
            DM_TaiKhoanDao tkct = new DM_TaiKhoanDao(normalSession, null);

            return tkct.GetTaiKhoanChiTiet();
        }

        public IList<DMS_NhomChiTiet> ListFetchAccount()
        {
            DMS_NhomChiTietDao nhomCT = new DMS_NhomChiTietDao(normalSession, null);
            return nhomCT.ListFetchAccount();
        }

        /// <summary>
        /// The generic DAO is closed over DM_ChiTiet, so the entries come back already typed as
        /// DM_ChiTiet.
        /// </summary>
        public IList<DM_ChiTiet> getDanhMucByIDNhom(DMS_NhomChiTiet nhomChiTiet)
        {
            DM_ChiTietDao<DM_ChiTiet> dmct = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dmct.getDanhMucByIDNhom(nhomChiTiet);
        }


        /// <summary>
        /// This save and the other save methods below open no transaction here; commit handling is
        /// left to the DAO calls.
        /// </summary>
        public void SaveRowTion(TBS_TCReportDefinitions item)
        {
            TBS_TCReportColDao dmctct = new TBS_TCReportColDao(normalSession, null);

            dmctct.SaveRowTion(item);
        
        }

        public void Savelistrow(System.Collections.Generic.List<TBS_NCTColValue> list)
        {
            TBS_TCReportColDao dmctct = new TBS_TCReportColDao(normalSession, null);
            dmctct.Savelistrow(list);
        }

        public void SaveTBS_TCReportChiTieu(TBS_TCReportChiTieus ct)
        {
            TBS_TCReportChiTieuDao dmctct = new TBS_TCReportChiTieuDao(normalSession, null);

            dmctct.SaveTBS_TCReportChiTieu(ct);
        }


        /// <summary>
        /// Loads the TBS_NCTColValue rows for one row ID; a list in this form can be passed to
        /// DeleteNCTColValueTC.
        /// </summary>
        public System.Collections.Generic.List<TBS_NCTColValue> GetDaTaNctColVaLue(Guid IDRow)
        {
            TBS_TCReportColDao dmctct = new TBS_TCReportColDao(normalSession, null);
            return dmctct.GetDaTaNctColVaLue(IDRow);
        }

        /// <summary>
        /// All deletes share one transaction. If any DeleteNCTColValue throws, Commit is skipped
        /// and disposal rolls back the deletes already made for earlier items. An empty list
        /// commits an empty transaction.
        /// </summary>
        public void DeleteNCTColValueTC(System.Collections.Generic.List<TBS_NCTColValue> nctcol)
        {
            using (ITransaction trans=normalSession.BeginTransaction())
            {
                TBS_TCReportColDao dmctct = new TBS_TCReportColDao(normalSession, null);
                foreach (TBS_NCTColValue item in nctcol)
                {
                    dmctct.DeleteNCTColValue(item);
                }

                trans.Commit();
            
            }
        }
        public DMS_NhomChiTiet GetNhomChiTietDVID(Guid ID)
        {
            DMS_NhomChiTietDao dmct = new DMS_NhomChiTietDao(normalSession, null);

            return dmct.GetNhomChiTietDVID(ID);
        }

        public TBS_TCReportColValues GetTBS_TCReportColValuedvColRepCT(int IDCol, int IDChiTieu, string MaReport)
        {
            TBS_TCReportColDao dmct = new TBS_TCReportColDao(normalSession, null);
            return dmct.GetTBS_TCReportColValuedvColRepCT(IDCol, IDChiTieu, MaReport);
        }

        /// <summary>
        /// A value whose IDVL is Guid.Empty makes the method return before any transaction is
        /// opened, so nothing is sent to the DAO.
        /// </summary>
        public void DeLeTeTBS_TCReportColValue(TBS_TCReportColValues cvl)
        {
            TBS_TCReportColDao dmct = new TBS_TCReportColDao(normalSession, null);
            if (cvl.IDVL == Guid.Empty) return;
            using (ITransaction trans=normalSession.BeginTransaction())
            {
              dmct.DeLeTeTBS_TCReportColValue(cvl);
              trans.Commit();
            }
        }

        public void SaveTBS_TCReportColValue(TBS_TCReportColValues cvl)
        {
            TBS_TCReportColDao dmct = new TBS_TCReportColDao(normalSession, null);
            dmct.SaveTBS_TCReportColValue(cvl);
        }

        /// <summary>
        /// A throw from the DAO skips Commit, and disposing the transaction rolls the delete back.
        /// </summary>
        public void DeleteTBS_TCReportDefinition(TBS_TCReportDefinitions nctcol)
        {
            TBS_TCReportColDao dmct = new TBS_TCReportColDao(normalSession, null);
            using (ITransaction trans=normalSession.BeginTransaction())
            {
                dmct.DeleteTBS_TCReportDefinition(nctcol);
                trans.Commit();
            }
        }

    }
}
