/*
 * Exercises the payroll data layer on the database file opened in the constructor. Employees,
 * payslips, deductions, leave and miscellaneous items are written, read back and deleted through
 * Employee, Payslip, Leave and Miscellaneous, which all share one Datasource. Employee writes run
 * on a separate thread under a comma-decimal culture, so a stored rate must not depend on the
 * culture and a failed write shows up as false. Rows are told apart by random surnames, random
 * deduction names and high random employee ids. After each delete, the checks confirm that the
 * related rows went as well.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Payroll;
using Xunit;

namespace PayrollTests
{
    /// <summary>
    /// The data layer's jobs on the Access stand-in. Each test works on its own employee id, names
    /// and dates, so the tests need nothing from each other or from the data already there.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Every helper object below is built on this one Datasource, so all of them work through
        /// the connection that the constructor opened.
        /// </summary>
        private readonly Datasource ds;
        private readonly Payslip payslip;
        private readonly Leave leave;
        private readonly Miscellaneous misc;

        public DataLayerTests()
        {
            // xUnit makes a new instance of the class for each test, so each test opens its own
            // Payroll on the file.
            Payroll.Payroll payroll = new Payroll.Payroll("Payroll.mdb");
            // Without a connection every query would end in a MessageBox.
            Assert.True(payroll.Connected);
            ds = payroll.Datasource;
            payslip = new Payslip(ds);
            leave = new Leave(ds);
            misc = new Miscellaneous(ds);
        }

        /// <summary>An employee id far above any the database hands out.</summary>
        private static int NewEmpId()
        {
            // Keeps the low 30 bits of a random hash and sets bit 30, so the id always lies in
            // 1073741824..2147483647. A hash of 0 gives 1073741824, and a hash of -1 gives
            // 2147483647.
            return (Guid.NewGuid().GetHashCode() & 0x3FFFFFFF) | 0x40000000;
        }

        /// <summary>
        /// Builds the item table for NewMiscellaneous from name and amount arguments that must come
        /// in pairs: Items("Bonus", 100.0, "Meal", 20.5) gives two rows, and Items() gives an empty
        /// table.
        /// </summary>
        private static DataTable Items(params object[] pairs)
        {
            DataTable t = new DataTable();
            t.Columns.Add("MiscData");
            t.Columns.Add("Amount", typeof(double));
            for (int i = 0; i < pairs.Length; i += 2) t.Rows.Add(pairs[i], pairs[i + 1]);
            return t;
        }

        /// <summary>
        /// Runs a write under a culture whose decimal mark is a comma, on a thread of its own, since
        /// a failed write waits at the data layer's MessageBox: true when it ended and succeeded.
        /// </summary>
        private static bool UnderDecimalComma(Func<bool> write)
        {
            bool done = false;
            // Setting the culture inside the new thread leaves the test thread's culture
            // untouched.
            Thread thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                done = write();
            });
            // As a background thread, a write left waiting at a MessageBox does not keep the test
            // process alive.
            thread.IsBackground = true;
            thread.Start();
            // Join waits up to 20 seconds. On a timeout the result is false whatever done holds,
            // and otherwise it is whatever write returned.
            return thread.Join(20000) && done;
        }

        [Fact]
        public void EmployeeIsAddedEditedListedAndDeletedWithItsRecords()
        {
            Employee employee = new Employee(ds);
            string last = "Test" + Guid.NewGuid().ToString("N");
            // The final 0 makes this an addition; passing an existing id, as further down, edits
            // that employee instead.
            Assert.True(UnderDecimalComma(() => employee.NewEmployee(10.5, "E1", "S1", "T1", "B1", last, "Ann", "M", "01/02/1980", 1, 0, "Street 1", "Town", "555", "", 0)));
            DataRow listed = employee.RetrieveEmployees().Rows.Cast<DataRow>().Single(r => (string)r["Lastname"] == last);
            int id = (int)listed["Id"];
            // A rate written under the comma culture must read back unchanged.
            Assert.Equal(10.5, employee.RetrieveRate(id));
            Assert.True(UnderDecimalComma(() => employee.NewEmployee(12.25, "E2", "S1", "T1", "B1", last, "Anna", "M", "01/02/1980", 1, 1, "Street 2", "Town", "555", "", id)));
            DataRow row = employee.RetrieveEmployee(id).Rows[0];
            Assert.Equal("E2", row["IdNum"]);
            Assert.Equal("Anna", row["Firstname"]);
            Assert.Equal("Street 2", row["Address1"]);
            // Assert.Equal compares the boxed values, so the column must come back as an Int32 1;
            // another integer type would not be equal.
            Assert.Equal(1, row["Status"]);
            Assert.Equal(12.25, employee.RetrieveRate(id));

            DateTime d = new DateTime(2001, 3, 15);
            // One leave, one payslip and one deduction value are tied to the employee so that the
            // delete can be seen to remove them too.
            Assert.True(leave.NewLeave(id, 1, d, 2, "", false));
            Assert.True(payslip.SavePayslip(id, d, 40, 0, 1, 0, 1, 0, 0, 12.25, false));
            Assert.True(payslip.DeducValue(id, 1, 1, 5, d));
            Assert.True(employee.DeleteEmployee(id));
            Assert.Equal(0, employee.RetrieveEmployee(id).Rows.Count);
            Assert.Equal(0, leave.RetrieveLeave(id, 1).Rows.Count);
            Assert.False(payslip.PayslipExists(id, d));
            // Given a deduction id, RetrieveValues returns a single double, 0.0 when no value row
            // is left.
            Assert.Equal(0.0, payslip.RetrieveValues(id, 1, 1, d));
        }

        [Fact]
        public void PayslipIsSavedUpdatedFoundRetrievedAndDeleted()
        {
            int emp = NewEmpId();
            DateTime d = new DateTime(2002, 6, 30);
            // The final false saves a new payslip; the call below with true updates the payslip
            // for the same employee and date.
            Assert.True(payslip.SavePayslip(emp, d, 40, 2, 1.5, 1, 2, 8, 0, 10, false));
            Assert.True(payslip.PayslipExists(emp, d));
            // The date must match exactly, so the next day finds nothing.
            Assert.False(payslip.PayslipExists(emp, d.AddDays(1)));
            Assert.True(payslip.SavePayslip(emp, d, 38, 3, 1.25, 0.5, 2.5, 4, 8, 11.5, true));
            Assert.Equal(d, payslip.PayslipDates(emp).Rows[0][0]);
            object[] values = payslip.RetrievePayslip(emp, d).Rows[0].ItemArray;
            // The row holds doubles in query order, which swaps the third and fourth saved values:
            // 1.25 and 0.5 were passed in, and 0.5 and 1.25 come back.
            Assert.Equal(new object[] { 38.0, 3.0, 0.5, 1.25, 2.5, 4.0, 8.0, 11.5 }, values);

            Assert.True(payslip.DeducValue(emp, 1, 1, 4.5, d));
            // Deleting the payslip also clears that date's deduction values, so the lookup below
            // gives 0.0.
            Assert.True(payslip.DeletePayslip(emp, d));
            Assert.False(payslip.PayslipExists(emp, d));
            Assert.Equal(0.0, payslip.RetrieveValues(emp, 1, 1, d));
            // One without deduction values is deleted all the same.
            Assert.True(payslip.SavePayslip(emp, d.AddDays(1), 40, 0, 1, 0, 1, 0, 0, 10, false));
            Assert.True(payslip.DeletePayslip(emp, d.AddDays(1)));
        }

        [Fact]
        public void DeductionsAreAddedRenamedListedAndTheirValuesStoredReadAndCleared()
        {
            string name = "Ded" + Guid.NewGuid().ToString("N"), renamed = name + "x";
            int emp = NewEmpId();
            DateTime d = new DateTime(2003, 9, 10);
            // The second argument is the deduction type; the lookups below only match when both
            // name and type agree.
            Assert.True(payslip.NewDeduction(name, 2));
            int id = payslip.DeductionId(name);
            Assert.Equal(id, payslip.DeductionExists(name, 2).Rows[0]["Id"]);
            Assert.Equal(0, payslip.DeductionExists(name, 1).Rows.Count);
            // Renaming keeps the id, so the listing and the type lookup find it under the new
            // name.
            Assert.True(payslip.EditDeduction(id, renamed));
            Assert.Contains(payslip.RetrieveDeductions(2).Rows.Cast<DataRow>(), r => (int)r["Id"] == id && (string)r["Deduction"] == renamed);
            Assert.Equal(2, payslip.DeductionType(renamed));

            // Stored under type 2, so listing type 2 values for the employee and date returns it.
            Assert.True(payslip.DeducValue(emp, 2, id, 125.75, d));
            DataRow value = payslip.RetrieveValues(emp, 2, d).Rows.Cast<DataRow>().Single();
            // The value row holds the deduction's current name followed by the amount.
            Assert.Equal(new object[] { renamed, 125.75 }, value.ItemArray);
            Assert.Equal(125.75, payslip.RetrieveValues(emp, 2, id, d));
            // Clears every deduction value of the employee on that date.
            Assert.True(payslip.DelDeducValues(emp, d));
            Assert.Equal(0, payslip.RetrieveValues(emp, 2, d).Rows.Count);
            Assert.Equal(0.0, payslip.RetrieveValues(emp, 2, id, d));

            // The deduction is removed with raw SQL; the ? placeholder is bound to id.
            ds.ExecSQL("DELETE FROM Deductions WHERE Id = ?", id);
        }

        [Fact]
        public void LeaveIsAddedEditedListedAndDeleted()
        {
            int emp = NewEmpId();
            DateTime d = new DateTime(2004, 4, 12);
            Assert.True(leave.NewLeave(emp, 2, d, 3, "Flu", false));
            // True edits the leave with the same employee, type and date instead of adding one, so
            // a single row remains.
            Assert.True(leave.NewLeave(emp, 2, d, 5, "Flu, longer", true));
            DataRow row = leave.RetrieveLeave(emp, 2).Rows.Cast<DataRow>().Single();
            // The row holds date, days as an Int32, and reason.
            Assert.Equal(new object[] { d, 5, "Flu, longer" }, row.ItemArray);
            Assert.Equal(0, leave.RetrieveLeave(emp, 1).Rows.Count);
            Assert.True(leave.DeleteLeave(emp, d));
            Assert.Equal(0, leave.RetrieveLeave(emp, 2).Rows.Count);
        }

        [Fact]
        public void MiscellaneousItemsAreAddedReplacedAndDeleted()
        {
            int emp = NewEmpId();
            DateTime d = new DateTime(2005, 2, 1), d2 = new DateTime(2005, 8, 1);
            // True adds a new dated entry, and false replaces the items stored for that date.
            Assert.True(misc.NewMiscellaneous(true, emp, d, Items("Bonus", 100.0, "Meal", 20.5)));
            // Called with the employee alone, RetrieveMisc lists dates; with a date added, it
            // lists that date's items.
            Assert.Equal(d, misc.RetrieveMisc(emp).Rows.Cast<DataRow>().Single()[0]);
            Assert.Equal(2, misc.RetrieveMisc(emp, d).Rows.Count);
            Assert.True(misc.NewMiscellaneous(false, emp, d, Items("Tips", 7.25)));
            DataRow item = misc.RetrieveMisc(emp, d).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Tips", 7.25 }, item.ItemArray);
            // Replacing with an empty table removes every item of the date.
            Assert.True(misc.NewMiscellaneous(false, emp, d, Items()));
            Assert.Equal(0, misc.RetrieveMisc(emp).Rows.Count);
            // A date whose header has no items takes new ones.
            Assert.True(misc.NewMiscellaneous(true, emp, d, Items()));
            Assert.True(misc.NewMiscellaneous(false, emp, d, Items("Tips", 7.25)));
            Assert.Equal("Tips", misc.RetrieveMisc(emp, d).Rows.Cast<DataRow>().Single()[0]);
            Assert.True(misc.NewMiscellaneous(false, emp, d, Items()));

            Assert.True(misc.NewMiscellaneous(true, emp, d, Items("Bonus", 1.0)));
            Assert.True(misc.NewMiscellaneous(true, emp, d2, Items("Bonus", 2.0)));
            // One of the employee's header ids is read before the delete, so the item count
            // afterwards has an id to look for.
            object header = ds.ExecScalar("SELECT MAX(Id) FROM Miscellaneous WHERE EmployeeId = ?", emp);
            Assert.True(misc.DelEmployeeMisc(emp));
            Assert.Equal(0, misc.RetrieveMisc(emp).Rows.Count);
            // ExecScalar returns object, and Convert.ToInt32 accepts whichever integer type
            // COUNT(*) comes back as.
            Assert.Equal(0, Convert.ToInt32(ds.ExecScalar("SELECT COUNT(*) FROM MiscValues WHERE MiscId = ?", header)));
        }
    }
}
