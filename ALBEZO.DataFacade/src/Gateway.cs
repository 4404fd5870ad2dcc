/*
 * Builds SQL text for the time-tracking tables and runs it through a shared data provider,
 * returning the first table of each result set as a DataTable, or in a few cases a single row, a
 * mapped Status or an unexecuted command. Most queries are assembled with String.Format, and their
 * WHERE clauses are built from the caller's flags for soft-deleted rows and status-disabled rows.
 * The two shared status filters keep only projects or tasks whose status row is not disabled. The
 * tree helpers choose the child table from the runtime type of the entity passed in, so customers
 * yield projects, projects yield top-level tasks and tasks yield subtasks.
 */
namespace ALBEZO.DataFacade {
    using System;
    using System.Data;
    using Solvetix.Core;
    using Solvetix.Core.Data;
    using Solvetix.Core.Interfaces;
    using ALBEZO.BusinessLogic.Entities;
    using System.Collections.Generic;

    /// <summary>
    /// Stateless static facade: every query method resolves DataProvider on each call, so a change
    /// to the configured provider or connection string takes effect on the next query.
    /// </summary>
    public class Gateway {

        /// <summary>
        /// Correlated subquery reused by the project queries: it looks up the Disabled flag of the
        /// project's status within the same project and keeps the row only when that flag is 0. If
        /// no matching status row exists, the subquery yields NULL, NULL = 0 is not true, and the
        /// project is dropped as well.
        /// </summary>
        private static string _projectStatusFilter = " (select Disabled from TT_Statuses where StatusType = 'Project' and Number = TT_Projects.Status and ProjectID = TT_Projects.ProjectID) = 0 ";
        /// <summary>
        /// Same rule as the project filter, applied to TT_Tasks with StatusType 'Task'; a task with
        /// no matching status row is excluded too.
        /// </summary>
        private static string _taskStatusFilter = " (select Disabled from TT_Statuses where StatusType = 'Task' and Number = TT_Tasks.Status and ProjectID = TT_Tasks.ProjectID ) = 0 ";

        public static IDataProvider DataProvider
        {
            get 
            {
                // Read from Configuration on every access rather than cached here.
                return Configuration.Provider;
            }
        }

        #region TablesForTreeView

        /// <summary>
        /// Pass-through to Configuration.ConnectionString; setting it here changes the shared
        /// configuration used by every later query.
        /// </summary>
        public static string ConnectionString {
            get {
                string connectionString = Configuration.ConnectionString;
                return connectionString;
            }
            set {
                Configuration.ConnectionString = value;
            }
        }

        /// <summary>
        /// Get DataTable for select entity from database, only for tree creations
        /// </summary>
        /// <param name="entity">entity, if entity is customer result contained all projects, otherway - all tasks</param>
        /// <param name="isGetDeleted">if true deleted rows are included too</param>
        /// <returns></returns>
        private static DataTable GetTableForEntity(Entity entity, bool isGetDeleted) {
            // Compares exact runtime types, so a subclass of Customer, Project or Task matches no
            // branch and selectQuery stays empty. A customer gives its projects, a project gives
            // its top-level tasks, and a task gives its direct subtasks.
            DataTable projectsTable;

            string selectQuery = string.Empty;
            // Leading fragment spliced into the WHERE clause before the entity's own conditions,
            // ending in "and" so the next condition follows directly; it is cleared when deleted
            // rows are wanted.
            string whereDeleted = " IsDeleted = 0 and ";
            if (isGetDeleted) whereDeleted = "";
            if (entity.GetType() == typeof(ALBEZO.BusinessLogic.Entities.Customer)) {
                selectQuery = String.Format("SELECT * FROM TT_Projects WHERE {1} CustomerID = {0} and {2} order by [Name]", entity.ID, whereDeleted, _projectStatusFilter);
            }
            else if (entity.GetType() == typeof(ALBEZO.BusinessLogic.Entities.Project)) {
                // ParentID = 0 limits the result to top-level tasks, so subtasks are reached only
                // through the Task branch.
                selectQuery = string.Format("SELECT * FROM TT_Tasks WHERE {1} ProjectID = {0} and ParentID = 0 and {2} order by title", entity.ID, whereDeleted, _taskStatusFilter);
            }
            else if (entity.GetType() == typeof(ALBEZO.BusinessLogic.Entities.Task)) {
                ALBEZO.BusinessLogic.Entities.Task task = entity as ALBEZO.BusinessLogic.Entities.Task;
                // Unlike the two branches above, no status filter is applied here, so subtasks
                // with a disabled status are still returned.
                selectQuery = String.Format("SELECT * FROM TT_Tasks WHERE {2} ParentID = {0} AND ProjectID = {1}  order by title", task.ID, task.ProjectID, whereDeleted);
            }
            // Only the first table of the returned DataSet is used.
            var data = DataProvider.ExecuteDataset(selectQuery);
            projectsTable = data.Tables[0];
            return projectsTable;
        }

