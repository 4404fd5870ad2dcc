/*
 * Reads, filters, creates, updates, deletes and approves expense log entries. It goes through the
 * mapper registered for ExpenseEntry and through raw SQL run on the Gateway data provider. The
 * report reads share SQL conditions that drop deleted rows and rows whose task or project status
 * is disabled. They then filter in memory by invoiced state, approval, the caller's project and
 * task collections, and allowed users. Edits and deletes reload the stored entry and throw for
 * approved ones, and bulk approval wraps the per-entry updates in one TransactionScope that
 * completes only after every update.
 */
namespace ALBEZO.BusinessLogic.Operations {
    
    
    public class ExpenseEntryService {
        
        /// <summary>
        /// FillExpensesArray reads this query's columns by position (0 ExpenseLogID, 1 UserID, 3
        /// ProjectID, 4 TaskID, 11 Approved, 15 computed Invoiced, 16 Project, 17 Task, 18
        /// Company), so adding, removing or reordering a selected column shifts those indices. The
        /// three ? placeholders take the start date, end date and customer ID in that order. A row
        /// passes the status test when its task's status row for that project has Disabled = 0 or
        /// it has no task; with no matching status row the comparison is NULL and the row is
        /// dropped.
        /// </summary>
        private static string _sql = "SELECT TT_ExpensesLog.ExpenseLogID,TT_ExpensesLog.UserID,TT_ExpensesLog.CustomerID,TT_ExpensesLog.ProjectID,TT_ExpensesLog.TaskID,TT_ExpensesLog.EntryDate,TT_ExpensesLog.Description,TT_ExpensesLog.Cost,TT_ExpensesLog.Quantity as Qty,TT_ExpensesLog.Billable ,(select CategoryID from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) ,TT_ExpensesLog.Approved ,(select DisplayName from TT_Users where UserID = TT_ExpensesLog.UserID) as UserName , TT_ExpensesLog.Invoiced as InvoicedReport, TT_ExpensesLog.InvoiceID ,(SELECT CASE WHEN COUNT(*)>0 THEN 1 ELSE 0 END FROM InvoiceExpenses WHERE TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID)  as Invoiced ,(select Name from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) as Project,(select Title from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) as Task,(select CompanyName from TT_CustomerDetails where CustomerID = TT_ExpensesLog.CustomerID) as Company FROM TT_ExpensesLog  where IsDeleted = 0 and (((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null))and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null))) and EntryDate >= ? and ( EntryDate <= ? ) and (CustomerID = ?) order by  TT_ExpensesLog.EntryDate";
        
        /// <summary>
        /// Looks the mapper up on every access; the as cast yields null if the registered mapper is
        /// not a DACExpenseEntries, and any call through it would then throw
        /// NullReferenceException.
        /// </summary>
        public static ALBEZO.DataFacade.DACExpenseEntries Mapper {
            get {
                return Solvetix.Core.Mapping.MapperRegistry.GetMapper(typeof(ALBEZO.BusinessLogic.Entities.ExpenseEntry)) as ALBEZO.DataFacade.DACExpenseEntries;
            }
        }
        
        /// <summary>
        /// Has two fallbacks: the SQL returns the server's GetDate() when the table has no entries,
        /// and DateTime.Today is used only if the reader returns no row at all.
        /// </summary>
        public static System.DateTime GetMinEntryDate() {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                string sql = "SELECT CASE WHEN Min(EntryDate) is not null THEN Min(EntryDate) ELSE GetDate() END as MinDate FROM TT_ExpensesLog ";
                using (System.Data.IDataReader Reader = ALBEZO.DataFacade.Gateway.DataProvider.ExecuteReader(sql)) {
                    System.DateTime MinDate = System.DateTime.Today;
                    if (Reader.Read()) {
                        MinDate = Reader.GetDateTime(0);
                    }
                    return MinDate;
                }
            }
        }
        
