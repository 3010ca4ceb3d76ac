/*
 * Shows one employee's leave of the chosen type in a read-only grid and deletes the selected
 * entry. RefreshLeave stores the employee id, and LoadLeave rereads the list from Leave for that
 * id and the type taken from the radio buttons. Until RefreshLeave is called, loads use the
 * default id 0. Deleting identifies an entry by the stored employee id and the date in the first
 * grid column.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// Holds the leave panel that FormMain borrows: the sick or vacation leave of an employee.
    /// FormMain handles btnNew and btnEdit and reloads the list after btnDelete.
    /// </summary>
    public class FormLeave : Form
    {
        /* UI Controls */
        private Panel pnlLeave;
        /// <summary>
        /// Both radio buttons sit in one panel, so they form one exclusive group. Only rbSick has a
        /// handler, and its CheckedChanged fires whether it becomes checked or unchecked, so each
        /// switch reloads once.
        /// </summary>
        private RadioButton rbSick;
        private RadioButton rbVacation;
        private DataGridView grdLeave;
        private DataGridViewTextBoxColumn colDateFrom;
        private DataGridViewTextBoxColumn colDays;
        private DataGridViewTextBoxColumn colRemarks;
        private Button btnNew;
        private Button btnEdit;
        private Button btnDelete;

        /* Private members */
        private int _empId;

        /* DB UI Controls */
        private readonly Leave _leave;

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
            DataGridViewCellStyle dateStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle numberStyle = new DataGridViewCellStyle();
            this.pnlLeave = new Panel();
            this.rbSick = new RadioButton();
            this.rbVacation = new RadioButton();
            this.grdLeave = new DataGridView();
            this.colDateFrom = new DataGridViewTextBoxColumn();
            this.colDays = new DataGridViewTextBoxColumn();
            this.colRemarks = new DataGridViewTextBoxColumn();
            this.btnNew = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.pnlLeave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLeave)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLeave
            // 
            this.pnlLeave.Controls.Add(this.rbSick);
            this.pnlLeave.Controls.Add(this.rbVacation);
            this.pnlLeave.Controls.Add(this.grdLeave);
            this.pnlLeave.Controls.Add(this.btnNew);
            this.pnlLeave.Controls.Add(this.btnEdit);
            this.pnlLeave.Controls.Add(this.btnDelete);
            this.pnlLeave.Location = new Point(0, 0);
            this.pnlLeave.Name = "pnlLeave";
            this.pnlLeave.Size = new Size(327, 419);
            this.pnlLeave.TabIndex = 0;
            // 
            // rbSick
            // 
            this.rbSick.AutoSize = true;
            this.rbSick.Checked = true;
            this.rbSick.FlatStyle = FlatStyle.Flat;
            this.rbSick.Location = new Point(35, 18);
            this.rbSick.Name = "rbSick";
            this.rbSick.Size = new Size(44, 17);
            this.rbSick.TabIndex = 0;
            this.rbSick.TabStop = true;
            this.rbSick.Text = "Sick";
            this.rbSick.UseVisualStyleBackColor = true;
            this.rbSick.CheckedChanged += new EventHandler(this.rbSick_CheckedChanged);
            // 
            // rbVacation
            // 
            this.rbVacation.AutoSize = true;
            this.rbVacation.FlatStyle = FlatStyle.Flat;
            this.rbVacation.Location = new Point(110, 18);
            this.rbVacation.Name = "rbVacation";
            this.rbVacation.Size = new Size(66, 17);
            this.rbVacation.TabIndex = 1;
            this.rbVacation.Text = "Vacation";
            this.rbVacation.UseVisualStyleBackColor = true;
            // 
            // grdLeave
            // 
            this.grdLeave.AllowUserToAddRows = false;
            this.grdLeave.AllowUserToDeleteRows = false;
            this.grdLeave.AllowUserToResizeColumns = false;
            this.grdLeave.AllowUserToResizeRows = false;
            this.grdLeave.BackgroundColor = Color.White;
            this.grdLeave.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.grdLeave.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdLeave.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdLeave.Columns.AddRange(new DataGridViewColumn[] {
                this.colDateFrom,
                this.colDays,
                this.colRemarks});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.LightBlue;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.grdLeave.DefaultCellStyle = cellStyle;
            this.grdLeave.GridColor = Color.Gainsboro;
            this.grdLeave.Location = new Point(17, 54);
            this.grdLeave.MultiSelect = false;
            this.grdLeave.Name = "grdLeave";
            this.grdLeave.ReadOnly = true;
            this.grdLeave.RowHeadersVisible = false;
            this.grdLeave.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdLeave.Size = new Size(296, 330);
            this.grdLeave.TabIndex = 2;
            // 
            // colDateFrom
            // 
            dateStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dateStyle.Format = "d";
            this.colDateFrom.DefaultCellStyle = dateStyle;
            this.colDateFrom.HeaderText = "Date From";
            this.colDateFrom.Name = "colDateFrom";
            this.colDateFrom.ReadOnly = true;
            this.colDateFrom.Resizable = DataGridViewTriState.False;
            this.colDateFrom.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colDateFrom.Width = 85;
            // 
            // colDays
            // 
            numberStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colDays.DefaultCellStyle = numberStyle;
            this.colDays.HeaderText = "Days";
            this.colDays.Name = "colDays";
            this.colDays.ReadOnly = true;
            this.colDays.Resizable = DataGridViewTriState.False;
            this.colDays.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colDays.Width = 45;
            // 
            // colRemarks
            // 
            this.colRemarks.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colRemarks.HeaderText = "Remarks";
            this.colRemarks.Name = "colRemarks";
            this.colRemarks.ReadOnly = true;
            this.colRemarks.Resizable = DataGridViewTriState.False;
            this.colRemarks.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // btnNew
            // 
            this.btnNew.BackColor = Color.SteelBlue;
            this.btnNew.ForeColor = Color.White;
            this.btnNew.Location = new Point(76, 393);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 23);
            this.btnNew.TabIndex = 3;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = false;
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = Color.SteelBlue;
            this.btnEdit.ForeColor = Color.White;
            this.btnEdit.Location = new Point(157, 393);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 23);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = false;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = Color.SteelBlue;
            this.btnDelete.ForeColor = Color.White;
            this.btnDelete.Location = new Point(238, 393);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // FormLeave
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(327, 419);
            this.Controls.Add(this.pnlLeave);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLeave";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Leave";
            this.pnlLeave.ResumeLayout(false);
            this.pnlLeave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLeave)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormLeave (Datasource d)
        {
            InitializeComponent();

            // Built after InitializeComponent, so the data layer exists before anything can call
            // RefreshLeave.
            _leave = new Leave(d);
        }

        /// <summary>
        /// Gets the leave type chosen: 0 sick, 1 vacation.
        /// </summary>
        public int LeaveType
        {
            // Reads rbSick alone: checked gives 0, otherwise 1.
            get { return rbSick.Checked ? 0 : 1; }
        }

        /// <summary>
        /// Gets the selected leave row, or null when no row is selected.
        /// </summary>
        public DataGridViewRow Row
        {
            // MultiSelect is off and selection is by full row, so at most one row is selected.
            get { return (grdLeave.SelectedRows.Count > 0) ? grdLeave.SelectedRows[0] : null; }
        }

        /// <summary>
        /// Keeps the employee id and reloads the leave list of the chosen type.
        /// </summary>
        /// <param name="empId">Employee id</param>
        public void RefreshLeave (int empId)
        {
            // Stored before loading because LoadLeave and btnDelete_Click both read _empId.
            _empId = empId;
            LoadLeave();
        }

        /// <summary>
        /// This procedure fills the datagrid with the leave of the employee and the chosen type.
        /// </summary>
        private void LoadLeave()
        {
            // Clears the previous rows so a reload replaces the list instead of appending to it.
            grdLeave.RowCount = 0;

            DataTable t = _leave.RetrieveLeave(_empId, LeaveType);
            for (int i = 0; i < t.Rows.Count; i++)
            {
                // Table columns 0, 1 and 2 become date, days and remarks. The date is converted to
                // DateTime so that colDateFrom's "d" format shows it as a short date.
                grdLeave.Rows.Add(Convert.ToDateTime(t.Rows[i][0]), t.Rows[i][1], t.Rows[i][2]);
            }
        }

        /// <summary>
        /// Reloads the list when the choice between sick and vacation leave changes.
        /// </summary>
        private void rbSick_CheckedChanged (object sender, EventArgs e)
        {
            LoadLeave();
        }

        /// <summary>
        /// This procedure deletes the selected leave. FormMain's handler, which runs after this
        /// one, reloads the list.
        /// </summary>
        private void btnDelete_Click (object sender, EventArgs e)
        {
            // Row is checked first, so nothing is asked when no row is selected.
            if ((Row != null) && (MessageBox.Show("Are you sure you want to delete the selected leave?", "Payroll 5", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                // The leave type is not passed; the employee id and the start date in cell 0 pick
                // the entry.
                _leave.DeleteLeave(_empId, Convert.ToDateTime(Row.Cells[0].Value));
                // Mono does not give the focus back after the question, and FormMain's handler
                // knows the button only by its focus.
                btnDelete.Focus();
            }
        }
    }
}
