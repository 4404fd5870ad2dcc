using System;
using System.Collections;
using Infragistics.Win.UltraWinToolbars;

namespace ALBEZO.GUI
{	
	/// <summary>
	/// CommandExecutor is a base class for all kind of executors.  
	/// </summary>
	public abstract class CommandExecutor 
	{
		/// <summary>
		/// Keys are toolbar tool objects and values their commands. Hashtable.Add throws on a
		/// duplicate key, so each tool can be registered only once.
		/// </summary>
		protected Hashtable hashInstances = new Hashtable();
		/// <summary>
		/// Returns null for an item that was never registered.
		/// </summary>
		protected Command GetCommandForInstance(object item) { return (hashInstances[item] as Command); }

		#region Overridable

		/// <summary>
		/// Is called when instance of executor was added
		/// </summary>
		public virtual void InstanceAdded (object item, Command cmd)
		{ hashInstances.Add(item, cmd); }

		#endregion

		#region Abstract

		/// <summary>
		/// Is called when user have to enable or disable command
		/// </summary>
		/// <param name="bEnable">False means disable, true - enable.</param>
		public abstract void Enable(object item, bool bEnable);

		/// <summary>
		/// Is called when command must be checked
		/// </summary>
		/// <param name="bCheck">False means uncheck, true - check.</param>
		public abstract void Check(object item, bool bCheck);

		#endregion

	}  //CommandExecutor

	/// <summary>
	/// ToolbarCommandExecutor handles all commands which are added with 
	/// toolbar buttons.
	/// </summary>
	public class ToolbarCommandExecutor : CommandExecutor
	{

		public override void InstanceAdded(object item, Command cmd)
		{
			ButtonTool tool = (ButtonTool)item;

			// Event handler must be added only ones
			tool.ToolClick -= new ToolClickEventHandler(toolbar_ButtonClick);
			tool.ToolClick += new ToolClickEventHandler(toolbar_ButtonClick);

			// This throws for a tool that is already registered, after the click handler has been
			// attached.
			base.InstanceAdded(item, cmd);
		}

		public override void Enable(object item, bool bEnable)
		{
			ButtonTool button = (ButtonTool)item;
			// SharedProps applies to every instance of this tool on all toolbars.
			button.SharedProps.Enabled = bEnable;
		}

		public override void Check(object item, bool bCheck)
		{
			// no check in 'push_button'
		}

		private void toolbar_ButtonClick(object sender, ToolClickEventArgs args)
		{
			string key = args.Tool.Key;
			int nMenuCmd = args.Tool.Index;

			// Commands are registered against the tool in the manager's Tools collection, so the
			// lookup goes by key rather than using args.Tool directly.
			object tool = args.Tool.ToolbarsManager.Tools[key];

			Command cmd = GetCommandForInstance(tool);

			// There is no null check here, so every tool wired to this handler must have a
			// registered command.
			cmd.Execute();
		}
	}  //ToolbarCommandExecutor
}
