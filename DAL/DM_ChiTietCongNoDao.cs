using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class DM_ChiTietCongNoDao : BaseDao<DM_ChiTietCongNo>
    {
        public DM_ChiTietCongNoDao(ISession session) : base(session) { }
        public DM_ChiTietCongNoDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        private DM_ChiTietDao<DM_ChiTietCongNo> KindDao()
        {
            return new DM_ChiTietDao<DM_ChiTietCongNo>(session, statelessSession);
        }

        /// <summary>The rows of the group other than the one with this ID.</summary>
        public IList<DM_ChiTietCongNo> getDMCTCongNoByKacID(Guid id, DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByKacID(id, nhom);
        }

        /// <summary>The rows with this code in the group, leaving out the one with this ID.</summary>
        public IList<DM_ChiTietCongNo> getDMCTCongNoByMa(string ma, Guid idNhom, Guid id)
        {
            return KindDao().getDanhMucByMa(ma, idNhom, id);
        }

        public IList<DM_ChiTietCongNo> getDMChiTietCongNoByID(DM_ChiTietCongNo ctcn)
        {
            return KindDao().getDanhMucDuaVaoID(ctcn.ID);
        }

        /// <summary>The row of the item with this ID (a kind shares its item's ID); empty when the item is not of this kind.</summary>
        public IList<DM_ChiTietCongNo> getDMChiTietCongNoByIDChiTiet(Guid id)
        {
            return KindDao().getDanhMucDuaVaoID(id);
        }

        public IList<DM_ChiTietCongNo> getDMCongNo(DMS_NhomChiTiet nhom)
        {
            return KindDao().getDanhMucByIDNhom(nhom);
        }

        public IList<DM_ChiTietCongNo> GetDMCayThuMucCongNo(string maAo, DMS_NhomChiTiet nhom)
        {
            return KindDao().GetCayThuMuc(maAo, nhom);
        }

        public IList<DM_ChiTietCongNo> GetDMChitietcongnoDVMaAo(DM_ChiTietCongNo ctcn)
        {
            return KindDao().GetDMChitietDVMaAo(ctcn);
        }

        public void SaveRowChiTietCongNo(DM_ChiTietCongNo item)
        {
            KindDao().SaveKinds(new[] { item });
        }

        public void SaveRowListCN(IList<DM_ChiTietCongNo> items)
        {
            KindDao().SaveKinds(items);
        }

        public void DeleteDMChiTietCN(DM_ChiTietCongNo ctcn)
        {
            Delete(ctcn);
        }
    }
}
