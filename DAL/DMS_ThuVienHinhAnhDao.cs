/*
 * Looks up image-library rows by ID, either as a list or as a single entity, and lists the whole
 * library in Ma order through the caller's session.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DMS_ThuVienHinhAnhDao : BaseDao<DMS_ThuVienAnh>
    {
        public DMS_ThuVienHinhAnhDao(ISession session) : base(session) { }
        public DMS_ThuVienHinhAnhDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The images with this ID (one at most).</summary>
        public IList<DMS_ThuVienAnh> SelectItem(Guid id)
        {
            // An HQL query, so an absent ID gives an empty list rather than null.
            return session.CreateQuery("from DMS_ThuVienAnh where ID = :id").SetParameter("id", id).List<DMS_ThuVienAnh>();
        }

        public DMS_ThuVienAnh GetThuVienAnhDVID(Guid id)
        {
            // Get returns null when no row has this ID.
            return session.Get<DMS_ThuVienAnh>(id);
        }

        /// <summary>The library, by code.</summary>
        public IList<DMS_ThuVienAnh> GetThuVienAnh()
        {
            return session.CreateQuery("from DMS_ThuVienAnh a order by a.Ma").List<DMS_ThuVienAnh>();
        }
    }
}
