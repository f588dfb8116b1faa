/*
 * Reads and writes units of measure through the shared NHibernate session. Lookups by code or by
 * name are HQL queries with bound parameters, while listing, deleting by id and saving a list go
 * straight to the base data-access methods.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_DVTDao : BaseDao<DM_DVT>
    {
        public DM_DVTDao(ISession session) : base(session) { }
        public DM_DVTDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public List<DM_DVT> GetAllUnit()
        {
            return GetAll();
        }

        /// <summary>The units with this code other than the one with this ID.</summary>
        public IList<DM_DVT> CountDVTByMa(string ma, Guid id)
        {
            // An empty result means no other unit uses the code. The unit's own ID is left out, so
            // saving a unit again under its own code does not count as a clash.
            return session.CreateQuery("from DM_DVT where Ma = :ma and ID <> :id")
                .SetString("ma", ma).SetGuid("id", id).List<DM_DVT>();
        }

        public void DeleteDVTById(Guid id)
        {
            DeleteById(id);
        }

        public List<DM_DVT> GetDataByTen(string ten)
        {
            return new List<DM_DVT>(session.CreateQuery("from DM_DVT where Ten = :ten").SetString("ten", ten).List<DM_DVT>());
        }

        public void SaveListDVT(List<DM_DVT> items)
        {
            SaveAll(items);
        }
    }
}
