/*
 * Wraps a view model's execute delegate and an optional predicate as an ICommand: CanExecute asks
 * the predicate, or answers true when none was given, and Execute passes the parameter on to the
 * execute delegate.
 */
using System;
using System.Windows.Input;

namespace RenmeVio.ALBEZO.Timer.ViewModel
{
    /// <summary>
    /// A command that runs the view model's delegates; WPF asks CanExecute again when its
    /// CommandManager suggests it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Subscribers go to the static CommandManager.RequerySuggested event, not to a field of
        /// this command, so the command itself never raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
