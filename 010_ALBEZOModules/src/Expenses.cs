using ALBEZO.Localization;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Modules
{
    [ModuleDescription("Expenses", CacheOptions.None, "expenses.png")]
    [SystemModuleSecurity(Roles.Supervisor)]
    [SystemModuleSecurity(Roles.User)]
    [SystemVersionSecurity(Versions.Professional)]
    [SystemVersionSecurity(Versions.Essential)]
    public class Expenses : Module
    {
        private ALBEZO.Modules.ExpensesView expensesView;

        public Expenses()
        {
            expensesView = new ALBEZO.Modules.ExpensesView();

            // The null check lets the module be constructed when no shell view manager exists; the
            // view is then never subscribed to its events.
            if (Rensatix.Windows.UI.Framework.Shell.ViewManager != null)
            {
                Rensatix.Windows.UI.Framework.Shell.ViewManager.SubscribeEvents(expensesView);
            }
        }


        public override void OnLoad()
        {
            expensesView.Show();
            // Unlike the constructor, this assumes the view manager is set once the module loads.
            Rensatix.Windows.UI.Framework.Shell.ViewManager.LastView = expensesView;
        }

        public override void OnUnload()
        {
            // The view is hidden, not disposed, so a later load shows the same instance.
            expensesView.Hide();
        }
    }
}
