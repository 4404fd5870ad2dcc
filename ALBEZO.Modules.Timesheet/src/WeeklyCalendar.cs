/*
 * Keeps stacked month, week and day selector views in step as one date picker. A view's Changing
 * event is relayed as DateChanging, and any Cancel a subscriber sets is written back to that view.
 * After a change, the controller rebuilds the model for the changed level, that view and the finer
 * views below it are refreshed, and then DateChanged is raised. Alt with M, W or D plus Left or
 * Right steps the matching view.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ALBEZO.Modules.Timesheet
{
	public class WeeklyCalendar : UserControl
	{
        private MonthlyView _monthlyView;
        private WeeklyView _weeklyView;
        private DailyView _dailyView;

        private System.ComponentModel.IContainer components = null;

        public WeeklyCalendar()
        {
            // The views are created in InitializeComponent, so it must run before the handlers
            // below are attached.
            InitializeComponent();

            _dailyView.SelectedDayChanged += _dailyView_SelectedDayChanged;
            _dailyView.SelectedDayChanging += _dailyView_SelectedDayChanging;
            _weeklyView.SelectedWeekChanged += _weeklyView_SelectedWeekChanged;
            _weeklyView.SelectedWeekChanging += _weeklyView_SelectedWeekChanging;
            _monthlyView.SelectedMonthChanged += _monthlyView_SelectedMonthChanged;
            _monthlyView.SelectedMonthChanging += _monthlyView_SelectedMonthChanging;
        }

        #region klawisze funkcyjne - alt 

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vkey);
        
        /// <summary>
        /// GetAsyncKeyState sets the sign bit while a key is physically down, so a negative result
        /// means that key is held now; Alt comes from keyData. For example, Alt+W+Right calls
        /// NextWeek and returns true so nothing else handles the key, while any other combination
        /// goes to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            if (e.Alt && (GetAsyncKeyState((int)Keys.M)) < 0 && (GetAsyncKeyState((int)Keys.Left)) < 0)
            {
                _monthlyView.PrevMonth();
            }
            else if (e.Alt && (GetAsyncKeyState((int)Keys.M)) < 0 && (GetAsyncKeyState((int)Keys.Right)) < 0)
            {
                _monthlyView.NextMonth();
            }
            else if (e.Alt && (GetAsyncKeyState((int)Keys.W)) < 0 && (GetAsyncKeyState((int)Keys.Left)) < 0)
            {
                _weeklyView.PrevWeek();
            }
            else if (e.Alt && (GetAsyncKeyState((int)Keys.W)) < 0 && (GetAsyncKeyState((int) Keys.Right)) < 0)
            {
                _weeklyView.NextWeek();
            }
            else if (e.Alt && (GetAsyncKeyState((int)Keys.D)) < 0 && (GetAsyncKeyState((int)Keys.Left)) < 0)
            {
                _dailyView.PrevDay();
            }
            else if (e.Alt && (GetAsyncKeyState((int)Keys.D)) < 0 && (GetAsyncKeyState((int)Keys.Right)) < 0)
            {
                _dailyView.NextDay();
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return true;
        }
		#endregion

        /// <summary>
        /// One controller builds every model shown here, both for the initial load and after each
        /// selection change.
        /// </summary>
        private readonly DailyTimeLoggerController Controller = new DailyTimeLoggerController();

        public event EventHandler<DateChangedEventArgs> DateChanged;
        public event EventHandler<DateChangingEventArgs> DateChanging;

        /// <summary>
        /// Takes the three views' selections as their models hold them when called; the Changing
        /// handlers call it before any model is rebuilt.
        /// </summary>
        private DateChangingEventArgs BuildDateChangingEventArgs()
        {
            return new DateChangingEventArgs
                       {Month = _monthlyView.Model.SelectedMonth, Week = _weeklyView.Model.SelectedWeek, Day = _dailyView.Model.SelectedDay};
        }

        private DateChangedEventArgs BuildDateChangedEventArgs()
        {
            return new DateChangedEventArgs
            { Month = _monthlyView.Model.SelectedMonth, Week = _weeklyView.Model.SelectedWeek, Day = _dailyView.Model.SelectedDay};
        }

        private void _monthlyView_SelectedMonthChanging(object sender, MonthChangingEventArgs e)
        {
            DateChangingEventArgs args = BuildDateChangingEventArgs();
            OnDateChanging(args);
            // Copies the subscriber's veto back so the monthly view can drop the change; the week
            // and day handlers follow the same pattern.
            e.Cancel = args.Cancel;
        }

        private void _monthlyView_SelectedMonthChanged(object sender, MonthChangedEventArgs e)
        {
            // Only year and month are passed, with nulls for the two finer arguments; the nested
            // weekly and daily models from the result refresh the lower views so all three agree.
            MonthlyModel model = Controller.BuildMonthlyModel(e.Month.Year, e.Month.MonthNumber, null, null);
            _monthlyView.UpdateView(model);
            _weeklyView.UpdateView(model.WeeklyModel);
            _dailyView.UpdateView(model.WeeklyModel.DailyTimeLogsModel);

            // Raised only after the views are updated, so the args read the new selections.
            OnDateChanged(BuildDateChangedEventArgs());
        }

        private void _weeklyView_SelectedWeekChanging(object sender, WeekChangingEventArgs e)
        {
            DateChangingEventArgs args = BuildDateChangingEventArgs();
            OnDateChanging(args);
            e.Cancel = args.Cancel;
        }
        
        private void _weeklyView_SelectedWeekChanged(object sender, WeekChangedEventArgs e)
        {
            // A week change rebuilds only the week and day levels; the monthly view keeps its
            // model.
            WeeklyModel model = Controller.BuildWeeklyModel(e.Week.Year, e.Week.Month, e.Week.WeekNumber, null);
            _weeklyView.UpdateView(model);
            _dailyView.UpdateView(model.DailyTimeLogsModel);
            
            OnDateChanged(BuildDateChangedEventArgs());
        }
        
        private void _dailyView_SelectedDayChanging(object sender, DayChangingEventArgs e)
        {
            DateChangingEventArgs args = BuildDateChangingEventArgs();
            OnDateChanging(args);
            e.Cancel = args.Cancel;
        }

        private void _dailyView_SelectedDayChanged(object sender, DayChangedEventArgs e)
        {
            // The day's args supply only the week number and weekday; year, month and the
            // year-crossing flag come from the monthly and weekly views' current models.
            DailyTimeLogsModel model = Controller.BuildDailyTimeLogsModel(_monthlyView.Model.SelectedMonth.Year, _monthlyView.Model.SelectedMonth.MonthNumber, e.Day.WeekNumber, e.Day.Date.DayOfWeek, _weeklyView.Model.SelectedWeek.IsCrossingYear);
            _dailyView.UpdateView(model);
            
            OnDateChanged(BuildDateChangedEventArgs());
        }

        protected virtual void OnDateChanging(DateChangingEventArgs e)
        {
            // With no subscriber the args keep Cancel false, so the change goes ahead.
            if (DateChanging != null)
            {
                DateChanging(this, e);
            }
        }

        protected virtual void OnDateChanged(DateChangedEventArgs e)
        {
            if (DateChanged != null)
            {
                DateChanged(this, e);
            }
        }

        public void UpdateView()
        {
            UpdateView(DateTime.Today);
        }

        public void UpdateView(DateTime selectedDate)
        {
            // Builds the whole hierarchy from one date and refreshes it top-down; unlike the
            // selection handlers, it raises neither DateChanging nor DateChanged.
            MonthlyModel model = Controller.BuildMonthlyModel(selectedDate);

            _monthlyView.UpdateView(model);
            _weeklyView.UpdateView(model.WeeklyModel);
            _dailyView.UpdateView(model.WeeklyModel.DailyTimeLogsModel);
        }

        /// <summary>
        /// Refreshes only the views' captions and leaves their models and selections as they are.
        /// </summary>
        public void UpdateHours()
        {
            _monthlyView.UpdateViewCaption();
            _weeklyView.UpdateViewCaption();
            _dailyView.UpdateViewCaption();
        }

        public DateTime CurrentDate
        {
            get
            {
                return _dailyView.Model.SelectedDay.Date;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the month view at y 0, the week view at y 55 and the day view at y 79, each
        /// anchored top, left and right so it stretches with the control's width; tab order follows
        /// the same sequence.
        /// </summary>
        private void InitializeComponent()
        {
            _dailyView = new DailyView();
            _weeklyView = new WeeklyView();
            _monthlyView = new MonthlyView();
            SuspendLayout();
            // 
            // _dailyView
            // 
            _dailyView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _dailyView.Location = new Point(-3, 79);
            _dailyView.Name = "_dailyView";
            _dailyView.Size = new Size(603, 23);
            _dailyView.TabIndex = 2;
            // 
            // _weeklyView
            // 
            _weeklyView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _weeklyView.Location = new Point(0, 55);
            _weeklyView.Name = "_weeklyView";
            _weeklyView.Size = new Size(603, 22);
            _weeklyView.TabIndex = 1;
            // 
            // _monthlyView
            // 
            _monthlyView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _monthlyView.Location = new Point(0, 0);
            _monthlyView.Name = "_monthlyView";
            _monthlyView.Size = new Size(600, 55);
            _monthlyView.TabIndex = 0;
            // 
            // WeeklyCalendar
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_dailyView);
            Controls.Add(_weeklyView);
            Controls.Add(_monthlyView);
            Name = "WeeklyCalendar";
            Size = new Size(603, 104);
            ResumeLayout(false);
        }
	}
}
