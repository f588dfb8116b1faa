using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using NHibernate;
using NHibernate.Linq;

namespace Daldadex.DAL
{
    public class TB_ExtRowDao : BaseDao<TB_ExtRow>
    {
        public TB_ExtRowDao(ISession session) : base(session) { }
        public TB_ExtRowDao(ISession session, IStatelessSession statelessSession) : base(session, statelessSession) { }

        /// <summary>The tax lines of one kind (Flag).</summary>
        public IList<TB_ExtRow> ListInput(string flag)
        {
            return session.CreateQuery("from TB_ExtRow where Flag = :flag order by NgayHoaDon, SoHoaDon")
                .SetString("flag", flag).List<TB_ExtRow>();
        }

        /// <summary>The items of the detail group whose code is maNct.</summary>
        public List<DM_ChiTiet> GetTaxByNhomCT(string maNct)
        {
            return session.CreateQuery("select c from DM_ChiTiet c, DMS_NhomChiTiet n where c.IDNhom = n.ID and n.Ma = :ma order by c.Ma")
                .SetString("ma", maNct).List<DM_ChiTiet>().ToList();
        }

        public List<DM_ChiTietCongNo> ListObjects()
        {
            return session.Query<DM_ChiTietCongNo>().OrderBy(c => c.Ma).ToList();
        }

        public List<DM_ChiTietVatTu> ListVatTu()
        {
            return session.Query<DM_ChiTietVatTu>().OrderBy(c => c.Ma).ToList();
        }

        /// <summary>The accounts registered with the property code flag (the VAT accounts of a side).</summary>
        public List<DM_TaiKhoan> ListTaiKhoan(string flag)
        {
            return session.CreateQuery("from DM_TaiKhoan t where exists (from TB_DangKyTaiKhoan d where d.DM_TaiKhoan = t and d.Flag = :flag) order by t.Ma")
                .SetString("flag", flag).List<DM_TaiKhoan>().ToList();
        }

        /// <summary>The vouchers that hold tax lines of the flag.</summary>
        public IList<TB_ChungTu> GetListChungTu(string flag)
        {
            return VoucherTax(flag);
        }

        /// <summary>The tax lines of the flag booked (NgayGhiSo) in the month.</summary>
        public List<TB_ExtRow> GetExtByDateFlag(int month, int year, string flag)
        {
            DateTime from = new DateTime(year, month, 1), to = from.AddMonths(1);
            return session.Query<TB_ExtRow>().Where(e => e.Flag == flag && e.NgayGhiSo >= from && e.NgayGhiSo < to)
                .OrderBy(e => e.NgayHoaDon).ThenBy(e => e.SoHoaDon).ToList();
        }

        public void DeleteByIdExtRow(Guid id)
        {
            DeleteById(id);
        }

        /// <summary>Deletes the item ct of the row together with the row's tax lines.</summary>
        public void DeleteTBChiTiet(TB_ChiTietRow row, DM_ChiTiet ct)
        {
            Write(() =>
            {
                session.CreateQuery("delete from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :row and t.DM_ChiTiet.ID = :ct")
                    .SetGuid("row", row.IDChiTietRow).SetGuid("ct", ct.ID).ExecuteUpdate();
                session.CreateQuery("delete from TB_ExtRow e where e.TB_ChiTietRow.IDChiTietRow = :row")
                    .SetGuid("row", row.IDChiTietRow).ExecuteUpdate();
            });
        }

        /// <summary>Deletes the items of the row and keeps its tax lines.</summary>
        public void DeleteTBChiTietNotThue(TB_ChiTietRow row)
        {
            Write(() => session.CreateQuery("delete from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :row")
                .SetGuid("row", row.IDChiTietRow).ExecuteUpdate());
        }

        /// <summary>Deletes the row with its items and tax lines.</summary>
        public void DeleteTBChiTietRow(TB_ChiTietRow row)
        {
            new TB_ChiTietRowDao(session).DeleteByChiTietRow(row.IDChiTietRow);
        }

