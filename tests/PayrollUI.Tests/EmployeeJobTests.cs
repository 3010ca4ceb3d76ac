/*
 * Drives the running program through ProgramDriver and checks the results in the database through
 * Records.Datasource: a failed start, adding an employee, choosing and deleting one, and editing
 * the chosen one. A click that opens a form returns an IAsyncResult. The test then waits for that
 * form, works on it with SetText, Do and Get, and hands the result to Finish once the form has
 * closed. Answer closes a message box with the given button and returns its text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PayrollUI.Tests.ProgramDriver;

namespace PayrollUI.Tests
{
    /// <summary>Start, and the employee jobs of the main window.</summary>
    public class EmployeeJobTests
    {
        [Fact]
        public void WithTheDatabaseDownTheProgramSaysSoAndEnds()
        {
            // PGHOST is saved and restored in finally, so later tests reach the database again.
            string host = Environment.GetEnvironmentVariable("PGHOST");
            Environment.SetEnvironmentVariable("PGHOST", "/nonexistent");
            try
            {
                ProgramDriver app = new ProgramDriver();
                Assert.Equal("Unable to connect to the database.", app.Answer(DialogResult.OK));
                Assert.True(app.Ended());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PGHOST", host);
            }
        }

        [Fact]
        public void NewEmployeeIsSavedAndABlankNameIsRefused()
        {
            using (ProgramDriver app = new ProgramDriver())
            {
                // The click's result is kept and later passed to Finish, after the employee form
                // has been saved.
                IAsyncResult click = Click(app.Main, "btnNew");
                FormEmployee form = app.WaitFor<FormEmployee>();
                Click(form, "btnSave");
                // A blank name is refused with a message mentioning "name", and the form stays
                // open.
                Assert.Contains("name", app.Answer(DialogResult.OK));
                Assert.True(Get(form, () => form.Visible));

                string last = "Ui" + Guid.NewGuid().ToString("N").Substring(0, 12);
                SetText(form, "txtLastname", last);
                SetText(form, "txtFirstname", "Ben");
                // A rate typed with a thousands comma must be stored as 1234.5.
                SetText(form, "txtHourlyRate", "1,234.5");
                Do(form, () => Find<ComboBox>(form, "cboStatus").SelectedIndex = 1);
                Click(form, "btnSave");
                Finish(app.Main, click);

                System.Data.DataRow row = new Payroll.Employee(Records.Datasource).RetrieveEmployees().Rows
                    .Cast<System.Data.DataRow>().Single(r => (string)r[1] == last);
                Assert.Equal("Ben", row[2]);
                Assert.Equal(1234.5, Convert.ToDouble(row[4]));
                // Column 3 of the listing is the id; column 11 of the record takes the status
                // picked as index 1.
                Assert.Equal(1, new Payroll.Employee(Records.Datasource).RetrieveEmployee(Convert.ToInt32(row[3])).Rows[0][11]);
            }
        }

        [Fact]
        public void RetrieveEmployeePicksOneAndDeletesAnother()
        {
            string kept, gone;
            // Both employees exist before the program starts, so its lists include them.
            int keptId = Records.NewEmployee(10, out kept);
            int goneId = Records.NewEmployee(10, out gone);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, kept);
                Assert.Equal(kept + ", Ann", Text(app.Main, "txtEmployee"));
                Assert.Equal(keptId.ToString(), Text(app.Main, "lblEmpId"));

                IAsyncResult click = Click(app.Main, "btnRetrieve");
                FormEmployees employees = app.WaitFor<FormEmployees>();
                Records.SelectRow(employees, "grdEmployees", gone);
                IAsyncResult delete = Click(employees, "btnDelete");
                // The delete asks for confirmation, and Yes goes ahead.
                app.Answer(DialogResult.Yes);
                Finish(employees, delete);
                DataGridView grid = Find<DataGridView>(employees, "grdEmployees");
                // The grid is read through Get, and cell 1 holds the last name.
                Assert.DoesNotContain(gone, Get(employees, () => grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[1].Value)).ToList()));
                // Closing the list window lets the Retrieve click finish.
                Do(employees, () => employees.Close());
                Finish(app.Main, click);
            }
            Assert.Equal(0, new Payroll.Employee(Records.Datasource).RetrieveEmployee(goneId).Rows.Count);
        }

        [Fact]
        public void WhoEditsTheChosenEmployee()
        {
            string last;
            int id = Records.NewEmployee(10, out last);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                IAsyncResult click = Click(app.Main, "btnWho");
                FormEmployee form = app.WaitFor<FormEmployee>();
                Assert.Equal(last, Text(form, "txtLastname"));
                SetText(form, "txtHourlyRate", "20");
                Click(form, "btnSave");
                Finish(app.Main, click);

                // The main window takes the new rate at once.
                SetText(app.Main, "txtRegHours", "10");
                ClickAndWait(app.Main, "btnTotal");
                // 10 hours at the edited rate of 20 gives 200, so the main window uses the new
                // rate without the employee being chosen again.
                Assert.Equal(200, Amount(app.Main, "txtGrossPay"));
            }
            Assert.Equal(20, new Payroll.Employee(Records.Datasource).RetrieveRate(id));
        }
    }
}
