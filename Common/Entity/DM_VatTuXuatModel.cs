/*
 * TypeCostInventoryBLL.Sum builds one of these per item of the group and copies ID, Ma and Ten
 * into it.
 */
using System;

namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A row of the cost-pricing sums. Not mapped.
    /// </summary>
    public class DM_VatTuXuatModel
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        /// <summary>
        /// Signed: each pre-period row adds HeSo times its value, so issues subtract. The Nhap and
        /// Xuat pairs sum unsigned values.
        /// </summary>
        public virtual decimal SoLuongDauKy { get; set; }
        public virtual decimal SoTienDauKy { get; set; }
        public virtual decimal SoLuongNhap { get; set; }
        public virtual decimal SoTienNhap { get; set; }
        public virtual decimal SoLuongXuat { get; set; }
        public virtual decimal SoTienXuat { get; set; }
    }
}
