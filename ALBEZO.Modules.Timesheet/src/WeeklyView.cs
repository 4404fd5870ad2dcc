/*
 * A tab strip with one tab for each week of a WeeklyModel's month, which lets the user pick a week
 * and raises week-level events around the switch. UpdateView rebuilds the tabs from the model,
 * keys each tab by its week number, tags it with its Week, and selects the model's SelectedWeek.
 * The tab-change handlers are detached during the rebuild, so clearing the tabs and reselecting
 * one do not reach them. On a user switch, the Changing handler lets subscribers cancel through
 * WeekChangingEventArgs, and the Changed handler announces the new week. Both fire only when the
 * week number differs from the model's selected week.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

namespace ALBEZO.Modules.Timesheet
{
    public partial class WeeklyView : UserControl, IView<WeeklyModel>
    {
        /// <summary>
        /// Used here only to recompute a week's hours for its caption.
        /// </summary>
        readonly DailyTimeLoggerController Controller = new DailyTimeLoggerController();
        public WeeklyView()
        {
            InitializeComponent();
            // Suppresses the focus rectangle that would otherwise be drawn on the tabs.
            _utcWeeks.DrawFilter = new NoFocusRect();
        }

        public void UpdateView(WeeklyModel weeklyModel)
        {
            this.Model = weeklyModel;
            // Detaching first keeps Tabs.Clear and the SelectedTab assignment below from raising
            // SelectedWeekChanging or SelectedWeekChanged.
            this.DeattachTabChangeDetection();
            _utcWeeks.Tabs.Clear();
            UltraTab ultraTab;
            foreach (Week week in weeklyModel.ThisMonthWeeks)
            {
                // The key is the week number as text, and the selection lookup below relies on it,
                // so SelectedWeek must be one of ThisMonthWeeks by number.
                ultraTab = _utcWeeks.Tabs.Add(week.WeekNumber.ToString(), BuildViewCaption(week));
                ultraTab.Tag = week;
            }
            _utcWeeks.SelectedTab = _utcWeeks.Tabs[weeklyModel.SelectedWeek.WeekNumber.ToString()];
            AttachTabChangeDetection();
        }

        public void UpdateViewCaption()
        {
            // Writes the recomputed hours back into the selected Week object, so the model and the
            // tab text show the same total.
            this.Model.SelectedWeek.WeekHours = Controller.CalculateWeeklyHours(this.Model.SelectedWeek);
            this._utcWeeks.SelectedTab.Text = BuildViewCaption(this.Model.SelectedWeek);
        }

        public WeeklyModel Model { get; private set; }

        public void NextWeek()
        {
            // Stops at the last tab instead of wrapping; with 5 tabs and index 4 selected, the
            // index stays 4 and nothing changes.
            int index = (_utcWeeks.SelectedTab.Index == _utcWeeks.Tabs.Count - 1) 
                ? _utcWeeks.Tabs.Count - 1 : _utcWeeks.SelectedTab.Index + 1;
            if (index != _utcWeeks.SelectedTab.Index)
            {
                _utcWeeks.SelectedTab = _utcWeeks.Tabs[index];
            }
        }

        public void PrevWeek()
        {
            // Stops at the first tab instead of wrapping; at index 0 the selection stays put.
            int index = (_utcWeeks.SelectedTab.Index == 0)
                ? 0 : _utcWeeks.SelectedTab.Index - 1;
            if (index != _utcWeeks.SelectedTab.Index)
            {
                _utcWeeks.SelectedTab = _utcWeeks.Tabs[index];
            }
        }

        public event EventHandler<WeekChangedEventArgs> SelectedWeekChanged;
        protected virtual void OnSelectedWeekChanged(WeekChangedEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            EventHandler<WeekChangedEventArgs> handler = this.SelectedWeekChanged;
            if (handler != null) 
                handler(this, e);
        }

        public event EventHandler<WeekChangingEventArgs> SelectedWeekChanging;
        protected virtual void OnSelectedWeekChanging(WeekChangingEventArgs e)
        {
            EventHandler<WeekChangingEventArgs> handler = this.SelectedWeekChanging;
            if (handler != null)
                handler(this, e);
        }

        private void AttachTabChangeDetection()
        {
            _utcWeeks.SelectedTabChanged += _utcWeeks_SelectedTabChanged;
            _utcWeeks.SelectedTabChanging += _utcWeeks_SelectedTabChanging;
        }

        private void DeattachTabChangeDetection()
        {
            _utcWeeks.SelectedTabChanged -= _utcWeeks_SelectedTabChanged;
            _utcWeeks.SelectedTabChanging -= _utcWeeks_SelectedTabChanging;
        }

        void _utcWeeks_SelectedTabChanging(object sender, SelectedTabChangingEventArgs e)
        {
            Week selectedWeek = (Week)e.Tab.Tag;
            // A tab change that lands on the model's current week raises nothing.
            if (this.Model.SelectedWeek.WeekNumber != selectedWeek.WeekNumber)
            {
                WeekChangingEventArgs args = new WeekChangingEventArgs()
                {
                    OldWeek = this.Model.SelectedWeek,
                    Week = selectedWeek
                };
                OnSelectedWeekChanging(args);
                // The subscriber's Cancel flag is handed back to the tab control, which keeps the
                // old tab selected.
                e.Cancel = args.Cancel;
            }
        }

        void _utcWeeks_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            Week selectedWeek = (Week)e.Tab.Tag;
            // This view never changes Model.SelectedWeek itself; it only reports the new week, and
            // the comparison is always against the week last set through UpdateView.
            if (this.Model.SelectedWeek.WeekNumber != selectedWeek.WeekNumber)
            {
                OnSelectedWeekChanged(new WeekChangedEventArgs()
                {
                    Week = selectedWeek
                });
            }
        }


        private static string BuildViewCaption(Week week)
        {
            // The caption joins the week number with its total hours, formatted in the configured
            // duration measure.
            return string.Format("Week {0}   {1}h", week.WeekNumber,
                week.WeekHours.ConvertToString(ALBEZO.Common.Properties.MainSettings.Default.DurationMeasure));
        }
    }

    class NoFocusRect : Infragistics.Win.IUIElementDrawFilter
    {
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            // Returning true reports the element as drawn, so the control's default focus drawing
            // is skipped.
            return true;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Only the focus-drawing phase is filtered; all other drawing proceeds normally.
            return DrawPhase.BeforeDrawFocus;
        }
    }

    /// <summary>
    /// Adds the week being left and a Cancel flag to the changed-event data; subscribers set Cancel
    /// to veto the switch.
    /// </summary>
    public class WeekChangingEventArgs : WeekChangedEventArgs
    {
        public Week OldWeek { get; set; }

        public bool Cancel { get; set; }
    }
}
