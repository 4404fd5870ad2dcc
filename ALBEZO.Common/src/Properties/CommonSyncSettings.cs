/*
 * Once the settings load, any TimeForm or TimeTo still at DateTime.MinValue is replaced with
 * today's date. This gives a first run a same-day range in place of year one.
 */
using System;
using System.Configuration;

namespace ALBEZO.Common.Properties
{
    public sealed partial class CommonSyncSettings
    {
        public CommonSyncSettings()
        {
            SettingsLoaded += new SettingsLoadedEventHandler(CommonSyncSettings_SettingsLoaded);
        }

        private void CommonSyncSettings_SettingsLoaded(object sender, SettingsLoadedEventArgs e)
        {
            if (TimeForm == DateTime.MinValue)
            {
                TimeForm = DateTime.Today;
            }
            if (TimeTo == DateTime.MinValue)
            {
                TimeTo = DateTime.Today;
            }
        }
    }
}
