using System;

namespace Daldadex.Common.Entity
{
    /// <summary>A business entry of a voucher type.</summary>
    public class TB_NghiepVu
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
    }
}
