using System;

namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A report id with its group, as a query returns it. Not mapped.
    /// </summary>
    public class DMS_ChungTuReportModel
    {
        public virtual Guid ID { get; set; }
        public virtual Guid? NHOM { get; set; }
    }
}
