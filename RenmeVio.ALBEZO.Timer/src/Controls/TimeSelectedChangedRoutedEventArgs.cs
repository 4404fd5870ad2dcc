using System.Windows;

namespace RenmeVio.ALBEZO.Timer.Controls
{
    /// <summary>
    /// Arguments of TimeSelectedChangedEventHandler.
    /// </summary>
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
    }
}
