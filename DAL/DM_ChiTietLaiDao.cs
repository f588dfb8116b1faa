using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietLaiDao : BaseDao<DM_ChiTietLai>
    {
        public DM_ChiTietLaiDao(ISession session) : base(session) { }
        public DM_ChiTietLaiDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        private DM_ChiTietDao<DM_ChiTietLai> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietLai>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietLai> getDMCTLaiByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietLai> getDMCTLaiByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietLai> getDMChiTietLaiByID(DM_ChiTietLai ctl)
        {
            return KindDao().getDanhMucDuaVaoID(ctl.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietLai> getDMChiTietLaiByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietLai> getDMChiTietLai(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietLai> GetDMCayThuMucLai(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietLai> GetDMChitietLaiDVMaAo(DM_ChiTietLai ctl)
        {
            return KindDao().GetDMChitietDVMaAo(ctl);
        }

        public void SaveRowChiTietLai(DM_ChiTietLai item)
        {
            KindDao().SaveKinds(new[] { item });
        }

        public void SaveListChiTietLai(List<DM_ChiTietLai> items)
        {
            KindDao().SaveKinds(items);
        }

        public void DeleteDMChiTietLai(DM_ChiTietLai ctl)
        {
            Delete(ctl);
        }
    }
}
