using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;

namespace Daldadex.BLL
{
    /// <summary>
    /// Pricing of issued stock by the weighted average of a period. A detail row with HeSo 1 is a
    /// receipt and one with HeSo -1 an issue; its detail items name the material and the warehouse.
    /// The period runs from the first day to the end of the last one, by NgayGhiSo.
    /// </summary>
    public class TypeCostInventoryBLL
    {
        private const string CoVatTu = " and exists (from TB_ChiTiet x where x.TB_ChiTietRow = r and x.DM_ChiTiet.ID = :item)";
        private const string TrongKho = " and exists (from TB_ChiTiet k where k.TB_ChiTietRow = r and k.DM_ChiTiet.ID = :kho)";

        private ISession normalSession;
        private IStatelessSession statelessSession;

        public TypeCostInventoryBLL(ISession normalSession, IStatelessSession statelessSession)
        {
            this.normalSession = normalSession;
            this.statelessSession = statelessSession;
        }

        /// <summary>
        /// Per material of the group, on the account with code ma: the opening quantity and amount
        /// before the period, the receipts and the issues within it.
        /// </summary>
        public List<DM_VatTuXuatModel> SumPhatSinh(DateTime fromDate, DateTime todate, string ma, Guid IDNhom)
        {
            return Sum(fromDate, todate, ma, IDNhom, null);
        }

        /// <summary>The sums of SumPhatSinh, of the rows in the warehouse IDKho only.</summary>
        public IList<DM_VatTuXuatModel> SumVatTu(DateTime fromDate, DateTime todate, string ma, Guid IDNhom, DM_ChiTiet IDKho)
        {
            return Sum(fromDate, todate, ma, IDNhom, IDKho);
        }

        /// <summary>Writes the unit price Sotien / Soluong on the period's issue rows of the material on the account, with their amounts.</summary>
        public void UpdateGia(DM_TaiKhoan tk, DM_ChiTiet ct, decimal Soluong, decimal Sotien, DateTime fromdate, DateTime todate)
        {
            UpdateGiaTheoKho(tk, ct, Soluong, Sotien, fromdate, todate, null);
        }

