/*
 * Property bag of a Guid ID, an int Loai and a string GiaTri.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_TaiSanCauHinh
    {
        public virtual Guid ID { get; set; }
        public virtual int Loai { get; set; }
        public virtual string GiaTri { get; set; }
    }
}
