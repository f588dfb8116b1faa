/*
 * Gives a screen access to image settings through DAOs. The constructor opens one ISession and one
 * stateless session through SupportMethod. Each method then builds a fresh DAO over that same
 * ISession and returns or stores what the DAO gives. DM_HeThongHinhAnh rows are listed and saved
 * here, while DMS_ThuVienAnh rows are listed or fetched one at a time by ID.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class CauHinhDoiTuongPresenter
    {
         #region variables
        /// <summary>
        /// Base session
        /// </summary>
        private ISession normalSession;

        /// <summary>
        /// Base stateless session
        /// </summary>
        private IStatelessSession stateSession;
        #endregion variables

        #region constructors and destructor

        /// <summary>
        /// constructors war
        /// </summary>
        public CauHinhDoiTuongPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }

        #endregion constructors and destructor


        #region distribute actions
        public IList<DM_HeThongHinhAnh> GetAllList()
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            return dao.GetAll();
        }
        public void SaveRow(DM_HeThongHinhAnh item)
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            dao.SaveAll(item);
        }
        public IList<DMS_ThuVienAnh> GetItem()
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dao.GetAll();
        }
        public DMS_ThuVienAnh SelectItem(Guid ID)
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            // Takes element 0 of the DAO result, so the ID must match at least one row; if there
            // are several matches, only the first is returned.
            return dao.SelectItem(ID)[0];
        }
       
        #endregion
    }
}
