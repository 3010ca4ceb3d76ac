/*
 * Edits the dated miscellaneous items of one employee. On load, the dates grid is filled from
 * RetrieveMisc(empId), and the items grid from the items of dtpMisc's date. Picking a date in the
 * grid or in the picker reloads the items and recomputes totalAmount and _newMisc. Save copies the
 * editable rows into a two-column DataTable and passes it to NewMiscellaneous with _newMisc, then
 * reloads both grids. Commission rows are only added to the grid and are stored by the next Save.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
    /// <summary>
    /// This is the window for the miscellaneous / allowance items of an employee. The user picks a
    /// date, edits its items, adds sales commissions and saves them.
    /// </summary>
    public class FormMisc : Form
    {
        /* UI Controls */
        private Label label1;
        private DataGridView grdDates;
        /// <summary>
        /// The only editable grid. Users can type into its trailing new row, which Save skips.
        /// </summary>
        private DataGridView grdMisc;
        private Button btnCommission;
        private Button btnSave;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colAmount;

        /// <summary>
        /// The date of the items shown. FormMain sets it to the payslip date and reads it back.
        /// </summary>
        internal DateTimePicker dtpMisc;

        /// <summary>
        /// The saved total of the items of dtpMisc's date.
        /// </summary>
        internal double totalAmount;

        /* Private members */
        private readonly int _empId;
        /// <summary>
        /// True when the shown date had no stored items at the last load. It is passed to
        /// NewMiscellaneous as its first argument and lets Save skip an empty new date.
        /// </summary>
        private bool _newMisc;

        /* DB UI Controls */
        private readonly Miscellaneous _misc;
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
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle amountStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.dtpMisc = new DateTimePicker();
            this.grdDates = new DataGridView();
            this.colDate = new DataGridViewTextBoxColumn();
            this.grdMisc = new DataGridView();
            this.colDescription = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.btnCommission = new Button();
            this.btnSave = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdDates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMisc)).BeginInit();
            this.SuspendLayout();
            // 
            // header and cell styles shared by both grids
            // 
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.SteelBlue;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = Color.White;
            headerStyle.WrapMode = DataGridViewTriState.True;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.White;
            cellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = Color.Black;
            cellStyle.SelectionBackColor = Color.LightBlue;
            cellStyle.SelectionForeColor = Color.Black;
            cellStyle.WrapMode = DataGridViewTriState.False;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(30, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Date";
            // 
            // dtpMisc
            // 
            this.dtpMisc.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dtpMisc.Format = DateTimePickerFormat.Short;
            this.dtpMisc.Location = new Point(47, 12);
            this.dtpMisc.Name = "dtpMisc";
            this.dtpMisc.Size = new Size(100, 21);
            this.dtpMisc.TabIndex = 0;
            this.dtpMisc.ValueChanged += new EventHandler(this.dtpMisc_ValueChanged);
            // 
            // grdDates
            // 
            this.grdDates.AllowUserToAddRows = false;
            this.grdDates.AllowUserToDeleteRows = false;
            this.grdDates.AllowUserToResizeColumns = false;
            this.grdDates.AllowUserToResizeRows = false;
            this.grdDates.BackgroundColor = Color.White;
            this.grdDates.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.grdDates.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdDates.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdDates.Columns.AddRange(new DataGridViewColumn[] {
                this.colDate});
            this.grdDates.DefaultCellStyle = cellStyle;
            this.grdDates.GridColor = Color.Gainsboro;
            this.grdDates.Location = new Point(12, 39);
            this.grdDates.MultiSelect = false;
            this.grdDates.Name = "grdDates";
            this.grdDates.ReadOnly = true;
            this.grdDates.RowHeadersVisible = false;
            this.grdDates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdDates.Size = new Size(110, 250);
            this.grdDates.TabIndex = 1;
            this.grdDates.CellClick += new DataGridViewCellEventHandler(this.grdDates_CellClick);
            // 
            // colDate
            // 
            this.colDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDate.HeaderText = "Dates";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // grdMisc
            // 
            this.grdMisc.AllowUserToResizeColumns = false;
            this.grdMisc.AllowUserToResizeRows = false;
            this.grdMisc.BackgroundColor = Color.White;
            this.grdMisc.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.grdMisc.ColumnHeadersDefaultCellStyle = headerStyle;
            this.grdMisc.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMisc.Columns.AddRange(new DataGridViewColumn[] {
                this.colDescription,
                this.colAmount});
            this.grdMisc.DefaultCellStyle = cellStyle;
            this.grdMisc.GridColor = Color.Gainsboro;
            this.grdMisc.Location = new Point(128, 39);
            this.grdMisc.MultiSelect = false;
            this.grdMisc.Name = "grdMisc";
            this.grdMisc.RowHeadersWidth = 20;
            this.grdMisc.Size = new Size(300, 250);
            this.grdMisc.TabIndex = 2;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colAmount
            // 
            amountStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colAmount.DefaultCellStyle = amountStyle;
            this.colAmount.HeaderText = "Amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colAmount.Width = 80;
            // 
            // btnCommission
            // 
            this.btnCommission.BackColor = Color.SteelBlue;
            this.btnCommission.ForeColor = Color.White;
            this.btnCommission.Location = new Point(272, 295);
            this.btnCommission.Name = "btnCommission";
            this.btnCommission.Size = new Size(75, 23);
            this.btnCommission.TabIndex = 3;
            this.btnCommission.Text = "Commission";
            this.btnCommission.UseVisualStyleBackColor = false;
            this.btnCommission.Click += new EventHandler(this.btnCommission_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.SteelBlue;
            this.btnSave.ForeColor = Color.White;
            this.btnSave.Location = new Point(353, 295);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // FormMisc
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(440, 330);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCommission);
            this.Controls.Add(this.grdMisc);
            this.Controls.Add(this.grdDates);
            this.Controls.Add(this.dtpMisc);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMisc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Miscellaneous / Allowance";
            this.Load += new EventHandler(this.FormMisc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMisc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Datasource</param>
        /// <param name="empId">Id of the employee whose items are shown</param>
        public FormMisc (Datasource d, int empId)
        {
            InitializeComponent();

            _empId = empId;
            _misc = new Miscellaneous(d);
        }

        /// <summary>
        /// This procedure loads the dates that have items and the items of dtpMisc's date.
        /// </summary>
        private void FormMisc_Load (object sender, EventArgs e)
        {
            LoadDates();
            LoadItems();
        }

        /// <summary>
        /// This procedure fills the dates grid with the dates that have items, latest first.
        /// </summary>
        private void LoadDates()
        {
            grdDates.RowCount = 0;

            // The overload with only the employee id gives one date per row in column 0.
            DataTable t = _misc.RetrieveMisc(_empId);
            for (int i = 0; i < t.Rows.Count; i++)
            {
                // Stored as short-date text. grdDates_CellClick parses it back with
                // Convert.ToDateTime under the same current culture.
                grdDates.Rows.Add(Convert.ToDateTime(t.Rows[i][0]).ToShortDateString());
            }
        }

        /// <summary>
        /// This procedure fills the items grid with the saved items of dtpMisc's date and sums
        /// them into totalAmount.
        /// </summary>
        private void LoadItems()
        {
            grdMisc.Rows.Clear();
            totalAmount = 0;

            DataTable t = _misc.RetrieveMisc(_empId, dtpMisc.Value);
            for (int i = 0; i < t.Rows.Count; i++)
            {
                // The amount is shown through Comma, but the total is summed from the raw value,
                // so the formatted text never feeds the sum. For example, stored 1234.5 and 100
                // give 1334.5.
                grdMisc.Rows.Add(t.Rows[i][0], _utilities.Comma(Convert.ToString(t.Rows[i][1])));
                totalAmount += Convert.ToDouble(t.Rows[i][1]);
            }
            // Rounding to two places removes floating drift, for example 0.1 + 0.2 =
            // 0.30000000000000004 becomes 0.3.
            totalAmount = Math.Round(totalAmount, 2);
            // A date without saved items is saved as a new one.
            _newMisc = (t.Rows.Count == 0);
        }

        /// <summary>
        /// This procedure shows the items of the newly picked date.
        /// </summary>
        private void dtpMisc_ValueChanged (object sender, EventArgs e)
        {
            LoadItems();
        }

        /// <summary>
        /// This procedure sets dtpMisc to the date picked from the dates grid.
        /// </summary>
        private void grdDates_CellClick (object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header click, which is ignored. Setting Value raises
            // dtpMisc_ValueChanged, which reloads the items.
            if (e.RowIndex >= 0)
                dtpMisc.Value = Convert.ToDateTime(grdDates[0, e.RowIndex].Value);
        }

        /// <summary>
        /// This procedure adds a sales commission as a new item.
        /// </summary>
        private void btnCommission_Click (object sender, EventArgs e)
        {
            FormCommission frmCommission = new FormCommission();
            // Opens 25 pixels right of and below this form's top-left corner.
            frmCommission.Location = new Point(Location.X + 25, Location.Y + 25);

            if (frmCommission.ShowDialog() == DialogResult.OK)
                grdMisc.Rows.Add(frmCommission.desc, frmCommission.salesComm);
        }

        /// <summary>
        /// This procedure saves the items of dtpMisc's date, replacing those saved before.
        /// </summary>
        private void btnSave_Click (object sender, EventArgs e)
        {
            // Commits a cell still being edited, so its typed value is read below.
            grdMisc.EndEdit();

            // Column 0 is the description and column 1 the amount, as NewMiscellaneous reads them.
            DataTable t = new DataTable();
            t.Columns.Add("Description", typeof(string));
            t.Columns.Add("Amount", typeof(double));
            foreach (DataGridViewRow r in grdMisc.Rows)
            {
                // Skips the placeholder row at the bottom of the editable grid.
                if (!r.IsNewRow)
                    t.Rows.Add(Convert.ToString(r.Cells[0].Value), _utilities.ToDouble(r.Cells[1].Value));
            }

            // A date without saved items and without rows has nothing to save.
            if (_newMisc && t.Rows.Count == 0) return;

            // Even on failure, the reload below runs, so the grid returns to the stored items and
            // unsaved edits are dropped.
            if (!_misc.NewMiscellaneous(_newMisc, _empId, dtpMisc.Value, t))
                MessageBox.Show("Unable to save the miscellaneous items.", "Payroll 5", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // A newly saved date now appears in the list. LoadItems resets _newMisc, so a second
            // Save on the same date is no longer treated as new.
            LoadDates();
            LoadItems();
        }
    }
}
