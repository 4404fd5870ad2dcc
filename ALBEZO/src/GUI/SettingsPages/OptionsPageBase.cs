using System.Windows.Forms;
using ALBEZO.Common.Properties;

namespace ALBEZO.GUI.SettingsPages
{
    /// <summary>
    /// A page of the Preferences dialog, filling the dialog's page area. LoadSettings fills it
    /// from the settings when it is shown; SaveSettings, on OK, stores it and then saves all
    /// settings.
    /// </summary>
    public class OptionsPageBase : UserControl
    {
        public OptionsPageBase()
        {
            Dock = DockStyle.Fill;
        }

        public virtual void LoadSettings()
        {
        }

        public virtual void SaveSettings()
        {
            AlbezoSettingsManager.SaveAllSettings();
        }

        /// <summary>
        /// Runs on Cancel for the pages that were opened: changes that cannot wait for OK.
        /// </summary>
        public virtual void SaveNonCancallableSettingsChanges()
        {
        }

        /// <summary>
        /// True when the saved changes take effect only after a restart.
        /// </summary>
        public virtual bool NeedApplicationRestart
        {
            get { return false; }
        }
    }
}
