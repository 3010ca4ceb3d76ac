/*
 * Drives the program's main window to check the Deductions and Leave panels. Each test adds its
 * own employee through the data layer, picks it in the program, and works each dialog by clicking
 * its buttons and answering its message boxes. It then checks both what the window shows and what
 * the data layer reads back. A click that opens a modal window is started with Click, the window
 * is awaited and filled, and Finish then waits for the main window's handler to return, so the
 * steps run in order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PayrollUI.Tests.ProgramDriver;

namespace PayrollUI.Tests
{
    /// <summary>The Deductions and Leave panels that the main window borrows.</summary>
    public class PanelJobTests
    {
        /// <summary>
        /// A percentage deduction of 10 and an amount deduction of 50, each made, renamed and
        /// valued through its own buttons, are taken off a gross of 1,000.
        /// </summary>
        [Fact]
        public void DeductionsOfBothKindsAreMadeRenamedAndValued()
        {
            string last;
            // A rate of 10 with the 100 regular hours typed below gives the gross of 1,000 checked
            // at the end.
            Records.NewEmployee(10, out last);
            // Reads the database directly, so each rename can be checked apart from what the
            // window shows.
            Payroll.Payslip payslip = new Payroll.Payslip(Records.Datasource);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                SetText(app.Main, "txtRegHours", "100");
                ClickAndWait(app.Main, "btn1");
                // Type 0 is the percentage kind, reached through the Tax buttons, and type 1 the
                // amount kind, reached through the Deduc buttons; every button name below is built
                // from Buttons.
                foreach (var kind in new[] { new { Type = 0, Buttons = "Tax", Value = "10" }, new { Type = 1, Buttons = "Deduc", Value = "50" } })
                {
                    // A Guid in N form gives a name no earlier run has used, so the duplicate
                    // check below meets only this test's deduction.
                    string name = kind.Buttons + Guid.NewGuid().ToString("N");
                    // The click is not waited for, because its handler stays inside the modal
                    // FormDeduction until OK closes it; Finish then waits for the handler to
                    // return.
                    IAsyncResult click = Click(app.Main, "btnNew" + kind.Buttons);
                    FormDeduction made = app.WaitFor<FormDeduction>();
                    SetText(made, "txtDeduction", name);
                    Click(made, "btnOk");
                    Finish(app.Main, click);

                    click = Click(app.Main, "btnEdit" + kind.Buttons);
                    FormEditDeduction edit = app.WaitFor<FormEditDeduction>();
                    // The edit dialog starts on the deduction just made, so the rename below
                    // applies to it.
                    Assert.Equal(name, Text(edit, "txtCurrentName"));
                    SetText(edit, "txtNewName", name + "X");
                    Click(edit, "btnOk");
                    Finish(app.Main, click);
                    // Exactly one row under the new name and the same type shows that the rename
                    // reached the database.
                    Assert.Equal(1, payslip.DeductionExists(name + "X", kind.Type).Rows.Count);

                    click = Click(app.Main, "btn" + kind.Buttons + "Value");
                    FormDeducValue value = app.WaitFor<FormDeducValue>();
                    Assert.Equal(name + "X", Text(value, "txtDescription"));
                    SetText(value, "txtValue", kind.Value);
                    Click(value, "btnOk");
                    Finish(app.Main, click);

                    // A second deduction of the same name and kind is refused.
                    click = Click(app.Main, "btnNew" + kind.Buttons);
                    made = app.WaitFor<FormDeduction>();
                    SetText(made, "txtDeduction", name + "X");
                    Click(made, "btnOk");
                    Assert.Contains("exists", app.Answer(DialogResult.OK));
                    // After the refusal the dialog is still open, so the test closes it before the
                    // outer click can finish.
                    Do(made, () => made.Close());
                    Finish(app.Main, click);
                }
                // A blank new name is refused.
                IAsyncResult blank = Click(app.Main, "btnEditTax");
                FormEditDeduction rename = app.WaitFor<FormEditDeduction>();
                // OK is pressed with no new name typed, which the dialog refuses with a message.
                Click(rename, "btnOk");
                Assert.Equal("Please enter a description.", app.Answer(DialogResult.OK));
                Do(rename, () => rename.Close());
                Finish(app.Main, blank);

                // Total then gives gross 100 x 10 = 1,000, deductions 10 percent of 1,000 plus 50
                // = 150, and net 1,000 - 150 = 850.
                ClickAndWait(app.Main, "btn0");
                ClickAndWait(app.Main, "btnTotal");
                Assert.Equal(1000, Amount(app.Main, "txtGrossPay"));
                Assert.Equal(150, Amount(app.Main, "txtDeduction"));
                Assert.Equal(850, Amount(app.Main, "txtNetPay"));
            }
        }

        [Fact]
        public void SickAndVacationLeaveAreAddedEditedAndDeleted()
        {
            string last;
            // The Id is kept to read the leave rows back through the data layer after the program
            // has ended.
            int id = Records.NewEmployee(10, out last);
            Payroll.Leave leave = new Payroll.Leave(Records.Datasource);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                ClickAndWait(app.Main, "btn2");
                // The Leave panel is found inside the main window, and its buttons and grid are
                // reached through it.
                Panel panel = Find<Panel>(app.Main, "pnlLeave");
                DataGridView grid = Find<DataGridView>(panel, "grdLeave");
                // Sick leave goes first and vacation second, so vacation is the chosen kind when
                // editing and deleting below.
                foreach (var kind in new[] { new { Choice = "rbSick", Title = "Sick Leave", Date = new DateTime(2024, 3, 4) }, new { Choice = "rbVacation", Title = "Vacation Leave", Date = new DateTime(2024, 7, 1) } })
                {
                    // Checking the radio button runs on the windows thread, as any change to a
                    // control must.
                    Do(panel, () => Find<RadioButton>(panel, kind.Choice).Checked = true);
                    IAsyncResult click = Click(panel, "btnNew");
                    FormLeaveDate form = app.WaitFor<FormLeaveDate>();
                    // The dialog's title follows the chosen kind.
                    Assert.Equal(kind.Title, Get(form, () => form.Text));
                    Do(form, () => Find<DateTimePicker>(form, "dtpDate").Value = kind.Date);
                    SetText(form, "txtDays", "2");
                    SetText(form, "txtRemarks", "rest");
                    Click(form, "btnOk");
                    Finish(panel, click);
                    // The grid lists only the chosen kind: after the vacation row is added it
                    // still shows one row, not two.
                    Assert.Equal(1, Get(panel, () => grid.RowCount));
                }

                IAsyncResult edit = Click(panel, "btnEdit");
                FormLeaveDate changed = app.WaitFor<FormLeaveDate>();
                // Editing keeps the date fixed, so only days and remarks can change.
                Assert.False(Get(changed, () => Find<DateTimePicker>(changed, "dtpDate").Enabled));
                SetText(changed, "txtDays", "3");
                Click(changed, "btnOk");
                Finish(panel, edit);
                // Kind 1 holds the vacation row just edited, and column 1 of that row holds its
                // days, now 3.
                Assert.Equal(3, leave.RetrieveLeave(id, 1).Rows[0][1]);

                // Delete asks first; answering Yes removes the row and empties the grid.
                IAsyncResult delete = Click(panel, "btnDelete");
                app.Answer(DialogResult.Yes);
                Finish(panel, delete);
                Assert.Equal(0, Get(panel, () => grid.RowCount));
            }
            // Read after the program has ended: the vacation row is gone while the sick row under
            // kind 0 is kept, so delete touched only the chosen kind.
            Assert.Equal(0, leave.RetrieveLeave(id, 1).Rows.Count);
            Assert.Equal(1, leave.RetrieveLeave(id, 0).Rows.Count);
        }
    }
}
