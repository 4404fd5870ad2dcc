/*
 * Holds the main window's preferences and is serialized by XmlSerializer as the MainSettings group
 * of Config. Public fields and read/write properties are saved; members marked XmlIgnore and the
 * read-only Culture are not. Several properties raise change events so open views can react.
 * IsFromTo, IsCompletedShown, IsHideThenMinimazed, IsShowTimerBgrWindow and DurationMeasure raise
 * them only when the value actually changes, while RemindIdleTime and EnableIdleTimeReminder raise
 * them on every assignment. The constructor reads the database connection string to choose the
 * default backup folder.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;
using System.Drawing;

using ALBEZO.Common;
using System.IO;

namespace ALBEZO.Common
{
    public class MainSettings
    {
        private bool _isFromTo = false;
        // information about main form
        public bool IsFromTo
        {
            get
            {
                return _isFromTo;
            }
            set
            {
                if (_isFromTo != value)
                {
                    _isFromTo = value;
                    // IsFromToChanged starts with an empty delegate, so it can be invoked without
                    // a null check even when nobody has subscribed.
                    IsFromToChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler IsFromToChanged = delegate { };

        public DayOfWeek DayOfWeekStart = DayOfWeek.Monday;
        public bool IsBillable = true;
        /// <summary>
        /// Evaluated when the object is built, so the default is midnight of that day.
        /// DateTime.Today already has Local kind, so ToLocalTime returns it unchanged.
        /// </summary>
        public DateTime DefStartTime = DateTime.Today.ToLocalTime();

        private bool _isCompletedShown = true;
        public bool IsCompletedShown
        {
            get
            {
                return _isCompletedShown; 
            }
            set
            {
                if (value != _isCompletedShown)
                {
                    _isCompletedShown = value;
                    // Unlike IsFromToChanged, this event has no default handler, so the null check
                    // avoids a NullReferenceException when no one has subscribed.
                    if (IsCompletedCustomerShownChanged != null)
                    {
                        IsCompletedCustomerShownChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event EventHandler IsCompletedCustomerShownChanged;
		public int TimeApprox = 5;
        public string LastUser= string.Empty;
        /// <summary>
        /// Never saved or loaded; Config.Instance overwrites it with today's date after it reads
        /// the file.
        /// </summary>
        [XmlIgnore]
        public DateTime LastSelectedDate = DateTime.Today;
        public bool ShowTips = false;
        public string PathToDBBackup= string.Empty;
        public int ProjectTree = 250;

        /// <summary>
        /// Defaults to 17:00 on the day the object is built, for example today at 5 PM.
        /// </summary>
        public DateTime AlarmTime = DateTime.Today.AddHours(17);
        public string RemindMessage = "Please update your time entries.";
        public bool IsRemaindNeed = true;
        public bool IsCheckNeed = true;
        public bool IsDefaultStartNeed = false;

        public Shortcut Shortcut = Shortcut.None;

        /// <summary>
        /// This field is public, so XmlSerializer writes it as its own element next to
        /// RemindIdleTime and can set it directly without raising the change event.
        /// </summary>
        public int _remindIdleTime = 20;
        public int RemindIdleTime
        {
            get
            {
                return _remindIdleTime;
            }
            set
            {
                // There is no equality check, so assigning the same value still raises
                // RemindIdleTimeChanged.
                _remindIdleTime = value;
                OnRemindIdleTimeChanged(System.EventArgs.Empty);
            }
        }
        public bool _enableIdleTimeReminder = true;
        public bool EnableIdleTimeReminder
        {
            get
            {
                return _enableIdleTimeReminder;
            }
            set
            {
                _enableIdleTimeReminder = value;
                OnEnableIdleTimeReminderChanged(System.EventArgs.Empty);
            }
        }
        private void OnEnableIdleTimeReminderChanged(EventArgs e)
        {
            if (EnableIdleTimeReminderChanged != null)
            {
                EnableIdleTimeReminderChanged(this, e);
            }
        }
        private void OnRemindIdleTimeChanged(EventArgs e)
        {
            if (RemindIdleTimeChanged != null)
            {
                RemindIdleTimeChanged(this, e);
            }
        }

        /// <summary>
        /// The default main window is 700 by 700 pixels at the top-left corner of the screen, in
        /// the Normal state.
        /// </summary>
        public Size MainFormSize = new Size(700, 700);
        public Point MainFormLocation = new Point(0, 0);
        public FormWindowState MainFormState = FormWindowState.Normal;

        private bool isHideThenMinimazed = false;
        /// <summary>
        /// if is true app hide after minimize
        /// </summary>		
        public bool IsHideThenMinimazed
        {
            get { return this.isHideThenMinimazed; }
            set
            {
                if (this.isHideThenMinimazed != value)
                {
                    this.isHideThenMinimazed = value;
                    if (this.HideThenMinimazedChanged != null)
                    {
                        this.HideThenMinimazedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event EventHandler HideThenMinimazedChanged;
        public event EventHandler ShowTimerSettingChanged;

        private bool _isShowTimerBgrWindow = false;
        /// <summary>
        /// Whether the small timer window shows while the timer runs (the older timer forms).
        /// </summary>
        public bool IsShowTimerBgrWindow
        {
            get { return _isShowTimerBgrWindow; }
            set
            {
                if (_isShowTimerBgrWindow != value)
                {
                    _isShowTimerBgrWindow = value;
                    if (ShowTimerSettingChanged != null)
                        ShowTimerSettingChanged(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Saved position of the small timer window; it stays at (0, 0) until it is set.
        /// </summary>
        public Point TimerBgrWindowLocation = new Point(0, 0);

        private DurationMeasure _durationMeasure = DurationMeasure.Minutes;
        /// <summary>
        /// [minutes, hours ,10minutes]
        /// </summary>
        public DurationMeasure DurationMeasure 
        {
            get { return this._durationMeasure; }
            set
            {
                if (this._durationMeasure != value)
                {
                    this._durationMeasure = value;
                    // Raised only when the measure differs from the stored one, so assigning
                    // Minutes while it is already Minutes does nothing.
                    this.onDurationMeausereChanged();
                }
            }
        }

        public delegate void DurationMeausereChangedEventHandler(object sender, DurationMeasureEventArgs e);

        protected void onDurationMeausereChanged()
        {
            if (this.DurationMeausereChanged != null)
            {
                // The sender passed is null, not this object, so handlers must take the new
                // measure from e.DurationMeasure, which carries the value just stored.
                this.DurationMeausereChanged(null, new DurationMeasureEventArgs(this._durationMeasure));
            }
        }

        public event DurationMeausereChangedEventHandler DurationMeausereChanged;
        public event EventHandler EnableIdleTimeReminderChanged;
        public event EventHandler RemindIdleTimeChanged;

        /// <summary>
        /// Not serialized and has no setter; each read builds a new en-US CultureInfo, whatever the
        /// machine's regional settings are.
        /// </summary>
        [XmlIgnore]
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return new CultureInfo("en-US");
            }
        }

        #region serialized settings

        /// <summary>
        /// Each grid-settings string is stored and returned as given, with no parsing here, and
        /// stays null until it is assigned or loaded from the file.
        /// </summary>
        private string _dailyViewGridSettings;
        public string DailyViewGridSettings 
        {
            get { return this._dailyViewGridSettings; }
            set { _dailyViewGridSettings = value; }
        }

        private string _tableViewGridSettings;
        public string TableViewGridSettings
        {
            get { return this._tableViewGridSettings; }
            set { this._tableViewGridSettings = value; }
        }

        private string _expensesGridSettings;
        public string ExpensesGridSettings
        {
            get { return this._expensesGridSettings; }
            set { this._expensesGridSettings = value; }
        }

        private string _itemViewPresenterGridSettings;
        public string ItemViewPresenterGridSettings
        {
            get { return this._itemViewPresenterGridSettings; }
            set { this._itemViewPresenterGridSettings = value; }
        }

        private string _sourceItemPresenterGridSettings;
        public string SourceItemPresenterGridSettings
        {
            get { return this._sourceItemPresenterGridSettings; }
            set { this._sourceItemPresenterGridSettings = value; }
        }

        private string _paymentsViewGridSettings;
        public string PaymentsViewGridSettings
        {
            get { return this._paymentsViewGridSettings; }
            set { this._paymentsViewGridSettings = value; }
        }

        private string _invoicePaymentsGridSettings;
        public string InvoicePaymentsGridSettings
        {
            get { return this._invoicePaymentsGridSettings; }
            set { this._invoicePaymentsGridSettings = value; }
        }

        private string _customItemViewColumnSettings;
        public string CustomItemViewColumnSettings
        {
            get { return this._customItemViewColumnSettings; }
            set { this._customItemViewColumnSettings = value; }
        }

        #endregion

        private string todoGridSettings;
        public string TodoGridSettings
        {
            get { return todoGridSettings; }
            set { todoGridSettings = value; }
        }

        /// <summary>
        /// Feature switches whose defaults come from the constructor; values present in the
        /// settings file replace them after construction.
        /// </summary>
        private bool isInvoiceUsing;
        public bool IsInvoiceUsing
        {
            get { return isInvoiceUsing; }
            set { isInvoiceUsing = value; }
        }
        private bool isTodoListUsing;
        public bool IsTodoListUsing
        {
            get { return isTodoListUsing; }
            set { isTodoListUsing = value; }
        }
        private bool isExpensesUsing;
        public bool IsExpensesUsing
        {
            get { return isExpensesUsing; }
            set { isExpensesUsing = value; }
        }
        private bool isApproveUsing;
        public bool IsApproveUsing
        {
            get { return isApproveUsing; }
            set { isApproveUsing = value; }
        }
        private bool isWebLoggerUsing;
        public bool IsWebLoggerUsing
        {
            get { return isWebLoggerUsing; }
            set { isWebLoggerUsing = value; }
        }

        /// <summary>
        /// XmlSerializer also calls this constructor when it loads Config, so the connection string
        /// is read on every load, before the saved values are applied.
        /// </summary>
        public MainSettings()
        {
            ConnectionStringHelper connectionString = new ConnectionStringHelper(ALBEZO.DataFacade.Gateway.ConnectionString);
            
            // Backup folder defaults to the database file's directory, e.g. Data Source
            // C:\Data\albezo.sdf gives C:\Data.
            PathToDBBackup = Path.GetDirectoryName(connectionString.GetValue("Data Source"));
            IsInvoiceUsing = true;
            IsTodoListUsing = false;
            IsExpensesUsing = true;
            IsApproveUsing = true;
            IsWebLoggerUsing = true;
        }
    }
}
