using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Criterion;

namespace Daldadex.DAL
{
    public class DM_ChiTietDao<T> : BaseDao<T>
    {
        public DM_ChiTietDao(ISession session) : base(session) { }
        public DM_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The items with these IDs.</summary>
        public IList<T> GetList(List<Guid> ids)
        {
            return session.CreateCriteria(typeof(T)).Add(Restrictions.In("ID", ids)).List<T>();
        }
    }
}
