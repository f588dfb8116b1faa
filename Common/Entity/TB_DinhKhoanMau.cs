using System;

namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A template entry of a voucher type; removed with the type's dependent rows.
    /// </summary>
    public class TB_DinhKhoanMau
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
    }
}
