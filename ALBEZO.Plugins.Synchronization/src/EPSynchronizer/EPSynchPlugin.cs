/*
 * Declares the EP synchronization plugin class, which is marked with two module security
 * attributes and one version security attribute. It exposes a display Name and an Image. The Image
 * is the icon of a newly created Form, converted to a bitmap on each read.
 */
using System.Windows.Forms;
using ALBEZO.Common.Security;
using ALBEZO.Plugins.Synchronization.EPSynchronizer;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    [SystemModuleSecurity(Roles.ModuleEasyTime)]
    [SystemModuleSecurity(Roles.ModuleEasyProjects)]
    [SystemVersionSecurity(Versions.Version2007)]
    public class EPSynchPlugin
    {
        public EPSynchPlugin()
        {
        }

        public object Image
        {
            // A new Form is created on every read just to take its icon.
            get { return new Form().Icon.ToBitmap(); }
        }

        public string Name
        {
            get { return "EPTestPlugin"; }
        }

        public void Process()
        {
        }
    }
}
