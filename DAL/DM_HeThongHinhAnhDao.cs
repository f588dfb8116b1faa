/*
 * Reads a tree of entries linked by Cha, the parent's ID, where top entries are found by their
 * code and children come back ordered by Ma. It also lists the images of a separate library and
 * saves an entry through the base SaveRow.
 */
using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_HeThongHinhAnhDao : BaseDao<DM_HeThongHinhAnh>
    {
        public DM_HeThongHinhAnhDao(ISession session) : base(session) { }
        public DM_HeThongHinhAnhDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>
        /// Saves a single entry and returns the list that SaveRow gives back.
        /// </summary>
        public List<DM_HeThongHinhAnh> SaveAll(DM_HeThongHinhAnh item)
        {
            return SaveRow(item);
        }

        /// <summary>The entries under the entry whose code is MaLoai (the object kind).</summary>
        public IList<DM_HeThongHinhAnh> GetHeThongAnhTheoMaLoai(string MaLoai)
        {
            // The subquery turns the code into IDs, so if several entries share MaLoai their
            // children are merged into one list. An unknown code gives an empty list.
            return session.CreateQuery("from DM_HeThongHinhAnh h where h.Cha in (select k.ID from DM_HeThongHinhAnh k where k.Ma = :ma) order by h.Ma")
                .SetParameter("ma", MaLoai).List<DM_HeThongHinhAnh>();
        }

        public IList<DM_HeThongHinhAnh> GetHeThongTheoCha(Guid CHA)
        {
            return session.CreateQuery("from DM_HeThongHinhAnh h where h.Cha = :cha order by h.Ma")
                .SetParameter("cha", CHA).List<DM_HeThongHinhAnh>();
        }

        /// <summary>The entry with this code, or null.</summary>
        public DM_HeThongHinhAnh GetHeThongTheoMa(string Ma)
        {
            return session.CreateQuery("from DM_HeThongHinhAnh h where h.Ma = :ma")
                .SetParameter("ma", Ma).SetMaxResults(1).UniqueResult<DM_HeThongHinhAnh>();
        }

        /// <summary>Every image of the library.</summary>
        public IList<DMS_ThuVienAnh> GetAllImage()
        {
            return session.CreateQuery("from DMS_ThuVienAnh a order by a.Ma").List<DMS_ThuVienAnh>();
        }
    }
}
