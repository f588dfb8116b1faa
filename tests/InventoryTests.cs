/*
 * Tests for stock accounts run through CostInventoryPresenter and VoucherDetailsFormPresenter.
 * Each test creates its own Stock: an inventory account and its contra account, a material group
 * and a warehouse group, one material, and two warehouses. It then writes receipts and issues
 * through Stock.Voucher. The tests check the listings, period-average pricing of issues, FIFO
 * cost, and stock on hand. Results are read back through new sessions with Read and Contra, so
 * values come from the database rather than from objects the test still holds.
 */
using System;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using Daldadex.MVP;
using NHibernate;
using Xunit;

namespace Daldadex.Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// The January 2025 period passed to pricing. A December receipt counts as opening stock,
        /// and a February issue falls outside the period.
        /// </summary>
        private static readonly DateTime From = new DateTime(2025, 1, 1), To = new DateTime(2025, 1, 31);

        /// <summary>An inventory account (IsVatTu) with a material group and a warehouse group, its contra account, a material and two warehouses.</summary>
        private class Stock
        {
            public DM_TaiKhoan Tk = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("152") };
            public DM_TaiKhoan Contra = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("621") };
            public DMS_NhomChiTiet Nhom = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("VT") };
            public DMS_NhomChiTiet NhomKho = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("KHO") };
            public DM_ChiTietVatTu VatTu;
            public DM_ChiTiet KhoA, KhoB;

            public Stock()
            {
                VatTu = new DM_ChiTietVatTu { ID = Guid.NewGuid(), IDNhom = Nhom.ID, Ma = TestDatabase.Code("M"), DVT = "kg" };
                KhoA = new DM_ChiTiet { ID = Guid.NewGuid(), IDNhom = NhomKho.ID, Ma = TestDatabase.Code("A") };
                KhoB = new DM_ChiTiet { ID = Guid.NewGuid(), IDNhom = NhomKho.ID, Ma = TestDatabase.Code("B") };
                // The material group has type 2 and the warehouse group has
                // DMS_NhomChiTietDao.LoaiKho; ListObjectGroup and ListKhoHang are expected to tell
                // the two groups apart by this.
                Nhom.DMS_NhomType = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 2 };
                NhomKho.DMS_NhomType = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = DMS_NhomChiTietDao.LoaiKho };
                // The registration with Flag "IsVatTu" makes Tk an inventory account: ListAccount
                // includes it but not the contra. Both groups are linked to Tk.
                TestDatabase.Save(Tk, Contra, Nhom.DMS_NhomType, NhomKho.DMS_NhomType, Nhom, NhomKho, VatTu, KhoA, KhoB,
                    new TB_DangKyTaiKhoan { ID = Guid.NewGuid(), DM_TaiKhoan = Tk, Flag = "IsVatTu" },
                    new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = Tk.IDTaiKhoan, IDNhomChiTiet = Nhom.ID },
                    new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = Tk.IDTaiKhoan, IDNhomChiTiet = NhomKho.ID });
            }

            /// <summary>
            /// A voucher with a posting on the inventory account (heSo 1 receipt, -1 issue) holding one row
            /// of the material in the warehouse, and the contra posting; returns the row.
            /// </summary>
            public TB_ChiTietRow Voucher(DateTime date, int heSo, decimal soLuong, decimal soTien, DM_ChiTiet kho)
            {
                TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = TestDatabase.Code("CT"), NgayChungTu = date, NgayGhiSo = date };
                TB_DinhKhoan dk = Posting(ct, Tk, heSo, soTien);
                // The unit price is amount / quantity, for example 1000 / 10 = 100. The guard
                // keeps a zero quantity from dividing by zero. Issues made with amount 0 carry
                // price 0 until pricing fills them in.
                TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = dk, HeSo = heSo, SoLuong = soLuong, SoTien = soTien, DonGia = soLuong == 0 ? 0 : soTien / soLuong };
                // Each voucher has the inventory posting, a contra posting of the opposite side
                // and the same amount, one row, and two detail links. One link names the material
                // and the other the warehouse, so the row can be found by either.
                TestDatabase.Save(ct, dk, Posting(ct, Contra, -heSo, soTien), row,
                    new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = row, DM_ChiTiet = VatTu },
                    new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = row, DM_ChiTiet = kho });
                return row;
            }

            private static TB_DinhKhoan Posting(TB_ChungTu ct, DM_TaiKhoan tk, int heSo, decimal soTien)
            {
                // STT puts the debit posting first (1) and the credit second (2).
                return new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = tk, HeSo = heSo, SoTien = soTien, Flag = "PS", STT = heSo > 0 ? 1 : 2, DoiUngOrder = 1 };
            }
        }

        /// <summary>
        /// A new session is used for each read.
        /// </summary>
        private static T Read<T>(Guid id)
        {
            using (ISession session = SupportMethod.OpenISession())
                return session.Get<T>(id);
        }

        /// <summary>
        /// Returns the voucher's single posting with HeSo 1; for an issue that is the contra
        /// posting, but for a receipt it would be the inventory posting itself.
        /// </summary>
        private static TB_DinhKhoan Contra(TB_ChiTietRow row)
        {
            using (ISession session = SupportMethod.OpenISession())
                return session.CreateQuery("from TB_DinhKhoan where TB_ChungTu.IDChungTu = :ct and HeSo = 1")
                    .SetParameter("ct", row.TB_DinhKhoan.TB_ChungTu.IDChungTu).UniqueResult<TB_DinhKhoan>();
        }

        /// <summary>
        /// Receipts of 10 for 1,000 and 10 for 1,200 give 20 for 2,200, an average of 110, so the
        /// issue of 5 should be priced at 550.
        /// </summary>
        [Fact]
        public void CostInventoryPricesTheIssueAtThePeriodAverage()
        {
            Stock s = new Stock();
            // A child account whose Cha points at Tk, for ListChild to return.
            DM_TaiKhoan child = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = s.Tk.Ma + "1", Cha = s.Tk.IDTaiKhoan };
            TestDatabase.Save(child);
            s.Voucher(new DateTime(2025, 1, 5), 1, 10, 1000, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 10), 1, 10, 1200, s.KhoA);
            TB_ChiTietRow issue = s.Voucher(new DateTime(2025, 1, 20), -1, 5, 0, s.KhoA);

            CostInventoryPresenter presenter = new CostInventoryPresenter();
            Assert.Equal(new[] { s.Nhom.ID }, presenter.ListObjectGroup(s.Tk).Select(g => g.ID));
            Assert.Equal(new[] { s.NhomKho.ID }, presenter.ListKhoHang(s.Tk).Select(g => g.ID));
            Assert.Equal(new[] { s.VatTu.ID }, presenter.ListDetail(s.Nhom).Select(c => c.ID));
            Assert.Contains(presenter.ListAccount(), t => t.IDTaiKhoan == s.Tk.IDTaiKhoan);
            Assert.DoesNotContain(presenter.ListAccount(), t => t.IDTaiKhoan == s.Contra.IDTaiKhoan);
            Assert.Contains(presenter.ListAccountAll(), t => t.IDTaiKhoan == s.Contra.IDTaiKhoan);
            Assert.Equal(new[] { child.IDTaiKhoan }, presenter.ListChild(s.Tk).Select(t => t.IDTaiKhoan));

            DM_VatTuXuatModel sum = Assert.Single(presenter.GetPhatSinh(From, To, s.Tk.Ma, s.Nhom.ID));
            // Movements for the period are summed per material: 20 and 2,200 received, 5 issued.
            Assert.Equal((20m, 2200m, 5m), (sum.SoLuongNhap, sum.SoTienNhap, sum.SoLuongXuat));
            // The quantity and amount passed are opening plus receipts, 0 + 20 and 0 + 2,200,
            // which gives the unit price 110. UpDateDinhKhoan is called after UpDateGia, and the
            // postings are expected to carry the 550 written onto the row.
            presenter.UpDateGia(s.Tk, s.VatTu, sum.SoLuongDauKy + sum.SoLuongNhap, sum.SoTienDauKy + sum.SoTienNhap, From, To);
            presenter.UpDateDinhKhoan(s.Tk, From, To);

            TB_ChiTietRow priced = Read<TB_ChiTietRow>(issue.IDChiTietRow);
            Assert.Equal((110m, 550m), (priced.DonGia, priced.SoTien));
            // Both the inventory posting and its contra must show 550.
            Assert.Equal(550m, Read<TB_DinhKhoan>(issue.TB_DinhKhoan.IDDinhKhoan).SoTien);
            Assert.Equal(550m, Contra(issue).SoTien);
        }

        /// <summary>
        /// Checks that the postings get their contra account code, that a row whose side disagrees
        /// with its posting is set back, and that a unit detail can be saved and found by code.
        /// </summary>
        [Fact]
        public void CostInventoryRewritesContraCodesRowSidesAndCompanyRow()
        {
            Stock s = new Stock();
            TB_ChiTietRow issue = s.Voucher(new DateTime(2025, 1, 20), -1, 5, 500, s.KhoA);
            using (ISession session = SupportMethod.OpenISession())
            using (ITransaction trans = session.BeginTransaction())
            {
                // The issue row's side is flipped to 1 directly in the database, while its posting
                // stays -1.
                session.Get<TB_ChiTietRow>(issue.IDChiTietRow).HeSo = 1;
                trans.Commit();
            }

            CostInventoryPresenter presenter = new CostInventoryPresenter();
            // Fills TaiKhoanDU on the account's postings; the issue posting is expected to receive
            // the contra account's code.
            presenter.UpDateTaiKhoanDU(s.Tk, s.Nhom);
            // The row is expected to return to -1, the side of its issue posting.
            presenter.UpDateChiTietRow(s.Tk.Ma);
            string ma = TestDatabase.Code("DV");
            presenter.SaveRowDonViChiTiet(new DM_DonViChiTiet { MaDV = ma, Ten = "Kho" });

            Assert.Equal(s.Contra.Ma, Read<TB_DinhKhoan>(issue.TB_DinhKhoan.IDDinhKhoan).TaiKhoanDU);
            Assert.Equal(-1, Read<TB_ChiTietRow>(issue.IDChiTietRow).HeSo);
            Assert.Equal("Kho", new CostInventoryPresenter().GetDonViChiTietDVMa(ma).Ten);
            // An unknown code gives null.
            Assert.Null(presenter.GetDonViChiTietDVMa(ma + "X"));
        }

        /// <summary>
        /// Receipt of 10 at 100 and issue of 4: 6 remain in warehouse A. Three units by FIFO come
        /// from the 100 layer, giving 300.
        /// </summary>
        [Fact]
        public void VoucherDetailsGiveUnitStockGroupsAndFiFoCost()
        {
            Stock s = new Stock();
            s.Voucher(new DateTime(2025, 1, 5), 1, 10, 1000, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 20), -1, 4, 400, s.KhoA);

            VoucherDetailsFormPresenter presenter = new VoucherDetailsFormPresenter();
            Assert.Equal("kg", presenter.DVT(s.VatTu.ID));
            Assert.Equal(6m, presenter.TonKho(s.KhoA, s.VatTu));
            Assert.Equal(new[] { s.VatTu.ID }, presenter.ListDetailObject(s.Nhom.ID).Select(c => c.ID));
            // Both groups linked to the account come back in no fixed order, so both sides are
            // sorted.
            Assert.Equal(new[] { s.Nhom.ID, s.NhomKho.ID }.OrderBy(g => g), presenter.ListGroupByAccount(s.Tk).Select(g => g.ID).OrderBy(g => g));
            Assert.Equal(s.NhomKho.Ma, presenter.GetNhomChiTiet(s.NhomKho.ID).Ma);
            Assert.Equal(300m, presenter.CostMaterialFiFo(s.KhoA.ID, s.VatTu.ID, 3));
        }

        [Fact]
        public void FiFoTakesTheOldestLayerLeftAfterEarlierIssues()
        {
            Stock s = new Stock();
            // The later receipt (10 January, 10 at 120) is saved before the earlier one (5
            // January, 10 at 100).
            s.Voucher(new DateTime(2025, 1, 10), 1, 10, 1200, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 5), 1, 10, 1000, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 20), -1, 5, 500, s.KhoA);

            VoucherDetailsFormPresenter presenter = new VoucherDetailsFormPresenter();
            // The issue of 5 used up half of the 5 January layer even though it was saved second,
            // so layers go by date. Eight units cost 5 × 100 + 3 × 120 = 860.
            Assert.Equal(5 * 100m + 3 * 120m, presenter.CostMaterialFiFo(s.KhoA.ID, s.VatTu.ID, 8));
            // Guid.Empty as the warehouse covers all warehouses: 15 units cost 5 × 100 + 10 × 120
            // = 1,700.
            Assert.Equal(5 * 100m + 10 * 120m, presenter.CostMaterialFiFo(Guid.Empty, s.VatTu.ID, 15));
        }

        [Fact]
        public void StockIsPerWarehouseOrAllAndOnlyOnInventoryAccounts()
        {
            Stock s = new Stock();
            s.Voucher(new DateTime(2025, 1, 5), 1, 10, 1000, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 6), 1, 4, 400, s.KhoB);
            TB_ChiTietRow issue = s.Voucher(new DateTime(2025, 1, 7), -1, 3, 300, s.KhoA);
            TB_DinhKhoan contra = Contra(issue);
            // An expense row on the contra posting with the same material and 3 units; the totals
            // below show it is not counted, because it is not on the inventory account.
            TB_ChiTietRow expense = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = contra, HeSo = 1, SoLuong = 3, SoTien = 300 };
            TestDatabase.Save(expense, new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = expense, DM_ChiTiet = s.VatTu });

            VoucherDetailsFormPresenter presenter = new VoucherDetailsFormPresenter();
            // Warehouse A: 10 - 3 = 7; warehouse B: 4; null for the warehouse gives all of them:
            // 11.
            Assert.Equal(7m, presenter.TonKho(s.KhoA, s.VatTu));
            Assert.Equal(4m, presenter.TonKho(s.KhoB, s.VatTu));
            Assert.Equal(11m, presenter.TonKho(null, s.VatTu));
        }

        [Fact]
        public void PricingLeavesIssuesOutsideThePeriodAndOtherWarehousesUnpriced()
        {
            Stock s = new Stock();
            // A December receipt of 10 at 900 becomes opening stock for January.
            s.Voucher(new DateTime(2024, 12, 20), 1, 10, 900, s.KhoA);
            s.Voucher(new DateTime(2025, 1, 10), 1, 10, 1300, s.KhoA);
            TB_ChiTietRow inA = s.Voucher(new DateTime(2025, 1, 20), -1, 5, 0, s.KhoA);
            TB_ChiTietRow inB = s.Voucher(new DateTime(2025, 1, 20), -1, 2, 0, s.KhoB);
            // inB is in another warehouse and later falls in February; neither should be priced by
            // a run for warehouse A in January.
            TB_ChiTietRow later = s.Voucher(new DateTime(2025, 2, 1), -1, 5, 0, s.KhoA);
            // The postings of inB and later are set to 1 beforehand, so an unchanged 1 afterwards
            // shows that the posting update skipped them.
            using (ISession session = SupportMethod.OpenISession())
                session.CreateQuery("update TB_DinhKhoan set SoTien = 1 where IDDinhKhoan in (:ids)")
                    .SetParameterList("ids", new[] { inB.TB_DinhKhoan.IDDinhKhoan, later.TB_DinhKhoan.IDDinhKhoan }).ExecuteUpdate();

            CostInventoryPresenter presenter = new CostInventoryPresenter();
            DM_VatTuXuatModel sum = Assert.Single(presenter.GetSumKhoHang(From, To, s.Tk.Ma, s.Nhom.ID, s.KhoA));
            // Opening 10 for 900, receipts 10 for 1,300, and issues 5 in warehouse A only: inB
            // belongs to B and later lies outside the period.
            Assert.Equal((10m, 900m, 10m, 1300m, 5m), (sum.SoLuongDauKy, sum.SoTienDauKy, sum.SoLuongNhap, sum.SoTienNhap, sum.SoLuongXuat));
            // (900 + 1,300) / (10 + 10) = 110 a unit, so inA's 5 units come to 550.
            presenter.UpDateGiaTheoKho(s.Tk, s.VatTu, 20, 2200, From, To, s.KhoA);
            presenter.UpDateDinhKhoanTheoKho(s.Tk, From, To, s.KhoA);

            Assert.Equal(550m, Read<TB_ChiTietRow>(inA.IDChiTietRow).SoTien);
            Assert.Equal(550m, Read<TB_DinhKhoan>(inA.TB_DinhKhoan.IDDinhKhoan).SoTien);
            Assert.Equal((0m, 0m), (Read<TB_ChiTietRow>(inB.IDChiTietRow).SoTien, Read<TB_ChiTietRow>(later.IDChiTietRow).SoTien));
            Assert.Equal((1m, 1m), (Read<TB_DinhKhoan>(inB.TB_DinhKhoan.IDDinhKhoan).SoTien, Read<TB_DinhKhoan>(later.TB_DinhKhoan.IDDinhKhoan).SoTien));
        }
    }
}
