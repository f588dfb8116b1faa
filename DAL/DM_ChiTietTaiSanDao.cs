using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietTaiSanDao : BaseDao<DM_ChiTietTaiSan>
    {
        public DM_ChiTietTaiSanDao(ISession session) : base(session) { }
        public DM_ChiTietTaiSanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        private DM_ChiTietDao<DM_ChiTietTaiSan> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietTaiSan>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietTaiSan> getDMCTTaiSanByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietTaiSan> getDMCTTaiSanByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietTaiSan> getDMChiTietTaiSanByID(DM_ChiTietTaiSan ctts)
        {
            return KindDao().getDanhMucDuaVaoID(ctts.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietTaiSan> getDMChiTietTaiSanByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietTaiSan> getDMChiTaiSan(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietTaiSan> GetDMCayThuMucTaiSan(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietTaiSan> GetDMChitiettaisanDVMaAo(DM_ChiTietTaiSan ctts)
        {
            return KindDao().GetDMChitietDVMaAo(ctts);
        }

        public void SaveRowChiTietTaiSan(DM_ChiTietTaiSan item)
        {
            Save(item, true);
        }

        public void SaveListChiTietTaiSan(List<DM_ChiTietTaiSan> items)
        {
            SaveAll(items);
        }

        public void DeleteDMChiTietTaiSan(DM_ChiTietTaiSan ctts)
        {
            Delete(ctts);
        }
    }
}
