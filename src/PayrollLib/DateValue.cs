using System;
using System.Data.SQLite;

namespace PayrollLib
{
    /// <summary>
    /// SQL function DateValue(text) used by the library's queries: gives back the date as the
    /// ToShortDateString text the library stores, so the comparisons match.
    /// </summary>
    [SQLiteFunction(Name = "DateValue", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class DateValue : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return Convert.ToDateTime(args[0]).ToShortDateString();
        }
    }
}
