using System.Collections;
using System.Collections.Generic;
using Daldadex.Common.Entity;
namespace Daldadex.MVP
{
    /// <summary>
    /// Window with common methods for bank, debit/credit note, cash, fund,.. plus contains(list accounts + list vocher + list vatTu + voucher.type)
    /// </summary>
    public interface IVoucherWizardForm
    {
        
        #region list
        /// <summary>
        /// Same lists as IVoucherForm, plus LTLoaiChungTu. Every member is get-only, exposed as
        /// non-generic collections.
        /// </summary>
        IList LtChungTu { get; }
        Hashtable HtChiTiet { get; }
        IList LtDinhKhoan { get; }
        IList<TB_ChiTiet> LtChiTiet { get; }

        IList LTLoaiChungTu { get; }
        #endregion
    }
}
