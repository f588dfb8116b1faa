/*
 * Pairs an IDLoaiChungTu Guid with an IDReport Guid under its own ID, with no logic.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_LoaiChungTuReport
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
        public virtual Guid IDReport { get; set; }
    }
}