        /// <summary>UpdateGia on the rows in the warehouse Kho only; a null Kho takes every warehouse.</summary>
        public void UpdateGiaTheoKho(DM_TaiKhoan tk, DM_ChiTiet ct, decimal Soluong, decimal Sotien, DateTime fromdate, DateTime todate, DM_ChiTiet Kho)
        {
            if (Soluong == 0)
                return;
            decimal donGia = Sotien / Soluong;
            IQuery query = Period(normalSession.CreateQuery("select r from TB_ChiTietRow r where r.TB_DinhKhoan.DM_TaiKhoan.IDTaiKhoan = :tk and r.HeSo = -1"
                + " and r.TB_DinhKhoan.TB_ChungTu.NgayGhiSo >= :tu and r.TB_DinhKhoan.TB_ChungTu.NgayGhiSo < :den" + CoVatTu + (Kho == null ? "" : TrongKho)), tk, fromdate, todate, Kho)
                .SetParameter("item", ct.ID);
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                foreach (TB_ChiTietRow row in query.List<TB_ChiTietRow>())
                {
                    row.DonGia = donGia;
                    row.SoTien = row.SoLuong * donGia;
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Brings the period's issue postings on the account that hold rows to the sum of their
        /// rows, and a contra posting that stands alone on its side of the voucher's DoiUngOrder
        /// group to the sum of the issue side.
        /// </summary>
        public void UpDateDinhKhoan(DM_TaiKhoan tk, DateTime fromdate, DateTime todate)
        {
            UpDateDinhKhoanTheoKho(tk, fromdate, todate, null);
        }

        /// <summary>UpDateDinhKhoan on the postings with rows in the warehouse Kho only.</summary>
        public void UpDateDinhKhoanTheoKho(DM_TaiKhoan tk, DateTime fromdate, DateTime todate, DM_ChiTiet Kho)
        {
            IList<TB_DinhKhoan> issues = Period(normalSession.CreateQuery("from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :tk and d.HeSo = -1"
                + " and d.TB_ChungTu.NgayGhiSo >= :tu and d.TB_ChungTu.NgayGhiSo < :den and exists (from TB_ChiTietRow r where r.TB_DinhKhoan = d" + (Kho == null ? "" : TrongKho) + ")"), tk, fromdate, todate, Kho)
                .List<TB_DinhKhoan>();
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                foreach (TB_DinhKhoan dk in issues)
                {
                    dk.SoTien = normalSession.CreateQuery("from TB_ChiTietRow where TB_DinhKhoan.IDDinhKhoan = :dk").SetParameter("dk", dk.IDDinhKhoan)
                        .List<TB_ChiTietRow>().Sum(r => r.SoTien);
                }
                foreach (TB_DinhKhoan dk in issues)
                {
                    IList<TB_DinhKhoan> group = Group(dk);
                    List<TB_DinhKhoan> contra = group.Where(g => g.HeSo == 1).ToList();
                    if (contra.Count == 1)
                        contra[0].SoTien = group.Where(g => g.HeSo == -1).Sum(g => g.SoTien);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Rebuilds TaiKhoanDU, the contra account codes, of the postings on the account whose rows
        /// hold items of the group: the codes of the other side of the voucher's DoiUngOrder group.
        /// </summary>
        public void UpdateTaiKhoanDU(DM_TaiKhoan tk, DMS_NhomChiTiet nct)
        {
            IList<TB_DinhKhoan> list = normalSession.CreateQuery("from TB_DinhKhoan d where d.DM_TaiKhoan.IDTaiKhoan = :tk"
                + " and exists (from TB_ChiTiet x where x.TB_ChiTietRow.TB_DinhKhoan = d and x.DM_ChiTiet.IDNhom = :nhom)")
                .SetParameter("tk", tk.IDTaiKhoan).SetParameter("nhom", nct.ID).List<TB_DinhKhoan>();
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                foreach (TB_DinhKhoan dk in list)
                {
                    List<string> codes = Group(dk).Where(g => g.HeSo == -dk.HeSo).Select(g => g.DM_TaiKhoan.Ma).ToList();
                    dk.TaiKhoanDU = codes.Count == 0 ? null : string.Join(",", codes);
                }
                trans.Commit();
            }
        }

        /// <summary>Gives the rows of the postings on the account with code tk the side (HeSo) of their posting.</summary>
        public void UpdateChiTietRow(string tk)
        {
            IList<TB_ChiTietRow> rows = normalSession.CreateQuery("select r from TB_ChiTietRow r where r.TB_DinhKhoan.DM_TaiKhoan.Ma = :ma")
                .SetParameter("ma", tk).List<TB_ChiTietRow>();
            using (ITransaction trans = normalSession.BeginTransaction())
            {
                foreach (TB_ChiTietRow row in rows)
                    row.HeSo = row.TB_DinhKhoan.HeSo;
                trans.Commit();
            }
        }

        private List<DM_VatTuXuatModel> Sum(DateTime fromDate, DateTime todate, string ma, Guid IDNhom, DM_ChiTiet kho)
        {
            IQuery query = normalSession.CreateQuery("select x.DM_ChiTiet.ID, r.HeSo, c.NgayGhiSo, r.SoLuong, r.SoTien from TB_ChiTiet x join x.TB_ChiTietRow r join r.TB_DinhKhoan d join d.TB_ChungTu c"
                + " where d.DM_TaiKhoan.Ma = :ma and x.DM_ChiTiet.IDNhom = :nhom and c.NgayGhiSo < :den" + (kho == null ? "" : TrongKho))
                .SetParameter("ma", ma).SetParameter("nhom", IDNhom).SetParameter("den", todate.Date.AddDays(1));
            if (kho != null)
                query.SetParameter("kho", kho.ID);
            IList<object[]> rows = query.List<object[]>();
            List<DM_VatTuXuatModel> result = new List<DM_VatTuXuatModel>();
            foreach (DM_ChiTiet item in new DM_ChiTietDao<DM_ChiTiet>(normalSession).HGetByIDNhom(IDNhom))
            {
                DM_VatTuXuatModel model = new DM_VatTuXuatModel { ID = item.ID, Ma = item.Ma, Ten = item.Ten };
                foreach (object[] row in rows.Where(r => (Guid)r[0] == item.ID))
                {
                    int heSo = (int)row[1];
                    decimal soLuong = (decimal)row[3], soTien = (decimal)row[4];
                    if ((DateTime)row[2] < fromDate.Date)
                    {
                        model.SoLuongDauKy += heSo * soLuong;
                        model.SoTienDauKy += heSo * soTien;
                    }
                    else if (heSo > 0)
                    {
                        model.SoLuongNhap += soLuong;
                        model.SoTienNhap += soTien;
                    }
                    else
                    {
                        model.SoLuongXuat += soLuong;
                        model.SoTienXuat += soTien;
                    }
                }
                result.Add(model);
            }
            return result;
        }

        private IQuery Period(IQuery query, DM_TaiKhoan tk, DateTime fromdate, DateTime todate, DM_ChiTiet kho)
        {
            query.SetParameter("tk", tk.IDTaiKhoan).SetParameter("tu", fromdate.Date).SetParameter("den", todate.Date.AddDays(1));
            return kho == null ? query : query.SetParameter("kho", kho.ID);
        }

        /// <summary>The postings of the voucher's DoiUngOrder group that holds the posting, by STT.</summary>
        private IList<TB_DinhKhoan> Group(TB_DinhKhoan dk)
        {
            return normalSession.CreateQuery("from TB_DinhKhoan where TB_ChungTu.IDChungTu = :ct and DoiUngOrder = :order order by STT")
                .SetParameter("ct", dk.TB_ChungTu.IDChungTu).SetParameter("order", dk.DoiUngOrder).List<TB_DinhKhoan>();
        }
    }
}
