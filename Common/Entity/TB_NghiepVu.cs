using System;

namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A business transaction set up for a voucher type; removed with the type's dependent rows.
    /// </summary>
    public class TB_NghiepVu
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
    }
}
