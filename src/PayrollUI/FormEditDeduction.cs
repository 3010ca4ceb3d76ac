/*
 * Renames a deduction in a small dialog. The caller sets CurrentName and DeducType before showing
 * it. The OK handler trims the typed name and finds the current deduction's row through
 * Payslip.DeductionExists. It then refuses a name already used within the same type, and renames
 * by the id in that row's first column. DialogResult becomes OK only after EditDeduction reports
 * success; a form shown with ShowDialog then closes, and the caller can read NewName.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for renaming a deduction.
    /// </summary>
    public class FormEditDeduction : Form
    {
        /* UI Controls */
        private Label label1;
        private Label label2;
        private TextBox txtCurrentName;
        private TextBox txtNewName;
        private Button btnOk;

        /* Private members */
        private int _deducType;

        /* DB UI Controls */
        private readonly Payslip _payslip;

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
            this.txtCurrentName = new TextBox();
            this.txtNewName = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(44, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Current";
            // 
            // txtCurrentName
            // 
            this.txtCurrentName.BackColor = Color.White;
            this.txtCurrentName.BorderStyle = BorderStyle.FixedSingle;
            this.txtCurrentName.Location = new Point(78, 12);
            this.txtCurrentName.Name = "txtCurrentName";
            this.txtCurrentName.ReadOnly = true;
            this.txtCurrentName.Size = new Size(189, 21);
            this.txtCurrentName.TabIndex = 2;
            this.txtCurrentName.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(57, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "New Name";
            // 
            // txtNewName
            // 
            this.txtNewName.BorderStyle = BorderStyle.FixedSingle;
            this.txtNewName.Location = new Point(78, 39);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new Size(189, 21);
            this.txtNewName.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.SteelBlue;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(192, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormEditDeduction
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(279, 105);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtNewName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCurrentName);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditDeduction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            // FormMain appends " Tax Description" or " Deduction Description".
            this.Text = "Edit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormEditDeduction (Datasource d)
        {
            InitializeComponent();

            _payslip = new Payslip(d);

            // Only a successful rename in btnOk_Click changes this to OK; every rejected attempt
            // leaves the dialog open.
            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Sets the name of the deduction to rename.
        /// </summary>
        public string CurrentName
        {
            // Write-only; the read-only box's text is the key btnOk_Click uses to find the
            // deduction's id.
            set { txtCurrentName.Text = value; }
        }

        /// <summary>
        /// Sets the deduction type: 0 percentage based, 1 amount based.
        /// </summary>
        public int DeducType
        {
            // Used as the type filter in both DeductionExists calls, so names are only compared
            // within one type; stays 0 if never set.
            set { _deducType = value; }
        }

        /// <summary>
        /// Gets the new name of the deduction.
        /// </summary>
        public string NewName
        {
            // Trimmed on every read, so "  Tax  " becomes "Tax" and input made only of spaces
            // counts as empty.
            get { return txtNewName.Text.Trim(); }
        }

        /// <summary>
        /// This procedure renames the deduction unless the new name is blank or already exists.
        /// </summary>
        private void btnOk_Click (object sender, EventArgs e)
        {
            if (NewName == string.Empty)
            {
                MessageBox.Show("Please enter a description.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The first column of the first matching row is the id handed to EditDeduction below.
            DataTable t = _payslip.DeductionExists(txtCurrentName.Text, _deducType);

            // With no deduction selected there is nothing to rename.
            if (t.Rows.Count == 0) return;

            // Checked within the same type; typing the unchanged current name finds the current
            // row itself and is reported as existing.
            if (_payslip.DeductionExists(NewName, _deducType).Rows.Count > 0)
            {
                MessageBox.Show("This deduction already exists.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // When EditDeduction returns false, the message is shown and DialogResult stays None,
            // so the user can try another name.
            if (_payslip.EditDeduction(Convert.ToInt32(t.Rows[0][0]), NewName))
                DialogResult = System.Windows.Forms.DialogResult.OK;
            else MessageBox.Show("Unable to rename the deduction.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
