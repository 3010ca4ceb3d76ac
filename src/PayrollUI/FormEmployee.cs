using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for adding a new employee or editing an existing one.
    /// </summary>
    public class FormEmployee : Form
    {
        /* UI Controls */
        private TextBox txtLastname;
        private TextBox txtFirstname;
        private TextBox txtMiddleName;
        private TextBox txtBirthDate;
        private ComboBox cboGender;
        private ComboBox cboStatus;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private TextBox txtContactNum1;
        private TextBox txtContactNum2;
        private TextBox txtIdNum;
        private TextBox txtSsNum;
        private TextBox txtTin;
        private TextBox txtBankAccountNum;
        private TextBox txtHourlyRate;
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
        private Button btnSave;

        /* Private members */
        private readonly int _id;
        private readonly Utilities _utilities = new Utilities();

        /* DB UI Controls */
        private readonly Employee _employee;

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
            this.txtLastname = new TextBox();
            this.label1 = new Label();
            this.txtFirstname = new TextBox();
            this.label2 = new Label();
            this.txtMiddleName = new TextBox();
            this.label3 = new Label();
            this.txtBirthDate = new TextBox();
            this.label4 = new Label();
            this.cboGender = new ComboBox();
            this.label5 = new Label();
            this.cboStatus = new ComboBox();
            this.label6 = new Label();
            this.txtAddress1 = new TextBox();
            this.label7 = new Label();
            this.txtAddress2 = new TextBox();
            this.label8 = new Label();
            this.txtContactNum1 = new TextBox();
            this.label9 = new Label();
            this.txtContactNum2 = new TextBox();
            this.label10 = new Label();
            this.txtIdNum = new TextBox();
            this.label11 = new Label();
            this.txtSsNum = new TextBox();
            this.label12 = new Label();
            this.txtTin = new TextBox();
            this.label13 = new Label();
            this.txtBankAccountNum = new TextBox();
            this.label14 = new Label();
            this.txtHourlyRate = new TextBox();
            this.label15 = new Label();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Last name";
            // 
            // txtLastname
            // 
            this.txtLastname.BorderStyle = BorderStyle.FixedSingle;
            this.txtLastname.Location = new Point(100, 12);
            this.txtLastname.Name = "txtLastname";
            this.txtLastname.Size = new Size(167, 21);
            this.txtLastname.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(11, 40);
            this.label2.Name = "label2";
            this.label2.Text = "First name";
            // 
            // txtFirstname
            // 
            this.txtFirstname.BorderStyle = BorderStyle.FixedSingle;
            this.txtFirstname.Location = new Point(100, 37);
            this.txtFirstname.Name = "txtFirstname";
            this.txtFirstname.Size = new Size(167, 21);
            this.txtFirstname.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(11, 65);
            this.label3.Name = "label3";
            this.label3.Text = "Middle name";
            // 
            // txtMiddleName
            // 
            this.txtMiddleName.BorderStyle = BorderStyle.FixedSingle;
            this.txtMiddleName.Location = new Point(100, 62);
            this.txtMiddleName.Name = "txtMiddleName";
            this.txtMiddleName.Size = new Size(167, 21);
            this.txtMiddleName.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(11, 90);
            this.label4.Name = "label4";
            this.label4.Text = "Birth date";
            // 
            // txtBirthDate
            // 
            this.txtBirthDate.BorderStyle = BorderStyle.FixedSingle;
            this.txtBirthDate.Location = new Point(100, 87);
            this.txtBirthDate.Name = "txtBirthDate";
            this.txtBirthDate.Size = new Size(167, 21);
            this.txtBirthDate.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(11, 115);
            this.label5.Name = "label5";
            this.label5.Text = "Gender";
            // 
            // cboGender
            // 
            this.cboGender.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGender.Items.AddRange(new object[] {
                "Male",
                "Female"});
            this.cboGender.Location = new Point(100, 112);
            this.cboGender.Name = "cboGender";
            this.cboGender.Size = new Size(100, 21);
            this.cboGender.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(11, 140);
            this.label6.Name = "label6";
            this.label6.Text = "Status";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStatus.Items.AddRange(new object[] {
                "Single",
                "Married"});
            this.cboStatus.Location = new Point(100, 137);
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new Size(100, 21);
            this.cboStatus.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(11, 165);
            this.label7.Name = "label7";
            this.label7.Text = "Address 1";
            // 
            // txtAddress1
            // 
            this.txtAddress1.BorderStyle = BorderStyle.FixedSingle;
            this.txtAddress1.Location = new Point(100, 162);
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new Size(167, 21);
            this.txtAddress1.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(11, 190);
            this.label8.Name = "label8";
            this.label8.Text = "Address 2";
            // 
            // txtAddress2
            // 
            this.txtAddress2.BorderStyle = BorderStyle.FixedSingle;
            this.txtAddress2.Location = new Point(100, 187);
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new Size(167, 21);
            this.txtAddress2.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(11, 215);
            this.label9.Name = "label9";
            this.label9.Text = "Contact no. 1";
            // 
            // txtContactNum1
            // 
            this.txtContactNum1.BorderStyle = BorderStyle.FixedSingle;
            this.txtContactNum1.Location = new Point(100, 212);
            this.txtContactNum1.Name = "txtContactNum1";
            this.txtContactNum1.Size = new Size(167, 21);
            this.txtContactNum1.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(11, 240);
            this.label10.Name = "label10";
            this.label10.Text = "Contact no. 2";
            // 
            // txtContactNum2
            // 
            this.txtContactNum2.BorderStyle = BorderStyle.FixedSingle;
            this.txtContactNum2.Location = new Point(100, 237);
            this.txtContactNum2.Name = "txtContactNum2";
            this.txtContactNum2.Size = new Size(167, 21);
            this.txtContactNum2.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(11, 265);
            this.label11.Name = "label11";
            this.label11.Text = "ID number";
            // 
            // txtIdNum
            // 
            this.txtIdNum.BorderStyle = BorderStyle.FixedSingle;
            this.txtIdNum.Location = new Point(100, 262);
            this.txtIdNum.Name = "txtIdNum";
            this.txtIdNum.Size = new Size(167, 21);
            this.txtIdNum.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(11, 290);
            this.label12.Name = "label12";
            this.label12.Text = "SS number";
            // 
            // txtSsNum
            // 
            this.txtSsNum.BorderStyle = BorderStyle.FixedSingle;
            this.txtSsNum.Location = new Point(100, 287);
            this.txtSsNum.Name = "txtSsNum";
            this.txtSsNum.Size = new Size(167, 21);
            this.txtSsNum.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(11, 315);
            this.label13.Name = "label13";
            this.label13.Text = "TIN";
            // 
            // txtTin
            // 
            this.txtTin.BorderStyle = BorderStyle.FixedSingle;
            this.txtTin.Location = new Point(100, 312);
            this.txtTin.Name = "txtTin";
            this.txtTin.Size = new Size(167, 21);
            this.txtTin.TabIndex = 12;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(11, 340);
            this.label14.Name = "label14";
            this.label14.Text = "Bank account";
            // 
            // txtBankAccountNum
            // 
            this.txtBankAccountNum.BorderStyle = BorderStyle.FixedSingle;
            this.txtBankAccountNum.Location = new Point(100, 337);
            this.txtBankAccountNum.Name = "txtBankAccountNum";
            this.txtBankAccountNum.Size = new Size(167, 21);
            this.txtBankAccountNum.TabIndex = 13;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(11, 365);
            this.label15.Name = "label15";
            this.label15.Text = "Hourly rate";
            // 
            // txtHourlyRate
            // 
            this.txtHourlyRate.BorderStyle = BorderStyle.FixedSingle;
            this.txtHourlyRate.Location = new Point(100, 362);
            this.txtHourlyRate.Name = "txtHourlyRate";
            this.txtHourlyRate.Size = new Size(167, 21);
            this.txtHourlyRate.TabIndex = 14;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.SteelBlue;
            this.btnSave.ForeColor = Color.White;
            this.btnSave.Location = new Point(192, 392);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // FormEmployee
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(279, 427);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtLastname);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFirstname);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMiddleName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBirthDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboGender);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboStatus);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtAddress1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtAddress2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtContactNum1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtContactNum2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtIdNum);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtSsNum);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtTin);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtBankAccountNum);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtHourlyRate);
            this.Controls.Add(this.label15);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEmployee";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "New Employee";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor for a new employee
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormEmployee (Datasource d)
        {
            // Must run first: the combo boxes indexed below are created here.
            InitializeComponent();

            _employee = new Employee(d);
            // Index 0 is "Male" and "Single", so a new employee saves 0 and 0 unless the user
            // picks otherwise.
            cboGender.SelectedIndex = 0;
            cboStatus.SelectedIndex = 0;

            // Starting at None means closing by the window frame leaves the result as Cancel.
            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Constructor for editing an employee: loads the employee and saves as an update.
        /// </summary>
        /// <param name="d">Datasource</param>
        /// <param name="id">Id of the employee</param>
        public FormEmployee (Datasource d, int id) : this(d)
        {
            // Assignable here because readonly fields may be set in any constructor. If
            // RetrieveEmployee returns no row for this id, Rows[0] below throws and the form is
            // not built.
            _id = id;
            Text = "Edit Employee";

            // Columns in table order: Id, HourlyRate, IdNum, SsNum, Tin, BankAccountNum,
            // Lastname, Firstname, MiddleName, BirthDate, Gender, Status, Address1, Address2,
            // ContactNum1, ContactNum2.
            DataRow r = _employee.RetrieveEmployee(id).Rows[0];
            txtHourlyRate.Text = _utilities.Comma(r[1]);
            txtIdNum.Text = Convert.ToString(r[2]);
            txtSsNum.Text = Convert.ToString(r[3]);
            txtTin.Text = Convert.ToString(r[4]);
            txtBankAccountNum.Text = Convert.ToString(r[5]);
            txtLastname.Text = Convert.ToString(r[6]);
            txtFirstname.Text = Convert.ToString(r[7]);
            txtMiddleName.Text = Convert.ToString(r[8]);
            // Birth date is kept as plain text; it is never parsed as a date on load or save.
            txtBirthDate.Text = Convert.ToString(r[9]);
            // The stored integer becomes the combo index directly; any value other than 0 or 1
            // makes SelectedIndex throw ArgumentOutOfRangeException.
            cboGender.SelectedIndex = Convert.ToInt32(r[10]);
            cboStatus.SelectedIndex = Convert.ToInt32(r[11]);
            txtAddress1.Text = Convert.ToString(r[12]);
            txtAddress2.Text = Convert.ToString(r[13]);
            txtContactNum1.Text = Convert.ToString(r[14]);
            txtContactNum2.Text = Convert.ToString(r[15]);
        }

        /// <summary>
        /// This procedure saves the employee, as a new row or as an update of the loaded one.
        /// </summary>
        private void btnSave_Click (object sender, EventArgs e)
        {
            // Only the two names are required; every other field may be saved empty.
            if ((txtLastname.Text.Trim() == string.Empty) || (txtFirstname.Text.Trim() == string.Empty))
            {
                MessageBox.Show("Please enter the last name and the first name of the employee.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Gender and status are the combo indexes: Male/Female = 0/1, Single/Married = 0/1.
            if (_employee.NewEmployee(_utilities.ToDouble(txtHourlyRate.Text), txtIdNum.Text, txtSsNum.Text, txtTin.Text, txtBankAccountNum.Text, txtLastname.Text, txtFirstname.Text, txtMiddleName.Text, txtBirthDate.Text, cboGender.SelectedIndex, cboStatus.SelectedIndex, txtAddress1.Text, txtAddress2.Text, txtContactNum1.Text, txtContactNum2.Text, _id))
            {
                // Closed explicitly because the Save button carries no DialogResult of its own.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                // The form stays open with the entered values, so the user can correct them and
                // save again.
                MessageBox.Show("The employee could not be saved.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
