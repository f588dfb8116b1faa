// Stand-in for the commercial SpreadsheetGear library, which no registry serves. It holds only
// the members that this project calls; ClosedXML reads and writes the .xlsx files.
using System.Data;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;
using SpreadsheetGear.Data;

namespace SpreadsheetGear
{
    internal class Workbook : IWorkbook, IWorksheets
    {
        private readonly XLWorkbook book;

        public Workbook(XLWorkbook book)
        {
            this.book = book;
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet this[int index]
        {
            get { return new Worksheet(book.Worksheet(index + 1)); }
        }

        public DataSet GetDataSet(string sheetName, GetDataFlags flags)
        {
            DataTable table = new DataTable(sheetName);
            IXLRange used = book.Worksheet(sheetName).RangeUsed();
            foreach (IXLCell cell in used.FirstRow().Cells())
                table.Columns.Add(cell.GetString());
            foreach (IXLRangeRow row in used.Rows().Skip(1))
                table.Rows.Add(row.Cells(1, table.Columns.Count).Select(c => c.GetFormattedString(CultureInfo.InvariantCulture)).ToArray<object>());
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        public void SaveAs(string fileName, FileFormat fileFormat)
        {
            // fileFormat is ignored in this stub, and ClosedXML writes its own Open XML workbook
            // whatever is passed. SpreadsheetGear writes the format it is given.
            book.SaveAs(fileName);
        }
    }

    internal class Worksheet : IWorksheet
    {
        private readonly IXLWorksheet sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            set { sheet.Name = value; }
        }

        public IRange Cells
        {
            get { return new Range(sheet, null); }
        }
    }

    internal class Range : IRange
    {
        private readonly IXLWorksheet sheet;
        private readonly IXLCell cell;

        public Range(IXLWorksheet sheet, IXLCell cell)
        {
            this.sheet = sheet;
            this.cell = cell;
        }

        public IRange this[int row, int column]
        {
            get { return new Range(sheet, sheet.Cell(row + 1, column + 1)); }
        }

        public object Value
        {
            set { cell.Value = XLCellValue.FromObject(value, CultureInfo.InvariantCulture); }
        }

        public string NumberFormat
        {
            set { cell.Style.NumberFormat.Format = value; }
        }
    }
}
