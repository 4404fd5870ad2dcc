using RalleLio.WPF.Controls;

namespace RenmeVio.ALBEZO.Timer.Controls
{
    /// <summary>
    /// The time editors of the timer window (From, current time): the WPF date editor, whose
    /// ValueChanging handler in MainWindow takes the sender as a DateTimeEditor.
    /// </summary>
    public class DateTimePicker : DateTimeEditor
    {
    }
}
