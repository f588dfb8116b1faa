/*
 * DM_ChiTiet with NguyenGia, an int SoThang, NgaySuDung, and two Guids, IDKhauHao and IDTaiKhoan,
 * held as plain values.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTietTaiSan : DM_ChiTiet
    {
        public virtual decimal NguyenGia { get; set; }
        public virtual int SoThang { get; set; }
        public virtual DateTime NgaySuDung { get; set; }
        public virtual Guid IDKhauHao { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
    }
}
