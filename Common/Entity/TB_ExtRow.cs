/*
 * Tax data on a TB_ChiTietRow. TB_EXTRowModel adds nothing, so its instances fit wherever a
 * TB_ExtRow is expected.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_ExtRow
    {
        public virtual Guid IDExtRow { get; set; }
        public virtual TB_ChiTietRow TB_ChiTietRow { get; set; }
        /// <summary>
        /// TienThue is stored, not computed, and nothing here derives it from ThueSuat and an
        /// amount.
        /// </summary>
        public virtual decimal TienThue { get; set; }
        public virtual decimal ThueSuat { get; set; }
        public virtual decimal SoTienVND { get; set; }
        public virtual decimal SoTienVND_T { get; set; }
        public virtual string SoSeRi { get; set; }
        public virtual string SoHoaDon { get; set; }
        public virtual string MatHang { get; set; }
        public virtual string MaSoThue { get; set; }
        public virtual string DonVi { get; set; }
        /// <summary>
        /// Non-nullable, so it holds DateTime.MinValue until set.
        /// </summary>
        public virtual DateTime NgayHoaDon { get; set; }
        public virtual DateTime NgayGhiSo { get; set; }
        public virtual string Flag { get; set; }
    }
}
