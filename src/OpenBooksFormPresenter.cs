/*
 * Forwards reads and writes of DM_TaiKhoan records, their DM_TaiKhoanChiTiet rows and
 * DMS_NhomChiTiet groups to DAO classes, plus saving and loading a stored grid layout. The
 * constructor opens one ISession and one IStatelessSession; every method builds a new DAO over the
 * shared ISession, and only the two layout methods also pass the stateless one. Only
 * DelDetailAccount and SaveLayoutGrid open transactions here.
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
    public class OpenBooksFormPresenter
    {
        ISession normalSession;
        IStatelessSession stateSession;
        public OpenBooksFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        /// <summary>
        /// Looks up by the IDTaiKhoan of the record passed in, so tk only needs that key set;
        /// GetAccount below makes the same call.
        /// </summary>
        public DM_TaiKhoan GetTaiKhoan(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetById(tk.IDTaiKhoan, true);
        }

        public IList<DMS_NhomChiTiet> AllNhomChiTiet()
        {
            DMS_NhomChiTietDao nhom = new DMS_NhomChiTietDao(normalSession, null);
            return nhom.SelectAll();
        }

        public List<DM_TaiKhoanChiTiet> ListDetailAccount(DM_TaiKhoan tk)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dapp.ListDetailAccount(tk);
        }

        public IList<DM_TaiKhoan> ListDetailAccountByNhomChiTiet(DMS_NhomChiTiet IDNhom)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dapp.GetByGroup(IDNhom);
        }

        public void SaveListTK(IList<DM_TaiKhoanChiTiet> item)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            dapp.SaveAll(item);            
        }

        #region DELETE
        /// <summary>
        /// Runs DelAll inside one transaction, so the removal commits as a unit or, if DelAll
        /// throws, is rolled back when the using block disposes the uncommitted transaction.
        /// </summary>
        public void DelDetailAccount()
        {
            using (ITransaction tran = normalSession.BeginTransaction())
            {
                DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
                dapp.DelAll();
                tran.Commit();                
            }
        }
        #endregion

        #region Gui - Presenter
        public DM_TaiKhoan GetAccount(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao dapp = new DM_TaiKhoanDao(normalSession, null);
            return dapp.GetById(tk.IDTaiKhoan, true);
        }
        public List<DM_TaiKhoan> GetGroupAccount(DM_TaiKhoan tk)
        {
            DM_TaiKhoanChiTietDao dapp = new DM_TaiKhoanChiTietDao(normalSession, null);
            return dapp.ListGroupAccount(tk);
        }
        /// <summary>
        /// Clears the shared session so entities it already tracks do not clash with the incoming
        /// objects, then saves the whole list in one transaction; no existing rows are deleted
        /// first here.
        /// </summary>
        public void SaveLayoutGrid(List<DMS_TuyChon> list)
        {

             DMS_TuyChonDao tuyChonDao = new DMS_TuyChonDao(normalSession, stateSession);
             normalSession.Clear();
            SupportMethod.BeginTransactionOn(normalSession);
            tuyChonDao.SaveAll(list);
            SupportMethod.CommitTransactionOn(normalSession);
        }
        public List<DMS_TuyChon> LoadLayoutGrid()
        {
            DMS_TuyChonDao tuyChonDao = new DMS_TuyChonDao(normalSession, stateSession);
            // Reads the options stored under this fixed key.
            return tuyChonDao.GetOptionById(new Guid("9dbda8f7-e3dc-4385-9587-08a67f422579"));
        }
        #endregion
    }
}
