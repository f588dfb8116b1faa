/*
 * A line of a TB_DinhKhoan posting that carries quantity and amounts.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_ChiTietRow
    {
        public virtual Guid IDChiTietRow { get; set; }
        public virtual TB_DinhKhoan TB_DinhKhoan { get; set; }
        /// <summary>
        /// UpdateChiTietRow copies the posting's HeSo here. FiFoVoucher treats a positive value as
        /// a receipt and a negative one as an issue.
        /// </summary>
        public virtual int HeSo { get; set; }
        public virtual string Flag { get; set; }
        public virtual decimal SoTien { get; set; }
        public virtual decimal SoLuong { get; set; }
        /// <summary>
        /// UpdateGiaTheoKho writes it and sets SoTien to SoLuong times it.
        /// </summary>
        public virtual decimal DonGia { get; set; }
        public virtual string DVT { get; set; }
        public virtual decimal TyGia { get; set; }
        public virtual decimal SoTienNT { get; set; }
    }
}
