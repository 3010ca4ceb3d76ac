using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PayrollUI.Tests
{
    /// <summary>
    /// Starts the program through its entry point, as a person does, on the one thread that runs
    /// every window of the tests, and drives its windows from the test thread: controls are found
    /// by name, clicks go through PerformClick, and each dialog or message box is answered by the
    /// test.
    /// </summary>
    public sealed class ProgramDriver : IDisposable
    {
        private static readonly BlockingCollection<Action> runs = new BlockingCollection<Action>();
        private static readonly Thread windows = StartWindowsThread();
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        public readonly Form Main;

        private static Thread StartWindowsThread()
        {
            Thread thread = new Thread(() => { foreach (Action run in runs.GetConsumingEnumerable()) run(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        public ProgramDriver()
        {
            runs.Add(() =>
            {
                try { typeof(FormMain).Assembly.EntryPoint.Invoke(null, null); }
                finally { ended.Set(); }
            });
            Main = WaitFor<FormMain>();
            // The main window is ready once its Load has borrowed the Leave panel, or says why not.
            Until(Main, () => Main.Controls.ContainsKey("pnlLeave") || OpenForms().Any(f => f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>Waits for the program to end by itself.</summary>
        public bool Ended(int ms = 20000)
        {
            return ended.Wait(ms);
        }

        /// <summary>Waits for an open window of type T (by type name for internal types).</summary>
        public T WaitFor<T>(string typeName = null) where T : Form
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                T form = OpenForms().OfType<T>().FirstOrDefault(f =>
                    !f.IsDisposed && f.IsHandleCreated && f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form != null) return form;
                Thread.Sleep(50);
            }
            throw new TimeoutException("No window " + (typeName ?? typeof(T).Name));
        }

        /// <summary>The open windows, read while the windows thread may change the list.</summary>
        private static Form[] OpenForms()
        {
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>Runs a check on the windows thread until it holds, as a window fills itself.</summary>
        public static void Until(Control on, Func<bool> check)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                // Mono's grid can throw while it is still filling or laying itself out: try again.
                try { if (Get(on, check)) return; }
                catch (Exception) { }
                Thread.Sleep(50);
            }
            throw new TimeoutException("The window did not come to that.");
        }

        /// <summary>Answers the message box that comes up, and returns its text.</summary>
        public string Answer(DialogResult answer)
        {
            Form box = WaitFor<Form>("MessageBoxForm");
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Invoke((Action)(() => box.DialogResult = answer));
            WaitClosed(box);
            return text;
        }

        public static void WaitClosed(Form form)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!form.IsDisposed && form.Visible && DateTime.Now < end) Thread.Sleep(50);
        }

        /// <summary>Runs an action on the program's thread and waits for it.</summary>
        public static void Do(Control on, Action action)
        {
            on.Invoke(action);
        }

        public static T Get<T>(Control on, Func<T> read)
        {
            return (T)on.Invoke(read);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            Control found = null;
            Until(root, () => (found = root.Controls.Find(name, true).FirstOrDefault()) != null);
            return (T)found;
        }

        /// <summary>
        /// Focuses and clicks a button without waiting, since a click may open a modal window;
        /// Finish waits for the whole click to be handled.
        /// </summary>
        public static IAsyncResult Click(Control root, string button)
        {
            Control b = Find<Control>(root, button);
            return root.BeginInvoke((Action)(() => { b.Focus(); ((IButtonControl)b).PerformClick(); }));
        }

        public static void Finish(Control root, IAsyncResult click)
        {
            root.EndInvoke(click);
        }

        /// <summary>Clicks a button and waits until the click has been handled.</summary>
        public static void ClickAndWait(Control root, string button)
        {
            Control b = Find<Control>(root, button);
            root.Invoke((Action)(() => { b.Focus(); ((IButtonControl)b).PerformClick(); }));
        }

        public static void SetText(Control root, string name, string text)
        {
            Control c = Find<Control>(root, name);
            root.Invoke((Action)(() => c.Text = text));
        }

        public static string Text(Control root, string name)
        {
            Control c = Find<Control>(root, name);
            return Get(root, () => c.Text);
        }

        /// <summary>The number a box shows, read back as the program reads it.</summary>
        public static double Amount(Control root, string name)
        {
            return new Payroll.Utilities().ToDouble(Text(root, name));
        }

        /// <summary>Closes what a test left open, its dialogs first, and waits for the program to end.</summary>
        public void Dispose()
        {
            foreach (Form form in OpenForms().Reverse().Where(f => f != Main && !f.IsDisposed && f.IsHandleCreated && f.Visible))
            {
                form.BeginInvoke((Action)(() => form.Close()));
                WaitClosed(form);
            }
            if (!Main.IsDisposed && Main.IsHandleCreated) Main.BeginInvoke((Action)(() => Main.Close()));
            Assert.True(Ended(), "The program did not end.");
        }
    }
}

namespace PayrollUI.Tests
{
    /// <summary>Rows that a test needs before its job, written through the data layer.</summary>
    public static class Records
    {
        public static readonly Payroll.Datasource Datasource = new Payroll.Payroll("Payroll.mdb").Datasource;

        /// <summary>Adds an employee with a last name of its own and returns the name and Id.</summary>
        public static int NewEmployee(double rate, out string lastname)
        {
            lastname = "Ui" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Payroll.Employee employee = new Payroll.Employee(Datasource);
            employee.NewEmployee(rate, "ID-" + lastname, "", "", "", lastname, "Ann", "", "", 1, 0, "", "", "", "", 0);
            string name = lastname;
            return Convert.ToInt32(employee.RetrieveEmployees().Rows.Cast<System.Data.DataRow>().Single(r => (string)r[1] == name)[3]);
        }

        /// <summary>Picks the employee in the Retrieve Employee window, as a person does.</summary>
        public static void Choose(ProgramDriver app, string lastname)
        {
            IAsyncResult click = ProgramDriver.Click(app.Main, "btnRetrieve");
            FormEmployees employees = app.WaitFor<FormEmployees>();
            SelectRow(employees, "grdEmployees", lastname);
            ProgramDriver.Click(employees, "btnRetrieve");
            ProgramDriver.Finish(app.Main, click);
        }

        /// <summary>Makes current the first cell of a grid that shows the text, once the grid shows it.</summary>
        public static void SelectRow(Control form, string grid, string text)
        {
            DataGridView g = ProgramDriver.Find<DataGridView>(form, grid);
            ProgramDriver.Until(form, () =>
            {
                for (int i = 0; i < g.RowCount; i++)
                    for (int j = 0; j < g.ColumnCount; j++)
                        if (g.Columns[j].Visible && Convert.ToString(g[j, i].FormattedValue) == text)
                        {
                            g.CurrentCell = g[j, i];
                            return true;
                        }
                return false;
            });
        }
    }
}
