using System;
using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class TimeLogLocalDelete : LocalDelete<BusinessLogic.Entities.TimeEntry>
    {
        /// <summary>
        /// A local delete blanks the entry rather than removing the row: the description becomes
        /// empty, the duration and task 0, and it is marked deleted now.
        /// </summary>
        public TimeLogLocalDelete()
        {
            _updateColumnValues.Add("Description", String.Empty);
            _updateColumnValues.Add("Duration", new DateTime(1899, 12, 30));
            _updateColumnValues.Add("TaskID", 0);
            _updateColumnValues.Add("IsDeleted", true);
            _updateColumnValues.Add("DeleteTimestamp", DateTime.Now);
        }

    }
}
