using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// Holds the deductions panel that FormMain borrows: percentage based deductions (type 0) in
    /// one grid, amount based deductions (type 1) in the other, each with the value entered for
    /// the current payslip.
    /// </summary>
    public class FormDeductions : Form
    {
        /* UI Controls */
        private Panel pnlDeductions;
        private Label lblTax;
        private Label lblDeduc;
        private Label lblDate;
        private DataGridView grdTax;
        private DataGridView grdDeduc;
        private DataGridViewTextBoxColumn colTaxId;
        private DataGridViewTextBoxColumn colTaxName;
        private DataGridViewTextBoxColumn colTaxValue;
        private DataGridViewTextBoxColumn colDeducId;
        private DataGridViewTextBoxColumn colDeducName;
        private DataGridViewTextBoxColumn colDeducValue;
        private Button btnNewTax;
        private Button btnEditTax;
        private Button btnTaxValue;
        private Button btnNewDeduc;
        private Button btnEditDeduc;
        private Button btnDeducValue;

        /* Private members */
        private DataGridView _grid;   // the grid whose buttons were pressed last
        private readonly Utilities _utilities = new Utilities();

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
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle numberStyle = new DataGridViewCellStyle();
            this.pnlDeductions = new Panel();
            this.lblTax = new Label();
            this.lblDeduc = new Label();
            this.lblDate = new Label();
            this.grdTax = new DataGridView();
            this.grdDeduc = new DataGridView();
            this.colTaxId = new DataGridViewTextBoxColumn();
            this.colTaxName = new DataGridViewTextBoxColumn();
            this.colTaxValue = new DataGridViewTextBoxColumn();
            this.colDeducId = new DataGridViewTextBoxColumn();
            this.colDeducName = new DataGridViewTextBoxColumn();
            this.colDeducValue = new DataGridViewTextBoxColumn();
            this.btnNewTax = new Button();
            this.btnEditTax = new Button();
            this.btnTaxValue = new Button();
            this.btnNewDeduc = new Button();
            this.btnEditDeduc = new Button();
            this.btnDeducValue = new Button();
            this.pnlDeductions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeduc)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDeductions
            // 
            this.pnlDeductions.BackColor = Color.White;
            this.pnlDeductions.Controls.Add(this.lblTax);
            this.pnlDeductions.Controls.Add(this.grdTax);
            this.pnlDeductions.Controls.Add(this.btnNewTax);
            this.pnlDeductions.Controls.Add(this.btnEditTax);
            this.pnlDeductions.Controls.Add(this.btnTaxValue);
            this.pnlDeductions.Controls.Add(this.lblDeduc);
            this.pnlDeductions.Controls.Add(this.grdDeduc);
            this.pnlDeductions.Controls.Add(this.btnNewDeduc);
            this.pnlDeductions.Controls.Add(this.btnEditDeduc);
            this.pnlDeductions.Controls.Add(this.btnDeducValue);
            this.pnlDeductions.Controls.Add(this.lblDate);
            this.pnlDeductions.Location = new Point(0, 0);
            this.pnlDeductions.Name = "pnlDeductions";
            this.pnlDeductions.Size = new Size(327, 419);
            this.pnlDeductions.TabIndex = 0;
            // 
            // lblTax
            // 
            this.lblTax.AutoSize = true;
            this.lblTax.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTax.Location = new Point(35, 11);
            this.lblTax.Name = "lblTax";
            this.lblTax.Size = new Size(165, 13);
            this.lblTax.TabIndex = 0;
            this.lblTax.Text = "Percentage Base Deductions";
            // 
            // grdTax
            // 
            this.grdTax.AllowUserToAddRows = false;
            this.grdTax.AllowUserToDeleteRows = false;
            this.grdTax.AllowUserToResizeColumns = false;
            this.grdTax.AllowUserToResizeRows = false;
            this.grdTax.BackgroundColor = Color.White;
            this.grdTax.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.grdTax.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdTax.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdTax.Columns.AddRange(new DataGridViewColumn[] {
                this.colTaxId,
                this.colTaxName,
                this.colTaxValue});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.LightBlue;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.grdTax.DefaultCellStyle = cellStyle;
            this.grdTax.GridColor = Color.Gainsboro;
            this.grdTax.Location = new Point(17, 30);
            this.grdTax.MultiSelect = false;
            this.grdTax.Name = "grdTax";
            this.grdTax.ReadOnly = true;
            this.grdTax.RowHeadersVisible = false;
            this.grdTax.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdTax.Size = new Size(296, 155);
            this.grdTax.TabIndex = 1;
            // 
            // colTaxId
            // 
            this.colTaxId.HeaderText = "Id";
            this.colTaxId.Name = "colTaxId";
            this.colTaxId.Visible = false;
            // 
            // colTaxName
            // 
            this.colTaxName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colTaxName.HeaderText = "Description";
            this.colTaxName.Name = "colTaxName";
            this.colTaxName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colTaxValue
            // 
            numberStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colTaxValue.DefaultCellStyle = numberStyle;
            this.colTaxValue.HeaderText = "Percent";
            this.colTaxValue.Name = "colTaxValue";
            this.colTaxValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colTaxValue.Width = 80;
            // 
            // btnNewTax
            // 
            this.btnNewTax.BackColor = Color.SteelBlue;
            this.btnNewTax.ForeColor = Color.White;
            this.btnNewTax.Location = new Point(115, 191);
            this.btnNewTax.Name = "btnNewTax";
            this.btnNewTax.Size = new Size(64, 23);
            this.btnNewTax.TabIndex = 2;
            this.btnNewTax.Text = "New";
            this.btnNewTax.UseVisualStyleBackColor = false;
            this.btnNewTax.Click += new EventHandler(this.btnTax_Click);
            // 
            // btnEditTax
            // 
            this.btnEditTax.BackColor = Color.SteelBlue;
            this.btnEditTax.ForeColor = Color.White;
            this.btnEditTax.Location = new Point(182, 191);
            this.btnEditTax.Name = "btnEditTax";
            this.btnEditTax.Size = new Size(64, 23);
            this.btnEditTax.TabIndex = 3;
            this.btnEditTax.Text = "Edit";
            this.btnEditTax.UseVisualStyleBackColor = false;
            this.btnEditTax.Click += new EventHandler(this.btnTax_Click);
            // 
            // btnTaxValue
            // 
            this.btnTaxValue.BackColor = Color.SteelBlue;
            this.btnTaxValue.ForeColor = Color.White;
            this.btnTaxValue.Location = new Point(249, 191);
            this.btnTaxValue.Name = "btnTaxValue";
            this.btnTaxValue.Size = new Size(64, 23);
            this.btnTaxValue.TabIndex = 4;
            this.btnTaxValue.Text = "Value";
            this.btnTaxValue.UseVisualStyleBackColor = false;
            this.btnTaxValue.Click += new EventHandler(this.btnTax_Click);
            // 
            // lblDeduc
            // 
            this.lblDeduc.AutoSize = true;
            this.lblDeduc.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeduc.Location = new Point(35, 222);
            this.lblDeduc.Name = "lblDeduc";
            this.lblDeduc.Size = new Size(145, 13);
            this.lblDeduc.TabIndex = 0;
            this.lblDeduc.Text = "Amount Base Deductions";
            // 
            // grdDeduc
            // 
            this.grdDeduc.AllowUserToAddRows = false;
            this.grdDeduc.AllowUserToDeleteRows = false;
            this.grdDeduc.AllowUserToResizeColumns = false;
            this.grdDeduc.AllowUserToResizeRows = false;
            this.grdDeduc.BackgroundColor = Color.White;
            this.grdDeduc.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.grdDeduc.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdDeduc.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdDeduc.Columns.AddRange(new DataGridViewColumn[] {
                this.colDeducId,
                this.colDeducName,
                this.colDeducValue});
            this.grdDeduc.DefaultCellStyle = cellStyle;
            this.grdDeduc.GridColor = Color.Gainsboro;
            this.grdDeduc.Location = new Point(17, 241);
            this.grdDeduc.MultiSelect = false;
            this.grdDeduc.Name = "grdDeduc";
            this.grdDeduc.ReadOnly = true;
            this.grdDeduc.RowHeadersVisible = false;
            this.grdDeduc.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdDeduc.Size = new Size(296, 142);
            this.grdDeduc.TabIndex = 5;
            // 
            // colDeducId
            // 
            this.colDeducId.HeaderText = "Id";
            this.colDeducId.Name = "colDeducId";
            this.colDeducId.Visible = false;
            // 
            // colDeducName
            // 
            this.colDeducName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDeducName.HeaderText = "Description";
            this.colDeducName.Name = "colDeducName";
            this.colDeducName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colDeducValue
            // 
            this.colDeducValue.DefaultCellStyle = numberStyle;
            this.colDeducValue.HeaderText = "Amount";
            this.colDeducValue.Name = "colDeducValue";
            this.colDeducValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colDeducValue.Width = 80;
            // 
            // btnNewDeduc
            // 
            this.btnNewDeduc.BackColor = Color.SteelBlue;
            this.btnNewDeduc.ForeColor = Color.White;
            this.btnNewDeduc.Location = new Point(115, 389);
            this.btnNewDeduc.Name = "btnNewDeduc";
            this.btnNewDeduc.Size = new Size(64, 23);
            this.btnNewDeduc.TabIndex = 6;
            this.btnNewDeduc.Text = "New";
            this.btnNewDeduc.UseVisualStyleBackColor = false;
            this.btnNewDeduc.Click += new EventHandler(this.btnDeduc_Click);
            // 
            // btnEditDeduc
            // 
            this.btnEditDeduc.BackColor = Color.SteelBlue;
            this.btnEditDeduc.ForeColor = Color.White;
            this.btnEditDeduc.Location = new Point(182, 389);
            this.btnEditDeduc.Name = "btnEditDeduc";
            this.btnEditDeduc.Size = new Size(64, 23);
            this.btnEditDeduc.TabIndex = 7;
            this.btnEditDeduc.Text = "Edit";
            this.btnEditDeduc.UseVisualStyleBackColor = false;
            this.btnEditDeduc.Click += new EventHandler(this.btnDeduc_Click);
            // 
            // btnDeducValue
            // 
            this.btnDeducValue.BackColor = Color.SteelBlue;
            this.btnDeducValue.ForeColor = Color.White;
            this.btnDeducValue.Location = new Point(249, 389);
            this.btnDeducValue.Name = "btnDeducValue";
            this.btnDeducValue.Size = new Size(64, 23);
            this.btnDeducValue.TabIndex = 8;
            this.btnDeducValue.Text = "Value";
            this.btnDeducValue.UseVisualStyleBackColor = false;
            this.btnDeducValue.Click += new EventHandler(this.btnDeduc_Click);
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new Point(17, 394);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(0, 13);
            this.lblDate.TabIndex = 0;
            // 
            // FormDeductions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(327, 419);
            this.Controls.Add(this.pnlDeductions);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeductions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Deductions";
            this.pnlDeductions.ResumeLayout(false);
            this.pnlDeductions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeduc)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        public FormDeductions (Datasource d)
        {
            InitializeComponent();

            _payslip = new Payslip(d);

            RefreshDeductions();
        }

        /// <summary>
        /// Sets the payslip date the values belong to, shown on the panel.
        /// </summary>
        public DateTime DeducDate
        {
            set { lblDate.Text = "Date: " + value.ToShortDateString(); }
        }

        /// <summary>
        /// Gets the name of the selected row of the grid whose buttons were pressed last.
        /// </summary>
        public string Description
        {
            get { return Cell(1); }
        }

        /// <summary>
        /// Gets the value of the selected row of the grid whose buttons were pressed last.
        /// </summary>
        public string DeducValue
        {
            get { return Cell(2); }
        }

        /// <summary>
        /// The tax buttons act on the percentage grid. This runs before FormMain's handler.
        /// </summary>
        private void btnTax_Click (object sender, EventArgs e)
        {
            _grid = grdTax;
        }

        /// <summary>
        /// The deduction buttons act on the amount grid. This runs before FormMain's handler.
        /// </summary>
        private void btnDeduc_Click (object sender, EventArgs e)
        {
            _grid = grdDeduc;
        }

        /// <summary>
        /// Returns the text of column col of the selected row of the active grid, or an empty
        /// string when there is none.
        /// </summary>
        private string Cell (int col)
        {
            if (_grid == null || _grid.CurrentRow == null) return string.Empty;
            return Convert.ToString(_grid[col, _grid.CurrentRow.Index].Value);
        }

        /// <summary>
        /// Returns the grid of a deduction type: 0 percentage based, 1 amount based.
        /// </summary>
        private DataGridView Grid (int deducType)
        {
            return deducType == 0 ? grdTax : grdDeduc;
        }

        /// <summary>
        /// Reloads both grids with every value at 0, for a new payslip.
        /// </summary>
        public void RefreshDeductions()
        {
            LoadGrid(0, new Dictionary<string, object>());
            LoadGrid(1, new Dictionary<string, object>());
        }

        /// <summary>
        /// Reloads both grids after a new deduction, keeping the values already entered, and
        /// selects the new deduction: in the grid whose buttons were pressed when it holds that
        /// name, else in the grid that does.
        /// </summary>
        /// <param name="deducType">Not used: FormMain passes 0 for either type.</param>
        /// <param name="deduction">Name of the new deduction</param>
        public void RefreshDeductions (int deducType, string deduction)
        {
            for (int type = 0; type < 2; type++)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (DataGridViewRow r in Grid(type).Rows)
                    values[Convert.ToString(r.Cells[0].Value)] = r.Cells[2].Value;
                LoadGrid(type, values);
            }

            DataGridView[] grids = (_grid == grdDeduc) ? new DataGridView[] { grdDeduc, grdTax } : new DataGridView[] { grdTax, grdDeduc };
            foreach (DataGridView g in grids)
            {
                foreach (DataGridViewRow r in g.Rows)
                {
                    if (Convert.ToString(r.Cells[1].Value) == deduction)
                    {
                        g.CurrentCell = r.Cells[1];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the grid of a type with its deductions. values maps an Id to the value to keep;
        /// the others start at 0.
        /// </summary>
        private void LoadGrid (int deducType, Dictionary<string, object> values)
        {
            DataGridView g = Grid(deducType);
            DataTable t = _payslip.RetrieveDeductions(deducType);
            object v;

            g.RowCount = 0;
            for (int i = 0; i < t.Rows.Count; i++)
            {
                string id = Convert.ToString(t.Rows[i][0]);
                g.Rows.Add(id, t.Rows[i][1], values.TryGetValue(id, out v) ? v : _utilities.Comma(0));
            }
        }

        /// <summary>
        /// Shows the new name on the selected row of the grid of a type after a rename.
        /// </summary>
        public void RefreshDeduction (int deducType, string newName)
        {
            DataGridView g = Grid(deducType);
            if (g.CurrentRow != null) g[1, g.CurrentRow.Index].Value = newName;
        }

        /// <summary>
        /// Shows a value, formatted with thousand separators, on the selected row of the grid of a
        /// type.
        /// </summary>
        public void RefreshValues (int deducType, string value)
        {
            DataGridView g = Grid(deducType);
            if (g.CurrentRow != null) g[2, g.CurrentRow.Index].Value = _utilities.Comma(_utilities.ToDouble(value));
        }

        /// <summary>
        /// Returns the deductions of a type whose value is not 0: column 0 the name, column 1 the
        /// value. Percentages come without separators so that FormMain can convert them; amounts
        /// come as shown.
        /// </summary>
        public DataTable RetrieveDeductions (int deducType)
        {
            DataTable t = new DataTable();
            t.Columns.Add("Deduction");
            t.Columns.Add("DeducValue");

            foreach (DataGridViewRow r in Grid(deducType).Rows)
            {
                if (_utilities.ToDouble(r.Cells[2].Value) != 0)
                    t.Rows.Add(r.Cells[1].Value, deducType == 0 ? _utilities.Uncomma(r.Cells[2].Value) : r.Cells[2].Value);
            }
            return t;
        }

        /// <summary>
        /// Loads the values saved with a payslip into both grids; deductions without a saved value
        /// show 0.
        /// </summary>
        public void RetrieveDeducValues (int empId, DateTime d)
        {
            for (int type = 0; type < 2; type++)
            {
                DataTable t = _payslip.RetrieveValues(empId, type, d);
                foreach (DataGridViewRow r in Grid(type).Rows)
                {
                    r.Cells[2].Value = _utilities.Comma(0);
                    foreach (DataRow row in t.Rows)
                        if (Convert.ToString(row[0]) == Convert.ToString(r.Cells[1].Value))
                            r.Cells[2].Value = _utilities.Comma(row[1]);
                }
            }
        }

        /// <summary>
        /// Saves the non-zero values of both grids for a payslip. An update first clears the
        /// values saved before. Returns true when every value was saved.
        /// </summary>
        public bool SaveDeductions (int empId, DateTime d, bool update)
        {
            bool saved = true;

            // DelDeducValues returns false when there was nothing to delete, which is no failure.
            if (update) _payslip.DelDeducValues(empId, d);

            for (int type = 0; type < 2; type++)
            {
                foreach (DataGridViewRow r in Grid(type).Rows)
                {
                    double val = _utilities.ToDouble(r.Cells[2].Value);
                    if (val != 0 && !_payslip.DeducValue(empId, type, Convert.ToInt32(r.Cells[0].Value), val, d))
                        saved = false;
                }
            }
            return saved;
        }
    }
}
