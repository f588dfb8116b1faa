/*
 * Lists and records backup history rows (TB_HistoryBackup) through a TB_HistoryDataDao built over
 * a regular session opened in the constructor. It also opens a stateless session, but neither
 * method passes it to the DAO.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;
namespace Daldadex.MVP
{
    public class RestoreDataPresenter
    {
         private ISession normalSession;
        private IStatelessSession stateSession;
        public RestoreDataPresenter()
        {
            this.normalSession = SupportMethod.OpenISession();
            this.stateSession = SupportMethod.OpenSSession();
        }
        public  List<TB_HistoryBackup>  GetList()
        {
             TB_HistoryDataDao dao = new TB_HistoryDataDao(normalSession,null);
             return dao.GetAllRestore();
        }

        /// <summary>
        /// Returns the list the DAO builds after saving item, so the view can refresh from the
        /// return value without calling GetList.
        /// </summary>
        public List<TB_HistoryBackup> SaveRow(TB_HistoryBackup item)
        {
            TB_HistoryDataDao dao = new TB_HistoryDataDao(normalSession, null);
            return dao.SaveRow(item);
        }
    }
}
