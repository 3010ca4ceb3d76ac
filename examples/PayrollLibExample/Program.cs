using System;
using System.Data;
using PayrollLib;

/// <summary>
/// Opens the database file given as argument, adds an employee, saves a payslip and lists the
/// employee's payslip dates.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        Payroll payroll = new Payroll("Data Source=" + args[0]);
        Employee employee = new Employee(payroll.Datasource);
        Payslip payslip = new Payslip(payroll.Datasource);

        employee.NewEmployee(12.5, "E-001", "", "", "", "Doe", "Jane", "", "01/31/1990", 0, 0, "", "", "", "", 0);
        int empId = Convert.ToInt32(payroll.Datasource.ExecScalar("SELECT last_insert_rowid()"));
        DataRow e = employee.RetrieveEmployee(empId).Rows[0];
        Console.WriteLine("Employee " + empId + ": " + e[7] + " " + e[6] + ", rate " + e[1]);

        payslip.SavePayslip(empId, new DateTime(2024, 3, 15), 80, 4, 1.25, 0, 0, 0, 0, 12.5, false);
        foreach (DataRow row in payslip.PayslipDates(empId).Rows)
            Console.WriteLine("Payslip " + row[1] + " dated " + row[0]);

        payroll.Datasource.CloseDatabase();
    }
}
