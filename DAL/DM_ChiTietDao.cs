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

        /// <summary>Every catalogue item of kind T, by code.</summary>
        public IList<T> ListDetail()
        {
            return session.CreateCriteria(typeof(T)).AddOrder(Order.Asc("Ma")).List<T>();
        }

        public void SaveList(IList<T> ll)
        {
            SaveAll(ll);
        }
    }
}
