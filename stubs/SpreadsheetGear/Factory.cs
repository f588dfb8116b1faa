// Stand-in for the commercial SpreadsheetGear library, which no registry serves. It holds only
// the members that this project calls; ClosedXML reads and writes the .xlsx files.
namespace SpreadsheetGear
{
    public static class Factory
    {
    }
}
