using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietVatTuDao : BaseDao<DM_ChiTietVatTu>
    {
        public DM_ChiTietVatTuDao(ISession session) : base(session) { }
        public DM_ChiTietVatTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        private DM_ChiTietDao<DM_ChiTietVatTu> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietVatTu>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietVatTu> getDMCTVatTuByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietVatTu> getDMCTVatTuByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietVatTu> getDMChiTietVatTuByID(DM_ChiTietVatTu ctvt)
        {
            return KindDao().getDanhMucDuaVaoID(ctvt.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietVatTu> getDMChiTietVatTuByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietVatTu> getDMChiTietVatTu(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietVatTu> GetDMCayThuMucVatTu(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietVatTu> GetDMChitietvattuDVMaAo(DM_ChiTietVatTu ctvt)
        {
            return KindDao().GetDMChitietDVMaAo(ctvt);
        }

        public void SaveRowChiTietVatTu(DM_ChiTietVatTu item)
        {
            KindDao().SaveKinds(new[] { item });
        }

        public void SaveListChiTietVatTu(List<DM_ChiTietVatTu> items)
        {
            KindDao().SaveKinds(items);
        }

        public void DeleteDMChiTietVatTu(DM_ChiTietVatTu ctvt)
        {
            Delete(ctvt);
        }
    }
}
