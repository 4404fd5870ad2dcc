/*
 * Timesheet module that builds a TimesheetView hosting a daily logger pane and a time entry table
 * pane. It shows that view on load and hides it on unload. It passes time entry group operations
 * through to the table view. When the Invoice module is skipped, it tells the table view so it can
 * resolve that dependency. The class attributes gate the module by system version (Offline and
 * Online) and role (User and Manager). TimeSheetUsing declares that the module is in use and
 * depends on Invoice.
 */
using System.Text;
using Rensatix.Windows.UI.Framework;
using System.Collections.Generic;
using ALBEZO.Controls;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls.ExportImportItemsOperation;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Modules.Timesheet
{
    [ALBEZO.Common.Security.SystemVersionSecurity(Versions.Offline)]
    [ModuleDescription("Timesheet", CacheOptions.Static, "timesheet_shadow.png")]
    [TimeSheetUsing]
    [ALBEZO.Common.Security.SystemVersionSecurity(Versions.Online)]
    [SystemModuleSecurity(Roles.User)]
    [SystemModuleSecurity(Roles.Manager)]
    public class TimesheetModule : Module, IImportItemsOperation, IUpdateViewActions, IModuleDependencyResolve
    {
        private TimesheetView _tsv;
        private DailyLoggerView _dailyView;
        private readonly TimeEntryView _tev;

        /// <summary>
        /// Backing field for UpdateViewActions, set once in the constructor.
        /// </summary>
        IUpdateActions ce;

        /// <summary>
        /// Localized string looked up by this module's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(TimesheetModule), name);
        }

        public TimesheetModule()
        {
            UpdateViewActions = new BaseModuleUpdateActions();

            // This view is created only to be subscribed to the view manager's events below.
            EmptyView emptyTV = new EmptyView();

            _tev = new TimeEntryView();
            _tev.Caption = GetString("TableView");

            _dailyView = new DailyLoggerView();
            _dailyView.Caption = GetString("LoggerView");

            _tsv = new TimesheetView();
            // The timesheet view uses the SavingNoRestoring state behavior.
            _tsv.StateBehavior = StateBehavior.SavingNoRestoring;
            // Panes are registered daily logger first, then the table view.
            _tsv.RegisterPane(_dailyView);
            _tsv.RegisterPane(_tev);
            
            // Both views are subscribed only when a key hook is needed and a view manager exists.
            if (Shell.IsKeyHookNeeded && Shell.ViewManager != null)
            {
                Shell.ViewManager.SubscribeEvents(emptyTV);
                Shell.ViewManager.SubscribeEvents(_tsv);
            }
        }

        public override void OnLoad()
        {

            // Shows the timesheet at its active pane and records it as the view manager's last
            // view.
            _tsv.ShowAt(_tsv.ActivePaneIndex);
            Shell.ViewManager.LastView = _tsv;
        }

        public override void OnUnload()
        {
            _tsv.Hide();
        }

        #region IImportItemsOperation Members

        /// <summary>
        /// Delegates to the table view, which adds its operations to the caller's list.
        /// </summary>
        public void AddItemOperations(System.Collections.Generic.List<IGroupOperation> operations)
        {
            _tev.AddGroupOperations(operations);
        }

        public ItemType SupportedOperationsType
        {
            get { return ItemType.TimeEntry; }
        }

        #endregion

        #region IUpdateViewActions Members

        public IUpdateActions UpdateViewActions
        {
            get { return ce; }
            private set { ce = value; }
        }
        #endregion

        #region IModuleDependencyResolve Members

        public void Resolve(List<ConfiguredModule> loadedModules,  List<ConfiguredModule> skipedModules)
        {
            // Only the skipped list matters: the table view is told only when Invoice was skipped,
            // and the loaded list is not read.
            if (skipedModules.Exists(cm => cm == ConfiguredModule.Invoice))
            {
                _tev.ResolveInvoiceModuleDependency();
            }
        }

        #endregion
    }

    /// <summary>
    /// Marks the Timesheet module as always in use and lists Invoice as the module it depends on;
    /// each read returns a new list.
    /// </summary>
    class TimeSheetUsingAttribute : ModuleFunctionalUsingAttribute
    {
        #region ModuleFunctionalUsingAttribute Overrides
        public override bool IsUsing
        {
            get { return true; }
        }

        public override ConfiguredModule ConfiguredModule
        {
            get
            {
                return ConfiguredModule.Timesheet;
            }
        }

        public override List<ConfiguredModule> DependentOnModules
        {
            get
            {
                return new List<ConfiguredModule>()
                {
                    { ConfiguredModule.Invoice } 
                };
            }
        }
        #endregion
    }
}
