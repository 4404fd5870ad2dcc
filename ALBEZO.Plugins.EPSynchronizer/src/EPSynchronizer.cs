/*
 * Runs the plugin's synchronization dialog, but only when .NET Framework 3.0 or 3.5 is detected;
 * otherwise it offers to open a download page. The dialog is built once in the constructor around
 * an EPSyncPane and reused on every Process call. Before each showing, Process copies the start
 * type inherited from SyncAdditionalInfo onto the dialog. The Image property takes its picture
 * from that same dialog's icon.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;
using ALBEZO.Common.Security;
using ALBEZO.Plugins.EPSynchronizerNew;

namespace ALBEZO.Plugins
{
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemModuleSecurity(Roles.Operator)]
    [SystemVersionSecurity(Versions.Registered)]
    public class EPSynchronizer : SyncAdditionalInfo, IPlugin
    {

        #region Members
        
        /// <summary>
        /// Created in the constructor and never replaced, so every Process call shows the same
        /// dialog instance.
        /// </summary>
        SyncroDialog _synchronizerForm = null;
        
        #endregion

        #region Ctor

        public EPSynchronizer()
        {
            _synchronizerForm = new SyncroDialog(new ALBEZO.Plugins.Synchronization.EPSynchronizer.EPSyncPane());
        }

        #endregion

        #region Localization
        
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(EPSynchronizer), name);
        }

        #endregion

        #region IPlugin Members

        public void Process()
        {
            // Only versions 3.0 and 3.5 are checked, so a machine that reports neither of them
            // takes the else branch.
            if (FrameworkVersionDetection.IsInstalled(FrameworkVersion.Version30) ||
                FrameworkVersionDetection.IsInstalled(FrameworkVersion.Version35))
            {
                // Must be set before ShowDialog, because ShowDialog is modal and blocks until the
                // dialog closes.
                _synchronizerForm.ProcessStartedType = SyncAdditionalInfo._processStartedType;
                _synchronizerForm.ShowDialog();
            }
            else
            {
                // Only an OK answer opens the page; Cancel or closing the box ends Process with no
                // further action.
                if (MessageBox.Show("Synchronization with Easy Projects .NET requires that MS .NET Framework 3.0 be installed. Click OK to be directed to Microsoft's official download site. To exit, click Cancel.",
                    "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    Hepler.GoToWebPage("http://www.microsoft.com/downloads/details.aspx?FamilyID=10CC340B-F857-4A14-83F5-25634C3BF043&displaylang=en");
            }
        }

        public object Image
        {
            // Converts the dialog's icon to a new Bitmap on every read.
            get { return _synchronizerForm.Icon.ToBitmap(); }
        }

        public string Name
        {
            get { return "EPSynchPluginNameNew"; }
        }
        #endregion
    }
}
