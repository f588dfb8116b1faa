/*
 * Holds a string GiaTri at the IDCol and IDRow Guids for an IDNhomChiTiet, under its own ID.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_NCTColValue
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDCol { get; set; }
        public virtual Guid IDNhomChiTiet { get; set; }
        public virtual string GiaTri { get; set; }
        public virtual Guid IDRow { get; set; }
    }
}
