using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietDao<T> : BaseDao<T>
    {
        public DM_ChiTietDao(ISession session) : base(session) { }
        public DM_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>All catalogue items.</summary>
        public IList<T> getDanhMucChiTiet()
        {
            return GetAll();
        }

        /// <summary>The item with this id; null when there is none.</summary>
        public T getDanhMucTheoID(Guid id)
        {
            return session.Get<T>(id);
        }
    }
}
