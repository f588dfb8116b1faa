/*
 * Hands salary ranges and employee types straight to a new EmployeeDAL, and picks a tax rate from
 * fixed salary bands without touching data.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.DAL;

namespace Daldadex.BLL
{
    /// <summary>
    /// The employee rules behind EmployeeServiceViaBLL.
    /// </summary>
    public static class EmployeeManager
    {
        public static IList<string> GetSalaryRange(EnumEmployeeType employeeType)
        {
            // A fresh EmployeeDAL is made on each call, and none is kept between calls.
            return new EmployeeDAL().SelectSalaryRange(employeeType);
        }

        public static IList<string> GetEmployeeTypes()
        {
            return new EmployeeDAL().SelectEmployeeTypes();
        }

        /// <summary>
        /// Rate by half-open salary band: (0, 4000) 0.1, [4000, 8000) 0.15, [8000, 12000) 0.2,
        /// [12000, 16000) 0.25, and 0.1 for any salary outside (0, 16000).
        /// </summary>
        public static float GetTax(double salary)
        {
            // Example: 7999.99 gives 0.15 and 8000 gives 0.2.
            if (salary >= 4000 && salary < 8000)
                return 0.15f;
            if (salary >= 8000 && salary < 12000)
                return 0.2f;
            if (salary >= 12000 && salary < 16000)
                return 0.25f;
            // NaN also ends here, because every comparison with NaN is false.
            return 0.1f;
        }
    }
}
