/*
 * Keyed by IDKetChuyen. TaiKhoanNo and TaiKhoanCo are strings here, unlike the DM_TaiKhoan
 * references in CO_DinhKhoan.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_CauHinhKetChuyen
    {
        public virtual Guid IDKetChuyen { get; set; }
        public virtual string TaiKhoanNo { get; set; }
        public virtual string TaiKhoanCo { get; set; }
        public virtual Guid IDNhomChiTiet { get; set; }
        public virtual int STT { get; set; }
    }
}
