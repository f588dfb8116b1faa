/*
 * Manages image library records and system-image entries through NHibernate DAOs. Both
 * constructors open an ISession and a stateless session. Each method builds a new DAO over the
 * ISession and passes null for the stateless session. Reads come from two DAOs:
 * DMS_ThuVienHinhAnhDao for library records, and DM_HeThongHinhAnhDao for system entries looked up
 * by CHA or by code. One method also fetches a DM_LoaiChungTu by ID.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class ThuVienHinhAnhPresenter
    {
        #region variables
        /// <summary>
        /// Base session
        /// </summary>
        private ISession normalSession;

        private IStatelessSession statelessSession;

        private DMS_ThuVienAnh _model;     

        #endregion variables

        #region constructor pattern
     
        public ThuVienHinhAnhPresenter()
        {
             normalSession = SupportMethod.OpenISession();
             statelessSession = SupportMethod.OpenSSession();
        }

        /// <summary>
        /// Stores the model in _model; the view argument is accepted but not kept in any field.
        /// </summary>
        public ThuVienHinhAnhPresenter(IListGroup view, DMS_ThuVienAnh model)
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession(); 
            _model = model;
        }

        #endregion constructor pattern       

        #region Distribute_Actions
        public void SaveAll(IList<DMS_ThuVienAnh> items)
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            // Saves the whole list in one DAO call; no transaction is begun at this level.
            dao.SaveAll(items);
        }
        public IList<DMS_ThuVienAnh> GetAll()
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dao.GetAll();
        }
        public IList<DMS_ThuVienAnh> GetThuVienAnh()
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return dao.GetThuVienAnh();
        }
        public void DeleteById(Guid ID)
        {
            DMS_ThuVienHinhAnhDao dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            // Deletes by ID through the library DAO on the shared session, with no transaction
            // begun here.
            dao.DeleteById(ID);
        }
        
        public IList<DM_HeThongHinhAnh> GetHeThongTheoCha(Guid CHA)
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            return dao.GetHeThongTheoCha(CHA);
        }

        public DM_HeThongHinhAnh GetHeThongTheoMa(string Ma)
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            return dao.GetHeThongTheoMa(Ma);
        }

        public DM_LoaiChungTu GetLoaiChungTuDVID(Guid id)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);
            return dao.GetLoaiChungTuDVID(id);
        }

        public IList<DMS_ThuVienAnh> GetAllImage()
        {
            DM_HeThongHinhAnhDao dao = new DM_HeThongHinhAnhDao(normalSession, null);
            // Although this uses DM_HeThongHinhAnhDao, it returns DMS_ThuVienAnh records, the same
            // type that GetAll and GetThuVienAnh return from the library DAO.
            return dao.GetAllImage();
        }
        #endregion
    }
}
