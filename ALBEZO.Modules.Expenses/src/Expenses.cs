/*
 * Builds the expenses screen as a shell module. The constructor creates one expenses view and, if
 * the shell's view manager already exists, subscribes it to the manager's events. OnLoad shows
 * that view and records it as the manager's last view, and OnUnload hides it. Resolve lets the
 * view drop its invoice-related parts when the invoice module is skipped. The attribute gates
 * loading on a functional setting and declares the dependency on the invoice module.
 */
using ALBEZO.Localization;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using System.Collections.Generic;
using ALBEZO.Common.FunctionalConfiguration;

namespace ALBEZO.Modules
{
    [ModuleDescription("Expenses", CacheOptions.None, "expenses.png")]
    [SystemModuleSecurity(Roles.Supervisor)]
    [SystemModuleSecurity(Roles.User)]
    [SystemVersionSecurity(Versions.Professional)]
    [SystemVersionSecurity(Versions.Essential)]
    [ExpensesUsing]
    public class ExpensesModule : Module, IModuleDependencyResolve
    {
        /// <summary>
        /// One view instance is created per module and reused across every load and unload cycle.
        /// </summary>
        private ALBEZO.Modules.ExpensesView expensesView;

        public ExpensesModule()
        {
            expensesView = new ALBEZO.Modules.ExpensesView();

            // Without a manager, the view is never subscribed. OnLoad still uses the manager
            // without this check.
            if (Rensatix.Windows.UI.Framework.Shell.ViewManager != null)
            {
                Rensatix.Windows.UI.Framework.Shell.ViewManager.SubscribeEvents(expensesView);
            }
        }


        public override void OnLoad()
        {
            expensesView.Show();
            Rensatix.Windows.UI.Framework.Shell.ViewManager.LastView = expensesView;
        }

        public override void OnUnload()
        {
            expensesView.Hide();
        }

        #region IModuleDependencyResolve Members

        public void Resolve(List<ConfiguredModule> loadedModules, List<ConfiguredModule> skipedModules)
        {
            // Without the invoice module the view drops its invoiced filter and column.
            if (skipedModules.Exists(cm => cm == ConfiguredModule.Invoice))
            {
                expensesView.ResolveInvoiceModuleDependency();
            }
        }

        #endregion
    }

    /// <summary>
    /// Loads the module only when expenses are used (the setup wizard's "Enable Expenses",
    /// Preferences); the invoice and report modules leave out their expense parts when it is
    /// skipped.
    /// </summary>
    class ExpensesUsingAttribute : ModuleFunctionalUsingAttribute
    {
        public override bool IsUsing
        {
            // Read through on every access, so a changed setting is seen the next time the flag is
            // queried.
            get { return FunctionalUsingManager.IsExpensesUsing; }
        }

        public override ConfiguredModule ConfiguredModule
        {
            get { return ConfiguredModule.Expenses; }
        }

        public override List<ConfiguredModule> DependentOnModules
        {
            // A new list is returned on each access, so a caller that changes it affects no other
            // caller.
            get { return new List<ConfiguredModule>() { ConfiguredModule.Invoice }; }
        }
    }
}
