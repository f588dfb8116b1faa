/*
 * Tests for VAT detail lines, invoice schedules and the monthly VAT return, run against the test
 * database and the file system. Account registers an account under a flag, and Tax builds the
 * voucher → posting → row → tax line chain that the return presenters sum. Clean wipes a range of
 * months in the fixed test year so each return test sees only its own lines and no carried-forward
 * figures. Figures turns an exported return table into a code-to-value map, and Return runs it for
 * one whole month. Written XML files go to a fresh folder from Folder, and their names are built
 * with Month.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.MVP;
using NHibernate;
using Xunit;

namespace Daldadex.Tests
{
    public class TaxTests
    {
        /// <summary>
        /// Every tax line and saved return in the return tests uses this year, and Clean only
        /// deletes within it.
        /// </summary>
        private const int Year = 2093;

        private static DM_TaiKhoan Account(string flag)
        {
            // The TB_DangKyTaiKhoan flag is what the presenters match on:
            // GetListTaiKhoan("IsThueVao") finds an account registered with that flag and leaves
            // out one registered as "IsHangHoa".
            DM_TaiKhoan tk = new DM_TaiKhoan { IDTaiKhoan = Guid.NewGuid(), Ma = TestDatabase.Code("TK"), Ten = "TK" };
            TestDatabase.Save(tk, new TB_DangKyTaiKhoan { ID = Guid.NewGuid(), DM_TaiKhoan = tk, Flag = flag });
            return tk;
        }

        /// <summary>A voucher with one posting on a VAT account, one row and one tax line under it.</summary>
        private static void Tax(string flag, decimal rate, decimal value, decimal tax, DateTime day)
        {
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = TestDatabase.Code("CT"), NgayChungTu = day, NgayGhiSo = day };
            // The posting and its row both carry the tax amount, while the value before tax and
            // the rate live only on the TB_ExtRow.
            TB_DinhKhoan dk = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = Account(flag), SoTien = tax };
            TB_ChiTietRow row = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = dk, SoTien = tax };
            TestDatabase.Save(ct, dk, row, new TB_ExtRow { IDExtRow = Guid.NewGuid(), TB_ChiTietRow = row, Flag = flag, ThueSuat = rate, SoTienVND = value, TienThue = tax, NgayHoaDon = day, NgayGhiSo = day });
        }

        /// <summary>Deletes the tax lines and saved returns of the months, so their sums are exact.</summary>
        private static void Clean(int fromMonth, int toMonth)
        {
            using (ISession session = SupportMethod.OpenISession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // The date range is half-open, from the first day of fromMonth up to the first day
                // of the month after toMonth; for example, Clean(5, 7) deletes lines dated from 1
                // May up to, but not including, 1 August.
                session.CreateQuery("delete from TB_ExtRow e where e.NgayGhiSo >= :f and e.NgayGhiSo < :t")
                    .SetDateTime("f", new DateTime(Year, fromMonth, 1)).SetDateTime("t", new DateTime(Year, toMonth, 1).AddMonths(1)).ExecuteUpdate();
                // Removing saved returns too means no earlier month's stored [43] can be carried
                // into [22] of a tested month.
                session.CreateQuery("delete from TB_TKThue t where t.Nam = :y and t.Thang >= :f and t.Thang <= :t")
                    .SetInt32("y", Year).SetInt32("f", fromMonth).SetInt32("t", toMonth).ExecuteUpdate();
                tx.Commit();
            }
        }

        /// <summary>The return's figures by code: column 8 names column 9, column 10 names column 12.</summary>
        private static Dictionary<string, decimal> Figures(DataTable table)
        {
            Dictionary<string, decimal> figures = new Dictionary<string, decimal>();
            foreach (DataRow row in table.Rows)
            {
                // When a code appears twice, the later row wins. The cast needs the value columns
                // to hold decimals, which the GiaTri type check in the return test also asserts.
                if (row[8].ToString() != "") figures[row[8].ToString()] = (decimal)row[9];
                if (row[10].ToString() != "") figures[row[10].ToString()] = (decimal)row[12];
            }
            return figures;
        }

        private static Dictionary<string, decimal> Return(int month)
        {
            DateTime start = new DateTime(Year, month, 1);
            // The period ends on the last day of the month: for month 6, Export gets 1 June to 30
            // June.
            return Figures(new ToKhaiThuePresenter().Export(start, start.AddMonths(1).AddDays(-1)));
        }

        private static string Folder()
        {
            // Each call makes its own directory, so files written by different writers or months
            // never overwrite one another.
            string folder = Path.Combine(AppContext.BaseDirectory, TestDatabase.Code("tax"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string Month(int month)
        {
            // The month is padded to two digits and followed by DaldadexStatic.NamLamViec, not by
            // Year; for example, 3 gives "03" followed by that value.
            return month.ToString("00") + DaldadexStatic.NamLamViec;
        }

        [Fact]
        public void VatLinesFindTheirCataloguesAccountsVouchersAndRows()
        {
            DMS_NhomChiTiet nhom = new DMS_NhomChiTiet { ID = Guid.NewGuid(), Ma = TestDatabase.Code("N") };
            DM_ChiTietCongNo khach = new DM_ChiTietCongNo { ID = Guid.NewGuid(), IDNhom = nhom.ID, Ma = TestDatabase.Code("KH") };
            DM_ChiTietVatTu hang = new DM_ChiTietVatTu { ID = Guid.NewGuid(), IDNhom = nhom.ID, Ma = TestDatabase.Code("VT") };
            // Both accounts are registered, but under different flags, so the flag decides which
            // lists include them.
            DM_TaiKhoan vat = Account("IsThueVao"), goods = Account("IsHangHoa");
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = TestDatabase.Code("PN"), NgayGhiSo = new DateTime(2094, 3, 5) };
            // STT gives the posting order that ChungTuTaiKhoan and ListChungTuTaiKhoan are checked
            // against: taxed, open, stock.
            TB_DinhKhoan taxed = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = vat, STT = 1 };
            TB_DinhKhoan open = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = vat, STT = 2 };
            TB_DinhKhoan stock = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = goods, STT = 3 };
            TB_ChiTietRow taxedRow = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = taxed };
            TB_ChiTietRow openRow = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = open };
            TB_ChiTietRow stockRow = new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = stock };
            TB_ExtRow line = new TB_ExtRow { IDExtRow = Guid.NewGuid(), TB_ChiTietRow = taxedRow, Flag = "IsThueVao", NgayGhiSo = ct.NgayGhiSo, NgayHoaDon = ct.NgayGhiSo };
            TestDatabase.Save(nhom, khach, hang, ct, taxed, open, stock, taxedRow, openRow, stockRow, line);

            DetailTaxPresenter p = new DetailTaxPresenter();
            // GetListTax returns every catalogue item of the group, customers and materials alike,
            // so both IDs are compared as sorted sets.
            Assert.Equal(new[] { khach.ID, hang.ID }.OrderBy(g => g), p.GetListTax(nhom.Ma).Select(c => c.ID).OrderBy(g => g));
            Assert.Contains(p.GetListObject(), c => c.ID == khach.ID);
            Assert.DoesNotContain(p.GetListObject(), c => c.ID == hang.ID);
            Assert.Contains(p.GetListVatTu(), c => c.ID == hang.ID);
            Assert.Contains(p.GetListTaiKhoan("IsThueVao"), t => t.IDTaiKhoan == vat.IDTaiKhoan);
            Assert.DoesNotContain(p.GetListTaiKhoan("IsThueVao"), t => t.IDTaiKhoan == goods.IDTaiKhoan);
            Assert.Contains(p.GetAllTaiKhoan(), t => t.IDTaiKhoan == goods.IDTaiKhoan);
            Assert.Equal(vat.IDTaiKhoan, p.GetTaiKhoan(vat.Ma).IDTaiKhoan);
            Assert.Contains(p.GetListChungTu("IsThueVao"), c => c.IDChungTu == ct.IDChungTu);
            Assert.Contains(p.LsVoucherTax("IsThueVao"), c => c.IDChungTu == ct.IDChungTu);
            Assert.DoesNotContain(p.LsVoucherTax("IsThueRa"), c => c.IDChungTu == ct.IDChungTu);
            Assert.Contains(p.GetListExtRow(), e => e.IDExtRow == line.IDExtRow);
            // The line dated March 2094 is found only for month 3 of that year and only under its
            // own flag.
            Assert.Contains(p.GetListExtRowByDateFlag(3, 2094, "IsThueVao"), e => e.IDExtRow == line.IDExtRow);
            Assert.DoesNotContain(p.GetListExtRowByDateFlag(4, 2094, "IsThueVao"), e => e.IDExtRow == line.IDExtRow);
            Assert.DoesNotContain(p.GetListExtRowByDateFlag(3, 2094, "IsThueRa"), e => e.IDExtRow == line.IDExtRow);
            // Only the VAT posting without a tax line is still to be put in VAT.
            Assert.Equal(openRow.IDChiTietRow, Assert.Single(p.AccountNotVat(ct.SoChungTu, "IsThueVao")).IDChiTietRow);
            // ChungTuDinhKhoan likewise returns only the VAT posting whose row has no tax line
            // yet.
            Assert.Equal(open.IDDinhKhoan, Assert.Single(p.ChungTuDinhKhoan(ct.SoChungTu, "IsThueVao")).IDDinhKhoan);
            // Starting from a row of any posting, both methods return all postings of its voucher,
            // in STT order.
            Assert.Equal(new[] { taxed.IDDinhKhoan, open.IDDinhKhoan, stock.IDDinhKhoan }, p.ChungTuTaiKhoan(taxedRow).Select(d => d.IDDinhKhoan));
            Assert.Equal(new[] { taxed.IDDinhKhoan, open.IDDinhKhoan, stock.IDDinhKhoan }, p.ListChungTuTaiKhoan(stockRow).Select(d => d.IDDinhKhoan));
        }

        [Fact]
        public void VatLinesItemsAndRowsAreSavedAndDeleted()
        {
            DM_ChiTietCongNo khach = new DM_ChiTietCongNo { ID = Guid.NewGuid(), Ma = TestDatabase.Code("KH") };
            DM_ChiTietVatTu hang = new DM_ChiTietVatTu { ID = Guid.NewGuid(), Ma = TestDatabase.Code("VT") };
            TB_ChungTu ct = new TB_ChungTu { IDChungTu = Guid.NewGuid(), SoChungTu = TestDatabase.Code("PN"), NgayGhiSo = new DateTime(2094, 5, 2) };
            TB_DinhKhoan dk = new TB_DinhKhoan { IDDinhKhoan = Guid.NewGuid(), TB_ChungTu = ct, DM_TaiKhoan = Account("IsThueVao") };
            TestDatabase.Save(khach, hang, ct, dk);
            Func<TB_ChiTietRow> newRow = () => new TB_ChiTietRow { IDChiTietRow = Guid.NewGuid(), TB_DinhKhoan = dk };
            Func<TB_ChiTietRow, TB_ExtRow> newLine = r => new TB_ExtRow { IDExtRow = Guid.NewGuid(), TB_ChiTietRow = r, Flag = "IsThueVao", NgayGhiSo = ct.NgayGhiSo, NgayHoaDon = ct.NgayGhiSo };
            // These HQL counts check the database directly, so deletions are verified without
            // going through the presenter being tested.
            const string items = "select count(*) from TB_ChiTiet t where t.TB_ChiTietRow.IDChiTietRow = :id";
            const string lines = "select count(*) from TB_ExtRow e where e.TB_ChiTietRow.IDChiTietRow = :id";
            const string rows = "select count(*) from TB_ChiTietRow r where r.IDChiTietRow = :id";

            DetailTaxPresenter p = new DetailTaxPresenter();
            TB_ChiTietRow a = newRow(), b = newRow(), c = newRow();
            // SaveTBChiTietRow and SaveRow both return a list that includes the newly stored row.
            Assert.Contains(p.SaveTBChiTietRow(a), r => r.IDChiTietRow == a.IDChiTietRow);
            Assert.Contains(p.SaveRow(b), r => r.IDChiTietRow == b.IDChiTietRow);
            Assert.Contains(p.SaveRow(c), r => r.IDChiTietRow == c.IDChiTietRow);
            foreach (TB_ChiTietRow r in new[] { a, b, c })
            {
                TB_ChiTiet item = new TB_ChiTiet { IDChiTiet = Guid.NewGuid(), TB_ChiTietRow = r, DM_ChiTiet = khach };
                Assert.Contains(p.SaveTBChiTiet(item), t => t.IDChiTiet == item.IDChiTiet);
                TB_ExtRow line = newLine(r);
                Assert.Contains(p.SaveRow(line), e => e.IDExtRow == line.IDExtRow);
            }
            // isExist returns 0 when the catalogue item is already on the row and 1 when it is
            // not: the customer was just added to a, and the material was not.
            Assert.Equal(0, p.isExist(khach, a));
            Assert.Equal(1, p.isExist(hang, a));

            TB_ExtRow extra = newLine(a);
            p.SaveRow(extra);
            p.DeleteItem(extra);
            // After the extra line is saved and deleted, a is back to its one original tax line.
            Assert.Equal(1, TestDatabase.Count(lines, a.IDChiTietRow));

            // Removing the customer from a also removes a's tax line, but the row itself stays, as
            // the final count on a shows.
            p.DeleteTBChiTiet(a, khach);
            Assert.Equal(1, p.isExist(khach, a));
            Assert.Equal(0, TestDatabase.Count(lines, a.IDChiTietRow));

            // DeleteTBChiTietNotTax clears the row's items but keeps its tax line.
            p.DeleteTBChiTietNotTax(b);
            Assert.Equal(0, TestDatabase.Count(items, b.IDChiTietRow));
            Assert.Equal(1, TestDatabase.Count(lines, b.IDChiTietRow));

            p.DeleteTBChiTietRow(b);
            p.DeleteChiTietRow(c.IDChiTietRow);
            // Deleting a row, whether by object or by ID, leaves no row, tax line or item behind.
            foreach (TB_ChiTietRow r in new[] { b, c })
                Assert.Equal(0, TestDatabase.Count(rows, r.IDChiTietRow) + TestDatabase.Count(lines, r.IDChiTietRow) + TestDatabase.Count(items, r.IDChiTietRow));
            Assert.Equal(1, TestDatabase.Count(rows, a.IDChiTietRow));
        }

        [Fact]
        public void InvoiceSchedulesAreWrittenWithTheirCellsAndTotals()
        {
            DataTable table = new DataTable();
            foreach (string name in new[] { "MA", "KYHIEUHOADON", "SOHOADON", "DONVI", "MASOTHUE", "MATHANG" })
                table.Columns.Add(name, typeof(string));
            table.Columns.Add("NGAYHOADON", typeof(DateTime));
            foreach (string name in new[] { "SOTIENVIETNAM", "THUESUAT", "TIENTHUE" })
                table.Columns.Add(name, typeof(decimal));
            // The values include quotes, an ampersand, a '<' and a tax code padded with spaces, to
            // check that text survives XML writing and that the tax code is trimmed.
            table.Rows.Add("01", "AA/11P", "0000123", "Cong ty \"A & B\"", " 0101 ", "Thep <10mm", new DateTime(Year, 3, 4), 1000m, 10m, 100m);
            table.Rows.Add("03", "BB/11P", "0000456", "C \"Ha Noi\"", "0202", "Xi mang", new DateTime(Year, 3, 9), 2000m, 10m, 200m);
            table.Rows.Add("05", "CC/11P", "0000789", "D", "0303", "Cat", new DateTime(Year, 3, 20), 500m, 10m, 50m);
            DetailTaxPresenter detail = new DetailTaxPresenter();
            ExportHTKKPresenter htkk = new ExportHTKKPresenter();
            // Each entry pairs a writer with its file prefix and the expected totals for the three
            // invoices and for an empty table. The detail and HTKK presenters must agree.
            var writers = new (Action<DataTable, string, int> write, string file, string[] totals, string[] emptyTotals)[]
            {
                (detail.ExportInput, "01_2_GTGT_", new[] { "3500", "350" }, new[] { "0", "0" }),
                (htkk.ExportInput, "01_2_GTGT_", new[] { "3500", "350" }, new[] { "0", "0" }),
                // Sales: sections 1 to 4, their tax, then sections 2 to 4.
                (detail.ExportOutPut, "01_1_GTGT_", new[] { "3000", "300", "2000" }, new[] { "0", "0", "0" }),
                (htkk.ExportOutPut, "01_1_GTGT_", new[] { "3000", "300", "2000" }, new[] { "0", "0", "0" })
            };
            foreach (var w in writers)
            {
                string folder = Folder();
                // The last argument is the month, which only names the file: the 3 here gives the
                // "03" in the name loaded below.
                w.write(table, folder, 3);
                XElement root = XDocument.Load(Path.Combine(folder, w.file + Month(3) + ".xml")).Root;
                List<XElement> sections = root.Elements("Section").ToList();
                // There are five invoice sections followed by one totals section. Row "01" goes to
                // the first section, "03" to the third and "05" to the fifth.
                Assert.Equal(6, sections.Count);
                List<string> first = sections[0].Descendants("Cell").Select(c => (string)c.Attribute("Value")).ToList();
                // Cells follow the column order except MA: the date is written as dd/MM/yyyy and a
                // trailing empty cell ends the list.
                Assert.Equal(new[] { "AA/11P", "0000123", "04/03/" + Year, "Cong ty \"A & B\"", "0101", "Thep <10mm", "1000", "10", "100", "" }, first);
                Assert.Contains(sections[2].Descendants("Cell"), c => (string)c.Attribute("Value") == "0000456");
                Assert.Contains(sections[2].Descendants("Cell"), c => (string)c.Attribute("Value") == "C \"Ha Noi\"");
                Assert.Contains(sections[4].Descendants("Cell"), c => (string)c.Attribute("Value") == "0000789");
                // Input totals cover all three invoices: 1000 + 2000 + 500 = 3500, with tax 350.
                // For sales, the fifth section is left out: 1000 + 2000 = 3000, tax 300, and the
                // second to fourth sections alone give 2000.
                Assert.Equal(w.totals, sections[5].Descendants("Cell").Select(c => (string)c.Attribute("Value")));

                // With no rows, every invoice section still gets a single Cells element, and all
                // totals are "0".
                w.write(table.Clone(), folder, 11);
                root = XDocument.Load(Path.Combine(folder, w.file + Month(11) + ".xml")).Root;
                Assert.All(root.Elements("Section").Take(5), s => Assert.Single(s.Elements("Cells")));
                Assert.Equal(w.emptyTotals, root.Elements("Section").Last().Descendants("Cell").Select(c => (string)c.Attribute("Value")));
            }
        }

        [Fact]
        public void VatReturnIsComputedWrittenSavedAndCarriedForward()
        {
            Clean(1, 2);
            ToKhaiThuePresenter toKhai = new ToKhaiThuePresenter();
            // The [43] of 50 saved for January is the amount carried into [22] of February.
            TB_TKThue saved = new TB_TKThue { ID = Guid.NewGuid(), Thang = 1, Nam = Year, Ma = "[43]", GiaTri = 50 };
            Assert.Contains(toKhai.SaveRow(saved), t => t.ID == saved.ID);
            Assert.Equal(saved.ID, Assert.Single(toKhai.ListToKhai(1, Year)).ID);
            Tax("IsThueVao", 10, 1000, 100, new DateTime(Year, 2, 3));
            Tax("IsThueRa", 10, 3000, 300, new DateTime(Year, 2, 10));

            DateTime start = new DateTime(Year, 2, 1), end = new DateTime(Year, 2, 28);
            DataTable table = toKhai.Export(start, end);
            Assert.Equal(typeof(decimal), table.Columns["GiaTri"].DataType);
            Dictionary<string, decimal> f = Figures(table);
            // Traced from the two lines: input 1000 at tax 100 gives [23] and [24], and [25] is
            // also 100. Sales of 3000 at 10% fill [32]/[33], [27]/[28] and [34]/[35]. Then [36] =
            // 300 − 100 = 200, and [40a] = 200 − 50 carried forward = 150.
            var expected = new Dictionary<string, decimal>
            {
                ["[22]"] = 50, ["[23]"] = 1000, ["[24]"] = 100, ["[25]"] = 100, ["[26]"] = 0, ["[27]"] = 3000, ["[28]"] = 300,
                ["[29]"] = 0, ["[30]"] = 0, ["[31]"] = 0, ["[32]"] = 3000, ["[33]"] = 300, ["[34]"] = 3000, ["[35]"] = 300,
                ["[36]"] = 200, ["[37]"] = 0, ["[38]"] = 0, ["[39]"] = 0, ["[40a]"] = 150, ["[40b]"] = 0, ["[40]"] = 150,
                ["[41]"] = 0, ["[42]"] = 0, ["[43]"] = 0
            };
            Assert.Equal(expected.OrderBy(e => e.Key), f.OrderBy(e => e.Key));
            // The HTKK presenter must compute the same figures as ToKhaiThuePresenter for the same
            // period.
            Assert.Equal(expected.OrderBy(e => e.Key), Figures(new ExportHTKKPresenter().Export(start, end)).OrderBy(e => e.Key));
            // Each return is written to a workbook of its own, so two computed at once do not collide.
            Assert.NotEqual(new Daldadex.Reporting.ReportFunction().ToKhai_Thue(start, end), new Daldadex.Reporting.ReportFunction().ToKhai_Thue(start, end));

            string one = Folder(), two = Folder();
            toKhai.ExportToKhaiThue(one, 2, start, end);
            new ExportHTKKPresenter().ExportToKhaiThue(two, 2, start, end);
            foreach (string folder in new[] { one, two })
            {
                // Cell IDs are the return codes without brackets and prefixed with V_.
                // ToDictionary would throw if a CellID repeated, so each cell appears once.
                Dictionary<string, string> cells = XDocument.Load(Path.Combine(folder, "01_GTGT_" + Month(2) + ".xml")).Descendants("Cell")
                    .ToDictionary(c => (string)c.Attribute("CellID"), c => (string)c.Attribute("Value"));
                Assert.Equal("50", cells["V_22"]);
                Assert.Equal("150", cells["V_40a"]);
                Assert.Equal("150", cells["V_40"]);
                Assert.Equal("0", cells["V_43"]);
                Assert.Equal(37, cells.Count);
            }
        }

        [Fact]
        public void SidesAndRatesAreCountedApartWithinThePeriod()
        {
            // Cleaning May to July also removes the two boundary lines from earlier runs, which
            // would otherwise add to the sums.
            Clean(5, 7);
            Tax("IsThueVao", 5, 200, 10, new DateTime(Year, 6, 1));
            Tax("IsThueVao", 10, 1000, 100, new DateTime(Year, 6, 15));
            Tax("IsThueRa", 0, 700, 0, new DateTime(Year, 6, 2));
            Tax("IsThueRa", 5, 2000, 100, new DateTime(Year, 6, 16));
            Tax("IsThueRa", 10, 3000, 300, new DateTime(Year, 6, 30));
            // Outside the period: the last day before and the first day after.
            Tax("IsThueRa", 10, 9000, 900, new DateTime(Year, 5, 31));
            Tax("IsThueVao", 10, 9000, 900, new DateTime(Year, 7, 1));

            Dictionary<string, decimal> f = Return(6);
            // Input: 200 + 1000 = 1200 with tax 10 + 100 = 110. Sales are split by rate: 0% gives
            // 700, 5% gives 2000 with tax 100, and 10% gives 3000 with tax 300. That makes [27] =
            // 5700, [28] = 400 and [36] = 400 − 110 = 290; the 9000 lines on 31 May and 1 July add
            // nothing.
            Assert.Equal(new decimal[] { 1200, 110, 700, 2000, 100, 3000, 300, 5700, 400, 5700, 400, 290 },
                new[] { "[23]", "[24]", "[29]", "[30]", "[31]", "[32]", "[33]", "[27]", "[28]", "[34]", "[35]", "[36]" }.Select(c => f[c]));
        }

        [Fact]
        public void ANegativeBalanceGoesTo41And43InsteadOf40()
        {
            // September is cleaned too, so no stored [43] is carried into October's [22].
            Clean(9, 10);
            Tax("IsThueVao", 10, 5000, 500, new DateTime(Year, 10, 8));
            Tax("IsThueRa", 10, 3000, 300, new DateTime(Year, 10, 9));

            Dictionary<string, decimal> f = Return(10);
            // Tax paid on purchases, 500, exceeds tax on sales, 300, so [36] is 300 − 500 = −200.
            // That amount moves to [41] and on to [43], and [40a] and [40] stay at 0.
            Assert.Equal(-200, f["[36]"]);
            Assert.Equal(0, f["[40a]"]);
            Assert.Equal(0, f["[40]"]);
            Assert.Equal(200, f["[41]"]);
            Assert.Equal(200, f["[43]"]);
        }
    }
}
