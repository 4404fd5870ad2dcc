using System;
using static ALBEZO.DataFacade.Gateway;

namespace ALBEZO.Common
{
    /// <summary>
    /// SQL commands.
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// Get log info for time entries of enabled tasks and projects.
        /// </summary>
        public const string GetTimeLogInfoTemplate = @"select el.*, TT_Tasks.Title as TaskName, TT_Users.DisplayName as UserName, cd.CustomerId as CustomerId, cd.CompanyName as CustomerName, pj.Name as ProjectName, TT_Users.HourlyRate as UserRate, TT_Tasks.RateType as RateType, TT_Tasks.Rate as TaskHourlyRate, TT_Tasks.Amount as TaskFixedAmount, (SELECT CASE WHEN  count(*)>0 THEN 1 ELSE 0 END from InvoiceTimeLog WHERE el.EntryLogID = InvoiceTimeLog.TimeLogID) AS Invoiced, TT_Tasks.Taxable as TaskTaxable  FROM (TT_CustomerDetails AS cd RIGHT JOIN tt_projects AS pj ON cd.CustomerID = pj.CustomerID) RIGHT JOIN (TT_Users RIGHT JOIN (tt_entrylog AS el LEFT JOIN TT_Tasks ON el.TaskID = TT_Tasks.TaskID) ON TT_Users.UserID = el.UserID) ON pj.ProjectID = el.ProjectID   WHERE el.IsDeleted = 0 and (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = el.TaskID) and ProjectID = el.ProjectID )=0   and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = el.ProjectID) and ProjectID = el.ProjectID )=0 ";

        /// <summary>
        /// Get expenses of enabled tasks and projects.
        /// </summary>
        public const string GetExpensesTemplate = "select\t TT_ExpensesLog.* ,(select DisplayName from TT_Users where UserID = TT_ExpensesLog.UserID) as UserName,(select  CompanyName from TT_CustomerDetails where CustomerID = TT_ExpensesLog.CustomerID) as Customer,(select Name from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) as Project,(select Title from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) as Task ,(SELECT CASE WHEN COUNT(*)>0 THEN 1 ELSE 0 END FROM InvoiceExpenses where TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID) as IsInvoiced from TT_ExpensesLog where ((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null))and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null))and IsDeleted = 0 ";

        /// <summary>
        /// Get uninvoiced time logs.
        /// </summary>
        public const string GetUninvoicedTimeLogs = @" select * from TT_Entrylog where (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_Entrylog.TaskID) and ProjectID = TT_Entrylog.ProjectID )=0  and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_Entrylog.ProjectID) and ProjectID = TT_Entrylog.ProjectID )=0  and TT_Entrylog.IsDeleted = 0 and NOT EXISTS(SELECT * FROM InvoiceTimeLog where TT_Entrylog.EntryLogID = InvoiceTimeLog.TimeLogID)";

        /// <summary>
        /// Get uninvoiced expenses.
        /// </summary>
        public const string GetUninvoicedExpenses = @" select * from TT_ExpensesLog where ((select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_ExpensesLog.TaskID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or (TaskID is null)) and ((select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_ExpensesLog.ProjectID) and ProjectID = TT_ExpensesLog.ProjectID )=0 or(ProjectID is null and TaskID is null)) and IsDeleted = 0  and NOT EXISTS (select * from InvoiceExpenses where TT_ExpensesLog.ExpenseLogID = InvoiceExpenses.ExpensesID)";

        /// <summary>
        /// Get customers list.
        /// </summary>
        public static string GetAllCustomers = @"SELECT CustomerID, CompanyName FROM TT_CustomerDetails AS cd";

        /// <summary>
        /// Get projects list.
        /// </summary>
        public static string GetAllProjects = @"SELECT ProjectID, Name, CustomerID FROM TT_Projects";

        /// <summary>
        /// Get tasks list.
        /// </summary>
        public static string GetAllTasks = @"SELECT TaskID, Title, ProjectID FROM TT_Tasks where IsDeleted = 0";

        /// <summary>
        /// Get user count By pass and userName params.
        /// </summary>
        public static string GetUserCount = @"SELECT count(TT_Users.DisplayName) FROM TT_Users where TT_Users.Password=? and TT_Users.UserName=? and isDeleted = 0";

        /// <summary>
        /// Get admin id with min id.
        /// </summary>
        public static string GetAdminWithMinID = "SELECT\ttop 1 TT_Users.DisplayName ,TT_Users.Password ,TT_Users.UserID ,TT_Users.UserName ,TT_Users.RoleID ,TT_Users.Email ,TT_Users.Enabled ,TT_Users.HourlyRate ,TT_Users.WebLogin ,TT_Users.WebPassword FROM TT_Users where RoleID = 1 order by TT_Users.UserID asc ";

