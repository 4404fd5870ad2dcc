using System;
using ALBEZO.Common;

namespace ALBEZO.Plugins.Synchronization
{
    internal class TimeLogLocalDelete : LocalDelete<BusinessLogic.Entities.TimeEntry>
    {
        /// <summary>
        /// A local delete blanks the entry rather than removing the row: notes become empty, hours
        /// and task become 0, and Deleted is set.
        /// </summary>
        public TimeLogLocalDelete()
        {
            _updateColumnValues.Add("Notes", String.Empty);
            _updateColumnValues.Add("Hours", 0);
            _updateColumnValues.Add("Task", 0);
            _updateColumnValues.Add("Deleted", true);
        }

    }
}
