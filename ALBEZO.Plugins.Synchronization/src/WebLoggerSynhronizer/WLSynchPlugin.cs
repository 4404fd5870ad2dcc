using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.Security;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// The WebLogger synchronization plug-in: its Tools item opens the sync dialog with the
    /// WebLogger pane. Used when the web access module is enabled (MainSettings.IsWebLoggerUsing).
    /// </summary>
    [SystemModuleSecurity(Roles.Administrator)]
    [WebLoggerUsing]
    public class WLSynchPlugin : SyncAdditionalInfo, IPlugin
    {
        /// <summary>
        /// The dialog is made once and reused by every Process call and by Image.
        /// </summary>
        private SyncroDialog _syncroDialog = new SyncroDialog();

        public string Name
        {
            get { return "WLSynchPluginName"; }
        }

        public object Image
        {
            get { return Properties.Resources.SyncIcon; }
        }

        /// <summary>
        /// Started from the menu: a manual synchronization.
        /// </summary>
        public void Process()
        {
            ProcessStartedType = SyncProcessStartedType.Manual;
            _syncroDialog.ProcessStartedType = _processStartedType;
            _syncroDialog.ShowDialog();
        }
    }

    /// <summary>
    /// WebLogger synchronization is used when the web access module is enabled.
    /// </summary>
    class WebLoggerUsingAttribute : SystemFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            get { return MainSettings.Default.IsWebLoggerUsing; }
        }
    }
}
