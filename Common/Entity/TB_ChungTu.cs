/*
 * Voucher header. NgayGhiSo sets the BLL period and, together with SoChungTu, the oldest-first
 * order that FiFoVoucher walks.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_ChungTu
    {
        public virtual Guid IDChungTu { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
        public virtual string SoChungTu { get; set; }
        public virtual DateTime NgayChungTu { get; set; }
        public virtual DateTime NgayGhiSo { get; set; }
    }
}
