using System.Windows;

namespace RenmeVio.ALBEZO.Timer.Components
{
    /// <summary>
    /// Lets the view model ask the user through a message box without knowing the window.
    /// </summary>
    public interface IDialogService
    {
        MessageBoxResult ShowMessageBox(object viewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
    }

    /// <summary>
    /// Shows the message boxes over the timer window.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly Window owner;

        public DialogService(Window owner)
        {
            this.owner = owner;
        }

        public MessageBoxResult ShowMessageBox(object viewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(this.owner, messageBoxText, caption, button, icon);
        }
    }
}
