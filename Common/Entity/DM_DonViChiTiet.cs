/*
 * Property bag keyed by a Guid ID, with MaDV, Ten and a string GiaTri, and no behaviour.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_DonViChiTiet
    {
        public virtual Guid ID { get; set; }
        public virtual string MaDV { get; set; }
        public virtual string Ten { get; set; }
        public virtual string GiaTri { get; set; }
    }
}
