/*
 * Plugs the report list into the shell as a module that owns one ReportsView, which is created
 * once in the constructor and reused. OnLoad shows the view and records it as the view manager's
 * last view, and OnUnload hides it. The create navigation item does the same show step and then
 * opens the report wizard. Resolve receives the loaded and skipped modules and turns off expenses
 * in the view when ExpensesCenter was skipped.
 */
using System.Collections.Generic;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Controls;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;

namespace ALBEZO.Modules
{
    [ModuleDescription("Reports", default(Rensatix.Windows.UI.Framework.CacheOptions), "Reports.png")]
    [SystemModuleSecurity(Roles.Employee)]
    [ReportsUsing]
    [SystemVersionSecurity(Versions.DOCUMENT)]
    [SystemModuleSecurity(Roles.Manager)]
    [SystemVersionSecurity(Versions.TSHEET)]
    public class Reports : Rensatix.Windows.UI.Framework.Module, IUpdateViewActions, IModuleDependencyResolve
    {
        private ReportsView _reportsView;

        public Reports()
        {
            UpdateViewActions = new BaseModuleUpdateActions();
            _reportsView = new ReportsView();

            // The view's events are subscribed only when the shell needs the key hook and a view
            // manager exists.
            if (Shell.IsKeyHookNeeded && Shell.ViewManager != null)
            {
                Shell.ViewManager.SubscribeEvents(_reportsView);
            }
        }

        #region public methods

        public override void OnLoad()
        {
            _reportsView.Show();
            Shell.ViewManager.LastView = _reportsView;
        }

        public override void OnUnload()
        {
            _reportsView.Hide();
        }

        #endregion

        #region public attributes

        [NavigationItem("/Reports", "CreateNew", "", "", false)]
        public void CreateReport()
        {
            _reportsView.Show();
            Shell.ViewManager.LastView = _reportsView;

            // CreateNewReport reads neither argument, so null is passed for both.
            _reportsView.CreateNewReport(null, null);
        }

        #endregion

        #region IUpdateView implementation

        /// <summary>
        /// Backing field for UpdateViewActions, set once in the constructor.
        /// </summary>
        private IUpdateActions myVar;
        /// <summary>
        /// Represents view UpdateAction
        /// </summary>
        public IUpdateActions UpdateViewActions
        {
            get { return myVar; }
            private set { myVar = value; }
        }

        #endregion

        #region IModuleDependencyResolve Members

        public void Resolve(List<ConfiguredModule> loadedModules, List<ConfiguredModule> skipedModules)
        {
            if (skipedModules.Exists(delegate(ConfiguredModule cm) { return cm == ConfiguredModule.ExpensesCenter; }))
            {
                _reportsView.DisableExpensesDependency();
            }
        }

        #endregion
    }
}
