/*
 * A voucher's posting on one account, with HeSo giving its side.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_DinhKhoan
    {
        public virtual Guid IDDinhKhoan { get; set; }
        public virtual TB_ChungTu TB_ChungTu { get; set; }
        public virtual DM_TaiKhoan DM_TaiKhoan { get; set; }
        public virtual int HeSo { get; set; }
        public virtual decimal SoTien { get; set; }
        public virtual string Flag { get; set; }
        public virtual int STT { get; set; }
        /// <summary>
        /// Postings of one voucher with equal DoiUngOrder form the group that
        /// UpDateDinhKhoanTheoKho and UpdateTaiKhoanDU read in STT order.
        /// </summary>
        public virtual int DoiUngOrder { get; set; }
        public virtual string TaiKhoanDU { get; set; }
    }
}
