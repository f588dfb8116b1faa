using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_DinhKhoanDao : BaseDao<TB_DinhKhoan>
    {
        public TB_DinhKhoanDao(ISession session) : base(session) { }
        public TB_DinhKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The postings on the accounts with these codes.</summary>
        public IList<TB_DinhKhoan> ListReflect(string[] codes)
        {
            return session.CreateQuery("select d from TB_DinhKhoan d join d.DM_TaiKhoan a where a.Ma in (:codes)")
                .SetParameterList("codes", codes).List<TB_DinhKhoan>();
        }
    }
}
