/*
 * Builds a plugin offering two menu commands, database restore and import of previous data, both
 * served by RestoreDBDialog. The constructor creates one Command per action, binds it to its
 * handler and registers it with GUIHelper.Manager. It then allocates the menu collections and
 * calls InitializeMenus, which makes a ButtonTool for each command and publishes it through
 * MenuToolItem, ExtraMenuItems and AllItems. Restore reuses one dialog in restore mode, while
 * import opens a new dialog in import mode on each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALBEZO.Common;
using System.Windows.Forms;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.GUI;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace ALBEZO.Plugins
{
	/// <summary>
	/// Восстановление резервной копии.
	/// </summary>
	[SystemVersionSecurity(Versions.Local)]
	[SystemModuleSecurity(Roles.Administrator)]
	public class Restore : IPluginWithMenu
	{
		/// <summary>
		/// One dialog lives as long as the plugin, and Process and the restore command show it each
		/// time, so whatever state it keeps carries over between showings.
		/// </summary>
		private RestoreDBDialog restoreForm = new RestoreDBDialog();
		private Command restoreDataBaseCommand;
		private Command importPreviousDataCommand;

#region Constructor

		///<summary>
		///Создание экземпляра класса <see cref="Restore"/>.	
		///</summary>
		public Restore()
		{
			// Puts the shared dialog in restore mode; the import command never touches this
			// instance.
			restoreForm.Import = false;
			RestoreDataBaseCommand = new Command("RestoreDataBase",
				new Command.ExecuteHandler(OnCmdRestoreDataBase));
			ImportPreviousDataCommand = new Command("ImportPreviousData",
				new Command.ExecuteHandler(OnCmdImportPreviousData));
			GUIHelper.Manager.Commands.Add(RestoreDataBaseCommand);
			GUIHelper.Manager.Commands.Add(ImportPreviousDataCommand);
			ExtraMenuItems = new Dictionary<string, ToolBase>();
			// Two slots: index 0 takes the restore button and index 1 the import button, both set
			// in InitializeMenus.
			AllItems = new ToolBase[2];
			
			// Must come last, since InitializeMenus dereferences both commands, AllItems and
			// ExtraMenuItems; any of them would still be null if this call moved earlier.
			InitializeMenus();
		}

#endregion

#region Interface members

		public object Image
		{
			get
			{
				return Properties.Resources.restore16;
			}
		}

		private static string GetString(
			string name)
		{
			return Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(Restore), name);
		}

		/// <summary>
		/// Имя модуля.
		/// </summary>
		public string Name
		{
			get { return "DBRestorePluginName"; }
		}

		public void Process()
		{
			restoreForm.ShowDialog();
		}

		/// <summary>
		/// Переопределение метода Object.ToString
		/// </summary>
		/// <returns>Имя модуля.</returns>
		public override string ToString()
		{
			return "DBRestore";
		}

		#endregion

		#region implemenmtation IAddMenu

		private Command RestoreDataBaseCommand
		{
			get
			{
				return restoreDataBaseCommand;
			}
			set
			{
				restoreDataBaseCommand = value;
			}

		}
		

		private Command ImportPreviousDataCommand
		{
			get
			{
				return importPreviousDataCommand;
			}
			set
			{
				importPreviousDataCommand = value;
			}
		}

		private void OnCmdRestoreDataBase(Command cmd)
		{
			Process();
		}

		private void OnCmdImportPreviousData(Command cmd)
		{
			// This local hides the field, so setting Import to true leaves the shared restore
			// dialog in restore mode.
			RestoreDBDialog restoreForm = new RestoreDBDialog();
			restoreForm.Import = true;
			restoreForm.ShowDialog();
		}
		

		#region implementation IAddMenu
		ToolBase menuToolItem;
		/// <summary>
		/// Элемент меню
		/// </summary>
		public ToolBase MenuToolItem
		{
			get { return menuToolItem; }
			private set { menuToolItem = value; }
		}

		public ToolBase ToolBarItem
		{
			// The plugin adds no toolbar button.
			get { return null; } 
		}

		ToolBase[] allItems;
		/// <summary>
		/// Массив всех меню
		/// </summary>
		public ToolBase[] AllItems
		{
			get { return allItems; }
			private set { allItems = value; }
		}

		Dictionary<string, ToolBase> extraMenuItems;
		/// <summary>
		/// Словарь нескольких меню в формате ключ - меню
		/// </summary>
		public Dictionary<string, ToolBase> ExtraMenuItems
		{
			get { return extraMenuItems; }
			private set { extraMenuItems = value; }
		}

		private void InitializeMenus()
		{
			Infragistics.Win.Appearance apperance = new Infragistics.Win.Appearance();
			apperance.Image = Properties.Resources.restore16;

			ButtonTool restoreDataBaseItem = new ButtonTool("restoreDataBaseItem");
			restoreDataBaseItem.SharedProps.AppearancesSmall.Appearance = apperance;
			restoreDataBaseItem.SharedProps.Caption = GetString("RestoreMenuCaption");
			RestoreDataBaseCommand.CommandInstances.Add(restoreDataBaseItem);
			// Only the restore button is the main menu item; the import button is exposed through
			// ExtraMenuItems instead.
			MenuToolItem = restoreDataBaseItem;
			AllItems.SetValue(restoreDataBaseItem, 0);

			apperance = new Infragistics.Win.Appearance();
			apperance.Image = Properties.Resources.restore16;

			ButtonTool importPreviousDataItem = new ButtonTool("ImportPreviousDataItem");
			importPreviousDataItem.SharedProps.AppearancesSmall.Appearance = apperance;
			importPreviousDataItem.SharedProps.Caption = GetString("ImportPreviousDataMenuCaption");
			ImportPreviousDataCommand.CommandInstances.Add(importPreviousDataItem);
			

			// Visibility is set once, from the user who is current when the plugin is constructed.
			ImportPreviousDataCommand.Visible = 
				NavigationHelper.CurrentUser.RoleId == BusinessLogic.Entities.Roles.Administrator;

			// Dictionary.Add throws on a duplicate key; the dictionary is new and this runs once
			// per instance, so "File" is added only once.
			ExtraMenuItems.Add("File", importPreviousDataItem);
			AllItems.SetValue(importPreviousDataItem, 1);
		}
		#endregion
		#endregion
	}
}
