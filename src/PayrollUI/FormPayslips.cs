/*
 * Lets the user pick, delete or export the saved payslips of one employee. The caller sets
 * EmployeeId, and Employee for display, before the form is shown, because Load fills the grid from
 * Payslip.PayslipDates using that id. Retrieve stores the chosen date and that payslip's hourly
 * rate, then closes with OK so the caller can read PayslipDate and HourlyRate. Export builds a
 * table from the grid's dates, with one column for each contribution and loan plus net and gross
 * pay, and writes it to a file. GrossPay recomputes pay from stored hours, rates and miscellaneous
 * amounts.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for managing payslips. The user can view/retrieve previous payslips or delete them.
    /// </summary>
    public class FormPayslips : Form
    {
        /* UI Controls */
        private DataGridView grdPayslip;
        private Label label1;
        private Button btnDelete;
        private Button btnRetrieve;
        private TextBox txtEmployee;
        private Button btnExport;
        private SaveFileDialog saveFileDlg;
        /// <summary>
        /// Column 0 holds the row number. Column 1 holds the long date text, which delete, retrieve
        /// and export parse back with Convert.ToDateTime.
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

        /* Private members */
        private int _empId;
        private DateTime _payslipDate;
        /// <summary>
        /// Written by Retrieve, and also by GrossPay whenever it finds a payslip row. After an
        /// export, this field therefore holds the rate of the last payslip computed.
        /// </summary>
        private double _hourlyRate;

        /* DB UI Controls */
        private readonly Payslip _payslip;
        private readonly Datasource _datasource;

        private System.ComponentModel.IContainer _components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle numberStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dateStyle = new DataGridViewCellStyle();
            this.grdPayslip = new DataGridView();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.txtEmployee = new TextBox();
            this.label1 = new Label();
            this.btnDelete = new Button();
            this.btnRetrieve = new Button();
            this.btnExport = new Button();
            this.saveFileDlg = new SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.grdPayslip)).BeginInit();
            this.SuspendLayout();
            // 
            // grdPayslip
            // 
            this.grdPayslip.AllowUserToAddRows = false;
            this.grdPayslip.AllowUserToDeleteRows = false;
            this.grdPayslip.AllowUserToResizeColumns = false;
            this.grdPayslip.AllowUserToResizeRows = false;
            this.grdPayslip.BackgroundColor = Color.White;
            this.grdPayslip.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.grdPayslip.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdPayslip.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdPayslip.Columns.AddRange(new DataGridViewColumn[] {
                this.dataGridViewTextBoxColumn4,
                this.dataGridViewTextBoxColumn5});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.LightBlue;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.grdPayslip.DefaultCellStyle = cellStyle;
            this.grdPayslip.GridColor = Color.Gainsboro;
            this.grdPayslip.Location = new Point(12, 39);
            this.grdPayslip.MultiSelect = false;
            this.grdPayslip.Name = "grdPayslip";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = Color.White;
            rowHeaderStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = Color.Black;
            rowHeaderStyle.SelectionBackColor = Color.LightBlue;
            rowHeaderStyle.SelectionForeColor = Color.Black;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.grdPayslip.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.grdPayslip.RowHeadersVisible = false;
            this.grdPayslip.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdPayslip.Size = new Size(253, 268);
            this.grdPayslip.TabIndex = 2;
            // 
            // dataGridViewTextBoxColumn4
            // 
            numberStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = numberStyle;
            this.dataGridViewTextBoxColumn4.HeaderText = "#";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 35;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 35;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dateStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dateStyle;
            this.dataGridViewTextBoxColumn5.HeaderText = "Payslip Dates";
            this.dataGridViewTextBoxColumn5.MinimumWidth = 175;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // txtEmployee
            // 
            this.txtEmployee.BackColor = Color.White;
            this.txtEmployee.BorderStyle = BorderStyle.FixedSingle;
            this.txtEmployee.Location = new Point(70, 12);
            this.txtEmployee.Name = "txtEmployee";
            this.txtEmployee.ReadOnly = true;
            this.txtEmployee.Size = new Size(197, 21);
            this.txtEmployee.TabIndex = 0;
            this.txtEmployee.TextAlign = HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 84;
            this.label1.Text = "Employee";
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.SteelBlue;
            this.btnDelete.ForeColor = Color.White;
            this.btnDelete.Location = new Point(109, 313);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnRetrieve
            // 
            this.btnRetrieve.BackColor = Color.SteelBlue;
            this.btnRetrieve.ForeColor = Color.White;
            this.btnRetrieve.Location = new Point(190, 313);
            this.btnRetrieve.Name = "btnRetrieve";
            this.btnRetrieve.Size = new Size(75, 23);
            this.btnRetrieve.TabIndex = 0;
            this.btnRetrieve.Text = "Retrieve";
            this.btnRetrieve.UseVisualStyleBackColor = false;
            this.btnRetrieve.Click += new EventHandler(this.btnRetrieve_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = Color.SteelBlue;
            this.btnExport.ForeColor = Color.White;
            this.btnExport.Location = new Point(12, 313);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(91, 23);
            this.btnExport.TabIndex = 85;
            this.btnExport.Text = "Export to Excel";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.Filter = "All Excel Files(*.xls)|*.xls";
            this.saveFileDlg.Title = "Save Payslip v1.0 File As";
            // 
            // FormPayslips
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(279, 350);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnRetrieve);
            this.Controls.Add(this.txtEmployee);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grdPayslip);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(285, 382);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(285, 382);
            this.Name = "FormPayslips";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Payslips";
            this.Load += new EventHandler(this.FormPayslips_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdPayslip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormPayslips (Datasource d)
        {
            InitializeComponent();

            _datasource = d;
            _payslip = new Payslip(_datasource);

            // Stays None unless Retrieve succeeds, so the caller can tell a plain close from a
            // pick.
            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Sets the employee id
        /// </summary>
        public int EmployeeId
        {
            // Must be set before the form loads, since Load queries payslip dates with this id.
            set { _empId = value; }
        }

        /// <summary>
        /// Sets the value of the employee textbox
        /// </summary>
        public string Employee
        {
            set { txtEmployee.Text = value; }
        }

        /// <summary>
        /// Gets the selected payslip date
        /// </summary>
        public DateTime PayslipDate
        {
            get { return _payslipDate; }
        }

        /// <summary>
        /// Gets the hourly rate of the employee of the selected payslip date
        /// </summary>
        public double HourlyRate
        {
            get { return _hourlyRate; }
        }

        /// <summary>
        /// This procedure focuses the retrieve button and loads the payslip dates.
        /// </summary>
        private void FormPayslips_Load (object sender, EventArgs e)
        {
            btnRetrieve.Focus();
            LoadPayslips();
        }

        /// <summary>
        /// This procedure fills the datagrid with payslip dates.
        /// </summary>
        private void LoadPayslips()
        {
            // Clears earlier rows so a reload after a delete starts from an empty grid and numbers
            // again from 1.
            grdPayslip.RowCount = 0;

            DataTable t = _payslip.PayslipDates(_empId);
            if ((t.Rows.Count) > 0)
            {
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    grdPayslip.Rows.Add();

                    grdPayslip[0, i].Value = i + 1;
                    // Only the date part survives as text, so any time of day in the stored value
                    // is not carried into the date passed back later.
                    grdPayslip[1, i].Value = Convert.ToDateTime(t.Rows[i][0]).ToLongDateString();
                }
            }
        }

        /// <summary>
        /// This procedure deletes the payslip date selected by the user.
        /// </summary>
        private void btnDelete_Click (object sender, EventArgs e)
        {
            // The row-count test comes first, so an empty grid shows no prompt and CurrentRow is
            // never read while no row exists.
            if ((grdPayslip.RowCount != 0) && (MessageBox.Show("Are you sure you want to delete the selected payslip date?", "Payroll 5", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                _payslip.DeletePayslip(_empId, Convert.ToDateTime(grdPayslip[1, grdPayslip.CurrentRow.Index].Value));
                // Reloads so the grid matches the stored dates after the delete.
                LoadPayslips();
            }
        }

        /// <summary>
        /// This procedure retrieves the selected payslip date and its hourly rate then closes this form.
        /// </summary>
        private void btnRetrieve_Click (object sender, EventArgs e)
        {
            if (grdPayslip.RowCount != 0)
            {
                _payslipDate = Convert.ToDateTime(grdPayslip[1, grdPayslip.CurrentRow.Index].Value);
                // Column 7 of the payslip row is the hourly rate, the same column GrossPay reads.
                _hourlyRate = Convert.ToDouble(_payslip.RetrievePayslip(_empId, Convert.ToDateTime(grdPayslip[1, grdPayslip.CurrentRow.Index].Value)).Rows[0][7]);
                // Setting OK before Close tells the caller that PayslipDate and HourlyRate are
                // filled.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// This procedure writes the listed payslips to the file the user names, as tab-separated
        /// text, one line a row, which Excel opens.
        /// </summary>
        private void btnExport_Click (object sender, EventArgs e)
        {
            // Nothing is written if the grid is empty or the dialog is cancelled.
            if ((grdPayslip.RowCount != 0) && (saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                using (StreamWriter w = new StreamWriter(saveFileDlg.FileName))
                {
                    // The header row comes out first and the totals row last, each cell joined by
                    // tabs in column order.
                    foreach (DataRow r in PayslipData().Rows)
                        w.WriteLine(string.Join("\t", r.ItemArray));
                }
            }
        }

        /// <summary>
        /// Gets a DataTable of data, which may be exported to Excel
        /// </summary>
        /// <returns>Deductions DataTable</returns>
        private DataTable PayslipData()
        {
            double sum = 0;

            // Deductions Data Table
            DataTable deductions = _payslip.RetrieveDeductions(0);   // contributions
            DataTable reductions = _payslip.RetrieveDeductions(1);   // loans
            DataTable table = new DataTable();
            // One date column, one column per contribution and loan, then net and gross. With 2
            // contributions and 1 loan, c is 6: columns 1 and 2 are contributions, 3 is the loan,
            // 4 is net pay and 5 is gross pay.
            int c = deductions.Rows.Count + reductions.Rows.Count + 3;   // no. of columns
            int dtype, did;   // deduction type, deduction id

            for (int h = 0; h < c; h++)
            {
                // Columns added without a type hold strings, so every number is stored as text and
                // parsed back in NetPay and in the totals.
                table.Columns.Add();
            }
            // Row 0 is the header, rows 1 to N are the N grid dates, and row N+1 holds the totals.
            for (int i = 0; i < (grdPayslip.Rows.Count + 2); i++)
            {
                table.Rows.Add();

                // Columns are filled left to right, which NetPay needs: it reads the deduction
                // cells of the same row, and these are already written by the time j reaches c-2.
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    // first row
                    if (i == 0)
                    {
                        // first column
                        if (j == 0)
                            table.Rows[i][j] = "Payslip Date";
                        else
                        {
                            // Columns 1 to D take the contribution names from column 1 of the
                            // deductions table.
                            if (j < deductions.Rows.Count + 1)
                                table.Rows[i][j] = deductions.Rows[j - 1][1];
                            else
                            {
                                // The next R columns take the loan names, offset past the D
                                // contributions.
                                if (j < deductions.Rows.Count + reductions.Rows.Count + 1)
                                    table.Rows[i][j] = reductions.Rows[j - deductions.Rows.Count - 1][1];
                                else
                                {
                                    if (j == deductions.Rows.Count + reductions.Rows.Count + 1)
                                        table.Rows[i][j] = "Net Pay";
                                    else
                                        table.Rows[i][j] = "Gross Pay";
                                }
                            }
                        }
                    }
                    else
                    {
                        // rows or dates
                        if ((i > 0) && (i < grdPayslip.RowCount + 1))
                        {
                            // Table row i shows grid row RowCount - i, so the grid order is
                            // reversed. With 3 dates, table row 1 takes grid row 2 and row 3 takes
                            // grid row 0.
                            if (j == 0)
                                table.Rows[i][j] = Convert.ToDateTime(grdPayslip[1, grdPayslip.Rows.Count - i].Value).ToShortDateString();
                            else
                            {
                                if (j == c - 2)
                                    table.Rows[i][j] = NetPay(table.Rows[i], Convert.ToDateTime(grdPayslip[1, grdPayslip.RowCount - i].Value));
                                else
                                {
                                    // GrossPay queries the stored payslip again here, and once
                                    // more for each contribution cell.
                                    if (j == c - 1)
                                        table.Rows[i][j] = GrossPay(Convert.ToDateTime(grdPayslip[1, grdPayslip.RowCount - i].Value));
                                    else
                                    {
                                        table.Rows[i][j] = "0";

                                        // The header text written in row 0 is the key used to look
                                        // up the deduction's type and id, so both come from the
                                        // column's name.
                                        dtype = _payslip.DeductionType(Convert.ToString(table.Rows[0][j]));
                                        did = _payslip.DeductionId(Convert.ToString(table.Rows[0][j]));

                                        // The stored value for this employee, deduction and
                                        // payslip date.
                                        double num = _payslip.RetrieveValues(_empId, dtype, did, Convert.ToDateTime(grdPayslip[1, grdPayslip.RowCount - i].Value));

                                        if (dtype == 0)    // contribution
                                        {
                                            // A contribution is a percent of gross pay, rounded to
                                            // cents as on the main window: a stored 12 on a gross
                                            // of 1,000 gives 120. Loan values are used as stored.
                                            num = Math.Round(num / 100 * GrossPay(Convert.ToDateTime(grdPayslip[1, grdPayslip.RowCount - i].Value)), 2);
                                        }
                                        table.Rows[i][j] = num;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Only the label is set here; the other cells of the totals row stay
                            // empty until the loop below fills them.
                            if (j == 0)
                                table.Rows[i][j] = "Total   *   *   * ";
                        }
                    }
                }
            }
            // bottom row, totals
            for (int j = 1; j < table.Columns.Count; j++)
            {
                sum = 0;

                for (int i = 1; i < table.Rows.Count - 1; i++)
                {
                    sum += Convert.ToDouble(table.Rows[i][j]);
                }
                
                // RowCount + 1 is the last table row, the one labelled as the total.
                table.Rows[grdPayslip.RowCount + 1][j] = sum;
            }
            return table;
        }

        /// <summary>
        /// Computes for the net pay of a payslip
        /// </summary>
        /// <param name="r">A DataRow of the payslip</param>
        /// <param name="d">Date of the payslip</param>
        /// <returns>Net pay</returns>
        private string NetPay(DataRow r, DateTime d)
        {
            double total = 0;

            // Sums columns 1 to Count-3, the contributions and loans, and leaves out the date, net
            // and gross columns. With 6 columns, it sums columns 1 to 3.
            for (int i = 1; i < r.Table.Columns.Count - 2; i++)
            {
                total += Convert.ToDouble(r[i]);
            }
            // Returned as text to match the string columns of the export table.
            return Convert.ToString(GrossPay(d) - total);
        }

        /// <summary>
        /// Computes for the gross pay of a payslip
        /// </summary>
        /// <param name="d">Date of the payslip</param>
        /// <returns>Gross pay</returns>
        private double GrossPay(DateTime d)
        {
            // Row 0 holds the hours in columns 0 to 2 and 5 to 6, the overtime multipliers in 3
            // and 4, and the hourly rate in 7.
            DataTable table = _payslip.RetrievePayslip(_empId, d);
            Miscellaneous misc = new Miscellaneous(_datasource);
            // Miscellaneous entries for the same employee and date. Their amounts in column 1 are
            // added to gross.
            DataTable miscData = misc.RetrieveMisc(_empId, d);
            // Stays 0 if no payslip row exists for the date, and this 0 then feeds the
            // contribution and net figures.
            double gross = 0;

            if ((table.Rows.Count) > 0)
            {
                double regHours = Convert.ToDouble(table.Rows[0][0]);
                double ot1 = Convert.ToDouble(table.Rows[0][1]);
                double mult1 = Convert.ToDouble(table.Rows[0][3]);
                double ot2 = Convert.ToDouble(table.Rows[0][2]);
                double mult2 = Convert.ToDouble(table.Rows[0][4]);
                double holHours = Convert.ToDouble(table.Rows[0][5]);
                double vacHours = Convert.ToDouble(table.Rows[0][6]);
                // Also updates the form's hourly rate as a side effect of every successful
                // computation.
                _hourlyRate = Convert.ToDouble(table.Rows[0][7]);   // hourly rate

                double miscSum = 0;
                if (miscData.Rows.Count > 0)
                {
                    for (int i = 0; i < miscData.Rows.Count; i++)
                    {
                        miscSum += Convert.ToDouble(miscData.Rows[i][1]);
                    }
                }
                double overtime1 = ot1 * mult1;
                double overtime2 = ot2 * mult2;

                // Columns 0, 5 and 6 are added together and paid at the hourly rate; columns 1 and
                // 2 are multiplied by their own rates in columns 3 and 4. With 10, 2 and 4 at 50, 8
                // at 60 and 2 at 75, plus 100 miscellaneous, gross is 800 + 480 + 150 + 100 = 1530.
                gross = ((regHours + holHours + vacHours) * _hourlyRate) + overtime1 + overtime2;
                gross += miscSum;
                // Rounded to cents after the miscellaneous amounts are added, so the export shows
                // two decimals at most.
                gross = Math.Round (gross, 2);
            }
            return gross;
        }
    }
}
