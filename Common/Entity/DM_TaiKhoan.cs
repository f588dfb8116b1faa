/*
 * The BLL queries pass IDTaiKhoan as :tk and match Ma as the account code. Ma values also fill
 * TaiKhoanDU.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class DM_TaiKhoan
    {

        public DM_TaiKhoan()
        {
            // The list starts empty, not null, until the setter replaces it.
            TB_DangKyTaiKhoans = new List<TB_DangKyTaiKhoan>();
        }

        public virtual Guid IDTaiKhoan { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual Guid? Cha { get; set; }
        public virtual int Loai { get; set; }
        public virtual IList<TB_DangKyTaiKhoan> TB_DangKyTaiKhoans { get; set; }
    }
}
