/*
 * A Guid-keyed row holding Thang, Nam, a code Ma and a decimal GiaTri; virtual members allow proxy
 * subclasses.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_TKThue
    {
        public virtual Guid ID { get; set; }
        public virtual int Thang { get; set; }
        public virtual int Nam { get; set; }
        public virtual string Ma { get; set; }
        public virtual decimal GiaTri { get; set; }
    }
}
