/*
 * Runs raw SQL against the employee tables through NHibernate sessions. Insert and Update both go
 * through Execute, which binds all four employee fields, so adding a column means changing both
 * statements and that binding together. Employee types travel as the int value of
 * EnumEmployeeType.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using NHibernate;

namespace Daldadex.DAL
{
    /// <summary>
    /// Employees, their types and the salary ranges of each type, in the EMPLOYEE, EMPLOYEETYPE
    /// and SALARYRANGE tables. Each call opens its own session.
    /// </summary>
    public class EmployeeDAL
    {
        public bool IsExists(int id)
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                // Convert.ToInt32 accepts whatever numeric type the database returns for count(*);
                // any count above zero means the employee exists.
                return System.Convert.ToInt32(session.CreateSQLQuery("select count(*) from EMPLOYEE where EMPLOYEEID = :id")
                    .SetInt32("id", id).UniqueResult()) > 0;
            }
        }

        public void Insert(IEmployee employee)
        {
            // The caller supplies EMPLOYEEID; the statement doesn't generate one.
            Execute("insert into EMPLOYEE (NAME, EMPLOYEETYPE, SALARY, EMPLOYEEID) values (:name, :type, :salary, :id)", employee);
        }

        public void Update(IEmployee employee)
        {
            // If no row matches the id, nothing changes, and no error is raised, because the
            // affected-row count from ExecuteUpdate is discarded.
            Execute("update EMPLOYEE set NAME = :name, EMPLOYEETYPE = :type, SALARY = :salary where EMPLOYEEID = :id", employee);
        }

        public void Delete(int id)
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                // An unknown id deletes nothing and is not reported.
                session.CreateSQLQuery("delete from EMPLOYEE where EMPLOYEEID = :id").SetInt32("id", id).ExecuteUpdate();
            }
        }

        public IList<string> SelectEmployeeTypes()
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                // Names come back in ID order.
                return session.CreateSQLQuery("select NAME from EMPLOYEETYPE order by ID").List<string>();
            }
        }

        public IList<string> SelectSalaryRange(EnumEmployeeType employeeType)
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                // The enum is cast to int to match the EMPLOYEETYPE column. With no order by
                // clause, the order of the ranges isn't fixed.
                return session.CreateSQLQuery("select SALARYRANGE from SALARYRANGE where EMPLOYEETYPE = :type")
                    .SetInt32("type", (int)employeeType).List<string>();
            }
        }

        private void Execute(string sql, IEmployee employee)
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                // Every statement passed here must use :name, :type, :salary and :id, since all
                // four are bound. Salary is bound as a double.
                session.CreateSQLQuery(sql).SetString("name", employee.Name).SetInt32("type", (int)employee.EmployeeType)
                    .SetDouble("salary", employee.Salary).SetInt32("id", employee.EmployeeID).ExecuteUpdate();
            }
        }
    }
}
