/*
 * Base class for modules that expose a toolbar popup menu. Subclasses supply the key, caption,
 * icon and tools, and GetPopupMenu assembles them into a PopupMenuTool.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Rensatix.Windows.UI.Framework;
using System.Drawing;

namespace ALBEZO.Common
{
	public abstract class ModuleWithPopupSettings: Module
	{
		#region Protected methods

		public abstract ToolBase[] CreateTBManagerTools();

		protected abstract Bitmap PopupMenuIcon {get;}

		protected abstract string PopupMenuCaption {get;}

		protected abstract string PopupMenuKey {get;}

		protected abstract ToolBase[] CreatePopupMenuTools();

		#endregion

		#region Public methods

		/// <summary>
		/// Returns a popup menu to attach to toolbar (popup menu design-time analog)
		/// </summary>
		/// <returns></returns>
		public PopupMenuTool GetPopupMenu()
		{
			// Every call builds a new tool and a new Appearance, so each caller gets its own
			// instance.
			PopupMenuTool tool = new PopupMenuTool(PopupMenuKey);
			Appearance iconAppearance = new Appearance();
			iconAppearance.Image = PopupMenuIcon;
			tool.InstanceProps.AppearancesSmall.Appearance = iconAppearance;
			tool.SharedProps.Caption = PopupMenuCaption;
			// CreatePopupMenuTools runs again on every GetPopupMenu call.
			tool.Tools.AddRange(CreatePopupMenuTools());
			return tool;
		}

		#endregion
	}
}
