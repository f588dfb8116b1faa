/*
 * Lists every DMS_TinhGia row in Ma order through the caller's session; storing and deleting come
 * from the inherited BaseDao methods.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_TinhGiaDao : BaseDao<DMS_TinhGia>
    {
        public DMS_TinhGiaDao(ISession session) : base(session) { }
        public DMS_TinhGiaDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public IList<DMS_TinhGia> GetTinhGia()
        {
            return session.CreateQuery("from DMS_TinhGia order by Ma").List<DMS_TinhGia>();
        }
    }
}
