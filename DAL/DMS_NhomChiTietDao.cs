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

        public void SaveRowList(List<DMS_NhomChiTiet> list)
        {
            SaveAll(list);
        }

        /// <summary>The group whose code is NC5, or null.</summary>
        public DMS_NhomChiTiet LoadNhomTheoMaNC5()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Ma = :ma")
                .SetParameter("ma", "NC5").SetMaxResults(1).UniqueResult<DMS_NhomChiTiet>();
        }

        /// <summary>The parent (Cha) of the group with this ID; empty when it has none.</summary>
        public IList<DMS_NhomChiTiet> GetCha(Guid ID)
        {
            return session.CreateQuery("from DMS_NhomChiTiet p where p.ID = (select c.Cha from DMS_NhomChiTiet c where c.ID = :id)")
                .SetParameter("id", ID).List<DMS_NhomChiTiet>();
        }

        public DMS_NhomChiTiet LoadDMS_NhomCT(Guid ID)
        {
            return session.Get<DMS_NhomChiTiet>(ID);
        }

        public IList<DMS_NhomChiTiet> GetNhomCTKhacID(Guid id)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID <> :id order by n.STT")
                .SetParameter("id", id).List<DMS_NhomChiTiet>();
        }

        /// <summary>The groups whose parent (Cha) is ID.</summary>
        public IList<DMS_NhomChiTiet> LoadNhomTheoCha(Guid ID)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Cha = :cha order by n.STT")
                .SetParameter("cha", ID).List<DMS_NhomChiTiet>();
        }

        public IList<DMS_NhomChiTiet> LoadNhomDVCha(Guid ID)
        {
            return LoadNhomTheoCha(ID);
        }

        /// <summary>All groups with their group type.</summary>
        public IList<DMS_NhomChiTiet> ListFetchAll()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n left join fetch n.DMS_NhomType order by n.STT")
                .List<DMS_NhomChiTiet>();
        }

        /// <summary>The top groups (no Cha) that are in use (TrangThai 1).</summary>
        public IList<DMS_NhomChiTiet> GetNhomChaTheotrangThai()
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.Cha is null and n.TrangThai = :tt order by n.STT")
                .SetParameter("tt", 1).List<DMS_NhomChiTiet>();
        }

        /// <summary>The highest order number (STT) of the groups; 0 when there are none.</summary>
        public int LoadSTTMax()
        {
            return Convert.ToInt32(session.CreateQuery("select max(n.STT) from DMS_NhomChiTiet n").UniqueResult<object>() ?? 0);
        }

        public DMS_NhomChiTiet GetNhomCTTheoID(Guid id)
        {
            return session.Get<DMS_NhomChiTiet>(id);
        }

        /// <summary>All groups with their type, in order, for the closing-transfer settings.</summary>
        public IList<DMS_NhomChiTiet> GetAll11()
        {
            return ListFetchAll();
        }
    }
}
