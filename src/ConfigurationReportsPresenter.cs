/*
 * Supplies the report configuration screen. It lists report entries and parent voucher types,
 * saves a report entry, and reads image library items. Everything runs through DAOs on a single
 * ordinary NHibernate session opened in the constructor.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    public class ConfigurationReportsPresenter
    {
        private ISession normalSession;

        public ConfigurationReportsPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public IList<DMS_ChungTuReport> GetAllList()
        {   
            DMS_ChungTuReportDao _Dao = new DMS_ChungTuReportDao(normalSession, null);            
            return _Dao.GetSoSach();
        }

        public List<DM_LoaiChungTu> GetViewSo()
        {            
            DM_LoaiChungTuDao _Dao = new DM_LoaiChungTuDao(normalSession, null);            
            return _Dao.GetCha();
        }

        /// <summary>
        /// No transaction is opened here, so committing is left to DMS_ThuVienHinhAnhDao's sibling
        /// DMS_ChungTuReportDao.SaveRow.
        /// </summary>
        public void SaveRow(DMS_ChungTuReport item)
        {
            DMS_ChungTuReportDao _Dao = new DMS_ChungTuReportDao(normalSession, null);
            _Dao.SaveRow(item);
        }

        public IList<DMS_ThuVienAnh> GetItem()
        {
            DMS_ThuVienHinhAnhDao _Dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            return _Dao.GetAll();
        }

        public DMS_ThuVienAnh SelectItem(Guid ID)
        {
            DMS_ThuVienHinhAnhDao _Dao = new DMS_ThuVienHinhAnhDao(normalSession, null);
            // Takes the first element without checking for an empty result, so an ID with no match
            // throws instead of returning null.
            return _Dao.SelectItem(ID)[0];
        }
    }
}
