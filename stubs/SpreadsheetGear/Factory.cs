// Stand-in for the commercial SpreadsheetGear library, which no registry serves. It holds only
// the members that this project calls; ClosedXML reads and writes the .xlsx files.
using ClosedXML.Excel;

namespace SpreadsheetGear
{
    public static class Factory
    {
        /// <summary>A new workbook with one sheet.</summary>
        public static IWorkbook GetWorkbook()
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return new Workbook(book);
        }

        /// <summary>The workbook stored in the file.</summary>
        public static IWorkbook GetWorkbook(string fileName)
        {
            return new Workbook(new XLWorkbook(fileName));
        }
    }
}
