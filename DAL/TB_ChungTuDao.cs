using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;

namespace Daldadex.DAL
{
    public class TB_ChungTuDao : BaseDao<TB_ChungTu>
    {
        public TB_ChungTuDao(ISession session) : base(session) { }
        public TB_ChungTuDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>
        /// Stock of a material: the quantity received less the quantity issued on the rows of
        /// inventory accounts, in the warehouse given or in all when it is null. The ids come as
        /// ToFireBird() bytes (Guid.ToByteArray order); FirebirdClient stores a Guid in RFC order, so
        /// they are passed back as the Guids they were made from.
        /// </summary>
        public decimal TonKho(byte[] kho, byte[] hh)
        {
            string sql = "select coalesce(sum(r.SOLUONG * r.HESO), 0) from TB_CHITIETROW r join TB_DINHKHOAN d on d.IDDINHKHOAN = r.IDDINHKHOAN"
                + " where exists (select 1 from TB_CHITIET c where c.IDCHITIETROW = r.IDCHITIETROW and c.IDDMCHITIET = :hh)"
                + " and exists (select 1 from TB_DANGKYTAIKHOAN g where g.IDTAIKHOAN = d.IDTAIKHOAN and g.FLAG in (:flags))";
            if (kho != null)
                sql += " and exists (select 1 from TB_CHITIET k where k.IDCHITIETROW = r.IDCHITIETROW and k.IDDMCHITIET = :kho)";
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.SetParameter("hh", new Guid(hh)).SetParameterList("flags", DM_TaiKhoanDao.InventoryFlags);
            if (kho != null)
                query.SetParameter("kho", new Guid(kho));
            return Convert.ToDecimal(query.UniqueResult<object>());
        }
    }
}
