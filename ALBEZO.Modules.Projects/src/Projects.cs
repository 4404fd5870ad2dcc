/*
 * Builds a navigation tree view whose detail area shows a different pane depending on the type of
 * the selected item: customers, projects, tasks, a default-data pane, or an empty pane registered
 * with no type. The constructor wires the panes and keeps the tree panel's width in settings.
 * OnLoad shows the view and records it as the shell's last view, and OnUnload hides it.
 */
using System;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Properties;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.Common.Security;

namespace ALBEZO.Modules
{
    [SystemVersionSecurity(ALBEZO.Common.Security.Versions.BASIC)]
    [SystemVersionSecurity(ALBEZO.Common.Security.Versions.UPGRADED)]
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemModuleSecurity(Roles.Normal)]
    [ModuleDescription("Projects", CacheOptions.Cache, "Projects.png")]
    [ModuleToolTip(ModuleToolTip = "Customers, Projects & Tasks")]
    public class Projects : Module, IUpdateViewActions
    {
        private ObjectsTreeView otv;
        private IUpdateActions uVA;

        public Projects()
        {
            EmptyView ev = new EmptyView();
            OnlyDefaultDataView oddv = new OnlyDefaultDataView();
            CustomerView cv = new CustomerView();
            // Only the tree view is marked SaveCache; every detail pane is NotSaveCache.
            cv.StateBehavior = StateBehavior.NotSaveCache;
            ProjectView pv = new ProjectView();
            pv.StateBehavior = StateBehavior.NotSaveCache;
            TaskView tv = new TaskView();
            tv.StateBehavior = StateBehavior.NotSaveCache;

            otv = new ObjectsTreeView();
            // The width is restored from settings here and written back on each resize, so the
            // tree keeps its last width.
            otv.NavigationTreePanel.Width = MainSettings.Default.ProjectTree;
            otv.StateBehavior = StateBehavior.SaveCache;
            otv.RegisterPane(ev, null);
            otv.RegisterPane(oddv, typeof(OnlyDefaultDataView));
            otv.RegisterPane(cv, typeof(Customer));
            otv.RegisterPane(pv, typeof(Project));
            otv.RegisterPane(tv, typeof(ALBEZO.BusinessLogic.Entities.Task));
            // Keeps the selected node highlighted when the tree loses focus.
            otv.NavigationTree.HideSelection = false;

            // Subscribes only when a key hook is needed and a view manager exists; the
            // default-data pane is never subscribed.
            if (Shell.IsKeyHookNeeded && Shell.ViewManager != null)
            {
                Shell.ViewManager.SubscribeEvents(ev);
                Shell.ViewManager.SubscribeEvents(cv);
                Shell.ViewManager.SubscribeEvents(pv);
                Shell.ViewManager.SubscribeEvents(tv);
                Shell.ViewManager.SubscribeEvents(otv);
            }
            otv.Load += new EventHandler(otv_Load);
            otv.NavigationTreePanel.Resize += new EventHandler(NavigationTree_Resize);
            this.UpdateViewActions = new BaseModuleUpdateActions();
        }

        private void otv_Load(object sender, EventArgs e)
        {

        }

        public override void OnLoad()
        {
            otv.Show();
            Shell.ViewManager.LastView = otv;
        }

        public override void OnUnload()
        {
            otv.Hide();
        }

        private void NavigationTree_Resize(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to NavigationTreePanel.Resize.
            MainSettings.Default.ProjectTree = ((Panel)sender).Width;
        }

        /// <summary>
        /// Assigned once in the constructor through the private setter.
        /// </summary>
        public IUpdateActions UpdateViewActions
        {
            get { return uVA; }
            private set { uVA = value; }
        }
    }
}
