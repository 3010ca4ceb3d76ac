-- The payroll database: the tables and columns that the SQL in src/Payroll names.
CREATE TABLE Employees (
	Id SERIAL PRIMARY KEY,
	HourlyRate DOUBLE PRECISION,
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
	Id SERIAL PRIMARY KEY,
	EmployeeId INTEGER,
	PayslipDate DATE,
	RegHours DOUBLE PRECISION,
	Overtime1 DOUBLE PRECISION,
	Overtime2 DOUBLE PRECISION,
	Multiplier1 DOUBLE PRECISION,
	Multiplier2 DOUBLE PRECISION,
	HolHours DOUBLE PRECISION,
	VacHours DOUBLE PRECISION,
	HourlyRate DOUBLE PRECISION
);

CREATE TABLE Deductions (
	Id SERIAL PRIMARY KEY,
	Deduction TEXT,
	DeductionType INTEGER
);

CREATE TABLE DeducValues (
	Id SERIAL PRIMARY KEY,
	EmployeeId INTEGER,
	DeducType INTEGER,
	DeducId INTEGER,
	DeducValue DOUBLE PRECISION,
	DeducDate DATE
);

CREATE TABLE Leave (
	Id SERIAL PRIMARY KEY,
	EmployeeId INTEGER,
	LeaveType INTEGER,
	DateFrom DATE,
	Days INTEGER,
	Remarks TEXT
);

CREATE TABLE Miscellaneous (
	Id SERIAL PRIMARY KEY,
	EmployeeId INTEGER,
	MiscDate DATE
);

CREATE TABLE MiscValues (
	Id SERIAL PRIMARY KEY,
	MiscId INTEGER,
	MiscData TEXT,
	Amount DOUBLE PRECISION
);
