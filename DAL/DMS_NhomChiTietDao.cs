using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_NhomChiTietDao : BaseDao<DMS_NhomChiTiet>
    {
        public DMS_NhomChiTietDao(ISession session) : base(session) { }
        public DMS_NhomChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The parent groups (no Cha), ordered by their state.</summary>
        public IList<DMS_NhomChiTiet> GetNhomChaTheotrangThai()
        {
            return session.CreateQuery("from DMS_NhomChiTiet where Cha is null order by TrangThai, STT, Ma").List<DMS_NhomChiTiet>();
        }

        /// <summary>Every group with its group type fetched.</summary>
        public IList<DMS_NhomChiTiet> ListFetchAccount()
        {
            return session.CreateQuery("from DMS_NhomChiTiet g left join fetch g.DMS_NhomType order by g.STT, g.Ma").List<DMS_NhomChiTiet>();
        }

        public DMS_NhomChiTiet GetNhomChiTietDVID(Guid id)
        {
            return session.Get<DMS_NhomChiTiet>(id);
        }
    }
}
