/*
 * Contract for a grid of time log rows that is filled by UpdateGrid, edited by add, append and
 * delete calls, and checked by ValidateGrid. It announces changes through TimeLogGridChanged and
 * saves and restores its layout as an XML string.
 */
using System.Collections.Generic;
using ALBEZO.BusinessObjects;
using ALBEZO.BusinessLogic.Entities;
using System;
using ALBEZO.Controls.BaseGrid;

namespace ALBEZO.Modules.Timesheet
{
    interface ITimeLogGrid
    {
        List<TimeLogInfo> TimeLogsFromGrid { get; }

        event EventHandler<TimeLogGridChangedEventArgs> TimeLogGridChanged;

        List<TaskItem> AvaliableTaskItems { get; }

        void UpdateGrid(List<TimeLogInfo> timeLogs);
        void AddNewTimeLog();
        void AppendTimeLog(TimeEntry timeLog);
        void DeleteSelectedTimeLog();
        string SaveGridLayoutToXml();
        bool ValidateGrid();
        void LoadGridLayoutFromXml(string xml);

    }
}
