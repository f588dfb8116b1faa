using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietDao<T> : BaseDao<T>
    {
        public DM_ChiTietDao(ISession session) : base(session) { }
        public DM_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public T GetObjectByID(Guid id)
        {
            return session.Get<T>(id);
        }

        /// <summary>The items of the group, by code.</summary>
        public List<T> HGetByIDNhom(Guid idNhom)
        {
            return session.CreateQuery("from " + typeof(T).Name + " where IDNhom = :nhom order by Ma").SetParameter("nhom", idNhom).List<T>().ToList();
        }
    }
}
