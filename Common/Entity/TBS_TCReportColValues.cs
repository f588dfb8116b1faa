using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_TCReportColValues
    {
        public virtual Guid IDVL { get; set; }
        public virtual Guid IDCol { get; set; }
        public virtual Guid IDChiTieu { get; set; }
        public virtual string GiaTri { get; set; }
    }
}
