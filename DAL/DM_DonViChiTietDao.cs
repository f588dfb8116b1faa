/*
 * Reads unit detail rows keyed by the unit code MaDV and saves one row through the base Save.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_DonViChiTietDao : BaseDao<DM_DonViChiTiet>
    {
        public DM_DonViChiTietDao(ISession session) : base(session) { }
        public DM_DonViChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public IList<DM_DonViChiTiet> GetDonViChiTietDuaVaoID(string ma)
        {
            // Returns every detail row whose MaDV equals ma, so several rows may come back for one
            // code, or an empty list when none match.
            return session.CreateQuery("from DM_DonViChiTiet where MaDV = :ma").SetString("ma", ma).List<DM_DonViChiTiet>();
        }

        public DM_DonViChiTiet GetDonViChiTietDuaVaoMa(string ma)
        {
            // SetMaxResults(1) keeps UniqueResult from throwing when several rows share the code.
            // With no order, the database decides which one comes back, and null comes back when
            // none match.
            return session.CreateQuery("from DM_DonViChiTiet where MaDV = :ma").SetString("ma", ma).SetMaxResults(1).UniqueResult<DM_DonViChiTiet>();
        }

        public IList<DM_DonViChiTiet> GetDonViChiTietAll()
        {
            return GetAll();
        }

        public void SaveRowDonViChiTiet(DM_DonViChiTiet item)
        {
            Save(item, true);
        }
    }
}
