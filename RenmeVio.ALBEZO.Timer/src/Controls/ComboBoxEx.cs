using System.Windows.Controls;

namespace RenmeVio.ALBEZO.Timer.Controls
{
    /// <summary>
    /// The task drop-down of the timer window.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
    }
}
