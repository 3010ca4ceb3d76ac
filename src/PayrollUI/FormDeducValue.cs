/*
 * Dialog that shows a deduction name read-only and collects its value as text: the caller fills
 * txtDescription and DeducValue, shows it modally, then reads DeducValue back after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for entering the value of one deduction on the current payslip.
    /// </summary>
    public class FormDeducValue : Form
    {
        /* UI Controls */
        private Label label1;
        private Label label2;
        /// <summary>
        /// Internal so callers in the same assembly can set the name shown; being read-only and
        /// skipped by Tab, focus starts in the value box.
        /// </summary>
        internal TextBox txtDescription;
        private TextBox txtValue;
        private Button btnOk;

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
            this.txtDescription = new TextBox();
            this.txtValue = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.BackColor = Color.White;
            this.txtDescription.BorderStyle = BorderStyle.FixedSingle;
            this.txtDescription.Location = new Point(78, 12);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.Size = new Size(189, 21);
            this.txtDescription.TabIndex = 2;
            this.txtDescription.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(33, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Value";
            // 
            // txtValue
            // 
            this.txtValue.BorderStyle = BorderStyle.FixedSingle;
            this.txtValue.Location = new Point(78, 39);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new Size(107, 21);
            this.txtValue.TabIndex = 0;
            this.txtValue.TextAlign = HorizontalAlignment.Right;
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
            // FormDeducValue
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(279, 105);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeducValue";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Deduction Value";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormDeducValue (Datasource d)
        {
            InitializeComponent();

            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Gets or sets the value in the value box.
        /// </summary>
        public string DeducValue
        {
            // Returns the raw text unparsed, so callers must convert it and handle blank or
            // non-numeric input.
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }

        /// <summary>
        /// This procedure returns the value entered.
        /// </summary>
        private void btnOk_Click (object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog and hands OK to the caller;
            // the value is not checked here.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
