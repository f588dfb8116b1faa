/*
 * Reads company units. The first unit by code stands for the company itself, so getdonvi and
 * GetDonViByMa rely on the same ordering by Ma.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_DonViDao : BaseDao<DM_DonVi>
    {
        public DM_DonViDao(ISession session) : base(session) { }
        public DM_DonViDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The company unit: the unit with the lowest code.</summary>
        public DM_DonVi getdonvi()
        {
            // Ordering by Ma with SetMaxResults(1) gives the lowest code, so UniqueResult never
            // sees more than one row, and an empty table gives null. Ma is compared as text, so
            // under usual string ordering "10" comes before "2".
            return session.CreateQuery("from DM_DonVi order by Ma").SetMaxResults(1).UniqueResult<DM_DonVi>();
        }

        public IList<DM_DonVi> GetDonViDuaVaoMa(string ma)
        {
            return session.CreateQuery("from DM_DonVi where Ma = :ma").SetString("ma", ma).List<DM_DonVi>();
        }

        public IList<DM_DonVi> GetDonViAll()
        {
            return GetAll();
        }

        /// <summary>The company units, the first one being the company itself.</summary>
        public IList<DM_DonVi> GetDonViByMa()
        {
            return session.CreateQuery("from DM_DonVi order by Ma").List<DM_DonVi>();
        }
    }
}
