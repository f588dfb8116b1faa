using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    /// <summary>
    /// Supplies the account list for the transaction-condition screen. The parameterless
    /// constructor leaves _view and _model null, so code here must not depend on them.
    /// </summary>
    public class TransactionConditionPresenter
    {
        #region variables
        /// <summary>
        /// Base session
        /// </summary>
        private ISession normalSession;

        /// <summary>
        /// view
        /// </summary>
        private IModuleControlBase _view;

        private TB_ChungTu _model;

        #endregion variables
        #region constructors

        /// <summary>
        /// constructor war
        /// </summary>
        public TransactionConditionPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// constructors pattern
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        public TransactionConditionPresenter(IModuleControlBase view, TB_ChungTu model)
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }
        #endregion constructors

        #region distribute_Actions

        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // Uses ListBiAccount rather than GetAll. This list can therefore differ from the full
            // account list that MainBookConditionPresenter returns.
            return dao.ListBiAccount();
        }
        #endregion distribute_Actions
    }
}
