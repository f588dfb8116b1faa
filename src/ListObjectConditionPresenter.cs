/*
 * Supplies account lists and posting entries for a condition form; each method creates a DAO over
 * the presenter's single NHibernate session and returns its result unchanged.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.MVP
{
    public class ListObjectConditionPresenter
    {
        ISession normalSession;

        public ListObjectConditionPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);

            return dao.GetAll();
        }

        public IList<TB_DinhKhoan> ListAccountRelect(String[] arr)
        {
            TB_DinhKhoanDao dao = new TB_DinhKhoanDao(normalSession, null);

            return dao.ListReflect(arr);
        }

        /// <summary>
        /// Unlike the parameterless overload, which returns every account through GetAll, this one
        /// passes the array to ListReload.
        /// </summary>
        public IList<DM_TaiKhoan> ListAccount(String[] arr)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);

            return dao.ListReload(arr);
        }
    }
}
