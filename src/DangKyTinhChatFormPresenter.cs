/*
 * Serves a form that links accounts to account properties, reading DMS_TinhChatTaiKhoan and
 * TB_DangKyTaiKhoan records and saving or deleting them through DAOs. The constructor opens one
 * ISession and one stateless session. Every method creates a new DAO over the shared ISession, so
 * entities loaded by GetAccount or GetDangKyTK belong to the same session that later saves them.
 * Deletion comes in two forms: by a single ID, or by a whole DMS_TinhChatTaiKhoan object.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class DangKyTinhChatFormPresenter
    {
         #region variables

        private ISession normalSession;
        private IStatelessSession stateSession;

        #endregion variables

        #region contructors

        /// <summary>
        /// init
        /// </summary>
        public DangKyTinhChatFormPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        #endregion contructors

        #region GetTinhChat

        ///USE
        public List<DMS_TinhChatTaiKhoan> GetTinhChatTK()
        {
            // Only this call gives its DAO the stateless session; every other method here passes
            // null as the second argument.
            DMS_TinhChatTaiKhoanDao dao = new DMS_TinhChatTaiKhoanDao(normalSession, stateSession);
            return dao.GetAllTCTaiKhoan();
        }
        #endregion GetTinhChat

        #region GetAccount
        public Daldadex.Common.Entity.DM_TaiKhoan GetAccount(Daldadex.Common.Entity.DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // Fetches the account again by tk.IDTaiKhoan and returns the session's copy rather
            // than tk itself; tk must not be null, since its key is read before the DAO call.
            return dao.GetById(tk.IDTaiKhoan, true);
        }
        #endregion GetAccount

        #region GetDangKyTK
        ///USE
        public IList<TB_DangKyTaiKhoan> GetDangKyTK(DM_TaiKhoan tk)
        {
            TB_DangKyTaiKhoanDao dao = new TB_DangKyTaiKhoanDao(normalSession, null);
            return dao.GetDangKyTK(tk);
        }
        #endregion GetDangKyTK

        #region ListLikeAccount
        ///USE
        public void SaveDangKyTaiKhoan(IList<TB_DangKyTaiKhoan> item)
        {
            TB_DangKyTaiKhoanDao dao = new TB_DangKyTaiKhoanDao(normalSession, null);
            dao.SaveSelectDangKyTaiKhoan(item);
        }

        #endregion ListLikeAccount
        #region Del
        public void DeleteTinhChat(Guid ID)
        {
            DMS_TinhChatTaiKhoanDao dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);
            dao.DeleteByIDDangKy(ID);
        }
        #endregion Del
        #region Del
        public void DeleteTinhChatTK(DMS_TinhChatTaiKhoan tctk)
        {
            DMS_TinhChatTaiKhoanDao dao = new DMS_TinhChatTaiKhoanDao(normalSession, null);
            dao.DeleteDangKyByTinhChat(tctk);
        }
        #endregion Del
    }
}
