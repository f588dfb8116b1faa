using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChiTietDao : BaseDao<TB_ChiTiet>
    {
        public TB_ChiTietDao(ISession session) : base(session) { }
        public TB_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void SaveAllTB_ChiTiet(IList<TB_ChiTiet> items)
        {
            Write(() => { foreach (TB_ChiTiet item in items) Store(item); });
        }

        /// <summary>A voucher detail row that uses the catalogue item, null when none does.</summary>
        public TB_ChiTiet GetTB_ChiTietTheoIDDanhMuc(Guid id)
        {
            return session.CreateQuery("from TB_ChiTiet c where c.DM_ChiTiet.ID = :id")
                .SetGuid("id", id).SetMaxResults(1).UniqueResult<TB_ChiTiet>();
        }
    }
}
