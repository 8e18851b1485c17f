-- The company database's tables that the pages read and write. Safe to apply again.
CREATE TABLE IF NOT EXISTS MenuMaster (
    ModuleName varchar(100) PRIMARY KEY,
    MenuName varchar(100) NOT NULL
);
INSERT INTO MenuMaster (ModuleName, MenuName) VALUES ('FMS MANAGEMENT', 'FMS Management') ON CONFLICT DO NOTHING;

CREATE TABLE IF NOT EXISTS StateMaster (StateId int PRIMARY KEY, StateName text, UpdatedBy int);
CREATE TABLE IF NOT EXISTS CityMaster (CityId int PRIMARY KEY, CityName text, StateId int, UpdatedBy int);
CREATE TABLE IF NOT EXISTS OfficeMaster (BranchId int PRIMARY KEY, BranchName text, CityName text, UpdatedBy int);
CREATE TABLE IF NOT EXISTS VendorMaster (VendorId int PRIMARY KEY, VendorName text, CityName text, UpdatedBy int);
CREATE TABLE IF NOT EXISTS ItemMaster (ItemId int PRIMARY KEY, ItemName text, UpdatedBy int);

CREATE TABLE IF NOT EXISTS ReimbursentHead (HeadId int PRIMARY KEY, HeadName text, IsActive boolean NOT NULL DEFAULT true, UpdatedBy int);
CREATE TABLE IF NOT EXISTS EmployeeWiseReimbursentHead (Id int PRIMARY KEY, EmployeeCode text, HeadId int, Amount numeric(18, 2), UpdatedBy int);

-- Filled by the company's other modules; the PMS page reads its CPS codes.
CREATE TABLE IF NOT EXISTS PMSJobOrderMaster (JobOrderId serial PRIMARY KEY, CPSCode text NOT NULL);
CREATE TABLE IF NOT EXISTS PendingOrder (OrderId int PRIMARY KEY, OrderNo text, CPSCode text, CustomerName text, UpdatedBy int);
CREATE TABLE IF NOT EXISTS CustomerAddress (AddressId int PRIMARY KEY, CPSCode text, Address text, CityName text, UpdatedBy int);
