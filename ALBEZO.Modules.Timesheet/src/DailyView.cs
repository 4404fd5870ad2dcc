/*
 * Shows one tab per day of a week model and turns tab selection into a cancellable day-change
 * request for the owner. UpdateView must run first: it stores the model, rebuilds the tabs with
 * each Day in its Tag, selects the model's day and only then attaches the tab handlers. The
 * handlers compare the clicked tab's Day with Model.SelectedDay and raise SelectedDayChanging,
 * whose Cancel vetoes the switch, then SelectedDayChanged. UpdateViewCaption refreshes the
 * selected tab's hours after edits.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The days of the selected week as tabs. Selecting a day asks SelectedDayChanging first
    /// (which may cancel) and then raises SelectedDayChanged; the model is not changed here, the
    /// owner builds the new one and calls UpdateView.
    /// </summary>
    public class DailyView : UserControl, IView<DailyTimeLogsModel>
    {
        /// <summary>
        /// Each view owns its own controller; it is used only to recompute a day's hours for the
        /// caption.
        /// </summary>
        readonly DailyTimeLoggerController Controller = new DailyTimeLoggerController();
        private UltraTabControl _utcDays;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        public DailyView()
        {
            InitializeComponent();
            // The shown code only installs NoFocusRect as the tab control's draw filter.
            _utcDays.DrawFilter = new NoFocusRect();
        }

        public void UpdateView(DailyTimeLogsModel dailyModel)
        {
            // Stored before the handlers are reattached, because both handlers compare against
            // Model.SelectedDay.
            this.Model = dailyModel;
            // As in WeeklyView, rebuilding the tabs raises no change events.
            this.DeattachTabChangeDetection();
            _utcDays.Tabs.Clear();
            UltraTab ultraTab;
            foreach (Day day in dailyModel.ThisWeekDays)
            {
                ultraTab = _utcDays.Tabs.Add(day.Date.ToString("yyyyMMdd"), BuildViewCaption(day));
                ultraTab.Tag = day;
            }
            // Selected while detached, so this programmatic selection raises no day events.
            _utcDays.SelectedTab = _utcDays.Tabs[dailyModel.SelectedDay.Date.ToString("yyyyMMdd")];
            AttachTabChangeDetection();
        }

        public void UpdateViewCaption()
        {
            // DayHours is recomputed first because BuildViewCaption reads it; the result is
            // written into the model's Day, not just the caption.
            this.Model.SelectedDay.DayHours = Controller.CalculateDailyHours(this.Model.SelectedDay);
            // Assumes the selected tab is the model's selected day, which UpdateView establishes.
            this._utcDays.SelectedTab.Text = BuildViewCaption(this.Model.SelectedDay);
        }

        /// <summary>
        /// Null until the first UpdateView; the tab handlers are attached only after it is set.
        /// </summary>
        public DailyTimeLogsModel Model { get; private set; }

        public void NextDay()
        {
            // As for weeks, there is no wrap-around at the end of the week.
            if (_utcDays.SelectedTab.Index < _utcDays.Tabs.Count - 1)
                _utcDays.SelectedTab = _utcDays.Tabs[_utcDays.SelectedTab.Index + 1];
        }

        public void PrevDay()
        {
            // Stops at the first tab; there is no wrap to the last day.
            if (_utcDays.SelectedTab.Index > 0)
                _utcDays.SelectedTab = _utcDays.Tabs[_utcDays.SelectedTab.Index - 1];
        }

        public event EventHandler<DayChangedEventArgs> SelectedDayChanged;
        protected virtual void OnSelectedDayChanged(DayChangedEventArgs e)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            EventHandler<DayChangedEventArgs> handler = this.SelectedDayChanged;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<DayChangingEventArgs> SelectedDayChanging;
        protected virtual void OnSelectedDayChanging(DayChangingEventArgs e)
        {
            EventHandler<DayChangingEventArgs> handler = this.SelectedDayChanging;
            if (handler != null)
                handler(this, e);
        }

        private void AttachTabChangeDetection()
        {
            _utcDays.SelectedTabChanged += _utcDays_SelectedTabChanged;
            _utcDays.SelectedTabChanging += _utcDays_SelectedTabChanging;
        }

        private void DeattachTabChangeDetection()
        {
            _utcDays.SelectedTabChanged -= _utcDays_SelectedTabChanged;
            _utcDays.SelectedTabChanging -= _utcDays_SelectedTabChanging;
        }

        void _utcDays_SelectedTabChanging(object sender, SelectedTabChangingEventArgs e)
        {
            // Every tab's Tag is a Day set in UpdateView.
            Day selectedDay = (Day)e.Tab.Tag;
            if (this.Model.SelectedDay.Date != selectedDay.Date)
            {
                DayChangingEventArgs args = new DayChangingEventArgs()
                {
                    OldDay = this.Model.SelectedDay,
                    Day = selectedDay
                };
                OnSelectedDayChanging(args);
                // Handlers share one args object, so the Cancel value left after the last handler
                // decides whether the tab switch is blocked.
                e.Cancel = args.Cancel;
            }
        }

        void _utcDays_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            Day selectedDay = (Day)e.Tab.Tag;
            // Model is not updated here, so Model.SelectedDay still holds the day being left until
            // the owner calls UpdateView.
            if (this.Model.SelectedDay.Date != selectedDay.Date)
            {
                OnSelectedDayChanged(new DayChangedEventArgs()
                {
                    Day = selectedDay
                });
            }
        }

        /// <summary>
        /// The day's short name and date and its hours in the configured duration measure.
        /// </summary>
        private static string BuildViewCaption(Day day)
        {
            return string.Format("{0} {1}   {2}h", CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day.Date.DayOfWeek), day.Date.Day,
                day.DayHours.ConvertToString(ALBEZO.Common.Properties.MainSettings.Default.DurationMeasure));
        }

        /// <summary>
        /// The tab strip is 23 pixels high and the shared page is 0 high, so only tab headers show.
        /// </summary>
        private void InitializeComponent()
        {
            this._utcDays = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._utcDays)).BeginInit();
            this._utcDays.SuspendLayout();
            this.SuspendLayout();
            // 
            // _utcDays
            // 
            this._utcDays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._utcDays.Controls.Add(this.ultraTabSharedControlsPage1);
            this._utcDays.Location = new System.Drawing.Point(3, 0);
            this._utcDays.Name = "_utcDays";
            this._utcDays.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._utcDays.Size = new System.Drawing.Size(600, 23);
            this._utcDays.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(0, 23);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(600, 0);
            // 
            // DailyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._utcDays);
            this.Name = "DailyView";
            this.Size = new System.Drawing.Size(603, 23);
            ((System.ComponentModel.ISupportInitialize)(this._utcDays)).EndInit();
            this._utcDays.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Day holds the target day and OldDay the day being left.
    /// </summary>
    public class DayChangingEventArgs : DayChangedEventArgs
    {
        public Day OldDay { get; set; }

        /// <summary>
        /// Read back into the tab control's own Cancel once every SelectedDayChanging handler has
        /// run.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
