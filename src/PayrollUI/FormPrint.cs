/*
 * Shows a read-only payslip built from values the main window hands over, and prints it as
 * fixed-width text. The main window fills the internal date, hours and rate boxes. It also sets
 * the employee id, payslip date and deductions grid through the write-only properties before the
 * form loads. FormPrint_Load reads them once to look up the employee, compute the line amounts,
 * gross pay, total deduction and net pay, and copy the deduction rows. The Print button's page
 * handler reads back those same controls, so the printout matches what the form shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window that shows the payslip of the main window and prints it on the default
    /// printer.
    /// </summary>
    public class FormPrint : Form
    {
        /* UI Controls */
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label lblEmployee;
        private Label lblIdNum;
        /// <summary>
        /// Filled in FormPrint_Load as hours times rate of the same line; every text box on this
        /// form is read-only.
        /// </summary>
        private TextBox txtAmount1;
        private TextBox txtAmount2;
        private TextBox txtAmount3;
        private TextBox txtAmount4;
        private TextBox txtAmount5;
        private TextBox txtGrossPay;
        private TextBox txtDeduction;
        private TextBox txtNetPay;
        /// <summary>
        /// Local copy of the deduction rows; these rows are the ones the printed page lists.
        /// </summary>
        private DataGridView grdDeductions;
        private DataGridViewTextBoxColumn colNumber;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colAmount;
        private Button btnPrint;

        /// <summary>
        /// The payslip date as the main window shows it.
        /// </summary>
        internal Label lblDate;

        /// <summary>
        /// Rates of the regular, overtime 1, overtime 2, holiday and vacation lines; txtRate6 is
        /// the miscellaneous amount.
        /// </summary>
        internal TextBox txtRate1, txtRate2, txtRate3, txtRate4, txtRate5, txtRate6;

        /// <summary>
        /// Hours of the regular, overtime 1, overtime 2, holiday and vacation lines.
        /// </summary>
        internal TextBox txtHours1, txtHours2, txtHours3, txtHours4, txtHours5;

        /* Private members */
        private int _empId;
        /// <summary>
        /// Only used to name the print job.
        /// </summary>
        private DateTime _payslipDate;
        /// <summary>
        /// Borrowed from the main window and only read. Its first three columns are taken as
        /// number, description and amount; when it is left null there are no deduction rows and the
        /// total is 0.
        /// </summary>
        private DataGridView _gridDeductions;

        /* DB UI Controls */
        private readonly Employee _employee;
        private readonly Utilities _utilities = new Utilities();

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
            // The base call disposes the controls held in Controls, the grid included.
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle numberStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.lblEmployee = new Label();
            this.lblIdNum = new Label();
            this.lblDate = new Label();
            this.txtHours1 = new TextBox();
            this.txtHours2 = new TextBox();
            this.txtHours3 = new TextBox();
            this.txtHours4 = new TextBox();
            this.txtHours5 = new TextBox();
            this.txtRate1 = new TextBox();
            this.txtRate2 = new TextBox();
            this.txtRate3 = new TextBox();
            this.txtRate4 = new TextBox();
            this.txtRate5 = new TextBox();
            this.txtRate6 = new TextBox();
            this.txtAmount1 = new TextBox();
            this.txtAmount2 = new TextBox();
            this.txtAmount3 = new TextBox();
            this.txtAmount4 = new TextBox();
            this.txtAmount5 = new TextBox();
            this.txtGrossPay = new TextBox();
            this.txtDeduction = new TextBox();
            this.txtNetPay = new TextBox();
            this.grdDeductions = new DataGridView();
            this.colNumber = new DataGridViewTextBoxColumn();
            this.colDescription = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.btnPrint = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeductions)).BeginInit();
            this.SuspendLayout();
            // 
            // label1, label2, label3: employee, ID number and date
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 14);
            this.label1.Name = "label1";
            this.label1.Text = "Employee";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(11, 34);
            this.label2.Name = "label2";
            this.label2.Text = "ID Number";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(11, 54);
            this.label3.Name = "label3";
            this.label3.Text = "Payslip Date";
            // 
            // lblEmployee
            // 
            this.lblEmployee.AutoSize = true;
            this.lblEmployee.Location = new Point(100, 14);
            this.lblEmployee.Name = "lblEmployee";
            // 
            // lblIdNum
            // 
            this.lblIdNum.AutoSize = true;
            this.lblIdNum.Location = new Point(100, 34);
            this.lblIdNum.Name = "lblIdNum";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new Point(100, 54);
            this.lblDate.Name = "lblDate";
            // 
            // label4, label5, label6: column headings of the earning lines
            // 
            this.label4.Location = new Point(100, 80);
            this.label4.Name = "label4";
            this.label4.Size = new Size(75, 13);
            this.label4.Text = "Hours";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            this.label5.Location = new Point(181, 80);
            this.label5.Name = "label5";
            this.label5.Size = new Size(75, 13);
            this.label5.Text = "Rate";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            this.label6.Location = new Point(262, 80);
            this.label6.Name = "label6";
            this.label6.Size = new Size(75, 13);
            this.label6.Text = "Amount";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label7 to label12: the earning lines
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(11, 101);
            this.label7.Name = "label7";
            this.label7.Text = "Regular";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(11, 126);
            this.label8.Name = "label8";
            this.label8.Text = "Overtime 1";
            this.label9.AutoSize = true;
            this.label9.Location = new Point(11, 151);
            this.label9.Name = "label9";
            this.label9.Text = "Overtime 2";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(11, 176);
            this.label10.Name = "label10";
            this.label10.Text = "Holiday";
            this.label11.AutoSize = true;
            this.label11.Location = new Point(11, 201);
            this.label11.Name = "label11";
            this.label11.Text = "Vacation";
            this.label12.AutoSize = true;
            this.label12.Location = new Point(11, 226);
            this.label12.Name = "label12";
            this.label12.Text = "Miscellaneous";
            // 
            // txtHours1
            // 
            this.txtHours1.BackColor = Color.White;
            this.txtHours1.BorderStyle = BorderStyle.FixedSingle;
            this.txtHours1.Location = new Point(100, 98);
            this.txtHours1.Name = "txtHours1";
            this.txtHours1.ReadOnly = true;
            this.txtHours1.Size = new Size(75, 21);
            this.txtHours1.TabStop = false;
            this.txtHours1.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate1
            // 
            this.txtRate1.BackColor = Color.White;
            this.txtRate1.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate1.Location = new Point(181, 98);
            this.txtRate1.Name = "txtRate1";
            this.txtRate1.ReadOnly = true;
            this.txtRate1.Size = new Size(75, 21);
            this.txtRate1.TabStop = false;
            this.txtRate1.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAmount1
            // 
            this.txtAmount1.BackColor = Color.White;
            this.txtAmount1.BorderStyle = BorderStyle.FixedSingle;
            this.txtAmount1.Location = new Point(262, 98);
            this.txtAmount1.Name = "txtAmount1";
            this.txtAmount1.ReadOnly = true;
            this.txtAmount1.Size = new Size(75, 21);
            this.txtAmount1.TabStop = false;
            this.txtAmount1.TextAlign = HorizontalAlignment.Right;
            // 
            // txtHours2
            // 
            this.txtHours2.BackColor = Color.White;
            this.txtHours2.BorderStyle = BorderStyle.FixedSingle;
            this.txtHours2.Location = new Point(100, 123);
            this.txtHours2.Name = "txtHours2";
            this.txtHours2.ReadOnly = true;
            this.txtHours2.Size = new Size(75, 21);
            this.txtHours2.TabStop = false;
            this.txtHours2.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate2
            // 
            this.txtRate2.BackColor = Color.White;
            this.txtRate2.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate2.Location = new Point(181, 123);
            this.txtRate2.Name = "txtRate2";
            this.txtRate2.ReadOnly = true;
            this.txtRate2.Size = new Size(75, 21);
            this.txtRate2.TabStop = false;
            this.txtRate2.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAmount2
            // 
            this.txtAmount2.BackColor = Color.White;
            this.txtAmount2.BorderStyle = BorderStyle.FixedSingle;
            this.txtAmount2.Location = new Point(262, 123);
            this.txtAmount2.Name = "txtAmount2";
            this.txtAmount2.ReadOnly = true;
            this.txtAmount2.Size = new Size(75, 21);
            this.txtAmount2.TabStop = false;
            this.txtAmount2.TextAlign = HorizontalAlignment.Right;
            // 
            // txtHours3
            // 
            this.txtHours3.BackColor = Color.White;
            this.txtHours3.BorderStyle = BorderStyle.FixedSingle;
            this.txtHours3.Location = new Point(100, 148);
            this.txtHours3.Name = "txtHours3";
            this.txtHours3.ReadOnly = true;
            this.txtHours3.Size = new Size(75, 21);
            this.txtHours3.TabStop = false;
            this.txtHours3.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate3
            // 
            this.txtRate3.BackColor = Color.White;
            this.txtRate3.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate3.Location = new Point(181, 148);
            this.txtRate3.Name = "txtRate3";
            this.txtRate3.ReadOnly = true;
            this.txtRate3.Size = new Size(75, 21);
            this.txtRate3.TabStop = false;
            this.txtRate3.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAmount3
            // 
            this.txtAmount3.BackColor = Color.White;
            this.txtAmount3.BorderStyle = BorderStyle.FixedSingle;
            this.txtAmount3.Location = new Point(262, 148);
            this.txtAmount3.Name = "txtAmount3";
            this.txtAmount3.ReadOnly = true;
            this.txtAmount3.Size = new Size(75, 21);
            this.txtAmount3.TabStop = false;
            this.txtAmount3.TextAlign = HorizontalAlignment.Right;
            // 
            // txtHours4
            // 
            this.txtHours4.BackColor = Color.White;
            this.txtHours4.BorderStyle = BorderStyle.FixedSingle;
            this.txtHours4.Location = new Point(100, 173);
            this.txtHours4.Name = "txtHours4";
            this.txtHours4.ReadOnly = true;
            this.txtHours4.Size = new Size(75, 21);
            this.txtHours4.TabStop = false;
            this.txtHours4.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate4
            // 
            this.txtRate4.BackColor = Color.White;
            this.txtRate4.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate4.Location = new Point(181, 173);
            this.txtRate4.Name = "txtRate4";
            this.txtRate4.ReadOnly = true;
            this.txtRate4.Size = new Size(75, 21);
            this.txtRate4.TabStop = false;
            this.txtRate4.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAmount4
            // 
            this.txtAmount4.BackColor = Color.White;
            this.txtAmount4.BorderStyle = BorderStyle.FixedSingle;
            this.txtAmount4.Location = new Point(262, 173);
            this.txtAmount4.Name = "txtAmount4";
            this.txtAmount4.ReadOnly = true;
            this.txtAmount4.Size = new Size(75, 21);
            this.txtAmount4.TabStop = false;
            this.txtAmount4.TextAlign = HorizontalAlignment.Right;
            // 
            // txtHours5
            // 
            this.txtHours5.BackColor = Color.White;
            this.txtHours5.BorderStyle = BorderStyle.FixedSingle;
            this.txtHours5.Location = new Point(100, 198);
            this.txtHours5.Name = "txtHours5";
            this.txtHours5.ReadOnly = true;
            this.txtHours5.Size = new Size(75, 21);
            this.txtHours5.TabStop = false;
            this.txtHours5.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate5
            // 
            this.txtRate5.BackColor = Color.White;
            this.txtRate5.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate5.Location = new Point(181, 198);
            this.txtRate5.Name = "txtRate5";
            this.txtRate5.ReadOnly = true;
            this.txtRate5.Size = new Size(75, 21);
            this.txtRate5.TabStop = false;
            this.txtRate5.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAmount5
            // 
            this.txtAmount5.BackColor = Color.White;
            this.txtAmount5.BorderStyle = BorderStyle.FixedSingle;
            this.txtAmount5.Location = new Point(262, 198);
            this.txtAmount5.Name = "txtAmount5";
            this.txtAmount5.ReadOnly = true;
            this.txtAmount5.Size = new Size(75, 21);
            this.txtAmount5.TabStop = false;
            this.txtAmount5.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRate6
            // 
            this.txtRate6.BackColor = Color.White;
            this.txtRate6.BorderStyle = BorderStyle.FixedSingle;
            this.txtRate6.Location = new Point(262, 223);
            this.txtRate6.Name = "txtRate6";
            this.txtRate6.ReadOnly = true;
            this.txtRate6.Size = new Size(75, 21);
            this.txtRate6.TabStop = false;
            this.txtRate6.TextAlign = HorizontalAlignment.Right;
            // 
            // txtGrossPay
            // 
            this.txtGrossPay.BackColor = Color.White;
            this.txtGrossPay.BorderStyle = BorderStyle.FixedSingle;
            this.txtGrossPay.Location = new Point(262, 248);
            this.txtGrossPay.Name = "txtGrossPay";
            this.txtGrossPay.ReadOnly = true;
            this.txtGrossPay.Size = new Size(75, 21);
            this.txtGrossPay.TabStop = false;
            this.txtGrossPay.TextAlign = HorizontalAlignment.Right;
            // 
            // txtDeduction
            // 
            this.txtDeduction.BackColor = Color.White;
            this.txtDeduction.BorderStyle = BorderStyle.FixedSingle;
            this.txtDeduction.Location = new Point(262, 410);
            this.txtDeduction.Name = "txtDeduction";
            this.txtDeduction.ReadOnly = true;
            this.txtDeduction.Size = new Size(75, 21);
            this.txtDeduction.TabStop = false;
            this.txtDeduction.TextAlign = HorizontalAlignment.Right;
            // 
            // txtNetPay
            // 
            this.txtNetPay.BackColor = Color.White;
            this.txtNetPay.BorderStyle = BorderStyle.FixedSingle;
            this.txtNetPay.Location = new Point(262, 435);
            this.txtNetPay.Name = "txtNetPay";
            this.txtNetPay.ReadOnly = true;
            this.txtNetPay.Size = new Size(75, 21);
            this.txtNetPay.TabStop = false;
            this.txtNetPay.TextAlign = HorizontalAlignment.Right;
            // 
            // label13, label14, label15, label16: gross pay, deductions, total deduction, net pay
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(181, 251);
            this.label13.Name = "label13";
            this.label13.Text = "Gross Pay";
            this.label14.AutoSize = true;
            this.label14.Location = new Point(11, 280);
            this.label14.Name = "label14";
            this.label14.Text = "Deductions";
            this.label15.AutoSize = true;
            this.label15.Location = new Point(181, 413);
            this.label15.Name = "label15";
            this.label15.Text = "Total Deduction";
            this.label16.AutoSize = true;
            this.label16.Location = new Point(181, 438);
            this.label16.Name = "label16";
            this.label16.Text = "Net Pay";
            // 
            // grdDeductions
            // 
            this.grdDeductions.AllowUserToAddRows = false;
            this.grdDeductions.AllowUserToDeleteRows = false;
            this.grdDeductions.AllowUserToResizeColumns = false;
            this.grdDeductions.AllowUserToResizeRows = false;
            this.grdDeductions.BackgroundColor = Color.White;
            this.grdDeductions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.grdDeductions.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdDeductions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdDeductions.Columns.AddRange(new DataGridViewColumn[] {
                this.colNumber,
                this.colDescription,
                this.colAmount});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.White;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.grdDeductions.DefaultCellStyle = cellStyle;
            this.grdDeductions.GridColor = Color.Gainsboro;
            this.grdDeductions.Location = new Point(12, 298);
            this.grdDeductions.MultiSelect = false;
            this.grdDeductions.Name = "grdDeductions";
            this.grdDeductions.ReadOnly = true;
            this.grdDeductions.RowHeadersVisible = false;
            this.grdDeductions.Size = new Size(325, 106);
            this.grdDeductions.TabStop = false;
            // 
            // colNumber, colDescription, colAmount
            // 
            numberStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colNumber.DefaultCellStyle = numberStyle;
            this.colNumber.HeaderText = "#";
            this.colNumber.Name = "colNumber";
            this.colNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colNumber.Width = 35;
            this.colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colAmount.DefaultCellStyle = numberStyle;
            this.colAmount.HeaderText = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colAmount.Width = 90;
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = Color.SteelBlue;
            this.btnPrint.ForeColor = Color.White;
            this.btnPrint.Location = new Point(262, 470);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(75, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // FormPrint
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(350, 505);
            this.Controls.AddRange(new Control[] {
                this.btnPrint, this.grdDeductions, this.txtNetPay, this.txtDeduction, this.txtGrossPay,
                this.txtAmount1, this.txtAmount2, this.txtAmount3, this.txtAmount4, this.txtAmount5,
                this.txtRate1, this.txtRate2, this.txtRate3, this.txtRate4, this.txtRate5, this.txtRate6,
                this.txtHours1, this.txtHours2, this.txtHours3, this.txtHours4, this.txtHours5,
                this.lblDate, this.lblIdNum, this.lblEmployee,
                this.label16, this.label15, this.label14, this.label13, this.label12, this.label11,
                this.label10, this.label9, this.label8, this.label7, this.label6, this.label5,
                this.label4, this.label3, this.label2, this.label1});
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Print Payslip";
            this.Load += new EventHandler(this.FormPrint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDeductions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormPrint (Datasource d)
        {
            InitializeComponent();

            // Employee lookups go through the datasource given here; the payslip values arrive
            // later through the setters.
            _employee = new Employee(d);
        }

        /// <summary>
        /// Sets the employee id
        /// </summary>
        public int EmployeeId
        {
            // Must be set before the form is shown, because Load reads it; if it is never set, the
            // lookup uses 0.
            set { _empId = value; }
        }

        /// <summary>
        /// Sets the payslip date
        /// </summary>
        public DateTime PayslipDate
        {
            set { _payslipDate = value; }
        }

        /// <summary>
        /// Sets the deductions grid of the main window (columns #, Description, Amount)
        /// </summary>
        public DataGridView GridDeductions
        {
            set { _gridDeductions = value; }
        }

        /// <summary>
        /// This procedure shows the employee and computes the payslip from the fields the main
        /// window filled in, the same way the main window computes its totals.
        /// </summary>
        private void FormPrint_Load (object sender, EventArgs e)
        {
            DataTable t = _employee.RetrieveEmployee(_empId);
            // An id with no row leaves the name and ID labels empty instead of failing.
            if (t.Rows.Count > 0)
            {
                // Columns in table order: Id, HourlyRate, IdNum, SsNum, Tin, BankAccountNum,
                // Lastname, Firstname, ...
                lblEmployee.Text = t.Rows[0][6] + ", " + t.Rows[0][7];
                lblIdNum.Text = Convert.ToString(t.Rows[0][2]);
            }

            TextBox[] hours = { txtHours1, txtHours2, txtHours3, txtHours4, txtHours5 };
            TextBox[] rates = { txtRate1, txtRate2, txtRate3, txtRate4, txtRate5 };
            TextBox[] amounts = { txtAmount1, txtAmount2, txtAmount3, txtAmount4, txtAmount5 };
            for (int i = 0; i < 5; i++)
            {
                // Each line is rounded on its own; for example, 7.5 hours at 12.345 gives 92.5875,
                // which is stored as 92.59 before formatting.
                double amount = Math.Round(_utilities.ToDouble(hours[i].Text) * _utilities.ToDouble(rates[i].Text), 2);
                amounts[i].Text = _utilities.Comma(amount.ToString());
            }

            // Gross pay as btnTotal_Click computes it: regular, holiday and vacation hours at the
            // hourly rate, the two overtime amounts and the miscellaneous amount, rounded last.
            double gross = ((_utilities.ToDouble(txtHours1.Text) + _utilities.ToDouble(txtHours4.Text) + _utilities.ToDouble(txtHours5.Text)) * _utilities.ToDouble(txtRate1.Text))
                + (_utilities.ToDouble(txtHours2.Text) * _utilities.ToDouble(txtRate2.Text))
                + (_utilities.ToDouble(txtHours3.Text) * _utilities.ToDouble(txtRate3.Text))
                + _utilities.ToDouble(txtRate6.Text);
            // The sum is rounded only once, so gross can differ by a cent from the rounded line
            // amounts. It also prices holiday and vacation hours at txtRate1, so 2 holiday hours
            // with rate1 100 and rate4 200 show 400 on the line but add 200 to gross.
            gross = Math.Round(gross, 2);
            txtGrossPay.Text = _utilities.Comma(gross.ToString());

            // Deductions as RefreshDeductions sums them: the formatted Amount column, rounded.
            double totalDeduction = 0;
            // Starts from an empty grid so that only the copied rows appear.
            grdDeductions.RowCount = 0;
            if (_gridDeductions != null)
            {
                for (int i = 0; i < _gridDeductions.RowCount; i++)
                {
                    // Copies cell values by column index, so the source grid must keep number,
                    // description and amount as its first three columns.
                    grdDeductions.Rows.Add(_gridDeductions[0, i].Value, _gridDeductions[1, i].Value, _gridDeductions[2, i].Value);
                    // Sums the source grid's Amount cells, which are the same values just copied
                    // into the local grid.
                    totalDeduction += _utilities.ToDouble(_gridDeductions[2, i].Value);
                }
            }
            totalDeduction = Math.Round(totalDeduction, 2);
            txtDeduction.Text = _utilities.Comma(totalDeduction.ToString());

            // Net pay uses the already rounded gross and total; for example, 1000.00 minus 123.45
            // gives 876.55.
            double netPay = Math.Round(gross - totalDeduction, 2);
            txtNetPay.Text = _utilities.Comma(netPay.ToString());
        }

        /// <summary>
        /// This procedure sends the payslip to the default printer.
        /// </summary>
        private void btnPrint_Click (object sender, EventArgs e)
        {
            // Each click builds a new document and so sends one separate job to the default
            // printer.
            PrintDocument document = new PrintDocument();
            document.DocumentName = "Payslip " + _payslipDate.ToShortDateString();
            // The handler must be attached before Print, which raises PrintPage to draw the page.
            document.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
            document.Print();
        }

        /// <summary>
        /// This procedure draws the payslip as lines of text, in a fixed-width font so that the
        /// columns line up.
        /// </summary>
        private void document_PrintPage (object sender, PrintPageEventArgs e)
        {
            // The widths 16+12+12+16 make each earnings row 56 characters. The deduction format
            // (4+2+34+16) and the totals format (40+16) also come to 56, so all amounts end in the
            // same column. A longer value is not cut off; it pushes the rest of its line to the
            // right.
            string row = "{0,-16}{1,12}{2,12}{3,16}";
            // Kept in the same order as the hours, rates and amounts arrays, index for index.
            string[] names = { "Regular", "Overtime 1", "Overtime 2", "Holiday", "Vacation" };
            TextBox[] hours = { txtHours1, txtHours2, txtHours3, txtHours4, txtHours5 };
            TextBox[] rates = { txtRate1, txtRate2, txtRate3, txtRate4, txtRate5 };
            TextBox[] amounts = { txtAmount1, txtAmount2, txtAmount3, txtAmount4, txtAmount5 };

            List<string> lines = new List<string>();
            lines.Add("PAYSLIP");
            lines.Add("");
            lines.Add("Employee      " + lblEmployee.Text);
            lines.Add("ID Number     " + lblIdNum.Text);
            lines.Add("Payslip Date  " + lblDate.Text);
            lines.Add("");
            lines.Add(string.Format(row, "", "Hours", "Rate", "Amount"));
            for (int i = 0; i < 5; i++)
                lines.Add(string.Format(row, names[i], hours[i].Text, rates[i].Text, amounts[i].Text));
            // Miscellaneous has no hours or rate, so its amount from txtRate6 goes in the Amount
            // column.
            lines.Add(string.Format(row, "Miscellaneous", "", "", txtRate6.Text));
            lines.Add(string.Format(row, "", "", "Gross Pay", txtGrossPay.Text));
            lines.Add("");
            lines.Add("Deductions");
            // Reads the local grid that was filled at load.
            for (int i = 0; i < grdDeductions.RowCount; i++)
                lines.Add(string.Format("{0,4}  {1,-34}{2,16}", grdDeductions[0, i].Value, grdDeductions[1, i].Value, grdDeductions[2, i].Value));
            lines.Add(string.Format("{0,40}{1,16}", "Total Deduction", txtDeduction.Text));
            lines.Add(string.Format("{0,40}{1,16}", "Net Pay", txtNetPay.Text));

            // The font is created for this page and disposed once drawing ends.
            using (Font font = new Font("Courier New", 10F))
            {
                // Drawing starts at the top-left margin, and each line moves down by the font's
                // line height in the page's units.
                float y = e.MarginBounds.Top;
                foreach (string line in lines)
                {
                    e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                    // HasMorePages stays false, so everything goes on one page; lines that run
                    // past the page end are not carried onto another page.
                    y += font.GetHeight(e.Graphics);
                }
            }
        }
    }
}
