/*
 * Tests the voucher, voucher-list, database-check, opening-balance and backup presenters against
 * the shared test database. NewEntry builds one complete voucher the way the screen does: it
 * stores reference data directly, fills an in-memory Form with the voucher, two postings and their
 * DataTable grids, and saves it all through VoucherFormPresenter.Save. Tests then read back
 * through new presenter instances and compare IDs. Because other tests add rows to the same
 * tables, list results are checked with Contains or intersected with this test's own IDs rather
 * than compared whole.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using Daldadex.MVP;
using Xunit;

namespace Daldadex.Tests
{
    public class VoucherTests
    {
        /// <summary>
        /// Vouchers are dated in this working year. Dates in the year before are used where a
        /// voucher must fall outside it.
        /// </summary>
        private static readonly int Year = DaldadexStatic.NamLamViec;

        /// <summary>The voucher form as the screen holds it.</summary>
        private class Form : IVoucherForm
        {
            public List<TB_ChungTu> ChungTu = new List<TB_ChungTu>();
            public List<CO_DinhKhoan> DinhKhoan = new List<CO_DinhKhoan>();
            /// <summary>
            /// Maps a key made of a posting's IDDinhKhoan, an underscore and a suffix to that
            /// posting's grid. NewEntry uses _0 and _1, and the copy test uses _x.
            /// </summary>
            public Hashtable Grids = new Hashtable();
            public List<TB_ChiTiet> ChiTiet = new List<TB_ChiTiet>();
            /// <summary>
            /// The properties return the field lists themselves. Anything the test adds to them
            /// after the presenter is built is therefore still seen through the form.
            /// </summary>
            public IList LtChungTu { get { return ChungTu; } }
            public IList LtDinhKhoan { get { return DinhKhoan; } }
            public Hashtable HtChiTiet { get { return Grids; } }
            public IList<TB_ChiTiet> LtChiTiet { get { return ChiTiet; } }
        }

        /// <summary>A saved voucher: debit 131 (detail rows R1 with item A and R2 with item B) against credit 511 (tax row R3).</summary>
        private class Entry
        {
            public DM_LoaiChungTu Loai;
            public DM_TaiKhoan No, Co;
            public DMS_NhomChiTiet Nhom;
            public DM_ChiTiet A, B;
            public Form Form = new Form();
            public TB_ChungTu ChungTu;
            public CO_DinhKhoan Debit, Credit;
            public DataTable Detail, Tax;
            /// <summary>
            /// IDs of the two detail rows and the tax row, chosen by the test so that the rows can
            /// be looked up after saving.
            /// </summary>
            public Guid R1, R2, R3;
        }

        private static Guid Id()
        {
            return Guid.NewGuid();
        }

        private static string Code(string prefix)
        {
            return TestDatabase.Code(prefix);
        }

        /// <summary>
        /// Returns what it stored, so setup can save an entity and keep it in one expression.
        /// </summary>
        private static T Save<T>(T entity)
        {
            TestDatabase.Save(entity);
            return entity;
        }

        private static DM_TaiKhoan Account(string ma)
        {
            // Ma gets a unique suffix while Ten keeps the plain number. Account("131") thus yields
            // a code of 131 followed by eight hex digits.
            return Save(new DM_TaiKhoan { IDTaiKhoan = Id(), Ma = Code(ma), Ten = ma });
        }

        private static TB_ChungTu Voucher(DM_LoaiChungTu loai, DateTime ngay, string so = null)
        {
            // Document and posting dates are the same here. Pass so to give two vouchers the same
            // number.
            return Save(new TB_ChungTu { IDChungTu = Id(), IDLoaiChungTu = loai.ID, SoChungTu = so ?? Code("CT"), NgayChungTu = ngay, NgayGhiSo = ngay });
        }

        private static void Posting(TB_ChungTu ct, DM_TaiKhoan tk, int heSo, decimal soTien)
        {
            // Writes a posting straight to the database with Flag PS, bypassing the presenter.
            // This lets a test store unbalanced vouchers or vouchers with no detail rows. HeSo 1
            // is the debit side and -1 the credit side, as the postings NewEntry saves read back.
            Save(new TB_DinhKhoan { IDDinhKhoan = Id(), TB_ChungTu = ct, DM_TaiKhoan = tk, HeSo = heSo, SoTien = soTien, Flag = "PS" });
        }

        private static DM_LoaiChungTu Type(Guid? cha = null)
        {
            // cha places the new type under a parent type, which the tree and month-list tests
            // rely on.
            return Save(new DM_LoaiChungTu { ID = Id(), Ma = Code("L"), Cha = cha });
        }

        private static Guid AddRow(DataTable grid, decimal soTien, Guid item, decimal soLuong)
        {
            DataRow row = grid.NewRow();
            Guid id = Id();
            row["IDChiTietRow"] = id;
            row["SoTien"] = soTien;
            // Column names are not fixed, so the item and quantity columns are taken as the first
            // whose name starts with MA or SoLuong.
            row[grid.Columns.Cast<DataColumn>().First(c => c.ColumnName.StartsWith("MA"))] = item;
            row[grid.Columns.Cast<DataColumn>().First(c => c.ColumnName.StartsWith("SoLuong"))] = soLuong;
            grid.Rows.Add(row);
            return id;
        }

        private static Entry NewEntry()
        {
            Entry e = new Entry();
            e.Loai = Type();
            e.No = Account("131");
            e.Co = Account("511");
            DMS_NhomType type = Save(new DMS_NhomType { ID = Id(), TypeID = 2 });
            e.Nhom = Save(new DMS_NhomChiTiet { ID = Id(), Ma = Code("N"), DMS_NhomType = type });
            // Linking 131 to the group makes ListDetailAccount return it, so the debit grid is
            // built from that group.
            Save(new DM_TaiKhoanChiTiet { ID = Id(), IDTaiKhoan = e.No.IDTaiKhoan, IDNhomChiTiet = e.Nhom.ID });
            // This IsVatTu registration is the one ListRegisterAccount returns later.
            Save(new TB_DangKyTaiKhoan { ID = Id(), DM_TaiKhoan = e.No, Flag = "IsVatTu" });
            e.A = Save(new DM_ChiTiet { ID = Id(), IDNhom = e.Nhom.ID, Ma = Code("A") });
            e.B = Save(new DM_ChiTiet { ID = Id(), IDNhom = e.Nhom.ID, Ma = Code("B") });

            // NgayGhiSo is a day after NgayChungTu, so the tax line's date shows which of the two
            // it was taken from.
            e.ChungTu = new TB_ChungTu { IDChungTu = Id(), IDLoaiChungTu = e.Loai.ID, SoChungTu = Code("PT"), NgayChungTu = new DateTime(Year, 3, 5), NgayGhiSo = new DateTime(Year, 3, 6) };
            e.Form.ChungTu.Add(e.ChungTu);
            // Both sides carry 300 with DoiUngOrder 1, and STT gives their order. Read back, the
            // debit comes first with HeSo 1 and the credit second with HeSo -1.
            e.Debit = new CO_DinhKhoan { IDDinhKhoan = Id(), TaiKhoanNo = e.No, SoTien = 300, STT = 1, DoiUngOrder = 1 };
            e.Credit = new CO_DinhKhoan { IDDinhKhoan = Id(), TaiKhoanCo = e.Co, SoTien = 300, STT = 2, DoiUngOrder = 1 };
            e.Form.DinhKhoan.AddRange(new[] { e.Debit, e.Credit });

            VoucherFormPresenter p = new VoucherFormPresenter(e.Form, e.ChungTu);
            DM_TaiKhoan no = p.GetAccount(e.No.IDTaiKhoan);
            // The detail grid's columns come from the debit account's detail groups. The tax grid
            // is built with an empty group list and true, and it must have the TienThue and
            // SoHoaDon columns set below, or the row indexer throws.
            e.Detail = p.CreateStructureTable(p.ListDetailAccount(no), false, no);
            e.Tax = p.CreateStructureTable(new List<DMS_NhomChiTiet>(), true, p.GetAccount(e.Co.IDTaiKhoan));
            // The detail rows add up to the debit amount: 200 for two of item A plus 100 for one
            // of item B make 300.
            e.R1 = AddRow(e.Detail, 200, e.A.ID, 2);
            e.R2 = AddRow(e.Detail, 100, e.B.ID, 1);
            DataRow tax = e.Tax.NewRow();
            tax["IDChiTietRow"] = e.R3 = Id();
            tax["SoTien"] = 300;
            tax["TienThue"] = 30;
            tax["SoHoaDon"] = "HD1";
            e.Tax.Rows.Add(tax);
            // The grid keys tie each grid to its posting's ID.
            e.Form.Grids[e.Debit.IDDinhKhoan + "_0"] = e.Detail;
            e.Form.Grids[e.Credit.IDDinhKhoan + "_1"] = e.Tax;
            // The empty list means no rows were stored before. The edit test passes the earlier
            // row IDs here, so that those missing from the grids are deleted.
            p.Save(false, new ArrayList());
            return e;
        }

        /// <summary>
        /// Only the ID is set; it is all that ListCT and ListExtRow need from the row in these
        /// tests.
        /// </summary>
        private static TB_ChiTietRow Row(Guid id)
        {
            return new TB_ChiTietRow { IDChiTietRow = id };
        }

        [Fact]
        public void VoucherIsSavedWithPostingsRowsTaxLinesAndItems()
        {
            Entry e = NewEntry();

            VoucherFormPresenter r = new VoucherFormPresenter();
            Assert.Equal(e.ChungTu.SoChungTu, r.GetChungTu(e.ChungTu.IDChungTu).SoChungTu);
            IList<TB_DinhKhoan> dk = r.ListDK(e.ChungTu.IDChungTu);
            // TaiKhoanDU holds the other side's account code, so the debit posting shows 511 and
            // the credit posting shows 131.
            Assert.Equal(new[] { 1, -1 }, dk.Select(d => d.HeSo));
            Assert.Equal(new[] { e.Co.Ma, e.No.Ma }, dk.Select(d => d.TaiKhoanDU));
            IList<TB_ChiTietRow> rows = r.ListCTRow(e.Debit.IDDinhKhoan);
            Assert.Equal(2, rows.Count);
            // Quantity 2 comes from the grid, and HeSo 1 from the debit side the row belongs to.
            Assert.Equal(2, rows.Single(x => x.IDChiTietRow == e.R1).SoLuong);
            Assert.Equal(1, rows.Single(x => x.IDChiTietRow == e.R1).HeSo);
            Assert.Equal(e.A.ID, Assert.Single(r.ListCT(Row(e.R1))).DM_ChiTiet.ID);
            TB_ExtRow ext = Assert.Single(r.ListExtRow(Row(e.R3)));
            Assert.Equal(30, ext.TienThue);
            Assert.Equal("HD1", ext.SoHoaDon);
            // The tax line takes the voucher's NgayGhiSo, 6 March, and not its NgayChungTu.
            Assert.Equal(e.ChungTu.NgayGhiSo, ext.NgayGhiSo);
        }

        [Fact]
        public void SaveAfterEditingDeletesOnlyTheRowsRemovedFromTheForm()
        {
            Entry e = NewEntry();
            VoucherFormPresenter p = new VoucherFormPresenter(e.Form, e.ChungTu);
            // The form holds the stored items and tax line; the user removes row R2 and edits the tax.
            e.Form.ChiTiet.AddRange(p.ListCT(Row(e.R1)).Concat(p.ListCT(Row(e.R2))));
            // Giving the tax row its stored IDExtRow makes the save update that line. As a result
            // one line with 33 remains, instead of a second line being added.
            e.Tax.Rows[0]["IDExtRow"] = p.ListExtRow(Row(e.R3))[0].IDExtRow;
            e.Tax.Rows[0]["TienThue"] = 33;
            // Row index 1 is R2, the second row added.
            e.Detail.Rows.RemoveAt(1);
            // All three earlier IDs are passed. Only R2 is absent from the grids, so only R2 and
            // its item are deleted.
            p.Save(false, new ArrayList { e.R1, e.R2, e.R3 });

            VoucherFormPresenter r = new VoucherFormPresenter();
            Assert.Equal(e.R1, Assert.Single(r.ListCTRow(e.Debit.IDDinhKhoan)).IDChiTietRow);
            Assert.Equal(e.A.ID, Assert.Single(r.ListCT(Row(e.R1))).DM_ChiTiet.ID);
            Assert.Empty(r.ListCT(Row(e.R2)));
            Assert.Equal(33, Assert.Single(r.ListExtRow(Row(e.R3))).TienThue);
        }

        [Fact]
        public void CopyKeepsTheSourceVoucherRows()
        {
            Entry e = NewEntry();
            ArrayList before = new ArrayList { e.R1, e.R2, e.R3 };
            // The screen gives the copy new IDs down to its rows.
            TB_ChungTu copy = new TB_ChungTu { IDChungTu = Id(), IDLoaiChungTu = e.Loai.ID, SoChungTu = Code("PT"), NgayGhiSo = e.ChungTu.NgayGhiSo };
            // The copy replaces the voucher in the form and gets a number of its own.
            e.Form.ChungTu[0] = copy;
            e.Form.Grids.Clear();
            foreach (var (dk, grid) in new[] { (e.Debit, e.Detail), (e.Credit, e.Tax) })
            {
                // This changes the IDs on e.Debit and e.Credit themselves. From here on,
                // e.Debit.IDDinhKhoan is the copy's posting, and the source's posting must be
                // found through ListDK.
                dk.IDDinhKhoan = Id();
                foreach (DataRow row in grid.Rows)
                    row["IDChiTietRow"] = Id();
                e.Form.Grids[dk.IDDinhKhoan + "_x"] = grid;
            }
            // With true, the IDs in before belong to the source and are left alone, even though
            // none of them appear in the grids.
            new VoucherFormPresenter(e.Form, copy).Save(true, before);

            VoucherFormPresenter r = new VoucherFormPresenter();
            // Index 0 is the debit posting, in the order the first test shows.
            IList<TB_ChiTietRow> source = r.ListCTRow(r.ListDK(e.ChungTu.IDChungTu)[0].IDDinhKhoan);
            Assert.Equal(new[] { e.R1, e.R2 }.OrderBy(g => g), source.Select(x => x.IDChiTietRow).OrderBy(g => g));
            Assert.Single(r.ListCT(Row(e.R1)));
            Assert.Single(r.ListExtRow(Row(e.R3)));
            // The copy's debit posting has its own two rows.
            Assert.Equal(2, r.ListCTRow(e.Debit.IDDinhKhoan).Count);
        }

        [Fact]
        public void VoucherFormOffersAccountsItemsGroupsAndObjects()
        {
            Entry e = NewEntry();
            DM_TaiKhoan taiSan = Account("211");
            string tc = Code("TC");
            DMS_TinhChatTaiKhoan tinhChat = Save(new DMS_TinhChatTaiKhoan { ID = Id(), Ma = tc, Flag = tc });
            Save(new TB_DangKyTaiKhoan { ID = Id(), DM_TaiKhoan = taiSan, Flag = "IsTaiSan" });
            Save(new TB_DangKyTaiKhoan { ID = Id(), DM_TaiKhoan = taiSan, Flag = tc, IDTinhChat = tinhChat.ID });
            // Registers 211 for this voucher type on the HeSo 1 side only, so ListAccount with -1
            // finds nothing.
            Save(new DM_LoaiChungTuTK { ID = Id(), IDLoaiChungTu = e.Loai.ID, IDTaiKhoan = taiSan.IDTaiKhoan, HeSo = 1 });
            DM_DoiTuong doiTuong = Save(new DM_DoiTuong { ID = Id(), Ma = Code("DT") });

            VoucherFormPresenter p = new VoucherFormPresenter();
            Assert.Contains(p.ListAccount(e.Loai, 1), t => t.IDTaiKhoan == taiSan.IDTaiKhoan);
            Assert.Empty(p.ListAccount(e.Loai, -1));
            // Intersecting with the two accounts keeps other tests' rows out. Only 211, registered
            // IsTaiSan, is expected, and not 131.
            Assert.Equal(new[] { taiSan.IDTaiKhoan }, p.ListTaiSanPS().Select(t => t.IDTaiKhoan).Intersect(new[] { taiSan.IDTaiKhoan, e.No.IDTaiKhoan }));
            // The flag is a unique code, so exactly one account matches it.
            Assert.Equal(taiSan.IDTaiKhoan, Assert.Single(p.ListAccount(tc)).IDTaiKhoan);
            Assert.Contains(p.ListAccount(), t => t.IDTaiKhoan == taiSan.IDTaiKhoan);
            // Of 511 and 211, only 511 is expected; it is the one with a stored posting.
            Assert.Equal(new[] { e.Co.IDTaiKhoan }, p.ListAccountRecord().Select(t => t.IDTaiKhoan).Intersect(new[] { e.Co.IDTaiKhoan, taiSan.IDTaiKhoan }));
            Assert.Contains(p.ListChiTietPS(), c => c.ID == e.A.ID);
            Assert.Equal(e.Nhom.ID, Assert.Single(p.ListDetailAccount(e.No)).ID);
            // The group is found both from the account and from its own code.
            Assert.Equal(e.Nhom.ID, Assert.Single(p.ListDetailAccount(e.Nhom.Ma)).ID);
            Assert.Equal("IsVatTu", Assert.Single(p.ListRegisterAccount(e.No)).Flag);

            Assert.Contains(p.ListDoiTuong(), d => d.ID == doiTuong.ID);
            p.DelDoiTuong(doiTuong);
            Assert.DoesNotContain(new VoucherFormPresenter().ListDoiTuong(), d => d.ID == doiTuong.ID);
        }

        [Fact]
        public void VoucherFormBalancesChecksNumbersAndDeletes()
        {
            Entry e = NewEntry();
            VoucherFormPresenter p = new VoucherFormPresenter();
            // From the single voucher, the balance is 300 for 131 and minus 300 for 511.
            Assert.Equal(300, p.SoDuTK(e.No));
            Assert.Equal(-300, p.SoDuTK(e.Co));
            // isExistCode gives 1 when a voucher of the type other than the given ID holds the
            // number. It gives 0 when only the voucher with the given ID holds it.
            Assert.Equal(1, p.isExistCode(e.Loai, e.ChungTu.SoChungTu, Id()));
            Assert.Equal(0, p.isExistCode(e.Loai, e.ChungTu.SoChungTu, e.ChungTu.IDChungTu));

            // Deleting the credit posting also removes the tax line saved under it.
            p.DeleteDK(new List<CO_DinhKhoan> { e.Credit });
            VoucherFormPresenter r = new VoucherFormPresenter();
            Assert.Single(r.ListDK(e.ChungTu.IDChungTu));
            Assert.Empty(r.ListExtRow(Row(e.R3)));

            p.Delete(e.ChungTu);
            // For a voucher ID that is not stored, GetChungTu throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => r.GetChungTu(e.ChungTu.IDChungTu));
            // With the voucher deleted, item A no longer appears among the items with postings.
            Assert.DoesNotContain(r.ListChiTietPS(), c => c.ID == e.A.ID);
        }

        [Fact]
        public void VoucherFormLayoutSettingsAndReports()
        {
            string ma = Code("LO");
            // SaveLayout stores the setting rows and GetLayout returns them. The row is found by
            // its unique Ma.
            new VoucherFormPresenter().SaveLayout(new List<DMS_TuyChon> { new DMS_TuyChon { IDTuyChon = Id(), ID = new Guid("9E45DCD3-FBB3-44C6-8423-7681D831EBB6"), Ma = ma, GiaTri = "120" } });
            Assert.Equal("120", new VoucherFormPresenter().GetLayout().Single(t => t.Ma == ma).GiaTri);

            new VoucherFormPresenter().SavePrivate("10,20", 300, 400, true, true);
            DataSet ds = new DataSet();
            // SavePrivate writes an XML file at pathPrivate. Its Voucher table holds CONTENT and
            // VALUE pairs, which are read here into a dictionary.
            ds.ReadXml(DaldadexStatic.pathPrivate);
            Dictionary<string, string> values = ds.Tables["Voucher"].Rows.Cast<DataRow>().ToDictionary(r => (string)r["CONTENT"], r => (string)r["VALUE"]);
            Assert.Equal("False", values["DETAIL"]);
            Assert.Equal("300", values["HEIGHT"]);

            // Three types form a chain: goc is the parent of cha, and cha is the parent of con.
            DM_LoaiChungTu goc = Type(), cha = Type(goc.ID), con = Type(cha.ID);
            DMS_ChungTuReport in1 = Save(new DMS_ChungTuReport { ID = Id(), Loai = 1, Nhom = cha.ID });
            DMS_ChungTuReport in2 = Save(new DMS_ChungTuReport { ID = Id(), Loai = 2, Nhom = cha.ID });
            foreach (DMS_ChungTuReport rp in new[] { in1, in2 })
                Save(new DM_LoaiChungTuReport { ID = Id(), IDLoaiChungTu = cha.ID, IDReport = rp.ID });
            VoucherFormPresenter p = new VoucherFormPresenter();
            // Both reports are linked to cha, and only the one with Loai 2 matches.
            Assert.Equal(in2.ID, Assert.Single(p.ListReport(cha, 2)).ID);
            Assert.Equal(2, p.ListChungTuReport(cha).Count);
            // Walking back from con through the parent links gives con, cha and goc. The unlinked
            // fourth type is left out.
            Assert.Equal(new[] { con.ID, cha.ID, goc.ID }, p.RecurseReportBack(new[] { goc, cha, con, Type() }, con, 0).Select(t => t.ID));
        }

        [Fact]
        public void VouchersAreListedByTypeYearAndMonth()
        {
            DM_LoaiChungTu cha = Type(), con = Type(cha.ID);
            TB_ChungTu march = Voucher(cha, new DateTime(Year, 3, 2));
            TB_ChungTu marchSub = Voucher(con, new DateTime(Year, 3, 31));
            TB_ChungTu april = Voucher(cha, new DateTime(Year, 4, 1));
            TB_ChungTu lastYear = Voucher(cha, new DateTime(Year - 1, 3, 2));

            ListVoucherPresenter p = new ListVoucherPresenter();
            // For a type, ListVoucherKind1 gives that type's own vouchers of the working year in
            // date order. The child type's voucher and last year's voucher are not included.
            Assert.Equal(new[] { march.IDChungTu, april.IDChungTu }, p.ListVoucherKind1(cha).Select(c => c.IDChungTu));
            // The month is passed as text. For March this adds the child type's voucher and drops
            // April's.
            Assert.Equal(new[] { march.IDChungTu, marchSub.IDChungTu }, p.ListVoucherKind(cha, "3").Select(c => c.IDChungTu));
            // With no type, all types are included, and the month may have a leading zero. Other
            // tests add March vouchers, so only containment is checked.
            IList<TB_ChungTu> all = p.ListVoucherKind(null, "03");
            Assert.Contains(all, c => c.IDChungTu == marchSub.IDChungTu);
            Assert.DoesNotContain(all, c => c.IDChungTu == april.IDChungTu || c.IDChungTu == lastYear.IDChungTu);
        }

        [Fact]
        public void VoucherListShowsPostingsRowsReportsAndTypeTrees()
        {
            Entry e = NewEntry();
            // Builds a chain below the entry's type: con under e.Loai and chau under con.
            DM_LoaiChungTu con = Type(e.Loai.ID), chau = Type(con.ID);
            DMS_ChungTuReport rp = Save(new DMS_ChungTuReport { ID = Id(), Loai = 3, Nhom = e.Loai.ID });
            Save(new DM_LoaiChungTuReport { ID = Id(), IDLoaiChungTu = e.Loai.ID, IDReport = rp.ID });

            ListVoucherPresenter p = new ListVoucherPresenter(null, null);
            IList<TB_DinhKhoan> dk = p.ListGenerateAccount(e.ChungTu);
            Assert.Equal(2, dk.Count);
            Assert.Equal(2, p.ListCTRow(e.Debit.IDDinhKhoan).Count);
            // The debit posting's rows carry items A and B.
            Assert.Equal(new[] { e.A.ID, e.B.ID }.OrderBy(g => g), p.ListCT(dk[0]).Select(c => c.DM_ChiTiet.ID).OrderBy(g => g));
            Assert.Equal(e.Nhom.ID, Assert.Single(p.ListDetailGroup(e.No)).ID);
            Assert.Contains(p.ListAllDetail(), l => l.IDTaiKhoan == e.No.IDTaiKhoan && l.IDNhomChiTiet == e.Nhom.ID);
            Assert.Equal(rp.ID, Assert.Single(p.ListChungTuReport(e.Loai)).ID);
            Assert.Equal(rp.ID, Assert.Single(p.ListReport(e.Loai, 3)).ID);
            // RemoveDistinct drops the repeated report.
            Assert.Equal(new[] { rp }, p.RemoveDistinct(new[] { rp, rp }));

            // The types are read from the database, so their parent links are the stored ones.
            List<DM_LoaiChungTu> types = new DM_LoaiChungTuDao(SupportMethod.OpenISession()).GetAll();
            DM_LoaiChungTu dbCon = types.Single(t => t.ID == con.ID);
            // RecurseVoucherBack gives the type and its descendants. RecurseReport gives only the
            // descendants, and RecurseReportBack gives the type and its ancestors.
            Assert.Equal(new[] { con.ID, chau.ID }, p.RecurseVoucherBack(types, dbCon, 0).Select(t => t.ID));
            Assert.Equal(new[] { chau.ID }, p.RecurseReport(types, dbCon, 0).Select(t => t.ID));
            Assert.Equal(new[] { con.ID, e.Loai.ID }, p.RecurseReportBack(types, dbCon, 0).Select(t => t.ID));

            // Deleting the voucher row also deletes its postings.
            p.DeleteRow(e.ChungTu);
            Assert.Empty(new ListVoucherPresenter().ListGenerateAccount(e.ChungTu));
        }

        [Fact]
        public void EachVoucherCheckFindsTheFaultyVoucherAndNotASoundOne()
        {
            Entry sound = NewEntry();
            // Dated 31 December of the year before, so only the date check reports it.
            TB_ChungTu lastYear = Voucher(sound.Loai, new DateTime(Year - 1, 12, 31));
            string so = Code("SO");
            // Two vouchers of one type share a number. The second is not in mine, so only twin1
            // can appear. otherType has the same number under another type and is not reported.
            TB_ChungTu twin1 = Voucher(sound.Loai, new DateTime(Year, 5, 1), so);
            Voucher(sound.Loai, new DateTime(Year, 5, 2), so);
            TB_ChungTu otherType = Voucher(Type(), new DateTime(Year, 5, 1), so);
            // Credit 50 against debit 40 leaves this voucher 10 out of balance.
            TB_ChungTu unbalanced = Voucher(sound.Loai, new DateTime(Year, 5, 3));
            Posting(unbalanced, sound.Co, -1, 50);
            Posting(unbalanced, Account("111"), 1, 40);
            // This voucher balances, 10 against 10, but has no detail rows, so only the no-detail
            // check reports it.
            TB_ChungTu noDetail = Voucher(sound.Loai, new DateTime(Year, 5, 4));
            Posting(noDetail, sound.No, 1, 10);
            Posting(noDetail, sound.Co, -1, 10);

            CheckDatabasePresenter p = new CheckDatabasePresenter();
            // Results are cut down to this test's vouchers, and sound must appear in none of the
            // lists.
            Guid[] mine = new[] { lastYear, twin1, otherType, unbalanced, sound.ChungTu, noDetail }.Select(c => c.IDChungTu).ToArray();
            Func<IList<TB_ChungTu>, IEnumerable<Guid>> ids = l => l.Select(c => c.IDChungTu).Intersect(mine);
            Assert.Equal(new[] { lastYear.IDChungTu }, ids(p.GetListVoucherDate()));
            Assert.Equal(new[] { twin1.IDChungTu }, ids(p.GetListDoubleVoucher()));
            Assert.Equal(new[] { unbalanced.IDChungTu }, ids(p.GetListNotBalance()));
            Assert.Equal(new[] { noDetail.IDChungTu }, ids(p.GetListNotDetail()));

            // Deleting the sound voucher removes its postings, rows, items and tax line, and frees
            // its number.
            p.DeleteRow(sound.ChungTu);
            VoucherFormPresenter r = new VoucherFormPresenter();
            Assert.Empty(r.ListDK(sound.ChungTu.IDChungTu));
            Assert.Empty(r.ListCTRow(sound.Debit.IDDinhKhoan));
            Assert.Empty(r.ListCT(Row(sound.R1)));
            Assert.Empty(r.ListExtRow(Row(sound.R3)));
            Assert.Equal(0, r.isExistCode(sound.Loai, sound.ChungTu.SoChungTu, Id()));
        }

        [Fact]
        public void OpeningBalancesAreSavedListedAndDeleted()
        {
            Entry e = NewEntry();
            OpeningBalancePresenter p = new OpeningBalancePresenter();
            // An opening voucher dated 1 January of the working year.
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Id(), IDLoaiChungTu = e.Loai.ID, SoChungTu = Code("SD"), NgayChungTu = new DateTime(Year, 1, 1) };
            p.SaveChugnTu(ct);
            // The name is changed only in memory. ListAccount below expects it to be stored once
            // the posting that references the account is saved.
            e.No.Ten = "Phai thu";
            TB_DinhKhoan dk = new TB_DinhKhoan { IDDinhKhoan = Id(), TB_ChungTu = ct, DM_TaiKhoan = e.No, HeSo = 1, SoTien = 500, Flag = "SD" };
            TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Id(), TB_DinhKhoan = dk, HeSo = 1, SoTien = 500 };
            TB_ChiTiet item = new TB_ChiTiet { IDChiTiet = Id(), TB_ChiTietRow = row, DM_ChiTiet = e.A };
            p.Save(dk, new List<TB_ChiTietRow> { row }, new List<TB_ChiTiet> { item });
            VoucherFormPresenter v = new VoucherFormPresenter();
            Assert.Equal(e.A.ID, Assert.Single(v.ListCT(row)).DM_ChiTiet.ID);
            // SaveNone stores the credit side without rows or items.
            p.SaveNone(new TB_DinhKhoan { IDDinhKhoan = Id(), TB_ChungTu = ct, DM_TaiKhoan = e.Co, HeSo = -1, SoTien = 500, Flag = "SD" });

            OpeningBalancePresenter r = new OpeningBalancePresenter();
            Assert.Contains(r.ListVoucher(), c => c.IDChungTu == ct.IDChungTu);
            // The ordinary voucher from NewEntry is not listed.
            Assert.DoesNotContain(r.ListVoucher(), c => c.IDChungTu == e.ChungTu.IDChungTu);
            Assert.Equal("Phai thu", r.ListAccount().Single(t => t.IDTaiKhoan == e.No.IDTaiKhoan).Ten);
            Assert.Equal(new[] { e.No.IDTaiKhoan }, r.ListAccountDetail().Select(t => t.IDTaiKhoan).Intersect(new[] { e.No.IDTaiKhoan, e.Co.IDTaiKhoan }));
            Assert.Equal(e.Nhom.ID, Assert.Single(r.ListDetailAccount(e.No)).ID);
            Assert.Contains(r.ListDetailFetch(), l => l.IDTaiKhoan == e.No.IDTaiKhoan && l.IDNhomChiTiet == e.Nhom.ID);
            // The unknown third ID matches nothing, so two items come back.
            Assert.Equal(2, r.ListDetail(new List<Guid> { e.A.ID, e.B.ID, Id() }).Count);
            // The balance now adds the opening 500 to the voucher's 300, making 800; 511 has minus
            // 800.
            Assert.Equal(800, v.SoDuTK(e.No));
            Assert.Equal(-800, v.SoDuTK(e.Co));

            e.Co.Ten = "Doanh thu";
            r.SaveTK(e.Co);
            Assert.Equal("Doanh thu", new VoucherFormPresenter().GetAccount(e.Co.IDTaiKhoan).Ten);

            // Del removes the opening row and its item, leaving the posting with no rows.
            r.Del(new List<TB_ChiTietRow> { row }, new List<TB_ChiTiet> { item });
            Assert.Empty(v.ListCTRow(dk.IDDinhKhoan));
            // DeleteCTRow removes R1 by ID, and R2 of the entry's debit posting is left.
            new OpeningBalancePresenter().DeleteCTRow(new ArrayList { e.R1 });
            Assert.Equal(e.R2, Assert.Single(v.ListCTRow(e.Debit.IDDinhKhoan)).IDChiTietRow);
        }

        [Fact]
        public void BackupAndRestoreHistoryAreSavedAndListed()
        {
            // Each record is tagged with its kind. As the intersections show, each presenter lists
            // only its own kind.
            TB_HistoryBackup backup = new TB_HistoryBackup { ID = Id(), Ngay = DateTime.Now, Loai = TB_HistoryDataDao.Backup };
            TB_HistoryBackup restore = new TB_HistoryBackup { ID = Id(), Ngay = DateTime.Now, Loai = TB_HistoryDataDao.Restore };
            Func<List<TB_HistoryBackup>, IEnumerable<Guid>> ids = l => l.Select(h => h.ID).Intersect(new[] { backup.ID, restore.ID });
            // SaveRow returns the list after the save.
            Assert.Equal(new[] { backup.ID }, ids(new BackUpDataPresenter().SaveRow(backup)));
            Assert.Equal(new[] { restore.ID }, ids(new RestoreDataPresenter().SaveRow(restore)));
            Assert.Equal(new[] { backup.ID }, ids(new BackUpDataPresenter().GetList()));
            Assert.Equal(new[] { restore.ID }, ids(new RestoreDataPresenter().GetList()));
            TB_ChungTu ct = Voucher(Type(), DateTime.Today);
            // GetAllChungTu includes the voucher saved just before.
            Assert.Contains(new BackUpDataPresenter().GetAllChungTu(), c => c.IDChungTu == ct.IDChungTu);
        }
    }
}
