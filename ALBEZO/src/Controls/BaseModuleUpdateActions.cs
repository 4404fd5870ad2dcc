using ALBEZO.Common;
using ALBEZO.Common.GUI;

namespace ALBEZO.Controls
{
    /// <summary>
    /// A module's actions: the entry commands its views show and enable for themselves start
    /// hidden and disabled; saving, which a view with nothing to save disables, is enabled again.
    /// </summary>
    public class BaseModuleUpdateActions : IUpdateActions
    {
        public void UpdateActions()
        {
            GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled = true;
            foreach (Actions action in new Actions[] { Actions.DeleteTimeEntry, Actions.DeleteExpenseEntry, Actions.DeleteToDo })
            {
                GUIHelper.Manager.Commands[action.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[action.ToString()].Visible = false;
            }
        }
    }
}
