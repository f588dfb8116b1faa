/*
 * Stores a single group type and lists all group types ordered by TypeID, through the session
 * handed to the constructor.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomTypeDao : BaseDao<DMS_NhomType>
    {
        public DMS_NhomTypeDao(ISession session) : base(session) { }
        public DMS_NhomTypeDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void Savetype(DMS_NhomType type)
        {
            // Store gives an empty ID a new Guid and then inserts or updates; Write joins an
            // active transaction or commits one of its own.
            Write(() => Store(type));
        }

        /// <summary>All group types, in the order of their TypeID.</summary>
        public IList<DMS_NhomType> LoadTatCa_NhomType()
        {
            return session.CreateQuery("from DMS_NhomType t order by t.TypeID").List<DMS_NhomType>();
        }
    }
}
