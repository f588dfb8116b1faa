/*
 * Reads backup-history rows and TB_ChungTu records, and saves history rows, through DAOs that
 * share one NHibernate session opened when the presenter is built.
 */
using System.Collections.Generic;
using NHibernate;
using SpreadsheetGear;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
namespace Daldadex.MVP
{
    public class BackUpDataPresenter
    {
        /// <summary>
        /// Every DAO created below wraps this same session, so all reads and saves share it for the
        /// presenter's lifetime.
        /// </summary>
        private ISession normalSession;
        private IStatelessSession stateSession;

        #region Function
        public BackUpDataPresenter()
        {
            this.normalSession = SupportMethod.OpenISession();
            // The stateless session is opened here but no method uses it.
            this.stateSession = SupportMethod.OpenSSession();

        }

        #endregion
        public List<TB_HistoryBackup> GetList() {
            TB_HistoryDataDao _dao = new TB_HistoryDataDao(normalSession, null);
            return _dao.GetAllData();
        }
        /// <summary>
        /// The result is whatever list the DAO's SaveRow returns, passed straight through, not the
        /// saved item.
        /// </summary>
        public List<TB_HistoryBackup> SaveRow(TB_HistoryBackup item)
        {
            TB_HistoryDataDao _dao = new TB_HistoryDataDao(normalSession, null);
            return _dao.SaveRow(item);
           
        }
        public IList<TB_ChungTu> GetAllChungTu() {

            TB_ChungTuDao _dao = new TB_ChungTuDao(normalSession, null);
            return _dao.GetAllChungTu();
        }
    }
}
