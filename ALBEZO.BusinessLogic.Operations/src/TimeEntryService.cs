using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Transactions;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessObjects;

using ALBEZO.DataFacade;
using static ALBEZO.DataFacade.Gateway;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.BusinessLogic.Operations.Validators;

using Solvetix.Core;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Operations
{
	/// <summary>
	/// Static service for the time entry log: it creates, approves, edits and deletes entries
	/// through the registered TimeEntry mapper, and reads report rows with SQL run through
	/// DataProvider. Write paths that switch a mapper validation flag off restore it only after
	/// their one call returns.
	/// </summary>
	public class TimeEntryService
	{
        /// <summary>
        /// The time log mapper refuses writes until its lockout date checks are set; they are set
        /// before any service call reaches it.
        /// </summary>
        static TimeEntryService()
        {
            // A static constructor runs once, before the first static member is used, so both
            // hooks come from one validator instance. They persist only as long as the registry
            // keeps handing back that same mapper object.
            LockoutDateValidator validator = new LockoutDateValidator();
            Mapper.InsertDeleteValidator = validator.ValidateInsertDelete;
            Mapper.UpdateValidator = validator.ValidateUpdate;
        }

        /// <summary>
        /// The mapper is looked up in the registry on every access and is not cached. The "as" cast
        /// yields null if the registered mapper is not a DACTimeEntries, and any member used on it
        /// would then throw NullReferenceException.
        /// </summary>
        public static DACTimeEntries Mapper
        {
            get { return MapperRegistry.GetMapper(typeof(TimeEntry)) as DACTimeEntries; }
        }

        /// <summary>
        /// Get the information from database TimeLog.mdb about the time log passed as parameter.
        /// Verify if the time log exist
        /// </summary>
        /// <param name="timeEntry">TimeLog for wich database is analyzed</param>
        /// <returns>boolean value - false if not exist, true if exist</returns>
        public static bool IsTimeLogExist(TimeEntry timeEntry)
        {

            // The lookup key is EntryLogID, not ID. A Find result of null is the only case
            // reported as missing.
            return Mapper.Find(timeEntry.EntryLogID) != null;

        }


        /// <summary>
        /// Shared by approve and unapprove: it sets the flag on the given object and writes the
        /// whole object back, so any other changed fields on it are saved too.
        /// </summary>
        private static void SetApproveForTimeLog(TimeEntry timeLog, bool value)
        {
            timeLog.Approved = value;
            // A C# null SyncTime is replaced with DBNull.Value, the form the other writes in this
            // class use for an empty sync time.
            if (timeLog.SyncTime == null) timeLog.SyncTime = DBNull.Value;
            IDomainObject imperial_data = timeLog.GetAsDomainObject();
            // Update validation is off only for this one call, so an approval change is not
            // blocked by the lockout date check that UpdateTimeEntryInfo keeps on.
            Mapper.UseUpdateValidation = false;
            Mapper.Update(ref imperial_data);
            Mapper.UseUpdateValidation = true;
        }

        /// <summary>
        /// Approve collection of time logs, identified by array of id of it 
        /// </summary>
        /// <param name="timeLogsId">integer array of id</param>
        public static void ApproveTimeLogs(int[] timeLogsId)
        {
            // All approvals share one transaction. If any ApproveTimeLog call throws, Complete is
            // skipped and disposing the scope rolls back the entries already approved in this
            // batch.
            using (TransactionScope scope = new TransactionScope())
            {
                ConnectionManager.SleepOnCommit = true;
                // An empty array runs no iterations, and the scope completes with nothing written.
                foreach (int itemId in timeLogsId)
                {
                    // Each id is loaded separately with Find. An id with no stored entry gives
                    // null, which throws at the flag assignment and rolls back the whole batch.
                    ApproveTimeLog(itemId);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Approve collection of time logs
        /// </summary>
        /// <param name="timeLogs">collection of time logs</param>
        public static void ApproveTimeLogs(TimeEntryCollection timeLogs)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                ConnectionManager.SleepOnCommit = true;
                foreach (TimeEntry item in timeLogs)
                {
                    // Items are written as given, with no reload, so their in-memory field values
                    // replace the stored ones.
                    ApproveTimeLog(item);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Approve time log
        /// </summary>
        /// <param name="timeLog">time log</param>
        public static void ApproveTimeLog(TimeEntry timeLog)
        {
            SetApproveForTimeLog(timeLog, true);
        }

        /// <summary>
        /// Approve time log, identified by it's id
        /// </summary>
        /// <param name="timeLogID">time log id</param>
        public static void ApproveTimeLog(int timeLogID)
        {
            // If Find returns null, ApproveTimeLog throws NullReferenceException when it sets the
            // flag.
            TimeEntry timeLog = (TimeEntry)Mapper.Find(timeLogID);
            ApproveTimeLog(timeLog);
        }
        /// <summary>
        /// Unapprove time log
        /// </summary>
        /// <param name="timeLog">time log</param>
        public static void UnapproveTimeLog(TimeEntry timeLog)
        {
            // Writes Approved = false with update validation switched off, the same path that
            // approval uses.
            SetApproveForTimeLog(timeLog, false);
        }
        /// <summary>
        /// Unapprove time log, identified by it's id
        /// </summary>
        /// <param name="timeLogID">time log id</param>
        public static void UnapproveTimeLog(int timeLogID)
        {
            // Loads by id first, so only the stored values plus the cleared flag are written back.
            TimeEntry timeLog = (TimeEntry)Mapper.Find(timeLogID);
            UnapproveTimeLog(timeLog);
        }
        /// <summary>
        /// Unapprove collection of time log, identified by id 
        /// </summary>
        /// <param name="timeLogsId">array of time logs ids</param>
        public static void UnapproveTimeLogs(int[] timeLogsId)
        {
            // Same all-or-nothing transaction as ApproveTimeLogs(int[]). One failing id rolls back
            // every earlier unapproval in the batch.
            using (TransactionScope scope = new TransactionScope())
            {
                ConnectionManager.SleepOnCommit = true;
                foreach (int itemId in timeLogsId)
                {
                    UnapproveTimeLog(itemId);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Unapprove collection of time logs
        /// </summary>
        /// <param name="timeLogs">collection of time logs</param>
        public static void UnapproveTimeLogs(TimeEntryCollection timeLogs)
        {
            // The collection's objects are written as they are. The scope is completed only if
            // every item updates without throwing.
            using (TransactionScope scope = new TransactionScope())
            {
                ConnectionManager.SleepOnCommit = true;
                foreach (TimeEntry item in timeLogs)
                {
                    UnapproveTimeLog(item);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Builds an entry for an explicit user with the given approval state and an empty sync
        /// time. It returns the new object when the mapper's Insert reports true, and null
        /// otherwise.
        /// </summary>
        public static TimeEntry AddNewTimeEntry(int ID, int userID, int projectID, int categoryID, int taskID, string description, DateTime duration, DateTime entryDate, object from, object to, bool isBillable, bool approved)
        {
            TimeEntry te = new TimeEntry();
            te.UserID = userID;
            te.ID = ID;
            te.ProjectID = projectID;
            te.CategoryID = categoryID;
            te.TaskID = taskID;
            te.Description = description;
            te.Duration = duration;
            te.EntryDate = entryDate;
            te.Approved = approved;
            // A null argument or DateTime.MinValue means "no start time" and is stored as DBNull.
            // Any other value is cast to DateTime, so a non-DateTime object throws, and the value
            // is cut to the whole minute: 09:14:37.250 loses 37 seconds and then 250 milliseconds,
            // giving 09:14:00.000.
            if (from != null && !from.Equals(DateTime.MinValue))
            {
                te.From = ((DateTime)from).AddSeconds(-((DateTime)from).Second).AddMilliseconds(-((DateTime)from).Millisecond);
            }
            else
            {
                te.From = DBNull.Value;
            }
            // The end time follows the same rules: null or MinValue becomes DBNull, and otherwise
            // the seconds and milliseconds of the original value are subtracted.
            if (to != null && !to.Equals(DateTime.MinValue))
            {
                te.To = ((DateTime)to).AddSeconds(-((DateTime)to).Second).AddMilliseconds(-((DateTime)to).Millisecond);
            }
            else
            {
                te.To = DBNull.Value;
            }
            te.IsBillable = isBillable;
            // Entries created through this overload carry no sync time, unlike the EPID overload,
            // which stores the sync start time passed to it.
            te.SyncTime = System.DBNull.Value;
            if (InsertTimeEntry(te))
                return te;
            else
                return null;
        }

        /// <summary>
        /// Unlike the first overload, the user is taken from the current navigation session rather
        /// than a parameter, the entry always starts unapproved, and it carries an EPID and a sync
        /// time.
        /// </summary>
        public static TimeEntry AddNewTimeEntry(int ID, int userID, int projectID, int categoryID, int taskID, string description, DateTime duration, DateTime entryDate, object from, object to, bool isBillable, int epID, DateTime startSyncTime)
        {

            TimeEntry te = new TimeEntry();
            // The user id comes from NavigationHelper.CurrentUser, so this overload needs a
            // current user to be set.
            te.UserID = NavigationHelper.CurrentUser.UserId;
            te.ID = ID;
            te.ProjectID = projectID;
            te.CategoryID = categoryID;
            te.TaskID = taskID;
            te.Description = description;
            te.Duration = duration;
            te.EntryDate = entryDate;
            te.Approved = false;
            if (from != null && !from.Equals(DateTime.MinValue))
            {
                te.From = ((DateTime)from).AddSeconds(-((DateTime)from).Second).AddMilliseconds(-((DateTime)from).Millisecond);
            }
            else
            {
                te.From = DBNull.Value;
            }
            if (to != null && !to.Equals(DateTime.MinValue))
            {
                te.To = ((DateTime)to).AddSeconds(-((DateTime)to).Second).AddMilliseconds(-((DateTime)to).Millisecond);
            }
            else
            {
                te.To = DBNull.Value;
            }
            te.IsBillable = isBillable;
            te.EPID = epID;
            // The sync time stays on the entry. UpdateTimeEntryInfo later resets it to DBNull on
            // any edit, while UpdateTimeEntryInfoSync keeps it.
            te.SyncTime = startSyncTime;


            if (InsertTimeEntry(te))
                return te;
            else
                return null;
        }

        /// <summary>
        /// Inserts the object unchanged. On success the caller gets back the same instance it
        /// passed in.
        /// </summary>
        public static TimeEntry AddNewTimeEntry(TimeEntry timeLog)
        {
            if (InsertTimeEntry(timeLog))
                return timeLog;
            else
                return null;
        }




        /// <summary>
        /// Insert a new TimeEntry in database - private method
        /// </summary>
        /// <param name="objTimeEntry">TimeEntry object for insert</param>
        /// <returns>boolean value</returns>
        private static bool InsertTimeEntry(TimeEntry objTimeEntry)
        {
            // Insert takes the domain object by ref. Any object the mapper assigns back stays in
            // this local variable, so AddNewTimeEntry returns the original TimeEntry.
            IDomainObject domainObject = objTimeEntry.GetAsDomainObject();
            return Mapper.Insert(ref domainObject);
        }

        /// <summary>
        /// Delete a TimeEntry from database
        /// </summary>
        /// <param name="objTimeEntry">TimeEntry object for delete</param>
        /// <returns>boolean value</returns>
        public static bool DeleteTimeEntry(TimeEntry objTimeEntry)
        {
            // Mapper.Delete's result is returned unchanged. The object must carry the key the
            // mapper deletes by.
            IDomainObject domainObject = objTimeEntry.GetAsDomainObject();
            return Mapper.Delete(ref domainObject);
        }

        /// <summary>
        /// Delete a TimeEntry from database
        /// </summary>
        public static bool DeleteTimeEntry(DataRow dr)
        {
            // A row whose EntryLogID is DBNull has nothing to delete and is reported as success. A
            // row without that column throws ArgumentException from the DataRow indexer.
            if (dr["EntryLogID"] != System.DBNull.Value)
            {
                // Only the key fields are filled, with ID and EntryLogID both set to the row's
                // value. The cast needs the column to hold an Int32.
                TimeEntry entry = new TimeEntry();
                int id = (int)dr["EntryLogID"];
                entry.ID = id;
                entry.EntryLogID = id;
                return DeleteTimeEntry(entry);
            }
            return true;
        }

        /// <summary>
        /// Flag the entry log as deleted
        /// </summary>
        /// <param name="timeEntryID">id of time entry log</param>
        /// <param name="value">true for delete and other for return deleted flag</param>
        /// <returns>Result of operation delete</returns>
        public static bool SetIsDeleted(int timeEntryID, bool value)
        {
            // The entry is reloaded by id, so the caller's copy is not used. A missing id gives
            // null and throws at the Approved check.
            TimeEntry time = (TimeEntry)Mapper.Find(timeEntryID);
            // Deleting an approved entry is refused before any write. Restoring one is also
            // refused, because UpdateTimeEntryInfo throws AttemptOfEditApprovedObjectException for
            // approved entries.
            if (value && time.Approved)
                throw new CannotDeleteObjWithApprovedDataException();
            // Value false restores the entry: the update clears its delete flag.
            return value ? DeleteTimeEntry(time) : UpdateTimeEntryInfo(time);
        }

        /// <summary>
        /// The mapper's delete validation is off only around the call. SetIsDeleted reloads the
        /// entry by EntryLogID and still refuses approved entries, so only that check applies.
        /// </summary>
        public static bool DeleteCascadeTask(TimeEntry te)
        {
            Mapper.UseDeleteValidation = false;
            bool result = SetIsDeleted(te.EntryLogID, true);
            Mapper.UseDeleteValidation = true;
            return result;
        }

        /// <summary>
        /// Unlike DeleteCascadeTask, the given object is deleted directly, with no reload and no
        /// approval check, while delete validation is off.
        /// </summary>
        public static bool DeleteCascadeUser(TimeEntry te)
        {
            Mapper.UseDeleteValidation = false;
            bool result = DeleteTimeEntry(te);
            Mapper.UseDeleteValidation = true;
            return result;
        }

        /// <summary>
        /// Update a TimeEntry in database
        /// </summary>
        /// <param name="objTimeEntry">TimeEntry for update</param>
        /// <returns>boolean value</returns>
        public static bool UpdateTimeEntryInfo(TimeEntry objTimeEntry)
        {
            // Approval is checked on the stored copy, not on the passed object, so clearing the
            // flag in memory does not allow an edit. A missing EntryLogID gives null and throws.
            TimeEntry timeEntryFromDb = (TimeEntry)Mapper.Find(objTimeEntry.EntryLogID);
            if (timeEntryFromDb.Approved)
                throw new AttemptOfEditApprovedObjectException();
            // Every edit through this path clears the sync time. The value returned by Update is
            // not used: the method returns true, and failures surface only as exceptions.
            objTimeEntry.SyncTime = DBNull.Value;
            IDomainObject imperial_data = objTimeEntry.GetAsDomainObject();
            Mapper.Update(ref imperial_data);
            return true;
        }

        /// <summary>
        /// This path is for sync writes. It does no approval check, keeps the object's SyncTime,
        /// and leaves update validation as it is.
        /// </summary>
        public static bool UpdateTimeEntryInfoSync(TimeEntry objTimeEntry)
        {
            IDomainObject imperial_data = objTimeEntry.GetAsDomainObject();
            try
            {
                Mapper.Update(ref imperial_data);
                return true;
            }
            catch
            {
                // Any exception, including a validator rejection, becomes false, and the exception
                // details are not passed on.
                return false;
            }
        }

        /// <summary>
        /// Get minimum date of time entry in database, default: today
        /// </summary>
        public static DateTime GetMinEntryDate()
        {
            // The scope is never completed, so it is rolled back on disposal; the method only
            // reads.
            using (new TransactionScope())
            {
                // On an empty table, the CASE makes the query return GetDate(), the server's
                // current date and time including the time of day. DateTime.Today is used only if
                // the reader returns no row at all.
                string MinEntryDateQuery = "SELECT CASE WHEN Min(EntryDate) is not null THEN Min(EntryDate) ELSE GetDate() END as MinDate from TT_EntryLog ";
                using (IDataReader reader = DataProvider.ExecuteReader(MinEntryDateQuery))
                {
                    DateTime minDate = DateTime.Today;
                    if (reader.Read())
                    {
                        minDate = reader.GetDateTime(0);
                    }
                    return minDate;
                }
            }
        }

        /// <summary>
        /// Get maximum date of time entry in database, default: today
        /// </summary>
        public static DateTime GetMaxEntryDate()
        {
            using (new TransactionScope())
            {
                // The mirror of GetMinEntryDate: on an empty table the result is the server's
                // current time, not midnight.
                string MaxEntryDateQuery = "SELECT CASE WHEN Max(EntryDate) is not null THEN Max(EntryDate) ELSE GetDate() END as MaxDate from TT_EntryLog ";
                using (IDataReader reader = DataProvider.ExecuteReader(MaxEntryDateQuery))
                {
                    DateTime maxDate = DateTime.Today;
                    if (reader.Read())
                    {
                        maxDate = reader.GetDateTime(0);
                    }
                    return maxDate;
                }
            }
        }

        /// <summary>
        /// Get all time entry first fast
        /// </summary>
        /// <param name="TaskID">ID of task</param>
        /// <param name="UserID">ID of user</param>
        public static TimeEntryCollection GetTimeEntriesForTaskByEP(int TaskID, int UserID)
        {
            // The ids are formatted into the SQL text as integers. There is no IsDeleted filter,
            // so entries flagged as deleted are returned too.
            string SQL_GET_COLLECTION = string.
                                            Format("SELECT TT_EntryLog.* FROM TT_EntryLog INNER JOIN TT_Tasks ON TT_EntryLog.TaskID = TT_Tasks.TaskID WHERE (TT_EntryLog.UserID={0}) AND (TT_Tasks.TaskID = {1})", UserID, TaskID);
            DataSet myDataSet = new DataSet("EntryLog");
            myDataSet = DataProvider.ExecuteDataset(SQL_GET_COLLECTION);
            TimeEntryCollection TECollection = new TimeEntryCollection();
            TimeEntry objEntry;
            foreach (DataRow dr in myDataSet.Tables[0].Rows)
            {
                // Each row becomes a TimeEntry through the registered mapper's CreateObject, the
                // same mapper that the Mapper property returns cast.
                objEntry = (TimeEntry)MapperRegistry.GetMapper(typeof(TimeEntry)).CreateObject(dr);
                TECollection.Add(objEntry);
            }
            return TECollection;
        }

        /// <summary>
        /// Base report query. It returns each entry with its user, task, customer and project
        /// names, rates, and an Invoiced value of 1 or 0 taken from InvoiceTimeLog. It ends in an
        /// open WHERE, so callers append " and ..." conditions. Because of the RIGHT JOINs, user,
        /// project and customer columns can be DBNull for an entry without a match. If no
        /// TT_Statuses row matches, the status subquery yields NULL, "NULL = 0" is not true, and
        /// the entry is dropped.
        /// </summary>
        private const string _sqlGetTimeLogsInfo = @"select el.*, TT_Tasks.Title as TaskName, TT_Users.DisplayName as UserName, cd.CustomerId as CustomerId, cd.CompanyName as CustomerName, pj.Name as ProjectName, TT_Users.HourlyRate as UserRate, TT_Tasks.RateType as RateType, TT_Tasks.Rate as TaskHourlyRate, TT_Tasks.Amount as TaskFixedAmount, (SELECT CASE WHEN  count(*)>0 THEN 1 ELSE 0 END from InvoiceTimeLog WHERE el.EntryLogID = InvoiceTimeLog.TimeLogID) AS Invoiced, TT_Tasks.Taxable as TaskTaxable " + " FROM (TT_CustomerDetails AS cd RIGHT JOIN tt_projects AS pj ON cd.CustomerID = pj.CustomerID) RIGHT JOIN (TT_Users RIGHT JOIN (tt_entrylog AS el LEFT JOIN TT_Tasks ON el.TaskID = TT_Tasks.TaskID) ON TT_Users.UserID = el.UserID) ON pj.ProjectID = el.ProjectID " + "  WHERE el.IsDeleted = 0 and (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = el.TaskID) and ProjectID = el.ProjectID )=0" +
  "   and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = el.ProjectID) and ProjectID = el.ProjectID )=0 ";

        /// <summary>
        /// Return a list of LogInfo objects wich encapsulate a TimeEntry object and other data.
        /// Data used for fill grid report
        /// </summary>
        /// <param name="datePeriod">DatePeriod between which will be displayed Time Logs</param>
        /// <param name="userId">UserId for wich need getting time logs. Empty value - all users</param>
        /// <param name="isCompletedShow">indicates need or not display of time logs by completed customers. True - need, false - not need</param>
        /// <returns>List of TimeLogInfo</returns>
        public static List<TimeLogInfo> GetTimeLogsInfo(DatePeriod datePeriod, int? userId, bool isCompletedShow)
        {
            // Conditions and values are collected in matching order, because the ? markers are
            // bound by position. Example: a period, userId 7 and isCompletedShow false append "
            // and EntryDate >= ? and EntryDate <= ? and el.UserID=? and cd.ISEnabled=-1" with
            // values [DateFrom, DateTo, 7].
            string query = _sqlGetTimeLogsInfo;

            DataSet myDataSet = new DataSet("EntryLog");
            List<object> paramValues = new List<object>();
            List<string> queryParams = new List<string>();

            if (datePeriod != null)
            {
                paramValues.Add(datePeriod.DateFrom);
                paramValues.Add(datePeriod.DateTo);
                queryParams.Add("EntryDate >= ? and EntryDate <= ?");
            }

            if (userId != null)
            {
                paramValues.Add((int)userId);
                queryParams.Add("el.UserID=?");
            }

            if (!isCompletedShow)
            {
                // This condition adds no parameter, because its value is written into the SQL
                // text.
                queryParams.Add("cd.ISEnabled=-1");
            }

            // With no conditions, the base query runs as it is, with only its own deleted and
            // status filters.
            if (queryParams.Count > 0)
            {
                query += " and " + String.Join(" and ", queryParams.ToArray());
            }


            IDbCommand dbCommand = DataProvider.GetGenericCommand(query, paramValues.ToArray());

            myDataSet = DataProvider.ExecuteDataset(dbCommand);
            return ExtractTimeLogInfoFromDataSet(myDataSet);
        }

        /// <summary>
        /// Get time logs. Used for grid report - Role dependent
        /// </summary>
        /// <param name="datePeriod">DatePeriod between which will be displayed Time Logs</param>
        /// <param name="role">User Role - Manager or Employee</param>
        /// <param name="isCompletedShow">indicates need or not display of time logs by completed customers. True - need, false - not need</param>
        public static List<TimeLogInfo> GetTimeLogsForGrid(DatePeriod datePeriod, Roles role, bool isCompletedShow)
        {

            // Only the Employee role is limited to the current user's entries. Every other role
            // passes null and sees all users.
            int? userId = role != Roles.Employee
                ? (int?)null
                : NavigationHelper.CurrentUser.UserId;
            return GetTimeLogsInfo(datePeriod, userId, isCompletedShow);
        }

        /// <summary>
        /// The TimeEntry fields are filled from the row by MapperHelper, and the report columns are
        /// then cast directly. DBNull in UserName, TaskName, CustomerId, RateType, UserRate,
        /// TaskTaxable, CustomerName or ProjectName throws InvalidCastException, while the two task
        /// amount columns are kept as raw objects, so DBNull passes through them.
        /// </summary>
        private static List<TimeLogInfo> ExtractTimeLogInfoFromDataSet(DataSet ds)
        {
            List<TimeLogInfo> timeLogInfos = new List<TimeLogInfo>();

            foreach (DataRow drow in ds.Tables[0].Rows)
            {
                object timeEntryItem = new TimeEntry();
                MapperHelper.AssignPropertyValuesFromDR(drow, ref timeEntryItem);
                TimeLogInfo timelogInfo = new TimeLogInfo();
                timelogInfo.TimeLog = (TimeEntry)timeEntryItem;
                timelogInfo.UserName = (string)drow["UserName"];
                timelogInfo.TaskName = (string)drow["TaskName"];
                timelogInfo.CustomerId = (int)drow["CustomerId"];

                timelogInfo.TaskFixedAmount = drow["TaskFixedAmount"];
                // The subquery yields 1 or 0. That value is converted through SByte to Int16, so
                // ApplyFilter can test for == 1.
                timelogInfo.Invoiced = Convert.ToInt16(Convert.ToSByte(drow["Invoiced"]));

                timelogInfo.TaskHourlyRate = drow["TaskHourlyRate"];
                timelogInfo.RateType = (int)drow["RateType"];

                timelogInfo.UserRate = (decimal)drow["UserRate"];
                timelogInfo.TaskTaxable = (bool)drow["TaskTaxable"];

                timelogInfo.CustomerName = (string)drow["CustomerName"];
                timelogInfo.ProjectName = (string)drow["ProjectName"];
                timeLogInfos.Add(timelogInfo);
            }

            return timeLogInfos;
        }

        /// <summary>
        /// Get time entries of a user for synchronized tasks within a date range
        /// </summary>
        /// <param name="userID">ID of user</param>
        /// <param name="from">start date</param>
        /// <param name="to">end date</param>
        public static TimeEntryCollection GetTimeEntryForSyncTasks(int userID, DateTime from, DateTime to)
        {
            // The dates are written as invariant yyyy-MM-dd literals inside # delimiters, so the
            // text does not depend on the thread's culture. Times are dropped, so an EntryDate
            // later than midnight on the "to" day is outside the range. Only tasks that are not
            // deleted and have a positive EPID count.
            string SQL_GET_COLLECTION = string.
                Format("SELECT * FROM TT_EntryLog " +
                       "WHERE UserID={0} and EntryDate >= #{1}# and EntryDate <= #{2}# " +
                       "and exists(select 1 from TT_Tasks where TT_EntryLog.TaskID=TaskID and (EPID is not null and EPID > 0) and IsDeleted = false )",
                       userID, from.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), to.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            DataSet myDataSet = new DataSet("EntryLog");
            myDataSet = DataProvider.ExecuteDataset(SQL_GET_COLLECTION);
            TimeEntryCollection TECollection = new TimeEntryCollection();
            foreach (DataRow dr in myDataSet.Tables[0].Rows)
            {
                object timeEntry = new TimeEntry();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref timeEntry);
                TECollection.Add((TimeEntry)timeEntry);
            }
            return TECollection;
        }

        /// <summary>
        /// Every row of the first table becomes a TimeEntry through the mapper's CreateObject. An
        /// empty table gives an empty collection.
        /// </summary>
        private static TimeEntryCollection ConvertDataSetToTimeEntries(DataSet ds)
        {
            TimeEntryCollection TECollection = new TimeEntryCollection();
            TimeEntry item;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                item = (TimeEntry)MapperRegistry.GetMapper(typeof(TimeEntry)).CreateObject(dr);
                TECollection.Add(item);
            }
            return TECollection;
        }

        /// <summary>
        /// Get time entries for all users
        /// </summary>
        public static TimeEntryCollection GetAllTimeEntries()
        {
            // Every row is returned, including entries flagged as deleted.
            string SQL_GET_COLLECTION = string.Format("SELECT TT_EntryLog.* FROM TT_EntryLog");
            DataSet myDataSet = new DataSet("EntryLog");
            myDataSet = DataProvider.ExecuteDataset(SQL_GET_COLLECTION);
            return ConvertDataSetToTimeEntries(myDataSet);
        }

        /// <summary>
        /// Get all time entries of a user
        /// </summary>
        /// <param name="userID">User's ID</param>
        public static TimeEntryCollection GetAllTimeEntriesForUser(int userID)
        {
            // Filters by user only, so deleted entries are included.
            string SQL_GET_COLLECTION = string.Format("SELECT TT_EntryLog.* FROM TT_EntryLog WHERE (TT_EntryLog.UserID={0})", userID);
            DataSet myDataSet = new DataSet("EntryLog");
            myDataSet = DataProvider.ExecuteDataset(SQL_GET_COLLECTION);
            return ConvertDataSetToTimeEntries(myDataSet);
        }

        #region temp
        /// <summary>
        /// The column text comes from MapperHelper, built from a fresh TimeEntry.
        /// </summary>
        public static string CreateTimeLogTableColumns()
        {
            IDomainObject timelog = new TimeEntry();
            return MapperHelper.CreateEntityTableColumns(timelog);
        }
        #endregion

        #region elmented reporting

        /// <summary>
        /// Only the date range is applied in SQL, on top of the base query's deleted and status
        /// filters. Task, user, invoice, billable and approval filtering happen in memory in
        /// ApplyFilter.
        /// </summary>
        public static List<TimeLogInfo> GetEnabledTimeEntriesForCustomerByDateRangeEx(TaskCollection tasks, DateTime from, DateTime to,
                                            string allowedUsersID, bool getInvoiced, bool getOnlyApproved)
        {
            string sql = string.Format("{0} and {1}", _sqlGetTimeLogsInfo, "EntryDate >= ? and EntryDate <= ?");
            // The two values bind to the two appended ? markers in order: from, then to.
            IDbCommand dbCommand = DataProvider.GetGenericCommand(sql, from, to);
            using (TransactionScope scope = new TransactionScope())
            {
                DataSet myDataSet = DataProvider.ExecuteDataset(dbCommand);
                // The scope is completed right after the read. Filtering still runs before the
                // scope is disposed.
                scope.Complete();
                List<TimeLogInfo> timeLogInfo = ExtractTimeLogInfoFromDataSet(myDataSet);
                return ApplyFilter(timeLogInfo, tasks, allowedUsersID, getInvoiced, getOnlyApproved);
            }
        }

        /// <summary>
        /// FillTimeEntryArray reads this result by column index: 0 EntryLogID, 1 UserID, 2
        /// ProjectID, 3 CategoryID, 4 TaskID, 5 EntryDate, 6 Description, 7 TimeFrom, 8 TimeTo, 9
        /// Duration, 10 Billable, 11 UserName, 12 RateType, 13 TaskName, 14 CustomerID, 15 Rate, 16
        /// Amount, 17 Taxable, 18 IsDeleted, 19 constant 0, 20 GetDate, 21 invoiced, 22 Approved.
        /// Inserting or moving a column shifts every later index. The inner joins drop entries
        /// whose task or project is missing.
        /// </summary>
        private static string _sqlGetAllTimeEntry =
            "SELECT TT_EntryLog.EntryLogID " +
            ",TT_EntryLog.UserID" +
            ",TT_EntryLog.ProjectID" +
            ",TT_Tasks.CategoryID" +
            ",TT_EntryLog.TaskID" +
            ",TT_EntryLog.EntryDate" +
            ",TT_EntryLog.Description" +
            ",TT_EntryLog.TimeFrom" +
            ",TT_EntryLog.TimeTo" +
            ",TT_EntryLog.Duration" +
            ",TT_EntryLog.Billable " +
            ", (select DisplayName from TT_Users where UserID = TT_EntryLog.UserID) as UserName " +
            ", TT_Tasks.RateType as RateType " +
            ", TT_Tasks.Title as TaskName " +
            ", TT_Projects.CustomerID as CustomerID " +
            ", TT_Tasks.Rate as Rate " +
            ", TT_Tasks.Amount as Amount " +
            ", TT_Tasks.Taxable as Taxable " +
            ", TT_EntryLog.IsDeleted " +
            //it's mean processed == false
            ", 0 " +
            ", GetDate() " +
            ", (SELECT CASE WHEN COUNT(*) > 0 THEN 1 ELSE 0 END from InvoiceTimeLog where TT_EntryLog.EntryLogID = InvoiceTimeLog.TimeLogID) as invoiced " +
            ", TT_EntryLog.Approved " +
            "FROM TT_EntryLog INNER JOIN (TT_Tasks INNER JOIN TT_Projects ON TT_Projects.ProjectID = TT_Tasks.ProjectID) " +
            "ON TT_EntryLog.TaskID = TT_Tasks.TaskID where TT_EntryLog.IsDeleted = 0 and (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_EntryLog.TaskID) and ProjectID = TT_EntryLog.ProjectID )=0 " +
            " and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_EntryLog.ProjectID) and ProjectID = TT_EntryLog.ProjectID )=0 " +
            " and EntryDate >= ? and EntryDate <= ? " +
            " order by TT_EntryLog.EntryDate ";


        /// <summary>
        /// Returns Enabled TimeEntries for Customer, which will be defined by TaskCollection object and within date range.
        /// </summary>
        public static ArrayList GetEnabledTimeEntriesForCustomerByDateRange(TaskCollection tasks, DateTime from, DateTime to, string allowedUsersID, bool getInvoiced, bool getOnlyApproved)
        {
            // Rows are filtered while the reader streams them, and each kept row is added as an
            // object[] to the ArrayList.
            ArrayList timeEntries = new ArrayList();
            IDbCommand dbCommand = DataProvider.GetGenericCommand(_sqlGetAllTimeEntry, from, to);
            using (TransactionScope scope = new TransactionScope())
            {
                using (IDataReader myReader = DataProvider.ExecuteReader(dbCommand))
                {
                    // The reader is disposed before Complete is called, so it is closed while the
                    // scope is still active.
                    FillTimeEntryArray(myReader, timeEntries, tasks, allowedUsersID, getInvoiced, getOnlyApproved);
                }
                scope.Complete();
            }
            return timeEntries;
        }

        /// <summary>
        /// An entry is kept only when all of these hold: it is billable, its task is in tasks, its
        /// user is allowed, it is not invoiced unless getInvoiced is true, and it is approved
        /// unless getOnlyApproved is false. Example: with getInvoiced false and getOnlyApproved
        /// true, an approved billable entry with Invoiced 0 is kept, and the same entry with
        /// Invoiced 1 is dropped.
        /// </summary>
        private static List<TimeLogInfo> ApplyFilter(List<TimeLogInfo> timeLogInfo, TaskCollection tasks,
                                string userId, bool getInvoiced, bool getOnlyApproved)
        {
            // A key of 0 in the returned table admits every user. Other keys are matched as boxed
            // Int32 user ids, so only Int32 keys can match.
            Hashtable allowedUsers = ReportHelper.GetAllowedUsers(userId);

            return timeLogInfo.FindAll(logInfo =>
            {
                // The task lookup runs for every entry, before the other tests decide whether it
                // is needed.
                bool needByTask = tasks.FindByID(logInfo.TimeLog.TaskID) != null;
                bool currentInvoiced = (logInfo.Invoiced == 1);
                bool billable = logInfo.TimeLog.IsBillable;
                bool approved = logInfo.TimeLog.Approved;
                if (((!currentInvoiced) || getInvoiced == true) &&
                    ((approved) || getOnlyApproved == false))
                {
                    if (billable == true)
                    {
                        bool needByUser = allowedUsers.ContainsKey(0) || allowedUsers.ContainsKey(logInfo.TimeLog.UserID);
                        if ((needByTask) && (needByUser))
                        {
                            return true;
                        }
                    }
                }
                return false;
            });
        }

        /// <summary>
        /// Applies the same rules as ApplyFilter, reading the columns of _sqlGetAllTimeEntry by
        /// index instead of by name.
        /// </summary>
        private static void FillTimeEntryArray(IDataReader myReader, ArrayList timeEntries, TaskCollection tasks, string userId, bool getInvoiced, bool getOnlyApproved)
        {
            Hashtable allowedUsers = ReportHelper.GetAllowedUsers(userId);
            while (myReader.Read())
            {
                // Column 4 is TaskID, passed to FindByID as a raw object.
                bool needByTask = tasks.FindByID(myReader.GetValue(4)) != null;
                // A row counts as invoiced only when column 21, read as a signed byte, equals 1.
                // The grid path in ApplyFilter tests the same kind of column for 1.
                bool currentInvoiced = Convert.ToSByte(myReader.GetValue(21)) == 1;
                // Column 10 is Billable and column 22 is Approved. GetBoolean throws if either
                // value is DBNull.
                bool billable = myReader.GetBoolean(10);
                bool approved = myReader.GetBoolean(22);
                if (((!currentInvoiced) || getInvoiced == true) &&
                    ((approved) || getOnlyApproved == false))
                {
                    if (billable == true)
                    {
                        // UserID is checked for DBNull before GetInt32, so an entry without a user
                        // passes only when key 0 is present.
                        bool needByUser = allowedUsers.ContainsKey(0) || (myReader.GetValue(1) != DBNull.Value && allowedUsers.ContainsKey(myReader.GetInt32(1)));
                        if ((needByTask) && (needByUser))
                        {
                            // Builds 21 values in a different order from the query: EntryLogID,
                            // UserID, ProjectID, TaskID, CategoryID, EntryDate, Duration,
                            // Description, Billable, TimeFrom, TimeTo, UserName, RateType,
                            // TaskName, Rate, Amount, Taxable, CustomerID, IsDeleted, GetDate
                            // value, constant 0. The invoiced and approved columns are not copied,
                            // and consumers of the ArrayList depend on this order.
                            timeEntries.Add(new object[]{myReader.GetValue(0),
                                        myReader.GetValue(1),
                                        myReader.GetValue(2),
                                        myReader.GetValue(4),
                                        myReader.GetValue(3),
                                        myReader.GetValue(5),
                                        myReader.GetValue(9),
                                        myReader.GetValue(6),
                                        myReader.GetValue(10),
                                        myReader.GetValue(7),
                                        myReader.GetValue(8),
                                        myReader.GetValue(11),
                                        myReader.GetValue(12),
                                        myReader.GetValue(13),
                                        myReader.GetValue(15),
                                        myReader.GetValue(16),
                                        myReader.GetValue(17),
                                        myReader.GetValue(14),
                                        myReader.GetValue(18),
                                        myReader.GetValue(20),
                                        myReader.GetValue(19)});
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Fetches the full matching rows just to count them, keyed by EntryLogID. Any row at all
        /// counts as invoiced.
        /// </summary>
        public static bool IsTimeLogInvoiced(TimeEntry timeLog)
        {
            string sql = string.Format("Select * from InvoiceTimeLog where TimeLogID = ?");
            IDbCommand command = DataProvider.GetGenericCommand(sql, timeLog.EntryLogID);
            return DataProvider.ExecuteDataset(command).Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Runs one IsTimeLogInvoiced query per entry inside a single scope, so N entries cost N
        /// queries. An empty list runs none.
        /// </summary>
        public static List<TimeLogInfoInvoiced> ConvertToTimeLogInfoInvoiced(List<TimeEntry> timeLogs)
        {
            List<TimeLogInfoInvoiced> result = new List<TimeLogInfoInvoiced>();
            using (TransactionScope scope = new TransactionScope())
            {
                foreach (TimeEntry timeLog in timeLogs)
                {
                    result.Add(new TimeLogInfoInvoiced() { TimeLog = timeLog, Invoiced = IsTimeLogInvoiced(timeLog) });
                }
                scope.Complete();
            }
            return result;
        }

        /// <summary>
        /// Returns entries that are not deleted, whose task and project statuses are enabled, and
        /// that have no InvoiceTimeLog row. No approval or billable filter is applied, and the rows
        /// are not ordered.
        /// </summary>
        public static List<TimeEntry> GetUninvoicedTimeLogs()
        {
            DataSet ds = DataProvider.ExecuteDataset(@" select * from TT_Entrylog where (select Disabled from TT_Statuses where StatusType = 'Task' and Number = (select Status from TT_Tasks where TaskID = TT_Entrylog.TaskID) and ProjectID = TT_Entrylog.ProjectID )=0 " +
                                                                                         @" and (select Disabled from TT_Statuses where StatusType = 'Project' and Number=(select Status from TT_Projects where ProjectID = TT_Entrylog.ProjectID) and ProjectID = TT_Entrylog.ProjectID )=0 " +
                                                                                         " and TT_Entrylog.IsDeleted = 0 and NOT EXISTS(SELECT * FROM InvoiceTimeLog where TT_Entrylog.EntryLogID = InvoiceTimeLog.TimeLogID)");
            
            List<TimeEntry> result = new List<TimeEntry>();
            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                object te = new TimeEntry();
                MapperHelper.AssignPropertyValuesFromDR(dataRow, ref te);
                result.Add((TimeEntry)te);
            }
            return result;
        }

    }
}
