/*
 * Serves the account registration screen. The constructor opens an ordinary and a stateless
 * NHibernate session. Methods read voucher types, account properties (DMS_TinhChatTaiKhoan) and
 * accounts, and write or delete TB_DangKyTaiKhoan registrations. Only the two sorting reads hand
 * the stateless session to their DAO, and the rest pass null.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.MVP
{
    public class RegisterAccountPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;

        public RegisterAccountPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        public List<DM_LoaiChungTu> GetTypeVocher()
        {
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return _Dao.GetSortTypeVourcher();
        }

        public List<DMS_TinhChatTaiKhoan> GetTinhChatTK()
        {
            DMS_TinhChatTaiKhoanDao _Dao = new DMS_TinhChatTaiKhoanDao(normalSession, stateSession);
            return _Dao.GetAllTCTaiKhoan();
        }

        public IList<DM_LoaiChungTu> LoadVoucher()
        {
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);            
            return _Dao.ListVoucherKind();
        }

        /// <summary>
        /// Returns the accounts whose IDs are in listid, as filtered by the DAO.
        /// </summary>
        public IList<DM_TaiKhoan> GetListTK(List<Guid> listid)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.GetList(listid);
        }

        /// <summary>
        /// The string tctk is passed to a lookup by code, so it is matched as an account property
        /// code.
        /// </summary>
        public List<DM_TaiKhoan> GetAllAccount(string tctk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.GetAccountByMa(tctk);
        }

        public List<DM_TaiKhoan> GetAll()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.GetAll();
        }

        /// <summary>
        /// Takes the first match by code without an empty check, so an unknown code throws rather
        /// than returning null.
        /// </summary>
        public DMS_TinhChatTaiKhoan GetTinhChatTKByMa(string ma)
        {
            DMS_TinhChatTaiKhoanDao _Dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);            
            return _Dao.listTCTKByMa(ma)[0];
        }

        /// <summary>
        /// The whole list goes to the DAO in one call, and no transaction is opened here.
        /// </summary>
        public void SaveDangKyTaiKhoan(List<TB_DangKyTaiKhoan> item)
        {
            TB_DangKyTaiKhoanDao _Dao = new TB_DangKyTaiKhoanDao(normalSession, null);
            _Dao.SaveDangKyTaiKhoan(item);
        }

        /// <summary>
        /// Removes the registrations tied to the given account property through the DAO.
        /// </summary>
        public void DeleteTinhChatTK(DMS_TinhChatTaiKhoan tctk)
        {
            DMS_TinhChatTaiKhoanDao _Dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);
            _Dao.DeleteDangKyByTinhChat(tctk);
        }
    }
}
