/*
 * Wraps a single ReportsView created once with the module and reused afterwards; loading shows it
 * and records it as the view manager's last view, unloading only hides it, and the create-new
 * navigation item shows it the same way before starting a new report.
 */
#pragma warning disable 1591

namespace ALBEZO.Modules
{
    using System.Windows.Forms;

    using Rensatix.Windows.UI.Framework;

    using ALBEZO.Common.Security;
    using ALBEZO.BusinessLogic.Entities;
    using Common;

    #region Modules

    [SystemModuleSecurity(Roles.ReportsUsuario)]
	[SystemModuleSecurity(Roles.ReportsAdministrador)]
    [SystemVersionSecurity(Versions.Basica)]
	[SystemVersionSecurity(Versions.Completa)]
	[ModuleDescription("Reports", CacheOptions.AlwaysInCache, "Reports.png")]

    public class Reports : Rensatix.Windows.UI.Framework.Module
    {
        private ReportsView rv;

        public Reports()
        {
            rv = new ReportsView();
            
            // Subscribes the view to view-manager events only when a key hook is needed and a view
            // manager exists.
            if (Shell.IsKeyHookNeeded && Shell.ViewManager != null)
                Shell.ViewManager.SubscribeEvents(rv);
        }
        
        public override void OnLoad()
        {
            rv.Show();
            Shell.ViewManager.LastView = rv;
        }

        public override void OnUnload()
        {
            rv.Hide();
        }

		[NavigationItem("/Reports", "CreateNew", "", "", false)]
		public void CreateReport()
		{
			rv.Show();
			Shell.ViewManager.LastView = rv;

			// Runs after the view is shown and recorded as the last view, passing null for both
			// arguments.
			rv.CreateNewReport(null, null);
		}
	}
	#endregion
}

#pragma warning restore 1591
