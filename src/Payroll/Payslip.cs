/*
 * Reads and writes payslips, deduction names and the deduction values for each payslip through the
 * shared Datasource. Payslip and DeducValues rows are matched by employee id and a date, written
 * as short-date text inside DateValue(). Deductions rows hold named deductions grouped by an
 * integer type. DeletePayslip removes a payslip and then the deduction values with the same
 * employee and date.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace Payroll
{
	public class Payslip
	{
		
		Datasource datasource;
		
		public Payslip(Datasource d){
			datasource = d;
		}
		
		public bool SavePayslip (int empId, DateTime d, double regHours, double ot1, double mult1, double ot2, double mult2, double holHours, double vacHours, double hourlyRate, bool update) {
			string s;
			// A payslip is keyed by employee and date. An update that matches no row returns
			// false. The figures go as values, so a decimal comma cannot split them.
			if (update) s = "UPDATE Payslip SET RegHours =?, Overtime1 =?, Overtime2 =?, Multiplier1 =?, Multiplier2 =?, HolHours =?, VacHours =?, HourlyRate =? WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";
			else s = "INSERT INTO Payslip (EmployeeId, PayslipDate, RegHours, Overtime1, Overtime2, Multiplier1, Multiplier2, HolHours, VacHours, HourlyRate) VALUES (" + empId + ", '" +
						d.ToShortDateString() + "', ?, ?, ?, ?, ?, ?, ?, ?)";
			// Arguments follow the order of the '?' markers, so ot2 comes before mult1 even though
			// the method's parameters list them the other way round.
			return datasource.ExecSQL(s, regHours, ot1, ot2, mult1, mult2, holHours, vacHours, hourlyRate);
		}
		
		public bool PayslipExists (int empId, DateTime d) {
			string s = "SELECT * FROM Payslip WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";
			// The whole row is fetched just to count matches. A read error shows a message and
			// yields an empty table, and then this returns false.
			if (datasource.GetData(s).Rows.Count >0) return true;
			else return false;
		}
		
		public DataTable PayslipDates (int empId) {
			string s= "SELECT PayslipDate FROM Payslip WHERE EmployeeId =" + empId + " ORDER BY PayslipDate DESC";
			return datasource.GetData(s);
		}
		
		public DataTable DeductionExists (string description, int deducType) {
			// Returns matching rows rather than a bool, so the caller can take the Id of an
			// existing deduction with the same name and type.
			string s= "SELECT Id, Deduction FROM Deductions WHERE Deduction =? AND DeductionType =" + deducType;
			return datasource.GetData(s, description);
		}
		
		public bool NewDeduction (string description, int deducType) {
			string s= "INSERT INTO Deductions (Deduction, DeductionType) VALUES (?, " + deducType + ")";
			return datasource.ExecSQL(s, description);
		}
		
		public bool EditDeduction (int deducId, string deduction) {
			string s = "UPDATE Deductions SET Deduction =? WHERE Id =" + deducId;
			return datasource.ExecSQL(s, deduction);
		}
		
		public DataTable RetrieveDeductions (int deducType) {
			string s = "SELECT Id, Deduction FROM Deductions WHERE DeductionType =" + deducType + " ORDER BY Deduction";
			return datasource.GetData(s);
		}
		
		public DataTable RetrievePayslip(int empId, DateTime d) {
			string s = "SELECT RegHours, Overtime1, Overtime2, Multiplier1, Multiplier2, HolHours, VacHours, HourlyRate FROM Payslip WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";
			return datasource.GetData(s);
		}
		
		public DataTable RetrieveValues (int empId, int deducType, DateTime d) {
			// Joins each value to its deduction by DeducId, giving name and value pairs for one
			// employee, type and date.
			string s = "SELECT Deductions.Deduction, DeducValues.DeducValue FROM DeducValues, Deductions WHERE DeducValues.EmployeeId =" + 
				empId + " AND DeducValues.DeducType =" + deducType + " AND DeducValues.DeducDate =DateValue('" + d.ToShortDateString() + "') AND Deductions.Id =DeducValues.DeducId";
			return datasource.GetData(s);
		}
		
		public double RetrieveValues (int empId, int deducType, int deducId, DateTime d) {
			string s = "SELECT DeducValue FROM DeducValues WHERE EmployeeId =" + empId + " AND DeducType =" + deducType + " AND DeducId =" + deducId + " AND DeducDate =DateValue('" + d.ToShortDateString() + "')";
			return Convert.ToDouble(datasource.ExecScalar(s));
		}
		
		public bool DelDeducValues (int empId, DateTime d) {
			string s = "DELETE FROM DeducValues WHERE EmployeeId =" + empId + " AND DeducDate =DateValue('" + d.ToShortDateString() + "')";
			return datasource.ExecSQL(s);
		}
		
		public bool DeducValue (int empId, int deducType, int deducId, double val, DateTime date) {
			// Each call adds one row without checking for an existing row with the same employee,
			// type, deduction and date. DelDeducValues clears every value for a date.
			string s = "INSERT INTO DeducValues (EmployeeId, DeducType, DeducId, DeducValue, DeducDate) VALUES (" + empId + ", " + deducType + ", " + deducId + "," + val + ", DateValue('" + date.ToShortDateString() + "'))";
			return datasource.ExecSQL(s);
		}
		
		public int DeductionId (string deduction) {
			string s = "SELECT Id FROM Deductions WHERE Deduction =?";
			// Matches by name alone, across all deduction types. A name that exists under several
			// types yields the first row's Id, and a missing name yields 0.
			return Convert.ToInt32 (datasource.ExecScalar (s, deduction));
		}
		
		public int DeductionType (string deduction) {
			string s = "SELECT DeductionType FROM Deductions WHERE Deduction =?";
			// Like DeductionId, this matches by name only.
			return Convert.ToInt32(datasource.ExecScalar(s, deduction));
		}
		
		public bool DeletePayslip (int empId, DateTime d) {
			string s = "DELETE FROM Payslip WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";
			// Deduction values are removed only after the payslip row is gone. A payslip with no
			// deductions has none to remove, which is no failure.
			if (datasource.ExecSQL(s))
			{
				s = "DELETE FROM DeducValues WHERE EmployeeId =" + empId + " AND DeducDate =DateValue('" + d.ToShortDateString() +"')";
				datasource.ExecSQL(s);
				return true;
			}
			else return false;
		}
		
		public double RetrieveHourlyRate (int empId) {
			string s = "SELECT HourlyRate FROM Employees WHERE Id =" + empId;
			// Reads the employee's current rate from Employees, whereas RetrievePayslip returns
			// the rate stored with that payslip.
			return Convert.ToDouble(datasource.ExecScalar(s));
		}
	}
}
