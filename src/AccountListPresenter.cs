/*
 * Presenter for the account (DM_TaiKhoan) list screen. Both constructors open one ordinary and one
 * stateless NHibernate session, and every method builds a fresh DAO on them and passes calls
 * straight through. Reads run outside any explicit transaction. Deletes open a transaction on the
 * ordinary session and commit it after the DAO calls. Because the sessions live as long as the
 * presenter, entities loaded by one call stay attached for later calls on the same instance.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using System.Collections;
using NHibernate;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class AccountListPresenter
    {
        /// <summary>
        /// Shared by every DAO this presenter creates; transactions in the delete methods are begun
        /// on this session.
        /// </summary>
        private ISession normalSession;
        private IStatelessSession stateSession;

        private IAccountList _view;
        private DM_TaiKhoan _model;

        public AccountListPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        public AccountListPresenter(IAccountList view, DM_TaiKhoan model)
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
            this._view = view;
            this._model = model;
        }

        public IList<DMS_NhomType> typeGroup()
        {
            DMS_NhomTypeDao _Dao = new DMS_NhomTypeDao(normalSession, stateSession);             
            return _Dao.GetAll();
        }

        public List<DM_TaiKhoan> GetAccountList()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, stateSession);
            return _Dao.GetAll();
        }

        public IList<DM_TaiKhoan> GetAllAccountList()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, stateSession);
            return _Dao.GetAllTaiKhoan();
        }

        public List<DM_TaiKhoan> GetLoadAccount()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, stateSession);
            return _Dao.GetAllAccount();
        }

        /// <summary>
        /// Saves are delegated without a transaction here, so any commit or flush happens inside
        /// the DAO.
        /// </summary>
        public DM_TaiKhoan saveRow(DM_TaiKhoan item)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, stateSession);
            return _Dao.saveRow(item);
        }

        public IList<DM_TaiKhoan> SaveAll(IList<DM_TaiKhoan> items)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, stateSession);
            return _Dao.SaveAll(items);
        }

        /// <summary>
        /// Deletes by the account's IDTaiKhoan rather than by the entity, so tk only needs its ID
        /// set.
        /// </summary>
        public void DeleteItem(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            using (ITransaction _Transaction = normalSession.BeginTransaction())
            {
                _Dao.DeleteByIdTaiKhoan(tk.IDTaiKhoan);
                _Transaction.Commit();
            }
        }

        /// <summary>
        /// The result is inverted from the DAO count: a count above 0, meaning a match exists,
        /// gives 0, and a count of 0 gives 1. For example, IExistGenerate returning 2 makes this
        /// return 0.
        /// </summary>
        public int isExist(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.IExistGenerate(tk) > 0 ? 0 : 1;
        }

        /// <summary>
        /// All four DAO deletes share one transaction. If any of them throws, Commit is never
        /// reached and disposing the uncommitted transaction rolls the earlier deletes back, so the
        /// account and its registrations, business rows and voucher-type links go together or not
        /// at all.
        /// </summary>
        public void DeleteTK(DM_TaiKhoan tk)
        {
            using (ITransaction _Transaction = normalSession.BeginTransaction())
            {
                DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
                _Dao.DeleteTK(tk);
                _Dao.DeleteDangKyTK(tk);
                _Dao.DeleteTB_NghiepVu(tk);
                _Dao.DeleteLoaiCTTK(tk);
                _Transaction.Commit();
            }            
        }

        public void DeleteDinhKhoan(DM_TaiKhoan tk)
        {
            using (ITransaction _Transaction = normalSession.BeginTransaction())
            {
                DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
                _Dao.DeleteDinhKhoan(tk);
                _Transaction.Commit();
            }
        }

        /// <summary>
        /// The DAO receives both the code and an ID, so the lookup can involve a second account
        /// besides the code.
        /// </summary>
        public IList<DM_TaiKhoan> listTaiKhoan(string ma, Guid IDTaiKhoan)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.getTaiKhoanByMa(ma, IDTaiKhoan);
        }

        public List<DM_TaiKhoan> listIsTaiKhoanChiTiet()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
            return _Dao.getIsTaiKhoanChiTiet();
        }

        public List<DM_TaiKhoan> listTaiKhoanCha(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
            return _Dao.ListChaAccount(tk);
        }

        public IList<DMS_NhomChiTiet> GetNhomChiTiet(DM_TaiKhoan tk)
        {
            DMS_NhomChiTietDao _Dao = new DMS_NhomChiTietDao(normalSession, null);
            return _Dao.GetNhomCTByIDTaiKhoan(tk);
        }

        public List<DM_TaiKhoanChiTiet> listTKCT(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.listTKCT(tk);
        }
        public List<DM_LoaiChungTuTK> lisChungTuTK(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);                      
            return _Dao.listChungTuTK(tk);
        }

        public List<DMS_TinhChatTaiKhoan> lisTinhChatTK(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.lisTinhChatTK(tk);
        }

        /// <summary>
        /// Returns the first account in the DAO result, or null when that result is null or empty.
        /// The DAO method is invoked again for the count and again for the element.
        /// </summary>
        public DM_TaiKhoan GetTaiKhoanDuaVaoID(Guid ID)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
            return _Dao.getTaiKhoanDuaVaoID(ID) != null && _Dao.getTaiKhoanDuaVaoID(ID).Count > 0 ? _Dao.getTaiKhoanDuaVaoID(ID)[0] : null;
        }

        public IList<DM_TaiKhoan> GetListTKNotID(Guid ID)
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
            return _Dao.GetListTaiKhoanNotID(ID);
        }        
    }
}
