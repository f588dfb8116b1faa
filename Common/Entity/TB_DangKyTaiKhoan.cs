/*
 * FiFoVoucher keeps a posting's account only when some row here names it with a Flag in
 * InventoryFlags.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_DangKyTaiKhoan
    {
        public virtual Guid ID { get; set; }
        public virtual DM_TaiKhoan DM_TaiKhoan { get; set; }
        public virtual Guid IDTinhChat { get; set; }
        public virtual string Flag { get; set; }
    }
}
