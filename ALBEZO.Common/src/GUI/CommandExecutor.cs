/*
 * Keeps a table from UI items to their Command; subclasses register items through InstanceAdded,
 * look them up later, and decide how an item is enabled, checked or shown.
 */
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace ALBEZO.Common.GUI
{
	/// <summary>
	/// Summary description for CommandExecutor.
	/// </summary>
	public abstract class CommandExecutor
	{
		// Methods
        public abstract void Enable(object item, bool bEnable);
		public abstract void Check(object item, bool bCheck);
        public abstract void Visible(object item, bool Visible);

        public virtual void InstanceAdded(object item, Command cmd)
        {
            // Registering the same item twice throws.
            hashInstances.Add(item, cmd);
        }

        protected Command GetCommandForInstance(object item)
        {
            // Gives null for an item never registered.
            return hashInstances[item] as Command;
        }

		// Fields
		protected Hashtable hashInstances = new Hashtable();
	}
}
