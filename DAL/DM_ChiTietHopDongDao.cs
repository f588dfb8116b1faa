using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietHopDongDao : BaseDao<DM_ChiTietHopDong>
    {
        public DM_ChiTietHopDongDao(ISession session) : base(session) { }
        public DM_ChiTietHopDongDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        private DM_ChiTietDao<DM_ChiTietHopDong> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietHopDong>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietHopDong> getDMCTHopDongByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietHopDong> getDMCTHopDongByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietHopDong> getDMChiTietHopDongByID(DM_ChiTietHopDong cthd)
        {
            return KindDao().getDanhMucDuaVaoID(cthd.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietHopDong> getDMChiTietHopDongByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietHopDong> getDMChiTietHopDong(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietHopDong> GetDMCayThuMucHopDong(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietHopDong> GetDMChitiethopdongDVMaAo(DM_ChiTietHopDong cthd)
        {
            return KindDao().GetDMChitietDVMaAo(cthd);
        }

        public void SaveRowChiTietHopDong(DM_ChiTietHopDong item)
        {
            KindDao().SaveKinds(new[] { item });
        }

        public void SaveListChiTietHopDong(List<DM_ChiTietHopDong> items)
        {
            KindDao().SaveKinds(items);
        }

        public void DeleteDMChiTietHopDong(DM_ChiTietHopDong cthd)
        {
            Delete(cthd);
        }
    }
}