        /// <summary>
        /// Get user info By pass and userName params.
        /// </summary>
        public static string GetUserEx = @"SELECT * FROM TT_Users where TT_Users.Password = ? and TT_Users.UserName = ? and IsDeleted = 0";

        /// <summary>
        /// Get all users.
        /// </summary>
        public static string GetAllUsersEx = @"SELECT * FROM TT_Users";

        /// <summary>
        /// Get admin with min id.
        /// </summary>
        public static string GetAdminWithMinIDEx = "SELECT\ttop 1 * FROM TT_Users where RoleID = 1 order by TT_Users.UserID asc ";

        /// <summary>
        /// Get time entry for csv.
        /// </summary>
        public static string GetAllTimeEntryForCvs = @"SELECT TT_Users.DisplayName ,TT_CustomerDetails.CompanyName ,TT_Projects.Name, TT_Tasks.Title ,TT_EntryLog.Description ,TT_EntryLog.EntryDate ,TT_EntryLog.TimeFrom ,TT_EntryLog.TimeTo ,TT_EntryLog.Duration ,TT_EntryLog.Billable FROM TT_Categories RIGHT JOIN ((TT_CustomerDetails RIGHT JOIN TT_Projects ON TT_CustomerDetails.CustomerID = TT_Projects.CustomerID) RIGHT JOIN (TT_Users RIGHT JOIN (TT_Tasks RIGHT JOIN TT_EntryLog ON TT_Tasks.TaskID = TT_EntryLog.TaskID) ON TT_Users.UserID = TT_EntryLog.UserID) ON TT_Projects.ProjectID = TT_EntryLog.ProjectID) ON TT_Categories.CategoryID = TT_Tasks.CategoryID where TT_EntryLog.IsDeleted = 0 and ((TT_EntryLog.UserID=?)and(TT_EntryLog.EntryDate>=?)and(TT_EntryLog.EntryDate<=?));";

        /// <summary>
        /// Get time entries for task.
        /// </summary>
        public static string GetAllTimeEntryForTask = @"SELECT TT_EntryLog.EntryLogID ,TT_EntryLog.UserID,TT_EntryLog.ProjectID,TT_Tasks.CategoryID,TT_EntryLog.TaskID,TT_EntryLog.EntryDate,TT_EntryLog.Description,TT_EntryLog.TimeFrom,TT_EntryLog.TimeTo,TT_EntryLog.Duration,TT_EntryLog.Billable , (select DisplayName from TT_Users where UserID = TT_EntryLog.UserID) as UserName , (select RateType from TT_Tasks where TaskID = TT_EntryLog.TaskID) as RateType ,TT_Tasks.Taxable FROM TT_EntryLog INNER JOIN TT_Tasks ON TT_EntryLog.TaskID = TT_Tasks.TaskID where TT_EntryLog.IsDeleted = 0 and (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_EntryLog.TaskID) and ProjectID = TT_EntryLog.ProjectID )=0  and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_EntryLog.ProjectID) and ProjectID = TT_EntryLog.ProjectID )=0  and ((TT_EntryLog.TaskID=?) and(TT_EntryLog.ProjectID=?)) order by TT_EntryLog.TimeFrom";

        /// <summary>
        /// Get db info.
        /// </summary>
        public static string GetDBInfo = @"select  Version.Version as Version ,( select Count(userID) from TT_Users) as UsersCount ,( select Count(EntryLogID) from TT_EntryLog) as TimeEntryCount ,0 ,Security from Version, TT_Users where TT_Users.UserID = 1";

        /// <summary>
        /// Get db info With expenses.
        /// </summary>
        public static string GetDBInfoWithExpenses = @"select  Version.Version as Version ,( select Count(userID) from TT_Users) as UsersCount ,( select Count(EntryLogID) from TT_EntryLog) as TimeEntryCount ,( select Count(ExpenseLogID) from TT_ExpensesLog ) as ExpensesCount , Security from Version, TT_Users where TT_Users.UserID = 1";

        /// <summary>
        /// Get ToDo list
        /// </summary>
        public static string GetToDoList = @"select ToDoID , UserID, ProjectID, PriorityID, Title, DueDate, Completed, (select Name from TT_Projects where ProjectID = TT_ToDo.ProjectID) as Project from TT_ToDo where UserID = ? and DueDate>=? and DueDate<?";
    }
}
