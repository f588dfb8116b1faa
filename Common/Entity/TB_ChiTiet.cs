/*
 * Links a TB_ChiTietRow to a DM_ChiTiet, and the BLL queries find a row's material and warehouse
 * through it.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_ChiTiet
    {
        public virtual Guid IDChiTiet { get; set; }
        public virtual TB_ChiTietRow TB_ChiTietRow { get; set; }
        public virtual DM_ChiTiet DM_ChiTiet { get; set; }
    }
}
