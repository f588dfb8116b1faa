namespace Daldadex.Reporting
{
    /// <summary>
    /// Builds the report workbooks.
    /// </summary>
    public class ReportFunction
    {
    }
}
