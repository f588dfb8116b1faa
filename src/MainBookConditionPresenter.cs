using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using Daldadex.DAL;
using Daldadex.Common.Utils;

namespace Daldadex.MVP
{
    /// <summary>
    /// Account lists for the main-book condition screen. The two constructors differ only in
    /// whether view and model are kept.
    /// </summary>
    public class MainBookConditionPresenter
    {
        #region variables

        /// <summary>
        /// Base session
        /// </summary>
        private ISession normalSession;

        private IModuleControlBase _view;

        private TB_ChungTu _model;

        #endregion variables
        #region constructors

        /// <summary>
        /// constructor war
        /// </summary>
        public MainBookConditionPresenter()
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// constructors pattern
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        public MainBookConditionPresenter(IModuleControlBase view, TB_ChungTu model)
        {
            //Open session to database
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }
        #endregion constructors

        #region distribute_Actions

        /// <summary>
        /// Returns every account. The overload below passes flag unchanged to ListAccountByOption
        /// to filter the list.
        /// </summary>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.GetAll();
        }
        /// <summary>
        /// đang sử dụng
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccount(string flag)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);

            return dao.ListAccountByOption(flag);
        }
        #endregion distribute_Actions
    }
}
