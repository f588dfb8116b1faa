/*
 * Supplies account lists and DM_ChiTiet lists to callers. It holds one ISession from SupportMethod
 * and builds a fresh DAO over it for each call.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    /// <summary>
    /// Summary description for PropertyCardConditionPresenter.
    /// </summary>
    public class PropertyCardConditionPresenter
    {
        private ISession normalSession;

        public PropertyCardConditionPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// The parameterless overload returns whatever DM_TaiKhoanDao.GetAll gives; the string
        /// overload below lets the DAO filter by flag.
        /// </summary>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.GetAll();
        }

        public IList<DM_TaiKhoan> ListAccount(string flag)
        {
            DM_TaiKhoanDao itemDao = new DM_TaiKhoanDao(normalSession);
            return itemDao.ListAccountByOption(flag);
        }

        /// <summary>
        /// Lấy danh sách các chi tiết tài sản
        /// </summary>
        public IList<DM_ChiTiet> ListDetail()
        {
            // DM_ChiTiet items come from DMS_NhomChiTietDao.ListObject, not from a DAO for
            // DM_ChiTiet.
            DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession);
            return itemDao.ListObject();
        }

        /// <summary>
        /// The list of strings is handed to the DAO unchanged; this method does not check for a
        /// null or empty list.
        /// </summary>
        public IList<DM_ChiTiet> ListDetailDepartment(List<string> list)
        {
            DMS_NhomChiTietDao itemDao = new DMS_NhomChiTietDao(normalSession);
            return itemDao.ListObjectDepartment(list);
        }

       
    }
}
