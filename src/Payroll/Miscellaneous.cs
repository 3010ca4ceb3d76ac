/*
 * Stores dated miscellaneous entries for each employee as a header row in Miscellaneous, plus
 * value lines in MiscValues that point to the header's Id. Saving inserts or replaces the lines,
 * reading finds the header by employee and date, and deleting removes the lines before their
 * headers.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace Payroll
{
	public class Miscellaneous
	{
		
		Datasource datasource;
		
		public Miscellaneous(Datasource d){
			datasource = d;
		}
		
		
		public bool NewMiscellaneous (bool newMisc, int empId, DateTime d, DataTable t) {
			string s = string.Empty;int n;int i;
			if (newMisc) {
				s = "INSERT INTO Miscellaneous (EmployeeId, MiscDate) VALUES (" + empId + ", '" + d.ToShortDateString() + "')";
				if (!datasource.ExecSQL(s)) return false;
				// ExecSQL reports only success, so the new header's Id is looked up afterwards by
				// employee and date.
				n = MiscId (empId, d);
				for (i=0;i<t.Rows.Count;i++) {
					// Column 0 of each table row is the description, sent as a parameter. Column 1
					// is the amount, converted to double and written into the SQL text.
					s = "INSERT INTO MiscValues (MiscId, MiscData, Amount) VALUES (" + n + ", ?, '" + Convert.ToDouble(t.Rows[i][1]) + "')";
					if (!datasource.ExecSQL(s, Convert.ToString(t.Rows[i][0]))) return false;
				}
			}
			else {
				// Editing replaces every value line for that date, rather than merging with the
				// existing lines; a header without lines has none to delete.
				n = MiscId (empId, d);
				s = "DELETE FROM MiscValues WHERE MiscId =" + n;
				datasource.ExecSQL(s);
				if (t.Rows.Count>0) {
					for (i=0;i<t.Rows.Count;i++) {
						s = "INSERT INTO MiscValues (MiscId, MiscData, Amount) VALUES (" + n + ", ?, '" + Convert.ToDouble(t.Rows[i][1]) + "')";
						if (!datasource.ExecSQL(s, Convert.ToString(t.Rows[i][0]))) return false;
					}
				}
				else {
					// When no lines remain, the header is deleted too, so that date no longer
					// appears in RetrieveMisc(empId).
					s = "DELETE FROM Miscellaneous WHERE Id =" + n;
					if(!datasource.ExecSQL(s)) return false;
				}
			}
			return true;
		}
		
		public DataTable RetrieveMisc (int empId) {
			string s = "SELECT MiscDate FROM  Miscellaneous WHERE EmployeeId =" + empId + " ORDER BY MiscDate DESC";
			return datasource.GetData(s);
		}
		
		public DataTable RetrieveMisc (int empId, DateTime d) {
			string s = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId + " AND MiscDate = DateValue ('" + d.ToShortDateString() + "')";
			// A date with no header gives a null scalar, which Convert.ToInt32 turns into 0, so
			// the next query looks for MiscId 0.
			int i = Convert.ToInt32(datasource.ExecScalar(s));
			s = "SELECT MiscData, Amount FROM MiscValues WHERE MiscId =" + i;
			return datasource.GetData(s);
		}
		
		private int MiscId (int empId, DateTime d) {
			string s = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId + " AND MiscDate = DateValue ('" + d.ToShortDateString() + "')";
			return Convert.ToInt32(datasource.ExecScalar(s));
		}
		
		public bool DelEmployeeMisc(int empId) {
			string s = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId;
			DataTable t = datasource.GetData(s);
			if (t.Rows.Count>0) {
				for (int i=0;i<t.Rows.Count;i++) {
					s = "DELETE FROM MiscValues WHERE MiscId=" + t.Rows[i][0];
					datasource.ExecSQL(s);
				}
				s = "DELETE FROM Miscellaneous WHERE EmployeeId=" + empId;
				if (!datasource.ExecSQL(s)) return false;
			}
			return true;
		}

	}
}
