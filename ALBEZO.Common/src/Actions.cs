namespace ALBEZO.Common
{
    /// <summary>
    /// ALBEZO supports commands like Save, Cancel, Add, Delete.
    /// </summary>
    public enum Actions
    {
        /// <summary>
        /// Save Entity
        /// </summary>
        SaveEntity,
        /// <summary>
        /// Cancel Entity
        /// </summary>
        CancelEntity,
        /// <summary>
        /// Add Customer
        /// </summary>
        AddCustomer,
        /// <summary>
        /// Delete Customer
        /// </summary>
        DeleteCustomer,
        /// <summary>
        /// Add Project
        /// </summary>
        AddProject,
        /// <summary>
        /// Delete Project
        /// </summary>
        DeleteProject,
        /// <summary>
        /// Add Task
        /// </summary>
        AddTask,
        /// <summary>
        /// Delete Task
        /// </summary>
        DeleteTask,
        /// <summary>
        /// Show Quick Logger
        /// </summary>
        ShowQuickLogger,
        /// <summary>
        /// Add Time Entry
        /// </summary>
        AddTimeEntry,
        /// <summary>
        /// Delete Time Entry
        /// </summary>
        DeleteTimeEntry,
        /// <summary>
        /// Delete Expense Entry
        /// </summary>
        DeleteExpenseEntry,
        /// <summary>
        /// Database Import
        /// </summary>
        DBImport,
        /// <summary>
        /// Delete ToDo
        /// </summary>
        DeleteToDo,
        /// <summary>
        /// User Details
        /// </summary>
        UserDetails,
        /// <summary>
        /// Offline Help
        /// </summary>
        OfflineHelp,
        /// <summary>
        /// Show Tips
        /// </summary>
        ShowTips,
        /// <summary>
        /// Current page refresh
        /// </summary>
        Refresh,
        /// <summary>
        /// Show MultiTimer
        /// </summary>
        ShowMultiTimer,
        /// <summary>
        /// Create New Report
        /// </summary>
        CreateNewReport,
        /// <summary>
        /// Run Configuration Wizard.
        /// </summary>
        RunConfigurationWizard,
        /// <summary>
        /// Filters updated: reload the filters' lists
        /// </summary>
        FilterUpdated,
        /// <summary>
        /// Add or increase a budget
        /// </summary>
        AddOrIncreaseBudget,
        /// <summary>
        /// New invoice
        /// </summary>
        NEW_INVOICE,
        /// <summary>
        /// Delete view
        /// </summary>
        DeleteView,
        /// <summary>
        /// Copy
        /// </summary>
        Copy,
        /// <summary>
        /// Cut
        /// </summary>
        Cut,
        /// <summary>
        /// Paste
        /// </summary>
        Paste,
        /// <summary>
        /// Clear format
        /// </summary>
        ClearFormat,
        /// <summary>
        /// Formatting
        /// </summary>
        Formatting,
        /// <summary>
        /// Increment
        /// </summary>
        Increment,
        /// <summary>
        /// Decrement
        /// </summary>
        Decrement,
        /// <summary>
        /// Clone
        /// </summary>
        Clone,
        /// <summary>
        /// Start the timer
        /// </summary>
        TimerStart,
        /// <summary>
        /// Pause the timer
        /// </summary>
        TimerPause,
        /// <summary>
        /// Stop the timer
        /// </summary>
        TimerStop,
    }
}
