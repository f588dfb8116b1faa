using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.DAL;
using NHibernate;

namespace Daldadex.BLL
{
    /// <summary>
    /// The cost of issued stock, taking the oldest receipts first.
    /// </summary>
    public class CostFiFo
    {
        private ISession normalSession;
        private IStatelessSession statelessSession;

        public CostFiFo(ISession normalSession, IStatelessSession statelessSession)
        {
            this.normalSession = normalSession;
            this.statelessSession = statelessSession;
        }

        /// <summary>
        /// The cost of issuing the quantity of the material from the warehouse (every warehouse for
        /// Guid.Empty): the receipts on inventory accounts are taken oldest first, after the
        /// quantity that the issues already took from them, each at its own unit price.
        /// </summary>
        public decimal FiFoVoucher(Guid wareHouse, Guid material, decimal quantity)
        {
            IQuery query = normalSession.CreateQuery("select r.HeSo, r.SoLuong, r.SoTien from TB_ChiTietRow r join r.TB_DinhKhoan d join d.TB_ChungTu c"
                + " where exists (from TB_ChiTiet x where x.TB_ChiTietRow = r and x.DM_ChiTiet.ID = :item)"
                + " and exists (from TB_DangKyTaiKhoan g where g.DM_TaiKhoan = d.DM_TaiKhoan and g.Flag in (:flags))"
                + (wareHouse == Guid.Empty ? "" : " and exists (from TB_ChiTiet k where k.TB_ChiTietRow = r and k.DM_ChiTiet.ID = :kho)")
                + " order by c.NgayGhiSo, c.SoChungTu")
                .SetParameter("item", material).SetParameterList("flags", DM_TaiKhoanDao.InventoryFlags);
            if (wareHouse != Guid.Empty)
                query.SetParameter("kho", wareHouse);
            IList<object[]> rows = query.List<object[]>();
            decimal issued = rows.Where(r => (int)r[0] < 0).Sum(r => (decimal)r[1]);
            decimal cost = 0;
            foreach (object[] receipt in rows.Where(r => (int)r[0] > 0))
            {
                decimal soLuong = (decimal)receipt[1];
                decimal used = Math.Min(issued, soLuong);
                issued -= used;
                decimal take = Math.Min(quantity, soLuong - used);
                if (take > 0)
                {
                    cost += take * (decimal)receipt[2] / soLuong;
                    quantity -= take;
                }
            }
            return cost;
        }
    }
}
