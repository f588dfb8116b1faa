/*
 * xUnit tests that drive ListTaiSanPresenter and KhauHaoTaiSanPresenter against the test database
 * for fixed assets. Each test first builds a catalogue through SaveCatalogue: a group type, a
 * property, a group, an account, the account's registration and the account-to-group link. It then
 * adds assets built by Asset and checks the presenters' listings, the monthly amounts ListKhauHao
 * proposes, the stamping of a voucher onto saved months by UpdateTSKhauHao, and deletion. Reads
 * after writes go through new presenter instances or a new session, so the checks do not rest on
 * the instance that wrote the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.MVP;
using Xunit;

namespace Daldadex.Tests
{
    /// <summary>
    /// Fixed assets and their depreciation. Each test depreciates in a year of its own, so that
    /// deleting one month's depreciation touches no other test's rows.
    /// </summary>
    public class FixedAssetTests
    {
        /// <summary>
        /// Walks one asset group through listing, one month of depreciation, posting it on a
        /// voucher, and deleting both that month and one asset.
        /// </summary>
        [Fact]
        public void AssetsAreDepreciatedPostedAndDeleted()
        {
            // This year sets every asset's start date here and is also the year passed to
            // ListKhauHao, UpdateTSKhauHao and Delete.
            const int ky = 2091;
            // One code serves as the group code, the account code and the property code; the
            // suffixes B, C and D give the other items codes that sort after it.
            string ma = TestDatabase.Code("TS");
            Catalogue cat = SaveCatalogue(ma);
            ListTaiSanPresenter presenter = new ListTaiSanPresenter();
            // 1,200,000 over 12 months, in use from 15 March; the March check expects the full
            // 100,000, so a start in mid-month does not shorten the first month.
            DM_ChiTietTaiSan ts = Asset(cat, ma, 1200000m, 12, new DateTime(ky, 3, 15));
            // 500 over 5 months from 1 January, which gives 100 a month.
            DM_ChiTietTaiSan ts2 = Asset(cat, ma + "B", 500m, 5, new DateTime(ky, 1, 1));
            // ts and ts2 go through two different save methods, and ListTaiSan below expects to
            // find both.
            presenter.SaveTaiSan(ts);
            presenter.SaveTS(ts2);
            // With SoThang 0 this asset is still listed as an asset but is expected to stay out of
            // the depreciation listing.
            DM_ChiTietTaiSan dat = Asset(cat, ma + "D", 800m, 0, new DateTime(ky, 1, 1));
            presenter.SaveTS(dat);
            // A plain detail in the same group, not an asset: ListDetail must include it, while
            // ListTaiSan must not.
            DM_ChiTiet item = new DM_ChiTiet { ID = Guid.NewGuid(), IDNhom = cat.Nhom.ID, Ma = ma + "C", Ten = "Hang" };
            presenter.Save(item);
            // A configuration row of kind 7 whose value is the group code; it is read back through
            // GetTaiSanCauHinh, which takes the kind as the string "7".
            presenter.SaveCauHinh(new List<DM_TaiSanCauHinh> { new DM_TaiSanCauHinh { ID = Guid.NewGuid(), Loai = 7, GiaTri = ma } });

            Assert.Contains(presenter.ListNhomCT(), n => n.ID == cat.Nhom.ID);
            Assert.Equal(ma, presenter.GetNhomCT(cat.Nhom).Ma);
            // An unknown group ID gives null rather than an exception.
            Assert.Null(presenter.GetNhomCT(new DMS_NhomChiTiet { ID = Guid.NewGuid() }));
            Assert.Contains(presenter.List(), l => l.ID == cat.Link.ID);
            // Looking up by property code finds exactly the one registration SaveCatalogue made.
            Assert.Equal(cat.DangKy.ID, Assert.Single(presenter.ListAccount(ma)).ID);
            // Details come back ordered by code: dat (D) was saved before the plain item (C), yet
            // C is expected before D.
            Assert.Equal(new[] { ma, ma + "B", ma + "C", ma + "D" }, presenter.ListDetail(ma).Select(c => c.Ma));
            Assert.Equal(new[] { ts.ID, ts2.ID, dat.ID }, presenter.ListTaiSan(cat.Nhom).Select(t => t.ID));
            Assert.Equal(new[] { ts.ID, ts2.ID, dat.ID }, presenter.getDMChiTaiSan(cat.Nhom).Select(t => t.ID));
            // dat (no months) does not depreciate.
            Assert.Equal(new[] { ts.ID, ts2.ID }, presenter.ListTaiSanPS(ma, cat.Nhom.ID).Select(t => t.ID));
            // Both the code and the group ID must match; a wrong group ID or a wrong code each
            // gives an empty list.
            Assert.Empty(presenter.ListTaiSanPS(ma, Guid.NewGuid()));
            Assert.Empty(presenter.ListTaiSanPS(ma + "X", cat.Nhom.ID));

            // March: 1,200,000 over 12 months for ts, 500 over 5 for ts2.
            List<DM_TaiSanKhauHao> thang3 = presenter.ListKhauHao(ky, 3, true).Where(k => k.IDTaiSan == ts.ID || k.IDTaiSan == ts2.ID).ToList();
            // 1,200,000 / 12 = 100,000 for ts and 500 / 5 = 100 for ts2, expected in that order.
            Assert.Equal(new[] { 100000m, 100m }, thang3.Select(k => k.SoTien));
            presenter.SaveKhauHao(thang3);

            // A voucher dated the last day of March. Its posting of 100,100 equals both March
            // amounts together (100,000 + 100), and one row of 100,000 is tied to ts through the
            // TB_ChiTiet link.
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = ma, NgayChungTu = new DateTime(ky, 3, 31), NgayGhiSo = new DateTime(ky, 3, 31) };
            TB_DinhKhoan dk = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = cat.TaiKhoan, HeSo = -1, SoTien = 100100m };
            TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = dk, HeSo = -1, SoTien = 100000m };
            TB_ChiTiet chiTiet = new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = row, DM_ChiTiet = ts };
            // The voucher, posting, row and detail are handed over together as four lists.
            presenter.SaveChungTu(new List<TB_ChungTu> { ct }, new List<TB_DinhKhoan> { dk }, new List<TB_ChiTietRow> { row }, new List<TB_ChiTiet> { chiTiet });
            // Stamps this voucher onto the saved March rows; once stamped, ts's month drops out of
            // the listing that asks only for unposted months.
            presenter.UpdateTSKhauHao(ct, ky, 3);
            Assert.DoesNotContain(presenter.ListKhauHao(ky, 3, true), k => k.IDTaiSan == ts.ID);

            // A new presenter reads back what the first one wrote.
            ListTaiSanPresenter reader = new ListTaiSanPresenter();
            // ts has exactly one saved month, and it now carries the voucher's ID.
            Assert.Equal(ct.IDChungTu, Assert.Single(reader.ListTSKhauHao(ts)).IDChungTu);
            // ts2's saved March row is listed with its 100.
            Assert.Equal(100m, Assert.Single(reader.ListTS(ts2)).SoTien);
            // The returned row is expected to expose its posting and that posting's voucher, so
            // the navigation in the check works on the returned object.
            Assert.Contains(reader.GetAllTB_ChiTietRows(), r => r.IDChiTietRow == row.IDChiTietRow && r.TB_DinhKhoan.TB_ChungTu.IDChungTu == ct.IDChungTu);
            // Looking up by row ID returns the single detail link, and that link points at ts.
            Assert.Equal(ts.ID, Assert.Single(new KhauHaoTaiSanPresenter().GetTb_ChiTietDVIdRow(row.IDChiTietRow)).DM_ChiTiet.ID);
            Assert.Equal(ma + "C", new KhauHaoTaiSanPresenter().getDanhMucTheoID(item.ID).Ma);
            Assert.Contains(new KhauHaoTaiSanPresenter().GetTaiSanCauHinh("7"), c => c.GiaTri == ma);

            // Deletes the March depreciation of year ky, then the asset ts2 itself; a new
            // presenter checks both results.
            reader.Delete(ky, 3);
            reader.Delete(ts2);
            ListTaiSanPresenter after = new ListTaiSanPresenter();
            Assert.Empty(after.ListTS(ts));
            // Only ts2 is gone: dat stays in the list even though it never depreciated.
            Assert.Equal(new[] { ts.ID, dat.ID }, after.ListTaiSan(cat.Nhom).Select(t => t.ID));
        }

        /// <summary>
        /// Covers KhauHaoTaiSanPresenter's lookups, the totals of a voucher's postings by side, and
        /// storing the account that manages a group's depreciation.
        /// </summary>
        [Fact]
        public void DepreciationIsPostedOnTheManagingAccount()
        {
            // The code is used for the group, the account, the property and the voucher type, and
            // with suffixes for the other rows.
            string ma = TestDatabase.Code("KH");
            Catalogue cat = SaveCatalogue(ma);
            // Found again below through GetLoaiChungTuTheoMa by this code.
            DM_LoaiChungTu loai = new DM_LoaiChungTu { ID = Guid.NewGuid(), Ma = ma, Ten = "Khau hao" };
            // An account and a group with no link between them, and an asset with no months.
            DM_TaiKhoan khac = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = ma + "K", Ten = "Khac" };
            // rieng has the same group type as the catalogue's group, so its absence from
            // LoadNhomDVTaiKhoan can only come from the missing account link, not from the type.
            DMS_NhomChiTiet rieng = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = ma + "R", Ten = "Rieng", DMS_NhomType = cat.Nhom.DMS_NhomType };
            TestDatabase.Save(loai, khac, rieng);
            // 600 over 6 months from January 2092; dat has no months and must stay out of
            // GetChiTietTaiSanKhauHao.
            DM_ChiTietTaiSan ts = Asset(cat, ma, 600m, 6, new DateTime(2092, 1, 1));
            DM_ChiTietTaiSan dat = Asset(cat, ma + "D", 800m, 0, new DateTime(2092, 1, 1));
            new ListTaiSanPresenter().SaveTaiSan(ts);
            new ListTaiSanPresenter().SaveTaiSan(dat);

            KhauHaoTaiSanPresenter presenter = new KhauHaoTaiSanPresenter();
            Assert.Contains(presenter.GetAllTaiKhoan(), t => t.IDTaiKhoan == cat.TaiKhoan.IDTaiKhoan);
            Assert.Equal(cat.DangKy.ID, Assert.Single(presenter.ListAccount(ma)).ID);
            Assert.Contains(presenter.List(), l => l.ID == cat.Link.ID);
            Assert.Contains(presenter.GetTaiKhoanDVTaiSan(), t => t.IDTaiKhoan == cat.TaiKhoan.IDTaiKhoan);
            Assert.DoesNotContain(presenter.GetTaiKhoanDVTaiSan(), t => t.IDTaiKhoan == khac.IDTaiKhoan);
            Assert.Contains(presenter.LoadNhomDVTaiKhoan(), n => n.ID == cat.Nhom.ID);
            Assert.DoesNotContain(presenter.LoadNhomDVTaiKhoan(), n => n.ID == rieng.ID);
            Assert.Equal(loai.ID, presenter.GetLoaiChungTuTheoMa(ma).ID);
            Assert.Equal(ma, presenter.GetDM_TaiKhoanTheoID(cat.TaiKhoan.IDTaiKhoan).Ma);
            Assert.Equal(cat.TaiKhoan.IDTaiKhoan, presenter.GetDM_TaiKhoanTheoMa(ma).IDTaiKhoan);
            // Looked up by the asset's ID, and the asset's cost of 600 comes back.
            Assert.Equal(600m, presenter.getDMChiTietTaiSanByTypeID(ts.ID).NguyenGia);
            // Gives the group that the asset belongs to.
            Assert.Equal(cat.Nhom.ID, presenter.LoadNhomDVDanhMucCon(ts.ID).ID);
            Assert.Contains(presenter.GetChiTietTaiSanKhauHao(), t => t.ID == ts.ID);
            Assert.DoesNotContain(presenter.GetChiTietTaiSanKhauHao(), t => t.ID == dat.ID);
            Assert.Contains(presenter.getDanhMucChiTiet(), c => c.ID == ts.ID);

            // A voucher with two debit postings on the account and one credit posting.
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), IDLoaiChungTu = loai.ID, SoChungTu = ma, NgayChungTu = new DateTime(2092, 1, 31), NgayGhiSo = new DateTime(2092, 1, 31) };
            // Two debits of 300 and 200 (HeSo 1) and one credit of 70 (HeSo -1), all on the same
            // account, so each side totals differently.
            TB_DinhKhoan no1 = Posting(ct, cat.TaiKhoan, 1, 300m);
            TB_DinhKhoan no2 = Posting(ct, cat.TaiKhoan, 1, 200m);
            TB_DinhKhoan co = Posting(ct, cat.TaiKhoan, -1, 70m);
            // The only row sits on the credit posting and is tied to ts.
            TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = co, HeSo = -1, SoTien = 70m };
            TB_ChiTiet chiTiet = new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = row, DM_ChiTiet = ts };
            // ql gets no ID here; the check at the end reads it back by ql.ID after
            // SaveTKQuanLyKhauHao has run.
            TBS_TaiKhoanQuanLyKhauHao ql = new TBS_TaiKhoanQuanLyKhauHao { IDTaiKhoan = cat.TaiKhoan.IDTaiKhoan, IDNhomChiTiet = cat.Nhom.ID };
            // Saved one object at a time in the order they refer to each other: the voucher, its
            // postings, the row, its detail, and then the managing-account link.
            presenter.SaveChungTu(ct);
            presenter.SaveDinhKhoan(no1);
            presenter.SaveDinhKhoan(no2);
            presenter.SaveDinhKhoan(co);
            presenter.SaVellListTB_ChiTietRow(new List<TB_ChiTietRow> { row });
            presenter.SaveAllTB_ChiTiet(new List<TB_ChiTiet> { chiTiet });
            presenter.SaveTKQuanLyKhauHao(ql);

            KhauHaoTaiSanPresenter reader = new KhauHaoTaiSanPresenter();
            // Sums postings on the account with this code by side: debits 300 + 200 = 500, credit
            // 70. An unknown code gives 0 rather than null.
            Assert.Equal(500m, reader.LoadTongTienMax(ma, 1));
            Assert.Equal(70m, reader.LoadTongTienMax(ma, -1));
            Assert.Equal(0m, reader.LoadTongTienMax(ma + "X", 1));
            // Both debit postings on the account are returned; the credit posting is not.
            Assert.Equal(2, reader.GetDinhKhoanDVIDTKHeSo(cat.TaiKhoan.IDTaiKhoan, 1).Count);
            // The one row on the account is found by account code, by account ID, and through
            // GetTB_ChiTietRow.
            Assert.Equal(row.IDChiTietRow, Assert.Single(reader.GetAllTB_ChiTietRowDVMaTK(ma)).IDChiTietRow);
            Assert.Equal(row.IDChiTietRow, Assert.Single(reader.GetAllTB_ChiTietRowDVIDTK(cat.TaiKhoan.IDTaiKhoan)).IDChiTietRow);
            Assert.Equal(row.IDChiTietRow, Assert.Single(reader.GetTB_ChiTietRow(cat.TaiKhoan.IDTaiKhoan)).IDChiTietRow);
            // Rows are filtered by their own side, so the credit row shows for -1 and not for 1.
            Assert.Contains(reader.GetAllTB_ChiTietRowDVHeSo(-1), r => r.IDChiTietRow == row.IDChiTietRow);
            Assert.DoesNotContain(reader.GetAllTB_ChiTietRowDVHeSo(1), r => r.IDChiTietRow == row.IDChiTietRow);
            Assert.Contains(reader.GetAllTB_ChiTietRows(), r => r.IDChiTietRow == row.IDChiTietRow);
            Assert.Equal(ts.ID, Assert.Single(reader.GetTb_ChiTietDVIdRow(row.IDChiTietRow)).DM_ChiTiet.ID);
            // The managing-account link is read straight through a new session to confirm which
            // group was stored.
            using (var session = SupportMethod.OpenISession())
            {
                Assert.Equal(cat.Nhom.ID, session.Get<TBS_TaiKhoanQuanLyKhauHao>(ql.ID).IDNhomChiTiet);
            }
        }

        /// <summary>
        /// Checks that a month never takes more than the cost left, that nothing is proposed before
        /// the asset is in use, that posted months leave the unposted listing, and how odd amounts
        /// are split.
        /// </summary>
        [Fact]
        public void DepreciationStopsAtCostStartsAtUseAndSkipsPostedMonths()
        {
            // This test's own year keeps its months apart from the other tests' rows.
            const int ky = 2093;
            string ma = TestDatabase.Code("QT");
            Catalogue cat = SaveCatalogue(ma);
            // 900 over 3 months from 10 January, which gives a nominal 300 a month.
            DM_ChiTietTaiSan a = Asset(cat, ma + "A", 900m, 3, new DateTime(ky, 1, 10));
            // 1,200 over 12 months, but only in use from 1 June.
            DM_ChiTietTaiSan b = Asset(cat, ma + "B", 1200m, 12, new DateTime(ky, 6, 1));
            ListTaiSanPresenter presenter = new ListTaiSanPresenter();
            presenter.SaveTaiSan(a);
            presenter.SaveTaiSan(b);
            // 10,000 over 3 months does not divide evenly; d is 300 over a single month.
            DM_ChiTietTaiSan c = Asset(cat, ma + "C", 10000m, 3, new DateTime(ky, 1, 1));
            DM_ChiTietTaiSan d = Asset(cat, ma + "D", 300m, 1, new DateTime(ky, 1, 1));
            presenter.SaveTaiSan(c);
            presenter.SaveTaiSan(d);
            // January's depreciation of a was raised by hand to 700, leaving 200.
            presenter.SaveKhauHao(new List<DM_TaiSanKhauHao> { new DM_TaiSanKhauHao { IDTaiSan = a.ID, Ky = ky, Thang = 1, SoTien = 700m } });

            // Each call uses a new presenter and keeps only a and b. The flag chooses between
            // unposted months only (true) and all months (false).
            Func<int, bool, List<DM_TaiSanKhauHao>> mine = (thang, isNullCT) =>
                new ListTaiSanPresenter().ListKhauHao(ky, thang, isNullCT).Where(k => k.IDTaiSan == a.ID || k.IDTaiSan == b.ID).ToList();
            // Never more than is left; b is not in use before June.
            DM_TaiSanKhauHao feb = Assert.Single(mine(2, true));
            Assert.Equal(a.ID, feb.IDTaiSan);
            // a's nominal 300 is capped at the 900 - 700 = 200 left after January's raised amount.
            Assert.Equal(200m, feb.SoTien);
            presenter.SaveKhauHao(new List<DM_TaiSanKhauHao> { feb });
            // The voucher object is never saved; only its ID is needed for the stamped rows to
            // have a non-empty IDChungTu.
            presenter.UpdateTSKhauHao(new TB_ChungTu { IDChungTu = Guid.NewGuid() }, ky, 2);

            // February is posted: it drops out with isNullCT and stays without it.
            Assert.Empty(mine(2, true));
            Assert.NotEqual(Guid.Empty, Assert.Single(mine(2, false)).IDChungTu);
            // a is fully depreciated from March on; b starts in June.
            Assert.Empty(mine(3, false));
            Assert.Equal(b.ID, Assert.Single(mine(6, true)).IDTaiSan);

            // The last of c's three months takes what is left; d, never depreciated in its one month, gets nothing after it.
            List<decimal> months = new List<decimal>();
            // Months 1 to 4 are run in turn, and each month's rows are saved before the next month
            // is asked for, so later months see what earlier ones took.
            for (int thang = 1; thang <= 4; thang++)
            {
                List<DM_TaiSanKhauHao> kh = new ListTaiSanPresenter().ListKhauHao(ky, thang, true).Where(k => k.IDTaiSan == c.ID).ToList();
                presenter.SaveKhauHao(kh);
                months.AddRange(kh.Select(k => k.SoTien));
            }
            // 10,000 / 3 = 3,333.33 gives 3,333 for the first two months; the third takes 10,000 -
            // 6,666 = 3,334. April adds nothing, so only three amounts are collected.
            Assert.Equal(new[] { 3333m, 3333m, 3334m }, months);
            // d's January row was never saved, yet February still gives it nothing, so its one
            // month is counted from NgaySuDung rather than from saved rows.
            Assert.DoesNotContain(new ListTaiSanPresenter().ListKhauHao(ky, 2, true), k => k.IDTaiSan == d.ID);
        }

        /// <summary>
        /// Holds the linked rows SaveCatalogue creates so that tests can reach their IDs.
        /// </summary>
        private class Catalogue
        {
            public DMS_NhomChiTiet Nhom;
            public DM_TaiKhoan TaiKhoan;
            public TB_DangKyTaiKhoan DangKy;
            public DM_TaiKhoanChiTiet Link;
        }

        /// <summary>An asset group (type 4) linked to an account registered with property code ma.</summary>
        private static Catalogue SaveCatalogue(string ma)
        {
            // The type and the property share the test's code with the group and the account.
            DMS_NhomType type = new DMS_NhomType { ID = Guid.NewGuid(), TypeID = 4, Ma = ma, Ten = "Tai san" };
            DMS_TinhChatTaiKhoan tc = new DMS_TinhChatTaiKhoan { ID = Guid.NewGuid(), Ma = ma, Ten = "Tai san" };
            Catalogue cat = new Catalogue
            {
                Nhom = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = ma, Ten = "May moc", DMS_NhomType = type },
                TaiKhoan = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = ma, Ten = "TSCD" }
            };
            // The registration ties the account to the property by the property's ID; Link ties
            // the same account to the group.
            cat.DangKy = new TB_DangKyTaiKhoan { ID = Guid.NewGuid(), DM_TaiKhoan = cat.TaiKhoan, IDTinhChat = tc.ID };
            cat.Link = new DM_TaiKhoanChiTiet { ID = Guid.NewGuid(), IDTaiKhoan = cat.TaiKhoan.IDTaiKhoan, IDNhomChiTiet = cat.Nhom.ID };
            // The type and the property are saved ahead of the group and registration that refer
            // to them.
            TestDatabase.Save(type, tc, cat.Nhom, cat.TaiKhoan, cat.DangKy, cat.Link);
            return cat;
        }

        /// <summary>
        /// Builds an asset in the catalogue's group and account without saving it, so each test
        /// chooses the save method.
        /// </summary>
        private static DM_ChiTietTaiSan Asset(Catalogue cat, string ma, decimal nguyenGia, int soThang, DateTime ngaySuDung)
        {
            return new DM_ChiTietTaiSan
            {
                ID = Guid.NewGuid(), IDNhom = cat.Nhom.ID, Ma = ma, Ten = "Tai san " + ma, NguyenGia = nguyenGia,
                SoThang = soThang, NgaySuDung = ngaySuDung, IDTaiKhoan = cat.TaiKhoan.IDTaiKhoan
            };
        }

        /// <summary>
        /// Builds an unsaved posting of the given side and amount on an account within a voucher.
        /// </summary>
        private static TB_DinhKhoan Posting(TB_ChungTu ct, DM_TaiKhoan tk, int heSo, decimal soTien)
        {
            return new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = tk, HeSo = heSo, SoTien = soTien };
        }
    }
}
