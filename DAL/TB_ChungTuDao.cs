using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using System.Linq;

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
        /// ToFireBird() bytes, in the order in which FirebirdClient stores a Guid.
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

        /// <summary>Every voucher.</summary>
        public IList<TB_ChungTu> GetAllChungTu()
        {
            return GetAll();
        }

        /// <summary>The vouchers of a type dated in the year.</summary>
        public IList<TB_ChungTu> ListBy(DM_LoaiChungTu loai, int nam)
        {
            return session.CreateQuery("from TB_ChungTu where IDLoaiChungTu = :loai and NgayChungTu >= :tu and NgayChungTu < :den order by NgayChungTu, SoChungTu")
                .SetGuid("loai", loai.ID).SetDateTime("tu", new DateTime(nam, 1, 1)).SetDateTime("den", new DateTime(nam + 1, 1, 1)).List<TB_ChungTu>();
        }

        /// <summary>The vouchers of any of these types dated in the month (1 to 12) of the year.</summary>
        public IList<TB_ChungTu> ListByGroup(IList<DM_LoaiChungTu> loais, int nam, string thang)
        {
            DateTime tu = new DateTime(nam, int.Parse(thang), 1);
            return session.CreateQuery("from TB_ChungTu where IDLoaiChungTu in (:loai) and NgayChungTu >= :tu and NgayChungTu < :den order by NgayChungTu, SoChungTu")
                .SetParameterList("loai", loais.Select(l => l.ID).ToList(), NHibernateUtil.Guid).SetDateTime("tu", tu).SetDateTime("den", tu.AddMonths(1)).List<TB_ChungTu>();
        }

        /// <summary>The vouchers of every type dated in the month (1 to 12) of the year.</summary>
        public IList<TB_ChungTu> ListAll(int nam, string thang)
        {
            DateTime tu = new DateTime(nam, int.Parse(thang), 1);
            return session.CreateQuery("from TB_ChungTu where NgayChungTu >= :tu and NgayChungTu < :den order by NgayChungTu, SoChungTu")
                .SetDateTime("tu", tu).SetDateTime("den", tu.AddMonths(1)).List<TB_ChungTu>();
        }

        /// <summary>The vouchers that hold opening balances: those with a posting that is not an ordinary one (Flag "PS").</summary>
        public IList<TB_ChungTu> ListFetchOpening()
        {
            return session.CreateQuery("from TB_ChungTu c where c.IDChungTu in (select d.TB_ChungTu.IDChungTu from TB_DinhKhoan d where d.Flag <> :flag) order by c.NgayChungTu")
                .SetString("flag", "PS").List<TB_ChungTu>();
        }

        /// <summary>The balance of the account: the debits less the credits of its postings.</summary>
        public decimal SoDuTK(DM_TaiKhoan tk)
        {
            object soDu = session.CreateQuery("select sum(d.HeSo * d.SoTien) from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :id")
                .SetGuid("id", tk.IDTaiKhoan).UniqueResult<object>();
            return soDu == null ? 0 : Convert.ToDecimal(soDu);
        }

        /// <summary>How many other vouchers of the type have this number.</summary>
        public int isExist(DM_LoaiChungTu lct, string code, Guid idChungTu)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from TB_ChungTu where IDLoaiChungTu = :loai and SoChungTu = :so and IDChungTu <> :id")
                .SetGuid("loai", lct.ID).SetString("so", code).SetGuid("id", idChungTu).UniqueResult<object>());
        }

        /// <summary>Deletes the voucher with its postings and everything under them.</summary>
        public new void Delete(TB_ChungTu chungTu)
        {
            Write(() =>
            {
                IList<Guid> postings = session.CreateQuery("select IDDinhKhoan from TB_DinhKhoan where TB_ChungTu.IDChungTu = :id")
                    .SetGuid("id", chungTu.IDChungTu).List<Guid>();
                new TB_DinhKhoanDao(session).Delete(postings.Select(id => new CO_DinhKhoan { IDDinhKhoan = id }).ToList());
                session.CreateQuery("delete TB_ChungTu where IDChungTu = :id").SetGuid("id", chungTu.IDChungTu).ExecuteUpdate();
            });
        }

        public void Delete(TB_ChungTu chungTu, bool flush)
        {
            Delete(chungTu);
        }
    }
}
