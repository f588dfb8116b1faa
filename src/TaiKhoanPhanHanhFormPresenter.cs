/*
 * Backs the form that links voucher types (DM_LoaiChungTu) to accounts. It reads a voucher type,
 * all accounts and the current DM_LoaiChungTuTK links. It deletes a type's links inside a
 * committed transaction and saves new links through the DAO. The constructor opens only the
 * ordinary session, and every DAO here is given null for its stateless one.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.BLL;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class TaiKhoanPhanHanhFormPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;

        public TaiKhoanPhanHanhFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// Reloads the voucher type by lct's ID, so only the ID of the argument is used.
        /// </summary>
        public DM_LoaiChungTu GetTypeVoucher(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);
            return _Dao.GetById(lct.ID, true);
        }        

        public IList<DM_TaiKhoan> GetListTaiKhoan()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);            
            return _Dao.GetAll();
        }                
        
        public List<DM_LoaiChungTuTK> GetLCTTaiKhoan(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);            
            return _Dao.ListDetailChungTu(lct);
        }

        /// <summary>
        /// DelAll runs inside its own committed transaction, so the deletion is persisted before
        /// this method returns.
        /// </summary>
        public void DelDetailAccount(Guid ID)
        {
            using (ITransaction _Transaction = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);
                _Dao.DelAll(ID);
                _Transaction.Commit();
            }
        }

        /// <summary>
        /// No transaction is opened here, so persisting the list is left to the DAO.
        /// </summary>
        public void SaveLoaiCTTK(List<DM_LoaiChungTuTK> item)
        {
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);
            _Dao.SaveLoaiCTTK(item);
        }        
    }
}