        /// <summary>
        /// Receive Datatable with projects by selected customer
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="isGetDeleted"></param>
        /// <returns></returns>
        public static DataTable GetTableOfProjects(Customer customer, bool isGetDeleted) {
            return GetTableForEntity(customer, isGetDeleted);
        } 
        #endregion

        #region Project methods
        /// <summary>
        /// Each flag that is false adds one condition. With getDeleted false and
        /// getDisabledByStatus true the query ends in " WHERE IsDeleted = 0"; with both true no
        /// WHERE clause is added and every project is returned.
        /// </summary>
        public static DataTable GetTableOfProjects(bool getDeleted, bool getDisabledByStatus) {
            string cmdText = "SELECT TT_Projects.* FROM TT_Projects {0} ";
            List<string> whereCause = new List<string>();
            if (!getDeleted) {
                whereCause.Add("IsDeleted = 0");
            }
            if (!getDisabledByStatus) {
                whereCause.Add(_projectStatusFilter);
            }
            string where = string.Empty;
            // Emits WHERE only when at least one condition exists, which avoids a bare WHERE
            // keyword.
            if (whereCause.Count > 0) {
                where = " WHERE ";
                where += string.Join(" and ", whereCause.ToArray());
            }
            cmdText = string.Format(cmdText,where);
            return Gateway.GetTable(cmdText, "Project");
        }

        /// <summary>
        /// Returns every project with no deleted or status filtering.
        /// </summary>
        public static DataTable GetTableOfAllProjects()
        {
            string cmdText = "Select TT_Projects.* from TT_Projects";
            return Gateway.GetTable(cmdText, "Prjects");
        }
        #endregion

        #region Task methods
        /// <summary>
        /// Returns every task with no deleted or status filtering.
        /// </summary>
        public static DataTable GetTableOfAllTasks()
        {
            string cmdText = "SELECT TT_Tasks.* FROM TT_Tasks";
            return Gateway.GetTable(cmdText, "Task");
        }

        /// <summary>
        /// Same flag-to-condition rules as the project overload, using the task status filter.
        /// </summary>
        public static DataTable GetTableOfTasks(bool getDeleted, bool getDisabledByStatus) {
            string cmdText = "SELECT TT_Tasks.* FROM TT_Tasks {0} ";
            List<string> whereCause = new List<string>();
            if (!getDeleted) {
                whereCause.Add("IsDeleted = 0");
            }
            if (!getDisabledByStatus) {
                whereCause.Add(_taskStatusFilter);
            }
            string where = string.Empty;
            if (whereCause.Count > 0) {
                where = " WHERE ";
                where += string.Join(" and ", whereCause.ToArray());
            }
            cmdText = string.Format(cmdText, where);
            return Gateway.GetTable(cmdText, "Task");
        }

        #endregion

        #region Expenses methods
        /// <summary>
        /// Selects only expenses logged directly against the customer: rows with both ProjectID and
        /// TaskID null. Project-level and task-level expenses are excluded.
        /// </summary>
        public static DataTable GetTableOfCustomerExpenses(Customer customer, bool getDeleted)
        {
           // Prefixed with "and" because it is appended after the fixed conditions; it is cleared
           // when deleted rows are wanted.
           string where = " and IsDeleted = 0 ";
           if (getDeleted) where = "";
           string cmdText = String.Format("Select TT_ExpensesLog.* from TT_ExpensesLog where CustomerID = {0} and ProjectID is null and TaskID is null {1}", customer.CustomerID, where); 
           return Gateway.GetTable(cmdText, "Expeses");
        }

