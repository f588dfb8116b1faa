/*
 * Saves and reloads grid layout options and looks up vouchers and their types. Each call builds a
 * DAO over the NHibernate session opened in the constructor, and DisSession lets the caller
 * release that session's connection once the form is done.
 */
using System;
using System.Collections.Generic;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;
using Daldadex.Common.Entity;

namespace Daldadex.MVP
{
    /// <summary>
    /// Class Presenter của cửa sổ lưu layout gridview
    /// </summary>
    public class GridReportFormPresenter
    {
        ISession normalSession;

        public GridReportFormPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public void SaveLayoutGrid(List<DMS_TuyChon> list)
        {
            DMS_TuyChonDao dao = new DMS_TuyChonDao(normalSession, null);

            dao.SaveAll(list);
        }

        /// <summary>
        /// tt must be GUID text, because new Guid throws on null or malformed input before any
        /// query runs.
        /// </summary>
        public List<DMS_TuyChon> LoadLayoutGrid(String tt)
        {
            DMS_TuyChonDao dao = new DMS_TuyChonDao(normalSession, null);

            return dao.GetOptionById(new Guid(tt));
        }

        public TB_ChungTu GetChungTu(Guid IDChungTu)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, null);

            // The lookup returns a list and only its first element is used, so at least one
            // matching voucher is expected.
            return dao.GetByIDChungTu(IDChungTu)[0];
        }

        public DM_LoaiChungTu GetLoaiCT(TB_ChungTu ct)
        {
            DM_LoaiChungTuDao dao = new DM_LoaiChungTuDao(normalSession, null);

            return dao.GetByCT(ct);
        }

        public void DisSession()
        {
            // Detaches the session from its database connection without closing the session
            // itself.
            normalSession.Disconnect();
        }
    }
}
