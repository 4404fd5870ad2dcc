/*
 * Contract for the view model behind a multi-task timer view. It receives its data, task details,
 * settings and dialog services through settable properties and exposes the TimerBase through a
 * getter only. Most interaction is surfaced as ICommand properties for binding, grouped around
 * task lookup and filtering, manual editing of the duration and start time, and starting or
 * stopping. Duration and start time each keep an editing value beside the actual one, with an
 * edit-mode flag and begin, end and cancel commands.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using RenmeVio.ALBEZO.Timer.Components;
using RenmeVio.ALBEZO.Timer.DataProvider;
using RenmeVio.ALBEZO.Timer.Model;

namespace RenmeVio.ALBEZO.Timer.ViewModel
{
    public interface IMultiTimerViewModel
    {
        ITimerDataProvider DataProvider { get; set; }
        IShowTaskDetailsProvider ShowTaskDetailsProvider { get; set; }
        ITimerSettingsProvider TimerSettingsProvider { get; set; }
        TimerBase Timer { get; }
        IDialogService DialogService { get; set; }
        bool MaximizeOnActivate { get; set; }

        #region Timer Behavior Settings

        bool ExpandTimerWindowOnClick { get; set; }

        bool Topmost { get; set; }

        #endregion

        bool CanEditCurrentTime { get; set; }

        ICommand PinWindowCommand { get; set; }

        bool SupportTaskListRefresh { get; set; }

        /// <summary> Determines whether manual refresh is in the process. </summary>
        bool ManualRefreshInProcess { get; set; }

        ICommand RefreshTasksListCommand { get; set; }
        ICommand UpdateTaskCollectionCommand { get; set; }
        ICommand UpdateFavoriteTaskCommand { get; set; }
        ICommand UpdateWatermarkVisibilityCommand { get; set; }
        ICommand TaskDropDownOpenedCommand { get; set; }
        ICommand TaskDropDownClosedCommand { get; set; }
        ICommand ApplyTasksFilterCommand { get; set; }
        ICommand SelectionTextBoxTextChangedCommand { get; set; }
        ICommand ShowTaskDetailsCommand { get; set; }
        
        bool IsSearching { get; set; }
        
        ObservableCollection<Task> DisplayedTasks { get; set; }
        ICommand UpdateSelectionTextCommand { get; set; }
        ICommand WatermarkMouseLeftButtonUpCommand { get; set; }
        ICommand SelectionTextChangedCommand { get; set; }
        Task SelectedTask { get; set; }
        bool IsAllTasksShowing { get; set; }
        string SelectionTextBoxText { get; set; }

        #region TaskButtons

        bool IsTaskButtonsVisible { get; set; }
        bool IsTaskWatermarkVisible { get; set; }

        #endregion

        
        #region Duration

        ICommand BeginDurationManualEditCommand { get; set; }
        ICommand EndDurationManualEditCommand { get; set; }
        ICommand CancelDurationManualEditCommand { get; set; }
        
        bool IsDurationOnEditMode { get; set; }
        /// <summary>
        /// Held apart from ActualDuration, so the end and cancel commands have two separate values
        /// to work with.
        /// </summary>
        TimeSpan EditingDuration { get; set; }
        TimeSpan ActualDuration { get; set; }
        
        #endregion

        #region From

        ICommand BeginFromManualEditCommand { get; set; }
        ICommand EndFromManualEditCommand { get; set; }
        ICommand CancelFromManualEditCommand { get; set; }
        ICommand ResetTimerComamnd { get; set; }
       
        DateTime EditingFrom { get; set; }
        DateTime ActualFrom { get; set; }
        /// <summary>
        /// Upper bound that applies to the start time while it is being edited.
        /// </summary>
        DateTime MaxFromTime { get; set; }
        bool IsFromOnEditingMode { get; set; }
        #endregion

        ICommand StartStopCommand { get; set; }
        ICommand StartFromDropDownCommand { get; set; }
        /// <summary>
        /// Method counterpart to the start commands, taking the task to start as an explicit
        /// argument.
        /// </summary>
        void StartTask(Task task);

        /// <summary>
        /// Getter only, so bindings can read the started state but cannot set it.
        /// </summary>
        bool IsStarted { get;}
        
        string Description { get; set; }

        bool IsFromToMode { get; set; }
    }
}
