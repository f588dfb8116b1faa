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

        public DMS_ThuVienAnh GetThuVienAnhDVID(Guid id)
        {
            return session.Get<DMS_ThuVienAnh>(id);
        }

        /// <summary>The image with this ID, as a list (empty when there is none).</summary>
        public IList<DMS_ThuVienAnh> SelectItem(Guid ID)
        {
            return session.CreateQuery("from DMS_ThuVienAnh a where a.ID = :id")
                .SetParameter("id", ID).List<DMS_ThuVienAnh>();
        }

        /// <summary>The library, by code.</summary>
        public IList<DMS_ThuVienAnh> GetThuVienAnh()
        {
            return session.CreateQuery("from DMS_ThuVienAnh a order by a.Ma").List<DMS_ThuVienAnh>();
        }
    }
}
