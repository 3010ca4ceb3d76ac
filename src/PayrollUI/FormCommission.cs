/*
 * A small fixed-size dialog where the user types total sales and picks a commission rate from 1%
 * to 10%. Each radio button's handler multiplies the sales by its rate, rounds to two decimals,
 * shows the result in the read-only box and stores the rate as text in cut. OK recomputes from the
 * current sales if a rate was picked. It then fills desc and salesComm for the caller and closes
 * the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Payroll;

namespace PayrollUI
{
	public class FormCommission : System.Windows.Forms.Form
	{

		private System.ComponentModel.IContainer components=null;
        private Utilities u = new Utilities();
		private Button btnOk;
		private TextBox txtSales;
		private TextBox txtComm;
		private Label label1;
		private Label label2;
		private Label label3;
		private RadioButton rBtn1;
		private RadioButton rBtn7;
		private RadioButton rBtn6;
		private RadioButton rBtn5;
		private RadioButton rBtn4;
		private RadioButton rBtn3;
		private RadioButton rBtn2;
		private RadioButton rBtn10;
		private RadioButton rBtn8;
		private RadioButton rBtn9;
        /// <summary>
        /// Last computed commission amount, already rounded to two decimals.
        /// </summary>
        private double comm;
		/// <summary>
		/// Chosen rate as digits "1" to "10"; stays null until a handler runs with sales text that
		/// converts.
		/// </summary>
		private string cut;

		/// <summary>
		/// desc and salesComm are written only by btnOk_Click; salesComm starts empty rather than
		/// null.
		/// </summary>
		internal string desc;
		internal string salesComm=string.Empty;


		public FormCommission()
		{
			InitializeComponent();
			// Preset result, so a caller checking for OK does not see a false OK before the button
			// is clicked.
			DialogResult=DialogResult.No;
	}

		protected override void Dispose(bool disposing)
		{
			// components is never assigned in this class, so only the base dispose does work here.
			if(disposing && (components!=null)) 
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent() 
		{
			this.btnOk=new System.Windows.Forms.Button();
			this.txtSales=new System.Windows.Forms.TextBox();
			this.txtComm=new System.Windows.Forms.TextBox();
			this.label1=new System.Windows.Forms.Label();
			this.label2=new System.Windows.Forms.Label();
			this.label3=new System.Windows.Forms.Label();
			this.rBtn1=new System.Windows.Forms.RadioButton();
			this.rBtn7=new System.Windows.Forms.RadioButton();
			this.rBtn6=new System.Windows.Forms.RadioButton();
			this.rBtn5=new System.Windows.Forms.RadioButton();
			this.rBtn4=new System.Windows.Forms.RadioButton();
			this.rBtn3=new System.Windows.Forms.RadioButton();
			this.rBtn2=new System.Windows.Forms.RadioButton();
			this.rBtn10=new System.Windows.Forms.RadioButton();
			this.rBtn8=new System.Windows.Forms.RadioButton();
			this.rBtn9=new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.BackColor=System.Drawing.Color.SteelBlue;
			this.btnOk.ForeColor=System.Drawing.Color.White;
			this.btnOk.Location=new System.Drawing.Point(113,217);
			this.btnOk.Name="btnOk";
			this.btnOk.Size=new System.Drawing.Size(71,23);
			this.btnOk.TabIndex=12;
			this.btnOk.Text="OK";
			this.btnOk.UseVisualStyleBackColor=false;
			this.btnOk.Click+=new System.EventHandler(this.btnOk_Click);
			// 
			// txtSales
			// 
			this.txtSales.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSales.Location=new System.Drawing.Point(77,12);
			this.txtSales.Name="txtSales";
			this.txtSales.Size=new System.Drawing.Size(107,21);
			this.txtSales.TabIndex=0;
			this.txtSales.TextAlign=System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtComm
			// 
			this.txtComm.BackColor=System.Drawing.Color.White;
			this.txtComm.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtComm.ForeColor=System.Drawing.Color.Black;
			this.txtComm.Location=new System.Drawing.Point(77,190);
			this.txtComm.Name="txtComm";
			this.txtComm.ReadOnly=true;
			this.txtComm.Size=new System.Drawing.Size(107,21);
			this.txtComm.TabIndex=11;
			this.txtComm.TextAlign=System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.AutoSize=true;
			this.label1.Location=new System.Drawing.Point(12,15);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(59,13);
			this.label1.TabIndex=21;
			this.label1.Text="Total Sales";
			// 
			// label2
			// 
			this.label2.AutoSize=true;
			this.label2.Location=new System.Drawing.Point(12,45);
			this.label2.Name="label2";
			this.label2.Size=new System.Drawing.Size(120,13);
			this.label2.TabIndex=22;
			this.label2.Text="Commission Percentage";
			// 
			// label3
			// 
			this.label3.AutoSize=true;
			this.label3.Location=new System.Drawing.Point(9,193);
			this.label3.Name="label3";
			this.label3.Size=new System.Drawing.Size(62,13);
			this.label3.TabIndex=23;
			this.label3.Text="Commission";
			// 
			// rBtn1
			// 
			this.rBtn1.AutoSize=true;
			this.rBtn1.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn1.Location=new System.Drawing.Point(15,70);
			this.rBtn1.Name="rBtn1";
			this.rBtn1.Size=new System.Drawing.Size(41,17);
			this.rBtn1.TabIndex=1;
			this.rBtn1.TabStop=true;
			this.rBtn1.Text="1%";
			this.rBtn1.UseVisualStyleBackColor=true;
			this.rBtn1.CheckedChanged+=new System.EventHandler(this.rBtn1_CheckedChanged);
			// 
			// rBtn7
			// 
			this.rBtn7.AutoSize=true;
			this.rBtn7.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn7.Location=new System.Drawing.Point(77,93);
			this.rBtn7.Name="rBtn7";
			this.rBtn7.Size=new System.Drawing.Size(41,17);
			this.rBtn7.TabIndex=7;
			this.rBtn7.TabStop=true;
			this.rBtn7.Text="7%";
			this.rBtn7.UseVisualStyleBackColor=true;
			this.rBtn7.CheckedChanged+=new System.EventHandler(this.rBtn7_CheckedChanged);
			// 
			// rBtn6
			// 
			this.rBtn6.AutoSize=true;
			this.rBtn6.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn6.Location=new System.Drawing.Point(77,70);
			this.rBtn6.Name="rBtn6";
			this.rBtn6.Size=new System.Drawing.Size(41,17);
			this.rBtn6.TabIndex=6;
			this.rBtn6.TabStop=true;
			this.rBtn6.Text="6%";
			this.rBtn6.UseVisualStyleBackColor=true;
			this.rBtn6.CheckedChanged+=new System.EventHandler(this.rBtn6_CheckedChanged);
			// 
			// rBtn5
			// 
			this.rBtn5.AutoSize=true;
			this.rBtn5.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn5.Location=new System.Drawing.Point(15,162);
			this.rBtn5.Name="rBtn5";
			this.rBtn5.Size=new System.Drawing.Size(41,17);
			this.rBtn5.TabIndex=5;
			this.rBtn5.TabStop=true;
			this.rBtn5.Text="5%";
			this.rBtn5.UseVisualStyleBackColor=true;
			this.rBtn5.CheckedChanged+=new System.EventHandler(this.rBtn5_CheckedChanged);
			// 
			// rBtn4
			// 
			this.rBtn4.AutoSize=true;
			this.rBtn4.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn4.Location=new System.Drawing.Point(15,139);
			this.rBtn4.Name="rBtn4";
			this.rBtn4.Size=new System.Drawing.Size(41,17);
			this.rBtn4.TabIndex=4;
			this.rBtn4.TabStop=true;
			this.rBtn4.Text="4%";
			this.rBtn4.UseVisualStyleBackColor=true;
			this.rBtn4.CheckedChanged+=new System.EventHandler(this.rBtn4_CheckedChanged);
			// 
			// rBtn3
			// 
			this.rBtn3.AutoSize=true;
			this.rBtn3.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn3.Location=new System.Drawing.Point(15,116);
			this.rBtn3.Name="rBtn3";
			this.rBtn3.Size=new System.Drawing.Size(41,17);
			this.rBtn3.TabIndex=3;
			this.rBtn3.TabStop=true;
			this.rBtn3.Text="3%";
			this.rBtn3.UseVisualStyleBackColor=true;
			this.rBtn3.CheckedChanged+=new System.EventHandler(this.rBtn3_CheckedChanged);
			// 
			// rBtn2
			// 
			this.rBtn2.AutoSize=true;
			this.rBtn2.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn2.Location=new System.Drawing.Point(15,93);
			this.rBtn2.Name="rBtn2";
			this.rBtn2.Size=new System.Drawing.Size(41,17);
			this.rBtn2.TabIndex=2;
			this.rBtn2.TabStop=true;
			this.rBtn2.Text="2%";
			this.rBtn2.UseVisualStyleBackColor=true;
			this.rBtn2.CheckedChanged+=new System.EventHandler(this.rBtn2_CheckedChanged);
			// 
			// rBtn10
			// 
			this.rBtn10.AutoSize=true;
			this.rBtn10.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn10.Location=new System.Drawing.Point(77,162);
			this.rBtn10.Name="rBtn10";
			this.rBtn10.Size=new System.Drawing.Size(47,17);
			this.rBtn10.TabIndex=10;
			this.rBtn10.TabStop=true;
			this.rBtn10.Text="10%";
			this.rBtn10.UseVisualStyleBackColor=true;
			this.rBtn10.CheckedChanged+=new System.EventHandler(this.rBtn10_CheckedChanged);
			// 
			// rBtn8
			// 
			this.rBtn8.AutoSize=true;
			this.rBtn8.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn8.Location=new System.Drawing.Point(77,116);
			this.rBtn8.Name="rBtn8";
			this.rBtn8.Size=new System.Drawing.Size(41,17);
			this.rBtn8.TabIndex=8;
			this.rBtn8.TabStop=true;
			this.rBtn8.Text="8%";
			this.rBtn8.UseVisualStyleBackColor=true;
			this.rBtn8.CheckedChanged+=new System.EventHandler(this.rBtn8_CheckedChanged);
			// 
			// rBtn9
			// 
			this.rBtn9.AutoSize=true;
			this.rBtn9.FlatStyle=System.Windows.Forms.FlatStyle.Flat;
			this.rBtn9.Location=new System.Drawing.Point(77,139);
			this.rBtn9.Name="rBtn9";
			this.rBtn9.Size=new System.Drawing.Size(41,17);
			this.rBtn9.TabIndex=9;
			this.rBtn9.TabStop=true;
			this.rBtn9.Text="9%";
			this.rBtn9.UseVisualStyleBackColor=true;
			this.rBtn9.CheckedChanged+=new System.EventHandler(this.rBtn9_CheckedChanged);
			// 
			// FormCommission
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor=System.Drawing.Color.White;
			this.ClientSize=new System.Drawing.Size(204,258);
			this.Controls.Add(this.rBtn8);
			this.Controls.Add(this.rBtn9);
			this.Controls.Add(this.rBtn10);
			this.Controls.Add(this.rBtn2);
			this.Controls.Add(this.rBtn3);
			this.Controls.Add(this.rBtn4);
			this.Controls.Add(this.rBtn5);
			this.Controls.Add(this.rBtn6);
			this.Controls.Add(this.rBtn7);
			this.Controls.Add(this.rBtn1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtComm);
			this.Controls.Add(this.txtSales);
			this.Controls.Add(this.btnOk);
			this.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.ForeColor=System.Drawing.Color.Black;
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="FormCommission";
			this.ShowIcon=false;
			this.SizeGripStyle=System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition=System.Windows.Forms.FormStartPosition.Manual;
			this.Text="Sales Commission";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// All ten handlers follow this pattern. If the sales text fails to convert, return with
		/// comm, cut and txtComm left as they were.
		/// </summary>
		private void rBtn1_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			// Checking a radio also unchecks the previous one, which fires that button's handler
			// too; this test skips the unchecked one.
			if(rBtn1.Checked)
			{
				// Example: sales converting to 12345.60 at 1% gives 123.456, which rounds to
				// 123.46.
				comm=0.01 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				// Math.Round with no mode rounds midpoints to even.
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="1";
			}
		}

		private void rBtn2_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn2.Checked)
			{
				comm=0.02 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="2";
			}
		}

		private void rBtn3_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn3.Checked)
			{
				comm=0.03 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="3";
			}
		}

		private void rBtn4_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn4.Checked)
			{
				comm=0.04 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="4";
			}
		}

		private void rBtn5_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn5.Checked)
			{
				comm=0.05 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="5";
			}
		}

		private void rBtn6_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn6.Checked)
			{
				comm=0.06 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="6";
			}
		}

		private void rBtn7_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn7.Checked)
			{
				comm=0.07 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="7";
			}
		}

		private void rBtn8_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn8.Checked)
			{
				comm=0.08 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="8";
			}
		}

		private void rBtn9_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn9.Checked)
			{
				comm=0.09 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="9";
			}
		}

		private void rBtn10_CheckedChanged(object sender, System.EventArgs e)
		{
			try{System.Convert.ToDouble(u.Uncomma(txtSales.Text));}catch{return;}

			if(rBtn10.Checked)
			{
				comm=0.10 * System.Convert.ToDouble(u.Uncomma(txtSales.Text));
				comm=Math.Round(comm,2);
				txtComm.Text=u.Comma(comm.ToString());
				cut="10";
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// cut stays null until a rate is picked with parseable sales, and null concatenates as
			// empty text. The sales may have changed since the rate was picked.
			if(cut!=null)
			{
				// Dividing the stored digits by 100 rebuilds the rate, so a sales edit after
				// picking is reflected; for example, cut "10" with sales 2500 gives 250.
				comm=Math.Round(System.Convert.ToDouble(cut)/100 * u.ToDouble(txtSales.Text),2);
				txtComm.Text=u.Comma(comm.ToString());
			}
			// With no rate picked, cut is null and concatenates as empty, giving "% Commission
			// (Sales: ...)".
			desc=cut + "% Commission (Sales: " + u.Comma(u.Uncomma(txtSales.Text)) + ")";
			salesComm=txtComm.Text.Trim();
			// Setting DialogResult on a modal form closes it.
			DialogResult=DialogResult.OK;
		}
	}
}
