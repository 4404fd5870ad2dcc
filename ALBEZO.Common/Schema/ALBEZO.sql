-- ALBEZO database for the Jet stand-in (SQLite), applied as one script when a new database is made.
-- Column types carry the Jet types the program reads: INTEGER PRIMARY KEY = AutoNumber, INT = Long,
-- CURRENCY = Currency (Decimal), BIT = Yes/No (True is -1), DATETIME = Date/Time, GUID = Replication ID,
-- TEXT = Text/Memo (compared without case, as Jet does). OptionsValue holds values of any type.

CREATE TABLE Version (Version TEXT COLLATE NOCASE);

CREATE TABLE TT_Users (
  UserID INTEGER PRIMARY KEY AUTOINCREMENT, DisplayName TEXT COLLATE NOCASE, [Password] TEXT COLLATE NOCASE,
  UserName TEXT COLLATE NOCASE, RoleID INT, Email TEXT COLLATE NOCASE, Enabled BIT DEFAULT -1, Security TEXT COLLATE NOCASE,
  HourlyRate CURRENCY DEFAULT 0, WebLogin TEXT COLLATE NOCASE, WebPassword TEXT COLLATE NOCASE, EPID INT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_CustomerDetails (
  CustomerID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INT, CompanyName TEXT COLLATE NOCASE, Address TEXT COLLATE NOCASE,
  Country TEXT COLLATE NOCASE, Phone1 TEXT COLLATE NOCASE, Phone2 TEXT COLLATE NOCASE, Fax TEXT COLLATE NOCASE, Notes TEXT COLLATE NOCASE,
  Rate CURRENCY DEFAULT 0, IsEnabled BIT DEFAULT -1, Email TEXT COLLATE NOCASE, EPID INT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_Projects (
  ProjectID INTEGER PRIMARY KEY AUTOINCREMENT, [Name] TEXT COLLATE NOCASE, Description TEXT COLLATE NOCASE, ManagerUserID INT,
  Status INT, Rate CURRENCY DEFAULT 0, CustomerID INT, EPID INT DEFAULT 0, EstStartDate DATETIME, EstCompletionDate DATETIME,
  EstHours INT DEFAULT 0, CreationDate DATETIME, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_Tasks (
  TaskID INTEGER PRIMARY KEY AUTOINCREMENT, Description TEXT COLLATE NOCASE, ParentID INT DEFAULT 0, Status INT,
  Title TEXT COLLATE NOCASE, Rate CURRENCY DEFAULT 0, Billable BIT DEFAULT -1, ProjectID INT, Completed INT DEFAULT 0,
  CategoryID INT, EPID INT DEFAULT 0, EstStartDate DATETIME, EstEndDate DATETIME, EstHours INT DEFAULT 0, RateType INT DEFAULT 1,
  Amount CURRENCY, Taxable BIT DEFAULT -1, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_EntryLog (
  EntryLogID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INT, ProjectID INT, TaskID INT, CategoryID INT, EntryDate DATETIME,
  Description TEXT COLLATE NOCASE, TimeFrom DATETIME, TimeTo DATETIME, Duration DATETIME, Billable BIT DEFAULT -1,
  EPID INT DEFAULT 0, Approved BIT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_ExpensesLog (
  ExpenseLogID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INT, CustomerID INT, ProjectID INT, TaskID INT, EntryDate DATETIME,
  Description TEXT COLLATE NOCASE, Cost CURRENCY DEFAULT 0, Quantity CURRENCY DEFAULT 1, Billable BIT DEFAULT -1,
  Invoiced BIT DEFAULT 0, InvoiceID INT, EPID INT DEFAULT 0, Approved BIT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_Categories (
  CategoryID INTEGER PRIMARY KEY AUTOINCREMENT, ProjectID INT, [Name] TEXT COLLATE NOCASE, EPID INT DEFAULT 0);

CREATE TABLE TT_NewCategories (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, [Name] TEXT COLLATE NOCASE, EPID INT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_NewProjectStatuses (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, [Name] TEXT COLLATE NOCASE, Disabled BIT DEFAULT 0, EPID INT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_NewTaskStatuses (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, [Name] TEXT COLLATE NOCASE, Disabled BIT DEFAULT 0, EPID INT DEFAULT 0, SyncTime DATETIME,
  IsDeleted BIT DEFAULT 0, InsertTimestamp DATETIME, UpdateTimestamp DATETIME, DeleteTimestamp DATETIME, RowID GUID);

CREATE TABLE TT_Statuses (
  StatusID INTEGER PRIMARY KEY AUTOINCREMENT, ProjectID INT, StatusName TEXT COLLATE NOCASE, [Number] INT,
  StatusType TEXT COLLATE NOCASE, EPID INT DEFAULT 0, Disabled BIT DEFAULT 0);

CREATE TABLE TT_Priority (PriorityID INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT COLLATE NOCASE, Color TEXT COLLATE NOCASE);

CREATE TABLE TT_ToDo (
  ToDoID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INT, ProjectID INT, PriorityID INT, Title TEXT COLLATE NOCASE,
  DueDate DATETIME, Completed BIT DEFAULT 0);

CREATE TABLE TT_UserOps (
  OptionID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INT, Tooltips BIT DEFAULT -1, ShowCompletePjs BIT DEFAULT -1, TaskID INT);

CREATE TABLE TT_Terms (TermsID INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT COLLATE NOCASE);

CREATE TABLE CompanyDetails (
  CompanyInfoID INTEGER PRIMARY KEY AUTOINCREMENT, CompanyName TEXT COLLATE NOCASE, Info TEXT COLLATE NOCASE,
  CompanyFax TEXT COLLATE NOCASE, IncluceFax BIT DEFAULT 0, LogoPath TEXT COLLATE NOCASE);

CREATE TABLE AlbezoOptions (Id INTEGER PRIMARY KEY AUTOINCREMENT, [Name] TEXT COLLATE NOCASE, OptionsValue);

CREATE TABLE SyncHistory (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, RemoteClientId INT, UserId INT, EntryTime DATETIME, Status INT,
  Description TEXT COLLATE NOCASE, [Log] TEXT COLLATE NOCASE);

CREATE TABLE WebLoggerOptions (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, Alias TEXT COLLATE NOCASE, [Password] TEXT COLLATE NOCASE, ServerTimestamp BIGINT DEFAULT 0,
  LastSyncDate DATETIME);

CREATE TABLE Invoice (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceMetaData TEXT COLLATE NOCASE, ItemsAppearance TEXT COLLATE NOCASE,
  TaxableAmount CURRENCY DEFAULT 0, UntaxableAmount CURRENCY DEFAULT 0);

CREATE TABLE InvoiceItem (ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceID INT);

CREATE TABLE ItemViews (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceID INT, TypeAdded INT, EntityType INT, ItemName TEXT COLLATE NOCASE,
  Description TEXT COLLATE NOCASE, UnitCost CURRENCY DEFAULT 0, Qty CURRENCY DEFAULT 0, OrdinalNumber INT DEFAULT 0,
  Discount CURRENCY DEFAULT 0, Taxable BIT DEFAULT 0);

CREATE TABLE InvoiceTimeLog (TimeLogID INT, InvoiceItemID INT);

CREATE TABLE InvoiceExpenses (ExpensesID INT, InvoiceItemID INT);

CREATE TABLE InvoiceInventory (InventoryID INT, InvoiceItemID INT);

CREATE TABLE Payments (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, InvoiceID INT, [Date] DATETIME, [Value] CURRENCY DEFAULT 0, Notes TEXT COLLATE NOCASE);

CREATE TABLE CustomItems (
  ID INTEGER PRIMARY KEY AUTOINCREMENT, ItemName TEXT COLLATE NOCASE, Description TEXT COLLATE NOCASE, Cost CURRENCY DEFAULT 0,
  Qty CURRENCY DEFAULT 1, Taxable BIT DEFAULT 0);

-- The invoice code deletes an invoice, or its items before writing them again, by the parent row
-- alone: the children go with it (cascading deletes), so deleted invoices free their time logs
-- and expenses and leave no payments behind.
CREATE TRIGGER InvoiceDeleted AFTER DELETE ON Invoice BEGIN
  DELETE FROM InvoiceItem WHERE InvoiceID = old.ID;
  DELETE FROM ItemViews WHERE InvoiceID = old.ID;
  DELETE FROM Payments WHERE InvoiceID = old.ID;
END;

CREATE TRIGGER InvoiceItemDeleted AFTER DELETE ON InvoiceItem BEGIN
  DELETE FROM InvoiceTimeLog WHERE InvoiceItemID = old.ID;
  DELETE FROM InvoiceExpenses WHERE InvoiceItemID = old.ID;
  DELETE FROM InvoiceInventory WHERE InvoiceItemID = old.ID;
END;

INSERT INTO Version (Version) VALUES ('5.0');

INSERT INTO TT_Users (UserID, DisplayName, [Password], UserName, RoleID, Enabled, HourlyRate, EPID, IsDeleted, InsertTimestamp, UpdateTimestamp)
  VALUES (1, 'Administrator', '', 'Administrator', 1, -1, 0, 0, 0, datetime('now', 'localtime'), datetime('now', 'localtime'));

INSERT INTO TT_NewProjectStatuses (ID, [Name], Disabled, EPID, IsDeleted) VALUES (1, 'Opened', 0, 0, 0);
INSERT INTO TT_NewProjectStatuses (ID, [Name], Disabled, EPID, IsDeleted) VALUES (2, 'Closed', 0, 0, 0);
INSERT INTO TT_NewTaskStatuses (ID, [Name], Disabled, EPID, IsDeleted) VALUES (1, 'Opened', 0, 0, 0);
INSERT INTO TT_NewTaskStatuses (ID, [Name], Disabled, EPID, IsDeleted) VALUES (2, 'Closed', 0, 0, 0);

INSERT INTO TT_NewCategories (ID, [Name], EPID) VALUES (1, 'General', 0);

INSERT INTO TT_Priority (PriorityID, Title, Color) VALUES (1, 'High', 'ffff0000');
INSERT INTO TT_Priority (PriorityID, Title, Color) VALUES (2, 'Normal', 'ff008000');
INSERT INTO TT_Priority (PriorityID, Title, Color) VALUES (3, 'Low', 'ff0000ff');

INSERT INTO TT_Terms (TermsID, Title) VALUES (1, 'Due on receipt');
INSERT INTO TT_Terms (TermsID, Title) VALUES (2, 'Net 15');
INSERT INTO TT_Terms (TermsID, Title) VALUES (3, 'Net 30');


INSERT INTO AlbezoOptions (Id, [Name], OptionsValue) VALUES (1, 'LockoutDate', NULL);
INSERT INTO AlbezoOptions (Id, [Name], OptionsValue) VALUES (2, 'LockoutDateEnabled', 0);
