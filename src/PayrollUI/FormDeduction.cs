/*
 * Dialog that adds one new deduction name: the caller sets DeducType, shows it modally, and on OK
 * reads Deduction. The OK handler trims the name, rejects a blank name or one DeductionExists
 * reports, then stores it with NewDeduction. Each failure shows a message and leaves the dialog
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for adding a new deduction name of one type.
    /// </summary>
    public class FormDeduction : Form
    {
        /* UI Controls */
        private Label label1;
        private TextBox txtDeduction;
        private Button btnOk;

        /* Private members */
        private int _deducType;
        /// <summary>
        /// Stays null until a save succeeds, so Deduction is null when the dialog closes any other
        /// way.
        /// </summary>
        private string _deduction;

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
            this.txtDeduction = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Description";
            // 
            // txtDeduction
            // 
            this.txtDeduction.BorderStyle = BorderStyle.FixedSingle;
            this.txtDeduction.Location = new Point(78, 12);
            this.txtDeduction.Name = "txtDeduction";
            this.txtDeduction.Size = new Size(189, 21);
            this.txtDeduction.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.SteelBlue;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(192, 43);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormDeduction
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(279, 78);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtDeduction);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeduction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Deduction";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormDeduction (Datasource d)
        {
            InitializeComponent();

            _payslip = new Payslip(d);

            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Sets the deduction type: 0 percentage based, 1 amount based.
        /// </summary>
        public int DeducType
        {
            // Write-only and defaulting to 0, so a caller that never sets it adds a percentage
            // based deduction.
            set { _deducType = value; }
        }

        /// <summary>
        /// Gets the name of the deduction saved.
        /// </summary>
        public string Deduction
        {
            get { return _deduction; }
        }

        /// <summary>
        /// This procedure saves the new deduction unless its name is blank or already exists.
        /// </summary>
        private void btnOk_Click (object sender, EventArgs e)
        {
            // Trimming first means " Tax " is checked and saved as "Tax", and a name of only
            // spaces counts as blank.
            string name = txtDeduction.Text.Trim();

            if (name == string.Empty)
            {
                MessageBox.Show("Please enter a description.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (_payslip.DeductionExists(name, _deducType).Rows.Count > 0)
            {
                MessageBox.Show("This deduction already exists.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Returning without setting DialogResult keeps the dialog open so the name can be
                // corrected.
                return;
            }

            if (_payslip.NewDeduction(name, _deducType))
            {
                _deduction = name;
                // Set after _deduction, so a caller reacting to OK finds the saved name.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else MessageBox.Show("Unable to save the new deduction.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
