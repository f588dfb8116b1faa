/*
 * A Key and GiaTri string pair for a MaDV under its own Guid ID, with no logic.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_DonViTuyChon
    {
        public virtual Guid ID { get; set; }
        public virtual string MaDV { get; set; }
        public virtual string Key { get; set; }
        public virtual string GiaTri { get; set; }
    }
}
