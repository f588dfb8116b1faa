/*
 * DM_ChiTiet plus a SoHopDong string, a NgayKy DateTime and a decimal GiaTri.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTietHopDong : DM_ChiTiet
    {
        public virtual string SoHopDong { get; set; }
        public virtual DateTime NgayKy { get; set; }
        public virtual decimal GiaTri { get; set; }
    }
}