        /// <summary>
        /// Works like GetMinEntryDate but for the latest EntryDate, with the same two fallbacks.
        /// </summary>
        public static System.DateTime GetMaxEntryDate() {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                string sql = "SELECT CASE WHEN Max(EntryDate) is not null THEN Max(EntryDate) ELSE GetDate() END as MaxDate from TT_ExpensesLog ";
                using (System.Data.IDataReader Reader = ALBEZO.DataFacade.Gateway.DataProvider.ExecuteReader(sql)) {
                    System.DateTime MaxDate = System.DateTime.Today;
                    if (Reader.Read()) {
                        MaxDate = Reader.GetDateTime(0);
                    }
                    return MaxDate;
                }
            }
        }
        
        /// <summary>
        /// Returns the new entity only when the mapper's Insert reports success; a false result
        /// gives null, while exceptions from the insert propagate to the caller.
        /// </summary>
        public static ALBEZO.BusinessLogic.Entities.ExpenseEntry AddNewExpenseEntry(int ID, int userID, int customerID, object projectID, int categoryID, object taskID, string description, decimal qty, decimal cost, System.DateTime entryDate, bool isBillable) {
            ALBEZO.BusinessLogic.Entities.ExpenseEntry expenseEntry = new ALBEZO.BusinessLogic.Entities.ExpenseEntry();
            expenseEntry.UserID = userID;
            expenseEntry.CustomerID = customerID;
            expenseEntry.ProjectID = projectID;
            expenseEntry.TaskID = taskID;
            expenseEntry.Description = description;
            expenseEntry.Qty = qty;
            expenseEntry.Cost = cost;
            expenseEntry.EntryDate = entryDate;
            expenseEntry.IsBillable = isBillable;
            if (ExpenseEntryService.InsertExpenseEntry(expenseEntry)) {
                return expenseEntry;
            }
            return null;
        }
        
        /// <summary>
        /// A row whose ExpenseLogID is DBNull gives false without touching the database. Otherwise
        /// the stored entry is reloaded by ID, so approval is judged from the database rather than
        /// from the row. An approved entry throws AttemptOfEditApprovedObjectException, and the
        /// delegated delete checks approval again against a second fresh load.
        /// </summary>
        public static bool DeleteExpenseEntry(System.Data.DataRow dr) {
            if ((dr["ExpenseLogID"] != System.DBNull.Value)) {
                // The direct cast needs the column to hold a boxed int; any other numeric type
                // throws InvalidCastException.
                int i = ((int)(dr["ExpenseLogID"]));
                ALBEZO.BusinessLogic.Entities.ExpenseEntry e = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Mapper.Find(i)));
                if ((e.Approved != true)) {
                    return ExpenseEntryService.DeleteExpenseEntry(e);
                }
                throw new ALBEZO.DataFacade.Exceptions.AttemptOfEditApprovedObjectException();
            }
            return false;
        }
        
        /// <summary>
        /// Approval is read from the stored copy loaded by EntryLogID, so setting Approved to false
        /// on the passed object does not allow editing an approved entry. An approved entry throws;
        /// any exception from Save is caught and turns into false.
        /// </summary>
        public static bool UpdateExpenseEntryInfo(ALBEZO.BusinessLogic.Entities.ExpenseEntry objTimeEntry) {
            // Get object for investigeation.
            ALBEZO.BusinessLogic.Entities.ExpenseEntry objLoadedTimeEntry = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Mapper.Find(objTimeEntry.EntryLogID)));
            if ((objLoadedTimeEntry.Approved != true)) {
                // The passed object, not the loaded copy, is what gets saved.
                Solvetix.Core.Interfaces.IDomainObject domainObject = objTimeEntry.GetAsDomainObject();
                try {
                    Mapper.Save(ref domainObject);
                    return true;
                }
                catch (System.Exception) { }
            }
            else {
                throw new ALBEZO.DataFacade.Exceptions.AttemptOfEditApprovedObjectException();
            }
            return false;
        }
        
        /// <summary>
        /// Uses the same status and IsDeleted filters as _sql but selects every TT_ExpensesLog
        /// column plus joined names and returns ExpensesInfo objects. ApplyFilter is called with
        /// getInvoiced false, so entries with any InvoiceExpenses row are excluded here.
        /// </summary>
        public static System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> GetEnabledExpensesForCustomerByDateRangeEx(ALBEZO.BusinessLogic.Entities.Customer customer, ALBEZO.BusinessLogic.Entities.ProjectCollection projects, ALBEZO.BusinessLogic.Entities.TaskCollection tasks, System.DateTime from, System.DateTime to, string allowedUsersID, bool getOnlyApproved) {
            // string.Format joins the base query and the date and customer clause with and. The
            // three ? placeholders take from, to and customer.CustomerID in that order, matching
            // the arguments passed to GetGenericCommand.
            string sql = string.Format("{0} and {1}", "select\t TT_ExpensesLog.* ,(select DisplayName from TT_Users where UserID = TT_ExpensesLog.UserID) as UserName,(select  CompanyName from TT_CustomerDetails where CustomerID = TT_ExpensesLog.CustomerID) as Customer,(select Name from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) as Project,(select Title from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) as Task ,(SELECT CASE WHEN COUNT(*)>0 THEN 1 ELSE 0 END FROM InvoiceExpenses where TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID) as IsInvoiced from TT_ExpensesLog where ((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null))and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null))and IsDeleted = 0 ", "EntryDate >= ? and EntryDate <= ? and CustomerID = ? order by  TT_ExpensesLog.EntryDate");
            System.Data.IDbCommand Command = ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(sql, from, to, customer.CustomerID);
            using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope()) {

                System.Data.DataSet dataSet;
                
                dataSet = DataFacade.Gateway.DataProvider.ExecuteDataset(Command);
                // The scope is completed right after the fetch; the extraction and filtering that
                // follow run in memory.
                transaction.Complete();
                System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> expensesInfoList = ExpenseEntryService.ExtractExpensesInfoFromDataSet(dataSet);
                return ExpenseEntryService.ApplyFilter(expensesInfoList, projects, tasks, allowedUsersID, false, getOnlyApproved);
            }
        }
        
        /// <summary>
        /// Returns every entry for the user with no IsDeleted or status condition, so deleted
        /// entries and entries under disabled tasks or projects are included.
        /// </summary>
        public static ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection GetAllExpensesForUser(ALBEZO.BusinessLogic.Entities.User user) {
            string _sql1 = "SELECT TT_ExpensesLog.* FROM TT_ExpensesLog WHERE (TT_ExpensesLog.UserID=?)";
            System.Data.IDbCommand Command = ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(_sql1, user.UserId);
            System.Data.DataSet dataSet = new System.Data.DataSet("ExpensesLog");
            dataSet = ALBEZO.DataFacade.Gateway.DataProvider.ExecuteDataset(Command);
            return ConvertDataSetToExpenses(dataSet);
        }
        
        /// <summary>
        /// Each row becomes an entity through the registered mapper's CreateObject; a DataSet with
        /// no tables would throw on Tables[0].
        /// </summary>
        private static ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection ConvertDataSetToExpenses(System.Data.DataSet ds) {
            ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection returnValue = new ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection();
            ALBEZO.BusinessLogic.Entities.ExpenseEntry cur;
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows) {
                cur = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Solvetix.Core.Mapping.MapperRegistry.GetMapper(typeof(ALBEZO.BusinessLogic.Entities.ExpenseEntry)).CreateObject(dr)));
                returnValue.Add(cur);
            }
            return returnValue;
        }
        
        /// <summary>
        /// Fills an ExpenseEntry from each row by property name, then wraps it with the joined
        /// names. UserName and Customer are cast straight to string, so a NULL there (an ID with no
        /// matching user or customer row) throws InvalidCastException. Task and Project become
        /// empty strings when NULL.
        /// </summary>
        private static System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> ExtractExpensesInfoFromDataSet(System.Data.DataSet ds) {
            System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> returnValue = new System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo>();
            object expense;
            ALBEZO.BusinessLogic.Entities.ExpensesInfo expenseInfo;
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows) {
                expense = new ALBEZO.BusinessLogic.Entities.ExpenseEntry();
                Solvetix.Core.MapperHelper.AssignPropertyValuesFromDR(dr, ref expense);
                expenseInfo = new ALBEZO.BusinessLogic.Entities.ExpensesInfo();
                expenseInfo.Expenses = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(expense));
                expenseInfo.UserName = ((string)(dr["UserName"]));
                expenseInfo.TaskName = ((dr["Task"] == System.DBNull.Value) ? string.Empty : ((string)(dr["Task"])));
                expenseInfo.CustomerName = ((string)(dr["Customer"]));
                // IsInvoiced comes from the CASE in the query: it is 1 when at least one
                // InvoiceExpenses row points at this entry, else 0. ApplyFilter compares it with
                // 1.
                expenseInfo.Invoiced = System.Convert.ToSByte(dr["IsInvoiced"]);
                expenseInfo.ProjectName = ((dr["Project"] == System.DBNull.Value) ? string.Empty : ((string)(dr["Project"])));
                returnValue.Add(expenseInfo);
            }
            return returnValue;
        }
        
        /// <summary>
        /// Reads the shared _sql through a data reader and returns an ArrayList of 19-element
        /// object arrays built by FillExpensesArray, not entities.
        /// </summary>
        public static System.Collections.ArrayList GetEnabledExpensesForCustomerByDateRange(ALBEZO.BusinessLogic.Entities.Customer customer, ALBEZO.BusinessLogic.Entities.ProjectCollection projects, ALBEZO.BusinessLogic.Entities.TaskCollection tasks, System.DateTime from, System.DateTime to, string allowedUsersID, bool getOnlyApproved, bool getInvoiced) {
            System.Collections.ArrayList returnValue = new System.Collections.ArrayList();
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                System.Data.IDbCommand Command = ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(_sql, from, to, customer.CustomerID);
                using (System.Data.IDataReader myReader = ALBEZO.DataFacade.Gateway.DataProvider.ExecuteReader(Command)) {
                    ExpenseEntryService.FillExpensesArray(returnValue, myReader, projects, tasks, allowedUsersID, getInvoiced, getOnlyApproved);
                }
                return returnValue;
            }
        }
        
        /// <summary>
        /// Each optional clause appends its values to parameters in the same order as its ?
        /// placeholders, because the placeholders are positional. Example: a period, Roles.User and
        /// isCompletedShow false append "EntryDate &gt;= ? and EntryDate &lt;= ? and
        /// TT_ExpensesLog.UserID=? and (select IsEnabled ...) = -1" with parameters [DateFrom,
        /// DateTo, current user ID]. With no period, another role and isCompletedShow true, the
        /// base query runs unchanged with no parameters.
        /// </summary>
        public static System.Data.IDbCommand GetTextCommandForGrid(ALBEZO.Common.DatePeriod datePeriod, ALBEZO.BusinessLogic.Entities.Roles role, bool isCompletedShow) {
            string disableTime = "select\t TT_ExpensesLog.* ,(select DisplayName from TT_Users where UserID = TT_ExpensesLog.UserID) as UserName,(select  CompanyName from TT_CustomerDetails where CustomerID = TT_ExpensesLog.CustomerID) as Customer,(select Name from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) as Project,(select Title from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) as Task ,(SELECT CASE WHEN COUNT(*)>0 THEN 1 ELSE 0 END FROM InvoiceExpenses where TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID) as IsInvoiced from TT_ExpensesLog where ((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null))and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null))and IsDeleted = 0 ";
            System.Collections.Generic.List<object> parameters = new System.Collections.Generic.List<object>();
            System.Collections.Generic.List<string> clauses = new System.Collections.Generic.List<string>();
            if ((datePeriod != null)) {
                parameters.Add(datePeriod.DateFrom);
                parameters.Add(datePeriod.DateTo);
                clauses.Add("EntryDate >= ? and EntryDate <= ?");
            }
            if ((role == ALBEZO.BusinessLogic.Entities.Roles.User)) {
                // Only the User role is limited to its own entries; the ID comes from
                // NavigationHelper.CurrentUser, not from an argument.
                parameters.Add(ALBEZO.Common.NavigationHelper.CurrentUser.UserId);
                clauses.Add("TT_ExpensesLog.UserID=?");
            }
            if ((isCompletedShow == false)) {
                // This clause adds no parameter, so it leaves the placeholder order unchanged.
                clauses.Add(" (select IsEnabled from TT_CustomerDetails where CustomerID = TT_ExpensesLog.CustomerID ) = -1 ");
            }
            if ((clauses.Count > 0)) {
                // The base query already ends with a condition, so the clauses are appended with
                // and.
                disableTime = (disableTime + (" and " + string.Join(" and ", clauses.ToArray())));
            }
            System.Data.IDbCommand returnValue = ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(disableTime, parameters.ToArray());
            return returnValue;
        }
        
        /// <summary>
        /// Derives the column list from a blank ExpenseEntry through MapperHelper, so it follows
        /// the entity's mapped properties.
        /// </summary>
        public static string CreateExpensesTableColumns() {
            Solvetix.Core.Interfaces.IDomainObject expenseEntry = new ALBEZO.BusinessLogic.Entities.ExpenseEntry();
            return Solvetix.Core.MapperHelper.CreateEntityTableColumns(expenseEntry);
        }
        
        /// <summary>
        /// An entry passes when it is uninvoiced or getInvoiced is true, and it is approved or
        /// getOnlyApproved is false. It then needs no project, or, with a project but no task, a
        /// project found in projects, or a task found in tasks. Finally allowedUsers must hold key
        /// 0 or its UserID. Example: with getInvoiced false and getOnlyApproved true, an approved
        /// uninvoiced entry with project 5 and task 9 passes if tasks holds ID 9, even when
        /// projects lacks 5.
        /// </summary>
        private static System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> ApplyFilter(System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> expesesInfo, ALBEZO.BusinessLogic.Entities.ProjectCollection projects, ALBEZO.BusinessLogic.Entities.TaskCollection tasks, string userId, bool getInvoiced, bool getOnlyApproved) {
            // The allowed-user set is built once, before the list is filtered.
            System.Collections.Hashtable allowedUsers = ALBEZO.Common.ReportHelper.GetAllowedUsers(userId);

            return expesesInfo.FindAll(delegate(ALBEZO.BusinessLogic.Entities.ExpensesInfo expensesInfo) {
                            bool expNeed = false;
                            bool currentInvoiced = (expensesInfo.Invoiced == 1);
                            bool currentApproved = expensesInfo.Expenses.Approved;
                            if (((currentInvoiced == false)
                                        || (getInvoiced == true))
                                        && ((currentApproved == true)
                                        || (getOnlyApproved == false))) {
                                object prID = expensesInfo.Expenses.ProjectID;
                                object taskID = expensesInfo.Expenses.TaskID;
                                if ((prID == null)) {
                                    expNeed = true;
                                }
                                else {
                                    if ((taskID == null)) {
                                        // A project entry without a task is judged by the project
                                        // collection alone; the int cast needs a boxed int.
                                        expNeed = ((projects.FindByID(((int)(prID))) != null));
                                    }
                                    else {
                                        expNeed = ((tasks.FindByID(((int)(taskID))) != null));
                                    }
                                }
                                // A key of 0 in allowedUsers lets entries from every user through.
                                if ((((allowedUsers.ContainsKey(0) == true)
                                            || (allowedUsers.ContainsKey(expensesInfo.Expenses.UserID) == true))
                                            && (expNeed == true))) {
                                    return true;
                                }
                            }
                            return false;
                        });
        }
        
        /// <summary>
        /// Applies the same rules as ApplyFilter to raw reader rows, testing DBNull instead of
        /// null, and appends each passing row to tmp as an object array.
        /// </summary>
        private static void FillExpensesArray(System.Collections.ArrayList tmp, System.Data.IDataReader myReader, ALBEZO.BusinessLogic.Entities.ProjectCollection projects, ALBEZO.BusinessLogic.Entities.TaskCollection tasks, string userId, bool getInvoiced, bool getOnlyApproved) {
            System.Collections.Hashtable allowedUsers = ALBEZO.Common.ReportHelper.GetAllowedUsers(userId);
            while (myReader.Read()) {
                bool expNeed;
                // Column 15 is the computed Invoiced flag; column 13, the stored Invoiced column
                // aliased InvoicedReport, is not used by this check.
                bool currentInvoiced = (System.Convert.ToSByte(myReader.GetValue(15)) == 1);
                // GetBoolean throws when Approved is NULL in a row.
                bool currentApproved = myReader.GetBoolean(11);
                if (((currentInvoiced == false)
                            || (getInvoiced == true))
                            && ((currentApproved == true)
                            || (getOnlyApproved == false))) {
                    object prID = myReader.GetValue(3);
                    object taskID = myReader.GetValue(4);
                    if ((prID == System.DBNull.Value)) {
                        expNeed = true;
                    }
                    else {
                        if ((taskID == System.DBNull.Value)) {
                            if ((projects.FindByID(((int)(prID))) != null)) {
                                expNeed = true;
                            }
                            else {
                                expNeed = false;
                            }
                        }
                        else {
                            if ((tasks.FindByID(((int)(taskID))) != null)) {
                                expNeed = true;
                            }
                            else {
                                expNeed = false;
                            }
                        }
                    }
                    // A NULL UserID is tested before GetInt32, so such a row passes only when
                    // allowedUsers holds key 0.
                    if ((((allowedUsers.ContainsKey(0) == true)
                                || ((myReader.GetValue(1) != System.DBNull.Value)
                                && (allowedUsers.ContainsKey(myReader.GetInt32(1)) == true)))
                                && (expNeed == true))) {
                        // The array order differs from the query's: ExpenseLogID, UserID,
                        // CustomerID, Company, ProjectID, Project, Task, TaskID, EntryDate,
                        // Description, Cost, Qty, Billable, task CategoryID, Approved, UserName,
                        // computed Invoiced, InvoicedReport, InvoiceID. Any indexing into these
                        // arrays must follow this order.
                        tmp.Add(new object[] {
                                    myReader.GetValue(0),
                                    myReader.GetValue(1),
                                    myReader.GetValue(2),
                                    myReader.GetValue(18),
                                    myReader.GetValue(3),
                                    myReader.GetValue(16),
                                    myReader.GetValue(17),
                                    myReader.GetValue(4),
                                    myReader.GetValue(5),
                                    myReader.GetValue(6),
                                    myReader.GetValue(7),
                                    myReader.GetValue(8),
                                    myReader.GetValue(9),
                                    myReader.GetValue(10),
                                    myReader.GetValue(11),
                                    myReader.GetValue(12),
                                    myReader.GetValue(15),
                                    myReader.GetValue(13),
                                    myReader.GetValue(14)});
                    }
                }
            }
        }
        
        /// <summary>
        /// Passes the entity's domain-object view to the mapper by ref and reports its Insert
        /// result.
        /// </summary>
        private static bool InsertExpenseEntry(ALBEZO.BusinessLogic.Entities.ExpenseEntry objExpenseEntry) {
            Solvetix.Core.Interfaces.IDomainObject domainObject = objExpenseEntry.GetAsDomainObject();
            if (Mapper.Insert(ref domainObject)) 
                return true;
            return false;
        }
        
        /// <summary>
        /// With deleteApproved false, the stored copy is reloaded by EntryLogID and an approved
        /// entry throws CannotDeleteObjWithApprovedDataException. With true, the short-circuit
        /// skips the lookup and the entry is deleted whatever its approval.
        /// </summary>
        public static bool DeleteExpenseEntry(ALBEZO.BusinessLogic.Entities.ExpenseEntry objExpenseEntry, bool deleteApproved) {
            if ((deleteApproved == true) || (((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Mapper.Find(objExpenseEntry.EntryLogID))).Approved == false)) {
                Solvetix.Core.Interfaces.IDomainObject domainObject = objExpenseEntry.GetAsDomainObject();
                return Mapper.Delete(ref domainObject);
            }
            else {
                // Approved data cannot be deleted!
                throw new ALBEZO.DataFacade.Exceptions.CannotDeleteObjWithApprovedDataException();
            }
        }
        
        /// <summary>
        /// The default delete refuses approved entries.
        /// </summary>
        public static bool DeleteExpenseEntry(ALBEZO.BusinessLogic.Entities.ExpenseEntry objExpenseEntry) {
            return ExpenseEntryService.DeleteExpenseEntry(objExpenseEntry, false);
        }
        
        /// <summary>
        /// Sets Approved and writes the whole entity through Update, so other in-memory changes on
        /// the passed object are written too. Null ProjectID and TaskID are replaced with
        /// DBNull.Value first, so those fields reach the mapper as database nulls.
        /// </summary>
        private static void SetApproveForExpenses(ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses, bool value) {
            expenses.Approved = value;
            if ((expenses.ProjectID == null)) {
                expenses.ProjectID = System.DBNull.Value;
            }
            if ((expenses.TaskID == null)) {
                expenses.TaskID = System.DBNull.Value;
            }
            Solvetix.Core.Interfaces.IDomainObject domainObject = expenses.GetAsDomainObject();
            // The Update result is not checked; a failure surfaces only as an exception.
            Mapper.Update(ref domainObject);
        }
        
        public static void ApproveExpenses(ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses) {
            ExpenseEntryService.SetApproveForExpenses(expenses, true);
        }
        
        public static void ApproveExpenses(int expensesID) {
            // If Find returns null, setting Approved in SetApproveForExpenses throws
            // NullReferenceException.
            ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Mapper.Find(expensesID)));
            ExpenseEntryService.ApproveExpenses(expenses);
        }
        
        /// <summary>
        /// Every update runs inside one TransactionScope that is completed only after the loop. If
        /// any update throws, the scope is disposed without Complete and enlisted work rolls back.
        /// SleepOnCommit on the static ConnectionManager is set before the updates, and the
        /// collection is iterated through an explicit ArrayList cast.
        /// </summary>
        public static void ApproveExpenses(ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection expenses) {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                Solvetix.Core.ConnectionManager.SleepOnCommit = true;
                foreach (ALBEZO.BusinessLogic.Entities.ExpenseEntry invo in ((System.Collections.ArrayList)(expenses))) {
                    ApproveExpenses(invo);
                }
                scope.Complete();
            }
        }
        
        /// <summary>
        /// Works like the collection overload, but each ID is first reloaded with Find.
        /// </summary>
        public static void ApproveExpenses(int[] expensesId) {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                Solvetix.Core.ConnectionManager.SleepOnCommit = true;
                foreach (int id in expensesId) {
                    ApproveExpenses(id);
                }
                scope.Complete();
            }
        }
        
        /// <summary>
        /// Mirrors ApproveExpenses with Approved set to false; the overloads below follow the same
        /// single, by-ID and bulk-transaction pattern.
        /// </summary>
        public static void UnapproveExpenses(ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses) {
            ExpenseEntryService.SetApproveForExpenses(expenses, false);
        }
        
        public static void UnapproveExpenses(int expensesID) {
            ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses = ((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(Mapper.Find(expensesID)));
            ExpenseEntryService.UnapproveExpenses(expenses);
        }
        
        public static void UnapproveExpenses(ALBEZO.BusinessLogic.Entities.Collections.ExpenseCollection expenses) {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                Solvetix.Core.ConnectionManager.SleepOnCommit = true;
                foreach (ALBEZO.BusinessLogic.Entities.ExpenseEntry invo in ((System.Collections.ArrayList)(expenses))) {
                    UnapproveExpenses(invo);
                }
                scope.Complete();
            }
        }
        
        public static void UnapproveExpenses(int[] expensesId) {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                Solvetix.Core.ConnectionManager.SleepOnCommit = true;
                foreach (int id in expensesId) {
                    UnapproveExpenses(id);
                }
                scope.Complete();
            }
        }
        
        /// <summary>
        /// True when at least one InvoiceExpenses row references the entry's EntryLogID; the full
        /// rows are fetched only to count them.
        /// </summary>
        public static bool IsExpensesInvoiced(ALBEZO.BusinessLogic.Entities.ExpenseEntry expenses) {
            string sql = string.Format("Select * from InvoiceExpenses where ExpensesID = ?");
            System.Data.IDbCommand Command = ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(sql, expenses.EntryLogID);
            return (ALBEZO.DataFacade.Gateway.DataProvider.ExecuteDataset(Command).Tables[0].Rows.Count > 0);
        }
        
        /// <summary>
        /// Runs one invoice query per expense inside a single scope; an empty input list gives an
        /// empty result.
        /// </summary>
        public static System.Collections.Generic.List<ALBEZO.BusinessObjects.ExpensesInfoInvoiced> ConvertToExpensesInfoInvoiced(System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpenseEntry> expenses) {
            System.Collections.Generic.List<ALBEZO.BusinessObjects.ExpensesInfoInvoiced> returnValue = new System.Collections.Generic.List<ALBEZO.BusinessObjects.ExpensesInfoInvoiced>();
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope()) {
                foreach (ALBEZO.BusinessLogic.Entities.ExpenseEntry expense in expenses) {
                    returnValue.Add(new ALBEZO.BusinessObjects.ExpensesInfoInvoiced() {
                                Expense = expense,
                                Invoiced = ExpenseEntryService.IsExpensesInvoiced(expense)});
                }
                scope.Complete();
            }
            return returnValue;
        }
        
        /// <summary>
        /// Applies the same status and IsDeleted conditions as the report queries plus NOT EXISTS
        /// over InvoiceExpenses, across all customers and dates with no approval filter. Rows are
        /// mapped to entities by property name, as in ExtractExpensesInfoFromDataSet.
        /// </summary>
        public static System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpenseEntry> GetUninvoicedExpenses() {
            System.Data.DataSet dataSet;
            dataSet = DataFacade.Gateway.DataProvider.ExecuteDataset(" select * from TT_ExpensesLog where ((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null)) and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null)) and IsDeleted = 0  and NOT EXISTS (select * from InvoiceExpenses where TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID)");
            System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpenseEntry> returnList = new System.Collections.Generic.List<ALBEZO.BusinessLogic.Entities.ExpenseEntry>();
            object expense;
            foreach (System.Data.DataRow dr in dataSet.Tables[0].Rows) {
                expense = new ALBEZO.BusinessLogic.Entities.ExpenseEntry();
                Solvetix.Core.MapperHelper.AssignPropertyValuesFromDR(dr, ref expense);
                returnList.Add(((ALBEZO.BusinessLogic.Entities.ExpenseEntry)(expense)));
            }
            return returnList;
        }
    }
}
