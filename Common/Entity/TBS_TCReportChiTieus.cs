/*
 * Row with an int IDChiTieu, a MaReport string, Ma, Ten and STT. The ColValues and Definitions
 * classes also carry an int IDChiTieu.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_TCReportChiTieus
    {
        public virtual Guid ID { get; set; }
        public virtual int IDChiTieu { get; set; }
        public virtual string MaReport { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual int STT { get; set; }
    }
}
