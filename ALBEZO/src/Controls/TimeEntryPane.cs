/*
 * Provides the time-entry editor that pairs an EntityPane (customer, project, task, description,
 * date) with either a duration editor or a From/To time pair, and turns their values into a
 * TimeEntry. The constructor and Load apply the entry type, the entry mode and the duration
 * measure from MainSettings, and SetDurationMeasure rebuilds the duration panel each time it runs.
 * In FromTo mode, picker changes recompute the duration through FromToChangedHandler, which
 * SetEntity detaches while it loads values. GetEntity validates the fields and builds the entity
 * that SaveEntity and UpdateEntity pass to TimeEntryService. A lazily loaded CacheFavoriteTasks
 * list backs the favorite checkbox and is kept in step with the service calls made by its handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Infragistics.Win.UltraWinEditors;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Properties;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.Localization;
using TaskException = ALBEZO.BusinessLogic.Operations.TaskException;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Signature of ShowTimerWndChanged; the args carry the checkbox state after the change.
    /// </summary>
    public delegate void ShowTimerWndChangedEventHandler(object sender, ShowTimerEventArgs e);
	
    public partial class TimeEntryPane : UserControl, IEntityPane
    {
        /// <summary>
        /// Selects the duration input control; it is read from MainSettings in the constructor and
        /// read again on Load.
        /// </summary>
        private DurationMeasure _currentDurationMeasure;
        /// <summary>
        /// Created by SetDurationMeasure and used by GetEntity, SetEntity, ClearQuantityFields and
        /// FromToChangedHandler, so SetDurationMeasure must run before any of them; the constructor
        /// does this.
        /// </summary>
        private IDurationEditControl _durationEditControl = null;
        private EntryMode _entryMode = EntryMode.Duaration;
        private EntryTypes _entryType = EntryTypes.NewEntry;
        /// <summary>
        /// EntryLogID of the entry loaded by SetEntity; it stays 0 until then and is copied into
        /// every entity GetEntity builds.
        /// </summary>
        private int _timeEntryID = 0;

        public TimeEntryPane()
        {
            InitializeComponent();

            // Translation runs only at run time, so the designer never calls the globalizer.
            if (IsRunTime())
                GlobalizatorRegisrty.Globalizator.Translate(this);

            _entityPane.IsCustomerFieldRequired = true;
            _entityPane.IsProjectFieldRequired = true;
            _entityPane.IsTaskFieldRequired = true;

            _dtpFrom.CustomFormat = DateTimeFormatInfo.GetInstance(CultureInfo.CurrentCulture).ShortTimePattern;
            _dtpTo.CustomFormat = DateTimeFormatInfo.GetInstance(CultureInfo.CurrentCulture).ShortTimePattern;

            _currentDurationMeasure = MainSettings.Default.DurationMeasure;

            // Type sets visibility and mode enables the pickers, then the duration editor is built
            // with its Enabled state taken from the already stored _entryMode. The picker handlers
            // are attached last because they write to that editor.
            SetEntryType(_entryType);
            SetEntryMode(_entryMode);
            SetDurationMeasure(_currentDurationMeasure);

            AddFromToChangedHandler();
        }
		
        private bool IsRunTime()
        {
            return System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Runtime;
        }
		
		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimeEntryPane), name);
		}
		
		#region Public Property

        [Browsable(true)]
        [Description("Set the entry mode of the control.")]
        public EntryMode EntryMode
        {
            get { return _entryMode;}
            set
            {
                // The pickers are updated before the field is stored; SetEntryMode uses only its
                // argument. The duration editor is rebuilt afterwards from the stored field.
                SetEntryMode(value);
                _entryMode = value;
                SetDurationMeasure(_currentDurationMeasure);
            }
        }

        [Browsable(true)]
        [Description("Set the entry type of the control.")]
        public EntryTypes EntryType
        {
            get { return _entryType; }
            set 
            {
                // As with EntryMode, SetEntryType reads only its argument, so storing the field
                // afterwards does not change the result.
                SetEntryType(value);
                _entryType = value;
            }
        }

        [Browsable(true)]
        public EntityPane EntityPane 
        { 
            get { return _entityPane; }
        }

        [Browsable(true)]
        [Description("Set the cheched of the check box.")]
        public bool ShowTimerBgrWindow
        { 
            get { return _chbShowTimeWnd.Checked; }
            // Changing Checked raises CheckedChanged, which forwards ShowTimerWndChanged only for
            // CurrentEntry.
            set { _chbShowTimeWnd.Checked = value ; }
        }

        [Description("Set the visible of the Favorite task checkBox.")]
        [Browsable(true)]
        public bool FavoriteTaskCheckBox
        {
            get { return _panelFavoriteTask.Visible ; }
            set { _panelFavoriteTask.Visible = value ; }
        }

        #endregion
		
#region New events

        public event ShowTimerWndChangedEventHandler ShowTimerWndChanged;
		
        #endregion
		
		#region IEntityPane Members
		
		public UserControl GetAsUserControl()
		{
			return this;
		}
		
		/// <summary>
		/// Shows a message box and returns false when the customer, project or task is missing, or,
		/// in FromTo mode, when From is later than To; equal times pass.
		/// </summary>
		public bool ValidateRequiredFields()
		{
            if (_entityPane.SelectedCustomer == null || _entityPane.SelectedProject == null || _entityPane.SelectedTask == null)
            {
                MessageBox.Show (GetString("Required"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (_entryMode == EntryMode.FromTo && !ValidateFromTo())
            {
                MessageBox.Show ("Time From must precede time To.", ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

			return true;
		}
		
		public Entity GetEntity()
		{
            TimeEntry te = null;

            // Returns null when validation fails; SaveEntity treats null as nothing to save.
            if (ValidateRequiredFields ())
            {
                // remove milliseconds and seconds
                DateTime from = _dtpFrom.Value.AddSeconds(-_dtpFrom.Value.Second).AddMilliseconds(-_dtpFrom.Value.Millisecond);
                // Both picker values lose seconds and milliseconds, e.g. 10:15:42.300 becomes
                // 10:15:00.000, the same minute precision ValidateFromTo compares at.
                DateTime to = _dtpTo.Value.AddSeconds(-_dtpTo.Value.Second).AddMilliseconds(-_dtpTo.Value.Millisecond);

                te = new TimeEntry();
                te.CategoryID = _entityPane.SelectedTask.CategoryID;
                te.Description = _entityPane.Description;
                // The duration always comes from the duration editor; in FromTo mode it holds the
                // value FromToChangedHandler computed from the pickers.
                te.Duration = _durationEditControl.GetDuration();
                te.EntryDate = GetEntryDate ();
                te.EPID = 0;
                te.From = from;
                te.IsBillable = _entityPane.Billable;
                te.IsDeleted = false;
                te.ProjectID = _entityPane.SelectedProject.ProjectID;
                te.TaskID = _entityPane.SelectedTask.TaskID;
                te.To = to;
                te.UserID = NavigationHelper.CurrentUser.UserId;
                te.EntryLogID = _timeEntryID;
            }
            return te;
		}
		
		public void SetEntity(Entity entry)
		{
           if (entry != null)
           {
                // Detached so that assigning the pickers below does not recompute and overwrite
                // the duration just loaded from the entity; reattached at the end.
                RemoveFromToChangedHandler();

                TimeEntry te = (TimeEntry)entry;

                _durationEditControl.SetDuration(te.Duration);
                // A null or DBNull time leaves that picker at its current value.
                if (te.To != null && te.To != DBNull.Value)
                    _dtpTo.Value = (DateTime) te.To;
                if (te.From != null && te.From != DBNull.Value)
                    _dtpFrom.Value = (DateTime) te.From;
                _entityPane.Description = te.Description;
                _entityPane.EntryDate = te.EntryDate;

                // The customer is found through the project's CustomerID; all three lookups are
                // cast from ObjectsTree tables keyed by ID.
                Project project = (Project)ObjectsTree.AllProjects[te.ProjectID];

                _entityPane.SelectedCustomer = (Customer)ObjectsTree.Customers[project.CustomerID];
                _entityPane.SelectedProject = project;
                _entityPane.SelectedTask = (Task)ObjectsTree.AllTasks[te.TaskID];

                _timeEntryID = te.EntryLogID;

                AddFromToChangedHandler();
           }            
		}
		
		public Entity SaveEntity()
		{
            TimeEntry te = (TimeEntry)this.GetEntity();
			if (te != null)
			{
                try
                {
                    DateTime from = DateTime.MinValue;
                    DateTime to = DateTime.MinValue;

                    // Outside FromTo mode, DateTime.MinValue is sent for both From and To instead
                    // of the picker values.
                    if (_entryMode == EntryMode.FromTo)
                    {
                        from = (DateTime)te.From;
                        to = (DateTime)te.To;
                    }

                    return TimeEntryService.AddNewTimeEntry(0, te.UserID, te.ProjectID, te.CategoryID, te.TaskID, te.Description, te.Duration, te.EntryDate, from, to, te.IsBillable, false);
                }
                catch (LockuotDateException err)
                {
                    // A LockuotDateException is shown with its message and the save returns null;
                    // other exceptions propagate to the caller.
                    MessageBox.Show(err.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
			}
			else
				return null;
		}

        public Entity UpdateEntity()
        {
            TimeEntry te = (TimeEntry)this.GetEntity();
            // The entity is returned only when the service reports success.
            if (TimeEntryService.UpdateTimeEntryInfo(te))
                return te;
            else
                return null;
        }

		public void ClearQuantityFields()
		{
            _entityPane.Description = string.Empty;

            if (_entryMode == EntryMode.Duaration)
            {
                // Midnight today gives the editor zero hours and zero minutes.
                _durationEditControl.SetDuration(new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, 0));
            }
            else if (_entryMode == EntryMode.FromTo)
            {
                // Moving From onto To fires FromToChangedHandler, which then sets the duration to
                // zero.
                _dtpFrom.Value = _dtpTo.Value;
            }
		}

        #endregion
		
        private DateTime GetEntryDate()
        {
            DateTime day;

            // NewEntry takes the date chosen in the pane; any other type uses today.
            if (_entryType == EntryTypes.NewEntry)
                day = _entityPane.EntryDate; //To get date only but without time
            else
                day = DateTime.Today;

            // Strips the time of day, e.g. 14:30:05 becomes 00:00:00 on the same day.
            return day.AddHours(-day.Hour).AddMinutes(-day.Minute).AddSeconds(-day.Second).AddMilliseconds(-day.Millisecond);
        }

        private void SetEntryType(EntryTypes type)
        {
            // NewEntry shows the caption, the date and the duration panel; CurrentEntry shows only
            // the timer-window checkbox panel; any other value hides both panels.
            _entityPane.PaneCaptionVisible = type == EntryTypes.NewEntry;
            _entityPane.EntryDateVisible = type == EntryTypes.NewEntry;

            _panelDuration.Visible = type == EntryTypes.NewEntry;
            _panelShowTimerWnd.Visible = type == EntryTypes.CurrentEntry;
        }

        private void SetEntryMode(EntryMode mode)
        {
            // The pickers are editable only in FromTo mode; SetDurationMeasure enables the
            // duration editor in the opposite case.
            _dtpFrom.Enabled = _dtpTo.Enabled = mode == EntryMode.FromTo;            
        }

        private void SetDurationMeasure(DurationMeasure durationMeasure)
        {
            // Setting the enum on the shared manager selects the measure whose
            // DurationInputControl becomes this pane's editor.
            DurationMeasureManager.Instance.DurationMeasureEnum = durationMeasure;
            _durationEditControl = DurationMeasureManager.Instance.DurationMeasure.DurationInputControl;

            Control ctrl = (Control)_durationEditControl.CreateControl();
            ctrl.Enabled = _entryMode == EntryMode.Duaration; 

            // The designer puts nothing in _panelDuration; clearing drops the previous duration
            // control, and the labels and pickers are re-added beside the new one, so the panel
            // never holds two editors.
            _panelDuration.Controls.Clear();
            _panelDuration.Controls.Add(_lbDuration);
            _panelDuration.Controls.Add(_dtpTo);
            _panelDuration.Controls.Add(_lbTo);
            _panelDuration.Controls.Add(_dtpFrom);
            _panelDuration.Controls.Add(_lbFrom);
            _panelDuration.Controls.Add(ctrl);
        }

        private void _chbShowTimeWnd_CheckedChanged(object sender, EventArgs e)
        {
            // Raised only for CurrentEntry and only when a handler is subscribed.
            if (ShowTimerWndChanged != null && _entryType == EntryTypes.CurrentEntry)
            {
                ShowTimerWndChanged(this, new ShowTimerEventArgs(_chbShowTimeWnd.Checked));
            }
        }

        /// <summary>
        /// Runs before the state flips, so an unchecked box means it is about to become checked:
        /// that adds the task as a favorite, and unchecking deletes it. When validation fails, a
        /// message is shown and the change is cancelled.
        /// </summary>
        private void _chbFavoriteTask_BeforeCheckStateChanged(object sender, CancelEventArgs e)
        {
            if (ValidateRequiredFields())
            {
                if (((UltraCheckEditor)sender).Checked == false)
                {
                    if (!CacheFavoriteTasks.Instance.IsTaskFavorite(_entityPane.SelectedTask))
                    {
                        FavoriteTask favoriteTask = FavoriteTaskService.AddFavoriteTask(NavigationHelper.CurrentUser.UserId, _entityPane.SelectedTask.TaskID);
                        // The cache is updated together with the service so IsTaskFavorite
                        // reflects the change without a reload.
                        CacheFavoriteTasks.Instance.FavoriteTasksForUser.Add(favoriteTask);
                    }
                }
                else
                {
                    if (CacheFavoriteTasks.Instance.IsTaskFavorite(_entityPane.SelectedTask))
                    {
                        FavoriteTask favoriteTask = CacheFavoriteTasks.Instance.GetFavoriteTaskByTask(_entityPane.SelectedTask);
                        FavoriteTaskService.DeleteFavoriteTask(favoriteTask);
                        CacheFavoriteTasks.Instance.FavoriteTasksForUser.Remove(favoriteTask);
                    }
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void _addEntityPane_TaskChanged(object sender, TaskEventArgs e)
        {
            // Detached while Checked is synced from the cache so the update runs no validation or
            // service calls; reattached afterwards.
            _chbFavoriteTask.BeforeCheckStateChanged -= new Infragistics.Win.CheckEditor.BeforeCheckStateChangedHandler(_chbFavoriteTask_BeforeCheckStateChanged);

            if (e.Task != null)
            {
                _chbFavoriteTask.Checked = CacheFavoriteTasks.Instance.IsTaskFavorite(e.Task);
            }
            else
            {
                _chbFavoriteTask.Checked = false;                
            }

            _chbFavoriteTask.BeforeCheckStateChanged += new Infragistics.Win.CheckEditor.BeforeCheckStateChangedHandler(_chbFavoriteTask_BeforeCheckStateChanged);
        }

        private void TimeEntryPane_Load(object sender, EventArgs e)
        {
            if (IsRunTime())
            {
                _currentDurationMeasure = MainSettings.Default.DurationMeasure;
                // Load reads the settings again, and IsFromTo now picks the mode, replacing the
                // constructor's Duaration default.
                _entryMode = MainSettings.Default.IsFromTo ? EntryMode.FromTo : EntryMode.Duaration;

                SetEntryMode(_entryMode);
                SetDurationMeasure(_currentDurationMeasure);
            }
        }

        #region FromToChangedHandler region

        private void AddFromToChangedHandler()
        {
            _dtpFrom.ValueChanged += new EventHandler(FromToChangedHandler);
            _dtpTo.ValueChanged += new EventHandler(FromToChangedHandler);
        }

        private void RemoveFromToChangedHandler()
        {
            _dtpFrom.ValueChanged -= new EventHandler(FromToChangedHandler);
            _dtpTo.ValueChanged -= new EventHandler(FromToChangedHandler);
        }

        private void FromToChangedHandler(object sender, EventArgs e)
        {
            // The duration is recomputed only when From is not after To; otherwise the editor
            // keeps its last value.
            if (ValidateFromTo())
            {
                _durationEditControl.SetDuration(ExtractDuration(_dtpFrom.Value, _dtpTo.Value));
            }
        }

        private DateTime ExtractDuration(DateTime from, DateTime to)
        {
            // Hours and minutes are subtracted separately and TimeSpan normalizes them: 9:45 to
            // 11:10 gives TimeSpan(2, -35, 0), which is 1:25. The dates are ignored here.
            TimeSpan span = new TimeSpan(to.Hour - from.Hour, to.Minute - from.Minute, 0);
            return DateUtilities.TimeSpanToDateTime(span);
        }

        private bool ValidateFromTo()
        {
            // Seconds and milliseconds are zeroed, but the date parts are kept, so the picker
            // dates also take part in the comparison.
            DateTime to = new DateTime(_dtpTo.Value.Year, _dtpTo.Value.Month, _dtpTo.Value.Day, _dtpTo.Value.Hour, _dtpTo.Value.Minute, 0, 0);
            DateTime from = new DateTime(_dtpFrom.Value.Year, _dtpFrom.Value.Month, _dtpFrom.Value.Day, _dtpFrom.Value.Hour, _dtpFrom.Value.Minute, 0, 0);
            return from <= to;
        }
        #endregion

    }

    /// <summary>
    /// Event data for ShowTimerWndChanged holding the checkbox state.
    /// </summary>
    public class ShowTimerEventArgs : EventArgs
    {
        private bool _show;

        public ShowTimerEventArgs(bool show)
        {
            _show = show;
        }

        public bool Show
        {
            get { return _show; }
            set { _show = value; }
        }
    }

    /// <summary>
    /// Process-wide cache of the favorite tasks of the user who was current when it was first used.
    /// </summary>
    public class CacheFavoriteTasks
    {
        private CacheFavoriteTasks()
        {

        }
        #region New properties

        /// <summary>
        /// The first access creates the instance and loads that user's favorites; later accesses
        /// reuse the same list, which is never reloaded here.
        /// </summary>
        public static CacheFavoriteTasks Instance
        {
            get
            {
                if (_cacheFavoriteTasks == null)
                {
                    _cacheFavoriteTasks = new CacheFavoriteTasks();
                    _taskCollection = FavoriteTaskService.GetFavoriteTasksForUser(ALBEZO.Common.NavigationHelper.CurrentUser.UserId);
                }

                return _cacheFavoriteTasks;
            }
        }

        public FavoriteTaskCollection FavoriteTasksForUser
        {
            get
            {
                return _taskCollection;
            }
        }
        #endregion

        /// <summary>
        /// Linear scan matching by TaskID only.
        /// </summary>
        public bool IsTaskFavorite(Task task)
        {
            bool isFavorite = false;
            foreach (FavoriteTask favoriteTask in _taskCollection)
            {
                if (favoriteTask.TaskID == task.TaskID)
                {
                    isFavorite = true;
                    break;
                }
            }

            return isFavorite;
        }

        /// <summary>
        /// Returns the first favorite with a matching TaskID, or null when none matches.
        /// </summary>
        public FavoriteTask GetFavoriteTaskByTask(Task task)
        {
            FavoriteTask returnTaks = null;
            foreach (FavoriteTask favoriteTask in _taskCollection)
            {
                if (favoriteTask.TaskID == task.TaskID)
                {
                    returnTaks = favoriteTask;
                    break;
                }
            }
            return returnTaks;
        }

        /// <summary>
        /// Both statics are assigned together on the first Instance access.
        /// </summary>
        private static CacheFavoriteTasks _cacheFavoriteTasks = null;
        private static FavoriteTaskCollection _taskCollection = null;
    }
}
