/*
 * Two Guid links, IDTaiKhoan and IDNhomChiTiet, under an ID. They are values, not object
 * references.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_TaiKhoanChiTiet
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDTaiKhoan { get; set; }
        public virtual Guid IDNhomChiTiet { get; set; }
    }
}
