/*
 * Lets the user pick or delete an employee from a read-only grid with a hidden id column. On load
 * it focuses Retrieve and fills the grid. Delete asks for confirmation, removes the selected
 * employee and their miscellaneous items by id, then reloads the grid. Retrieve stores the
 * selected row's id and a "Lastname, Firstname" string for the caller, sets OK and closes. Because
 * the grid allows single, full-row selection only, SelectedRows[0] is always the one chosen row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for picking an employee. The user can retrieve an employee or delete one.
    /// </summary>
    public class FormEmployees : Form
    {
        /* UI Controls */
        private DataGridView grdEmployees;
        private DataGridViewTextBoxColumn colIdNum;
        private DataGridViewTextBoxColumn colLastname;
        private DataGridViewTextBoxColumn colFirstname;
        /// <summary>
        /// Hidden, but its cell (index 3) holds the database id that Delete and Retrieve read.
        /// </summary>
        private DataGridViewTextBoxColumn colId;
        private Button btnDelete;
        private Button btnRetrieve;

        /* Private members */
        private int _empId;
        /// <summary>
        /// Null until Retrieve succeeds, as is EmployeeId's 0.
        /// </summary>
        private string _employeeName;

        /* DB UI Controls */
        private readonly Employee _employee;
        private readonly Miscellaneous _miscellaneous;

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
            this.grdEmployees = new DataGridView();
            this.colIdNum = new DataGridViewTextBoxColumn();
            this.colLastname = new DataGridViewTextBoxColumn();
            this.colFirstname = new DataGridViewTextBoxColumn();
            this.colId = new DataGridViewTextBoxColumn();
            this.btnDelete = new Button();
            this.btnRetrieve = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdEmployees)).BeginInit();
            this.SuspendLayout();
            // 
            // grdEmployees
            // 
            this.grdEmployees.AllowUserToAddRows = false;
            this.grdEmployees.AllowUserToDeleteRows = false;
            this.grdEmployees.AllowUserToResizeColumns = false;
            this.grdEmployees.AllowUserToResizeRows = false;
            this.grdEmployees.BackgroundColor = Color.White;
            this.grdEmployees.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.grdEmployees.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdEmployees.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdEmployees.Columns.AddRange(new DataGridViewColumn[] {
                this.colIdNum,
                this.colLastname,
                this.colFirstname,
                this.colId});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.LightBlue;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.grdEmployees.DefaultCellStyle = cellStyle;
            this.grdEmployees.GridColor = Color.Gainsboro;
            this.grdEmployees.Location = new Point(12, 12);
            this.grdEmployees.MultiSelect = false;
            this.grdEmployees.Name = "grdEmployees";
            this.grdEmployees.ReadOnly = true;
            this.grdEmployees.RowHeadersVisible = false;
            this.grdEmployees.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdEmployees.Size = new Size(296, 295);
            this.grdEmployees.TabIndex = 2;
            // 
            // colIdNum
            // 
            this.colIdNum.HeaderText = "ID Number";
            this.colIdNum.Name = "colIdNum";
            this.colIdNum.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colIdNum.Width = 80;
            // 
            // colLastname
            // 
            this.colLastname.HeaderText = "Last Name";
            this.colLastname.Name = "colLastname";
            this.colLastname.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colLastname.Width = 105;
            // 
            // colFirstname
            // 
            this.colFirstname.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colFirstname.HeaderText = "First Name";
            this.colFirstname.Name = "colFirstname";
            this.colFirstname.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colId
            // 
            this.colId.HeaderText = "Id";
            this.colId.Name = "colId";
            this.colId.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.SteelBlue;
            this.btnDelete.ForeColor = Color.White;
            this.btnDelete.Location = new Point(152, 313);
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
            this.btnRetrieve.Location = new Point(233, 313);
            this.btnRetrieve.Name = "btnRetrieve";
            this.btnRetrieve.Size = new Size(75, 23);
            this.btnRetrieve.TabIndex = 0;
            this.btnRetrieve.Text = "Retrieve";
            this.btnRetrieve.UseVisualStyleBackColor = false;
            this.btnRetrieve.Click += new EventHandler(this.btnRetrieve_Click);
            // 
            // FormEmployees
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 350);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnRetrieve);
            this.Controls.Add(this.grdEmployees);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEmployees";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Employees";
            this.Load += new EventHandler(this.FormEmployees_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdEmployees)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormEmployees (Datasource d)
        {
            InitializeComponent();

            _employee = new Employee(d);
            _miscellaneous = new Miscellaneous(d);

            DialogResult = System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Gets the id of the retrieved employee
        /// </summary>
        public int EmployeeId
        {
            get { return _empId; }
        }

        /// <summary>
        /// Gets the name of the retrieved employee as "Lastname, Firstname"
        /// </summary>
        public string Employee
        {
            get { return _employeeName; }
        }

        /// <summary>
        /// This procedure focuses the retrieve button and loads the employees.
        /// </summary>
        private void FormEmployees_Load (object sender, EventArgs e)
        {
            // Puts keyboard focus on Retrieve before the rows are added.
            btnRetrieve.Focus();
            LoadEmployees();
        }

        /// <summary>
        /// This procedure fills the datagrid with the employees.
        /// </summary>
        private void LoadEmployees()
        {
            // Clears old rows first so a reload after Delete does not append duplicates.
            grdEmployees.RowCount = 0;

            // RetrieveEmployees gives IdNum, Lastname, Firstname, Id, HourlyRate.
            foreach (DataRow r in _employee.RetrieveEmployees().Rows)
            {
                // Only the first four columns are copied, in the same order as the grid columns;
                // HourlyRate is not shown.
                grdEmployees.Rows.Add(r[0], r[1], r[2], r[3]);
            }
        }

        /// <summary>
        /// This procedure deletes the selected employee with his miscellaneous items.
        /// </summary>
        private void btnDelete_Click (object sender, EventArgs e)
        {
            // Because && short-circuits, the confirmation box appears only when a row is selected.
            if ((grdEmployees.SelectedRows.Count != 0) && (MessageBox.Show("Are you sure you want to delete the selected employee?", "Payroll 5", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                // Cell 3 is the hidden id column, not the visible ID number.
                int id = Convert.ToInt32(grdEmployees.SelectedRows[0].Cells[3].Value);
                _employee.DeleteEmployee(id);
                // The miscellaneous items are removed by the same id as the employee row.
                _miscellaneous.DelEmployeeMisc(id);
                // Reloading rebuilds the grid from the database, so the deleted employee
                // disappears and the previous selection is lost.
                LoadEmployees();
            }
        }

        /// <summary>
        /// This procedure retrieves the selected employee then closes this form.
        /// </summary>
        private void btnRetrieve_Click (object sender, EventArgs e)
        {
            // With no selection nothing happens and the form stays open.
            if (grdEmployees.SelectedRows.Count != 0)
            {
                DataGridViewRow row = grdEmployees.SelectedRows[0];
                _empId = Convert.ToInt32(row.Cells[3].Value);
                // A row with last name A and first name B gives "A, B".
                _employeeName = row.Cells[1].Value + ", " + row.Cells[2].Value;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
    }
}
