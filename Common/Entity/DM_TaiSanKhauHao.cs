/*
 * The Guids IDTaiSan and IDChungTu are held by value, with an int Ky, an int Thang and a decimal
 * SoTien, and no logic.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_TaiSanKhauHao
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDTaiSan { get; set; }
        public virtual int Ky { get; set; }
        public virtual int Thang { get; set; }
        public virtual decimal SoTien { get; set; }
        public virtual Guid IDChungTu { get; set; }
    }
}
