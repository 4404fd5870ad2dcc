using System;
using ALBEZO.Controls.BaseGrid;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Provides data for the TaskItemChanged event.
    /// </summary>
    public class TaskItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskItemChangedEventArgs"/> class.
        /// </summary>
        /// <param name="taskItem">The task item.</param>
        public TaskItemChangedEventArgs(TaskItem taskItem)
        {
            // The property is settable, and every handler of one raise receives the same args
            // object, so a handler can replace the item later handlers see.
            TaskItem = taskItem;
        }

        /// <summary>
        /// Gets or sets the task item.
        /// </summary>
        /// <value>The task item.</value>
        public TaskItem TaskItem { get; set; }
    }
}
