/*
 * Reads document report entries (DMS_ChungTuReport) and all accounts for a list screen, and saves
 * single report entries. One ordinary NHibernate session is opened per presenter, with no
 * stateless session.
 */
using System.Collections.Generic;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class ChungTuReportPresenter
    {
        private NHibernate.ISession normalSession;

        private IListGroup _view;
        private DMS_ChungTuReport _model;

        public ChungTuReportPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        public ChungTuReportPresenter(IListGroup view, DMS_ChungTuReport model)
        {
            normalSession = SupportMethod.OpenISession();
            this._view = view;
            this._model = model;
        }

        public IList<DMS_ChungTuReport> GetChungTuDV_Loai_an()
        {
            DMS_ChungTuReportDao _Dao = new DMS_ChungTuReportDao(normalSession, null);
            return _Dao.GetChungTuDV_Loai_An();
        }

        public IList<DM_TaiKhoan> GetTaiKhoanAll()
        {
            DM_TaiKhoanDao _Dao = new DM_TaiKhoanDao(normalSession, null);
            return _Dao.GetAll();
        }

        public void SaveRow(DMS_ChungTuReport item)
        {
            using (NHibernate.ITransaction _Transaction = normalSession.BeginTransaction())
            {
                // A lookup by ID decides the write. An existing row makes Merge copy item's state
                // onto the persistent instance, while a missing one makes Save insert item. Both
                // happen inside one committed transaction.
                if (normalSession.Get<DMS_ChungTuReport>(item.ID) != null)
                    normalSession.Merge<DMS_ChungTuReport>(item);
                else
                    normalSession.Save(item);
                _Transaction.Commit();
            }
        }
    }
}
