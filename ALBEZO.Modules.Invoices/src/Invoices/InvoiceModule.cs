/*
 * Defines the invoices module, which the shell shows only for Pro and Trial versions and the
 * Manager role. The constructor upgrades stored settings and creates the quick-invoice command and
 * its toolbar button. It then builds one composite view with three panes: invoice, payments and
 * custom items. When the command runs, it collects billable time and expense entries that have not
 * been invoiced and passes them to InvoiceTimeLogs.ShowUnbilledData. If that call returns true,
 * the module navigates to the invoice pane. Resolve, called after modules load, turns off expense
 * handling when the Expenses module was skipped.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.ExportImportItemsOperation;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.Localization;
using ALBEZO.Modules.Invoices.Controls;
using ALBEZO.Modules.Invoices.Properties;
using Infragistics.Win.UltraWinToolbars;
using Rensatix.Windows.UI.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;


namespace ALBEZO.Modules.Invoices
{
    [InvoiceUsingAttribute]
    [SystemModuleSecurity(Roles.Manager)]
    [ModuleDescription("Invoices", CacheOptions.Never, "Invoices.png")]
    [SystemVersionSecurity(Versions.Pro)]
    [SystemVersionSecurity(Versions.Trial)]
    public class InvoiceModule : Module, IModuleOptions, IUpdateViewActions, IAddMenu, IModuleDependencyResolve, IExportItemsOperation
    {
        /// <summary>
        /// Kept as a field because Resolve must reach this pane after construction to remove its
        /// expense features.
        /// </summary>
        private InvoiceView _invoiceView;


        #region Properties
        /// <summary>
        /// Set true at the end of the constructor and cleared only by Resolve. It is passed to
        /// ShowUnbilledData so that dialog knows whether to handle expenses.
        /// </summary>
        private bool IsExpensesUsing { get; set; }

        private InvoiceModuleView _invoiceModuleView = null;
        #endregion

        /// <summary>
        /// Ctor.
        /// </summary>
        public InvoiceModule()
        {
            UpgradeInvoiceSettings();
            // The command must exist before InitializeMenuItems runs, because that method adds the
            // button to GenerateInvoicesCommand.CommandInstances and would throw on a null
            // command.
            GenerateInvoicesCommand = new Command("GenerateInvoices_InvoiceModule", OnCmdGenerateInvoicesCommand);
            GUIHelper.Manager.Commands.Add(GenerateInvoicesCommand);
            InitializeMenuItems();
            UpdateViewActions = new BaseModuleUpdateActions();

            // Invoice form
            _invoiceModuleView = new InvoiceModuleView();
            _invoiceModuleView.ButtonPanel.Visible = false;

            _invoiceView = new InvoiceView();
            // Panes are indexed in the order they are registered, so the invoice view is pane 0.
            // The generate command relies on this when it reads Panes[0].Name and calls ShowAt(0).
            _invoiceModuleView.RegisterPane(_invoiceView);

            var paymentsView = new PaymentsView();
            _invoiceModuleView.RegisterPane(paymentsView);

            // Custom items view
            var customItmesView = new CustomItemsView();
            _invoiceModuleView.RegisterPane(customItmesView);

            // Events are subscribed only when the shell already has a view manager. Otherwise this
            // step is skipped.
            if (Shell.ViewManager != null)
                Shell.ViewManager.SubscribeEvents(_invoiceModuleView);

            IsExpensesUsing = true;
        }

        private static string GetString(string name)
        {
            // Looks up the string for the InvoiceModule type, so captions come from this module's
            // localized resources.
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(InvoiceModule), name);
        }

        #region IAddMenu Members

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public Command GenerateInvoicesCommand { get; private set; }

        /// <summary>
        /// Initialize menu item
        /// </summary>
        private void InitializeMenuItems()
        {
            ToolBarItem = new ButtonTool("GenerateInvioce");
            ToolBarItem.SharedProps.AppearancesLarge.Appearance.Image = Resources.QuickInvoice1;
            ToolBarItem.SharedProps.Caption = GetString("QuickBillingMenuCaption");
            ToolBarItem.SharedProps.ToolTipText = GetString("QuickBillingMenuTooltip");

            // Adding the button as an instance of the command ties clicks on it to
            // OnCmdGenerateInvoicesCommand.
            GenerateInvoicesCommand.CommandInstances.Add(ToolBarItem);
            // The toolbar button is the only item this module adds. MenuToolItem and
            // ExtraMenuItems return null.
            AllItems = new ToolBase[] { ToolBarItem };
        }
        /// <summary>
        /// Shows the unbilled billable data and opens the invoices screen.
        /// </summary>
        private void OnCmdGenerateInvoicesCommand(Command cmd)
        {
            RunForProOnly(() =>
            {
                // Uninvoiced entries that are not billable are dropped here, so they never reach
                // the unbilled-data dialog.
                List<TimeEntry> uninvoicedTimeEntries = TimeEntryService.GetUninvoicedTimeLogs().Where(tt => tt.IsBillable).ToList();
                List<ExpenseEntry> uninvoicedExpenses = ExpenseEntryService.GetUninvoicedExpenses().Where(ee => ee.IsBillable).ToList();
                // When this returns false, the current screen is left unchanged.
                if (InvoiceTimeLogs.ShowUnbilledData(uninvoicedTimeEntries, uninvoicedExpenses, IsExpensesUsing, _invoiceModuleView))
                {
                    var currModule = Shell.NavigationManager.CurrentModule;
                    // With no current module, nothing is navigated or switched, even when the
                    // dialog returned true.
                    if (currModule != null)
                    {
                        string fromModuleLabel = currModule.Name;
                        string fromViewLabel = Shell.ViewManager.LastView.Name;
                        string toViewLabel = _invoiceModuleView.Panes[0].Name;
                        string toModuleLabel = "Invoices";
                        // The navigating event is raised only when leaving another module. From
                        // "Expenses" it fires; from "Invoices" it does not, but the pane switch
                        // below still runs.
                        if (fromModuleLabel.CompareTo(toModuleLabel) != 0)
                        {
                            NavigationHelper.RaiseNavigating(
                                new NavigationEventArgs(fromModuleLabel, toModuleLabel, fromViewLabel, toViewLabel, null, null));
                        }
                        if (_invoiceModuleView.ActivePaneIndex != 0)
                            _invoiceModuleView.ShowAt(0);
                    }
                }
            }
            );
        }
        #endregion

        #region IModule Members

        /// <summary>
        /// Handles the Login event of the <see cref="T:Rensatix.Windows.UI.Framework.Shell"/>.
        /// </summary>
        public override void OnLoad()
        {
            RunForProOnly(() =>
            {
                // Shows the pane that was active last time. It then records this view as LastView,
                // which the generate command reads as the source view name.
                _invoiceModuleView.ShowAt(_invoiceModuleView.ActivePaneIndex);
                Shell.ViewManager.LastView = _invoiceModuleView;
            }
            );

        }

        /// <summary>
        /// Handles the Logout event of the <see cref="T:Rensatix.Windows.UI.Framework.Shell"/>.
        /// </summary>
        public override void OnUnload()
        {
            // Runs for every version, unlike OnLoad, so the view is hidden even when it was never
            // shown.
            _invoiceModuleView.Hide();
        }

        #endregion

        /// <summary>
        /// Runs the action only when SecurityManager.IsProVersion() returns true. Otherwise it
        /// starts the UnavailableFunctionality process and the action is skipped.
        /// </summary>
        private void RunForProOnly(Action action)
        {
            if (SecurityManager.IsProVersion())
            {
                action();
            }
            else
            {
                var unavailableFunctionality = new UnavailableFunctionality();
                unavailableFunctionality.StartProcess();
            }
        }

        private void UpgradeInvoiceSettings()
        {
            // Upgrade copies values stored by an earlier version of the settings. The flag keeps
            // this from running again.
            if (!Settings.Default.SettingsUpgraded)
            {
                Settings.Default.Upgrade();
                Settings.Default.SettingsUpgraded = true;
            }
            if (File.Exists(Config.SettingsFilePath) && !Settings.Default.SettingsUpgradedFromOld)
            {
                // Assigning each value to itself marks it as explicitly set. The Save below then
                // writes it out instead of treating it as an untouched default.
                Settings.Default.Customization = Settings.Default.Customization;
                Settings.Default.CustomizationWndSettings = Settings.Default.CustomizationWndSettings;
                Settings.Default.InvoiceViewInvoiceGridSettings = Settings.Default.InvoiceViewInvoiceGridSettings;
                Settings.Default.ListOfInvoiceGridSettings = Settings.Default.ListOfInvoiceGridSettings;
                Settings.Default.LoadOnlyApprovedData = Settings.Default.LoadOnlyApprovedData;
                Settings.Default.MasterScreenWndSetting = Settings.Default.MasterScreenWndSetting;
                Settings.Default.ShowCompanuInfoAtActiovation = Settings.Default.ShowCompanuInfoAtActiovation;
                Settings.Default.Tax1 = Settings.Default.Tax1;
                Settings.Default.Tax2 = Settings.Default.Tax2;

                // This flag is set before Save, so the copy runs only once when the settings file
                // exists.
                Settings.Default.SettingsUpgradedFromOld = true;
                Settings.Default.Save();
            }
        }

        #region IExportItemsOperation Members

        public List<IGroupOperation> GetExportedOperations
        {
            get
            {
                // A new list is built on each read, holding one InvoiceTimeLogs operation labeled
                // "Create invoice".
                var operationList = new List<IGroupOperation>();

                var exportedOperation = new InvoiceTimeLogs();
                exportedOperation.Name = "Create invoice";
                operationList.Add(exportedOperation);

                return operationList;
            }
        }

        #endregion





        #region IModuleOptions Members

        public List<Type> ModuleOptionsPage
        {
            get
            {
                // Gives the option pages this module adds: company info, customization and taxes.
                return new List<Type>()
                    { 
                        typeof(Controls.SettingsPage.CompanyInfoPage),
                        typeof(Controls.SettingsPage.CustomizePage),
                        typeof(Controls.SettingsPage.TaxesPage) 
                    };
            }
        }

        #endregion

        #region IAddMenu Members

        public ToolBase MenuToolItem
        {
            get { return null; }
        }

        public ToolBase ToolBarItem { get; private set; }
        public ToolBase[] AllItems { get; private set; }

        public Dictionary<string, ToolBase> ExtraMenuItems
        {
            get { return null; }
        }

        #endregion

        #region IUpdateViewActions Members

        public IUpdateActions UpdateViewActions { get; private set; }

        #endregion

        #region IModuleDependencyResolve Members

        public void Resolve(List<ConfiguredModule> loadedModules, List<ConfiguredModule> skipedModules)
        {
            // Nothing changes unless Expenses is in the skipped list. In that case, expense
            // handling stays off for the rest of the module's life.
            if (skipedModules.Exists(cm => cm == ConfiguredModule.Expenses))
            {
                IsExpensesUsing = false;
                _invoiceView.ResolveExpensesModuleDependency();
            }
        }

        #endregion
    }
}
