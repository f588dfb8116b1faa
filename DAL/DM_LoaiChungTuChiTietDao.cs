using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_LoaiChungTuChiTietDao : BaseDao<DM_LoaiChungTuChiTiet>
    {
        public DM_LoaiChungTuChiTietDao(ISession session) : base(session) { }
        public DM_LoaiChungTuChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Removes the voucher-type links of the detail group ID.</summary>
        public void DeleteChungTuChiTiet(Guid ID)
        {
            Write(() => session.CreateQuery("delete from DM_LoaiChungTuChiTiet c where c.IDNhomChiTiet = :id")
                .SetParameter("id", ID).ExecuteUpdate());
        }
    }
}
