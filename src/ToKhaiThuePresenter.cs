/*
 * Builds a VAT declaration. Export asks ReportFunction for a workbook covering the date range,
 * reads its "DuLieu" named range as formatted text, and turns marked columns into decimals.
 * ExportToKhaiThue then maps row labels to values from that table. It fills placeholders in an XML
 * layout template read from the "Layout" folder beside the assembly and writes the result to the
 * target folder. The culture, number style and listNumber fields are shared state that Export
 * resets on each call before the column loop uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daldadex.Common.Interface;
using Daldadex.Common.Entity;
using Daldadex.DAL;
using NHibernate;
using Daldadex.Common.Utils;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Globalization;
using Daldadex.Reporting;
using SpreadsheetGear;
using SpreadsheetGear.Data;

namespace Daldadex.MVP
{
    public class ToKhaiThuePresenter
    {
        private ISession normalSession;
        private IStatelessSession statelessSession;

        /// <summary>
        /// Both are assigned in Export before any parsing, so their defaults are never used.
        /// </summary>
        private CultureInfo culture;
        private NumberStyles style;
        ReportFunction reportFunction = new ReportFunction();
        /// <summary>
        /// Holds the dtTongHop column indexes to parse as decimals, filled by Export's column loop.
        /// </summary>
        ArrayList listNumber = new ArrayList();

        public ToKhaiThuePresenter()
        {
            normalSession = SupportMethod.OpenISession();
            statelessSession = SupportMethod.OpenSSession();
        }

        public DataTable Export(DateTime startDate, DateTime endDate)
        {
            DataTable dtResult = new DataTable();
            DataTable dtTongHop = new DataTable();
            // ToKhai_Thue returns the path of the workbook produced for startDate to endDate.
            string workbookPath = reportFunction.ToKhai_Thue(startDate, endDate);
            if (workbookPath.GetType() == typeof(string))
            {
                IWorkbook workbook = Factory.GetWorkbook(workbookPath);
                // FormattedText makes every cell arrive as its displayed string, which is why the
                // numeric columns are parsed back below.
                DataSet ds = workbook.GetDataSet("DuLieu", GetDataFlags.FormattedText);
                // en-GB reads a comma as the thousands separator and a dot as the decimal point,
                // so "1,234.50" parses to 1234.50.
                culture = CultureInfo.CreateSpecificCulture("en-GB");
                // Signs are allowed at either end, so "500-" parses to -500. Parentheses are not
                // allowed, so "(500)" fails and becomes 0.
                style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol;
                dtTongHop = ds.Tables[0];
                // Cleared before the column scan so indexes from an earlier Export call do not
                // carry over.
                listNumber.Clear();
            }

            #region Xử lý dữ liệu ko phai bam cong thuc
            // dtResult gets exactly one column per source column, in the same order, so an index
            // stored in listNumber addresses the same column in both tables.
            for (int i = 0; i < dtTongHop.Columns.Count; i++)
            {
                if (dtTongHop.Columns[i].ColumnName.StartsWith("_"))
                {
                    listNumber.Add(i);
                    // The leading underscore is stripped, so a source column "_A" becomes decimal
                    // column "A" in the result.
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName.Remove(0, 1), typeof(decimal));
                }
                else if (dtTongHop.Columns[i].ColumnName.ToUpper().StartsWith("DINHDANG"))
                {
                    listNumber.Add(i);
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName, typeof(decimal));
                }
                else
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName, dtTongHop.Columns[i].DataType);
            }
            foreach (DataRow dataRow in dtTongHop.Rows)
            {
                foreach (int index in listNumber)
                {
                    decimal value = 0;
                    // Spaces are removed before parsing, so "1 234" is read as 1234.
                    string cellText = dataRow[index].ToString().Replace(" ", "");
                    // A failed parse leaves value at 0, so blank or text cells become 0 rather
                    // than raising.
                    decimal.TryParse(cellText, style, culture, out value);
                    // The parsed number is written back into the source row so that the ItemArray
                    // copied next carries it into the decimal column.
                    dataRow[index] = value;
                }
                DataRow row = dtResult.NewRow();
                // Values are copied by position, which relies on the matching column order built
                // above.
                row.ItemArray = dataRow.ItemArray;
                dtResult.Rows.Add(row);
            }
            #endregion
            return dtResult;
        }

        public IList<TB_TKThue> SaveRow(TB_TKThue item)
        {
            TB_TKThueDao _Dao = new TB_TKThueDao(normalSession, null);
            return _Dao.SaveRow(item);
        }

        public List<TB_TKThue> ListToKhai(int thang, int nam)
        {
            TB_TKThueDao _Dao = new TB_TKThueDao(normalSession, null);
            return _Dao.ListToKhaiThue(thang, nam);
        }

        public void ExportToKhaiThue(string path, int thang, DateTime startDate, DateTime endDate)
        {
            StringBuilder layOutString = new StringBuilder();

            // The template lives in a "Layout" folder next to the executing assembly.
            string layoutPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/Layout";
            string[] allLines = File.ReadAllLines(layoutPath + "/01_GTGT_032011.xml");
            Hashtable hashTable = new Hashtable();
            // The declaration is filled from the same data Export returns for this date range, and
            // thang is used only for the file name.
            DataTable dt = Export(startDate, endDate);

            // Two label-to-value pairs come from each row: column 8 keyed to column 9, and column
            // 10 keyed to column 12, with labels trimmed. The first occurrence of a label wins,
            // and later duplicates are skipped.
            foreach (DataRow dr in dt.Rows)
            {
                if (!hashTable.ContainsKey(dr[8].ToString().Trim()))
                    hashTable.Add(dr[8].ToString().Trim(), dr[9]);
                if (!hashTable.ContainsKey(dr[10].ToString().Trim()))
                    hashTable.Add(dr[10].ToString().Trim(), dr[12]);
            }
            // Lines without "Value" are copied unchanged. A line with "Value" is kept only if it
            // carries one of the listed CellIDs or numbered placeholders, and every other such
            // line is dropped from the output.
            foreach (string line in allLines)
            {
                if (line.Contains("Value"))
                {
                    if (line.Contains("CellID=\"I_23\""))
                        layOutString.Append(line + "\r\n");
                    // A placeholder such as Value="22" is replaced with the entry stored under
                    // "[22]". A label missing from the table concatenates as an empty string,
                    // giving Value="".
                    if (line.Contains("Value=\"22\""))
                        layOutString.Append(line.Replace("Value=\"22\"", "Value=\"" + hashTable["[22]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"23\""))
                        layOutString.Append(line.Replace("Value=\"23\"", "Value=\"" + hashTable["[23]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"24\""))
                        layOutString.Append(line.Replace("Value=\"24\"", "Value=\"" + hashTable["[24]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"25\""))
                        layOutString.Append(line.Replace("Value=\"25\"", "Value=\"" + hashTable["[25]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"26\""))
                        layOutString.Append(line.Replace("Value=\"26\"", "Value=\"" + hashTable["[26]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"27\""))
                        layOutString.Append(line.Replace("Value=\"27\"", "Value=\"" + hashTable["[27]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"28\""))
                        layOutString.Append(line.Replace("Value=\"28\"", "Value=\"" + hashTable["[28]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"29\""))
                        layOutString.Append(line.Replace("Value=\"29\"", "Value=\"" + hashTable["[29]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"30\""))
                        layOutString.Append(line.Replace("Value=\"30\"", "Value=\"" + hashTable["[30]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"31\""))
                        layOutString.Append(line.Replace("Value=\"31\"", "Value=\"" + hashTable["[31]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"32\""))
                        layOutString.Append(line.Replace("Value=\"32\"", "Value=\"" + hashTable["[32]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"33\""))
                        layOutString.Append(line.Replace("Value=\"33\"", "Value=\"" + hashTable["[33]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"34\""))
                        layOutString.Append(line.Replace("Value=\"34\"", "Value=\"" + hashTable["[34]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"35\""))
                        layOutString.Append(line.Replace("Value=\"35\"", "Value=\"" + hashTable["[35]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"36\""))
                        layOutString.Append(line.Replace("Value=\"36\"", "Value=\"" + hashTable["[36]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"37\""))
                        layOutString.Append(line.Replace("Value=\"37\"", "Value=\"" + hashTable["[37]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"38\""))
                        layOutString.Append(line.Replace("Value=\"38\"", "Value=\"" + hashTable["[38]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"39\""))
                        layOutString.Append(line.Replace("Value=\"39\"", "Value=\"" + hashTable["[39]"] + "\"") + "\r\n");
                    // The closing quote in each pattern keeps Value="40" from matching Value="40a"
                    // or Value="40b", so each of these lines is rewritten once.
                    if (line.Contains("Value=\"40a\""))
                        layOutString.Append(line.Replace("Value=\"40a\"", "Value=\"" + hashTable["[40a]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"40b\""))
                        layOutString.Append(line.Replace("Value=\"40b\"", "Value=\"" + hashTable["[40b]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"40\""))
                        layOutString.Append(line.Replace("Value=\"40\"", "Value=\"" + hashTable["[40]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"41\""))
                        layOutString.Append(line.Replace("Value=\"41\"", "Value=\"" + hashTable["[41]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"42\""))
                        layOutString.Append(line.Replace("Value=\"42\"", "Value=\"" + hashTable["[42]"] + "\"") + "\r\n");
                    if (line.Contains("Value=\"43\""))
                        layOutString.Append(line.Replace("Value=\"43\"", "Value=\"" + hashTable["[43]"] + "\"") + "\r\n");
                    // These cells are kept verbatim from the template, with their template values.
                    if (line.Contains("CellID=\"D_7\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"D_49\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"D_50\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"K_49\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"K_50\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"K_52\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"L_52\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"O_52\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"L_14\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"B_18\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"D_20\""))
                        layOutString.Append(line + "\r\n");
                    if (line.Contains("CellID=\"P_20\""))
                        layOutString.Append(line + "\r\n");
                }
                else
                    layOutString.Append(line + "\r\n");
            }

            // The month is zero-padded to two digits and followed by DaldadexStatic.NamLamViec.
            // Month 3 gives "03" plus the year, and month 11 gives "11" plus the year.
            string s = null;
            if (thang < 10)
                s = "0" + thang + DaldadexStatic.NamLamViec.ToString();
            else
                s = thang + DaldadexStatic.NamLamViec.ToString();

            // WriteAllText replaces any existing file of the same name in the target folder.
            File.WriteAllText(path + "/01_GTGT_" + s + ".xml", layOutString.ToString());
        }
    }
}
