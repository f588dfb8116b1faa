/*
 * DM_ChiTiet rows point here through IDNhom, which UpdateTaiKhoanDU and Sum compare with this ID.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DMS_NhomChiTiet
    {
        public virtual Guid ID { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual string CaptionMa { get; set; }
        public virtual string CaptionTen { get; set; }
        /// <summary>
        /// A full object reference, unlike the Guid-valued links in most other entities.
        /// </summary>
        public virtual DMS_NhomType DMS_NhomType { get; set; }
        public virtual Guid? Cha { get; set; }
        public virtual int STT { get; set; }
        public virtual int TrangThai { get; set; }
    }
}
