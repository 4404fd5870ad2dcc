namespace ALBEZO.Common.Validation
{
    /// <summary>
    /// SQL strings
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// Get CrossLinks For Task
        /// </summary>
        public static string GetCrossLinksForTask =
            @"SELECT TT_EntryLog.Description, TT_Projects.Name, TT_CustomerDetails.CompanyName FROM (TT_CustomerDetails INNER JOIN TT_Projects ON TT_CustomerDetails.CustomerID = TT_Projects.CustomerID) INNER JOIN TT_EntryLog ON TT_Projects.ProjectID = TT_EntryLog.ProjectID WHERE ( ((TT_EntryLog.EntryLogID)<>[@TimeEntryId]) AND (( ((TT_EntryLog.TimeFrom)<=[@TimeFrom]) AND ((TT_EntryLog.TimeTo)>[@TimeFrom])) or( ((TT_EntryLog.TimeFrom)<=[@TimeTo]) AND ((TT_EntryLog.TimeTo)>[@TimeTo])) or( ((TT_EntryLog.TimeFrom)>[@TimeFrom]) AND ((TT_EntryLog.TimeTo)<[@TimeTo])) ));";

        /// <summary>
        /// Get CrossLinks For Task 1
        /// </summary>
        public static string GetCrossLinksForTask1 =
@"SELECT TT_EntryLog.Description, TT_Projects.Name, TT_CustomerDetails.CompanyName, TT_Tasks.Title FROM ((TT_CustomerDetails INNER JOIN TT_Projects ON TT_CustomerDetails.CustomerID = TT_Projects.CustomerID) INNER JOIN TT_EntryLog ON TT_Projects.ProjectID = TT_EntryLog.ProjectID) INNER JOIN TT_Tasks ON (TT_EntryLog.TaskID = TT_Tasks.TaskID) AND (TT_Projects.ProjectID = TT_Tasks.ProjectID) WHERE ( ((TT_EntryLog.UserID)={3})and((TT_EntryLog.EntryLogID)<>{0}) AND (( ((TT_EntryLog.TimeFrom)<=#{1}#) AND ((TT_EntryLog.TimeTo)>#{1}#)) or( ((TT_EntryLog.TimeFrom)<#{2}#) AND ((TT_EntryLog.TimeTo)>=#{2}#)) or( ((TT_EntryLog.TimeFrom)>#{1}#) AND ((TT_EntryLog.TimeTo)<#{2}#)) ));";

        /// <summary>
        /// Get CrossLinks For Task Params
        /// </summary>
        public static string GetCrossLinksForTaskParams =
@"SELECT TT_EntryLog.Description, TT_Projects.Name, TT_CustomerDetails.CompanyName, TT_Tasks.Title, TT_EntryLog.TimeFrom, TT_EntryLog.TimeTo FROM ((TT_CustomerDetails INNER JOIN TT_Projects ON TT_CustomerDetails.CustomerID = TT_Projects.CustomerID) INNER JOIN TT_EntryLog ON TT_Projects.ProjectID = TT_EntryLog.ProjectID) INNER JOIN TT_Tasks ON (TT_EntryLog.TaskID = TT_Tasks.TaskID) AND (TT_Projects.ProjectID = TT_Tasks.ProjectID) WHERE ( ((TT_EntryLog.UserID)={3})and((TT_EntryLog.EntryLogID)<>{0}) AND (( ((TT_EntryLog.TimeFrom)<=@startDate) AND ((TT_EntryLog.TimeTo)>@startDate)) or( ((TT_EntryLog.TimeFrom)<@endDate) AND ((TT_EntryLog.TimeTo)>=@endDate)) or( ((TT_EntryLog.TimeFrom)>@startDate) AND ((TT_EntryLog.TimeTo)<@endDate)) ));";
    }
}
