/*
 * DM_ChiTiet with two extra strings, DiaChi and MaSoThue, and no logic.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTietCongNo : DM_ChiTiet
    {
        public virtual string DiaChi { get; set; }
        public virtual string MaSoThue { get; set; }
    }
}
