/*
 * Reads unit options, which are rows keyed by a unit code MaDV and an option Key, and saves one
 * row through the base Save. The queries filter on either key or on both, or return every row.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_DonViTuyChonDao : BaseDao<DM_DonViTuyChon>
    {
        public DM_DonViTuyChonDao(ISession session) : base(session) { }
        public DM_DonViTuyChonDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public IList<DM_DonViTuyChon> GetDonViTuyChonDuaVaoKey(string maDV, string key)
        {
            // Both filters together pick one unit's value for one option. The result is a list, so
            // any duplicate rows for the same pair all come back and the caller must choose among
            // them.
            return session.CreateQuery("from DM_DonViTuyChon where MaDV = :ma and Key = :key")
                .SetString("ma", maDV).SetString("key", key).List<DM_DonViTuyChon>();
        }

        public IList<DM_DonViTuyChon> GetDonViTuyChonDVKey(string key)
        {
            return session.CreateQuery("from DM_DonViTuyChon where Key = :key").SetString("key", key).List<DM_DonViTuyChon>();
        }

        public IList<DM_DonViTuyChon> GetDonViTuyChonDVMaDV(string maDV)
        {
            return session.CreateQuery("from DM_DonViTuyChon where MaDV = :ma").SetString("ma", maDV).List<DM_DonViTuyChon>();
        }

        public IList<DM_DonViTuyChon> GetDonViTuyChonDuaVaoID(string maDV)
        {
            // Uses the same filter as GetDonViTuyChonDVMaDV, so it returns every option of the
            // unit rather than one row by an ID.
            return GetDonViTuyChonDVMaDV(maDV);
        }

        public IList<DM_DonViTuyChon> GetDonViTuyChonAll()
        {
            return GetAll();
        }

        public void SaveRowDonViTuyChon(DM_DonViTuyChon item)
        {
            Save(item, true);
        }
    }
}
