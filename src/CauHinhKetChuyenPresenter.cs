/*
 * Passes TB_CauHinhKetChuyen rows and DMS_NhomChiTiet groups between a view and the data layer.
 * The constructor opens a regular session and a stateless session that last as long as the
 * presenter. Each method builds a new DAO over those sessions and returns what the DAO returns.
 * SaveRow is the only method that gives the DAO the stateless session.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;
namespace Daldadex.MVP
{
    public class CauHinhKetChuyenPresenter
    {
        private ISession normalSession;
        private IStatelessSession stateSession;
        public CauHinhKetChuyenPresenter()
        {
            this.normalSession = SupportMethod.OpenISession();
            this.stateSession = SupportMethod.OpenSSession();
        }

        public IList<TB_CauHinhKetChuyen> GetAllKetChuyen()
        {
            TB_CauHinhKetChuyenDao dao = new TB_CauHinhKetChuyenDao(normalSession, null);
            return dao.GetAllKetChuyen();
        }

        public IList<TB_CauHinhKetChuyen> SaveRow(TB_CauHinhKetChuyen item)
        {
            TB_CauHinhKetChuyenDao dao = new TB_CauHinhKetChuyenDao(normalSession, stateSession);
            return dao.SaveRow(item);
        }

        public void DeleteItem(TB_CauHinhKetChuyen tk)
        {
            TB_CauHinhKetChuyenDao dao = new TB_CauHinhKetChuyenDao(normalSession, null);
            // The commit makes the delete take effect. If the DAO throws first, disposing the
            // uncommitted transaction rolls the delete back. Only tk.IDKetChuyen is read, so that
            // is the only property the caller must set.
            using (ITransaction transaction = normalSession.BeginTransaction())
            {
                dao.DeleteKetChuyen(tk.IDKetChuyen);
                transaction.Commit();
            }
        }

        public IList<DMS_NhomChiTiet> GetListNhom()
        {
            DMS_NhomChiTietDao dao = new DMS_NhomChiTietDao(normalSession, null);
            // The list comes from the DAO's GetAll11 query rather than from GetAll, so it can
            // differ from the group list that other presenters load.
            return dao.GetAll11();
        }
    }
}
