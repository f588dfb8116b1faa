namespace Daldadex.Common.Entity
{
    /// <summary>
    /// The kinds of employee; the value is the id of the type's row in EMPLOYEETYPE.
    /// </summary>
    public enum EnumEmployeeType
    {
        Permanent = 1,
        Contract = 2,
        Temporary = 3
    }
}
