// Stand-in for the commercial SpreadsheetGear library, which no registry serves. It holds only
// the members that this project calls; ClosedXML reads and writes the .xlsx files.
using System.Data;
using SpreadsheetGear.Data;

namespace SpreadsheetGear
{
    public enum FileFormat
    {
        OpenXMLWorkbook
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        /// <summary>One table of the named sheet: its first row names the columns.</summary>
        DataSet GetDataSet(string sheetName, GetDataFlags flags);
        void SaveAs(string fileName, FileFormat fileFormat);
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        string Name { set; }
        IRange Cells { get; }
    }

    public interface IRange
    {
        /// <summary>The cell at the zero-based row and column.</summary>
        IRange this[int row, int column] { get; }
        object Value { set; }
        string NumberFormat { set; }
    }
}

namespace SpreadsheetGear.Data
{
    public enum GetDataFlags
    {
        /// <summary>Cells come back as the text they display.</summary>
        FormattedText
    }
}
