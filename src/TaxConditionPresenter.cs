/*
 * Gives a tax-condition view the account list, either every DM_TaiKhoan or only those chosen by a
 * flag string. It reads them through one regular session opened when the presenter is built.
 */
using Daldadex.Common.Entity;
using System.Collections.Generic;
using Daldadex.DAL;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.MVP
{
    public class TaxConditionPresenter
    {
        private NHibernate.ISession normalSession;
        private IModuleControlBase _view;
        private TB_ChungTu _model;
        public TaxConditionPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }
        public TaxConditionPresenter(IModuleControlBase view, TB_ChungTu model)
        {
            normalSession = SupportMethod.OpenISession();
            _view = view;
            _model = model;
        }

        /// <summary>
        /// lấy danh sách tài khoản
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccount()
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            return dao.GetAll();
        }

        /// <summary>
        /// lấy danh sách tài khoản theo theme tham số
        /// </summary>
        /// <returns></returns>
        public IList<DM_TaiKhoan> ListAccount(string flag)
        {
            DM_TaiKhoanDao dao = new DM_TaiKhoanDao(normalSession, null);
            // The flag is passed unchanged to ListAccountByOption, which alone decides how it
            // filters.
            return dao.ListAccountByOption(flag);
        }

        
    }
}
