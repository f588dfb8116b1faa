/*
 * Backs the opening-balance screen. It lists accounts, opening vouchers and detail catalogs, then
 * saves or deletes an opening entry together with its rows and details. The constructor opens one
 * ISession, and every method builds its DAOs over that same session. As a result, one Save call
 * writes the entry, its rows, its details and its account through a single session. Save and
 * SaveNone differ only in whether the rows and details are written as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
     public class OpeningBalancePresenter
    {
         #region variables

        /// <summary>
        /// Base session
        /// </summary>
        private ISession normalSession;

        private IOpeningBalance _view;

        private TB_ChungTu _model;
        Hashtable htDeterminant = new Hashtable();
        Hashtable htDetailRow = new Hashtable();

        #endregion variables
         #region constructors

        /// <summary>
        /// constructor war
        /// </summary>
        public OpeningBalancePresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// constructors pattern
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        public OpeningBalancePresenter(IOpeningBalance view, TB_ChungTu model)
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            // The second constructor keeps the view and voucher it is given, while the
            // parameterless constructor leaves both fields null.
            _view = view;
            _model = model;
        }
        #endregion constructors
        #region distribute_Actions
        /// <summary>
        /// List account have detail account
        ///   có sử dụng
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccountDetail()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.ListDetail();
        }

        /// <summary>
        /// list all accounts
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.ListFetchAccount();
        }

        /// <summary>
        /// list all vourcher
        /// </summary>
        /// <returns></returns>
        public IList<TB_ChungTu> ListVoucher()
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);
            return dao.ListFetchOpening();
        }

        /// <summary>
        /// List detail account
        /// các danh mục chi tiết
        /// </summary>
        /// <returns></returns>
        public List<DMS_NhomChiTiet> ListDetailAccount(Daldadex.Common.Entity.DM_TaiKhoan IDTaiKhoan)
        {
            DM_TaiKhoanChiTietDao dao = new DM_TaiKhoanChiTietDao(normalSession, null);
            // The argument is a whole DM_TaiKhoan object, passed unchanged to ListLikeAccount on a
            // DAO for account-detail links.
            return dao.ListLikeAccount(IDTaiKhoan);
        }

        /// <summary>
        /// list detail fetch from detail account
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoanChiTiet> ListDetailFetch()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            return dao.ListDetailFetch();
        }

        /// <summary>
        /// Get list DM_ChiTiet based on listID
        /// </summary>
        /// <param name="listID"></param>
        /// <returns></returns>
        public IList<DM_ChiTiet> ListDetail(List<Guid> listID)
        {
            DM_ChiTietDao<DM_ChiTiet> dao = new DM_ChiTietDao<DM_ChiTiet>(normalSession, null);
            // Hands the whole ID list to GetList in one call rather than loading the records one
            // ID at a time.
            return dao.GetList(listID);
        }

        /// <summary>
        /// Writes in a fixed order: first the entry dk, then its rows, then its details, then
        /// dk.DM_TaiKhoan. Each step uses a new DAO over the same session, and every call passes
        /// true as the second argument. Because dk.DM_TaiKhoan is only read at the last step, dk
        /// must not be null when execution reaches that step.
        /// </summary>
        public void Save(TB_DinhKhoan dk,IList<TB_ChiTietRow> listRow, IList<TB_ChiTiet> listDetail)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession, null);
             dao.Save(dk, true);
          
            TB_ChiTietRowDao daoRow = new TB_ChiTietRowDao(normalSession, null);
            daoRow.SaveAll(listRow,true);

            TB_ChiTietDao daoDetail = new TB_ChiTietDao(normalSession, null);
            daoDetail.SaveAll(listDetail,true);

            DM_TaiKhoanDao daoTK = new DM_TaiKhoanDao(normalSession, null);
            // The account carried by dk is saved last, after the rows and details; SaveNone
            // repeats this same final step but skips the rows and details.
            daoTK.Save(dk.DM_TaiKhoan, true);
        }

        public void SaveChugnTu(TB_ChungTu ct)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);
            dao.Save(ct, true);
        }

        /// <summary>
        /// The details in lDetail are deleted before the rows in lRow, each through the generic
        /// HDelete with its own type argument; no transaction is begun at this level.
        /// </summary>
        public void Del(IList<TB_ChiTietRow> lRow, IList<TB_ChiTiet> lDetail)
        {
            TB_ChiTietDao dao = new TB_ChiTietDao(normalSession, null);
             dao.HDelete<TB_ChiTiet>(lDetail);
            TB_ChiTietRowDao daoRow = new TB_ChiTietRowDao(normalSession, null);
               daoRow.HDelete<TB_ChiTietRow>(lRow);
        }
        public void DeleteCTRow(ArrayList ll)
        {
            TB_ChiTietRowDao daoRow = new TB_ChiTietRowDao(normalSession, null);
            // Takes an untyped ArrayList; the element type it expects is decided inside
            // DeleteCTRow and is not checked here.
            daoRow.DeleteCTRow(ll);
        }

        /// <summary>
        /// Same as Save but without the rows and details: it saves dk first and then
        /// dk.DM_TaiKhoan, so a null dk fails at the second step.
        /// </summary>
        public void SaveNone(TB_DinhKhoan dk)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession, null);
            dao.Save(dk, true);

            DM_TaiKhoanDao daoTK = new DM_TaiKhoanDao(normalSession, null);
            daoTK.Save(dk.DM_TaiKhoan, true);
        }

        public void SaveTK(DM_TaiKhoan tk)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // Saves one account on its own, with the same true flag that Save uses when it writes
            // dk.DM_TaiKhoan.
            dao.Save(tk, true);
        }

        #endregion distribute_Actions
    }
}
