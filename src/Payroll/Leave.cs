/*
 * Reads and writes leave rows for one employee through the shared Datasource. Rows are found by
 * employee id and start date, and only the remarks text is sent as a '?' value.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace Payroll
{
	public class Leave
	{
		
		Datasource datasource;
		
		public Leave(Datasource d){
			datasource = d;
		}
		
		public bool NewLeave (int empId, int type, DateTime d, int days, string remarks, bool update) {
			string s;
			// An update changes only days and remarks and leaves LeaveType alone. If no row has
			// that start date, ExecSQL returns false.
			if (update) s = "UPDATE Leave SET Days =" + days + ", Remarks =? WHERE EmployeeId =" + empId + " AND DateFrom =DateValue('" + d.ToShortDateString() +"')";
			else s = "INSERT INTO Leave (EmployeeId, LeaveType, DateFrom, Days, Remarks) VALUES (" + empId + ", " + type +", '" + d.ToShortDateString () + "', " + days + ", ?)";
			return datasource.ExecSQL(s, remarks);
		}
		
		public DataTable RetrieveLeave (int empId, int leaveType) {
			string s = "SELECT DateFrom, Days, Remarks FROM Leave WHERE EmployeeId =" + empId + " AND LeaveType =" + leaveType + " ORDER BY DateFrom";
			return datasource.GetData(s);
		}
		
		public bool DeleteLeave (int empId, DateTime d) {
			string s = "DELETE FROM Leave WHERE EmployeeId =" + empId + " AND DateFrom =DateValue('" + d.ToShortDateString() + "')";
			return datasource.ExecSQL(s);
		}

		
		 
		 
	}
}
