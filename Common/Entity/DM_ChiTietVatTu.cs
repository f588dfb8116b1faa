/*
 * DM_ChiTiet with one extra string, DVT, and no logic.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTietVatTu : DM_ChiTiet
    {
        public virtual string DVT { get; set; }
    }
}
