/*
 * Joins an int IDCol and an int IDChiTieu with two Guids, IDTaiKhoan and IDCachTinh, under its own
 * Guid ID.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TBS_TCReportDefinitions
    {
        public virtual Guid ID { get; set; }
        public virtual int IDCol { get; set; }
        public virtual int IDChiTieu { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
        public virtual Guid IDCachTinh { get; set; }
    }
}
