using System.Windows.Forms;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The group box of the modules' filter and info panels.
    /// </summary>
    public class GroupBoxPatch : GroupBox
    {
    }
}
