/*
 * A user row keyed by IDUser, with Ma, Ten, MatKhau, an IsSystem flag, DateOnline and MaDV; every
 * member is virtual for proxying.
 */
using System;
using System.Collections.Generic;

namespace Daldadex.Common.Entity
{
    public class TB_User
    {
        public virtual Guid IDUser { get; set; }
        public virtual string Ma { get; set; }
        public virtual string Ten { get; set; }
        public virtual string MatKhau { get; set; }
        public virtual bool IsSystem { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime DateOnline { get; set; }
        public virtual string MaDV { get; set; }
    }
}
