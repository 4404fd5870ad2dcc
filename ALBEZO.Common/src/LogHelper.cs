/*
 * Holds one process-wide BooleanSwitch, which stays null until something assigns it.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace ALBEZO.Common
{
    public class LogHelper
    {
        private static BooleanSwitch boolSwitch = null;

        public static BooleanSwitch BoolSwitch
        {
            get { return LogHelper.boolSwitch; }
            set { LogHelper.boolSwitch = value; }
        }
    }
}
