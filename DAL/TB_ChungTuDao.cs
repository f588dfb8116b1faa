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

        /// <summary>The voucher type with code Ma; null when there is none.</summary>
        public DM_LoaiChungTu GetLoaiChungTuTheoMa(string Ma)
        {
            return session.QueryOver<DM_LoaiChungTu>().Where(x => x.Ma == Ma).Take(1).SingleOrDefault();
        }

        public void SaveChungTu(TB_ChungTu item)
        {
            Write(() => Store(item));
        }

        /// <summary>Links the depreciation rows of month thang of year ky not yet posted to voucher ct.</summary>
        public void UpdateTSKhauHao(TB_ChungTu ct, int ky, int thang)
        {
            Write(() =>
            {
                foreach (DM_TaiSanKhauHao kh in session.QueryOver<DM_TaiSanKhauHao>()
                    .Where(x => x.Ky == ky && x.Thang == thang && x.IDChungTu == Guid.Empty).List())
                    kh.IDChungTu = ct.IDChungTu;
            });
        }

        /// <summary>The voucher with this ID, as a list (empty when there is none).</summary>
        public IList<TB_ChungTu> GetByIDChungTu(Guid id)
        {
            return session.CreateQuery("from TB_ChungTu where IDChungTu = :id").SetParameter("id", id).List<TB_ChungTu>();
        }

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
            query.SetParameter("hh", hh).SetParameterList("flags", DM_TaiKhoanDao.InventoryFlags);
            if (kho != null)
                query.SetParameter("kho", kho);
            return Convert.ToDecimal(query.UniqueResult<object>());
        }
    }
}
