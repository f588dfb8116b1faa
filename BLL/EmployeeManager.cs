namespace Daldadex.BLL
{
    /// <summary>
    /// The employee rules behind EmployeeServiceViaBLL.
    /// </summary>
    public static class EmployeeManager
    {
    }
}
