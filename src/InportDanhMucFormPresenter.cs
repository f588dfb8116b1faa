/*
 * Supports importing catalog data. It reads account groups, detail catalogs, accounts and units,
 * and saves whole lists of detail records of several kinds. The constructor opens a single
 * ISession, and each method builds a new DAO over it, so a list that is read here and later saved
 * goes through the same session. Save methods hand a whole list to the DAO in one call and leave
 * per-item handling to the DAO. The account methods pass stateSession as the DAO's second
 * argument, while the others pass null.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class InportDanhMucFormPresenter
    {
        #region variables

        private ISession normalSession;
        private IStatelessSession stateSession;

        #endregion variables

        #region contructors

        /// <summary>
        /// init
        /// </summary>
        public InportDanhMucFormPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
        }

        #endregion contructors

        #region ListFetchAccount

        ///USE
        public IList<DMS_NhomChiTiet> ListFetchAccount()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.ListFetchAccount();
        }
        #endregion ListFetchAccount

        #region Load type of Account
        /// <summary>
        ///Load type of Account
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public DMS_NhomChiTiet LoadDMS_NhomType(Guid ID)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.LoadDMS_NhomChiTiet(ID);
        }
        #endregion Load type of Account

        #region save list
        public void SavelistDMCT(IList<DM_ChiTiet> lstct)
        {
            // The generic DAO is closed over DM_ChiTiet itself, which is the same instantiation
            // that getDanhMucChiTiet reads with.
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            dao.SavelistDMCT(lstct);
        }
        #endregion

        #region SaveChiTietCongNo
        public void SaveRowListCN(IList<DM_ChiTietCongNo> listcn)
        {
            DM_ChiTietCongNoDao dao = new DM_ChiTietCongNoDao(normalSession, null);
            dao.SaveRowListCN(listcn);
        }
        #endregion

        #region region save list chi tiet vat tu
        /// <summary>
        /// This method and the three after it share one pattern: each passes a List of one detail
        /// type to that type's own DAO in a single call, with no transaction begun here.
        /// </summary>
        public void SaveListChiTietVatTu(List<DM_ChiTietVatTu> lstvt)
        {
            DM_ChiTietVatTuDao dao = new DM_ChiTietVatTuDao(normalSession, null);
            dao.SaveListChiTietVatTu(lstvt);
        }
        public void SaveListChiTietTaiSan(List<DM_ChiTietTaiSan> lstts)
        {
            DM_ChiTietTaiSanDao dao = new DM_ChiTietTaiSanDao(normalSession, null);
            dao.SaveListChiTietTaiSan(lstts);
        }
        public void SaveListChiTietHopDong(List<DM_ChiTietHopDong> lsthd)
        {
            DM_ChiTietHopDongDao dao = new DM_ChiTietHopDongDao(normalSession, null);
            dao.SaveListChiTietHopDong(lsthd);
        }
        public void SaveListChiTietLai(List<DM_ChiTietLai> lstlai)
        {
            DM_ChiTietLaiDao dao = new DM_ChiTietLaiDao(normalSession, null);
            dao.SaveListChiTietLai(lstlai);
        }
        #endregion 
        public IList<DM_ChiTiet> getDanhMucChiTiet()
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            return dao.getDanhMucChiTiet();
        }

        public List<DM_TaiKhoan> GetAccountList()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession,stateSession);
            return dao.GetAll();
        }

        public DM_TaiKhoan saveRow(DM_TaiKhoan item)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, stateSession);
            // Unlike savelistRow, this method passes the DAO's result back to the caller, so
            // callers receive whatever saveRow returns for item.
            return dao.saveRow(item);
        }

        public void savelistRow(List<DM_TaiKhoan> lsttk)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, stateSession);
            // Saves the whole account list in one DAO call; no transaction is opened at this
            // level, so any grouping of the writes is left to the DAO.
            dao.savelistRow(lsttk);
        }

        #region Group DVT
        public List<DM_DVT> GetAllDVT()
        {
            DM_DVTDao dao = new DM_DVTDao(normalSession, null);
            // Reads units through GetAllUnit; SaveListDVT below writes through the same DAO type
            // and the same session.
            return dao.GetAllUnit();
        }
        public void SaveListDVT(List<DM_DVT> lstdvt)
        {
            DM_DVTDao dao = new DM_DVTDao(normalSession, null);
             dao.SaveListDVT(lstdvt);
        }
        #endregion Group DVT
    }
}
