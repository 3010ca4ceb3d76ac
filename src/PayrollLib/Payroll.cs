/*
 * Opens the database through a new Datasource and passes that object, along with a Utility helper,
 * to callers.
 */
using System.Data.SQLite;

namespace PayrollLib
{
    public class Payroll
    {
        private bool connected = false;
        private Datasource datasource;
        private Utility u;

        public Payroll(string dbq)
        {
            datasource = new Datasource(dbq);
            // Datasource's constructor throws if Open fails, so when execution gets this far the
            // flag is true.
            connected = datasource.isConnected;
            if (connected)
            {
                // The Utility property returns null unless this branch ran.
                u = new Utility();
            }
        }

        public bool Connected
        {
            get
            {
                return connected;
            }
        }

        public Datasource Datasource
        {
            get
            {
                return datasource;
            }
        }

        public Utility Utility
        {
            get
            {
                return u;
            }
        }
    }
}
