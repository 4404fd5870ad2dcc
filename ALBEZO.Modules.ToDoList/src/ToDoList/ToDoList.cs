/*
 * Builds one to-do list view per module and reuses it: the constructor creates it and hooks it to
 * the shell's view manager, loading shows it and makes it the last view, and unloading hides it.
 */
using System.Xml.Serialization;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using Rensatix.Windows.UI.Framework;

namespace ALBEZO.Modules.ToDoList
{
    [SystemModuleSecurity(Roles.SuperUser)]
    [SystemModuleSecurity(Roles.User)]
    [SystemVersionSecurity(Versions.ACS360)]
    [SystemVersionSecurity(Versions.TTO)]
    [ModuleDescription("ToDoList", CacheOptions.AlwaysLoad, "ToDoList.png")]
    public class ToDoList:Module
    {
        private ToDoListView tdListView;
        public ToDoList()
        {
            
            tdListView = new ToDoListView();
            // Subscription is skipped when no view manager exists yet.
            if (Shell.ViewManager != null)
                Shell.ViewManager.SubscribeEvents(tdListView);
        }

        public override void OnLoad()
        {
            tdListView.Show();
            Shell.ViewManager.LastView = tdListView;
        }
        public override void OnUnload()
        {
            // Only hidden, so the next OnLoad shows the same view.
            tdListView.Hide();
        }
    }
}
