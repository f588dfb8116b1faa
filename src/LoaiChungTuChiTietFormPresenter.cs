/*
 * Serves a form that manages the DM_LoaiChungTuChiTiet rows attached to a voucher type. It reloads
 * the type, lists the detail groups that can be attached and the rows already attached, and saves
 * or deletes those rows. Every DAO is built over the one ISession from the constructor, and only
 * the delete runs inside an explicit transaction.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.DAL;
namespace Daldadex.MVP
{
    public class LoaiChungTuChiTietFormPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;
        public LoaiChungTuChiTietFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// Reloads by ID so the returned type is the instance tracked by this presenter's session
        /// rather than the caller's copy.
        /// </summary>
        public DM_LoaiChungTu GetTypeVoucher(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuDao lctdao = new DM_LoaiChungTuDao(normalSession, null);
            return lctdao.GetById(lct.ID, true);
        }
        public List<DMS_NhomChiTiet> ListDMChiTiet()
        {
            DM_LoaiChungTuChiTietDao dmct = new DM_LoaiChungTuChiTietDao(normalSession, null);

            return dmct.ListDM_ChiTiet();
        }

        public IList<DM_LoaiChungTuChiTiet> GetListCTChiTiet(DM_LoaiChungTu lct)
        {
            DM_LoaiChungTuChiTietDao ctct = new DM_LoaiChungTuChiTietDao(normalSession, null);
            return ctct.GetListCTChitet(lct);
        }

        /// <summary>
        /// Uses DMS_NhomChiTietDao rather than the detail-row DAO; the filter on the groups' state
        /// is applied inside GetNhomChaTheotrangThai.
        /// </summary>
        public IList<DMS_NhomChiTiet> GetNhomCha()
        {
            DMS_NhomChiTietDao dmct = new DMS_NhomChiTietDao(normalSession, null);

            return dmct.GetNhomChaTheotrangThai();

        }
        /// <summary>
        /// The list goes to SaveAll in one call, and no transaction is opened here.
        /// </summary>
        public void SaveListReportCT(IList<DM_LoaiChungTuChiTiet> item)
        {
            DM_LoaiChungTuChiTietDao ctdao = new DM_LoaiChungTuChiTietDao(normalSession, null);
            ctdao.SaveAll(item);
        }

        /// <summary>
        /// A throw inside DeleteByIdDMChiTiet skips Commit, and disposing the transaction then
        /// rolls the delete back.
        /// </summary>
        public void DeleteLCTReport(Guid ID)
        {
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                DM_LoaiChungTuChiTietDao ctct = new DM_LoaiChungTuChiTietDao(normalSession, null);
                ctct.DeleteByIdDMChiTiet(ID);
                trans.Commit();
            }
        }

    }
}
