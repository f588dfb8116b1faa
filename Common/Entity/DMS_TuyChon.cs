/*
 * Two separate Guids, IDTuyChon and ID, plus Ma, a string GiaTri and an int STT, with no
 * behaviour.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DMS_TuyChon
    {
        public virtual Guid IDTuyChon { get; set; }
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string GiaTri { get; set; }
        public virtual int STT { get; set; }
    }
}
