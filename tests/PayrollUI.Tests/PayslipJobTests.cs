/*
 * Runs the main window's payslip jobs end to end. Helpers first write an employee, two deductions,
 * payslips and a misc item through the data layer. A test then opens the program, picks the
 * employee and runs a job by clicking buttons and answering message boxes. It checks the figures
 * on screen, in the database, in a printed PDF or in an exported file. Deductions and employees
 * get fresh Guid names, so a test finds its own rows and columns among whatever else the shared
 * database holds.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static PayrollUI.Tests.ProgramDriver;

namespace PayrollUI.Tests
{
    /// <summary>The payslip jobs of the main window: total, save, retrieve, misc items and print.</summary>
    public class PayslipJobTests
    {
        /// <summary>
        /// Data-layer access used both to seed payslips and to read back what the program wrote;
        /// xUnit makes a new instance of the class for each test.
        /// </summary>
        private readonly Payroll.Payslip payslip = new Payroll.Payslip(Records.Datasource);

        /// <summary>
        /// Rate 10: (40 regular + 8 holiday + 8 vacation) x 10 + 5 x 15 + 2 x 20 + 100 misc = 775
        /// gross; 10 percent of it and 50 deducted; 647.50 net.
        /// </summary>
        private int EmployeeWithPayslip(DateTime d, out string lastname)
        {
            string tax, loan;
            // Callers of this helper do not need the deduction names, so they are dropped.
            return EmployeeWithPayslips(out lastname, out tax, out loan, d);
        }

        /// <summary>The payslip above on each date, with 10 regular hours less on each later one.</summary>
        private int EmployeeWithPayslips(out string lastname, out string tax, out string loan, params DateTime[] dates)
        {
            // Rate 10 is the hourly rate behind every figure in the summary above.
            int id = Records.NewEmployee(10, out lastname);
            tax = "Tax" + Guid.NewGuid().ToString("N");
            loan = "Loan" + Guid.NewGuid().ToString("N");
            // Kind 0 is the percentage deduction and kind 1 the amount deduction, given 10 and 50
            // below.
            payslip.NewDeduction(tax, 0);
            payslip.NewDeduction(loan, 1);
            for (int i = 0; i < dates.Length; i++)
            {
                // Regular hours fall by 10 on each later date: 40, then 30. For the second date,
                // (30 + 8 + 8) x 10 + 75 + 40 + 100 gives 675 gross, 67.50 + 50 deducted and
                // 557.50 net.
                payslip.SavePayslip(id, dates[i], 40 - 10 * i, 5, 15, 2, 20, 8, 8, 10, false);
                // Deduction values are set for each date, so each payslip carries its own.
                payslip.DeducValue(id, 0, payslip.DeductionId(tax), 10, dates[i]);
                payslip.DeducValue(id, 1, payslip.DeductionId(loan), 50, dates[i]);
                // One misc item: a description, Allowance, and an amount of 100, in two unnamed
                // columns.
                DataTable items = new DataTable();
                items.Columns.Add();
                items.Columns.Add();
                items.Rows.Add("Allowance", 100);
                new Payroll.Miscellaneous(Records.Datasource).NewMiscellaneous(true, id, dates[i], items);
            }
            return id;
        }

        [Fact]
        public void TotalGivesGrossDeductionsAndNet()
        {
            string last;
            // Saved for today, so choosing the employee loads it without picking a date.
            EmployeeWithPayslip(DateTime.Today, out last);
            using (ProgramDriver app = new ProgramDriver())
            {
                // Choosing the employee loads today's payslip and totals it.
                Records.Choose(app, last);
                Assert.Equal(775, Amount(app.Main, "txtGrossPay"));
                // 127.5 is 10 percent of 775, that is 77.5, plus the fixed 50.
                Assert.Equal(127.5, Amount(app.Main, "txtDeduction"));
                Assert.Equal(647.5, Amount(app.Main, "txtNetPay"));

                SetText(app.Main, "txtVacHours", "0");
                ClickAndWait(app.Main, "btnTotal");
                // Clearing 8 vacation hours at rate 10 drops gross by 80, to 695, and the
                // percentage part of the deductions follows it to 69.5.
                Assert.Equal(695, Amount(app.Main, "txtGrossPay"));
                Assert.Equal(69.5 + 50, Amount(app.Main, "txtDeduction"));
            }
        }

        [Fact]
        public void SaveWritesANewPayslipThenOverwritesIt()
        {
            string last;
            // A bare employee, so the first save finds no payslip for today.
            int id = Records.NewEmployee(10, out last);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                SetText(app.Main, "txtRegHours", "40");
                IAsyncResult save = Click(app.Main, "btnSave");
                // The first box, which mentions review, asks whether to go on; Yes lets the save
                // run.
                Assert.Contains("review", app.Answer(DialogResult.Yes));
                Assert.Equal("New payslip saved.", app.Answer(DialogResult.OK));
                Finish(app.Main, save);

                SetText(app.Main, "txtRegHours", "30");
                save = Click(app.Main, "btnSave");
                // A payslip for the same day already exists, so Save asks before replacing it; the
                // next box is answered Yes without its text being checked.
                Assert.Contains("already exists", app.Answer(DialogResult.Yes));
                app.Answer(DialogResult.Yes);
                Assert.Equal("New payslip saved.", app.Answer(DialogResult.OK));
                Finish(app.Main, save);
            }
            // There is still one payslip date, and its first column holds 30 regular hours, so the
            // second save replaced the first instead of adding another.
            Assert.Equal(1, payslip.PayslipDates(id).Rows.Count);
            Assert.Equal(30.0, payslip.RetrievePayslip(id, DateTime.Today).Rows[0][0]);
        }

        [Fact]
        public void RetrievePayslipLoadsTheChosenOneAndDeleteRemovesAnother()
        {
            string last;
            // Two dates: kept has the full payslip and gone a one-hour one, so the grid has two
            // rows, told apart by their long dates.
            DateTime kept = new DateTime(2025, 1, 15), gone = new DateTime(2025, 1, 31);
            int id = EmployeeWithPayslip(kept, out last);
            payslip.SavePayslip(id, gone, 1, 0, 0, 0, 0, 0, 0, 10, false);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                IAsyncResult click = Click(app.Main, "btnRetrievePayslip");
                FormPayslips form = app.WaitFor<FormPayslips>();
                // Rows are picked by the text the grid shows, which is the date in long form.
                Records.SelectRow(form, "grdPayslip", gone.ToLongDateString());
                IAsyncResult delete = Click(form, "btnDelete");
                app.Answer(DialogResult.Yes);
                // The delete runs in the still-open list window, so it is finished on that window,
                // not the main one.
                Finish(form, delete);
                Records.SelectRow(form, "grdPayslip", kept.ToLongDateString());
                Click(form, "btnRetrieve");
                // Finishing the main window's click waits for the whole retrieve job before the
                // figures are read.
                Finish(app.Main, click);

                Assert.Equal(775, Amount(app.Main, "txtGrossPay"));
                // Both the loaded figures and the date picker follow the chosen payslip.
                Assert.Equal(kept, Get(app.Main, () => Find<DateTimePicker>(app.Main, "dtpPayslip").Value.Date));
            }
            // Read straight from the database: the deleted payslip is gone.
            Assert.False(payslip.PayslipExists(id, gone));
        }

        /// <summary>
        /// Choosing a date with a saved payslip loads it; another date gives a blank payslip that
        /// Save writes as a new one. Mono never raises CloseUp, so it is raised as Windows does
        /// when the drop-down closes.
        /// </summary>
        [Fact]
        public void ChoosingThePayslipDateLoadsItsPayslipOrABlankOne()
        {
            string last;
            DateTime saved = new DateTime(2025, 3, 15), blank = new DateTime(2025, 3, 31);
            int id = EmployeeWithPayslip(saved, out last);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                DateTimePicker picker = Find<DateTimePicker>(app.Main, "dtpPayslip");
                System.Reflection.MethodInfo closeUp = typeof(DateTimePicker).GetMethod("OnCloseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // Value is set and OnCloseUp raised in the same call on the windows thread, so the
                // handler sees the new date.
                Action<DateTime> choose = d => Do(app.Main, () => { picker.Value = d; closeUp.Invoke(picker, new object[] { EventArgs.Empty }); });

                choose(saved);
                Assert.Equal(775, Amount(app.Main, "txtGrossPay"));
                choose(blank);
                // There is no payslip on that date, so the boxes clear and gross reads 0.
                Assert.Equal(0, Amount(app.Main, "txtGrossPay"));
                SetText(app.Main, "txtRegHours", "20");
                IAsyncResult save = Click(app.Main, "btnSave");
                // Saving on the blank date asks the same review question as a first save.
                Assert.Contains("review", app.Answer(DialogResult.Yes));
                Assert.Equal("New payslip saved.", app.Answer(DialogResult.OK));
                Finish(app.Main, save);
            }
            // Two dates now: the one seeded and the blank one, which holds 20 regular hours.
            Assert.Equal(2, payslip.PayslipDates(id).Rows.Count);
            Assert.Equal(20.0, payslip.RetrievePayslip(id, blank).Rows[0][0]);
        }

        [Fact]
        public void MiscItemsWithCommissionAreSavedAndTotalled()
        {
            string last;
            // No payslip is seeded, so gross comes from the commission alone.
            int id = Records.NewEmployee(10, out last);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                IAsyncResult click = Click(app.Main, "btnMisc");
                FormMisc misc = app.WaitFor<FormMisc>();
                // Save with no items on a date that has none writes nothing.
                ClickAndWait(misc, "btnSave");
                // Zero rows for the employee shows that the empty save wrote nothing.
                Assert.Equal(0, new Payroll.Miscellaneous(Records.Datasource).RetrieveMisc(id).Rows.Count);
                IAsyncResult add = Click(misc, "btnCommission");
                FormCommission commission = app.WaitFor<FormCommission>();
                SetText(commission, "txtSales", "1000");
                // rBtn5 is the rate that gives the 5% in the stored text checked below.
                Do(commission, () => Find<RadioButton>(commission, "rBtn5").Checked = true);
                // Sales changed after the rate was picked, typed with a separator.
                SetText(commission, "txtSales", "2,000");
                Click(commission, "btnOk");
                Finish(misc, add);
                ClickAndWait(misc, "btnSave");
                Do(misc, () => misc.Close());
                Finish(app.Main, click);

                // 100 is 5 percent of 2,000, so the rate was applied to the sales as last typed,
                // separator and all; with no hours, gross equals the misc amount.
                Assert.Equal(100, Amount(app.Main, "txtMiscAmount"));
                Assert.Equal(100, Amount(app.Main, "txtGrossPay"));
            }
            DataTable items = new Payroll.Miscellaneous(Records.Datasource).RetrieveMisc(id, DateTime.Today);
            // The stored description is compared character for character, including the spacing
            // inside the sales figure.
            Assert.Equal("5% Commission (Sales: 2, 000.00)", items.Rows[0][0]);
            Assert.Equal(100.0, items.Rows[0][1]);
        }

        [Fact]
        public void PrintEndsInAPdfWithThePayslipsFigures()
        {
            // PAYROLL_PDF_DIR names the folder where the printed PDF is looked for.
            string last, pdfs = Environment.GetEnvironmentVariable("PAYROLL_PDF_DIR");
            EmployeeWithPayslip(DateTime.Today, out last);
            // Taken one second early, so a PDF written right away still counts as newer.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                IAsyncResult click = Click(app.Main, "btnPrint");
                // Print shows a message box first; it is answered OK before FormPrint appears.
                app.Answer(DialogResult.OK);
                FormPrint print = app.WaitFor<FormPrint>();
                // The print window shows the same net pay as the main window.
                Assert.Equal(Text(app.Main, "txtNetPay"), Text(print, "txtNetPay"));
                ClickAndWait(print, "btnPrint");
                Do(print, () => print.Close());
                Finish(app.Main, click);
            }
            FileInfo pdf = null;
            // Looks up to 100 times, 200 milliseconds apart, about 20 seconds in all, for a PDF
            // written since start; if none comes, pdf stays null and reading its path fails the
            // test.
            for (int i = 0; i < 100 && pdf == null; i++, Thread.Sleep(200))
                pdf = new DirectoryInfo(pdfs).GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTime > start);
            Thread.Sleep(500);
            // pdftotext with -layout keeps the page's columns, and - as the output sends the text
            // to standard output, where it is read whole.
            System.Diagnostics.Process text = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "-layout \"" + pdf.FullName + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string printed = text.StandardOutput.ReadToEnd();
            // The name is printed as last name, a comma, then first name; the helper gives every
            // employee the first name Ann.
            Assert.Contains(last + ", Ann", printed);
            // The gross, deductions and net of the seeded payslip, printed with two decimals.
            Assert.Contains("775.00", printed);
            Assert.Contains("127.50", printed);
            Assert.Contains("647.50", printed);
        }
    

        [Fact]
        public void ExportWritesEachPayslipAsTheMainWindowTotalsIt()
        {
            // A fresh file in the temp folder, so the export never meets an earlier one.
            string last, tax, loan, file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            DateTime[] dates = { new DateTime(2025, 2, 15), new DateTime(2025, 2, 28) };
            // Two payslips: 40 regular hours on the first date and 30 on the second.
            EmployeeWithPayslips(out last, out tax, out loan, dates);
            using (ProgramDriver app = new ProgramDriver())
            {
                Records.Choose(app, last);
                // For each date the payslip is loaded as a person does, and its gross, two
                // deductions and net are read off the main window; ToList runs all of this now,
                // before the export.
                var shown = dates.Select(d =>
                {
                    IAsyncResult click = Click(app.Main, "btnRetrievePayslip");
                    FormPayslips form = app.WaitFor<FormPayslips>();
                    Records.SelectRow(form, "grdPayslip", d.ToLongDateString());
                    Click(form, "btnRetrieve");
                    Finish(app.Main, click);
                    DataGridView grid = Find<DataGridView>(app.Main, "grdDeductions");
                    // Finds the deductions grid row whose second cell holds the name and reads its
                    // third cell as the program reads numbers.
                    Func<string, double> deduction = name => Get(app.Main, () => new Payroll.Utilities().ToDouble(grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == name).Cells[2].Value));
                    return new[] { Amount(app.Main, "txtGrossPay"), deduction(tax), deduction(loan), Amount(app.Main, "txtNetPay") };
                }).ToList();

                IAsyncResult open = Click(app.Main, "btnRetrievePayslip");
                FormPayslips payslips = app.WaitFor<FormPayslips>();
                IAsyncResult export = Click(payslips, "btnExport");
                // The export's save dialog comes from the list window's private field and is then
                // driven through Mono's private parts of FileDialog, since it is a modal window
                // with no public way to fill it.
                SaveFileDialog dialog = (SaveFileDialog)typeof(FormPayslips).GetField("saveFileDlg", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(payslips);
                Func<string, object> part = name => typeof(FileDialog).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
                // Waits up to about 10 seconds for the dialog's window to show before typing in
                // it.
                for (int i = 0; i < 100 && !((Form)part("form")).Visible; i++) Thread.Sleep(100);
                Do(payslips, () => { ((Control)part("fileNameComboBox")).Text = file; ((Button)part("openSaveButton")).PerformClick(); });
                Finish(payslips, export);
                Do(payslips, () => payslips.Close());
                Finish(app.Main, open);

                // The export is tab-separated text, one line per row, whatever its extension.
                string[][] rows = File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray();
                // Columns are found by their header text; the deduction columns are headed by the
                // Guid names, so only this test's can match.
                int[] columns = { Array.IndexOf(rows[0], "Gross Pay"), Array.IndexOf(rows[0], tax), Array.IndexOf(rows[0], loan), Array.IndexOf(rows[0], "Net Pay") };
                // A header, two payslips and a total row.
                Assert.Equal(4, rows.Length);
                for (int i = 0; i < 2; i++)
                {
                    // Each payslip row starts with its date in short form, so its place in the
                    // file does not matter.
                    string[] row = rows.Single(r => r[0] == dates[i].ToShortDateString());
                    Assert.Equal(shown[i], columns.Select(c => Convert.ToDouble(row[c])).ToArray());
                }
                // The last row sums both payslips column by column: gross 775 + 675 = 1,450 and
                // net 647.50 + 557.50 = 1,205.
                Assert.Equal(Enumerable.Range(0, 4).Select(c => shown[0][c] + shown[1][c]).ToArray(), columns.Select(c => Convert.ToDouble(rows[3][c])).ToArray());
            }
        }
    }
}