        /// <summary>
        /// Selects project-level expenses: ProjectID matches and TaskID is null, so expenses logged
        /// against the project's tasks are excluded.
        /// </summary>
        public static DataTable GetTableOfProjectExpenses(Project project, bool getDeleted)
        {
            string where = " and IsDeleted = 0 ";
            if (getDeleted) where = "";
            string cmdText = String.Format("Select TT_ExpensesLog.* from TT_ExpensesLog where CustomerID is not null and ProjectID = {0} and TaskID is null {1}", project.ProjectID, where);
            return Gateway.GetTable(cmdText, "Expeses");
        }

        /// <summary>
        /// Selects expenses logged against one task; ProjectID and CustomerID must both be set.
        /// </summary>
        public static DataTable GetTableOfTaskExpenses(Task task, bool getDeleted)
        {
            string where = " and IsDeleted = 0 ";
            if (getDeleted) where = "";
            string cmdText = String.Format("Select TT_ExpensesLog.* from TT_ExpensesLog where CustomerID is not null and ProjectID is not null  and TaskID = {0} {1}", task.TaskID, where);
            return Gateway.GetTable(cmdText, "Expeses");
        }
        #endregion
        /// <summary>
        /// Shared executor for the list queries; the result is the first table of the DataSet.
        /// </summary>
        private static DataTable GetTable(string cmd, string tableName)
        {
           
            DataSet ds = DataProvider.ExecuteDataset(cmd);
            return ds.Tables[0];
            
        }

        /// <summary>
        /// Receive Datatable with task by selected Project
        /// </summary>
        /// <param name="project"></param>
        /// <param name="isGetDeleted"></param>
        /// <returns></returns>
        public static DataTable GetTableOfTasks(Project project, bool isGetDeleted) {
            // Delegates to the tree helper, so only non-status-disabled top-level tasks of the
            // project are returned.
            return GetTableForEntity(project, isGetDeleted);
        }

