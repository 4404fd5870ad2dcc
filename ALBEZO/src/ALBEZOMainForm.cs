using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.ExportImportItemsOperation;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.GUI.SettingsPages;
using ALBEZO.Localization;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The main window. It hosts the Rensatix modules of the config section "RensatixConfig": a
	/// button per module the user may use, the module's views on the landing panel, its tools in
	/// the menus and toolbar, its options pages; and it holds the commands that the modules and
	/// the tray menu name (one per Actions value, handed to the shown view).
	/// </summary>
	public class ALBEZOMainForm : Shell
	{
		public const string ConfigSectionName = "RensatixConfig";

		/// <summary>
		/// The plug-in assemblies in the program's folder (named by their namespace).
		/// </summary>
		public const string PluginFiles = "ALBEZO.Plugins.*.dll";

		private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
		private UltraToolbarsManager _tbrManager;
		private UltraToolbar _mainMenu;
		private UltraToolbar _toolBar;
		private Panel _landingPanel;
		private FlowLayoutPanel _modulesPanel;
		private readonly List<Type> _moduleOptionsPages = new List<Type>();
		private readonly List<ConfiguredModule> _loadedModules = new List<ConfiguredModule>();
		private readonly List<ConfiguredModule> _skipedModules = new List<ConfiguredModule>();

		/// <summary>
		/// The splash window, set by the Launcher (by reflection) before this form is made; it is
		/// closed once this form is shown.
		/// </summary>
		public static Form SplashScreen { get; set; }

		public static Label SplashScreenStatusLabel { get; set; }

		public ALBEZOMainForm()
		{
			InitializeComponent();
			InitializeCommands();
			Shell.ViewManager = new ViewManager(_landingPanel);
			Shell.NavigationManager = (NavigationManager)ConfigurationManager.GetSection(ConfigSectionName);
			LoadModules();
			LoadPlugins();
		}

		/// <summary>
		/// The option page types the loaded modules add (IModuleOptions).
		/// </summary>
		public List<Type> ModuleOptionsPages
		{
			get { return _moduleOptionsPages; }
		}

		private void InitializeComponent()
		{
			_landingPanel = new Panel();
			_landingPanel.Dock = DockStyle.Fill;
			_modulesPanel = new FlowLayoutPanel();
			_modulesPanel.Dock = DockStyle.Left;
			_modulesPanel.FlowDirection = FlowDirection.TopDown;
			_modulesPanel.Width = 140;
			Controls.Add(_landingPanel);
			Controls.Add(_modulesPanel);

			_tbrManager = new UltraToolbarsManager(components);
			_tbrManager.BeginInit();
			_tbrManager.DockWithinContainer = this;
			_mainMenu = new UltraToolbar("MainMenu");
			_mainMenu.IsMainMenuBar = true;
			_toolBar = new UltraToolbar("Command");
			_toolBar.DockedRow = 1;
			_tbrManager.Toolbars.AddRange(new UltraToolbar[] { _mainMenu, _toolBar });
			_mainMenu.Tools.AddRange(new ToolBase[] { NewMenu("File", "&File"), NewMenu("Tools", "&Tools"), NewMenu("Options", "&Options"), NewMenu("Help", "&Help") });
			_tbrManager.EndInit();

			Text = ApplicationInfo.EasyTimeTracking;
			Icon = (System.Drawing.Icon)new System.ComponentModel.ComponentResourceManager(typeof(ALBEZOMainForm)).GetObject("SysTrayIcon");
			ClientSize = new System.Drawing.Size(800, 560);
			Shown += delegate
			{
				if (SplashScreen != null && !SplashScreen.IsDisposed)
					SplashScreen.BeginInvoke(new MethodInvoker(SplashScreen.Close));
			};
		}

		private static PopupMenuTool NewMenu(string key, string caption)
		{
			PopupMenuTool menu = new PopupMenuTool(key);
			menu.SharedProps.Caption = caption;
			return menu;
		}

		private ButtonTool NewButton(string key, string caption, string menu)
		{
			ButtonTool button = new ButtonTool(key);
			button.SharedProps.Caption = caption;
			((PopupMenuTool)_mainMenu.Tools[menu]).Tools.AddRange(new ToolBase[] { button });
			return button;
		}

		/// <summary>
		/// A command per Actions value, run by the view shown; AddTimeEntry opens the time entry
		/// form when no view is shown; the timer window, the setup wizard and the user's details
		/// are the main window's own; Exit, About and Preferences (ProgrammSettings) for the menus.
		/// </summary>
		private void InitializeCommands()
		{
			foreach (Actions action in Enum.GetValues(typeof(Actions)))
				GUIHelper.Manager.Commands.Add(new Command(action.ToString(), OnCmdAction));
			GUIHelper.Manager.Commands.Add(new Command("Exit", delegate { Close(); }));
			GUIHelper.Manager.Commands.Add(new Command("About", delegate { new AboutForm().ShowDialog(this); }));
			GUIHelper.Manager.Commands.Add(new Command("ProgrammSettings", delegate { new OptionsForm(ModuleOptionsPages).ShowDialog(this); }));
			GUIHelper.Manager.Commands.Add(new Command("CreateBackup", delegate { new ExporterHelper().CreateBackup(MainSettings.Default.PathToDBBackup); }));

			GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].CommandInstances.Add(NewButton("Menu Add Time Entry", "&Add Time Entry", "File"));
			GUIHelper.Manager.Commands[Actions.AddCustomer.ToString()].CommandInstances.Add(NewButton("Menu New Customer", "New &Customer", "File"));
			GUIHelper.Manager.Commands[Actions.AddProject.ToString()].CommandInstances.Add(NewButton("Menu New Project", "New &Project", "File"));
			GUIHelper.Manager.Commands[Actions.AddTask.ToString()].CommandInstances.Add(NewButton("Menu New Task", "New &Task", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteCustomer.ToString()].CommandInstances.Add(NewButton("Menu Delete Customer", "Delete Customer", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteProject.ToString()].CommandInstances.Add(NewButton("Menu Delete Project", "Delete Project", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteTask.ToString()].CommandInstances.Add(NewButton("Menu Delete Task", "Delete Task", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteTimeEntry.ToString()].CommandInstances.Add(NewButton("Menu Delete Time Entry", "Delete Time Entry", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteExpenseEntry.ToString()].CommandInstances.Add(NewButton("Menu Delete Expense", "Delete Expense", "File"));
			GUIHelper.Manager.Commands[Actions.DeleteToDo.ToString()].CommandInstances.Add(NewButton("Menu Delete To-do", "Delete To-do", "File"));
			GUIHelper.Manager.Commands[Actions.Refresh.ToString()].CommandInstances.Add(NewButton("Menu Refresh", "&Refresh", "File"));
			GUIHelper.Manager.Commands["CreateBackup"].CommandInstances.Add(NewButton("Menu Create Backup", "&Back Up Database", "File"));
			GUIHelper.Manager.Commands["Exit"].CommandInstances.Add(NewButton("Menu Exit", "E&xit", "File"));
			GUIHelper.Manager.Commands["About"].CommandInstances.Add(NewButton("Menu About", "&About", "Help"));
			GUIHelper.Manager.Commands["ProgrammSettings"].CommandInstances.Add(NewButton("Menu Programm Settings", "&Preferences...", "Options"));
			GUIHelper.Manager.Commands[Actions.UserDetails.ToString()].CommandInstances.Add(NewButton("Menu User Details", "&User Details...", "Options"));
		}

		private void OnCmdAction(Command cmd)
		{
			Actions action = (Actions)Enum.Parse(typeof(Actions), cmd.Tag);
			if (action == Actions.ShowMultiTimer)
				MultiTimer.Show();
			else if (action == Actions.RunConfigurationWizard)
				new ConfigurationWizard(ConfigurationWizardMode.FromOptions).ShowDialog(this);
			else if (action == Actions.UserDetails)
				new EditUserFrom(NavigationHelper.CurrentUser, false).ShowDialog(this);
			else if (Shell.ViewManager.LastView != null && Shell.ViewManager.LastView.Visible)
				Shell.ViewManager.LastView.PerformAction(action);
			else if (action == Actions.AddTimeEntry)
				new EntityForm(EntityType.TimeLog, null, null, null).ShowDialog(this);
		}

		/// <summary>
		/// Makes each listed module the user may use (edition, role and its Is…Using setting), with
		/// its button, tools and options pages; then tells every module which configured modules
		/// are loaded and which are skipped, and hands it the group operations the modules export
		/// for its items.
		/// </summary>
		private void LoadModules()
		{
			foreach (ModuleInfo moduleInfo in Shell.NavigationManager.Modules)
			{
				Type type = moduleInfo.Assembly.GetType(moduleInfo.Type);
				SystemFunctionalUsingAttribute usingAttribute = (SystemFunctionalUsingAttribute)Attribute.GetCustomAttribute(type, typeof(SystemFunctionalUsingAttribute));
				ModuleFunctionalUsingAttribute moduleUsing = usingAttribute as ModuleFunctionalUsingAttribute;
				if (!SecurityManager.IsAccessGranted(type) || (usingAttribute != null && !usingAttribute.IsUsing))
				{
					if (moduleUsing != null)
						_skipedModules.Add(moduleUsing.ConfiguredModule);
					continue;
				}
				if (moduleUsing != null)
					_loadedModules.Add(moduleUsing.ConfiguredModule);

				moduleInfo.ModuleInstance = (Module)moduleInfo.Assembly.CreateInstance(moduleInfo.Type);
				AddModuleButton(moduleInfo);
				if (moduleInfo.ModuleInstance is IAddMenu)
					AddMenu((IAddMenu)moduleInfo.ModuleInstance);
				if (moduleInfo.ModuleInstance is IModuleOptions)
					_moduleOptionsPages.AddRange(((IModuleOptions)moduleInfo.ModuleInstance).ModuleOptionsPage);
			}
			foreach (ModuleInfo moduleInfo in Shell.NavigationManager.Modules)
				if (moduleInfo.ModuleInstance is IModuleDependencyResolve)
					((IModuleDependencyResolve)moduleInfo.ModuleInstance).Resolve(_loadedModules, _skipedModules);
			// The group operations a module exports go to the modules whose items they work on.
			foreach (ModuleInfo importer in Shell.NavigationManager.Modules)
			{
				IImportItemsOperation import = importer.ModuleInstance as IImportItemsOperation;
				if (import == null)
					continue;
				List<IGroupOperation> operations = new List<IGroupOperation>();
				foreach (ModuleInfo exporter in Shell.NavigationManager.Modules)
					if (exporter.ModuleInstance is IExportItemsOperation)
						operations.AddRange(((IExportItemsOperation)exporter.ModuleInstance).GetExportedOperations.FindAll(operation => operation.ItemType == import.SupportedOperationsType));
				import.AddItemOperations(operations);
			}
		}

		/// <summary>
		/// Makes each plug-in the user may use (edition, role and its Is…Using setting) once, from the plug-in
		/// assemblies in the program's folder: one with menus adds them through AddMenu, a plain
		/// one gets a Tools item (its localized name, its image) that runs it.
		/// </summary>
		private void LoadPlugins()
		{
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, PluginFiles))
				foreach (Type type in System.Reflection.Assembly.LoadFrom(file).GetExportedTypes())
				{
					if (type.IsAbstract || !typeof(IPlugin).IsAssignableFrom(type) || !SecurityManager.IsAccessGranted(type))
						continue;
					SystemFunctionalUsingAttribute pluginUsing = (SystemFunctionalUsingAttribute)Attribute.GetCustomAttribute(type, typeof(SystemFunctionalUsingAttribute));
					if (pluginUsing != null && !pluginUsing.IsUsing)
						continue;
					IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
					if (plugin is IPluginWithMenu)
					{
						AddMenu((IPluginWithMenu)plugin);
						continue;
					}
					Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
					appearance.Image = plugin.Image;
					ButtonTool tool = NewButton(type.FullName, GlobalizatorRegisrty.Globalizator.GetString(type, plugin.Name), "Tools");
					tool.SharedProps.AppearancesSmall.Appearance = appearance;
					tool.ToolClick += delegate { plugin.Process(); };
				}
		}

		private void AddModuleButton(ModuleInfo moduleInfo)
		{
			Button button = new Button();
			button.Text = moduleInfo.Name;
			button.Image = moduleInfo.Image;
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			ModuleToolTipAttribute toolTip = (ModuleToolTipAttribute)Attribute.GetCustomAttribute(moduleInfo.ModuleInstance.GetType(), typeof(ModuleToolTipAttribute));
			if (toolTip != null)
				new ToolTip(components).SetToolTip(button, toolTip.ModuleToolTip);
			button.Size = new System.Drawing.Size(130, 40);
			button.Click += delegate
			{
				// Leaving the shown view saves its edits or asks about them (CanClose); a view that
				// refuses stays.
				if (Shell.NavigationManager.CurrentModule != moduleInfo && Shell.ViewManager.LastView != null && !Shell.ViewManager.LastView.CanClose())
					return;
				// the module's own command states first; its views then set theirs
				if (moduleInfo.ModuleInstance is IUpdateViewActions)
					((IUpdateViewActions)moduleInfo.ModuleInstance).UpdateViewActions.UpdateActions();
				Module instance = moduleInfo.ModuleInstance;
				Shell.NavigationManager.ActivateModule(moduleInfo);
				// a module that is not cached is made anew here: it is told what it was told at start
				if (moduleInfo.ModuleInstance != instance && moduleInfo.ModuleInstance is IModuleDependencyResolve)
					((IModuleDependencyResolve)moduleInfo.ModuleInstance).Resolve(_loadedModules, _skipedModules);
				if (Shell.NavigationManager.LastError.Length > 0)
					MessageBox.Show(this, Shell.NavigationManager.LastError, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
			};
			_modulesPanel.Controls.Add(button);
			// a module that asks for another (quick billing from another module) shows it as its button does
			NavigationHelper.Navigating += delegate(object sender, NavigationEventArgs e)
			{
				if (e.NextModule == moduleInfo.Name)
					button.PerformClick();
			};
		}

		/// <summary>
		/// The tools of a module or plug-in: its menu item under Tools, its toolbar button, and
		/// the extra items under the menus their keys name ("File", …).
		/// </summary>
		public void AddMenu(IAddMenu item)
		{
			if (item.MenuToolItem != null)
				((PopupMenuTool)_mainMenu.Tools["Tools"]).Tools.AddRange(new ToolBase[] { item.MenuToolItem });
			if (item.ToolBarItem != null)
				_toolBar.Tools.AddRange(new ToolBase[] { item.ToolBarItem });
			if (item.ExtraMenuItems != null)
				foreach (KeyValuePair<string, ToolBase> extra in item.ExtraMenuItems)
					((PopupMenuTool)_mainMenu.Tools[extra.Key]).Tools.AddRange(new ToolBase[] { extra.Value });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
