/*
 * Two Guid values, IDTaiKhoan and IDNhomChiTiet, with an ID, the same shape as DM_TaiKhoanChiTiet.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_TaiKhoanQuanLyKhauHao
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
        public virtual Guid IDNhomChiTiet { get; set; }
    }
}
