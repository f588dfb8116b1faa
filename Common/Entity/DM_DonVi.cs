/*
 * Guid ID, Ma and Ten, plus the strings DiaChi and MaSoThue, the same pair that DM_ChiTietCongNo
 * adds.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_DonVi
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual string DiaChi { get; set; }
        public virtual string MaSoThue { get; set; }
    }
}
