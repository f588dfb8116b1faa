/*
 * Declares an employee service contract and a class that implements it. The class handles
 * existence checks, saving, deleting, salary ranges and type lists by calling a new EmployeeDAL
 * for each call, and it picks a tax rate from fixed salary brackets.
 */
using System;
using System.Collections.Generic;

using NHibernate;
using Daldadex.Common.Entity;
using Daldadex.DAL;

namespace Daldadex.MVP
{
    public interface IEmployeeService
    {
        bool IsExists(int id);
        bool Save(IEmployee employee);
        void Delete(int id);
        IList<String> GetSalaryRange(EnumEmployeeType enumEmployeeType);
        IList<String> GetEmployeeTypes();
        float GetTax(double salary);
    }

    public class EmployeeService : IEmployeeService
    {
        #region IEmployeeService Members

        /// <summary>
        /// Returns false for every id, including zero; EmployeeDAL is not consulted.
        /// </summary>
        public bool IsExists(int id)
        {
            if (id == 0)
                return false;

            return false;
        }

        public bool Save(IEmployee employee)
        {
            EmployeeDAL employeeDAL = new EmployeeDAL();
            // Updates the employee when the DAL reports its ID as existing and inserts it
            // otherwise. True is returned whenever no exception is thrown.
            if (employeeDAL.IsExists(employee.EmployeeID))
                employeeDAL.Update(employee);
            else
                employeeDAL.Insert(employee);

            return true;
        }

        public void Delete(int id)
        {
            EmployeeDAL employeeDAL = new EmployeeDAL();
            employeeDAL.Delete(id);
        }

        public IList<string> GetSalaryRange(EnumEmployeeType employeeType)
        {
            EmployeeDAL employeeDAL = new EmployeeDAL();
            return employeeDAL.SelectSalaryRange(employeeType);
        }

        public IList<string> GetEmployeeTypes()
        {
            EmployeeDAL employeeDAL = new EmployeeDAL();
            return employeeDAL.SelectEmployeeTypes();
        }

        public float GetTax(double salary)
        {
            // The brackets are half-open: 5000 gives 0.15 and 12000 gives 0.25. Zero, negative
            // values and anything from 16000 up fall through to 0.1, so 20000 gives 0.1.
            if (salary > 0 && salary < 4000)
            {
                return 0.1f;
            }
            else if (salary >= 4000 && salary < 8000)
            {
                return 0.15f;
            }
            else if (salary >= 8000 && salary < 12000)
            {
                return 0.2f;
            }
            else if (salary >= 12000 && salary < 16000)
            {
                return 0.25f;
            }
            else
            {
                return 0.1f;
            }
        }

        #endregion
    }
}
