/*
 * DM_ChiTiet extended by one decimal, LaiSuat, with no behaviour added.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTietLai : DM_ChiTiet
    {
        public virtual decimal LaiSuat { get; set; }
    }
}
