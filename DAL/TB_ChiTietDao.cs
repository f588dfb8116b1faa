using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChiTietDao : BaseDao<TB_ChiTiet>
    {
        public TB_ChiTietDao(ISession session) : base(session) { }
        public TB_ChiTietDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void SaveAllTB_ChiTiet(IList<TB_ChiTiet> items)
        {
            Write(() => { foreach (TB_ChiTiet item in items) Store(item); });
        }

        /// <summary>A voucher detail row that uses the catalogue item, null when none does.</summary>
        public TB_ChiTiet GetTB_ChiTietTheoIDDanhMuc(Guid id)
        {
            return session.CreateQuery("from TB_ChiTiet c where c.DM_ChiTiet.ID = :id")
                .SetGuid("id", id).SetMaxResults(1).UniqueResult<TB_ChiTiet>();
        }

        /// <summary>The catalogue items that detail items use.</summary>
        public IList<DM_ChiTiet> ListChiTiet()
        {
            return session.CreateQuery("from DM_ChiTiet ct where ct.ID in (select c.DM_ChiTiet.ID from TB_ChiTiet c) order by ct.Ma").List<DM_ChiTiet>();
        }

        /// <summary>The detail items of a row.</summary>
        public IList<TB_ChiTiet> GetByID(TB_ChiTietRow row)
        {
            return session.CreateQuery("from TB_ChiTiet where TB_ChiTietRow.IDChiTietRow = :row").SetGuid("row", row.IDChiTietRow).List<TB_ChiTiet>();
        }

        /// <summary>The detail items of a row that point to this catalogue item.</summary>
        public IList<TB_ChiTiet> GetByIDRow(DM_ChiTiet ct, TB_ChiTietRow row)
        {
            return session.CreateQuery("from TB_ChiTiet where DM_ChiTiet.ID = :ct and TB_ChiTietRow.IDChiTietRow = :row")
                .SetGuid("ct", ct.ID).SetGuid("row", row.IDChiTietRow).List<TB_ChiTiet>();
        }

        /// <summary>The detail items of every row of a posting.</summary>
        public IList<TB_ChiTiet> ListByAccount(TB_DinhKhoan dk)
        {
            return session.CreateQuery("from TB_ChiTiet c where c.TB_ChiTietRow.TB_DinhKhoan.IDDinhKhoan = :id").SetGuid("id", dk.IDDinhKhoan).List<TB_ChiTiet>();
        }
    }
}
