/*
 * Computes a VAT return for a date range and writes it to a new workbook in a temporary file. A
 * session is opened only long enough to read two things: the tax lines of the range and the
 * previous month's saved [43]. Every figure after that is worked out in memory from those lines.
 * The rows then go cell by cell onto the workbook's first sheet through SpreadsheetGear, and the
 * file's path goes back to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;
using NHibernate;
using NHibernate.Linq;
using SpreadsheetGear;

namespace Daldadex.Reporting
{
    /// <summary>
    /// Builds the report workbooks.
    /// </summary>
    public class ReportFunction
    {
        /// <summary>
        /// Computes the VAT return (form 01/GTGT) of the period from the tax lines whose NgayGhiSo
        /// falls in it, and writes it to the "DuLieu" sheet of a workbook whose path it returns.
        /// Columns 8 and 9 hold a line's value code and value, 10 and 12 its tax code and tax.
        /// </summary>
        public string ToKhai_Thue(DateTime startDate, DateTime endDate)
        {
            List<TB_ExtRow> lines;
            decimal v22;
            using (ISession session = SupportMethod.OpenISession())
            {
                // The upper bound is the day after endDate and is exclusive, so lines booked at
                // any time on the last day still count. The time of day of startDate is dropped as
                // well.
                DateTime from = startDate.Date, to = endDate.Date.AddDays(1);
                lines = session.Query<TB_ExtRow>().Where(e => e.NgayGhiSo >= from && e.NgayGhiSo < to).ToList();
                // [22] carries [43] of the previous month's saved return.
                DateTime previous = from.AddMonths(-1);
                // The previous month comes from the start date, so a range spanning several months
                // carries the month before its first. With no saved return, or no [43] row in it,
                // [22] is 0.
                TB_TKThue last = new TB_TKThueDao(session).ListToKhaiThue(previous.Month, previous.Year).FirstOrDefault(t => t.Ma == "[43]");
                v22 = last == null ? 0 : last.GiaTri;
            }
            // A null rate matches every rate, so the purchase sums ignore ThueSuat. A sales line
            // whose rate is not exactly 0, 5 or 10 counts in none of [29] to [33].
            Func<string, decimal?, Func<TB_ExtRow, decimal>, decimal> sum = (flag, rate, amount) =>
                lines.Where(e => e.Flag == flag && (rate == null || e.ThueSuat == rate)).Sum(amount);
            decimal v23 = sum("IsThueVao", null, e => e.SoTienVND), v24 = sum("IsThueVao", null, e => e.TienThue);
            decimal v29 = sum("IsThueRa", 0, e => e.SoTienVND);
            decimal v30 = sum("IsThueRa", 5, e => e.SoTienVND), v31 = sum("IsThueRa", 5, e => e.TienThue);
            decimal v32 = sum("IsThueRa", 10, e => e.SoTienVND), v33 = sum("IsThueRa", 10, e => e.TienThue);
            // These lines are not computed from the data: [25] simply repeats [24], and [26], [37]
            // to [39], [40b] and [42] stay 0.
            decimal v25 = v24, v26 = 0, v37 = 0, v38 = 0, v39 = 0, v40b = 0, v42 = 0;
            decimal v27 = v29 + v30 + v32, v28 = v31 + v33, v34 = v26 + v27, v35 = v28, v36 = v35 - v25;
            // x is the tax left to pay after the carried credit. Example: sales tax [35] of 100
            // and purchase tax [25] of 30 give [36] 70. With [22] at 80, x is -10, so [40a] and
            // [40] are 0 and [41] and [43] are 10.
            decimal x = v36 - v22 + v37 - v38 - v39;
            decimal v40a = x > 0 ? x : 0, v40 = v40a - v40b, v41 = x < 0 ? -x : 0, v43 = v41 - v42;

            // Line number, text, value code, value, tax code, tax.
            object[][] rows =
            {
                new object[] { "B", "Thuế GTGT còn được khấu trừ kỳ trước chuyển sang", "", null, "[22]", v22 },
                new object[] { "1", "Hàng hoá, dịch vụ mua vào trong kỳ", "[23]", v23, "[24]", v24 },
                new object[] { "2", "Tổng số thuế GTGT được khấu trừ kỳ này", "", null, "[25]", v25 },
                new object[] { "1", "Hàng hoá, dịch vụ bán ra không chịu thuế GTGT", "[26]", v26, "", null },
                new object[] { "2", "Hàng hoá, dịch vụ bán ra chịu thuế GTGT", "[27]", v27, "[28]", v28 },
                new object[] { "a", "Thuế suất 0%", "[29]", v29, "", null },
                new object[] { "b", "Thuế suất 5%", "[30]", v30, "[31]", v31 },
                new object[] { "c", "Thuế suất 10%", "[32]", v32, "[33]", v33 },
                new object[] { "3", "Tổng doanh thu và thuế GTGT của hàng hoá, dịch vụ bán ra", "[34]", v34, "[35]", v35 },
                new object[] { "III", "Thuế GTGT phát sinh trong kỳ", "", null, "[36]", v36 },
                new object[] { "1", "Điều chỉnh tăng thuế GTGT của các kỳ trước", "", null, "[37]", v37 },
                new object[] { "2", "Điều chỉnh giảm thuế GTGT của các kỳ trước", "", null, "[38]", v38 },
                new object[] { "V", "Thuế GTGT đã nộp của doanh thu vãng lai ngoại tỉnh", "", null, "[39]", v39 },
                new object[] { "1", "Thuế GTGT phải nộp của hoạt động sản xuất kinh doanh trong kỳ", "", null, "[40a]", v40a },
                new object[] { "2", "Thuế GTGT mua vào của dự án đầu tư được bù trừ", "", null, "[40b]", v40b },
                new object[] { "3", "Thuế GTGT còn phải nộp trong kỳ", "", null, "[40]", v40 },
                new object[] { "4", "Thuế GTGT chưa khấu trừ hết kỳ này", "", null, "[41]", v41 },
                new object[] { "4.1", "Thuế GTGT đề nghị hoàn", "", null, "[42]", v42 },
                new object[] { "4.2", "Thuế GTGT còn được khấu trừ chuyển kỳ sau", "", null, "[43]", v43 }
            };
            // There are thirteen headers, for columns 0 to 12. Columns 2 to 7 and 11 stay empty
            // below the header row.
            string[] header = { "STT", "ChiTieu", "Cot2", "Cot3", "Cot4", "Cot5", "Cot6", "Cot7", "MaGiaTri", "_GiaTri", "MaThue", "Cot11", "_Thue" };
            // Maps the six entries of each row array, in order, to the sheet columns for line
            // number, text, value code, value, tax code and tax.
            int[] columns = { 0, 1, 8, 9, 10, 12 };

            IWorkbook workbook = Factory.GetWorkbook();
            IWorksheet sheet = workbook.Worksheets[0];
            sheet.Name = "DuLieu";
            for (int c = 0; c < header.Length; c++)
                sheet.Cells[0, c].Value = header[c];
            for (int r = 0; r < rows.Length; r++)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    // The row is r + 1 because row 0 holds the header. The nulls of lines without
                    // a value or a tax are written as they are.
                    sheet.Cells[r + 1, columns[i]].Value = rows[r][i];
                    // Only decimals get this format, which shows them as whole numbers with
                    // thousand separators. Codes and texts keep the cell's default format.
                    if (rows[r][i] is decimal)
                        sheet.Cells[r + 1, columns[i]].NumberFormat = "#,##0";
                }
            }
            // A name of its own per call, so two returns computed at once do not write one file.
            string path = Path.Combine(Path.GetTempPath(), "ToKhai_Thue_" + Guid.NewGuid().ToString("N") + ".xlsx");
            // Nothing here deletes the file; it is left to the caller that receives the path.
            workbook.SaveAs(path, FileFormat.OpenXMLWorkbook);
            return path;
        }
    }
}
