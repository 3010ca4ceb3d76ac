using System;
using System.Data.Odbc;
using System.Data;

namespace Payroll
{
	public class Employee
	{
		
		Datasource datasource;//The database this class uses.
		
		public Employee(Datasource d){
			datasource = d;
		}
		public bool NewEmployee (double hourlyRate, string idNum, string ssNum, string tin, string bankAccountNum, string lastname, string firstname, string midName, string birthDate, int gender, int status, string add1, string add2, string contNum1, string contNum2, int id) {
			string s  = string.Empty;
			// Id 0 means a new employee. Any other value updates that row. The thirteen '?' markers
			// must stay in the same order as the arguments passed to ExecSQL; the rate goes as a
			// value, so a decimal comma cannot split it.
			if (id == 0) s = "INSERT INTO Employees (HourlyRate, IdNum, SsNum, Tin,BankAccountNum, Lastname, Firstname, MiddleName, BirthDate, Gender, Status, Address1, Address2, ContactNum1, ContactNum2) VALUES (?, ?, ?, "
				+ "?, ?, ?, ?, ?, ?, " + 
				gender + ", " + status + ", ?, ?, ?, ?)";
			else s = "UPDATE Employees SET HourlyRate =?, IdNum =?, SsNum =?, Tin =?"
					 + ", BankAccountNum =?, Lastname =?, Firstname =?, MiddleName =?, BirthDate =?" 
					 + ", Gender =" + gender + ", Status =" + status + ", Address1 =?, Address2 =?" +
					 ", ContactNum1 =?, ContactNum2 =? WHERE Id =" + id;
            // Fails, with no row written, when the UPDATE matches no Id, because ExecSQL treats
            // zero affected rows as failure.
            return datasource.ExecSQL(s, hourlyRate, idNum, ssNum, tin, bankAccountNum, lastname, firstname, midName, birthDate, add1, add2, contNum1, contNum2);
		}
		
		public DataTable RetrieveEmployees () {
			string s = "SELECT IdNum, Lastname, Firstname, Id, HourlyRate FROM Employees ORDER BY Lastname";
			return datasource.GetData (s);
		}
		
		public DataTable RetrieveEmployee (int id){
			string s = "SELECT * FROM Employees WHERE Id =" + id;
			return datasource.GetData(s);
		}
		
		public double RetrieveRate(int empId) {
			string s = "SELECT HourlyRate FROM Employees WHERE Id =" + empId;
			return Convert.ToDouble(datasource.ExecScalar(s));
		}
		
		public bool DeleteEmployee (int empId) {
			string s = "DELETE FROM Employees WHERE Id=" + empId;
			// Dependent rows are removed only after the employee row is actually deleted, because
			// ExecSQL returns false when no row matched.
			if (datasource.ExecSQL(s)){
			//If an employee is shown in the Employees table, then row usually is a vaild employee row and has definitely been given an Id number.
			//The Employees table in the database has its columns defined in such a way that all other tables refer to its 'Id' column.
			//So, if a row in the Employees table with Id = 5, for example, is deleted, we have to proceed to delete any row in the other tables
			//which references this 'Id' number '5' not, yes, as we have done in the preceding statement, to invoke the 'referential integrity' mechanism.
				s = "DELETE FROM DeducValues WHERE EmployeeId=" + empId;
				// The results of these deletes are ignored, since an employee may have no
				// deductions, leave or payslips, and ExecSQL then returns false.
				datasource.ExecSQL(s);
				s = "DELETE FROM Leave WHERE EmployeeId=" + empId;
				datasource.ExecSQL(s);
				s = "DELETE FROM Payslip WHERE EmployeeId=" + empId;
				datasource.ExecSQL(s);
				return true;
			}
			else return false;
		}
		
	}
}
