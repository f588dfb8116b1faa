/*
 * Property bag with no logic and only virtual auto-properties.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DMS_ChungTuReport
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual int Loai { get; set; }
        public virtual bool An { get; set; }
        /// <summary>
        /// Nullable, so a row can leave Nhom unset.
        /// </summary>
        public virtual Guid? Nhom { get; set; }
        public virtual int STT { get; set; }
    }
}
