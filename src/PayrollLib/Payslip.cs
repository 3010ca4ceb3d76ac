/*
 * Stores payslips and deductions. Payslip rows are identified by employee and date and hold hours,
 * overtime, multipliers and rate. Deductions holds named deductions grouped by a numeric type.
 * DeducValues holds an employee's amount for one deduction on one date. Dates are written into the
 * SQL as current-culture short date strings, while names and payslip figures are bound as
 * parameters. Failures inside Datasource reach callers as false, 0, or an empty table.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace PayrollLib
{
    public class Payslip
    {
        private Datasource datasource;

        public Payslip(Datasource d)
        {
            datasource = d;
        }

        /// <summary>
        /// update rewrites the row for that employee and date; otherwise a new row is inserted.
        /// The figures bind in order to the ? placeholders, whatever the culture's decimal mark.
        /// </summary>
        public bool SavePayslip(int empId, DateTime d, Double regHours, Double ot1, Double mult1, Double ot2, Double mult2, Double holHours, Double vacHours, Double hourlyRate, bool update)
        {
            string sql;

            if (update)
            {
                sql = "UPDATE Payslip SET RegHours =?, Overtime1 =?, Overtime2 =?, Multiplier1 =?, Multiplier2 =?, HolHours =?, VacHours =?, HourlyRate =? WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";
            }

            else
            {
                sql = "INSERT INTO Payslip (EmployeeId, PayslipDate, RegHours, Overtime1, Overtime2, Multiplier1, Multiplier2, HolHours, VacHours, HourlyRate) VALUES (" + empId + ", '" + d.ToShortDateString() + "', ?, ?, ?, ?, ?, ?, ?, ?)";
            }

            // The values are passed as ot1, ot2, mult1, mult2 rather than in the method's
            // parameter order. This matches the column order Overtime1, Overtime2, Multiplier1,
            // Multiplier2 used by both SQL forms.
            int rowCnt = datasource.ExecSql(sql, regHours, ot1, ot2, mult1, mult2, holHours, vacHours, hourlyRate);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A query that throws yields an empty table, so it is reported the same as a missing
        /// payslip.
        /// </summary>
        public bool PayslipExists(int empId, DateTime d)
        {
            string sql = "SELECT * FROM Payslip WHERE EmployeeId =" + empId + " AND PayslipDate =DateValue('" + d.ToShortDateString() + "')";

            if (datasource.GetData(sql).Rows.Count > 0)
                return true;
            else
                return false;
        }

        public DataTable PayslipDates(int empId)
        {
            // Column 0 is the date and column 1 is the row id that RetrievePayslip(int) and
            // DeletePayslip take.
            string sql = "SELECT PayslipDate, id FROM Payslip WHERE EmployeeId =" + empId + " ORDER BY id ASC;";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Returns the matching Id and name rows. Callers test Rows.Count, and an empty table means
        /// no match.
        /// </summary>
        public DataTable DeductionExists(string description, int deducType)
        {
            string sql = "SELECT Id, Deduction FROM Deductions WHERE Deduction =? AND DeductionType =" + deducType;

            return datasource.GetData(sql, description);
        }

        public bool NewDeduction(string description, int deducType)
        {

            string sql = "INSERT INTO Deductions (Deduction, DeductionType) VALUES (?, " + deducType + ")";

            int rowCnt = datasource.ExecSql(sql, description);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Renames a deduction by its Id. The deduction type is not changed.
        /// </summary>
        public bool EditDeduction(int deducId, string deduction)
        {
            string sql = "UPDATE Deductions SET Deduction =? WHERE Id =" + deducId;

            int rowCnt = datasource.ExecSql(sql, deduction);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        public DataTable RetrieveDeductions(int deducType)
        {
            string sql = "SELECT Id, Deduction FROM Deductions WHERE DeductionType =" + deducType + " ORDER BY Deduction";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Columns come back in the order of the SELECT list, which is the same in both overloads.
        /// </summary>
        public DataTable RetrievePayslip(int payslipId)
        {
            string sql = "SELECT RegHours, Overtime1, Overtime2, Multiplier1, Multiplier2, HolHours, VacHours, HourlyRate FROM Payslip WHERE id =" + payslipId + ";";

            return datasource.GetData(sql);
        }


        /// <summary>
        /// Compares PayslipDate with the short date string directly.
        /// </summary>
        public DataTable RetrievePayslip(int empId, DateTime d)
        {
            string sql = "SELECT RegHours, Overtime1, Overtime2, Multiplier1, Multiplier2, HolHours, VacHours, HourlyRate FROM Payslip WHERE EmployeeId =" + empId + " AND PayslipDate ='" + d.ToShortDateString() + "';";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Joins each value to its deduction's name, so column 0 is the name and column 1 is the
        /// value.
        /// </summary>
        public DataTable RetrieveValues(int empId, int deducType, DateTime d)
        {
            string sql = "SELECT Deductions.Deduction, DeducValues.DeducValue FROM DeducValues, Deductions WHERE DeducValues.EmployeeId =" + empId + " AND DeducValues.DeducType =" + deducType + " AND DeducValues.DeducDate = '" + d.ToShortDateString() + "' AND Deductions.Id =DeducValues.DeducId;";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Returns 0 when no value matches, because ExecScalar's null converts to 0.
        /// </summary>
        public Double RetrieveValues(int empId, int deducType, int deducId, DateTime d)
        {

            string sql = "SELECT DeducValue FROM DeducValues WHERE EmployeeId =" + empId + " AND DeducType =" + deducType + " AND DeducId =" + deducId + " AND DeducDate =DateValue('" + d.ToShortDateString() + "')";

            return Convert.ToDouble(datasource.ExecScalar(sql));
        }

        /// <summary>
        /// Returns false when the employee had no values on that date.
        /// </summary>
        public bool DelDeducValues(int empId, DateTime d)
        {

            string sql = "DELETE FROM DeducValues WHERE EmployeeId =" + empId + " AND DeducDate =DateValue('" + d.ToShortDateString() + "')";

            int rowCnt = datasource.ExecSql(sql);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        public bool DeducValue(int empId, int deducType, int deducId, Double val, DateTime d)
        {
            // val is joined into the SQL through its string form, unlike the payslip figures,
            // which are bound as parameters.
            string sql = "INSERT INTO DeducValues (EmployeeId, DeducType, DeducId, DeducValue, DeducDate) VALUES (" + empId + ", " + deducType + ", " + deducId + "," + val + ", '" + d.ToShortDateString() + "');";

            int rowCnt = datasource.ExecSql(sql);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// If several deductions share the name, this returns the Id from the first row returned.
        /// It returns 0 when none match.
        /// </summary>
        public int DeductionId(string deduction)
        {
            string sql = "SELECT Id FROM Deductions WHERE Deduction =?;";

            return Convert.ToInt32(datasource.ExecScalar(sql, deduction));
        }

        /// <summary>
        /// Looks up by name only, so a name used under two types returns the type from the first
        /// row returned.
        /// </summary>
        public int DeductionType(string deduction)
        {
            string sql = "SELECT DeductionType FROM Deductions WHERE Deduction =?;";

            return Convert.ToInt32(datasource.ExecScalar(sql, deduction));
        }

        /// <summary>
        /// Deduction values are removed only after the payslip row is gone; a payslip with no
        /// deduction values has none to remove, which is no failure.
        /// </summary>
        public bool DeletePayslip(int empId, int pid)
        {
            // The employee id must match as well, so a payslip id that belongs to another employee
            // deletes nothing and the method returns false.
            string sql = "DELETE FROM Payslip WHERE EmployeeId =" + empId + " AND id =" + pid + ";";

            int rowCnt = datasource.ExecSql(sql);

            if (rowCnt > 0)
            {
                sql = "DELETE FROM DeducValues WHERE EmployeeId =" + empId + " AND payslipId =" + pid + ";";

                datasource.ExecSql(sql);
                return true;
            }

            else
                return false;
        }

        /// <summary>
        /// Reads the same value as Employee.RetrieveRate, and returns 0 for an unknown employee.
        /// </summary>
        public double RetrieveHourlyRate(int empId)
        {
            string sql = "SELECT HourlyRate FROM Employees WHERE Id =" + empId;

            return Convert.ToDouble(datasource.ExecScalar(sql));
        }
    }
}
