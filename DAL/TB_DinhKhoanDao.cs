using System;
using System.Collections.Generic;
using Daldadex.Common.Entity;
using NHibernate;
using System.Collections;
using System.Linq;
using Daldadex.Common.Utils;

namespace Daldadex.DAL
{
    public class TB_DinhKhoanDao : BaseDao<TB_DinhKhoan>
    {
        public TB_DinhKhoanDao(ISession session) : base(session) { }
        public TB_DinhKhoanDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        public void SaveDinhKhoan(TB_DinhKhoan item)
        {
            Write(() => Store(item));
        }

        /// <summary>The total of the postings on side HeSo of the account with code Ma; 0 when there are none.</summary>
        public decimal LoadTongTienMax(string Ma, int HeSo)
        {
            object sum = session.CreateQuery("select sum(d.SoTien) from TB_DinhKhoan d where d.DM_TaiKhoan.Ma = :ma and d.HeSo = :heso")
                .SetParameter("ma", Ma).SetParameter("heso", HeSo).UniqueResult<object>();
            return sum == null ? 0 : Convert.ToDecimal(sum);
        }

        /// <summary>The postings on side HeSo of account idTaiKhoan.</summary>
        public IList<TB_DinhKhoan> GetDinhKhoanDVIDTKHeSo(Guid idTaiKhoan, int HeSo)
        {
            return session.CreateQuery("from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :id and d.HeSo = :heso")
                .SetParameter("id", idTaiKhoan).SetParameter("heso", HeSo).List<TB_DinhKhoan>();
        }

        /// <summary>The postings of a voucher in their order.</summary>
        public IList<TB_DinhKhoan> HGetByID(Guid idChungTu)
        {
            return session.CreateQuery("from TB_DinhKhoan where TB_ChungTu.IDChungTu = :id order by STT").SetGuid("id", idChungTu).List<TB_DinhKhoan>();
        }

        public IList<TB_DinhKhoan> ListByChungTu(TB_ChungTu ct)
        {
            return HGetByID(ct.IDChungTu);
        }

        /// <summary>Deletes these postings with their detail rows, items and tax lines.</summary>
        public void Delete(IList<CO_DinhKhoan> list)
        {
            List<Guid> ids = list.Select(d => d.IDDinhKhoan).ToList();
            if (ids.Count == 0)
                return;
            Write(() =>
            {
                IList<Guid> rows = session.CreateQuery("select IDChiTietRow from TB_ChiTietRow where TB_DinhKhoan.IDDinhKhoan in (:ids)")
                    .SetParameterList("ids", ids, NHibernateUtil.Guid).List<Guid>();
                new TB_ChiTietRowDao(session).DeleteCTRow(new ArrayList(rows.ToList()));
                session.CreateQuery("delete TB_DinhKhoan where IDDinhKhoan in (:ids)").SetParameterList("ids", ids, NHibernateUtil.Guid).ExecuteUpdate();
            });
        }

        /// <summary>The vouchers whose voucher date or posting date lies outside the working year.</summary>
        public IList<TB_ChungTu> ListVoucherDate()
        {
            return session.CreateQuery("from TB_ChungTu where NgayChungTu < :tu or NgayChungTu >= :den or NgayGhiSo < :tu or NgayGhiSo >= :den order by NgayChungTu")
                .SetDateTime("tu", new DateTime(DaldadexStatic.NamLamViec, 1, 1)).SetDateTime("den", new DateTime(DaldadexStatic.NamLamViec + 1, 1, 1)).List<TB_ChungTu>();
        }

        /// <summary>The vouchers that share their number with another voucher of the same type.</summary>
        public IList<TB_ChungTu> ListDoubleVoucher()
        {
            return session.CreateQuery("from TB_ChungTu c where exists (from TB_ChungTu o where o.IDLoaiChungTu = c.IDLoaiChungTu and o.SoChungTu = c.SoChungTu and o.IDChungTu <> c.IDChungTu) order by c.SoChungTu")
                .List<TB_ChungTu>();
        }

        /// <summary>The vouchers whose debits and credits differ.</summary>
        public IList<TB_ChungTu> ListNotBalance()
        {
            return session.CreateQuery("from TB_ChungTu c where c.IDChungTu in (select d.TB_ChungTu.IDChungTu from TB_DinhKhoan d group by d.TB_ChungTu.IDChungTu having sum(d.HeSo * d.SoTien) <> 0) order by c.NgayChungTu")
                .List<TB_ChungTu>();
        }

        /// <summary>The vouchers with a posting on an account that has detail groups but no detail row under it.</summary>
        public IList<TB_ChungTu> ListNotDetail()
        {
            return session.CreateQuery("from TB_ChungTu c where c.IDChungTu in (select d.TB_ChungTu.IDChungTu from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan in (select tc.IDTaiKhoan from DM_TaiKhoanChiTiet tc) and not exists (from TB_ChiTietRow r where r.TB_DinhKhoan = d)) order by c.NgayChungTu")
                .List<TB_ChungTu>();
        }

        /// <summary>The postings on the accounts with these codes; empty when no code is given.</summary>
        public IList<TB_DinhKhoan> ListReflect(string[] codes)
        {
            if (codes.Length == 0) return new List<TB_DinhKhoan>();
            return session.CreateQuery("select d from TB_DinhKhoan d join d.DM_TaiKhoan a where a.Ma in (:codes)")
                .SetParameterList("codes", codes).List<TB_DinhKhoan>();
        }
    }
}
