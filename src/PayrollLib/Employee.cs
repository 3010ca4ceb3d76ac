/*
 * Reads and writes the Employees table through a shared Datasource. It saves one employee record,
 * lists records and reads single records, reads an employee's hourly rate, and deletes an employee
 * together with that employee's rows in DeducValues, Leave and Payslip. Gender, status and ids are
 * joined into the SQL text directly, while the other fields are sent as bound parameters.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace PayrollLib
{
    public class Employee
    {
        /// <summary>
        /// Supplied by the caller and shared with the other table classes.
        /// </summary>
        Datasource datasource;

        public Employee(Datasource d)
        {
            datasource = d;
        }

        /// <summary>
        /// Inserts when id is 0, otherwise updates that Id; the rate and the twelve text values bind
        /// in order to the thirteen ? placeholders. Returns true when at least one row changed.
        /// </summary>
        public bool NewEmployee(double hourlyRate, string idNum, string ssNum, string tin, string bankAccountNum, string lastname, string firstname, string midName, string birthDate, int gender, int status, string add1, string add2, string contNum1, string contNum2, int id)
        {

            string sql = string.Empty;

            if (id == 0)
            {
                sql = "INSERT INTO Employees (HourlyRate, IdNum, SsNum, Tin,BankAccountNum, Lastname, Firstname, MiddleName, BirthDate, Gender, Status, Address1, Address2, ContactNum1, ContactNum2) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, " + gender + ", " + status + ", ?, ?, ?, ?)";
            }

            else
            {
                // For example, id 7 produces an UPDATE that ends in WHERE Id =7. Gender and status
                // are written as literals, so they use none of the thirteen parameters.
                sql = "UPDATE Employees SET HourlyRate =?, IdNum =?, SsNum =?, Tin =?, BankAccountNum =?, Lastname =?, Firstname =?, MiddleName =?, BirthDate =?, Gender =" + gender + ", Status =" + status + ", Address1 =?, Address2 =?, ContactNum1 =?, ContactNum2 =? WHERE Id =" + id;
            }

            // A result of false covers two cases: an update whose Id matches no row, and a
            // statement that threw inside Datasource.
            int rowCnt = datasource.ExecSql(sql, hourlyRate, idNum, ssNum, tin, bankAccountNum, lastname, firstname, midName, birthDate, add1, add2, contNum1, contNum2);

            if (rowCnt == 0)
                return false;
            else
                return true;
        }

        public DataTable RetrieveEmployees()
        {
            // GetData returns unnamed columns, so callers read IdNum at index 0, Id at index 3 and
            // HourlyRate at index 4.
            string sql = "SELECT IdNum, Lastname, Firstname, Id, HourlyRate FROM Employees ORDER BY Lastname";

            return datasource.GetData(sql);
        }

        public DataTable RetrieveEmployee(int id)
        {
            // SELECT * returns the columns in the order the table defines them.
            string sql = "SELECT * FROM Employees WHERE Id =" + id;

            return datasource.GetData(sql);
        }

        public double RetrieveRate(int empId)
        {
            string sql = "SELECT HourlyRate FROM Employees WHERE Id =" + empId;

            // An Id that matches no row gives a null from ExecScalar, which converts to a rate of
            // 0.
            return Convert.ToDouble(datasource.ExecScalar(sql));
        }

        public bool DeleteEmployee(int empId)
        {
            string sql = "DELETE FROM Employees WHERE Id=" + empId;

            int rowCnt = datasource.ExecSql(sql);

            // Rows in the other tables are removed only when the employee row itself was deleted.
            // Their own counts are not checked.
            if (rowCnt > 0)
            {
                sql = "DELETE FROM DeducValues WHERE EmployeeId=" + empId;

                datasource.ExecSql(sql);

                sql = "DELETE FROM Leave WHERE EmployeeId=" + empId;

                datasource.ExecSql(sql);

                sql = "DELETE FROM Payslip WHERE EmployeeId=" + empId;

                datasource.ExecSql(sql);

                return true;
            } else
                return false;

        }
    }
}
