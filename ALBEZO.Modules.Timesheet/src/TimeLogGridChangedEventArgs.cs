/*
 * Carries a list of TimeLogInfo rows with a grid-change event. The list is set only in the
 * constructor because the setter is private. The same list reference, or null, is handed back
 * unchanged.
 */
using System;
using System.Collections.Generic;
using ALBEZO.BusinessObjects;


namespace ALBEZO.Modules.Timesheet
{
    public class TimeLogGridChangedEventArgs : EventArgs
    {
        List<TimeLogInfo> timeLogsInfo;

        public TimeLogGridChangedEventArgs(List<TimeLogInfo> timeLogsInfo)
        {
            TimeLogsInfo = timeLogsInfo;
        }

        public List<TimeLogInfo> TimeLogsInfo
        {
            get
            {
                return timeLogsInfo;
            }
            private set
            {
                timeLogsInfo = value;
            }
        }
    }
}
