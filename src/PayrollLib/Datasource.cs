/*
 * Wraps one SQLite connection, opened by the constructor, and runs SQL text on it in three ways:
 * ExecSql returns a row count, ExecScalar returns a single value, and GetData copies a result set
 * into a DataTable. Each has a plain form and a form whose extra values CreateCommand binds, in
 * argument order, to the ? placeholders. The command and reader live in fields that every call
 * overwrites, so calls on one instance must not overlap. When execution throws, the methods
 * swallow it and return 0, null, or the table as filled so far. CloseDatabase closes the shared
 * connection.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace PayrollLib
{
    public class Datasource
    {
        /// <summary>
        /// The single connection that every command from this instance is created on.
        /// </summary>
        private SQLiteConnection sqliteConn;
        /// <summary>
        /// Overwritten by each call; GetData's finally disposes whatever command is held here at
        /// that point.
        /// </summary>
        private SQLiteCommand sqliteCmd;
        private SQLiteDataReader sqlRdr;
        private string connString = string.Empty;
        public string data = string.Empty;
        /// <summary>
        /// Set to true only after Open succeeds. If Open throws, the constructor throws too, so any
        /// instance a caller actually receives has this set to true.
        /// </summary>
        public bool isConnected = false;
        private string res = string.Empty;

        public Datasource(string conn)
        {
            // The string must be stored before Connect runs, because Connect reads it.
            connString = conn;
            Connect();
        }

        /// <summary>
        /// Rethrows an Open failure as a new Exception that carries only the original message, so
        /// the original exception type is not passed on to the caller of the constructor.
        /// </summary>
        private void Connect()
        {
            //Initialize the sqliteconnection
            sqliteConn = new SQLiteConnection(connString);
            try
            {
                sqliteConn.Open();
                isConnected = true;
            }

            catch (Exception ex)
            {
                //Throw the exception
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns ExecuteNonQuery's count of affected rows. The value 0 covers both "no row
        /// matched" and "the command threw", and callers in this library treat the two cases alike.
        /// </summary>
        public int ExecSql(string sql)
        {
            int rowCnt = 0;

            try
            {
                sqliteCmd = sqliteConn.CreateCommand();
                sqliteCmd.CommandText = sql;
                rowCnt = sqliteCmd.ExecuteNonQuery();
            }

            catch
            {
                //do nothing
            }

            return rowCnt;
        }

        /// <summary>
        /// Same as the plain form, except the values are bound positionally through CreateCommand.
        /// For example, ExecSql("... WHERE Deduction =?", "Tax") binds "Tax" to the single
        /// placeholder.
        /// </summary>
        public int ExecSql(string sql, params object[] values)
        {
            int rowCnt = 0;

            try
            {
                sqliteCmd = CreateCommand(sql, values);
                rowCnt = sqliteCmd.ExecuteNonQuery();
            }

            catch
            {
                //do nothing
            }

            return rowCnt;
        }

        public object ExecScalar(string sql)
        {
            object val = null;

            try
            {
                sqliteCmd = sqliteConn.CreateCommand();
                sqliteCmd.CommandText = sql;
                val = sqliteCmd.ExecuteScalar();
            }

            catch
            {
                //do nothing
            }

            return val;
        }

        public object ExecScalar(string sql, params object[] values)
        {
            object val = null;

            try
            {
                sqliteCmd = CreateCommand(sql, values);
                val = sqliteCmd.ExecuteScalar();
            }

            catch
            {
                //do nothing
            }

            return val;
        }

        /// <summary>
        /// Columns are added with no names, which gives the default names Column1, Column2 and so
        /// on. Callers must therefore read values by position, in the order of the SELECT list.
        /// </summary>
        public DataTable GetData(string sql)
        {
            DataTable dt = new DataTable();

            try
            {
                sqliteCmd = sqliteConn.CreateCommand();
                sqliteCmd.CommandText = sql;
                sqlRdr = sqliteCmd.ExecuteReader();

                // A single buffer sized to the field count is reused for every row.
                object[] values = new object[sqlRdr.FieldCount];

                //Create columns
                for (int i = 0; i < sqlRdr.FieldCount; i++)
                    dt.Columns.Add();

                int row = 0;

                while (sqlRdr.Read())
                {
                    // The empty row is appended first and then filled in, so the row counter
                    // always equals the index of this newly added row.
                    dt.Rows.Add();

                    // GetValues copies the current row's fields into the buffer and returns the
                    // number it copied.
                    int fieldCount = sqlRdr.GetValues(values);

                    for (int x = 0; x < fieldCount; x++)
                    {
                        dt.Rows[row][x] = values[x];
                    }

                    row++;
                }
            }

            catch
            {
                //do nothing
            }

            finally
            {
                // Frees the statement, so it holds no lock on the shared connection.
                if (sqlRdr != null)
                    sqlRdr.Close();
                if (sqliteCmd != null)
                    sqliteCmd.Dispose();
            }

            // If an exception occurred partway through, the table holds the columns and any rows
            // read before the failure.
            return dt;
        }

        public DataTable GetData(string sql, params object[] values)
        {
            DataTable dt = new DataTable();

            try
            {
                sqliteCmd = CreateCommand(sql, values);
                sqlRdr = sqliteCmd.ExecuteReader();

                object[] fields = new object[sqlRdr.FieldCount];

                //Create columns
                for (int i = 0; i < sqlRdr.FieldCount; i++)
                    dt.Columns.Add();

                int row = 0;

                while (sqlRdr.Read())
                {
                    dt.Rows.Add();

                    int fieldCount = sqlRdr.GetValues(fields);

                    for (int x = 0; x < fieldCount; x++)
                    {
                        dt.Rows[row][x] = fields[x];
                    }

                    row++;
                }
            }

            catch
            {
                //do nothing
            }

            finally
            {
                // Frees the statement, so it holds no lock on the shared connection.
                if (sqlRdr != null)
                    sqlRdr.Close();
                if (sqliteCmd != null)
                    sqliteCmd.Dispose();
            }

            return dt;
        }

        /// <summary>
        /// The parameters have no names, so they bind by position to the ? marks in the SQL. A null
        /// element is stored as an empty string. A null array adds no parameters at all.
        /// </summary>
        private SQLiteCommand CreateCommand(string sql, object[] values)
        {
            SQLiteCommand cmd = sqliteConn.CreateCommand();
            cmd.CommandText = sql;

            if (values != null)
            {
                foreach (object value in values)
                {
                    SQLiteParameter param = new SQLiteParameter();
                    param.Value = value ?? string.Empty;
                    cmd.Parameters.Add(param);
                }
            }

            return cmd;
        }

        /// <summary>
        /// After this call, the instance has no other way to reopen the connection.
        /// </summary>
        public void CloseDatabase()
        {
            sqliteConn.Close();
        }
    }
}
