/*
 * Pairs the Guids IDLoaiChungTu and IDTaiKhoan and adds an int HeSo, with no behaviour beyond
 * storage.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_LoaiChungTuTK
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDLoaiChungTu { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
        public virtual int HeSo { get; set; }
    }
}
