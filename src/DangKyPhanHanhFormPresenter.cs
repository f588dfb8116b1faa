/*
 * Gives a registration form access to document types and the links between accounts and document
 * types, stored through NHibernate DAOs. The constructor opens an ISession and a stateless session
 * via SupportMethod. Each call wraps the ISession in a new DAO, so all reads and writes of one
 * presenter instance share the same session and its loaded entities. Only GetTypeVocher hands the
 * stateless session to its DAO; the other methods pass null.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using NHibernate;
using System;

namespace Daldadex.MVP
{
    public class DangKyPhanHanhFormPresenter
    {
        #region variables

        private ISession normalSession;
        private IStatelessSession stateSession;

        #endregion variables

        #region contructors

        /// <summary>
        /// init
        /// </summary>
        public DangKyPhanHanhFormPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        #endregion contructors

        #region GetSortTypeVourcher

        ///USE
        public List<DM_LoaiChungTu> GetTypeVocher()
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, stateSession);
            return dao.GetSortTypeVourcher();
        }
        #endregion GetSortTypeVourcher

        #region GetSortTypeVourcher

        ///USE
        public Daldadex.Common.Entity.DM_TaiKhoan GetAccount(Daldadex.Common.Entity.DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // Looks the account up again by IDTaiKhoan rather than returning the object passed in,
            // so tk only needs a valid key; a null tk throws before the DAO is reached.
            return dao.GetById(tk.IDTaiKhoan, true);
        }
        #endregion GetSortTypeVourcher

        #region ListDetailAccount

        ///USE
        public List<DM_LoaiChungTuTK> ListDetailAccount(DM_TaiKhoan tk)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.ListDetailAccount(tk);
        }
        #endregion ListDetailAccount

        #region ListLikeAccount
        ///USE
        public void SaveLoaiCTTK(List<DM_LoaiChungTuTK> item)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            dao.SaveLoaiCTTK(item);
        }

        #endregion ListLikeAccount

        public void DelDetailAccount(Guid ID)
        {
            // The transaction is begun on the same ISession the DAO uses, so Commit covers the
            // delete; if DelAll throws, Commit is skipped and the using block disposes the open
            // transaction.
            using (var trans = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
                dao.DelAll(ID);
                trans.Commit();
            }
        }
    }
}