        /// <summary>
        /// The IS NOT NULL check is stated explicitly alongside EPID &gt; 0; together they keep
        /// only tasks with a positive EPID.
        /// </summary>
        public static DataTable GetTableOfTasksEPAll()
        {
            string selectQuery = "SELECT TT_Tasks.* FROM TT_Tasks WHERE (TT_Tasks.EPID Is Not Null) and  (TT_Tasks.EPID>0)";
            var ds = DataProvider.ExecuteDataset(selectQuery);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the single row for the given TaskID. It throws rather than returning null when
        /// no row exists, so callers must handle the exception for unknown IDs.
        /// </summary>
        public static DataRow GetTaskRow(int taskID)
        {
            DataTable table = new DataTable();
            string cmdText = String.Format("SELECT * FROM TT_Tasks WHERE TaskID = {0}", taskID);
            try
            {
                var ds = DataProvider.ExecuteDataset(cmdText);
                table = ds.Tables[0];
            }
            catch (OleDbException exc)
            {
                string message = exc.Message;
                throw;
            }
            // The row-count check runs first, so Rows[0] is only read when at least one row
            // exists.
            if (table.Rows.Count == 0 || table.Rows[0] == null) throw new Exception("There are no task in DB with selected ID");
            return table.Rows[0];
        }
        /// <summary>
        /// Receive Datatable with subtask by selected task(if it subtask we need not subtasks of subtask)
        /// </summary>
        /// <param name="task"></param>
        /// <param name="isGetDeleted"></param>
        /// <returns></returns>
        public static DataTable GetTableOfSubtasks(Task task, bool isGetDeleted) {
            // Delegates to the tree helper's Task branch, which returns direct children only
            // (ParentID equals this task's ID), not deeper descendants.
            return GetTableForEntity(task, isGetDeleted);
        }
        /// <summary>
        /// Receive Datatable with all customers
        /// </summary>
        /// <param name="getDeleted"></param>
        /// <returns></returns>
        public static DataTable GetTableOfCustomers(int userID, bool getDeleted) {
            // When getDeleted is true, no WHERE clause is added and soft-deleted customers are
            // included. Results are ordered by CompanyName.
            DataTable table = new DataTable();
            string where = "";
            if (!getDeleted) {
                where = "WHERE IsDeleted = 0";
            }
            string selectQuery = String.Format("SELECT * FROM TT_CustomerDetails {0} order by CompanyName", where);
            try {
                var ds = DataProvider.ExecuteDataset(selectQuery);
                table = ds.Tables[0];
            }
            catch(OleDbException exc) {
                string message = exc.Message;
                throw;
            }
            return table;
        }
        /// <summary>
        /// Read all customers from database which user has rights to get data.
        /// </summary>
        /// <param name="userID">For getting right user.</param>
        public static DataTable GetTableOfCustomersSync(int userID)
        {
            DataTable table = new DataTable();
            string selectQuery = String.Format("SELECT * FROM TT_CustomerDetails WHERE (UserID = {0} or EPID=0) order by CompanyName ASC", userID);
            try
            {
                var ds = DataProvider.ExecuteDataset(selectQuery);
                table = ds.Tables[0];
            }
            catch (OleDbException)
            {
                throw;
            }
            return table;
        }
        /// <summary>
        /// Receive Datatable with favorite tasks for selected user
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static DataTable GetTableOfFavoriteTasks(Int32 userID) {
            DataTable table = new DataTable();
            string selectQuery = String.Format("SELECT OptionID,UserID,TaskID FROM TT_UserOps WHERE UserID = {0}", userID);
            try {
                var ds = DataProvider.ExecuteDataset(selectQuery);
                table = ds.Tables[0];
            } catch(OleDbException) {
                throw;
            }
            return table;
        }
        /// <summary>
        /// Receive Datatable with statuses for selected project or task
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static DataTable GetTableOfStatuses(IDomainObject entity) {
            DataTable table = new DataTable();
            var selectQuery = string.Empty;
            if (entity is Project) {
                ALBEZO.BusinessLogic.Entities.Project project = entity as ALBEZO.BusinessLogic.Entities.Project;
                selectQuery = String.Format("SELECT * FROM TT_Statuses WHERE ProjectID = {0} AND StatusType = 'Project'", project.ID);
            }
            else if (entity is Task) {
                ALBEZO.BusinessLogic.Entities.Task task = entity as ALBEZO.BusinessLogic.Entities.Task;
                // For tasks, statuses are taken from the task's project, and only those whose
                // Number matches a TT_NewTaskStatuses row with IsDeleted = 0 are kept.
                selectQuery = String.Format("SELECT * FROM TT_Statuses WHERE ProjectID = {0} AND StatusType = 'Task' and (SELECT IsDeleted FROM TT_NewTaskStatuses WHERE ID = TT_Statuses.Number) = 0", task.ProjectID);
            }
            DataSet ds = new DataSet("Statuses");
            ds = DataProvider.ExecuteDataset(selectQuery);
            return ds.Tables[0];
        }
        /// <summary>
        /// Receive Datatable with categories for selected task
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static DataTable GetTableOfCategories(IDomainObject entity) {
            string selectQuery = string.Empty;
            if (entity is Task) {
                ALBEZO.BusinessLogic.Entities.Task task = entity as ALBEZO.BusinessLogic.Entities.Task;
                selectQuery = String.Format("SELECT * FROM TT_Categories WHERE ProjectID = {0}", task.ProjectID);
            }
            else if(entity is Project) {
                ALBEZO.BusinessLogic.Entities.Project project = entity as ALBEZO.BusinessLogic.Entities.Project;
                selectQuery = String.Format("SELECT * FROM TT_Categories WHERE ProjectID = {0}", project.ID);
            }
            else if (entity == null) {
                selectQuery = "SELECT * FROM TT_Categories ";
            }

            DataSet ds = new DataSet("Categories");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            }
            catch (OleDbException exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the whole TT_NewCategories table unfiltered; the same pattern is repeated for
        /// task statuses, project statuses, terms, priorities and company details below.
        /// </summary>
        public static DataTable GetNewCategoriesTable() {
            string selectQuery = "SELECT * FROM TT_NewCategories";
            DataSet ds = new DataSet("NewCategories");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            } catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        public static DataTable GetNewStatusesForTaskTable() {
            string selectQuery = "SELECT * FROM TT_NewTaskStatuses";
            DataSet ds = new DataSet("NewTaskStatuses");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            } catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        public static DataTable GetNewStatusesForProjectTable() {
            string selectQuery = "SELECT * FROM TT_NewProjectStatuses";
            DataSet ds = new DataSet("NewProjectStatuses");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            } catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        public static DataTable GetTableOfTerms() {
            string selectQuery = "SELECT * FROM TT_Terms";
            DataSet ds = new DataSet("TT_Terms");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            }
            catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        public static DataTable GetTableOfPriority() {
            string selectQuery = "SELECT * FROM TT_Priority";
            DataSet ds = new DataSet("TT_Priority");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            }
            catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Adds a constant IsNew column set to 0 on every returned row, alongside the stored
        /// columns, for the given project and user.
        /// </summary>
        public static DataTable GetTableOfProjectToDo(Int32 projectID, Int32 userID) {
            string selectQuery = "SELECT *,0 as IsNew FROM TT_ToDo WHERE ProjectID = {0} AND UserID = {1}";
            selectQuery = String.Format(selectQuery, projectID,userID);
            DataSet ds = new DataSet("TT_Priority");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            }
            catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Builds the command without executing it, so the caller decides how to run it. Non-admin
        /// callers see only their own entries, and deleted entries are always excluded.
        /// </summary>
        public static IDbCommand GetTimeEntriesCommand(int projectID, int taskID, bool isAdmin, int userId)
        {
            string where = string.Format( " WHERE IsDeleted = 0 and ProjectID = {0} AND TaskID = {1}",projectID, taskID);
            if (!isAdmin)
            {
                where = String.Format("{0} and UserID={1} ", where, userId.ToString());
            }
            // Rate is the entry user's HourlyRate when the entry's task has RateType 3, otherwise
            // 0. Invoced is 1 when at least one InvoiceTimeLog row references the entry, otherwise
            // 0.
            string cmdText = "SELECT * , CASE WHEN (select RateType from TT_Tasks where TaskID = TT_EntryLog.TaskID) = 3 THEN (Select HourlyRate from TT_Users where UserID = TT_EntryLog.UserID) ELSE 0 END\tAS Rate , " +
                             "CASE WHEN (select count(*) from InvoiceTimeLog where TT_EntryLog.EntryLogID = InvoiceTimeLog.TimeLogID)>0 THEN 1 ELSE 0 END AS Invoced  FROM TT_EntryLog " + where;
            return DataProvider.GetGenericCommand(cmdText);
        }

        /// <summary>
        /// Sets or clears the soft-delete flag of one time entry. The bool is written into the SQL
        /// text through String.Format.
        /// </summary>
        public static void UpdateTimeEmtryDeleted(int timeEntryId, bool value)
        {
            string cmdText = String.Format("update TT_EntryLog set IsDeleted = {0} where EntryLogID = {1}", value, timeEntryId);
            DataProvider.ExecuteNonQuery(cmdText);
        }

        public static Status GetStatusByNumber(int projectID, int statusNumber, String statusType) {
            // A null status type becomes an empty string, and each single quote is doubled so the
            // value stays inside the quoted SQL literal.
            string safeStatusType = (statusType ?? string.Empty).Replace("'", "''");
            string cmdText = String.Format("select * from TT_Statuses where StatusType='{0}' and ProjectID = {1} and Number={2}",safeStatusType,projectID,statusNumber);
            DataSet ds = DataProvider.ExecuteDataset(cmdText);

            // Maps only the first matching row and returns null when none exist. The Status is
            // boxed as object because the mapper takes it by ref.
            if (ds.Tables[0].Rows.Count != 0) {
                object s = new Status();
                MapperHelper.AssignPropertyValuesFromDR(ds.Tables[0].Rows[0], ref s);
                return (Status)s;
            }
            return null;
        }

        /// <summary>
        /// Returns every row of CompanyDetails unfiltered.
        /// </summary>
        public static DataTable GetTableOfCompanyInfo() {
            string selectQuery = "SELECT * FROM CompanyDetails";
            DataSet ds = new DataSet("CompanyDetails");
            try {
                ds = DataProvider.ExecuteDataset(selectQuery);
            }
            catch (Exception exc) {
                string message = exc.Message;
                throw;
            }
            return ds.Tables[0];
        }
    }
}
