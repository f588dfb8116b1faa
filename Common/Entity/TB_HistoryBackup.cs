/*
 * Property bag of a Guid ID, a DateTime Ngay and an int Loai.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_HistoryBackup
    {
        public virtual Guid ID { get; set; }
        public virtual DateTime Ngay { get; set; }
        public virtual int Loai { get; set; }
    }
}
