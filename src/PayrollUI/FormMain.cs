/*
 * Runs a payroll window: the user picks an employee and payslip date, enters hours, sees gross
 * pay, deductions and net pay, and can save or print the payslip. On load it opens a database file
 * under the working directory and builds Payslip and Employee helpers on its data source. A
 * deductions form and a leave form are created, and their first panels are moved into this window,
 * so three panels share one area and tab buttons switch between them. The hidden label lblEmpId
 * holds the selected employee id, where "0" means none, and lblActive holds the active tab index;
 * most handlers read both as state. Every recalculation goes through btnTotal_Click, which then
 * rebuilds the deductions, and the update flag tells saving whether to overwrite a stored payslip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace PayrollUI
{
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn0;
		private System.Windows.Forms.Button btn1;
		private System.Windows.Forms.Button btn2;
		private System.Windows.Forms.Panel pnlHome;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtGrossPay;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtNetPay;
		private System.Windows.Forms.TextBox txtMiscAmount;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtOvertime1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtHolHours;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtOvertime2;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtRegHours;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtDeduction;
		private System.Windows.Forms.DataGridView grdDeductions;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.DateTimePicker dtpPayslip;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnRetrieve;
		private System.Windows.Forms.Button btnTotal;
		private System.Windows.Forms.TextBox txtMultiplier2;
		private System.Windows.Forms.TextBox txtMultiplier1;
		private System.Windows.Forms.TextBox txtVacHours;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button btnWho;
		private System.Windows.Forms.TextBox txtEmployee;
		private System.Windows.Forms.Label lblActive;
		private System.Windows.Forms.Label lblEmpId;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnRetrievePayslip;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Panel panel0;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnMisc;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

		/// <summary>
		/// Created by Connect. Its Datasource is handed to every helper and dialog, and its
		/// Utilities do all number parsing and comma formatting here.
		/// </summary>
		private Payroll.Payroll payroll;
		private Payroll.Payslip payslip;
		private Payroll.Employee employee;

		/// <summary>
		/// Never shown as a window; only its first panel is hosted here, while its methods still
		/// supply and save deduction rows.
		/// </summary>
		private FormDeductions frmDeductions;
		private FormLeave frmLeave;

		private System.Windows.Forms.Panel pnlDeductions;
		private System.Windows.Forms.Panel pnlLeave;

		/// <summary>
		/// Index 0 is the deductions panel and 1 the leave panel; pnlHome is not in the array, so
		/// tab numbers in lblActive run one above these indexes.
		/// </summary>
		private System.Windows.Forms.Panel[] panels;

		/// <summary>
		/// Comes from the employee record through RefreshHourlyRate, or from a stored payslip when
		/// one is picked; gross pay and printing both use it.
		/// </summary>
		private double hourlyRate;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The home panel sits at (0, 212), the spot where PanelVisible places the hosted panels,
		/// so they cover each other. txtMiscAmount is disabled, so it changes only through code,
		/// and its TextChanged reruns the total.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.btn0 = new System.Windows.Forms.Button();
			this.btn1 = new System.Windows.Forms.Button();
			this.btn2 = new System.Windows.Forms.Button();
			this.pnlHome = new System.Windows.Forms.Panel();
			this.btnMisc = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtVacHours = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.btnRetrievePayslip = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.txtMultiplier2 = new System.Windows.Forms.TextBox();
			this.btnTotal = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.txtGrossPay = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtMultiplier1 = new System.Windows.Forms.TextBox();
			this.txtNetPay = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtDeduction = new System.Windows.Forms.TextBox();
			this.grdDeductions = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.txtMiscAmount = new System.Windows.Forms.TextBox();
			this.txtRegHours = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtOvertime2 = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtOvertime1 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtHolHours = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lblEmpId = new System.Windows.Forms.Label();
			this.lblActive = new System.Windows.Forms.Label();
			this.btnWho = new System.Windows.Forms.Button();
			this.txtEmployee = new System.Windows.Forms.TextBox();
			this.dtpPayslip = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnRetrieve = new System.Windows.Forms.Button();
			this.panel0 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlHome.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDeductions)).BeginInit();
			this.panel5.SuspendLayout();
			this.panel0.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn0
			// 
			this.btn0.BackColor = System.Drawing.Color.SteelBlue;
			this.btn0.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn0.ForeColor = System.Drawing.Color.White;
			this.btn0.Location = new System.Drawing.Point(1, 3);
			this.btn0.Name = "btn0";
			this.btn0.Size = new System.Drawing.Size(86, 25);
			this.btn0.TabIndex = 0;
			this.btn0.TabStop = false;
			this.btn0.Text = "Payslip";
			this.btn0.UseVisualStyleBackColor = false;
			this.btn0.Click += new System.EventHandler(this.btn0_Click);
			// 
			// btn1
			// 
			this.btn1.BackColor = System.Drawing.Color.SteelBlue;
			this.btn1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn1.ForeColor = System.Drawing.Color.White;
			this.btn1.Location = new System.Drawing.Point(1, 3);
			this.btn1.Name = "btn1";
			this.btn1.Size = new System.Drawing.Size(86, 25);
			this.btn1.TabIndex = 3;
			this.btn1.TabStop = false;
			this.btn1.Text = "Deductions";
			this.btn1.UseVisualStyleBackColor = false;
			this.btn1.Click += new System.EventHandler(this.btn1_Click);
			// 
			// btn2
			// 
			this.btn2.BackColor = System.Drawing.Color.SteelBlue;
			this.btn2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn2.ForeColor = System.Drawing.Color.White;
			this.btn2.Location = new System.Drawing.Point(1, 3);
			this.btn2.Name = "btn2";
			this.btn2.Size = new System.Drawing.Size(86, 25);
			this.btn2.TabIndex = 4;
			this.btn2.TabStop = false;
			this.btn2.Text = "Leave";
			this.btn2.UseVisualStyleBackColor = false;
			this.btn2.Click += new System.EventHandler(this.btn2_Click);
			// 
			// pnlHome
			// 
			this.pnlHome.BackColor = System.Drawing.Color.White;
			this.pnlHome.Controls.Add(this.btnMisc);
			this.pnlHome.Controls.Add(this.label5);
			this.pnlHome.Controls.Add(this.txtVacHours);
			this.pnlHome.Controls.Add(this.label14);
			this.pnlHome.Controls.Add(this.btnSave);
			this.pnlHome.Controls.Add(this.label17);
			this.pnlHome.Controls.Add(this.btnRetrievePayslip);
			this.pnlHome.Controls.Add(this.btnPrint);
			this.pnlHome.Controls.Add(this.txtMultiplier2);
			this.pnlHome.Controls.Add(this.btnTotal);
			this.pnlHome.Controls.Add(this.label8);
			this.pnlHome.Controls.Add(this.txtGrossPay);
			this.pnlHome.Controls.Add(this.label7);
			this.pnlHome.Controls.Add(this.txtMultiplier1);
			this.pnlHome.Controls.Add(this.txtNetPay);
			this.pnlHome.Controls.Add(this.label3);
			this.pnlHome.Controls.Add(this.txtDeduction);
			this.pnlHome.Controls.Add(this.grdDeductions);
			this.pnlHome.Controls.Add(this.txtMiscAmount);
			this.pnlHome.Controls.Add(this.txtRegHours);
			this.pnlHome.Controls.Add(this.label13);
			this.pnlHome.Controls.Add(this.txtOvertime2);
			this.pnlHome.Controls.Add(this.label11);
			this.pnlHome.Controls.Add(this.txtOvertime1);
			this.pnlHome.Controls.Add(this.label10);
			this.pnlHome.Controls.Add(this.txtHolHours);
			this.pnlHome.Controls.Add(this.label12);
			this.pnlHome.Controls.Add(this.label9);
			this.pnlHome.Location = new System.Drawing.Point(0, 212);
			this.pnlHome.Name = "pnlHome";
			this.pnlHome.Size = new System.Drawing.Size(327, 419);
			this.pnlHome.TabIndex = 63;
			this.pnlHome.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHome_Paint);
			// 
			// btnMisc
			// 
			this.btnMisc.BackColor = System.Drawing.Color.SteelBlue;
			this.btnMisc.ForeColor = System.Drawing.Color.White;
			this.btnMisc.Location = new System.Drawing.Point(249, 159);
			this.btnMisc.Name = "btnMisc";
			this.btnMisc.Size = new System.Drawing.Size(64, 23);
			this.btnMisc.TabIndex = 82;
			this.btnMisc.TabStop = false;
			this.btnMisc.Text = "Misc";
			this.btnMisc.UseVisualStyleBackColor = false;
			this.btnMisc.Click += new System.EventHandler(this.btnMisc_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(35, 218);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "Deductions";
			// 
			// txtVacHours
			// 
			this.txtVacHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtVacHours.Location = new System.Drawing.Point(17, 135);
			this.txtVacHours.Name = "txtVacHours";
			this.txtVacHours.Size = new System.Drawing.Size(63, 21);
			this.txtVacHours.TabIndex = 15;
			this.txtVacHours.TabStop = false;
			this.txtVacHours.Text = "0";
			this.txtVacHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(35, 11);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(55, 13);
			this.label14.TabIndex = 0;
			this.label14.Text = "Earnings";
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.SteelBlue;
			this.btnSave.ForeColor = System.Drawing.Color.White;
			this.btnSave.Location = new System.Drawing.Point(238, 393);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 81;
			this.btnSave.TabStop = false;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(86, 137);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(155, 13);
			this.label17.TabIndex = 14;
			this.label17.Text = "Number of Paid Vacation Hours";
			// 
			// btnRetrievePayslip
			// 
			this.btnRetrievePayslip.BackColor = System.Drawing.Color.SteelBlue;
			this.btnRetrievePayslip.ForeColor = System.Drawing.Color.White;
			this.btnRetrievePayslip.Location = new System.Drawing.Point(15, 393);
			this.btnRetrievePayslip.Name = "btnRetrievePayslip";
			this.btnRetrievePayslip.Size = new System.Drawing.Size(113, 23);
			this.btnRetrievePayslip.TabIndex = 80;
			this.btnRetrievePayslip.TabStop = false;
			this.btnRetrievePayslip.Text = "Retrieve Payslip";
			this.btnRetrievePayslip.UseVisualStyleBackColor = false;
			this.btnRetrievePayslip.Click += new System.EventHandler(this.btnRetrievePayslip_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.BackColor = System.Drawing.Color.SteelBlue;
			this.btnPrint.ForeColor = System.Drawing.Color.White;
			this.btnPrint.Location = new System.Drawing.Point(157, 393);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(75, 23);
			this.btnPrint.TabIndex = 79;
			this.btnPrint.TabStop = false;
			this.btnPrint.Text = "Print";
			this.btnPrint.UseVisualStyleBackColor = false;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// txtMultiplier2
			// 
			this.txtMultiplier2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMultiplier2.Location = new System.Drawing.Point(231, 81);
			this.txtMultiplier2.Name = "txtMultiplier2";
			this.txtMultiplier2.Size = new System.Drawing.Size(63, 21);
			this.txtMultiplier2.TabIndex = 13;
			this.txtMultiplier2.TabStop = false;
			this.txtMultiplier2.Text = "0.00";
			this.txtMultiplier2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnTotal
			// 
			this.btnTotal.BackColor = System.Drawing.Color.SteelBlue;
			this.btnTotal.ForeColor = System.Drawing.Color.White;
			this.btnTotal.Location = new System.Drawing.Point(249, 193);
			this.btnTotal.Name = "btnTotal";
			this.btnTotal.Size = new System.Drawing.Size(64, 23);
			this.btnTotal.TabIndex = 78;
			this.btnTotal.TabStop = false;
			this.btnTotal.Text = "Total";
			this.btnTotal.UseVisualStyleBackColor = false;
			this.btnTotal.Click += new System.EventHandler(this.btnTotal_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(99, 198);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(55, 13);
			this.label8.TabIndex = 76;
			this.label8.Text = "Gross Pay";
			// 
			// txtGrossPay
			// 
			this.txtGrossPay.BackColor = System.Drawing.Color.White;
			this.txtGrossPay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtGrossPay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtGrossPay.Location = new System.Drawing.Point(161, 195);
			this.txtGrossPay.Name = "txtGrossPay";
			this.txtGrossPay.ReadOnly = true;
			this.txtGrossPay.Size = new System.Drawing.Size(75, 21);
			this.txtGrossPay.TabIndex = 75;
			this.txtGrossPay.TabStop = false;
			this.txtGrossPay.Text = "0.00";
			this.txtGrossPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(187, 362);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(45, 13);
			this.label7.TabIndex = 74;
			this.label7.Text = "Net Pay";
			// 
			// txtMultiplier1
			// 
			this.txtMultiplier1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMultiplier1.Location = new System.Drawing.Point(231, 54);
			this.txtMultiplier1.Name = "txtMultiplier1";
			this.txtMultiplier1.Size = new System.Drawing.Size(63, 21);
			this.txtMultiplier1.TabIndex = 11;
			this.txtMultiplier1.TabStop = false;
			this.txtMultiplier1.Text = "0.00";
			this.txtMultiplier1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtNetPay
			// 
			this.txtNetPay.BackColor = System.Drawing.Color.White;
			this.txtNetPay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNetPay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNetPay.Location = new System.Drawing.Point(238, 359);
			this.txtNetPay.Name = "txtNetPay";
			this.txtNetPay.ReadOnly = true;
			this.txtNetPay.Size = new System.Drawing.Size(75, 21);
			this.txtNetPay.TabIndex = 73;
			this.txtNetPay.TabStop = false;
			this.txtNetPay.Text = "0.00";
			this.txtNetPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 362);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(82, 13);
			this.label3.TabIndex = 71;
			this.label3.Text = "Total Deduction";
			// 
			// txtDeduction
			// 
			this.txtDeduction.BackColor = System.Drawing.Color.White;
			this.txtDeduction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDeduction.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtDeduction.Location = new System.Drawing.Point(102, 359);
			this.txtDeduction.Name = "txtDeduction";
			this.txtDeduction.ReadOnly = true;
			this.txtDeduction.Size = new System.Drawing.Size(75, 21);
			this.txtDeduction.TabIndex = 70;
			this.txtDeduction.TabStop = false;
			this.txtDeduction.Text = "0.00";
			this.txtDeduction.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// grdDeductions
			// 
			this.grdDeductions.AllowUserToAddRows = false;
			this.grdDeductions.AllowUserToDeleteRows = false;
			this.grdDeductions.AllowUserToResizeColumns = false;
			this.grdDeductions.AllowUserToResizeRows = false;
			this.grdDeductions.BackgroundColor = System.Drawing.Color.White;
			this.grdDeductions.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.grdDeductions.ColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Alignment=System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter, BackColor=System.Drawing.Color.SteelBlue, Font=new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), ForeColor=System.Drawing.Color.White, WrapMode=System.Windows.Forms.DataGridViewTriState.True };
			this.grdDeductions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdDeductions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
																							  this.dataGridViewTextBoxColumn1,
																							  this.dataGridViewTextBoxColumn2,
																							  this.dataGridViewTextBoxColumn3});
			this.grdDeductions.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Alignment=System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft, BackColor=System.Drawing.Color.White, Font=new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), ForeColor=System.Drawing.Color.Black, SelectionBackColor=System.Drawing.Color.White, SelectionForeColor=System.Drawing.Color.Black, WrapMode=System.Windows.Forms.DataGridViewTriState.False };
			this.grdDeductions.GridColor = System.Drawing.Color.Gainsboro;
			this.grdDeductions.Location = new System.Drawing.Point(17, 234);
			this.grdDeductions.MultiSelect = false;
			this.grdDeductions.Name = "grdDeductions";
			this.grdDeductions.RowHeadersVisible = false;
			this.grdDeductions.Size = new System.Drawing.Size(296, 119);
			this.grdDeductions.TabIndex = 69;
			this.grdDeductions.TabStop = false;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Alignment=System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
			this.dataGridViewTextBoxColumn1.HeaderText = "#";
			this.dataGridViewTextBoxColumn1.MinimumWidth = 35;
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxColumn1.Width = 35;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Alignment=System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft };
			this.dataGridViewTextBoxColumn2.HeaderText = "Description";
			this.dataGridViewTextBoxColumn2.MinimumWidth = 100;
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle() { Alignment=System.Windows.Forms.DataGridViewContentAlignment.MiddleRight };
			this.dataGridViewTextBoxColumn3.HeaderText = "Amount";
			this.dataGridViewTextBoxColumn3.MinimumWidth = 85;
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxColumn3.Width = 85;
			// 
			// txtMiscAmount
			// 
			this.txtMiscAmount.BackColor = System.Drawing.Color.White;
			this.txtMiscAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMiscAmount.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.txtMiscAmount.Enabled = false;
			this.txtMiscAmount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtMiscAmount.Location = new System.Drawing.Point(17, 162);
			this.txtMiscAmount.Name = "txtMiscAmount";
			this.txtMiscAmount.Size = new System.Drawing.Size(63, 21);
			this.txtMiscAmount.TabIndex = 9;
			this.txtMiscAmount.TabStop = false;
			this.txtMiscAmount.Text = "0.00";
			this.txtMiscAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMiscAmount.TextChanged += new System.EventHandler(this.txtMiscAmount_TextChanged);
			// 
			// txtRegHours
			// 
			this.txtRegHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRegHours.Location = new System.Drawing.Point(17, 27);
			this.txtRegHours.Name = "txtRegHours";
			this.txtRegHours.Size = new System.Drawing.Size(63, 21);
			this.txtRegHours.TabIndex = 1;
			this.txtRegHours.TabStop = false;
			this.txtRegHours.Text = "0";
			this.txtRegHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(86, 164);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(130, 13);
			this.label13.TabIndex = 8;
			this.label13.Text = "Miscellaneous / Allowance";
			// 
			// txtOvertime2
			// 
			this.txtOvertime2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOvertime2.Location = new System.Drawing.Point(17, 81);
			this.txtOvertime2.Name = "txtOvertime2";
			this.txtOvertime2.Size = new System.Drawing.Size(63, 21);
			this.txtOvertime2.TabIndex = 3;
			this.txtOvertime2.TabStop = false;
			this.txtOvertime2.Text = "0";
			this.txtOvertime2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(86, 110);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(149, 13);
			this.label11.TabIndex = 4;
			this.label11.Text = "Number of Paid Holiday Hours";
			// 
			// txtOvertime1
			// 
			this.txtOvertime1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOvertime1.Location = new System.Drawing.Point(17, 54);
			this.txtOvertime1.Name = "txtOvertime1";
			this.txtOvertime1.Size = new System.Drawing.Size(63, 21);
			this.txtOvertime1.TabIndex = 7;
			this.txtOvertime1.TabStop = false;
			this.txtOvertime1.Text = "0";
			this.txtOvertime1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(86, 83);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(144, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "Number of Hours Overtime x";
			// 
			// txtHolHours
			// 
			this.txtHolHours.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtHolHours.Location = new System.Drawing.Point(17, 108);
			this.txtHolHours.Name = "txtHolHours";
			this.txtHolHours.Size = new System.Drawing.Size(63, 21);
			this.txtHolHours.TabIndex = 5;
			this.txtHolHours.TabStop = false;
			this.txtHolHours.Text = "0";
			this.txtHolHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(86, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(144, 13);
			this.label12.TabIndex = 6;
			this.label12.Text = "Number of Hours Overtime x";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(86, 29);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(168, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "Number of Regular Hours Worked";
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.White;
			this.panel5.Controls.Add(this.lblEmpId);
			this.panel5.Controls.Add(this.lblActive);
			this.panel5.Controls.Add(this.btnWho);
			this.panel5.Controls.Add(this.txtEmployee);
			this.panel5.Controls.Add(this.dtpPayslip);
			this.panel5.Controls.Add(this.label2);
			this.panel5.Controls.Add(this.label1);
			this.panel5.Controls.Add(this.btnNew);
			this.panel5.Controls.Add(this.btnRetrieve);
			this.panel5.Location = new System.Drawing.Point(0, 96);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(327, 83);
			this.panel5.TabIndex = 64;
			// 
			// lblEmpId
			// 
			this.lblEmpId.AutoSize = true;
			this.lblEmpId.ForeColor = System.Drawing.Color.Red;
			this.lblEmpId.Location = new System.Drawing.Point(281, 15);
			this.lblEmpId.Name = "lblEmpId";
			this.lblEmpId.Size = new System.Drawing.Size(13, 13);
			this.lblEmpId.TabIndex = 16;
			this.lblEmpId.Text = "0";
			this.lblEmpId.Visible = false;
			// 
			// lblActive
			// 
			this.lblActive.AutoSize = true;
			this.lblActive.ForeColor = System.Drawing.Color.White;
			this.lblActive.Location = new System.Drawing.Point(252, 9);
			this.lblActive.Name = "lblActive";
			this.lblActive.Size = new System.Drawing.Size(13, 13);
			this.lblActive.TabIndex = 15;
			this.lblActive.Text = "0";
			// 
			// btnWho
			// 
			this.btnWho.BackColor = System.Drawing.Color.SteelBlue;
			this.btnWho.ForeColor = System.Drawing.Color.White;
			this.btnWho.Location = new System.Drawing.Point(238, 33);
			this.btnWho.Name = "btnWho";
			this.btnWho.Size = new System.Drawing.Size(38, 23);
			this.btnWho.TabIndex = 14;
			this.btnWho.TabStop = false;
			this.btnWho.Text = "?";
			this.btnWho.UseVisualStyleBackColor = false;
			this.btnWho.Click += new System.EventHandler(this.btnWho_Click);
			// 
			// txtEmployee
			// 
			this.txtEmployee.BackColor = System.Drawing.Color.White;
			this.txtEmployee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtEmployee.Location = new System.Drawing.Point(65, 34);
			this.txtEmployee.Name = "txtEmployee";
			this.txtEmployee.ReadOnly = true;
			this.txtEmployee.Size = new System.Drawing.Size(172, 21);
			this.txtEmployee.TabIndex = 13;
			this.txtEmployee.TabStop = false;
			this.txtEmployee.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// dtpPayslip
			// 
			this.dtpPayslip.CustomFormat = "ddd - MMM dd, yyyy";
			this.dtpPayslip.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpPayslip.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpPayslip.Location = new System.Drawing.Point(78, 61);
			this.dtpPayslip.Name = "dtpPayslip";
			this.dtpPayslip.Size = new System.Drawing.Size(121, 18);
			this.dtpPayslip.TabIndex = 12;
			this.dtpPayslip.TabStop = false;
			this.dtpPayslip.CloseUp += new System.EventHandler(this.dtpPayslip_CloseUp);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(6, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Payslip Date";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Employee";
			// 
			// btnNew
			// 
			this.btnNew.BackColor = System.Drawing.Color.SteelBlue;
			this.btnNew.ForeColor = System.Drawing.Color.White;
			this.btnNew.Location = new System.Drawing.Point(5, 4);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(113, 23);
			this.btnNew.TabIndex = 9;
			this.btnNew.TabStop = false;
			this.btnNew.Text = "New Employee";
			this.btnNew.UseVisualStyleBackColor = false;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnRetrieve
			// 
			this.btnRetrieve.BackColor = System.Drawing.Color.SteelBlue;
			this.btnRetrieve.ForeColor = System.Drawing.Color.White;
			this.btnRetrieve.Location = new System.Drawing.Point(124, 4);
			this.btnRetrieve.Name = "btnRetrieve";
			this.btnRetrieve.Size = new System.Drawing.Size(113, 23);
			this.btnRetrieve.TabIndex = 8;
			this.btnRetrieve.TabStop = false;
			this.btnRetrieve.Text = "Retrieve Employee";
			this.btnRetrieve.UseVisualStyleBackColor = false;
			this.btnRetrieve.Click += new System.EventHandler(this.btnRetrieve_Click);
			// 
			// panel0
			// 
			this.panel0.Controls.Add(this.btn0);
			this.panel0.Location = new System.Drawing.Point(3, 181);
			this.panel0.Name = "panel0";
			this.panel0.Size = new System.Drawing.Size(89, 30);
			this.panel0.TabIndex = 65;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btn1);
			this.panel1.Location = new System.Drawing.Point(91, 181);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(89, 30);
			this.panel1.TabIndex = 82;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btn2);
			this.panel2.Location = new System.Drawing.Point(179, 181);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(89, 30);
			this.panel2.TabIndex = 82;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.SteelBlue;
			this.label6.Location = new System.Drawing.Point(4, 638);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(102, 12);
			this.label6.TabIndex = 84;
			this.label6.Text = "Dradarix Solutions";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.SteelBlue;
			this.panel3.Controls.Add(this.label4);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(328, 94);
			this.panel3.TabIndex = 85;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(2, 4);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(217, 72);
			this.label4.TabIndex = 0;
			this.label4.Text = "Dradarix Solutions\r\nSample City, Country\r\n\r\ninfo@company.example";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(328, 652);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel0);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.pnlHome);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Payroll 5";
			this.Click += new System.EventHandler(this.FormMain_Click);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.pnlHome.ResumeLayout(false);
			this.pnlHome.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDeductions)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel0.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		// -------------------------------------------------------------------- 
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Index of the tab that was current when PanelVisible last showed a panel; -1 makes the
		/// first comparison differ.
		/// </summary>
		private int pnlActive = -1;
		/// <summary>
		/// True when the current employee and date have a stored payslip or the user agreed to
		/// overwrite one; SavePayslip and SaveDeductions receive it. Changing date or employee, or
		/// finding no stored row, resets it.
		/// </summary>
		private bool update = false;

		// -------------------------------------------------------------------- 
		public FormMain()
		{
			InitializeComponent();
		}

		// -------------------------------------------------------------------- 
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			// Checked first because the helpers and hosted panels below all need
			// payroll.Datasource.
			if (!Connect())
			{
				MessageBox.Show("Unable to connect to the database.", "Payroll 5");
				Close();
				return;
			}

			payslip = new Payroll.Payslip(payroll.Datasource);
			employee = new Payroll.Employee(payroll.Datasource);

			InitPanels();
		}

		// -------------------------------------------------------------------- 
		private bool Connect()
		{
			// The path is built from the current working directory, not the executable's folder,
			// so launching from elsewhere opens a different file.
			payroll = new Payroll.Payroll(Directory.GetCurrentDirectory() + @"\Database\Payroll.mdb");
			return payroll.Connected;
		}

		// -------------------------------------------------------------------- 
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			payroll.Datasource.CloseDatabase();
		}

		// -------------------------------------------------------------------- 
		private void InitPanels()
		{
			frmDeductions = new FormDeductions(payroll.Datasource);
			frmLeave = new FormLeave(payroll.Datasource);

			// Assumes each form's first control is its Panel. Adding these panels to this window's
			// Controls moves them out of the hidden forms, while the forms' own handlers on them
			// keep working.
			pnlDeductions = (System.Windows.Forms.Panel)frmDeductions.Controls[0];
			pnlLeave = (System.Windows.Forms.Panel)frmLeave.Controls[0];

			panels = new Panel[] { pnlDeductions, pnlLeave };

			Controls.AddRange(panels);
			// LoadPanels leaves pnlHome on top; lblActive is then set to "0" to mark the home tab.
			LoadPanels();
			
			lblActive.Text = "0";
			PanelEvents();
		}

		// -------------------------------------------------------------------- 
		private void LoadPanels()
		{
			// The bound 2 matches the panel count. lblActive is set before each PanelVisible call
			// because that method compares against it; after the loop pnlActive is 1.
			for(int i=0; i<2; i++)
			{
				lblActive.Text = Convert.ToString(i);
				PanelVisible(panels[i]);
				panels[i].SendToBack();
			}
		}

		// -------------------------------------------------------------------- 
		private void PanelVisible(System.Windows.Forms.Panel p)
		{
			// Callers update lblActive only after this call, so the test compares against the
			// previous tab. Trace: after start pnlActive is 1 and lblActive "0"; clicking
			// Deductions compares 1 with 0, shows the panel and sets pnlActive to 0.
			if(pnlActive != Convert.ToInt32(lblActive.Text))
			{
				p.Location = new Point(0, 212);
				p.Visible = true;
				p.BringToFront();
				pnlActive = Convert.ToInt32(lblActive.Text);
			}
		}

		// -------------------------------------------------------------------- 
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			FormEmployee frmEmp = new FormEmployee(payroll.Datasource);
			// Every dialog opens offset 155 right and 25 down from this window.
			frmEmp.Location = new Point(Location.X+155, Location.Y+25);
			frmEmp.ShowDialog();
		}
		
		// -------------------------------------------------------------------- 
		private void btnRetrieve_Click(object sender, System.EventArgs e)
		{
			FormEmployees frmEmp = new FormEmployees(payroll.Datasource);
			frmEmp.Location = new Point(Location.X+155, Location.Y+25);
			
			// On OK the id and name are stored and the date reset to today. RefreshData loads the
			// rate and clears the inputs, then RetrievePayslip loads any payslip saved for today.
			if(frmEmp.ShowDialog() == DialogResult.OK)
			{
				lblEmpId.Text = frmEmp.EmployeeId.ToString();
				txtEmployee.Text = frmEmp.Employee;
				dtpPayslip.Value = DateTime.Today;
				RefreshData();
				RetrievePayslip();
			}
		}

		// -------------------------------------------------------------------- 
		private void btnWho_Click(object sender, System.EventArgs e)
		{
			// Needs a selected employee; after an edit is confirmed, RefreshData reloads the rate
			// and clears the entered hours.
			if(lblEmpId.Text != "0")
			{
				FormEmployee frmEmp = new FormEmployee(payroll.Datasource, Convert.ToInt32(lblEmpId.Text));
				frmEmp.Location = new Point(Location.X+155, Location.Y+25);
				if(frmEmp.ShowDialog() == DialogResult.OK) RefreshData();
			}
		}

		// -------------------------------------------------------------------- 
		private void btnTotal_Click(object sender, System.EventArgs e)
		{
			double hours1, rate1, hours2, rate2, hours3, hours4, hours5, miscAmount;

			if(lblEmpId.Text == "0") return;

			// Each box is parsed and written back in normalized form, so the fields show the
			// values used. Multipliers are comma-formatted.
			hours1 = payroll.Utilities.ToDouble(txtRegHours.Text.Trim());
			txtRegHours.Text = hours1.ToString();
			hours2 = payroll.Utilities.ToDouble(txtOvertime1.Text.Trim());
			txtOvertime1.Text = hours2.ToString();
			rate1 = payroll.Utilities.ToDouble(txtMultiplier1.Text.Trim());
			txtMultiplier1.Text = payroll.Utilities.Comma(rate1.ToString());
			hours3 = payroll.Utilities.ToDouble(txtOvertime2.Text.Trim());
			txtOvertime2.Text = hours3.ToString();
			rate2 = payroll.Utilities.ToDouble(txtMultiplier2.Text.Trim());
			txtMultiplier2.Text = payroll.Utilities.Comma(rate2.ToString());
			hours5 = payroll.Utilities.ToDouble(txtVacHours.Text.Trim());
			txtVacHours.Text = hours5.ToString();
			hours4 = payroll.Utilities.ToDouble(txtHolHours.Text.Trim());
			txtHolHours.Text = hours4.ToString();
			// Writing a different string into txtMiscAmount raises TextChanged, which reruns this
			// method once more; the nested pass writes the same text, so the chain stops there.
			miscAmount = payroll.Utilities.ToDouble(txtMiscAmount.Text);

			if(miscAmount == 0) txtMiscAmount.Text = "0.00";
			else txtMiscAmount.Text = payroll.Utilities.Comma(miscAmount.ToString());

			// hours2 and hours3 are reused to hold overtime amounts instead of hours.
			hours2 = hours2*rate1;
			hours3 = hours3*rate2;
			// Gross pay is (regular + holiday + vacation hours) × hourly rate, plus the two
			// overtime amounts and the misc amount. Here hours5 holds vacation hours, and hours2
			// and hours3 now hold amounts. Each overtime amount is hours × its multiplier field
			// only. Example: 40 regular, 8 vacation, rate 10, overtime 5 × 1.5 gives 480 + 7.5 =
			// 487.50.
			double totalAmount = ((hours1+hours4+hours5)*hourlyRate) + hours2 + hours3;
			totalAmount += miscAmount;
			// Rounded before display, because deductions are later computed from the displayed
			// text.
			totalAmount = Math.Round(totalAmount,2);
			txtGrossPay.Text = payroll.Utilities.Comma(totalAmount.ToString());

			// Must follow the gross pay update, since percentage deductions read txtGrossPay.
			RefreshDeductions();
		}

		// -------------------------------------------------------------------- 
		private void RefreshDeductions()
		{
			DataTable t;
			
			// The grid is cleared, tax rows of type 0 are added, and then type 1 rows are appended
			// at the row count left by the first call, so numbering continues across both.
			grdDeductions.RowCount = 0;

			t = frmDeductions.RetrieveDeductions(0);
			Deductions(t, grdDeductions.RowCount, true);

			t = frmDeductions.RetrieveDeductions(1);
			Deductions(t, grdDeductions.RowCount, false);


			double totalDeduction = 0;

			for(int x=0; x<grdDeductions.RowCount; x++)
			{
				// Sums the third column as text with commas removed. Tax rows were already
				// formatted, while other rows hold raw values.
				totalDeduction += Convert.ToDouble(payroll.Utilities.Uncomma(Convert.ToString(grdDeductions[2,x].Value)));
			}

			totalDeduction = Math.Round(totalDeduction,2);
			txtDeduction.Text = payroll.Utilities.Comma(totalDeduction.ToString());

			// Example: gross 1,000.00 with a 10% tax row (100.00) and a fixed 20 row gives
			// deduction 120.00 and net 880.00.
			double netPayment = Convert.ToDouble(payroll.Utilities.Uncomma(txtGrossPay.Text))-totalDeduction;
			netPayment = Math.Round(netPayment,2);
			txtNetPay.Text = payroll.Utilities.Comma(netPayment.ToString());
		}

		// -------------------------------------------------------------------- 
		private void btn0_Click(object sender, System.EventArgs e)
		{
			// Each tab button acts only when its tab is not already active.
			if(lblActive.Text != "0")
			{
				PanelVisible(pnlHome);
				lblActive.Text = "0";
			}
		}

		// -------------------------------------------------------------------- 
		private void btn1_Click(object sender, System.EventArgs e)
		{
			if(lblActive.Text != "1")
			{
				PanelVisible(panels[0]);
				lblActive.Text = "1";
				// The deductions panel gets the current payslip date each time it is opened.
				frmDeductions.DeducDate = dtpPayslip.Value;
			}
		}

		// -------------------------------------------------------------------- 
		private void btn2_Click(object sender, System.EventArgs e)
		{
			if(lblActive.Text != "2")
			{
				PanelVisible(panels[1]);
				lblActive.Text = "2";
				// Reloads the leave list for the selected employee, with id 0 when none is
				// selected.
				frmLeave.RefreshLeave(Convert.ToInt32(lblEmpId.Text));
			}
		}

		// -------------------------------------------------------------------- 
		private void PanelEvents()
		{
			// The hosted panels' Paint events draw separator lines here.
			pnlDeductions.Paint += new PaintEventHandler(this.pnlDeductions_Paint);
			pnlLeave.Paint += new PaintEventHandler(this.pnlLeave_Paint);

			// The buttons are looked up by name; if a name is missing the lookup returns null and
			// the += throws. All nine buttons route to FormMain_Click.
			panels[0].Controls["btnNewTax"].Click += new EventHandler(this.FormMain_Click);
			panels[0].Controls["btnNewDeduc"].Click += new EventHandler(this.FormMain_Click);
			panels[0].Controls["btnEditTax"].Click += new EventHandler(this.FormMain_Click);
			panels[0].Controls["btnEditDeduc"].Click += new EventHandler(this.FormMain_Click);
			panels[0].Controls["btnTaxValue"].Click += new EventHandler(this.FormMain_Click);
			panels[0].Controls["btnDeducValue"].Click += new EventHandler(this.FormMain_Click);

			panels[1].Controls["btnNew"].Click += new EventHandler(this.FormMain_Click);
			panels[1].Controls["btnEdit"].Click += new EventHandler(this.FormMain_Click);
			panels[1].Controls["btnDelete"].Click += new EventHandler(this.FormMain_Click);
		}

		// -------------------------------------------------------------------- 
		private void FormMain_Click(object sender, System.EventArgs e)
		{
			// One handler serves the window's own Click and the nine hosted buttons. It tells them
			// apart by which button has focus, since a clicked button takes focus. A return inside
			// any branch leaves the whole method.
			FormLeaveDate frmLeaveDate;

			if(panels[0].Controls["btnNewTax"].Focused)
			{
				NewTaxDeduc(0);
			}

			if(panels[0].Controls["btnNewDeduc"].Focused)
			{
				NewTaxDeduc(1);
			}

			if(panels[0].Controls["btnEditTax"].Focused)
			{
				EditDescription(0);
			}

			if(panels[0].Controls["btnEditDeduc"].Focused)
			{
				EditDescription(1);
			}

			if(panels[0].Controls["btnTaxValue"].Focused)
			{
				if(lblEmpId.Text == "0") return;
				TaxDeducValue(0);
			}

			if(panels[0].Controls["btnDeducValue"].Focused)
			{
				if(lblEmpId.Text == "0") return;
				TaxDeducValue(1);
			}

			if(panels[1].Controls["btnNew"].Focused)
			{
				if(lblEmpId.Text == "0") return;
				frmLeaveDate = new FormLeaveDate(payroll.Datasource);
				frmLeaveDate.Location = new Point(Location.X+155, Location.Y+25);
				// LeaveType 0 gives a "Sick" title and any other value a "Vacation" title; the
				// same type is passed into the dialog.
				if(frmLeave.LeaveType == 0) frmLeaveDate.Text = "Sick " + frmLeaveDate.Text;
				else frmLeaveDate.Text = "Vacation " + frmLeaveDate.Text;
				frmLeaveDate.EmployeeId = Convert.ToInt32(lblEmpId.Text);
				frmLeaveDate.LeaveType = frmLeave.LeaveType;
				frmLeaveDate.UpdateLeave = false;

				if(frmLeaveDate.ShowDialog() == DialogResult.OK)
					frmLeave.RefreshLeave(Convert.ToInt32(lblEmpId.Text));

				panels[1].Focus();
			}

			if(panels[1].Controls["btnEdit"].Focused)
			{
				if(lblEmpId.Text == "0") return;
				// Editing needs a selected leave row, which is handed to the dialog along with
				// UpdateLeave true.
				if(frmLeave.Row == null) return;
				frmLeaveDate = new FormLeaveDate(payroll.Datasource);
				frmLeaveDate.Location = new Point(Location.X+155, Location.Y+25);
				if(frmLeave.LeaveType == 0) frmLeaveDate.Text = "Sick " + frmLeaveDate.Text;
				else frmLeaveDate.Text = "Vacation " + frmLeaveDate.Text;
				frmLeaveDate.EmployeeId = Convert.ToInt32(lblEmpId.Text);
				frmLeaveDate.LeaveType = frmLeave.LeaveType;
				frmLeaveDate.UpdateLeave = true;
				frmLeaveDate.Row = frmLeave.Row;

				if(frmLeaveDate.ShowDialog() == DialogResult.OK)
					frmLeave.RefreshLeave(Convert.ToInt32(lblEmpId.Text));

				panels[1].Focus();
			}

			if(panels[1].Controls["btnDelete"].Focused)
			{
				// This branch only reloads the leave list for the current employee.
				frmLeave.RefreshLeave(Convert.ToInt32(lblEmpId.Text));
				panels[1].Focus();
			}
		}

		// -------------------------------------------------------------------- 
		private void NewTaxDeduc(int deducType)
		{
			// Type 0 is titled as percentage based and 1 as amount based. On OK the new deduction
			// goes to the deductions panel through RefreshDeductions with first argument 0.
			FormDeduction newTax = new FormDeduction(payroll.Datasource);
			newTax.DeducType = deducType;
			newTax.Location = new Point(Location.X+155, Location.Y+25);
			if(deducType == 0) newTax.Text = "Percentage Base Deduction";
			else newTax.Text = "Amount Base Deduction";

			if(newTax.ShowDialog() == DialogResult.OK)
			{
				frmDeductions.RefreshDeductions(0, newTax.Deduction);
			}

			panels[0].Focus();
		}

		// -------------------------------------------------------------------- 
		private void EditDescription(int deducType)
		{
			// Opens with the description currently selected on the deductions panel; on OK the new
			// name is sent back for the same type.
			FormEditDeduction editTax = new FormEditDeduction(payroll.Datasource);
			editTax.Location = new Point(Location.X+155, Location.Y+25);
			if(deducType == 0) editTax.Text += " Tax Description"; 
			else editTax.Text += " Deduction Description";
			editTax.CurrentName = frmDeductions.Description;
			editTax.DeducType = deducType;
			
			if(editTax.ShowDialog() == DialogResult.OK)
			{
				frmDeductions.RefreshDeduction(deducType, editTax.NewName);
			}

			panels[0].Focus();
		}

		// -------------------------------------------------------------------- 
		private void TaxDeducValue(int deducType)
		{
			// Opens with the selected deduction's description and its value with commas removed;
			// on OK the edited value goes back to the deductions panel.
			FormDeducValue deducValue = new FormDeducValue(payroll.Datasource);
			deducValue.Location = new Point(Location.X+155, Location.Y+25);
			deducValue.txtDescription.Text = frmDeductions.Description;
			if(deducType == 0) deducValue.Text = "Percentage Base Deduction"; 
			else deducValue.Text = "Amount Base Deduction";
			deducValue.DeducValue = payroll.Utilities.Uncomma(frmDeductions.DeducValue);
			
			if(deducValue.ShowDialog() == DialogResult.OK)
			{
				frmDeductions.RefreshValues(deducType, deducValue.DeducValue);
			}

			panels[0].Focus();
		}
		
		// -------------------------------------------------------------------- 
		private void pnlLeave_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Coordinates are relative to the panel being painted.
			DrawLine(e.Graphics, 17, 42);
		}

		// -------------------------------------------------------------------- 
		private void pnlDeductions_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawLine(e.Graphics, 17, 19);
			DrawLine(e.Graphics, 17, 230);
		}

		// -------------------------------------------------------------------- 
		private void pnlHome_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawLine(e.Graphics, 17, 19);
			DrawLine(e.Graphics, 17, 187);
			DrawLine(e.Graphics, 17, 226);
		}

		// -------------------------------------------------------------------- 
		private void DrawLine(System.Drawing.Graphics g, int x, int y)
		{
			System.Drawing.Pen myPen = new System.Drawing.Pen(System.Drawing.Color.LightBlue);   
			myPen.Width = 2;
			g.DrawLine(myPen, x, y, x+295, y);
			myPen.Color = System.Drawing.Color.SteelBlue;
			myPen.Width = 1;
			g.DrawLine(myPen, x+1, y, x+294, y);
			myPen.Dispose();
		}

		// -------------------------------------------------------------------- 
		private void Deductions(DataTable t, int ro, bool tax)
		{
			// ro is the first grid row to fill; grid row i reads table row i-ro, and the first
			// column numbers rows from 1 across both calls.
			if(t.Rows.Count > 0)
			{
				for(int i = ro; i < t.Rows.Count+ro; i++)
				{
					grdDeductions.Rows.Add();
					grdDeductions[0,i].Value = i+1;
					grdDeductions[1,i].Value = t.Rows[i-ro][0];
					if(tax)
					{
						// Tax rows store a percentage of the displayed gross pay; 12.5 on a gross
						// of 2,000.00 gives 250.00.
						double amount = Convert.ToDouble(t.Rows[i-ro][1])/100;
						amount *= Convert.ToDouble(payroll.Utilities.Uncomma(txtGrossPay.Text));
						amount = Math.Round(amount, 2);
						grdDeductions[2,i].Value = payroll.Utilities.Comma(amount.ToString());
					}
					else grdDeductions[2,i].Value = t.Rows[i-ro][1];
				}
			}
		}

		// -------------------------------------------------------------------- 
		private void btnRetrievePayslip_Click(object sender, System.EventArgs e)
		{
			// Needs a selected employee.
			if(lblEmpId.Text == "0") return;
			FormPayslips frmPayslips = new FormPayslips(payroll.Datasource);
			frmPayslips.Location = new Point(Location.X+155, Location.Y+25);
			frmPayslips.Employee = txtEmployee.Text;
			frmPayslips.EmployeeId = Convert.ToInt32(lblEmpId.Text);

			if(frmPayslips.ShowDialog() == DialogResult.OK)
			{
				// Takes the hourly rate stored with that payslip, not the employee's current rate,
				// before loading its fields.
				hourlyRate = frmPayslips.HourlyRate;
				RetrieveData(frmPayslips.PayslipDate);
			}
		}

		// -------------------------------------------------------------------- 
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if(lblEmpId.Text == "0") return;
			
			// Printing stops if the grid has more than 15 deduction rows.
			if(grdDeductions.RowCount > 15)
			{
				MessageBox.Show("Deductions have exceeded the maximum limit of 15.\n"
					+"Deduction limit is done to control the text on your print-outs.\n"
					+"Contact support@company.example to correct this problem.",
					"Payroll 5 - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			MessageBox.Show("Please don't forget to save this payslip for your future reference.",
				"Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			FormPrint frmPrint = new FormPrint(payroll.Datasource);
			frmPrint.Location = new Point(Location.X+155, Location.Y+25);
			frmPrint.EmployeeId = Convert.ToInt32(lblEmpId.Text);
			frmPrint.PayslipDate = dtpPayslip.Value;
			frmPrint.lblDate.Text = dtpPayslip.Text;
			// The grid itself is handed over, not a copy of its rows.
			frmPrint.GridDeductions = grdDeductions;
			frmPrint.txtRate1.Text = payroll.Utilities.Comma(hourlyRate.ToString());
			frmPrint.txtRate2.Text = txtMultiplier1.Text;
			frmPrint.txtRate3.Text = txtMultiplier2.Text;
			// Rates 1, 4 and 5 are the hourly rate, for regular, holiday and vacation hours; 2 and
			// 3 are the overtime multipliers and 6 the misc amount.
			frmPrint.txtRate4.Text = payroll.Utilities.Comma(hourlyRate.ToString());
			frmPrint.txtRate5.Text = payroll.Utilities.Comma(hourlyRate.ToString());
			frmPrint.txtRate6.Text = txtMiscAmount.Text;
			frmPrint.txtHours1.Text = txtRegHours.Text;
			frmPrint.txtHours2.Text = txtOvertime1.Text;
			frmPrint.txtHours3.Text = txtOvertime2.Text;
			frmPrint.txtHours4.Text = txtHolHours.Text;
			frmPrint.txtHours5.Text = txtVacHours.Text;
			
			frmPrint.ShowDialog();
		}

		// -------------------------------------------------------------------- 
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(lblEmpId.Text == "0") return;
			// Totals are recalculated first, so the saved fields match what gross and deductions
			// were computed from.
			btnTotal_Click(this, null);
			if(txtNetPay.Text == "0") return;

			// The overwrite prompt appears only while update is false. Answering yes sets update,
			// so later saves for the same date skip it.
			if(payslip.PayslipExists(Convert.ToInt32(lblEmpId.Text), dtpPayslip.Value) && !update)
			{
				if(MessageBox.Show("Payslip with the same date already exists.\n"
					+"Do you want to overwrite the existing payslip?",
					"Payroll 5", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					txtGrossPay.Focus();
					return;
				}

				update = true;
			}

			if(MessageBox.Show("Please review the payslip before saving.\n"
				+"Do you want to continue saving this paylip?",
				"Payroll 5", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if(payslip.SavePayslip(Convert.ToInt32(lblEmpId.Text), dtpPayslip.Value,
						Convert.ToDouble(payroll.Utilities.Uncomma(txtRegHours.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtOvertime1.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtMultiplier1.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtOvertime2.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtMultiplier2.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtHolHours.Text)),
						Convert.ToDouble(payroll.Utilities.Uncomma(txtVacHours.Text)),
						hourlyRate, update))
				{
					// Deductions are saved only after the payslip row is saved.
					if(frmDeductions.SaveDeductions(Convert.ToInt32(lblEmpId.Text),dtpPayslip.Value,update))
						MessageBox.Show("New payslip saved.", "Payslip 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else MessageBox.Show("Unable to save new payslip.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		// -------------------------------------------------------------------- 
		private void RetrieveData(DateTime d)
		{
			// Assumes a stored row exists and falls back to false when none is found.
			update = true;
			dtpPayslip.Value = d;

			DataTable t = payslip.RetrievePayslip(Convert.ToInt32(lblEmpId.Text), dtpPayslip.Value);

			if(t.Rows.Count > 0)
			{
				// Column order 0 to 6 is regular hours, first overtime, second overtime, first
				// multiplier, second multiplier, holiday and vacation.
				txtRegHours.Text = Convert.ToString(t.Rows[0][0]);
				txtOvertime1.Text = Convert.ToString(t.Rows[0][1]); 
				txtOvertime2.Text = Convert.ToString(t.Rows[0][2]);
				txtMultiplier1.Text = Convert.ToString(t.Rows[0][3]);
				txtMultiplier2.Text = Convert.ToString(t.Rows[0][4]); 
				txtHolHours.Text = Convert.ToString(t.Rows[0][5]);
				txtVacHours.Text = Convert.ToString(t.Rows[0][6]); 

				frmDeductions.RetrieveDeducValues(Convert.ToInt32(lblEmpId.Text), dtpPayslip.Value);
				btnTotal_Click(this, null);
			}
			else update = false;

			// Runs whether or not a payslip was found; the text change reruns the total.
			txtMiscAmount.Text = MiscAmount();
		}
		
		// -------------------------------------------------------------------- 
		private string MiscAmount()
		{
			// Sums the second column of every misc record for the employee and date; with no
			// records the result is a formatted zero.
			Payroll.Miscellaneous misc = new Payroll.Miscellaneous(payroll.Datasource);
			DataTable t = misc.RetrieveMisc(Convert.ToInt32(lblEmpId.Text), dtpPayslip.Value);
			double totalMisc = 0;

			if(t.Rows.Count > 0)
			{
				for(int i = 0; i < t.Rows.Count; i++)
				{
					totalMisc += Convert.ToDouble(t.Rows[i][1]);
				}
			}

			return payroll.Utilities.Comma(totalMisc);
		}

		// -------------------------------------------------------------------- 
		private void RefreshData()
		{
			// Clears every input to zero, takes the rate from the employee record and reloads both
			// hosted panels. The final total shows zero pay and rebuilds the deductions.
			update = false;
			RefreshHourlyRate();
			txtRegHours.Text = "0";
			txtOvertime1.Text = "0";
			txtOvertime2.Text = "0";
			txtMultiplier1.Text = "0";
			txtMultiplier2.Text = "0";
			txtHolHours.Text = "0";
			txtVacHours.Text = "0";
			txtMiscAmount.Text = "0.00";
			grdDeductions.RowCount = 0;
			frmDeductions.RefreshDeductions();
			frmLeave.RefreshLeave(Convert.ToInt32(lblEmpId.Text));
			btnTotal_Click(this, null);
		}

		// -------------------------------------------------------------------- 
		private void RefreshHourlyRate()
		{
			hourlyRate = employee.RetrieveRate(Convert.ToInt32(lblEmpId.Text));
		}

		// -------------------------------------------------------------------- 
		private void dtpPayslip_CloseUp(object sender, System.EventArgs e)
		{
			update = false;
			// Without an employee the date snaps back to today.
			if(lblEmpId.Text == "0") dtpPayslip.Value = DateTime.Today;

			else
			{
				// RetrievePayslip itself runs RefreshData and RetrieveData, so the rate is
				// reloaded and any stored payslip for the new date replaces the inputs.
				RefreshHourlyRate();
				RetrievePayslip();
				btnTotal_Click(this, null);
			}
		}

		// -------------------------------------------------------------------- 
		private void btnMisc_Click(object sender, System.EventArgs e)
		{
			if(lblEmpId.Text == "0") return;
			FormMisc miscForm = new FormMisc(payroll.Datasource, Convert.ToInt32(lblEmpId.Text));
			miscForm.dtpMisc.Value = dtpPayslip.Value;
			miscForm.Location = new Point(Location.X+155, Location.Y+25);
			miscForm.ShowDialog();

			// The misc total is copied back only if the dialog's date still matches the payslip
			// date.
			if(dtpPayslip.Value == miscForm.dtpMisc.Value)
				txtMiscAmount.Text = payroll.Utilities.Comma(miscForm.totalAmount);
		}

		// -------------------------------------------------------------------- 
		private void RetrievePayslip()
		{
			RefreshData();
			// The round trip through a short date string drops the time of day, so the lookup is
			// by date alone.
			RetrieveData(Convert.ToDateTime(dtpPayslip.Value.ToShortDateString()));
		}

		// -------------------------------------------------------------------- 
		private void txtMiscAmount_TextChanged(object sender, System.EventArgs e)
		{
			// Keeps gross and net pay in step whenever the misc amount changes.
			btnTotal_Click(this, null);
		}		 
	}
}
