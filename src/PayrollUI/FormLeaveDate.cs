using System;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for adding a leave or editing the days and remarks of one.
    /// </summary>
    public class FormLeaveDate : Form
    {
        /* UI Controls */
        private Label label1;
        private Label label2;
        private Label label3;
        private DateTimePicker dtpDate;
        private TextBox txtDays;
        private TextBox txtRemarks;
        private Button btnOk;

        /* Private members */
        private int _empId;
        private int _leaveType;
        private bool _update;

        /* DB UI Controls */
        private readonly Leave _leave;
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
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.dtpDate = new DateTimePicker();
            this.txtDays = new TextBox();
            this.txtRemarks = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Date From";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Days";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 70);
            this.label3.Name = "label3";
            this.label3.Size = new Size(48, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Remarks";
            // 
            // dtpDate
            // 
            this.dtpDate.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(80, 12);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new Size(100, 21);
            this.dtpDate.TabIndex = 0;
            // 
            // txtDays
            // 
            this.txtDays.BorderStyle = BorderStyle.FixedSingle;
            this.txtDays.Location = new Point(80, 39);
            this.txtDays.Name = "txtDays";
            this.txtDays.Size = new Size(50, 21);
            this.txtDays.TabIndex = 1;
            this.txtDays.Text = "1";
            this.txtDays.TextAlign = HorizontalAlignment.Right;
            // 
            // txtRemarks
            // 
            this.txtRemarks.BorderStyle = BorderStyle.FixedSingle;
            this.txtRemarks.Location = new Point(80, 66);
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new Size(180, 21);
            this.txtRemarks.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.SteelBlue;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(185, 97);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormLeaveDate
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(274, 132);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtRemarks);
            this.Controls.Add(this.txtDays);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLeaveDate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Leave";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormLeaveDate (Datasource d)
        {
            InitializeComponent();

            _leave = new Leave(d);

            // Closing by the window frame leaves the result as Cancel.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Sets the employee id
        /// </summary>
        public int EmployeeId
        {
            set { _empId = value; }
        }

        /// <summary>
        /// Sets the leave type: 0 sick, 1 vacation
        /// </summary>
        public int LeaveType
        {
            set { _leaveType = value; }
        }

        /// <summary>
        /// Sets whether OK updates an existing leave instead of adding one. The date is the key of
        /// the leave to update, so it cannot be changed then.
        /// </summary>
        public bool UpdateLeave
        {
            set
            {
                _update = value;
                dtpDate.Enabled = !value;
            }
        }

        /// <summary>
        /// Sets the leave to edit: a row of date from, days and remarks.
        /// </summary>
        public DataGridViewRow Row
        {
            set
            {
                dtpDate.Value = Convert.ToDateTime(value.Cells[0].Value);
                txtDays.Text = Convert.ToString(value.Cells[1].Value);
                txtRemarks.Text = Convert.ToString(value.Cells[2].Value);
            }
        }

        /// <summary>
        /// This procedure saves the leave and closes this form, or says it could not be saved.
        /// </summary>
        private void btnOk_Click (object sender, EventArgs e)
        {
            if (_leave.NewLeave(_empId, _leaveType, dtpDate.Value.Date, (int)_utilities.ToDouble(txtDays.Text.Trim()), txtRemarks.Text, _update))
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show("The leave could not be saved.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
