namespace Daldadex.Common.Entity
{
    /// <summary>
    /// An employee as EmployeeDAL stores it; the screen hands it in.
    /// </summary>
    public interface IEmployee
    {
        int EmployeeID { get; set; }
        string Name { get; set; }
        EnumEmployeeType EmployeeType { get; set; }
        double Salary { get; set; }
    }
}
