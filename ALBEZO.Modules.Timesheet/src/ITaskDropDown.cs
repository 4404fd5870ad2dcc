/*
 * Contract for a task picker exposing its selected item and item list, a TaskItemChanged event,
 * and search and add-new switches.
 */
using System;
using System.Collections.Generic;
using ALBEZO.Controls.BaseGrid;

namespace ALBEZO.Modules.Timesheet
{
    public interface ITaskDropDown
    {
        event EventHandler<TaskItemChangedEventArgs> TaskItemChanged;

        TaskItem SelectedItem { get; }
        List<TaskItem> TaskItems { get; }

        bool EnableSearch { get; set; }
        bool IsAddNewAllowed { get; set; }
    }
}
