/*
 * Runs integrity checks over TB_ChungTu rows through TB_DinhKhoanDao and returns each set of
 * matching rows as a list, so the caller can show them and delete chosen ones. Each query method
 * builds its DAO on the shared ISession. DeleteRow is the only method that also passes the
 * stateless session opened in the constructor.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.Common.Utils;
using Daldadex.BLL;
using Daldadex.DAL;


namespace Daldadex.MVP
{
    public class CheckDatabasePresenter
    {

        private ISession normalSession;
        private IStatelessSession stateSession;


        public CheckDatabasePresenter()
        {
            normalSession = SupportMethod.OpenISession();
            stateSession = SupportMethod.OpenSSession();
        }
        /// <summary>
        /// The four getters take no arguments and differ only in which DAO query they call, so the
        /// query alone defines which rows are returned.
        /// </summary>
        public IList<TB_ChungTu> GetListVoucherDate()
        {
            TB_DinhKhoanDao DKKDao = new TB_DinhKhoanDao(normalSession, null);
            return DKKDao.ListVoucherDate();
        }
        public IList<TB_ChungTu> GetListDoubleVoucher()
        {
            TB_DinhKhoanDao DKKDao = new TB_DinhKhoanDao(normalSession, null);
            return DKKDao.ListDoubleVoucher();
        }
        public IList<TB_ChungTu> GetListNotBalance()
        {
            TB_DinhKhoanDao DKKDao = new TB_DinhKhoanDao(normalSession, null);
            return DKKDao.ListNotBalance();
        }
        public IList<TB_ChungTu> GetListNotDetail()
        {
            TB_DinhKhoanDao DKKDao = new TB_DinhKhoanDao(normalSession, null);
            return DKKDao.ListNotDetail();
        }
        /// <summary>
        /// No transaction is opened here, so whether the delete is written at once is decided by
        /// TB_ChungTuDao.Delete.
        /// </summary>
        public void DeleteRow(TB_ChungTu item)
        {
            TB_ChungTuDao dao = new TB_ChungTuDao(normalSession, stateSession);
            dao.Delete(item);
        }
    }
}
