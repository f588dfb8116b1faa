/*
 * Serves account and detail-group lookups to a view by forwarding each query to a DAO built over
 * one NHibernate session opened in the constructor. The calls chain: an account from ListAccount
 * or ListAccountDetail goes to ListObjectGroup, and a group chosen from that result goes to
 * ListDetail.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.MVP
{
    public class DetailAccountPresenter
    {
        /// <summary>
        /// Opened once per presenter and shared by every DAO that its methods create.
        /// </summary>
        ISession normalSession;

        public DetailAccountPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public IList<DMS_NhomChiTiet> ListObjectGroup(DM_TaiKhoan tk)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);

            return dao.ListDetailByAccount(tk);
        }

        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);

            return dao.ListAccount();
        }

        public IList<DM_TaiKhoan> ListAccountDetail()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);

            return dao.ListDetail();
        }


        public IList<DM_ChiTiet> ListDetail(DMS_NhomChiTiet nct)
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);

            return dao.ListObjectByGroup(nct);
        }
    }
}
