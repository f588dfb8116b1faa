/*
 * Holds a Guid ID, Ma and Ten, with nothing more.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_DoiTuong
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
    }
}
