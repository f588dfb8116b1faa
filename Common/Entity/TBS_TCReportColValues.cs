/*
 * Keyed by the Guid IDVL rather than an ID, it stores a GiaTri string for an int IDCol and
 * IDChiTieu pair.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_TCReportColValues
    {
        public virtual Guid IDVL { get; set; }
        public virtual int IDCol { get; set; }
        public virtual int IDChiTieu { get; set; }
        public virtual string GiaTri { get; set; }
    }
}
