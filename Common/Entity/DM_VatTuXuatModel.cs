namespace Daldadex.Common.Entity
{
    /// <summary>
    /// A row of the cost-pricing sums. Not mapped.
    /// </summary>
    public class DM_VatTuXuatModel
    {
    }
}
