/*
 * Exercises the PayrollLib data layer on an empty database. The constructor opens a temporary file
 * through Payroll and runs the schema script PayrollLib.sql; Dispose closes the connection and
 * deletes the file, and xUnit's instance per test gives every test a database of its own. Results
 * are compared as text, with fields joined by "|" through Col and Row, which also fixes the column
 * order of each query. Some writes run under a comma-decimal culture to show that stored numbers
 * do not depend on it. The last test checks that Datasource reports failures as 0, null or an
 * empty table.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace PayrollLib.Tests
{
    /// <summary>
    /// Each test runs on a new temporary database file made from PayrollLib.sql.
    /// </summary>
    public class PayrollLibTests : IDisposable
    {
        /// <summary>
        /// D2 is earlier than D1. PayslipDates is checked to list D1 before D2, and RetrieveLeave
        /// to list D2 before D1.
        /// </summary>
        static readonly DateTime D1 = new DateTime(2024, 3, 15), D2 = new DateTime(2024, 1, 31);
        /// <summary>
        /// GetTempFileName creates an empty file, which the connection string below then names as
        /// the database.
        /// </summary>
        readonly string file = Path.GetTempFileName();
        readonly Datasource ds;
        readonly Employee employee;
        readonly Payslip payslip;

        public PayrollLibTests()
        {
            // A Payroll that cannot open its data source throws, as the failure test shows.
            ds = new Payroll("Data Source=" + file).Datasource;
            // The whole schema script is read from the test assembly's base directory and run in
            // one ExecSql call.
            ds.ExecSql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PayrollLib.sql")));
            employee = new Employee(ds);
            payslip = new Payslip(ds);
        }

        public void Dispose()
        {
            // The file is deleted only after the connection is closed.
            ds.CloseDatabase();
            File.Delete(file);
        }

        int AddEmployee(string lastname)
        {
            Assert.True(employee.NewEmployee(10.5, "E1", "", "", "", lastname, "Ann", "", "", 1, 0, "", "", "", "", 0));
            // The id is taken as max(Id), which relies on each new employee getting the highest id
            // so far.
            return Convert.ToInt32(ds.ExecScalar("SELECT max(Id) FROM Employees"));
        }

        /// <summary>Runs a under a culture whose decimal mark is a comma.</summary>
        static void UnderDecimalComma(Action a)
        {
            // The old culture comes back in finally, so a failed assertion inside a does not leave
            // the comma culture for later code on the thread.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { a(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        /// <summary>
        /// Joins column c of every row, so two employees give "Abel|Young"; DBNull and empty text
        /// show as nothing between the bars.
        /// </summary>
        static string Col(DataTable t, int c) => string.Join("|", t.Rows.Cast<DataRow>().Select(r => r[c]));

        /// <summary>
        /// Joins every field of row r in column order.
        /// </summary>
        static string Row(DataTable t, int r = 0) => string.Join("|", t.Rows[r].ItemArray);

        /// <summary>
        /// Columns added without a type hold strings, so amounts such as 100 are stored as the text
        /// "100".
        /// </summary>
        static DataTable Values(params object[] pairs)
        {
            DataTable t = new DataTable();
            t.Columns.Add();
            t.Columns.Add();
            for (int i = 0; i < pairs.Length; i += 2)
                t.Rows.Add(pairs[i], pairs[i + 1]);
            return t;
        }

        [Fact]
        public void EmployeeAddEditListDelete()
        {
            int id = 0;
            // id is assigned inside the lambda so the added employee's id leaves the comma-culture
            // block.
            UnderDecimalComma(() => id = AddEmployee("Zed"));
            AddEmployee("Abel");
            Assert.Equal(10.5, employee.RetrieveRate(id));
            // Passing id edits that employee, writing the new rate under the comma culture.
            UnderDecimalComma(() => Assert.True(employee.NewEmployee(20.5, "E9", "", "", "", "Young", "Bo", "", "", 0, 1, "", "", "", "", id)));
            // Abel is listed before Young even though Abel was added after the edited employee.
            Assert.Equal("Abel|Young", Col(employee.RetrieveEmployees(), 1));
            // Every column of the edited employee in table order, with empty strings showing
            // between the bars.
            Assert.Equal(id + "|20.5|E9||||Young|Bo|||0|1||||", Row(employee.RetrieveEmployee(id)));
            Assert.Equal(20.5, employee.RetrieveRate(id));

            payslip.SavePayslip(id, D1, 80, 0, 0, 0, 0, 0, 0, 20, false);
            payslip.DeducValue(id, 0, 1, 5, D1);
            new Leave(ds).NewLeave(id, 0, D1, 1, "", false);
            Assert.True(employee.DeleteEmployee(id));
            Assert.Equal("Abel", Col(employee.RetrieveEmployees(), 1));
            // count(*) comes back as a long, hence 0L; the sum is zero only if payslips, deduction
            // values and leave are all gone.
            Assert.Equal(0L, ds.ExecScalar("SELECT (SELECT count(*) FROM Payslip) + (SELECT count(*) FROM DeducValues) + (SELECT count(*) FROM Leave)"));
            // A second delete finds no row and returns false.
            Assert.False(employee.DeleteEmployee(id));
        }

        [Fact]
        public void PayslipSaveUpdateExistsRetrieve()
        {
            int id = AddEmployee("A");
            Assert.True(payslip.SavePayslip(id, D1, 80, 2, 1.5, 0, 0, 0, 0, 10.5, false));
            Assert.True(payslip.PayslipExists(id, D1));
            Assert.False(payslip.PayslipExists(id, D2));
            Assert.True(payslip.SavePayslip(id, D1, 72, 2, 1.5, 0, 0, 8, 0, 10.5, true));
            // Updating a payslip that was never saved returns false.
            Assert.False(payslip.SavePayslip(id, D2, 72, 2, 1.5, 0, 0, 8, 0, 10.5, true));

            // The query order swaps the third and fourth saved values, 1.5 and 0.
            Assert.Equal("72|2|0|1.5|0|8|0|10.5", Row(payslip.RetrievePayslip(id, D1)));
            // Column 1 of PayslipDates is the payslip id that the id-only RetrievePayslip takes.
            int pid = Convert.ToInt32(payslip.PayslipDates(id).Rows[0][1]);
            Assert.Equal("72|2|0|1.5|0|8|0|10.5", Row(payslip.RetrievePayslip(pid)));
            Assert.Equal(10.5, payslip.RetrieveHourlyRate(id));

            UnderDecimalComma(() => Assert.True(payslip.SavePayslip(id, D2, 8, 0, 0, 0, 0, 0, 0, 12.5, false)));
            // Row 1 of the date list is the D2 payslip.
            Assert.Equal("8|0|0|0|0|0|0|12.5", Row(payslip.RetrievePayslip(Convert.ToInt32(payslip.PayslipDates(id).Rows[1][1]))));
        }

        [Fact]
        public void PayslipDatesByIdAndDeleteWithValues()
        {
            int id = AddEmployee("A");
            payslip.SavePayslip(id, D1, 80, 0, 0, 0, 0, 0, 0, 10, false);
            payslip.SavePayslip(id, D2, 80, 0, 0, 0, 0, 0, 0, 10, false);
            payslip.DeducValue(id, 0, 1, 5, D1);
            DataTable t = payslip.PayslipDates(id);
            Assert.Equal(D1.ToShortDateString() + "|" + D2.ToShortDateString(), Col(t, 0));

            // No deduction values for D2: the payslip goes all the same.
            Assert.True(payslip.DeletePayslip(id, Convert.ToInt32(t.Rows[1][1])));
            // Deleting by payslip id also clears that payslip's deduction values, which the value
            // lookup below confirms.
            Assert.True(payslip.DeletePayslip(id, Convert.ToInt32(t.Rows[0][1])));
            Assert.Equal(0, payslip.PayslipDates(id).Rows.Count);
            Assert.Equal(0, payslip.RetrieveValues(id, 0, 1, D1));
        }

        [Fact]
        public void DeductionsAndValues()
        {
            int id = AddEmployee("A");
            Assert.True(payslip.NewDeduction("Tax", 0));
            Assert.True(payslip.NewDeduction("Loan", 1));
            Assert.True(payslip.NewDeduction("Bond", 1));
            // DeductionExists matches name and type together, and column 1 holds the name.
            Assert.Equal("Tax", Col(payslip.DeductionExists("Tax", 0), 1));
            Assert.Equal(0, payslip.DeductionExists("Tax", 1).Rows.Count);
            int loan = payslip.DeductionId("Loan");
            Assert.Equal(1, payslip.DeductionType("Loan"));
            Assert.True(payslip.EditDeduction(loan, "Advance"));
            // Type 1 lists the renamed Loan as Advance and then Bond, and leaves out the type 0
            // Tax.
            Assert.Equal("Advance|Bond", Col(payslip.RetrieveDeductions(1), 1));

            Assert.True(payslip.DeducValue(id, 1, loan, 25.5, D1));
            Assert.True(payslip.DeducValue(id, 0, payslip.DeductionId("Tax"), 3, D1));
            // Only the type 1 value is listed; Tax, stored under type 0, is not.
            Assert.Equal("Advance|25.5", Row(payslip.RetrieveValues(id, 1, D1)));
            Assert.Equal(25.5, payslip.RetrieveValues(id, 1, loan, D1));
            Assert.True(payslip.DelDeducValues(id, D1));
            Assert.Equal(0, payslip.RetrieveValues(id, 1, D1).Rows.Count);
            // With nothing left to delete, the call returns false.
            Assert.False(payslip.DelDeducValues(id, D1));
        }

        [Fact]
        public void LeaveAddEditListDelete()
        {
            Leave leave = new Leave(ds);
            // Leave needs no employee row; employee 1 is used directly.
            Assert.True(leave.NewLeave(1, 2, D1, 3, "Flu", false));
            Assert.True(leave.NewLeave(1, 2, D2, 1, "Trip", false));
            // True edits the D1 leave in place, so two rows remain.
            Assert.True(leave.NewLeave(1, 2, D1, 2, "Cold", true));
            // Editing a date that has no leave returns false.
            Assert.False(leave.NewLeave(1, 2, new DateTime(2024, 5, 1), 2, "", true));
            DataTable t = leave.RetrieveLeave(1, 2);
            Assert.Equal(D2.ToShortDateString() + "|1|Trip", Row(t, 0));
            Assert.Equal(D1.ToShortDateString() + "|2|Cold", Row(t, 1));
            Assert.Equal(0, leave.RetrieveLeave(1, 0).Rows.Count);

            Assert.True(leave.DeleteLeave(1, D1));
            // Once the D1 leave is gone, deleting it again returns false.
            Assert.False(leave.DeleteLeave(1, D1));
            Assert.Equal(1, leave.RetrieveLeave(1, 2).Rows.Count);
        }

        [Fact]
        public void MiscellaneousAddReplaceDelete()
        {
            Miscellaneous misc = new Miscellaneous(ds);
            // Both pairs become value rows under one D1 entry.
            Assert.True(misc.NewMiscellaneous(true, 1, D1, Values("Bonus", 100, "Meal", 20.5)));
            Assert.Equal(D1.ToShortDateString(), Col(misc.RetrieveMisc(1), 0));
            Assert.Equal("Bonus|Meal", Col(misc.RetrieveMisc(1, D1), 0));
            Assert.True(misc.NewMiscellaneous(false, 1, D1, Values("Tips", 7)));
            Assert.Equal("Tips|7", Row(misc.RetrieveMisc(1, D1)));
            // An empty replacement removes the items, and the date drops out of the date list.
            Assert.True(misc.NewMiscellaneous(false, 1, D1, Values()));
            Assert.Equal(0, misc.RetrieveMisc(1).Rows.Count);

            // An entry without value rows takes new ones.
            Assert.True(misc.NewMiscellaneous(true, 1, D2, Values()));
            Assert.True(misc.NewMiscellaneous(false, 1, D2, Values("Tips", 7)));
            Assert.Equal("Tips|7", Row(misc.RetrieveMisc(1, D2)));

            // A new D1 entry sits beside the D2 one, so the delete below has to remove several
            // entries and their values.
            Assert.True(misc.NewMiscellaneous(true, 1, D1, Values("Bonus", 100)));
            Assert.True(misc.DelEmployeeMisc(1));
            // Every row belongs to employee 1, so both tables must end empty.
            Assert.Equal(0L, ds.ExecScalar("SELECT (SELECT count(*) FROM Miscellaneous) + (SELECT count(*) FROM MiscValues)"));
        }

        [Fact]
        public void DatasourceFailures()
        {
            // Assert.Throws needs exactly System.Exception, not a subclass.
            Assert.Throws<Exception>(() => new Payroll("Data Source=/no/such/dir/payroll.db"));
            // Failed statements are reported as 0, null or an empty table, not as exceptions.
            Assert.Equal(0, ds.ExecSql("DELETE FROM NoSuchTable"));
            Assert.Null(ds.ExecScalar("SELECT x FROM NoSuchTable"));
            Assert.Equal(0, ds.GetData("SELECT x FROM NoSuchTable").Rows.Count);
        }
    }
}
