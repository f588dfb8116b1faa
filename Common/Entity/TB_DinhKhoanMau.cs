using System;

namespace Daldadex.Common.Entity
{
    /// <summary>A template posting of a voucher type.</summary>
    public class TB_DinhKhoanMau
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
    }
}
