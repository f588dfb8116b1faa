/*
 * Produces three XML files by filling layout templates kept in a Layout folder next to the running
 * assembly, each saved in a caller-given folder under a name built from the month and
 * DaldadexStatic.NamLamViec. Export opens the workbook whose path ReportFunction.ToKhai_Thue
 * returns, reads its DuLieu data through SpreadsheetGear and turns marked columns into decimals.
 * ExportToKhaiThue uses that table to map key cells to values and substitutes them into the
 * 01_GTGT template. ExportInput and ExportOutPut stream their own template and replace the body of
 * its first five sections with Cells built from a caller's table, grouped by MA code, then append
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Daldadex.Common.Utils;
using System.Globalization;
using Daldadex.Reporting;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security;

namespace Daldadex.MVP
{
    /// <summary>
    /// Keeps the state Export needs across its steps: the parsing culture and number style it sets,
    /// the column positions it collects in listNumber, and the ReportFunction that supplies the
    /// workbook path. ExportInput and ExportOutPut keep all their counters, flags and totals in
    /// locals, so one instance can run them any number of times without carry-over.
    /// ExportToKhaiThue calls Export, so it rewrites the shared Export state on every call.
    /// </summary>
    public class ExportHTKKPresenter
    {
        /// <summary>
        /// Export sets this to en-GB on every call, so '.' is the decimal separator and ',' the
        /// group separator when cell text is parsed, whatever the regional settings of the machine
        /// are.
        /// </summary>
        CultureInfo culture;
        /// <summary>
        /// Number rules used together with culture in Export. Leading and trailing white space, a
        /// leading or trailing sign, a decimal point, group separators and the culture's currency
        /// symbol are accepted; exponents are not, because AllowExponent is not among the flags.
        /// </summary>
        NumberStyles style;
        private NHibernate.ISession normalSession = null;

        public ExportHTKKPresenter()
        {
            normalSession = SupportMethod.OpenISession();
        }

        /// <summary>
        /// Export asks it for the workbook path through ToKhai_Thue, passing the caller's date
        /// range. One instance is created per presenter and reused by every Export call, including
        /// the ones made from ExportToKhaiThue.
        /// </summary>
        ReportFunction reportFunction = new ReportFunction();
        /// <summary>
        /// Zero-based column positions, stored boxed in an ArrayList and read back as int in the
        /// row loop of Export. Only Export fills and reads it, but because it lives on the instance
        /// its content survives between calls.
        /// </summary>
        ArrayList listNumber = new ArrayList();

        /// <summary>
        /// Builds a copy of the first table of the workbook's DuLieu data in which the marked
        /// columns hold decimals, with one result row per source row in the same order. Column
        /// names starting with an underscore lose it, names starting with DINHDANG keep their name,
        /// and both become decimal columns; every other column keeps its name and data type.
        /// ExportToKhaiThue reads the result by column position, so the column order of the DuLieu
        /// data is part of the contract.
        /// </summary>
        public DataTable Export(DateTime startDate, DateTime endDate)
        {
            DataTable dtResult = new DataTable();
            // Starts empty so that, if the workbook branch is not taken, both loops below run zero
            // times and the method returns a table with no columns and no rows.
            DataTable dtTongHop = new DataTable();
            // ToKhai_Thue receives exactly the date range the caller passed; whatever path it
            // returns is opened as a workbook in the branch below.
            string workbookPath = reportFunction.ToKhai_Thue(startDate, endDate);
            if (workbookPath.GetType() == typeof(string))
            {
                SpreadsheetGear.IWorkbook workbook;
                // Opens the workbook file at that path. Nothing in Export catches a failure here,
                // so any exception from GetWorkbook reaches the caller before a result table is
                // built.
                workbook = SpreadsheetGear.Factory.GetWorkbook(workbookPath);
                DataSet mydataset;
                // FormattedText asks for each cell's text as it is displayed rather than its raw
                // value, so numbers arrive as strings such as "1,234.50" and have to be parsed
                // back into decimals in the row loop below.
                mydataset = workbook.GetDataSet("DuLieu", SpreadsheetGear.Data.GetDataFlags.FormattedText);
                // A fixed culture makes parsing independent of the user's settings: "1,234.50"
                // reads as 1234.50 here, whereas under a culture that uses ',' as its decimal
                // separator the same text would be read differently.
                culture = CultureInfo.CreateSpecificCulture("en-GB");
                // With these flags and en-GB, "-1,234.5" gives -1234.5, "1,234-" gives -1234
                // through the trailing sign, and "£12" gives 12 through the currency symbol;
                // "1.2E3" is rejected because exponents are not allowed.
                style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol;
                // Only the first table of the DataSet is used; any further tables it holds are
                // ignored.
                dtTongHop = mydataset.Tables[0];
                // Cleared here because listNumber is an instance field and Export may run more
                // than once on the same presenter, for example through ExportToKhaiThue; without
                // this, positions from an earlier workbook would be parsed again in the new one.
                listNumber.Clear();
            }
            // Builds the result schema with one column per source column, in the same order. The
            // ItemArray copy further down matches values to columns purely by position, so adding,
            // skipping or reordering a column here would shift every value after it.
            for(int i = 0; i < dtTongHop.Columns.Count; i++)
            {
                // An underscore as the first character marks a column for numeric conversion; the
                // test is case-sensitive and looks at the first character only.
                if (dtTongHop.Columns[i].ColumnName.StartsWith("_"))
                {
                    listNumber.Add(i);
                    // The stored name drops the leading underscore, so "_22" becomes "22". If the
                    // source also had a column literally named "22", this Add would meet a
                    // duplicate name and DataTable would throw DuplicateNameException.
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName.Remove(0, 1), typeof(decimal));
                }
                else if (dtTongHop.Columns[i].ColumnName.ToUpper().StartsWith("DINHDANG"))
                {
                    // DINHDANG columns are converted as well, but they keep their full name. The
                    // prefix test runs on the name upper-cased with the current culture.
                    listNumber.Add(i);
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName, typeof(decimal));
                }
                else
                {
                    // Every other column keeps its own data type, so its values pass through the
                    // ItemArray copy as they are.
                    dtResult.Columns.Add(dtTongHop.Columns[i].ColumnName, dtTongHop.Columns[i].DataType);
                }
            }
            // Each source row is converted in place and then copied into the result. No row is
            // skipped, even one whose numeric cells are all empty, and dtTongHop is left holding
            // the converted values as a side effect.
            foreach (DataRow item in dtTongHop.Rows)
            {
                // Only the positions collected above are touched; every parse starts from value 0.
                foreach (int i in listNumber)
                {
                    decimal value = 0;                    
                    // Removing ordinary spaces lets text such as "1 234 567" parse as 1234567;
                    // other white-space characters inside the number are not removed here.
                    string cellText = item[i].ToString().Replace(" ", "");
                    // On failure TryParse sets value to 0, so empty cells, text or forms the style
                    // does not accept become 0. "(1,234)" is one such form, because parentheses
                    // are not allowed.
                    decimal.TryParse(cellText, style, culture, out value);                    
                    // The parsed decimal is written back into the source row rather than straight
                    // into the result, so it reaches dtResult only through the ItemArray copy
                    // below.
                    item[i] = value;
                }
                DataRow newDataRow = dtResult.NewRow();
                // ItemArray hands over the values by position, and the decimal columns of the
                // result receive the converted numbers; this is why the result schema has to
                // mirror the source column order exactly.
                newDataRow.ItemArray = item.ItemArray;
                dtResult.Rows.Add(newDataRow);
            }
            // Rows come back in workbook order; dtResult has no primary key, so duplicate rows are
            // all kept.
            return dtResult;
        }        

        /// <summary>
        /// Writes the 01_2_GTGT file for month thang from _dtable, which needs the columns MA,
        /// THUESUAT, TIENTHUE, KYHIEUHOADON, SOHOADON, NGAYHOADON, DONVI, MASOTHUE, MATHANG and
        /// SOTIENVIETNAM; a missing column makes the DataRow indexer throw once rows are written.
        /// Sections 1 to 5 list the rows whose MA is "01" to "05", in table order, and the sixth
        /// section receives the rounded sums of SOTIENVIETNAM and TIENTHUE across all five.
        /// </summary>
        public void ExportInput(DataTable _dtable, string path, int thang)
        {
            // row feeds CellID and cellId2 feeds CellID2. Both go up by one per generated Cells
            // row and jump at each section close. With two rows in section 1 the IDs are C_8/C_18
            // and C_9/C_19, the counters end at 10 and 20, and the jump after section 1 makes
            // section 2 start at C_14/C_24.
            int row = 8;
            int cellId2 = 18;
            // Counts the section opening tags seen so far: 0 before the first, 1 to 5 inside the
            // data sections, 6 once the totals section opens. Every generating branch below is
            // chosen by this value.
            int CurrentIndex = 0;
            // 0 until a row has been written in the current section, then 1. It feeds the
            // FirstCell attribute and tells whether the section still needs its placeholder row.
            int IsHoaDon = 0;
            // Running sums of amounts rounded to whole numbers, one row at a time, across sections
            // 1 to 5. They are written only in the sixth section.
            decimal TongTienVietNam22 = 0;
            decimal TongTienThue22 = 0;
            #region bool
            // One flag per generated block. A section's index stays the same for all of its
            // template lines, so without these flags its Cells would be emitted again for every
            // line inside it.
            bool section1Written = false;
            bool section2Written = false;
            bool section3Written = false;
            bool section4Written = false;
            bool section5Written = false;
            bool totalsWritten = false;

            #endregion
            StringBuilder sb = new StringBuilder();
            // The template is looked up next to the assembly file, not in the working directory,
            // so the Layout folder has to sit beside the binary.
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);//kiem tra thu muc bin
            string layoutPath = exePath + "/Layout";
            // ReadAllLines drops the line endings. Every kept line is re-appended with "\r\n", so
            // the output always uses CRLF and ends with a line break.
            string[] lines = File.ReadAllLines(layoutPath + "/01_2_GTGT_032011.xml");
            // Single pass over the template. The order of the checks inside decides what is
            // written for a line: first the copy of pre-section lines, then the section tags, then
            // generated Cells, then closing tags.
            foreach (string s in lines)
            {
                // && binds tighter than ||, so this reads as index 0, or index 6 with the totals
                // not yet written. Until the first section tag every template line is copied.
                // Inside the sections, the template's own lines are dropped except for the tags
                // handled below, so any static cells there are replaced by generated ones.
                if (CurrentIndex == 0 || CurrentIndex == 6 && !totalsWritten)
                {
                    // The Dynamic="1" opening tag is left to the next check, which appends it
                    // after raising the index; copying it here as well would write it twice.
                    if (!s.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                    {
                        sb.Append(s + "\r\n");
                    }
                }
                // Each dynamic section tag moves the index on and is echoed before its Cells,
                // which are generated later in the same pass.
                if (s.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                {
                    CurrentIndex++;
                    sb.Append(s + "\r\n");
                }
                // Static sections count toward the index in the same way, so the numbering 1 to 6
                // follows the order of the tags in the template, whichever kind they are. If the
                // template has fewer than six section tags, the totals are never written.
                if (s.Contains("<Section Dynamic=\"0\" MaxRows=\"0\">"))
                {
                    CurrentIndex++;
                    sb.Append(s + "\r\n");
                }
                #region Xuat du lieu
                // Runs in the same loop pass that appended the section opening tag, so the
                // generated cells follow that tag directly. Moving this block above the tag checks
                // would put them before it. section1Written stops it from running again for the
                // section's remaining lines.
                if (CurrentIndex == 1 && !section1Written)
                {
                    section1Written = true;
                    // An empty table still gets one placeholder row, so a section never ends up
                    // without a Cells element; the counters advance just as they would for a real
                    // row.
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                    "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                    "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                    "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                    "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                    "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                    "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                    "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        // Advancing both counters shifts the IDs of the next section by this
                        // placeholder, exactly as a real row would.
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        // Reset for each section, so the first matching row of every section gets
                        // FirstCell 0 and the placeholder check below sees only this section's
                        // matches.
                        IsHoaDon = 0;
                        // The whole table is scanned once per section, five scans in all. Rows
                        // whose MA is outside "01" to "05" are written nowhere and add nothing to
                        // the totals.
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // The comparison is exact and ordinal on the text
                            // SupportMethod.ToString returns, so that text has to be "01" itself
                            // for a row to land in section 1.
                            if (SupportMethod.ToString(item["MA"]) == "01")
                            {
                                string temp = null;
                                // A DBNull rate empties both J and K, so TIENTHUE is not shown for
                                // that row even when it holds a value; the amount is still added
                                // to TongTienThue22 below.
                                if (item["THUESUAT"]== System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    // Here J and K take the rate and TIENTHUE as the values' own
                                    // ToString text in the current culture, unescaped and
                                    // unrounded. A TIENTHUE of DBNull gives an empty K value,
                                    // because DBNull converts to an empty string.
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                // FirstCell is 0 for the first invoice of the section and 1 for
                                // the rest. The text fields are escaped so the attribute stays
                                // well-formed XML. In the custom date format, '/' is the
                                // current culture's date separator, and a DBNull date gives an
                                // empty value. The amount cell is written unrounded with ToString
                                // in the current culture.
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n"); 
                                // Rounding happens per row before summing and uses banker's
                                // rounding: 2.5 becomes 2 and 3.5 becomes 4. Two amounts of 1.4
                                // add 1 each, so the total grows by 2 although their exact sum 2.8
                                // would round to 3.
                                TongTienVietNam22 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                // TIENTHUE is summed for every matching row, including rows whose
                                // DBNull rate left the K cell empty in the file.
                                TongTienThue22 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                // From here on, the FirstCell value of the remaining rows in this
                                // section is 1.
                                IsHoaDon = 1;
                            }
                        }
                        // If no row in the table had this section's MA, the same placeholder as in
                        // the empty-table case is written, so each of sections 1 to 5 always holds
                        // at least one Cells row.
                        if (IsHoaDon == 0)
                        {
                            // Same shape as the empty-table placeholder of section 1, including
                            // the absence of a J cell.
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 2 repeats the section 1 logic for MA "02"; its rows add to the same two
                // totals.
                if (CurrentIndex == 2 && !section2Written)
                {
                    section2Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        // Reset again, so a match found in section 1 cannot suppress the
                        // placeholder of this section.
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Only rows whose MA text is exactly "02" are written in this section.
                            if (SupportMethod.ToString(item["MA"]) == "02")
                            {
                                string temp = null;
                                if (item["THUESUAT"]==System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                // The row builder is the same in all five sections of both section
                                // writers; only the MA filter differs, so any change to the cell
                                // layout has to be made in every copy.
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                // The totals keep running across sections: when section 2 is
                                // written they already hold the sums of section 1.
                                TongTienVietNam22 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue22 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        // Placeholder for a non-empty table with no "02" rows; it has the same
                        // shape as the empty-table one just above.
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 3, MA "03"; same steps and same two totals as sections 1 and 2.
                if (CurrentIndex == 3 && !section3Written)
                {
                    section3Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "03", as in the other sections.
                            if (SupportMethod.ToString(item["MA"]) == "03")
                            {
                                string temp = null;
                                if(item["THUESUAT"]==System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                // Section 3 rows add to the same running totals as sections 1 and
                                // 2.
                                TongTienVietNam22 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue22 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 4, MA "04"; written and summed exactly like the previous sections.
                if (CurrentIndex == 4 && !section4Written)
                {
                    section4Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "04".
                            if (SupportMethod.ToString(item["MA"]) == "04")
                            {
                                string temp = null;
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                // The running totals now include sections 1 to 4.
                                TongTienVietNam22 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                TongTienThue22 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }
                          
                        }
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }

                // Section 5, MA "05". Here its amounts are included in both totals, which
                // ExportOutPut does not do for its fifth section.
                if (CurrentIndex == 5 && !section5Written)
                {
                    section5Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "05")
                            {
                                string temp = null;
                                // The rate is compared with DBNull.Value; a rate stored as 0 is
                                // not DBNull and fills J and K normally, with K showing TIENTHUE.
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n" + "<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                               
                                // Last addition to the totals; after this row loop they are final.
                                TongTienVietNam22 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"], 0), 0);
                                TongTienThue22 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"], 0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                         
                        }
                        // Placeholder for section 5 when no row has MA "05".
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n" +
                                "<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }

                // Runs once, right after the sixth section tag is echoed. Both values are sums of
                // numbers rounded to no decimals, so they print without a decimal separator
                // whatever the culture.
                if (CurrentIndex == 6 && !totalsWritten)
                {
                    totalsWritten = true;
                    // The first total cell holds the rounded SOTIENVIETNAM sum; its CellID2 column
                    // is V rather than a column of the row cells.
                    sb.Append("<Cells>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"V_" + cellId2.ToString() + "\" Encode=\"1\" Value=\"" + TongTienVietNam22.ToString() +
                                "\"/>\r\n");
                    row++;
                    // The second total skips one cellId2 number while row moves by one: with row
                    // 42 and cellId2 48 the cells are F_42/V_48 and F_43/V_50.
                    cellId2 += 2;
                    sb.Append("<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"V_" + cellId2.ToString() + "\" Encode=\"1\" Value=\"" + TongTienThue22.ToString() +
                                "\"/>\r\n</Cells>\r\n");
                }
                #endregion
                // The closing </Sections> line is echoed whatever the index is; it does not
                // contain "</Section>", so it triggers no counter jump.
                if (s.Contains("</Sections>"))
                {
                    sb.Append(s + "\r\n");
                }
                // Each closing tag moves both counters past the template rows between sections:
                // after sections 1 to 4 by 4 and 4, after section 5 by 12 and 8. If section 5 ends
                // with row 30 and cellId2 40, the totals start at F_42 with CellID2 V_48.
                if (s.Contains("</Section>"))
                {
                    sb.Append(s + "\r\n");
                    if (CurrentIndex < 5)
                    {
                        row += 4;
                        cellId2 += 4;
                    }
                    else
                    {
                        // The same jump also happens when the totals section closes, but nothing
                        // is generated after it, so it does not change the output.
                        row += 12;
                        cellId2 += 8;
                    }
                }
            }
            // The file name suffix is the month as at least two digits followed by NamLamViec:
            // month 3 gives "03" and month 11 gives "11". thang is not checked, so 0 gives "00"
            // and 123 gives "123".
            string tempThang = null;
            if (thang < 10)
                tempThang = "0" + thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            else
                tempThang = thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            // path is joined with '/', and WriteAllText replaces any existing file of that name,
            // writing the text as UTF-8.
            System.IO.File.WriteAllText(path + "/01_2_GTGT_" + tempThang + ".xml", sb.ToString());
        }

        /// <summary>
        /// Writes the 01_1_GTGT file the way ExportInput writes 01_2_GTGT, from a table with the
        /// same columns and the same section-per-MA layout. It differs in the totals: three values
        /// are written, section 5 rows go into none of them, and section 1 rows count in
        /// TongTienVietNam21 and TongTienThue21 but not in TongTienVietNamHaoHut24. The counter
        /// jump after section 5 is also smaller.
        /// </summary>
        public void ExportOutPut(DataTable _dtable, string path, int thang)
        {
            int row = 8;
            int cellId2 = 18;
            int CurrentIndex = 0;
            int IsHoaDon = 0;
            decimal TongTienVietNam21 = 0;
            decimal TongTienThue21 = 0;
            // Sum of rounded SOTIENVIETNAM over sections 2 to 4 only.
            decimal TongTienVietNamHaoHut24 = 0;
            #region bool
            bool section1Written = false;
            bool section2Written = false;
            bool section3Written = false;
            bool section4Written = false;
            bool section5Written = false;
            bool totalsWritten = false;

            #endregion
            StringBuilder sb = new StringBuilder();
            // Same lookup beside the assembly as ExportInput; both templates live in the same
            // Layout folder.
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);//kiem tra thu muc bin
            string layoutPath = exePath + "/Layout";
            // This method has its own template, but the tag detection below is identical, so this
            // template's sections have to be marked with the same opening-tag text.
            string[] lines = File.ReadAllLines(layoutPath + "/01_1_GTGT_032011.xml");
            foreach (string s in lines)
            {
                // Same copy rule as ExportInput: template lines are copied as they are only until
                // the first section tag is met.
                if (CurrentIndex == 0 || CurrentIndex == 6 && !totalsWritten)
                {
                    if (!s.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                    {
                        sb.Append(s + "\r\n");
                    }
                }
                if (s.Contains("<Section Dynamic=\"1\" MaxRows=\"0\">"))
                {
                    // Sections are counted exactly as in ExportInput, dynamic and static tags
                    // alike.
                    CurrentIndex++;
                    sb.Append(s + "\r\n");
                }
                if (s.Contains("<Section Dynamic=\"0\" MaxRows=\"0\">"))
                {
                    CurrentIndex++;
                    sb.Append(s + "\r\n");
                }
                #region Xuat du lieu
                // Section 1 holds rows with MA "01"; they add to TongTienVietNam21 and
                // TongTienThue21 only.
                if (CurrentIndex == 1 && !section1Written)
                {
                    section1Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        // As in ExportInput, the section 1 placeholder has no J cell.
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                    "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                    "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                    "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                    "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                    "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                    "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                    "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        // Reset for this section so that FirstCell and the placeholder decision
                        // depend only on "01" rows.
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "01".
                            if (SupportMethod.ToString(item["MA"]) == "01")
                            {
                                string temp = null;
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n"); 
                                // An MA "01" row of 1000.6 adds 1001 here and nothing to
                                // TongTienVietNamHaoHut24; the same amount in an MA "02" row adds
                                // 1001 to both.
                                TongTienVietNam21 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue21 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }
                        }
                        // Placeholder when no row has MA "01", again without a J cell.
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 2, MA "02"; its rows count in all three totals.
                if (CurrentIndex == 2 && !section2Written)
                {
                    section2Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "02".
                            if (SupportMethod.ToString(item["MA"]) == "02")
                            {
                                string temp = null;
                                // As in every section, only the rate decides whether J and K are
                                // blank.
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                TongTienVietNam21 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                // The same rounded amount goes into TongTienVietNam21 and
                                // TongTienVietNamHaoHut24, so for sections 2 to 4 the two sums
                                // move together.
                                TongTienVietNamHaoHut24 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue21 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 3, MA "03"; counted in all three totals, like sections 2 and 4.
                if (CurrentIndex == 3 && !section3Written)
                {
                    section3Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "03".
                            if (SupportMethod.ToString(item["MA"]) == "03")
                            {
                                string temp = null;
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                TongTienVietNam21 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                // Second of the three sections that feed TongTienVietNamHaoHut24.
                                TongTienVietNamHaoHut24 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue21 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Section 4, MA "04"; the last section whose amounts this method adds to any
                // total.
                if (CurrentIndex == 4 && !section4Written)
                {
                    section4Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        foreach (DataRow item in _dtable.Rows)
                        {
                            // Exact match on "04".
                            if (SupportMethod.ToString(item["MA"]) == "04")
                            {
                                string temp = null;
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                                TongTienVietNam21 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                // After this loop TongTienVietNamHaoHut24 is final, since section
                                // 5 adds nothing to it.
                                TongTienVietNamHaoHut24 += Math.Round(SupportMethod.ToDecimal(item["SOTIENVIETNAM"],0), 0);
                                TongTienThue21 += Math.Round(SupportMethod.ToDecimal(item["TIENTHUE"],0), 0);
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }

                // Section 5, MA "05": its rows are written like the others, but unlike in
                // ExportInput none of their amounts are added to any of the three totals.
                if (CurrentIndex == 5 && !section5Written)
                {
                    section5Written = true;
                    if (_dtable.Rows.Count <= 0)
                    {
                        sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() +
                                "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                        
                        row++;
                        cellId2++;
                    }
                    else
                    {
                        IsHoaDon = 0;
                        // The scan for MA "05" still runs although nothing is summed, because the
                        // rows themselves have to appear in the file.
                        foreach (DataRow item in _dtable.Rows)
                        {
                            if (SupportMethod.ToString(item["MA"]) == "05")
                            {
                                string temp = null;
                                if (item["THUESUAT"] == System.DBNull.Value)
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n";
                                }
                                else
                                {
                                    temp = "<Cell CellID=\"J_" + row.ToString() + "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["THUESUAT"].ToString() + "\" StatusID=\"0001\"/>\r\n" + "<Cell CellID=\"K_" + row.ToString() +
                                    "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["TIENTHUE"].ToString() + "\" StatusID=\"0001\"/>\r\n";
                                }
                                sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"" + IsHoaDon.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["KYHIEUHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() + "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["SOHOADON"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() + "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + string.Format("{0:dd/MM/yyyy}", item["NGAYHOADON"]) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["DONVI"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() + "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MASOTHUE"].ToString().Trim()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() + "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + SecurityElement.Escape(item["MATHANG"].ToString()) +
                                    "\" StatusID=\"0001\"/>\r\n<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"" + item["SOTIENVIETNAM"].ToString() +
                                    "\" StatusID=\"0001\"/>\r\n" + temp + "<Cell CellID=\"L_" + row.ToString() + "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");                                
                                // Only the counters and the FirstCell marker move here; the totals
                                // keep the values they had after section 4.
                                row++;
                                cellId2++;
                                IsHoaDon = 1;
                            }                            
                        }
                        // Placeholder when no row has MA "05".
                        if (IsHoaDon == 0)
                        {
                            sb.Append("<Cells>\r\n<Cell CellID=\"C_" + row.ToString() + "\" CellID2=\"C_" + cellId2.ToString() + "\" FirstCell=\"0\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"D_" + row.ToString() +
                                "\" CellID2=\"G_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"E_" + row.ToString() +
                                "\" CellID2=\"M_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"F_" + row.ToString() +
                                "\" CellID2=\"R_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"G_" + row.ToString() +
                                "\" CellID2=\"X_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n<Cell CellID=\"H_" + row.ToString() +
                                "\" CellID2=\"AB_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n" +
                                "<Cell CellID=\"I_" + row.ToString() + "\" CellID2=\"AF_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"J_" + row.ToString() +
                                "\" CellID2=\"AJ_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"K_" + row.ToString() +
                                "\" CellID2=\"AN_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"0\" StatusID=\"0001\"/>\r\n<Cell CellID=\"L_" + row.ToString() +
                                "\" CellID2=\"AR_" + cellId2.ToString() + "\" Encode=\"1\" Receive=\"1\" Value=\"\" StatusID=\"0001\"/>\r\n</Cells>\r\n");
                            row++;
                            cellId2++;
                        }
                    }
                }
                // Three total rows; cellId2 goes up by 4 and back by 2, so the CellID2 numbers are
                // not in row order. With row 33 and cellId2 43 the cells are F_33/V_43, F_34/V_47
                // and F_35/V_45.
                if (CurrentIndex == 6 && !totalsWritten)
                {
                    totalsWritten = true;
                    // First total: rounded SOTIENVIETNAM of sections 1 to 4.
                    sb.Append("<Cells>\r\n<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"V_" + cellId2.ToString() + "\" Encode=\"1\" Value=\"" + TongTienVietNam21.ToString() +
                                "\"/>\r\n");
                    row++;
                    cellId2 += 4;
                    // Second total: rounded TIENTHUE of sections 1 to 4, four CellID2 numbers
                    // further on.
                    sb.Append("<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"V_" + cellId2.ToString() + "\" Encode=\"1\" Value=\"" + TongTienThue21.ToString() +
                                "\"/>\r\n");
                    row++;
                    // Stepping back by 2 puts the third value between the first two in CellID2
                    // order.
                    cellId2 -= 2;
                    sb.Append("<Cell CellID=\"F_" + row.ToString() + "\" CellID2=\"V_" + cellId2.ToString() + "\" Encode=\"1\" Value=\"" + TongTienVietNamHaoHut24.ToString() +
                                "\"/>\r\n</Cells>\r\n");
                }
                #endregion
                // As in ExportInput, the closing </Sections> line is kept whatever the index is.
                if (s.Contains("</Sections>"))
                {
                    sb.Append(s + "\r\n");
                }
                // After section 5 the counters move by 3 and 3 here, against 12 and 8 in
                // ExportInput: if section 5 ends with row 30 and cellId2 40, the totals begin at
                // F_33 with CellID2 V_43.
                if (s.Contains("</Section>"))
                {
                    sb.Append(s + "\r\n");
                    if (CurrentIndex < 5)
                    {
                        row += 4;
                        cellId2 += 4;
                    }
                    else
                    {
                        row += 3;
                        cellId2 += 3;
                    }
                }
            }
            // Same month-and-year suffix rule as ExportInput, so both files for one month share
            // the suffix.
            string tempThang = null;
            if (thang < 10)
                tempThang = "0" + thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            else
                tempThang = thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            // Saved as 01_1_GTGT plus the suffix, replacing any earlier file of that name in path.
            System.IO.File.WriteAllText(path + "/01_1_GTGT_" + tempThang + ".xml", sb.ToString());
        }

        /// <summary>
        /// Writes the 01_GTGT file. It runs Export for the date range and then copies the template.
        /// Placeholder values "22" to "43", plus "40a" and "40b", are replaced with numbers looked
        /// up from the Export table, a fixed list of other value lines is kept unchanged, and every
        /// other line containing "Value" is dropped.
        /// </summary>
        public void ExportToKhaiThue(string path, int thang, DateTime startDate, DateTime endDate)
        {
            StringBuilder sb = new StringBuilder();
            // Same Layout lookup beside the assembly as the other two exports.
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);//kiem tra thu muc bin
            string layoutPath = exePath + "/Layout";
            string[] lines = File.ReadAllLines(layoutPath + "/01_GTGT_032011.xml");
            // Maps the trimmed text of a key column, such as "[22]", to the value beside it.
            // Lookups below include the square brackets in the key.
            Hashtable ht = new Hashtable();
            // Export re-reads the workbook on every call, so this method depends on ReportFunction
            // and the DuLieu data rather than on any table the caller passes in.
            DataTable _dtTable = Export(startDate, endDate);
            foreach (DataRow item in _dtTable.Rows)
            {
                // Columns are read by position: text in column 8 keys the value in column 9, and
                // column 10 keys column 12, skipping column 11. The first row to supply a key wins
                // and later duplicates are ignored; a table with fewer than 13 columns makes the
                // indexer throw IndexOutOfRangeException.
                if (!ht.ContainsKey(item[8].ToString().Trim()))
                    ht.Add(item[8].ToString().Trim(), item[9]);
                // An empty key cell is stored once under the key "", which none of the lookups
                // below uses.
                if (!ht.ContainsKey(item[10].ToString().Trim()))
                    ht.Add(item[10].ToString().Trim(), item[12]);
            }
            // Each template line is handled on its own; no state carries from one line to the
            // next.
            foreach (string s in lines)
            {
                // Lines without the text "Value" are copied as they are. A line containing it is
                // written only by the checks inside this branch, once per check it matches, so a
                // line matching none of them is dropped and one matching two is written twice.
                if (s.Contains("Value"))
                {
                    // The I_23 line is kept with its template value unchanged.
                    if (s.Contains("CellID=\"I_23\""))
                        sb.Append(s + "\r\n");
                    // The placeholder is replaced by the table value for key "[22]", converted
                    // with the current culture: a decimal 1500.5 becomes "1500.5" under en-GB but
                    // "1500,5" under a culture with a decimal comma. A missing key gives null,
                    // which concatenates as an empty string, leaving Value="".
                    if (s.Contains("Value=\"22\""))
                    {
                        sb.Append(s.Replace("Value=\"22\"", "Value=\"" + ht["[22]"] + "\"") + "\r\n");
                    }
                    // Each placeholder check is independent, so a line holding both Value="22" and
                    // Value="23" would be written twice, each copy with only one of them replaced.
                    if (s.Contains("Value=\"23\""))
                    {
                        sb.Append(s.Replace("Value=\"23\"", "Value=\"" + ht["[23]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"24\""))
                    {
                        sb.Append(s.Replace("Value=\"24\"", "Value=\"" + ht["[24]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"25\""))
                    {
                        sb.Append(s.Replace("Value=\"25\"", "Value=\"" + ht["[25]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"26\""))
                    {
                        sb.Append(s.Replace("Value=\"26\"", "Value=\"" + ht["[26]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"27\""))
                    {
                        sb.Append(s.Replace("Value=\"27\"", "Value=\"" + ht["[27]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"28\""))
                    {
                        sb.Append(s.Replace("Value=\"28\"", "Value=\"" + ht["[28]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"29\""))
                    {
                        sb.Append(s.Replace("Value=\"29\"", "Value=\"" + ht["[29]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"30\""))
                    {
                        sb.Append(s.Replace("Value=\"30\"", "Value=\"" + ht["[30]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"31\""))
                    {
                        sb.Append(s.Replace("Value=\"31\"", "Value=\"" + ht["[31]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"32\""))
                    {
                        sb.Append(s.Replace("Value=\"32\"", "Value=\"" + ht["[32]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"33\""))
                    {
                        sb.Append(s.Replace("Value=\"33\"", "Value=\"" + ht["[33]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"34\""))
                    {
                        sb.Append(s.Replace("Value=\"34\"", "Value=\"" + ht["[34]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"35\""))
                    {
                        sb.Append(s.Replace("Value=\"35\"", "Value=\"" + ht["[35]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"36\""))
                    {
                        sb.Append(s.Replace("Value=\"36\"", "Value=\"" + ht["[36]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"37\""))
                    {
                        sb.Append(s.Replace("Value=\"37\"", "Value=\"" + ht["[37]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"38\""))
                    {
                        sb.Append(s.Replace("Value=\"38\"", "Value=\"" + ht["[38]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"39\""))
                    {
                        sb.Append(s.Replace("Value=\"39\"", "Value=\"" + ht["[39]"] + "\"") + "\r\n");
                    }
                    // "40a" and "40b" are separate placeholders; because of the quote after the
                    // number, Value="40" does not match them, so each is filled only from its own
                    // key.
                    if (s.Contains("Value=\"40a\""))
                    {
                        sb.Append(s.Replace("Value=\"40a\"", "Value=\"" + ht["[40a]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"40b\""))
                    {
                        sb.Append(s.Replace("Value=\"40b\"", "Value=\"" + ht["[40b]"] + "\"") + "\r\n");
                    }
                    // Matches only the exact placeholder "40", never "40a" or "40b".
                    if (s.Contains("Value=\"40\""))
                    {
                        sb.Append(s.Replace("Value=\"40\"", "Value=\"" + ht["[40]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"41\""))
                    {
                        sb.Append(s.Replace("Value=\"41\"", "Value=\"" + ht["[41]"] + "\"") + "\r\n");
                    }
                    // The lookups stop at "[43]"; any other key in the table is never read.
                    if (s.Contains("Value=\"42\""))
                    {
                        sb.Append(s.Replace("Value=\"42\"", "Value=\"" + ht["[42]"] + "\"") + "\r\n");
                    }
                    if (s.Contains("Value=\"43\""))
                    {
                        sb.Append(s.Replace("Value=\"43\"", "Value=\"" + ht["[43]"] + "\"") + "\r\n");
                    }
                    // These cell IDs are copied with their template values unchanged. Contains is
                    // a substring test, but the closing quote keeps CellID="D_7" from matching
                    // D_70 and similar IDs.
                    if (s.Contains("CellID=\"D_7\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"D_49\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"D_50\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"K_49\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"K_50\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"K_52\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"L_52\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"O_52\""))
                        sb.Append(s + "\r\n");
                    // Like the other listed IDs, L_14, B_18, D_20 and P_20 keep whatever value the
                    // template gives them.
                    if (s.Contains("CellID=\"L_14\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"B_18\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"D_20\""))
                        sb.Append(s + "\r\n");
                    if (s.Contains("CellID=\"P_20\""))
                        sb.Append(s + "\r\n");
                }
                else
                    sb.Append(s + "\r\n");
            }
            // Same month-and-year suffix rule as the two section exports.
            string tempThang = null;
            if (thang < 10)
                tempThang = "0" + thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            else
                tempThang = thang.ToString() + DaldadexStatic.NamLamViec.ToString();
            // Saved as 01_GTGT plus the suffix, so the three exports for one month sit side by
            // side in path; an existing file of that name is replaced.
            System.IO.File.WriteAllText(path + "/01_GTGT_" + tempThang + ".xml", sb.ToString());
        }
    }
}
