using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The daily logger: the calendar (months, weeks, days with the current user's hours) above
    /// the grid of the current user's time logs of the selected day. A log added in the grid is
    /// logged on that day; the calendar's hours follow every change of the grid, and the day is
    /// not left while the grid holds a row that does not validate.
    /// </summary>
    public class DailyTimeLogger : UserControl
    {
        private readonly DailyTimeLoggerController Controller = new DailyTimeLoggerController();
        private WeeklyCalendar _weeklyCalendar;
        private TimeLogsGrid _timeLogsGrid;
        private bool _isCalendarShown;

        public DailyTimeLogger()
        {
            InitializeComponent();
            _weeklyCalendar.DateChanging += _weeklyCalendar_DateChanging;
            _weeklyCalendar.DateChanged += _weeklyCalendar_DateChanged;
            _timeLogsGrid.TimeLogGridChanged += _timeLogsGrid_TimeLogGridChanged;
        }

        /// <summary>
        /// The grid's layout and the time entry settings (from-to or duration, billable by
        /// default, duration measure).
        /// </summary>
        public void LoadSettings()
        {
            _timeLogsGrid.GridView = TimeLogsGrid.GridViewType.DailyTimeLoggerView;
            _timeLogsGrid.EnableRowChecking = true;
            _timeLogsGrid.LoadGridLayoutFromXml(MainSettings.Default.DailyViewGridSettings);
            ApplyTimeEntrySettings();
        }

        public void SaveSettings()
        {
            MainSettings.Default.DailyViewGridSettings = _timeLogsGrid.SaveGridLayoutToXml();
        }

        public void EndEditGridRows()
        {
            _timeLogsGrid.EndEditCurrentRow();
        }

        /// <summary>
        /// Rebuilds the calendar at the selected day (today the first time) and reloads the day's
        /// time logs.
        /// </summary>
        public void UpdateControl()
        {
            _weeklyCalendar.UpdateView(_isCalendarShown ? _weeklyCalendar.CurrentDate : DateTime.Today);
            _isCalendarShown = true;
            ApplyTimeEntrySettings();
            BindTimeLogs();
        }

        public bool ValidateTimeLogs()
        {
            _timeLogsGrid.TryClearNewRowWithDefData();
            return _timeLogsGrid.ValidateGrid();
        }

        public void AddGroupOperationsToGrid(List<IGroupOperation> operations)
        {
            _timeLogsGrid.AddGroupOperations(operations);
        }

        public void DeleteSelectedTimeLog()
        {
            _timeLogsGrid.DeleteSelectedTimeLog();
        }

        private void ApplyTimeEntrySettings()
        {
            _timeLogsGrid.GridEntryMode = MainSettings.Default.IsFromTo ? EntryMode.FromTo : EntryMode.Duration;
            _timeLogsGrid.DefaultTimeLogsBillable = MainSettings.Default.IsBillable;
            _timeLogsGrid.GridDurationMeasure = MainSettings.Default.DurationMeasure;
        }

        private void BindTimeLogs()
        {
            _timeLogsGrid.DefaultTimelogDate = _weeklyCalendar.CurrentDate;
            _timeLogsGrid.UpdateGrid(Controller.GetDailyTimeLogs(_weeklyCalendar.CurrentDate));
        }

        private void _weeklyCalendar_DateChanging(object sender, DateChangingEventArgs e)
        {
            e.Cancel = !ValidateTimeLogs();
        }

        private void _weeklyCalendar_DateChanged(object sender, DateChangedEventArgs e)
        {
            BindTimeLogs();
        }

        private void _timeLogsGrid_TimeLogGridChanged(object sender, TimeLogGridChangedEventArgs e)
        {
            _weeklyCalendar.UpdateHours();
        }

        private void InitializeComponent()
        {
            this._weeklyCalendar = new ALBEZO.Modules.Timesheet.WeeklyCalendar();
            this._timeLogsGrid = new ALBEZO.Modules.Timesheet.TimeLogsGrid();
            this.SuspendLayout();
            // 
            // _weeklyCalendar
            // 
            this._weeklyCalendar.Dock = System.Windows.Forms.DockStyle.Top;
            this._weeklyCalendar.Location = new System.Drawing.Point(0, 0);
            this._weeklyCalendar.Name = "_weeklyCalendar";
            this._weeklyCalendar.Size = new System.Drawing.Size(624, 104);
            this._weeklyCalendar.TabIndex = 0;
            // 
            // _timeLogsGrid
            // 
            this._timeLogsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._timeLogsGrid.Location = new System.Drawing.Point(0, 104);
            this._timeLogsGrid.Name = "_timeLogsGrid";
            this._timeLogsGrid.Size = new System.Drawing.Size(624, 227);
            this._timeLogsGrid.TabIndex = 1;
            // 
            // DailyTimeLogger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._timeLogsGrid);
            this.Controls.Add(this._weeklyCalendar);
            this.Name = "DailyTimeLogger";
            this.Size = new System.Drawing.Size(624, 331);
            this.ResumeLayout(false);
        }
    }
}
