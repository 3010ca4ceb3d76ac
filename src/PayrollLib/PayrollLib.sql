-- The SQLite database of PayrollLib: the tables and columns its SQL names.
-- Dates are stored as the ToShortDateString text the library writes.
CREATE TABLE Employees (
	Id INTEGER PRIMARY KEY,
	HourlyRate REAL,
	IdNum TEXT,
	SsNum TEXT,
	Tin TEXT,
	BankAccountNum TEXT,
	Lastname TEXT,
	Firstname TEXT,
	MiddleName TEXT,
	BirthDate TEXT,
	Gender INTEGER,
	Status INTEGER,
	Address1 TEXT,
	Address2 TEXT,
	ContactNum1 TEXT,
	ContactNum2 TEXT
);

CREATE TABLE Payslip (
	id INTEGER PRIMARY KEY,
	EmployeeId INTEGER,
	PayslipDate TEXT,
	RegHours REAL,
	Overtime1 REAL,
	Overtime2 REAL,
	Multiplier1 REAL,
	Multiplier2 REAL,
	HolHours REAL,
	VacHours REAL,
	HourlyRate REAL
);

CREATE TABLE Deductions (
	Id INTEGER PRIMARY KEY,
	Deduction TEXT,
	DeductionType INTEGER
);

CREATE TABLE DeducValues (
	Id INTEGER PRIMARY KEY,
	EmployeeId INTEGER,
	DeducType INTEGER,
	DeducId INTEGER,
	DeducValue REAL,
	DeducDate TEXT,
	payslipId INTEGER
);

-- Payslip.DeletePayslip removes values by payslipId: link each new value to the payslip of the
-- same employee and date.
CREATE TRIGGER DeducValuesPayslipId AFTER INSERT ON DeducValues
BEGIN
	UPDATE DeducValues SET payslipId = (SELECT id FROM Payslip
		WHERE EmployeeId = NEW.EmployeeId AND PayslipDate = NEW.DeducDate)
	WHERE Id = NEW.Id;
END;

CREATE TABLE Leave (
	Id INTEGER PRIMARY KEY,
	EmployeeId INTEGER,
	LeaveType INTEGER,
	DateFrom TEXT,
	Days INTEGER,
	Remarks TEXT
);

CREATE TABLE Miscellaneous (
	Id INTEGER PRIMARY KEY,
	EmployeeId INTEGER,
	MiscDate TEXT
);

CREATE TABLE MiscValues (
	Id INTEGER PRIMARY KEY,
	MiscId INTEGER,
	MiscData TEXT,
	Amount REAL
);
