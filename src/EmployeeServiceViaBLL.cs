/*
 * Implements IEmployeeService by sending persistence to EmployeeDAL and salary, type and tax
 * questions to the static EmployeeManager.
 */
using System;
using System.Collections.Generic;
using Daldadex.BLL;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public class EmployeeServiceViaBLL : IEmployeeService
    {
        #region IEmployeeService Members

        /// <summary>
        /// Returns false for any id without consulting storage.
        /// </summary>
        public bool IsExists(Int32 id)
        {
            return false;
        }

        /// <summary>
        /// Each save creates a new EmployeeDAL and picks Update or Insert from its IsExists check
        /// on EmployeeID. It returns true whenever no exception escapes.
        /// </summary>
        public bool Save(Daldadex.Common.Entity.IEmployee employee)
        {
            EmployeeDAL dao = new EmployeeDAL();
            if (dao.IsExists(employee.EmployeeID))
                dao.Update(employee);
            else
                dao.Insert(employee);
            return true;
        }

        public void Delete(Int32 id)
        {
            EmployeeDAL dao = new EmployeeDAL();
            dao.Delete(id);
        }

        public IList<string> GetSalaryRange(EnumEmployeeType employeeType)
        {
            return EmployeeManager.GetSalaryRange(employeeType);
        }

        public IList<string> GetEmployeeTypes()
        {
            return EmployeeManager.GetEmployeeTypes();
        }

        public float GetTax(double salary)
        {
            return EmployeeManager.GetTax(salary);
        }

        #endregion
    }
}
