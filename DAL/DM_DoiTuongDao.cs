/*
 * Lists every object ordered by code and deletes one through the base class. Nothing filters or
 * pages, so List() loads the whole table on each call.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_DoiTuongDao : BaseDao<DM_DoiTuong>
    {
        public DM_DoiTuongDao(ISession session) : base(session) { }
        public DM_DoiTuongDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>Every object by code.</summary>
        public IList<DM_DoiTuong> List()
        {
            return session.CreateQuery("from DM_DoiTuong order by Ma").List<DM_DoiTuong>();
        }

        public void Del(DM_DoiTuong dt)
        {
            Delete(dt);
        }
    }
}
