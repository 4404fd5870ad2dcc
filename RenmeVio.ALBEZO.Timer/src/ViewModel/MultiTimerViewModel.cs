/*
 * A WPF view model for a task timer window: it holds the task list shown in a searchable combo
 * box, the selected task, and a timer that counts either a running duration or the time since a
 * chosen start ("From-To"). Two timer objects are built once and kept in a dictionary keyed by
 * TimerMode. Switching mode stops a running timer, swaps the active one and carries the selected
 * task over. Counter ticks come back through TimeChanged into ActualDuration, while a 3-second
 * System.Timers timer keeps the From-To bounds current. With the caching provider, refresh results
 * and provider events are marshalled through the dispatcher captured at construction before the
 * task list is rebuilt.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Timers;
using RenmeVio.ALBEZO.Timer.Components;
using RenmeVio.ALBEZO.Timer.Model;
using RenmeVio.ALBEZO.Timer.DataProvider;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Linq;
namespace RenmeVio.ALBEZO.Timer.ViewModel
{
    /// <summary>
    /// Each bindable property raises OnPropertyChanged with its own name so bound controls re-read
    /// it; several setters only do so when the value actually changes.
    /// </summary>
    public class MultiTimerViewModel : ViewModelBase, IMultiTimerViewModel
    {
        #region [R1] Fields
        private bool _refreshButtonVisible;
        private bool _manualRefreshInProcess;
        private bool _expandTimerWindowOnClick;
        private bool _canEditCurrentTime;        

        /// <summary>
        /// Set true when the watermark is clicked or typing starts, and false after starting a task
        /// from the drop-down; while true the watermark stays hidden even with no selection.
        /// </summary>
        private bool _isAllTasksShowing = false;                       

        private string _selectionTextBoxText = string.Empty;

        /// <summary>
        /// Backing field for SelectedTask, also read directly by ChangeTimer to hand the selection
        /// to the newly active timer.
        /// </summary>
        private Task _selecetdTask;        
        private ObservableCollection<Task> _displayedTasks;
        private bool _isTaskButtonsVisible;
        private bool _isTaskWatermarkVisible;

        private bool _isDurationOnEditMode = false;
        private TimeSpan _editingDuration = new TimeSpan(0, 0, 0);
        private TimeSpan _actualDuration = new TimeSpan(0, 0, 0);
        private bool _isStarted = false;        
        /// <summary>
        /// Captured by the field initializer, so it belongs to the thread that constructs the view
        /// model; SafeThredingExecute runs work from background callbacks and provider events on
        /// that thread.
        /// </summary>
        private readonly Dispatcher CurrentDispatcher = Dispatcher.CurrentDispatcher;
        private DateTime _actualFrom;
        /// <summary>
        /// Upper bound for the From picker, moved to now by the 3-second timer in From-To mode and
        /// on reset.
        /// </summary>
        private DateTime _maxFromTime = DateTime.Now;
        private bool _isFromToMode = false;
        /// <summary>
        /// Snapshot taken when a manual duration edit begins; EndDurationManualEdit compares
        /// against it to decide whether hours or minutes changed.
        /// </summary>
        private TimeSpan _savedDuration = new TimeSpan(0, 0, 0);
        /// <summary>
        /// 23:59:59. StartStop refuses to save longer entries, and TimeCounter_TimeChanged restarts
        /// the timer when the count reaches exactly this value.
        /// </summary>
        private readonly TimeSpan MaxAllowedDuration = new TimeSpan(23, 59, 59);        

        /// <summary>
        /// Unfiltered list from the last successful GetTasks call; search filtering reads from it
        /// and DisplayedTasks is rebuilt from it.
        /// </summary>
        private List<Task> AllTask { get; set; }
        /// <summary>
        /// True only while FillDisplayedTasks clears and refills DisplayedTasks; any SelectedTask
        /// assignment arriving in that window is ignored, so the current selection survives the
        /// rebuild.
        /// </summary>
        private bool LockTaskChange { get; set; }
        /// <summary>
        /// Public and set from outside; it enables SelectionTextChangedCommand and stops
        /// UpdateTaskCollection and AutoRefreshBegin from touching the selection or refresh flag
        /// during a search.
        /// </summary>
        public bool IsSearching { get; set; }
        /// <summary>
        /// Its Elapsed handler runs on a thread-pool thread, not on the dispatcher thread.
        /// </summary>
        private System.Timers.Timer CurrentTimeTimer { get; set; }
        #endregion

        #region [R2] Constructor
        /// <summary>
        /// The order matters: providers are assigned before InitTimerTypes because both timers are
        /// built from them, and Timer is set before ActualFrom and the other setters below, which
        /// write through Timer. DialogService is not assigned here and must be set before any
        /// message box is shown.
        /// </summary>
        public MultiTimerViewModel(ITimerDataProvider dataProvider, ITimerSettingsProvider timerSettingsProvider, IShowTaskDetailsProvider showTaskDetailsProvider)
        {            
            // Init provider 
            DataProvider = dataProvider;
            DataProvider.OperationFailed += DataProvider_OperationFailed;
            TimerSettingsProvider = timerSettingsProvider;            
            TimerSettingsProvider.ExpandTimerWindowOnClickChanged += TimerSettingsProvider_ExpandTimerWindowOnClickChanged;            
            TimerSettingsProvider.TimerModeChanged += this.TimerModeChangedProvider_TimerModeChanged;            
            // The Topmost getter and setter both use the provider's own value, so assigning it to
            // itself changes nothing and raises no notification.
            Topmost = timerSettingsProvider.Topmost;
            ExpandTimerWindowOnClick = timerSettingsProvider.ExpandTimerWindowOnClick;
            ShowTaskDetailsProvider = showTaskDetailsProvider;

            //Init timer
            InitTimerTypes();
            // Starts in Duration mode, which matches IsFromToMode being false.
            Timer = TimerTypes[TimerMode.Duration];

            CurrentTimeTimer = new System.Timers.Timer(3000);
            CurrentTimeTimer.Elapsed += CurrentTimeTimer_Elapsed;
            CurrentTimeTimer.Start();

            DisplayedTasks = new ObservableCollection<Task>();
            AllTask = new List<Task>();
            IsStarted = false;
            IsDurationOnEditMode = false;
            IsTaskWatermarkVisible = true;
            // The ActualFrom setter computes a zero gap from now, so this shows 0:00 and writes
            // From to the Duration timer.
            ActualFrom = DateTime.Now;
            // A no-op here because the field is already false, so ChangeTimer is not called during
            // construction.
            IsFromToMode = false;
            CanEditCurrentTime = true;
            SupportTaskListRefresh = false;
            MaximizeOnActivate = true;
            RefreshButtonVisible = true;

            // Manual refresh exists only for the caching provider; with any other provider
            // RefreshTasksListCommand stays null.
            if (dataProvider is CachingTaskTimerDataProvider)
            {
                this.SupportTaskListRefresh = true;
                this.RefreshTasksListCommand = new RelayCommand(param => this.RefreshTasksList());

                ((CachingTaskTimerDataProvider)dataProvider).AutoRefreshBegin += new EventHandler(dataProvider_AutoRefreshBegin);
                ((CachingTaskTimerDataProvider)dataProvider).AutoRefreshComplete += new EventHandler(dataProvider_AutoRefreshComplete);
            }            

            // Init commands
            PinWindowCommand = new RelayCommand(param => PinWindow());
            UpdateTaskCollectionCommand = new RelayCommand(param => UpdateTaskCollection());
            UpdateSelectionTextCommand = new RelayCommand(param => UpdateSelectionText());
            // Commands created from a method group receive the bound parameter: a Task for the
            // favorite and drop-down start commands, and the filter string for
            // SelectionTextChanged.
            UpdateFavoriteTaskCommand = new RelayCommand(UpdateFavoriteTask);
            UpdateWatermarkVisibilityCommand = new RelayCommand(param => UpdateWatermarkVisibility());
            TaskDropDownOpenedCommand = new RelayCommand(param => TaskDropDownOpened());
            TaskDropDownClosedCommand = new RelayCommand(param => TaskDropDownClosed());
            WatermarkMouseLeftButtonUpCommand = new RelayCommand(param => WatermarkMouseLeftButtonUp());
            SelectionTextChangedCommand = new RelayCommand(SelectionTextChanged, SelectionTextChangedCanExecute);
            ShowTaskDetailsCommand = new RelayCommand(param => ShowTaskDetails(), param => ShowTaskDetailsCanExecute());
            StartStopCommand = new RelayCommand(param => StartStop());
            StartFromDropDownCommand = new RelayCommand(StartFromDropDown, StartFromDropDownCanExecuted);
            BeginDurationManualEditCommand = new RelayCommand(param => BeginDurationManualEdit());
            EndDurationManualEditCommand = new RelayCommand(param => EndDurationManualEdit());
            CancelDurationManualEditCommand = new RelayCommand(param => CancelDurationManualEdit());
            ResetTimerComamnd = new RelayCommand(param => ResetTimer(), param => ResetTimerCanExecute());
        }

        #endregion

        #region [R2] Private methods

        #region [R3] env event handlers
        /// <summary>
        /// Shows the failed operation's exception message in a modal error box.
        /// </summary>
        private void DataProvider_OperationFailed(object sender, OperationFailedEventArgs e)
        {
            DialogService.ShowMessageBox(this, e.ExceptionObject.Message, "Timer", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        private void TimerSettingsProvider_ExpandTimerWindowOnClickChanged(object sender, EventArgs e)
        {
            ExpandTimerWindowOnClick = TimerSettingsProvider.ExpandTimerWindowOnClick;
        }

        private void TimerSettingsProvider_TopMostChanged(object sender, EventArgs e)
        {
            Topmost = TimerSettingsProvider.Topmost;
        }

        private void TimerModeChangedProvider_TimerModeChanged(object sender, EventArgs e)
        {
            IsFromToMode = TimerSettingsProvider.TimerMode == TimerMode.FromTo;
        }       

        /// <summary>
        /// Cancel sets IsDiscard, matching the prompt's wording that Cancel discards the idle time;
        /// OK leaves the flag false.
        /// </summary>
        private void Timer_IdleTimeElapsed(object sender, IdleTimeElapsedEventArgs e)
        {
            if (DialogService.ShowMessageBox(this, String.Format("This computer has been idle for at least {0} minutes.  Click OK to add the idle time to the total time measured for the task, or Cancel to discard it.", e.IdleTime), "Timer", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                e.IsDiscard = true;
            }
        }
        
        /// <summary>
        /// Runs every 3 s off the UI thread. In From-To mode it moves the From upper bound to now
        /// and, while stopped, keeps a start time less than a minute old pinned to now. For
        /// example, ActualFrom 10:00:00 checked at 10:00:45 gives 45000 ms &lt; 60000, so it
        /// becomes 10:00:45, while a start picked further back is left alone.
        /// </summary>
        private void CurrentTimeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (IsFromToMode)
            {
                MaxFromTime = DateTime.Now;
                if (!Timer.TimeCounter.IsStarted)
                {
                    if ((DateTime.Now-ActualFrom).TotalMilliseconds < 60000)
                    {
                        ActualFrom = DateTime.Now;
                    }
                }
            }
        }
        #endregion

        #region [R3] Timer
        /// <summary>
        /// One timer per mode, created once with handlers attached once; switching mode reuses the
        /// same instance and whatever state it holds.
        /// </summary>
        private Dictionary<TimerMode, TimerBase> TimerTypes { get; set; }

        /// <summary>
        /// Both timers share the TimeChanged and idle-time handlers but get different
        /// NewTimelogStarted handlers: Duration clears the description, while FromTo moves the
        /// start to now.
        /// </summary>
        private void InitTimerTypes()
        {
            TimerTypes = new Dictionary<TimerMode, TimerBase>();
            var timerDuration = new TimerDuration(DataProvider, TimerSettingsProvider);
            timerDuration.TimeCounter.TimeChanged += TimeCounter_TimeChanged;
            timerDuration.NewTimelogStarted += TimerDuration_NewTimelogStarted;
            timerDuration.IdleTimeElapsed += Timer_IdleTimeElapsed;
            TimerTypes.Add(TimerMode.Duration, timerDuration);

            var timerFromTo = new TimerFromTo(DataProvider, TimerSettingsProvider);
            timerFromTo.TimeCounter.TimeChanged += TimeCounter_TimeChanged;
            timerFromTo.NewTimelogStarted += TimerFromTo_NewTimelogStarted;
            timerFromTo.IdleTimeElapsed += Timer_IdleTimeElapsed;            
            TimerTypes.Add(TimerMode.FromTo, timerFromTo);
        }

        /// <summary>
        /// A running timer is stopped first through StartStop, which saves the entry or resets if
        /// it is over the limit. The timer is then swapped and given the selected task, and the
        /// description and counter are cleared. ActualFrom is set last so From is written to the
        /// new timer.
        /// </summary>
        private void ChangeTimer(TimerMode timerMode)
        {
            if (Timer.TimeCounter.IsStarted)
            {
                StartStop();
            }

            Timer = TimerTypes[timerMode];
            Timer.Task = _selecetdTask;
            Description = string.Empty;
            // Writes through Timer, so it must follow the swap to zero the new timer rather than
            // the old one.
            ChangeActualTime(default(TimeSpan));
            ActualFrom = DateTime.Now;
        }
        #endregion
        #region [R3] Properties
        public ITimerDataProvider DataProvider { get; set; }
        public IShowTaskDetailsProvider ShowTaskDetailsProvider { get; set; }
        public ITimerSettingsProvider TimerSettingsProvider { get; set; }
        public IDialogService DialogService { get; set; }
        /// <summary>
        /// The active timer; only the constructor and ChangeTimer assign it.
        /// </summary>
        public TimerBase Timer { get; private set; }
        public bool MaximizeOnActivate { get; set; }
        public bool SupportTaskListRefresh { get; set; }

        public bool RefreshButtonVisible
        {
            get { return _refreshButtonVisible; }
            set
            {
                _refreshButtonVisible = value;
                OnPropertyChanged("RefreshButtonVisible");
            }
        }

        /// <summary>
        /// Each real change also sets the refresh button's visibility to the opposite value, so the
        /// button is hidden for the whole manual refresh.
        /// </summary>
        public bool ManualRefreshInProcess
        {
            get { return _manualRefreshInProcess; }
            set
            {
                if (_manualRefreshInProcess != value)
                {
                    _manualRefreshInProcess = value;
                    OnPropertyChanged("ManualRefreshInProcess");
                    RefreshButtonVisible = !value;
                }
            }
        }
        public ICommand RefreshTasksListCommand { get; set; }
    

        public bool ExpandTimerWindowOnClick
        {
            get { return _expandTimerWindowOnClick; }
            set
            {
                if (_expandTimerWindowOnClick != value)
                {
                    _expandTimerWindowOnClick = value;
                    OnPropertyChanged("ExpandTimerWindowOnClick");
                }
            }
        }

        /// <summary>
        /// No backing field: the value lives in the settings provider, and the notification fires
        /// only when the provider's value actually changes.
        /// </summary>
        public bool Topmost
        {
            get { return TimerSettingsProvider.Topmost; }
            set
            {
                if (TimerSettingsProvider.Topmost != value)
                {
                    TimerSettingsProvider.Topmost = value;
                    OnPropertyChanged("Topmost");
                }
            }
        }

        public bool CanEditCurrentTime
        {
            get { return _canEditCurrentTime; }
            set
            {
                if (_canEditCurrentTime != value)
                {
                    _canEditCurrentTime = value;
                    OnPropertyChanged("CanEditCurrentTime");
                }
            }
        }

        public ICommand PinWindowCommand { get; set; }
        public ICommand UpdateTaskCollectionCommand { get; set; }
        public ICommand UpdateSelectionTextCommand { get; set; }
        public ICommand ApplyTasksFilterCommand { get; set; }
        public ICommand SelectionTextBoxTextChangedCommand { get; set; }
        public ICommand UpdateFavoriteTaskCommand { get; set; }
        public ICommand UpdateWatermarkVisibilityCommand { get; set; }
        public ICommand TaskDropDownOpenedCommand { get; set; }
        public ICommand TaskDropDownClosedCommand { get; set; }
        public ICommand WatermarkMouseLeftButtonUpCommand { get; set; }
        public ICommand SelectionTextChangedCommand { get; set; }
        public ICommand ShowTaskDetailsCommand { get; set; }

        /// <summary> Task, selected in the Comboxbox dropdown. </summary>
        public Task SelectedTask
        {
            get { return _selecetdTask; }
            set
            {
                // While LockTaskChange is set the assignment is dropped entirely, including the
                // timer task and visibility updates.
                if (!LockTaskChange)
                {
                    _selecetdTask = value;
                    // Keeps the active timer's task in step with the selection; ChangeTimer does
                    // the same for the other timer after a switch.
                    Timer.Task = _selecetdTask;
                    IsTaskButtonsVisible = _selecetdTask != null;
                    // Goes through ManualExecuteCommand, which asks CanExecute before running the
                    // command.
                    ManualExecuteCommand(UpdateWatermarkVisibilityCommand, null);
                    OnPropertyChanged("SelectedTask");
                }
            }
        }

        /// <summary> Sorted and filtered task list </summary>
        public ObservableCollection<Task> DisplayedTasks
        {
            get { return _displayedTasks; }
            set
            {
                _displayedTasks = value;
                OnPropertyChanged("DisplayedTasks");
            }
        }
        public bool IsAllTasksShowing
        {
            get { return _isAllTasksShowing; }
            set
            {
                if (_isAllTasksShowing != value)
                {
                    _isAllTasksShowing = value;
                    OnPropertyChanged("IsAllTasksShowing");
                }
            }
        }

        /// <summary> Value of the Text property of the TaskComboxBox.TextBox </summary>
        public string SelectionTextBoxText
        {
            get { return _selectionTextBoxText; }
            set
            {
                _selectionTextBoxText = value;
                OnPropertyChanged("SelectionTextBoxText");
            }
        }

        /// <summary> Task Favorit checkbox and task manage fields set visibility </summary>
        public bool IsTaskButtonsVisible
        {
            get { return _isTaskButtonsVisible; }
            set
            {
                _isTaskButtonsVisible = value;
                OnPropertyChanged("IsTaskButtonsVisible");
            }
        }

        /// <summary> Watermark layer visibility </summary>
        public bool IsTaskWatermarkVisible
        {
            get { return _isTaskWatermarkVisible; }
            set
            {
                _isTaskWatermarkVisible = value;
                OnPropertyChanged("IsTaskWatermarkVisible");
            }
        }

        public ICommand BeginDurationManualEditCommand { get; set; }
        public ICommand EndDurationManualEditCommand { get; set; }        
        public ICommand CancelDurationManualEditCommand { get; set; }

        public bool IsDurationOnEditMode
        {
            get { return _isDurationOnEditMode; }
            set
            {
                _isDurationOnEditMode = value;
                OnPropertyChanged("IsDurationOnEditMode");
            }
        }

        public TimeSpan EditingDuration
        {
            get { return _editingDuration; }
            set
            {
                if (_editingDuration != value)
                {                    
                    _editingDuration = value;
                    OnPropertyChanged("EditingDuration");
                }
            }
        }

        public TimeSpan ActualDuration
        {
            get { return _actualDuration; }
            set
            {
                _actualDuration = value;
                OnPropertyChanged("ActualDuration");
            }
        }

        public ICommand BeginFromManualEditCommand { get; set; }
        public ICommand EndFromManualEditCommand { get; set; }
        public ICommand CancelFromManualEditCommand { get; set; }

        public ICommand ResetTimerComamnd { get; set; }

        public DateTime EditingFrom { get; set; }
        public bool IsFromOnEditingMode { get; set; }

        public DateTime ActualFrom
        {
            get { return _actualFrom; }
            set
            {
                _actualFrom = value;
                // The displayed duration is the gap to now, cut to whole hours and minutes. For
                // example, From 08:15:40 with now 10:20:10 gives 2:04:30, shown as 2:04, and the
                // counter gets 7440 seconds. Only the Hours component is used, so a gap of 25:30
                // shows as 1:30.
                TimeSpan span = DateTime.Now - _actualFrom;
                ChangeActualTime(new TimeSpan(span.Hours, span.Minutes, 0));  
              
                Timer.From = _actualFrom;
                OnPropertyChanged("ActualFrom");
            }
        }

        public DateTime MaxFromTime
        {
            get { return _maxFromTime; }
            set
            {
                if (_maxFromTime != value)
                {
                    _maxFromTime = value;
                    OnPropertyChanged("MaxFromTime");
                }
            }
        }

        public ICommand StartStopCommand { get; set; }
        public ICommand StartFromDropDownCommand { get; set; }

        public bool IsStarted
        {
            get { return _isStarted; }
            set
            {
                _isStarted = value;
                OnPropertyChanged("IsStarted");
            }
        }

        public string Description
        {
            // Stored on the active timer, so after ChangeTimer swaps timers this reads the new
            // timer's description.
            get { return Timer.Description; }
            set
            {
                Timer.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public bool IsFromToMode
        {
            get { return _isFromToMode; }
            set
            {
                if (_isFromToMode != value)
                {
                    _isFromToMode = value;
                    OnPropertyChanged("IsFromToMode");
                    // Only a real change swaps timers; ChangeTimer stops any running timer first.
                    ChangeTimer(_isFromToMode ? TimerMode.FromTo : TimerMode.Duration);
                }
            }
        }
        #endregion

        #region [R3] Binded element event handlers
        /// <summary>
        /// Stops and saves any running timer before switching the selection, syncs the combo text,
        /// then calls StartStop again; this relies on StartStop toggling between start and stop.
        /// </summary>
        public void StartTask(Task task)
        {
            if (IsStarted)
            {
                StartStop();
            }
            SelectedTask = task;
            UpdateSelectionText();
            StartStop();
        }

        // Move to Windows as behavior
        private void PinWindow()
        {
            Topmost = !Topmost;
        }

        /// <summary>
        /// A null result from the provider leaves both lists untouched. The previous selection is
        /// found again by Id rather than by reference, so a fresh instance of the same task is
        /// reselected. Reselection is skipped while searching.
        /// </summary>
        private void UpdateTaskCollection()
        {
            Task lastSelectedTask = this.SelectedTask;
            List<Task> tasks = DataProvider.GetTasks();

            if (tasks != null)
            {
                // Update AllTask
                FillAllTasks(tasks);

                // Update DisplayedTask collection
                FillDisplayedTasks(AllTask);

                // Check the previously selected item and if it's valid set it as a selected.
                if(lastSelectedTask != null && !this.IsSearching)
                {
                    // If the task is no longer listed, FirstOrDefault yields null, which clears
                    // the selection and the timer's task.
                    this.SelectedTask = this.DisplayedTasks.Where(tt => tt.Id == lastSelectedTask.Id).FirstOrDefault();
                }
            }
        }

        private void UpdateSelectionText()
        {
            SelectionTextBoxText = SelectedTask != null ? SelectedTask.Name : string.Empty;
        }

        /// <summary>
        /// The parameter must be a Task; its current IsFavorite value is sent to the provider.
        /// </summary>
        private void UpdateFavoriteTask(object param)
        {
            Task loTask = (Task)param;
            DataProvider.UpdateFavoriteTask(loTask, loTask.IsFavorite);
        }

        private bool UpdateFavoriteTaskCanExecute()
        {
            return SelectedTask != null;
        }

        private void UpdateWatermarkVisibility()
        {                        
            // The watermark shows only when nothing is selected and the list has not been
            // expanded.
            IsTaskWatermarkVisible = SelectedTask == null && !IsAllTasksShowing;
        }

        private void UpdateTaskButtonsVisibility()
        {            
            IsTaskButtonsVisible = SelectedTask != null;
        }

        /// <summary>
        /// Every opening reloads the tasks from the provider before the list is shown.
        /// </summary>
        private void TaskDropDownOpened()
        {
            ManualExecuteCommand(UpdateTaskCollectionCommand, null);
            ManualExecuteCommand(UpdateWatermarkVisibilityCommand, null);
        }

        /// <summary>
        /// On close the text box is set back to the selected task's name (or empty), which discards
        /// any typed filter text.
        /// </summary>
        private void TaskDropDownClosed()
        {            
            ManualExecuteCommand(UpdateWatermarkVisibilityCommand, null);
            ManualExecuteCommand(UpdateSelectionTextCommand, null);            
            UpdateTaskButtonsVisibility();
        }

        private void WatermarkMouseLeftButtonUp()
        {            
            IsAllTasksShowing = true;
        }

        /// <summary>
        /// Typing hides the watermark and task buttons and marks the list as expanded before
        /// filtering; each flag is only written when it differs, which avoids redundant
        /// notifications.
        /// </summary>
        private void SelectionTextChanged(object param)
        {
            string filter = (string)param;
            if (IsTaskWatermarkVisible)
            {
                IsTaskWatermarkVisible = false;
            }
            if (IsTaskButtonsVisible)
            {
                IsTaskButtonsVisible = false;
            }
            if (!IsAllTasksShowing)
            {
                IsAllTasksShowing = true;
            }

            ApplySearchFilter(filter);
        }

        /// <summary>
        /// The text-changed command can run only while IsSearching is true.
        /// </summary>
        private bool SelectionTextChangedCanExecute(object param)
        {
            return IsSearching;
        }

        /// <summary>
        /// Passing by ref lets the details provider hand back an edited or different task; the
        /// result is applied only when the provider returns true.
        /// </summary>
        private void ShowTaskDetails()
        {
            Task task = SelectedTask;
            if (ShowTaskDetailsProvider.ShowTaskDetails(ref task))
            {
                SelectedTask = task;
                ManualExecuteCommand(UpdateSelectionTextCommand, null);
            }
        }

        private bool ShowTaskDetailsCanExecute()
        {
            return SelectedTask != null;
        }

        private void FillAllTasks(IEnumerable<Task> tasks)
        {
            AllTask.Clear();
            foreach (Task t in tasks)
            {
                AllTask.Add(t);
            }
        }

        /// <summary>
        /// Sorts favorites first, then tasks that have a today duration, then by customer, project
        /// and name. For example, a favorite with no time today still comes before a non-favorite
        /// that has time today. Each task's IsStarted flag is recomputed so only the running
        /// selected task is marked, which StartFromDropDownCanExecuted reads.
        /// </summary>
        private void FillDisplayedTasks(IEnumerable<Task> tasks)
        {
            // We need to sort IEnymerable inside the method to fix a rare (weird) item duplication issue.            

            var tasksFiltered = from task in tasks
                                orderby task.IsFavorite descending, task.TodayTaskDuration.HasValue descending, task.CustomerName, task.ProjectName, task.Name
                                select task;
            
            // Locks the selection so that changes pushed while the collection is empty or
            // half-filled do not reach SelectedTask.
            LockTaskChange = true;
            DisplayedTasks.Clear();
            foreach (Task t in tasksFiltered)
            {
                t.IsStarted = IsStarted && SelectedTask != null && SelectedTask.Id == t.Id;
                DisplayedTasks.Add(t);
            }

            LockTaskChange = false;            
        }

        /// <summary>
        /// Matches by Id: tasks missing from DisplayedTasks are appended at the end unsorted, and
        /// those absent from the filter are removed; tasks already present keep their order.
        /// </summary>
        private void MergeDisplayedTasks(IEnumerable<Task> filteredTasks)
        {
            List<Task> addedTask = filteredTasks.Where(tt1 => DisplayedTasks.FirstOrDefault(tt2 => tt1.Id == tt2.Id) == null).ToList<Task>();
            List<Task> removedTasks = DisplayedTasks.Where(tt=>filteredTasks.FirstOrDefault(tt1 => tt.Id == tt1.Id) == null).ToList<Task>();

            foreach (Task t in addedTask)
            {                
                DisplayedTasks.Add(t);
            }

            foreach (Task removedTask in removedTasks)
            {
                DisplayedTasks.Remove(DisplayedTasks.FirstOrDefault(tt => tt.Id == removedTask.Id));
            }
        }

        private void ApplySearchFilter(string filter)
        {
            var tasks = new List<Task>();
            // Splits on single spaces, so consecutive spaces give empty words; every task contains
            // the empty string, so these do not narrow the result.
            var searchWords = (filter ?? string.Empty).Split(' ');

            if (!string.IsNullOrEmpty(filter))
            {
                foreach (Task task in AllTask)
                {
                    if (FindWord(task, searchWords))
                    {
                        tasks.Add(task);
                    }
                }                
                // The result replaces DisplayedTasks through FillDisplayedTasks, so filtered lists
                // are sorted the same way as the full list.
                FillDisplayedTasks(tasks);
            }
            else
            {
                FillDisplayedTasks(AllTask);
            }            
        }

        /// <summary>
        /// Every word must appear, case-insensitively, in name, customer and project joined with no
        /// separator. For example, "acme rep" matches Name "Report" with customer "Acme". A word
        /// can also span two fields: "xed" matches Name "Fix" followed by customer "Ed".
        /// </summary>
        private bool FindWord(Task item, string[] searchCommandWords)
        {
            string itemConcatinateStr = (item.Name + item.CustomerName + item.ProjectName).ToLower();

            foreach (var word in searchCommandWords)
            {
                if (!itemConcatinateStr.Contains(word.ToLower()))
                {
                    return false;
                }
            }
            return true;
        }

        #region [R4] Duration commands
        private void StartStop()
        {
            if (Timer.TimeCounter.IsStarted)
            {
                // Compares elapsed minutes with 23:59:59, which is about 1439.98 minutes, with
                // Math.Abs making the direction irrelevant. A timer started exactly 24 hours ago
                // gives 1440, so it is not saved but reset through the reset command.
                if ((Math.Abs((Timer.TimeCounter.TimeStart - DateTime.Now).TotalMinutes) <= MaxAllowedDuration.TotalMinutes))
                {
                    Timer.Stop();
                }
                else
                {
                    DialogService.ShowMessageBox(this, "It is not allowed to save a time entry with a duration larger than 23:59. The timer will be reset.", "Timer", MessageBoxButton.OK, MessageBoxImage.Error);                    
                    ResetTimerComamnd.Execute(null);
                }
            }
            else
            {
                Timer.Start();
            }
            // In every path the flag is copied from the counter afterwards, so it reflects
            // whatever Stop, Start or the reset left.
            IsStarted = Timer.TimeCounter.IsStarted;
        }

        /// <summary>
        /// The parameter must be a Task. The list collapses after the pick, and the timer is
        /// started only if it is not already running; otherwise only the selected task changes.
        /// </summary>
        private void StartFromDropDown(object param)
        {
            Task loTask = (Task)param;
            SelectedTask = loTask;
            IsAllTasksShowing = false;

            if (!Timer.TimeCounter.IsStarted)
            {
                StartStop();
            }
        }

        /// <summary>
        /// Disables the drop-down start for the task that FillDisplayedTasks marked as running.
        /// </summary>
        private bool StartFromDropDownCanExecuted(object param)
        {
            Task loTask = (Task)param;
            return !loTask.IsStarted;
        }

        private void BeginDurationManualEdit()
        {
            // The guard stops a second begin from overwriting the snapshot taken at the first.
            if (!IsDurationOnEditMode)
            {
                IsDurationOnEditMode = true;
                EditingDuration = ActualDuration;

                _savedDuration = EditingDuration;
            }
        }

        private void EndDurationManualEdit()
        {
            if (IsDurationOnEditMode)
            {
                IsDurationOnEditMode = false;
                // Only hours and minutes are compared, so an edit that changes seconds alone is
                // not applied.
                if (_savedDuration.Hours != EditingDuration.Hours || _savedDuration.Minutes != EditingDuration.Minutes)
                {
                    ChangeActualTime(EditingDuration);                    
                    // Back-calculates the start from the new duration. For example, editing to
                    // 1:30 at 12:00 gives From 10:30, and the counter's TimeStart is moved there
                    // so later ticks count from it.
                    ActualFrom = DateTime.Now - ActualDuration;
                    Timer.TimeCounter.TimeStart = ActualFrom;
                }
            }
        }

        private void CancelDurationManualEdit()
        {
            // Leaves ActualDuration untouched, so the edited value is thrown away.
            IsDurationOnEditMode = false;
        }

        /// <summary>
        /// Clears the selection (which also clears the timer's task), the description and the combo
        /// text, and in From-To mode moves the From upper bound to now.
        /// </summary>
        private void ResetTimer()
        {
            Timer.ResetTimer();
            IsStarted = false;           
            SelectedTask = null;            
            Description = string.Empty;
            UpdateSelectionText();
            if (IsFromToMode)
            {
                MaxFromTime = DateTime.Now;
            }
            ManualExecuteCommand(UpdateWatermarkVisibilityCommand, null);
        }

        private bool ResetTimerCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Keeps the displayed duration and the counter's seconds in step; the cast truncates, so
        /// 1:30:45.9 becomes 5445.
        /// </summary>
        private void ChangeActualTime(TimeSpan time)
        {
            ActualDuration = time;
            Timer.TimeCounter.Duration = (int)ActualDuration.TotalSeconds;
        }

        private void TimerDuration_NewTimelogStarted(object sender, EventArgs e)
        {                        
            Description = string.Empty;
            Timer.TimeCounter.Duration = 0;
        }

        /// <summary>
        /// Setting ActualFrom to now also zeroes the displayed duration and writes the new start to
        /// the timer.
        /// </summary>
        private void TimerFromTo_NewTimelogStarted(object sender, EventArgs e)
        {                        
            ActualFrom = DateTime.Now;
            Timer.TimeCounter.Duration = 0;
        }

        /// <summary>
        /// The sender must be a TimeCounter. When the count equals exactly 23:59:59, the timer is
        /// restarted with the current task, except at the second the clock reads 23:59:59, when the
        /// empty branch skips the restart. The display is then updated with the count.
        /// </summary>
        private void TimeCounter_TimeChanged(object sender, EventArgs e)
        {
            TimeCounter timeCounter = (TimeCounter)sender;
            TimeSpan t = timeCounter.ConvertToTimeSpan();

            DateTime endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            DateTime currDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                             DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            if (currDate == endDate)
            {}
            else
                if (t == MaxAllowedDuration)
            {
                this.Timer.RestartTimerWithCurrentTask();
            }

            ActualDuration = t;
        }

        /// <summary>
        /// Stops the active timer, zeroes its counter and starts it again.
        /// </summary>
        private void RestartTask()
        {
            Timer.Stop();
            Timer.TimeCounter.Duration = 0;
            Timer.Start();
        }
        #endregion

        /// <summary>
        /// CanExecute is always asked with null, whatever parameter is later passed to Execute.
        /// </summary>
        private void ManualExecuteCommand(ICommand command, object param)
        {
            if (command.CanExecute(null))
            {
                command.Execute(param);
            }
        }
        #endregion
        #endregion

        #region [R2] Synchronous refresh timer logic        
      
        /// <summary>
        /// Set and cleared from the provider's auto-refresh events on the dispatcher. While it is
        /// true, a manual refresh only raises its flag and waits for the auto-refresh to finish
        /// before the list is rebuilt.
        /// </summary>
        private bool AutoRefreshInProgress
        {
            get;
            set;
        }

        /// <summary>
        /// If a manual refresh was pending, whether requested by the user or flagged at the start
        /// because the list was empty, the list is rebuilt from the provider and the flag cleared.
        /// </summary>
        private void dataProvider_AutoRefreshComplete(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                if (this.ManualRefreshInProcess)
                {
                    this.UpdateTaskCollection();
                    this.ManualRefreshInProcess = false;
                }
                AutoRefreshInProgress = false;
            });

            SafeThredingExecute(action);
        }

        private void dataProvider_AutoRefreshBegin(object sender, EventArgs e)
        {
            Action action = new Action(() =>
            {
                // With nothing displayed and no search running, the refresh is treated as manual
                // so the list is filled on completion and the refresh button is hidden meanwhile.
                if (DisplayedTasks.Count == 0 && !this.IsSearching)
                {
                    this.ManualRefreshInProcess = true;
                }
                AutoRefreshInProgress = true;
            });
            SafeThredingExecute(action);
        }

        private void RefreshTasksList()
        {
            CachingTaskTimerDataProvider provider = DataProvider as CachingTaskTimerDataProvider;
            if (provider != null)
            {
                // The flag is set before any work starts, which hides the refresh button
                // immediately.
                this.ManualRefreshInProcess = true;

                if (!AutoRefreshInProgress)
                {
                    RefreshTaskListInvoker invoker = new RefreshTaskListInvoker(ManuelRefreshTaskListImpl);
                    // Reloads the cache through the delegate's BeginInvoke, so it runs on a
                    // thread-pool thread and ManuelRefreshTaskListCallBack is called when it
                    // finishes.
                    IAsyncResult result = invoker.BeginInvoke(provider, new AsyncCallback(ManuelRefreshTaskListCallBack), null);
                }

            }
            else
            {
                throw new Exception("DataProvider must be of type CachingTaskTimerDataProvider");
            }
        }

        /// <summary>
        /// Declared so the reload can use the BeginInvoke and EndInvoke asynchronous delegate
        /// pattern.
        /// </summary>
        private delegate void RefreshTaskListInvoker(CachingTaskTimerDataProvider provider);

        private void ManuelRefreshTaskListImpl(CachingTaskTimerDataProvider provider)
        {
            provider.ReloadTasksCache();
        }

        private void ManuelRefreshTaskListCallBack(IAsyncResult result)
        {
            // The callback runs on the worker thread; the original delegate is recovered from the
            // AsyncResult because EndInvoke must be called on it.
            RefreshTaskListInvoker invoker = (RefreshTaskListInvoker)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            try
            {
                // EndInvoke rethrows any exception raised by ReloadTasksCache.
                invoker.EndInvoke(result);
            }
            catch (Exception ex)
            {
                // On failure the flag is cleared and the error shown on the dispatcher thread, and
                // the list is not rebuilt.
                SafeThredingExecute(new Action(() =>
                {
                    ManualRefreshInProcess = false;
                    DialogService.ShowMessageBox(this, ex.Message, "Timer", MessageBoxButton.OK, MessageBoxImage.Error);
                }));
                return;
            }

            Action action = new Action(() =>
            {
                UpdateTaskCollection();

                ManualRefreshInProcess = false;
            });

            SafeThredingExecute(action);
        }

        private void SafeThredingExecute(Action action)
        {
            // Invoke is synchronous: the calling thread waits until the action has run on the
            // dispatcher thread.
            CurrentDispatcher.Invoke(action);
        }        
        #endregion    
    }
}
