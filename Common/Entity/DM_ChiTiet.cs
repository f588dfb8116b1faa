/*
 * Base item that the DM_ChiTiet subclasses extend. TB_ChiTiet links it to a row, and the BLL
 * queries match it by ID or by IDNhom.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_ChiTiet
    {
        public virtual Guid ID { get; set; }
        public virtual Guid IDNhom { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual Guid? Cha { get; set; }
        public virtual string MaAo { get; set; }
        public virtual int STT { get; set; }
    }
}
