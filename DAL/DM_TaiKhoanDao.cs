using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_TaiKhoanDao : BaseDao<DM_TaiKhoan>
    {
        public DM_TaiKhoanDao(ISession session) : base(session) { }
        public DM_TaiKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The group nct when accounts are attached to it (DM_TaiKhoanChiTiet); empty otherwise.</summary>
        public IList<DMS_NhomChiTiet> GetByIDNhomCT(DMS_NhomChiTiet nct)
        {
            return session.CreateQuery("from DMS_NhomChiTiet n where n.ID = :id and n.ID in (select c.IDNhomChiTiet from DM_TaiKhoanChiTiet c)")
                .SetGuid("id", nct.ID).List<DMS_NhomChiTiet>();
        }

        public DM_TaiKhoan saveRow(DM_TaiKhoan item)
        {
            return Save(item, true);
        }

        public void savelistRow(List<DM_TaiKhoan> items)
        {
            SaveAll(items);
        }
    }
}
