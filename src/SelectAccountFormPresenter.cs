/*
 * Forwards lookups and writes of DM_TaiKhoan, DM_LoaiChungTu, DMS_TinhChatTaiKhoan,
 * DM_LoaiChungTuTK and TB_DangKyTaiKhoan data to DAO classes. Each instance opens its own ISession
 * and IStatelessSession; every method wraps the shared ISession in a new DAO, and only the two
 * save methods pass the stateless session too. The two delete methods run inside transactions
 * opened here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class SelectAccountFormPresenter
    {
        ISession normalSession;
        IStatelessSession stateSession;

        /// <summary>
        /// Opens both sessions without setting _view or _model; the two-argument constructor sets
        /// them.
        /// </summary>
        public SelectAccountFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }
        private ISelectAccountForm _view;
        private DM_TaiKhoan _model;
        public SelectAccountFormPresenter(ISelectAccountForm view, DM_TaiKhoan model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            _view = view;
            _model = model;
        }

        public IList<DM_TaiKhoan> GetListTK(List<Guid> listid)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetList(listid);
        }

        public IList<DM_TaiKhoan> GetAllAccount(string tctk)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetAccountByMa(tctk);
        }

        /// <summary>
        /// Passes lct and heso straight to the DAO; DeleteLoaiCT takes the same pair of arguments.
        /// </summary>
        public IList<DM_TaiKhoan> GetAccountByLoaiCT(string lct, int heso)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetAccountByLCT(lct, heso);
        }

        /// <summary>
        /// Requires at least one match for ma: the first record is returned, and an empty result
        /// fails at the index instead of yielding null, unlike GetLoaiChungTuTheoMa in
        /// ListGroupPresenter.
        /// </summary>
        public DM_LoaiChungTu GetLoaiChungTuByMa(string ma)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetLoaiCTByMa(ma)[0];
        }

        /// <summary>
        /// Same first-match rule as GetLoaiChungTuByMa, applied to the listTCTKByMa result.
        /// </summary>
        public DMS_TinhChatTaiKhoan GetTinhChatTKByMa(string ma)
        {
            DMS_TinhChatTaiKhoanDao dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);
            return dao.listTCTKByMa(ma)[0];
        }

        public void SaveLoaiCTTK(List<DM_LoaiChungTuTK> item)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, stateSession);
            dao.SaveLoaiCTTK(item);
        }

        public void SaveDangKyTaiKhoan(List<TB_DangKyTaiKhoan> item)
        {
            TB_DangKyTaiKhoanDao dao = new TB_DangKyTaiKhoanDao(normalSession, stateSession);
            dao.SaveDangKyTaiKhoan(item);
        }
        #region DELETE
        /// <summary>
        /// Deletes by the lct and heso pair in one transaction; if the DAO throws before Commit,
        /// disposing the uncommitted transaction rolls it back.
        /// </summary>
        public void DeleteLoaiCT(DM_LoaiChungTu lct,int heso)
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
                dao.DeleteChungTuTKByLCT(lct,heso);
                tran.Commit();
            }
        }
        /// <summary>
        /// Same transaction pattern, deleting through DeleteDangKyByTinhChat for the given tctk.
        /// </summary>
        public void DeleteTinhChatTK(DMS_TinhChatTaiKhoan tctk)
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DMS_TinhChatTaiKhoanDao dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);
                dao.DeleteDangKyByTinhChat(tctk);
                tran.Commit();
            }
        }
        #endregion
    }
}
