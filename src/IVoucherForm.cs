using System.Collections;
using System.Collections.Generic;
using Daldadex.Common.Entity;
namespace Daldadex.MVP
{
    /// <summary>
    /// Window with common methods for bank, debit/credit note, cash, fund,.. plus contains(list accounts + list accounts.Details + list vatTu)
    /// </summary>
    public interface IVoucherForm
    {
        
        #region list
        /// <summary>
        /// All lists are get-only, so a presenter reads the form's own collections and cannot
        /// replace them.
        /// </summary>
        IList LtChungTu { get; }
        IList LtDinhKhoan { get; }
        Hashtable HtChiTiet { get; }
        IList<TB_ChiTiet> LtChiTiet { get; }
        #endregion
    }
}
