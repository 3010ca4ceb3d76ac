/*
 * Stores each miscellaneous entry as a header row in Miscellaneous, holding the employee and a
 * date, plus value rows in MiscValues that point to the header's Id. NewMiscellaneous either
 * creates a header and its values, or replaces an existing entry's values and removes the header
 * when the new table is empty. MiscId finds a header from employee and date, and DelEmployeeMisc
 * removes all of an employee's headers and their values. Input tables are read by position: column
 * 0 is the text and column 1 is the amount.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace PayrollLib
{
    public class Miscellaneous
    {
        Datasource datasource;

        public Miscellaneous(Datasource d) 
        {
            datasource = d;
        }

        /// <summary>
        /// The inserts run one after another, and the method returns false at the first one that
        /// adds no row. Rows inserted before that point stay in place.
        /// </summary>
        public bool NewMiscellaneous(bool newMisc, int empId, DateTime d, DataTable t)
        {
            string sql = string.Empty;

            if (newMisc == true)
            {
                sql = "INSERT INTO Miscellaneous (EmployeeId, MiscDate) VALUES (" + empId + ", '" + d.ToShortDateString() + "');";

                if (datasource.ExecSql(sql) < 1)
                {
                    return false;
                }
                // The new header's Id is found again by employee and date. If several headers
                // share that pair, the highest Id is used.
                int miscId = MiscId(empId, d);

                for (int x = 0; x < t.Rows.Count; x++)
                {
                    sql = "INSERT INTO MiscValues (MiscId, MiscData, Amount) VALUES (" + miscId + ", ?, '" + Convert.ToDouble(t.Rows[x][1]) + "');";
                    if (datasource.ExecSql(sql, Convert.ToString(t.Rows[x][0])) < 1)
                    {
                        return false;
                    }
                }
            }

            else
            {
                // If no header matches, the value is 0. The delete that follows then matches no
                // rows.
                int miscId = MiscId(empId, d);

                sql = "DELETE FROM MiscValues WHERE MiscId =" + miscId;

                // An entry without value rows has none to delete, which is no failure.
                datasource.ExecSql(sql);

                // An empty table means the entry is removed entirely, not left as a header with no
                // values.
                if (t.Rows.Count > 0)
                {
                    for (int x = 0; x < t.Rows.Count; x++)
                    {
                        sql = "INSERT INTO MiscValues (MiscId, MiscData, Amount) VALUES (" + miscId + ", ?, '" + Convert.ToDouble(t.Rows[x][1]) + "')";
                        if (datasource.ExecSql(sql, Convert.ToString(t.Rows[x][0])) < 1)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // When miscId is 0 this delete matches nothing, so the method returns false.
                    sql = "DELETE FROM Miscellaneous WHERE Id =" + miscId;

                    if (datasource.ExecSql(sql) < 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public DataTable RetrieveMisc(int empId)
        {
            string sql = "SELECT MiscDate FROM  Miscellaneous WHERE EmployeeId =" + empId + " ORDER BY MiscDate DESC;";

            return datasource.GetData(sql);
        }

        /// <summary>
        /// Looks up the header with an exact string comparison on the date. If no header is found,
        /// ExecScalar's null becomes Id 0, and the values are queried for MiscId 0.
        /// </summary>
        public DataTable RetrieveMisc(int empId, DateTime d)
        {
            string sql = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId + " AND MiscDate = '" + d.ToShortDateString() + "'";

            int miscId = Convert.ToInt32(datasource.ExecScalar(sql));

            sql = "SELECT MiscData, Amount FROM MiscValues WHERE MiscId =" + miscId;

            return datasource.GetData(sql);
        }

        private int MiscId(int empId, DateTime d)
        {
            // A LIKE pattern with no wildcards matches the whole date string. In SQLite, LIKE
            // ignores case for ASCII letters.
            string sql = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId + " AND MiscDate LIKE '" + d.ToShortDateString() + "' ORDER BY Id DESC;";

            DataTable dt = datasource.GetData(sql);

            if (dt.Rows.Count == 0)
            {
                return 0;
            } 
            
            // The query orders by descending Id, so row 0 is the newest matching header.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Returns true when the employee has no entries. It returns false only when the final
        /// header delete removes nothing.
        /// </summary>
        public bool DelEmployeeMisc(int empId)
        {
            string sql = "SELECT Id FROM Miscellaneous WHERE EmployeeId =" + empId;

            DataTable dt = datasource.GetData(sql);

            if (dt.Rows.Count > 0)
            {
                for (int x = 0; x < dt.Rows.Count; x++)
                {
                    // The header Id from column 0 is joined into the SQL as text.
                    sql = "DELETE FROM MiscValues WHERE MiscId=" + dt.Rows[x][0];

                    datasource.ExecSql(sql);
                }

                sql = "DELETE FROM Miscellaneous WHERE EmployeeId=" + empId;

                if (datasource.ExecSql(sql) < 1)
                    return false;
            }

            return true;
        }
    }
}
