/*
 * Ma, Ten, a nullable Cha, an int STT, the bools IsSystem and An, and a Guid IDThuVienAnh.
 * TB_ChungTu and the DM_LoaiChungTu link classes carry Guids named IDLoaiChungTu.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_LoaiChungTu
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual Guid? Cha { get; set; }
        public virtual int STT { get; set; }
        public virtual bool IsSystem { get; set; }
        public virtual bool An { get; set; }
        public virtual Guid IDThuVienAnh { get; set; }
    }
}
