/*
 * Runs the same cases against both IEmployeeService implementations, fed in by MemberData. Results
 * are checked with raw SQL in separate NHibernate sessions rather than through the service. The
 * first test gives each implementation its own employee ID.
 */
using System.Collections.Generic;
using Daldadex.Common.Entity;
using Daldadex.Common.Utils;
using Daldadex.MVP;
using NHibernate;
using Xunit;

namespace Daldadex.Tests
{
    public class EmployeeTests
    {
        /// <summary>
        /// A minimal IEmployee that carries only the values passed to Save.
        /// </summary>
        private class Employee : IEmployee
        {
            public int EmployeeID { get; set; }
            public string Name { get; set; }
            public EnumEmployeeType EmployeeType { get; set; }
            public double Salary { get; set; }
        }

        /// <summary>
        /// Each yielded array becomes one theory case holding one service.
        /// </summary>
        public static IEnumerable<object[]> Services()
        {
            yield return new object[] { new EmployeeService() };
            yield return new object[] { new EmployeeServiceViaBLL() };
        }

        /// <summary>
        /// Opens and disposes its own session and binds :id. It casts the single result to T, so T
        /// must match the type the provider returns for that column.
        /// </summary>
        private static T Scalar<T>(string sql, int id)
        {
            using (ISession session = SupportMethod.OpenISession())
            {
                return (T)session.CreateSQLQuery(sql).SetInt32("id", id).UniqueResult();
            }
        }

        [Theory]
        [MemberData(nameof(Services))]
        public void SaveInsertsThenUpdatesAndDeleteRemoves(IEmployeeService service)
        {
            // Each implementation uses a different employee ID, so the two cases never touch the
            // same row.
            int id = service is EmployeeServiceViaBLL ? 2 : 1;
            Assert.True(service.Save(new Employee { EmployeeID = id, Name = "An", EmployeeType = EnumEmployeeType.Contract, Salary = 5000 }));
            Assert.Equal("An", Scalar<string>("select NAME from EMPLOYEE where EMPLOYEEID = :id", id));

            // Saving the same ID again must update the row, not insert a second one.
            service.Save(new Employee { EmployeeID = id, Name = "Binh", EmployeeType = EnumEmployeeType.Permanent, Salary = 9000 });
            Assert.Equal("Binh", Scalar<string>("select NAME from EMPLOYEE where EMPLOYEEID = :id", id));
            Assert.Equal(9000d, Scalar<double>("select SALARY from EMPLOYEE where EMPLOYEEID = :id", id));

            service.Delete(id);
            // The type returned for count(*) depends on the provider, so the value is read as
            // object and converted to long.
            Assert.Equal(0L, System.Convert.ToInt64(Scalar<object>("select count(*) from EMPLOYEE where EMPLOYEEID = :id", id)));
        }

        [Theory]
        [MemberData(nameof(Services))]
        public void TypesAndSalaryRangesAreReadFromTheDatabase(IEmployeeService service)
        {
            // Clears and reseeds both lookup tables so the expected lists are exact. The salary
            // ranges are deleted first, before the types they refer to.
            using (ISession session = SupportMethod.OpenISession())
            {
                session.CreateSQLQuery("delete from SALARYRANGE").ExecuteUpdate();
                session.CreateSQLQuery("delete from EMPLOYEETYPE").ExecuteUpdate();
                session.CreateSQLQuery("insert into EMPLOYEETYPE (ID, NAME) values (1, 'Bien che')").ExecuteUpdate();
                session.CreateSQLQuery("insert into EMPLOYEETYPE (ID, NAME) values (2, 'Hop dong')").ExecuteUpdate();
                session.CreateSQLQuery("insert into SALARYRANGE (EMPLOYEETYPE, SALARYRANGE) values (2, '0-4000')").ExecuteUpdate();
                session.CreateSQLQuery("insert into SALARYRANGE (EMPLOYEETYPE, SALARYRANGE) values (1, '4000-8000')").ExecuteUpdate();
            }

            Assert.Equal(new[] { "Bien che", "Hop dong" }, service.GetEmployeeTypes());
            // The range "0-4000" is stored under type 2, so Contract is expected to map to 2.
            // Temporary has no seeded range and gives an empty list.
            Assert.Equal(new[] { "0-4000" }, service.GetSalaryRange(EnumEmployeeType.Contract));
            Assert.Empty(service.GetSalaryRange(EnumEmployeeType.Temporary));
        }

        [Theory]
        [MemberData(nameof(Services))]
        public void TaxFollowsTheHalfOpenBands(IEmployeeService service)
        {
            // Bands are half-open: 3999.99 gives 0.1, 4000 and 7999.5 give 0.15, and 8000 gives
            // 0.2.
            Assert.Equal(0.1f, service.GetTax(3999.99));
            Assert.Equal(0.15f, service.GetTax(4000));
            Assert.Equal(0.15f, service.GetTax(7999.5));
            Assert.Equal(0.2f, service.GetTax(8000));
            Assert.Equal(0.25f, service.GetTax(12000));
            Assert.Equal(0.1f, service.GetTax(16000));
            Assert.Equal(0.1f, service.GetTax(0));
        }
    }
}
