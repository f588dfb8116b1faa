/*
 * A Guid ID, an int TypeID, Ma and Ten, which DMS_NhomChiTiet holds as an object reference.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DMS_NhomType
    {
        public virtual Guid ID { get; set; }
        public virtual int TypeID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
    }
}
