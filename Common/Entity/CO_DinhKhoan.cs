using System;

namespace Daldadex.Common.Entity
{
    /// <summary>
    /// The voucher form's debit/credit line: one of TaiKhoanNo and TaiKhoanCo is set.
    /// Not mapped; VoucherFormPresenter turns it into a TB_DinhKhoan.
    /// </summary>
    public class CO_DinhKhoan
    {
        public virtual Guid IDDinhKhoan { get; set; }
        public virtual DM_TaiKhoan TaiKhoanNo { get; set; }
        public virtual DM_TaiKhoan TaiKhoanCo { get; set; }
        public virtual decimal SoTien { get; set; }
        public virtual int STT { get; set; }
        public virtual int DoiUngOrder { get; set; }
    }
}
