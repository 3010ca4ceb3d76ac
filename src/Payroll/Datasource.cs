using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;


namespace Payroll
{
	public class Datasource
	{
		private bool connected;
		//Our connection object
		OdbcConnection odbcc = new OdbcConnection();
		
		public DataTable GetData (string sql) {
		//Returns a datatable, given 'sql'.
			return GetData(sql, new object[0]);
		}
		
		public DataTable GetData (string sql, params object[] values) {
		//Returns a datatable, given 'sql' and the values of its '?' parameters.
			DataTable t = new DataTable();
			try {OdbcDataAdapter oda = new OdbcDataAdapter (NewCommand(sql, values));
				oda.Fill(t);
			}
			catch (Exception e){
				// On any error the user is shown a message and an empty table is returned, so
				// callers see zero rows instead of an exception.
				MessageBox.Show(e.Message + "Contact support@payroll-vendor.example to correct this error.", "Payroll 5 - Read Data Error");
			}
			return t;
		}
		
		public bool ExecSQL (string sql) {
		//Executes update, delete, etc.
			return ExecSQL(sql, new object[0]);
		}
		
		public bool ExecSQL (string sql, params object[] values) {
		//Executes update, delete, etc. with the values of its '?' parameters.
			OdbcCommand odbcCommand = NewCommand(sql, values);
			int n;
			try {
				n = odbcCommand.ExecuteNonQuery();
				// Zero affected rows counts as failure. This affects callers that update or delete
				// rows which may not exist.
				if (n == 0) return false;//This means no rows were updated, which may indicate an error.  
			}
			catch (OdbcException e) {
				MessageBox.Show (e.Message + "\nContact support@payroll-vendor.example to correct this error.", "Payroll 5 - Write Data Error");
				return false;
			}
			return true;
		}
		
		public object ExecScalar (string sql) {
		//Returns an object from the data source given a SQL Statement
			return ExecScalar(sql, new object[0]);
		}
		
		public object ExecScalar (string sql, params object[] values) {
		//Returns an object from the data source given a SQL Statement and the values of its '?' parameters
			OdbcCommand odbcCommand = NewCommand(sql, values);
			object o;
			try {
				o = odbcCommand.ExecuteScalar();
			}
			catch (OdbcException e) {
				MessageBox.Show(e.ToString(),"Reading Data!");
				// On error this returns the boxed value 0, which converts the same way as an id or
				// amount of 0.
				return 0;
			}
			return o;
		}
		
		/// <summary>
		/// Parameters are positional: ODBC ignores the "?" names, so values must follow the order
		/// of the markers in the SQL.
		/// </summary>
		private OdbcCommand NewCommand (string sql, object[] values) {
			OdbcCommand odbcCommand = new OdbcCommand();
			odbcCommand.Connection = odbcc;
			odbcCommand.CommandType = CommandType.Text;
			odbcCommand.CommandText = sql;
			foreach (object v in values) {
				// A null value is sent as an empty string rather than as a DBNull.
				odbcCommand.Parameters.AddWithValue("?", v ?? string.Empty);
			}
			return odbcCommand;
		}
		
		//The constructor
		
		public Datasource (string dbq){
			// A failure to open is not thrown. It is reported only through Connected.
			OpenConnection (ref dbq);
		}
		
		private void OpenConnection (ref string dbq){
			//The driver and database to use - Access
			string driver = "DRIVER={Microsoft Access Driver (*.mdb)};" + "DBQ=" + dbq + ";PWD=DATABASE_PASSWORD";
			
			//Pass our driver and database to the connection object
			odbcc.ConnectionString = driver;
			
			//Open the connection
			try{
				odbcc.Open();
				connected = true;
			}
			catch {
				connected = false;
			}
		}
		
		public bool Connected {
			get {return connected;}
		}
		
		public void CloseDatabase () {
			odbcc.Close();
		}

	}
}
