/*
 * Shows a year's months as tabs with their logged hours and turns tab clicks, month stepping and
 * year buttons into a cancellable change request followed by a change notice. UpdateView takes a
 * model built elsewhere, adds one tab per month with that Month object in its Tag, and selects the
 * model's month while the tab events are detached. Model changes only in UpdateView, so the tab
 * handlers compare against the month shown until the owner rebuilds the view.
 * MonthChangingEventArgs adds the month being left and a Cancel flag to the changed arguments.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// The months of a year as tabs under the year and its previous/next buttons. Selecting a
    /// month, in the tabs or across the year, asks SelectedMonthChanging first (which may cancel)
    /// and then raises SelectedMonthChanged; the model is not changed here, the owner builds the
    /// new one and calls UpdateView.
    /// </summary>
    public class MonthlyView : UserControl, IView<MonthlyModel>
    {
        /// <summary>
        /// Used only to recompute the selected month's hours for its caption.
        /// </summary>
        readonly DailyTimeLoggerController Controller = new DailyTimeLoggerController();
        private Button _btnPrevYear;
        private Button _btnNextYear;
        private Label _lbYear;
        private UltraTabControl _utcMonths;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        public MonthlyView()
        {
            InitializeComponent();
            _utcMonths.DrawFilter = new NoFocusRect();
        }

        public void UpdateView(MonthlyModel monthlyModel)
        {
            this.Model = monthlyModel;
            // As in WeeklyView, rebuilding the tabs raises no change events.
            this.DeattachTabChangeDetection();
            _utcMonths.Tabs.Clear();
            UltraTab ultraTab;
            foreach (Month month in monthlyModel.ThisYearMonths)
            {
                // The key is the month number as text, which the selection below looks up; for
                // example, March gets the key "3".
                ultraTab = _utcMonths.Tabs.Add(month.MonthNumber.ToString(), BuildViewCaption(month));
                ultraTab.Tag = month;
            }
            // The tab is selected before the handlers are attached again, so this selection raises
            // neither SelectedMonthChanging nor SelectedMonthChanged.
            _utcMonths.SelectedTab = _utcMonths.Tabs[monthlyModel.SelectedMonth.MonthNumber.ToString()];
            _lbYear.Text = monthlyModel.Year.ToString();
            AttachTabChangeDetection();
        }

        public void UpdateViewCaption()
        {
            // Only the selected month is recomputed from the stored logs; the other tabs keep the
            // hours they had when UpdateView built them.
            this.Model.SelectedMonth.MonthHours = Controller.CalculateMonthlyHours(this.Model.SelectedMonth);
            this._utcMonths.SelectedTab.Text = BuildViewCaption(this.Model.SelectedMonth);
        }

        public MonthlyModel Model { get; private set; }

        /// <summary>
        /// From December this goes to January of the next year.
        /// </summary>
        public void NextMonth()
        {
            // With twelve tabs, December is index 11, so the else branch asks for January of the
            // next year through ChangeMonth. The tabs stay as they are until the owner calls
            // UpdateView.
            if (_utcMonths.SelectedTab.Index < _utcMonths.Tabs.Count - 1)
                _utcMonths.SelectedTab = _utcMonths.Tabs[_utcMonths.SelectedTab.Index + 1];
            else
                ChangeMonth(new Month { Year = Model.Year + 1, MonthNumber = 1 });
        }

        /// <summary>
        /// From January this goes to December of the previous year.
        /// </summary>
        public void PrevMonth()
        {
            // At index 0 (January) this asks for December of the previous year instead of moving a
            // tab.
            if (_utcMonths.SelectedTab.Index > 0)
                _utcMonths.SelectedTab = _utcMonths.Tabs[_utcMonths.SelectedTab.Index - 1];
            else
                ChangeMonth(new Month { Year = Model.Year - 1, MonthNumber = 12 });
        }

        public event EventHandler<MonthChangedEventArgs> SelectedMonthChanged;
        protected virtual void OnSelectedMonthChanged(MonthChangedEventArgs e)
        {
            EventHandler<MonthChangedEventArgs> handler = this.SelectedMonthChanged;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<MonthChangingEventArgs> SelectedMonthChanging;
        protected virtual void OnSelectedMonthChanging(MonthChangingEventArgs e)
        {
            EventHandler<MonthChangingEventArgs> handler = this.SelectedMonthChanging;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// A month of another year: asked and reported as a tab change is.
        /// </summary>
        private void ChangeMonth(Month month)
        {
            MonthChangingEventArgs args = new MonthChangingEventArgs { OldMonth = this.Model.SelectedMonth, Month = month };
            OnSelectedMonthChanging(args);
            // Cancel stays false when no handler is subscribed, so the change is then always
            // reported.
            if (!args.Cancel)
                OnSelectedMonthChanged(new MonthChangedEventArgs { Month = month });
        }

        private void AttachTabChangeDetection()
        {
            _utcMonths.SelectedTabChanged += _utcMonths_SelectedTabChanged;
            _utcMonths.SelectedTabChanging += _utcMonths_SelectedTabChanging;
        }

        private void DeattachTabChangeDetection()
        {
            _utcMonths.SelectedTabChanged -= _utcMonths_SelectedTabChanged;
            _utcMonths.SelectedTabChanging -= _utcMonths_SelectedTabChanging;
        }

        void _utcMonths_SelectedTabChanging(object sender, SelectedTabChangingEventArgs e)
        {
            Month selectedMonth = (Month)e.Tab.Tag;
            // Only the month numbers are compared, because every tab holds a month of Model.Year.
            // Reselecting the current month asks nothing.
            if (this.Model.SelectedMonth.MonthNumber != selectedMonth.MonthNumber)
            {
                MonthChangingEventArgs args = new MonthChangingEventArgs()
                {
                    OldMonth = this.Model.SelectedMonth,
                    Month = selectedMonth
                };
                OnSelectedMonthChanging(args);
                // Hands the handler's answer back to the tab control, so a cancelled request keeps
                // the old tab selected.
                e.Cancel = args.Cancel;
            }
        }

        void _utcMonths_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            Month selectedMonth = (Month)e.Tab.Tag;
            if (this.Model.SelectedMonth.MonthNumber != selectedMonth.MonthNumber)
            {
                OnSelectedMonthChanged(new MonthChangedEventArgs()
                {
                    Month = selectedMonth
                });
            }
        }

        private void _btnPrevYear_Click(object sender, EventArgs e)
        {
            // Keeps the month number, so March of year Y goes to March of Y-1. The view changes
            // only when the owner rebuilds it.
            ChangeMonth(new Month { Year = Model.Year - 1, MonthNumber = Model.SelectedMonth.MonthNumber });
        }

        private void _btnNextYear_Click(object sender, EventArgs e)
        {
            ChangeMonth(new Month { Year = Model.Year + 1, MonthNumber = Model.SelectedMonth.MonthNumber });
        }

        /// <summary>
        /// The month's short name and its hours in the configured duration measure.
        /// </summary>
        private static string BuildViewCaption(Month month)
        {
            // The name comes from the current culture, so in English month 3 gives "Mar". The
            // hours come from ConvertToString in the configured measure, followed by "h".
            return string.Format("{0}   {1}h", CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(month.MonthNumber),
                month.MonthHours.ConvertToString(ALBEZO.Common.Properties.MainSettings.Default.DurationMeasure));
        }

        private void InitializeComponent()
        {
            this._btnPrevYear = new System.Windows.Forms.Button();
            this._btnNextYear = new System.Windows.Forms.Button();
            this._lbYear = new System.Windows.Forms.Label();
            this._utcMonths = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._utcMonths)).BeginInit();
            this._utcMonths.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnPrevYear
            // 
            this._btnPrevYear.Location = new System.Drawing.Point(0, 2);
            this._btnPrevYear.Name = "_btnPrevYear";
            this._btnPrevYear.Size = new System.Drawing.Size(24, 22);
            this._btnPrevYear.TabIndex = 0;
            this._btnPrevYear.Text = "<";
            this._btnPrevYear.Click += new System.EventHandler(this._btnPrevYear_Click);
            // 
            // _lbYear
            // 
            this._lbYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this._lbYear.Location = new System.Drawing.Point(26, 2);
            this._lbYear.Name = "_lbYear";
            this._lbYear.Size = new System.Drawing.Size(50, 22);
            this._lbYear.TabIndex = 1;
            this._lbYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _btnNextYear
            // 
            this._btnNextYear.Location = new System.Drawing.Point(78, 2);
            this._btnNextYear.Name = "_btnNextYear";
            this._btnNextYear.Size = new System.Drawing.Size(24, 22);
            this._btnNextYear.TabIndex = 2;
            this._btnNextYear.Text = ">";
            this._btnNextYear.Click += new System.EventHandler(this._btnNextYear_Click);
            // 
            // _utcMonths
            // 
            this._utcMonths.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._utcMonths.Controls.Add(this.ultraTabSharedControlsPage1);
            this._utcMonths.Location = new System.Drawing.Point(0, 28);
            this._utcMonths.Name = "_utcMonths";
            this._utcMonths.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._utcMonths.Size = new System.Drawing.Size(600, 25);
            this._utcMonths.TabIndex = 3;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(0, 25);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(600, 0);
            // 
            // MonthlyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._utcMonths);
            this.Controls.Add(this._btnNextYear);
            this.Controls.Add(this._lbYear);
            this.Controls.Add(this._btnPrevYear);
            this.Name = "MonthlyView";
            this.Size = new System.Drawing.Size(600, 55);
            ((System.ComponentModel.ISupportInitialize)(this._utcMonths)).EndInit();
            this._utcMonths.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Month holds the target month and OldMonth the month being left.
    /// </summary>
    public class MonthChangingEventArgs : MonthChangedEventArgs
    {
        public Month OldMonth { get; set; }

        /// <summary>
        /// Set by a SelectedMonthChanging handler and read as soon as the handlers return.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
