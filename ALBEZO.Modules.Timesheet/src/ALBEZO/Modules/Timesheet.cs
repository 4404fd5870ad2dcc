/*
 * Builds and runs the timesheet module's screen. The constructor puts together a view tree: a task
 * tree and a table view both sit under one timesheet view. It also links the tree's nodes to entry
 * panes and restores the tree's saved width. OnLoad and OnUnload then show and hide that one root
 * view. Resizing the tree writes its width back to the same config setting.
 */
using System;
using System.Diagnostics;

using Rensatix.Windows.UI.Framework;

using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.HelperForms;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.DataFacade.AccessProvider;

namespace ALBEZO.Modules
{
	/// <summary>
	/// Visible only to timesheet users or system admins, and only in the Albezo and AlbezoTeam versions;
	/// the module description names the shadow icon and factory caching.
	/// </summary>
	[SystemModuleSecurity(Roles.TimesheetUser), 
	SystemModuleSecurity(Roles.SystemAdmin),
	SystemVersionSecurity(Versions.Albezo),
	SystemVersionSecurity(Versions.AlbezoTeam),
	ModuleDescription("Timesheet", CacheOptions.Factory, "timesheet_shadow.png")]
	public class Timesheet : Module
	{
		/// <summary>
		/// Looks up localized text keyed by the Timesheet type, used here for both view captions.
		/// </summary>
		static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(Timesheet), name);
		}

		/// <summary>
		/// Root view, created in the constructor, so it exists before OnLoad or OnUnload can touch
		/// it.
		/// </summary>
		private TimesheetView	tsv;

		public Timesheet()
		{
			EmptyTaskView			etv			= new EmptyTaskView();
			TaskTimeEntryView		ttev		= new TaskTimeEntryView();
			TimeEntryView			tev			= new TimeEntryView();
			tev.Caption	= GetString("TableView");

			tsv				= new TimesheetView();
			tsv.StateBehavior	= StateBehavior.Child;

			ObjectsTreeView taskTree	= new ObjectsTreeView();
			taskTree.Caption			= GetString("TreeView");
			taskTree.StateBehavior	= StateBehavior.Child;
			taskTree.NavigationTree.HideSelection	= false;

			// One EmptyTaskView instance serves the null key, Customer and Project, while Task
			// gets its own entry pane.
			taskTree.RegisterPane(etv, null);
			taskTree.RegisterPane(etv, typeof(Customer));
			taskTree.RegisterPane(etv, typeof(Project));
			taskTree.RegisterPane(ttev, typeof(Task));

			tsv.RegisterPane(taskTree);
			tsv.RegisterPane(tev);

			// The saved width is applied before the Resize handler is attached, so restoring it
			// doesn't fire a write back to config.
			taskTree.NavigationTree.Width	= Config.Instance.MainSettings.TaskTree;
			taskTree.NavigationTree.Resize	+= new EventHandler(NavigationTree_Resize);

			//Konfigurace zaznamu na obrazovce podle konfigurace klavesnice
			if (Shell.IsKeyHookNeeded && Shell.ViewManager != null)
			{
				Shell.ViewManager.SubscribeEvents(etv);
				Shell.ViewManager.SubscribeEvents(tsv);
				Shell.ViewManager.SubscribeEvents(ttev);
			}

			Trace.WriteLineIf(ALBEZO.Common.LogHelper.BoolSwitch.Enabled, string.Format("Timesheet .ctor : module Timesheet created."));
		}

		public override void OnLoad()
		{
			// Reopens whichever pane index the view reports as active, so a reload returns to the
			// pane last used.
			tsv.ShowAt(tsv.ActivePaneIndex);
			Shell.ViewManager.LastView			= tsv;

			Trace.WriteLineIf(ALBEZO.Common.LogHelper.BoolSwitch.Enabled, string.Format("Timesheet module, OnLoad(), ActivePaneIndex {0}", tsv.ActivePaneIndex));
		}

		public override void OnUnload()
		{
			tsv.Hide();
			Trace.WriteLineIf(ALBEZO.Common.LogHelper.BoolSwitch.Enabled, string.Format("Timesheet module, OnUnload()"));
		}

		private void NavigationTree_Resize(object sender, EventArgs e)
		{
			// The cast relies on this handler being attached only to the task tree's
			// NavigationTree.
			Config.Instance.MainSettings.TaskTree = ((System.Windows.Forms.TreeView)sender).Width;
		}
	}
}
