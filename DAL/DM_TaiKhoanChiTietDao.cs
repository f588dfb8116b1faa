using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanChiTietDao : BaseDao<DM_TaiKhoanChiTiet>
    {
        public DM_TaiKhoanChiTietDao(ISession session) : base(session) { }
        public DM_TaiKhoanChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The account links of the group.</summary>
        public List<DM_TaiKhoanChiTiet> ListDetailAccount(DMS_NhomChiTiet nct)
        {
            return new List<DM_TaiKhoanChiTiet>(session.CreateQuery("from DM_TaiKhoanChiTiet c where c.IDNhomChiTiet = :id")
                .SetParameter("id", nct.ID).List<DM_TaiKhoanChiTiet>());
        }

        public void SaveListTK(IList<DM_TaiKhoanChiTiet> item)
        {
            SaveAll(item);
        }

        /// <summary>The detail groups linked to the account.</summary>
        public List<DMS_NhomChiTiet> ListLikeAccount(DM_TaiKhoan tk)
        {
            return new List<DMS_NhomChiTiet>(session.CreateQuery("from DMS_NhomChiTiet n where n.ID in (select tc.IDNhomChiTiet from DM_TaiKhoanChiTiet tc where tc.IDTaiKhoan = :id) order by n.STT")
                .SetGuid("id", tk.IDTaiKhoan).List<DMS_NhomChiTiet>());
        }

        /// <summary>Every account-group link.</summary>
        public IList<DM_TaiKhoanChiTiet> ListAllFetch()
        {
            return GetAll();
        }
    }
}
