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

        /// <summary>The catalogue items of a group.</summary>
        public List<T> getDanhMucByIDNhom(DMS_NhomChiTiet nhom)
        {
            return new List<T>(session.CreateCriteria(typeof(T)).Add(NHibernate.Criterion.Restrictions.Eq("IDNhom", nhom.ID))
                .AddOrder(NHibernate.Criterion.Order.Asc("Ma")).List<T>());
        }
    }
}
