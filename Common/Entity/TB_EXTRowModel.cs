namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A tax line as a query builds it; assignable to TB_ExtRow. Not mapped.
    /// </summary>
    public class TB_EXTRowModel : TB_ExtRow
    {
    }
}
