/*
 * Reads every DMS_Forms row in Ma order through the caller's session; the save, get and delete
 * methods come from BaseDao.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_FormsDao : BaseDao<DMS_Forms>
    {
        public DMS_FormsDao(ISession session) : base(session) { }
        public DMS_FormsDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public IList<DMS_Forms> GetAllForms()
        {
            return session.CreateQuery("from DMS_Forms order by Ma").List<DMS_Forms>();
        }
    }
}
