using System.Windows.Forms;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A note that explains the screen it is on; HelpText is the text shown.
    /// </summary>
    public class HelpLabel : Label
    {
        public string HelpText
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
