/*
 * Tab-set view for the invoices module that passes activation, deactivation, settings saving and
 * actions on to whichever pane is active. Picking a tab updates ActivePaneIndex and, if the new
 * pane implements IUpdateViewActions, asks it to refresh its action states. ShowAt chooses the
 * starting pane before the view is shown. Each action goes to the active pane first; three
 * add-entity actions then also run module-level helpers, and any other action goes to the base
 * view.
 */
using System;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Localization;
using ALBEZO.Modules.Invoices;

namespace ALBEZO.Modules
{
    class InvoiceModuleView: TabSetView
    {
        public InvoiceModuleView()
            : base()        
        {
            // Keeps the active pane in step with the tab the user clicks; see
            // TabSetControl_SelectedIndexChanged.
            this.TabSetControl.SelectedIndexChanged += new EventHandler(TabSetControl_SelectedIndexChanged);
        }
        
        public override void Activate()
        {
            base.Activate();

            if (this.ActivePane != null)
            {
                this.ActivePane.Activate();
            }
        }

        public override void ShowAt(int defaultTab)
        {
            // -1 means no preferred tab, so the first tab (index 0) is chosen.
            if (defaultTab == -1)
            {
                defaultTab = 0;
            }

            // With no panes there is nothing to select, so the view is shown without selecting a
            // pane.
            if (this.Panes.Count > 0)
            {
                SelectPane(defaultTab, false);
                this.ActivePaneIndex = defaultTab;
            }

            this.Show();
        }

        /// <summary>
        /// Cancel is passed by ref so the active pane can stop the switch; the base Deactivate is
        /// not called here.
        /// </summary>
        public override void Deactivate(ref bool Cancel)
        {
            if (this.ActivePane != null)
            {
                this.ActivePane.Deactivate(ref Cancel);
            }
        }

        public override void SaveSettings()
        {
            if (this.ActivePane != null)
                this.ActivePane.SaveSettings();
        }

        private void TabSetControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When no tab is selected, the active index and action states are left unchanged.
            if (TabSetControl.SelectedTab != null)
            {
                this.ActivePaneIndex = this.TabSetControl.SelectedIndex;
                UpdateActionsStatus(this.ActivePane);
            }
        }

        /// <summary>
        /// The pane's own handling always runs first; for the three add actions the matching
        /// AddEntityHelper call then runs as well.
        /// </summary>
        public override void PerformAction(object action)
        {
            if (this.ActivePane != null)
            {
                this.ActivePane.PerformAction(action);

                switch ((ALBEZO.Common.Actions)action)
                {
                    case ALBEZO.Common.Actions.AddCustomer:
                        {
                            ALBEZO.Controls.AddEntityHelper.AddCustomer();
                            break;
                        }
                    case ALBEZO.Common.Actions.AddProject:
                        {
                            ALBEZO.Controls.AddEntityHelper.AddProject();
                            break;
                        }
                    case ALBEZO.Common.Actions.AddTask:
                        {
                            ALBEZO.Controls.AddEntityHelper.AddTask();
                            break;
                        }
                    default:
                        {
                            base.PerformAction(action);
                            break;
                        }
                }
            }
            else
            {
                // Without an active pane every action, including the three add actions, goes only
                // to the base view.
                base.PerformAction(action);                
            }
        }

        private void UpdateActionsStatus(BaseView activeView)
        {
            // Panes that do not implement IUpdateViewActions are skipped.
            if (activeView is ALBEZO.Controls.IUpdateViewActions)
                ((ALBEZO.Controls.IUpdateViewActions)activeView).UpdateViewActions.UpdateActions();
        }
    }
}
