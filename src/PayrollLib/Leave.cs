/*
 * Adds, updates, lists and deletes leave entries. Each entry is identified by employee id and
 * start date, with the date written into the SQL as its current-culture short date string. Only
 * the remarks text is bound as a parameter.
 */
using System;
using System.Data;

namespace PayrollLib
{
    public class Leave
    {
        Datasource datasource;

        public Leave(Datasource d) 
        {
            datasource = d;
        }

        /// <summary>
        /// When update is true, only Days and Remarks change on the entry for that employee and
        /// date, and type is ignored. When update is false, a new entry is inserted with all five
        /// values.
        /// </summary>
        public bool NewLeave(int empId, int type, DateTime d, int days, string remarks, bool update)
        {
            string sql;

            if(update)
            {
                sql = "UPDATE Leave SET Days =" + days + ", Remarks =? WHERE EmployeeId =" + empId + " AND DateFrom =DateValue('" + d.ToShortDateString() + "')";
            } 
            
            else
            {
                sql = "INSERT INTO Leave (EmployeeId, LeaveType, DateFrom, Days, Remarks) VALUES (" + empId + ", " + type + ", '" + d.ToShortDateString() + "', " + days + ", ?)";
            }
            // Both SQL forms contain exactly one ?, which receives remarks. A null remarks value
            // is stored as an empty string.
            int rowCnt = datasource.ExecSql(sql, remarks);

            if (rowCnt > 0)
                return true;
            else
                return false;
        }

        public DataTable RetrieveLeave(int empId, int leaveType)
        {
            // Rows come back as column 0 DateFrom, column 1 Days and column 2 Remarks, ordered by
            // the stored DateFrom value.
            string sql = "SELECT DateFrom, Days, Remarks FROM Leave WHERE EmployeeId =" + empId + " AND LeaveType =" + leaveType + " ORDER BY DateFrom";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Returns false when no entry matched that employee and date, or when the delete threw.
        /// </summary>
        public bool DeleteLeave(int empId, DateTime d)
        {
            string sql = "DELETE FROM Leave WHERE EmployeeId =" + empId + " AND DateFrom =DateValue('" + d.ToShortDateString() + "')";

            int rowCnt = datasource.ExecSql(sql);

            if (rowCnt > 0)
                return true;
            else
                return false;

        }

    }
}