        /// <summary>How many times the row already holds the item ct.</summary>
        public int IExistGenerate(DM_ChiTiet ct, TB_ChiTietRow row)
        {
            return Convert.ToInt32(session.CreateQuery("select count(*) from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :row and t.DM_ChiTiet.ID = :ct")
                .SetGuid("row", row.IDChiTietRow).SetGuid("ct", ct.ID).UniqueResult<object>());
        }

        /// <summary>The vouchers that hold tax lines of the flag.</summary>
        public IList<TB_ChungTu> VoucherTax(string flag)
        {
            return session.CreateQuery("from TB_ChungTu c where exists (from TB_ExtRow e join e.TB_ChiTietRow r join r.TB_DinhKhoan d where d.TB_ChungTu = c and e.Flag = :flag) order by c.NgayChungTu, c.SoChungTu")
                .SetString("flag", flag).List<TB_ChungTu>();
        }

        /// <summary>
        /// The rows of voucher soCT posted on an account of the flag that hold no tax line yet.
        /// </summary>
        public IList<TB_ChiTietRow> ListTaiKhoanVAT(string soCT, string flag)
        {
            return session.CreateQuery("select r from TB_ChiTietRow r join r.TB_DinhKhoan d join d.TB_ChungTu c where c.SoChungTu = :so"
                    + " and exists (from TB_DangKyTaiKhoan k where k.DM_TaiKhoan = d.DM_TaiKhoan and k.Flag = :flag)"
                    + " and not exists (from TB_ExtRow e where e.TB_ChiTietRow = r) order by d.STT")
                .SetString("so", soCT).SetString("flag", flag).List<TB_ChiTietRow>();
        }

        /// <summary>
        /// The postings of voucher soCT on an account of the flag with no tax line under their rows.
        /// </summary>
        public IList<TB_DinhKhoan> listDinhKhoan(string soCT, string flag)
        {
            return session.CreateQuery("select d from TB_DinhKhoan d join d.TB_ChungTu c where c.SoChungTu = :so"
                    + " and exists (from TB_DangKyTaiKhoan k where k.DM_TaiKhoan = d.DM_TaiKhoan and k.Flag = :flag)"
                    + " and not exists (from TB_ExtRow e join e.TB_ChiTietRow r where r.TB_DinhKhoan = d) order by d.STT")
                .SetString("so", soCT).SetString("flag", flag).List<TB_DinhKhoan>();
        }

        /// <summary>The postings of the voucher that the row belongs to.</summary>
        public List<TB_DinhKhoan> ListChungTuTaiKhoan(TB_ChiTietRow ctRow)
        {
            return session.CreateQuery("select d from TB_DinhKhoan d, TB_ChiTietRow r where r.IDChiTietRow = :row and d.TB_ChungTu = r.TB_DinhKhoan.TB_ChungTu order by d.STT")
                .SetGuid("row", ctRow.IDChiTietRow).List<TB_DinhKhoan>().ToList();
        }

        /// <summary>The accounts whose code is ma.</summary>
        public List<DM_TaiKhoan> GetListTaiKhoan(string ma)
        {
            return session.Query<DM_TaiKhoan>().Where(t => t.Ma == ma).ToList();
        }

        /// <summary>The tax lines of a row.</summary>
        public IList<TB_ExtRow> GetByID(TB_ChiTietRow row)
        {
            return session.CreateQuery("from TB_ExtRow where TB_ChiTietRow.IDChiTietRow = :row").SetGuid("row", row.IDChiTietRow).List<TB_ExtRow>();
        }

        /// <summary>Gives every tax line of the voucher the voucher's posting date.</summary>
        public void UpdateTax(Guid idChungTu)
        {
            Write(() =>
            {
                TB_ChungTu ct = session.Get<TB_ChungTu>(idChungTu);
                session.CreateQuery("update TB_ExtRow set NgayGhiSo = :ngay where TB_ChiTietRow.IDChiTietRow in (select r.IDChiTietRow from TB_ChiTietRow r where r.TB_DinhKhoan.IDDinhKhoan in (select d.IDDinhKhoan from TB_DinhKhoan d where d.TB_ChungTu.IDChungTu = :id))")
                    .SetDateTime("ngay", ct.NgayGhiSo).SetGuid("id", idChungTu).ExecuteUpdate();
            });
        }
    }
}
