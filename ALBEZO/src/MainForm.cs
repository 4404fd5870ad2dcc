/*
 * Runs the main window of a time-tracking desktop application. The designer code builds a
 * timesheet grid, a shared customer/project/task tree, toolbars, menus and a left list bar, and
 * Init then wires a tree data provider, entity presenters, a command manager and a menu-state
 * manager. User actions arrive as toolbar and menu commands, tree events, tab changes and list-bar
 * selections. Most of them first call ApplyChanges, which saves the first dirty presenter in a
 * fixed order, and then recompute which commands are enabled. The current MenuState decides which
 * presenter shows a page for a selected node and where the shared tree page is docked. Main
 * enforces a single instance, shows a splash screen, subscribes FormLoaded before calling Init,
 * restores the saved size and location, and reports any startup or runtime exception in an error
 * dialog.
 */
namespace ALBEZO.GUI {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.IO;
    using System.Reflection;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Shared;
    using ALBEZO.Controls;
    using ALBEZO.Common;
    using ALBEZO.BusinessLogic;
    using ALBEZO.BusinessLogic.Entities;
    using ALBEZO.BusinessLogic.Operations;
    using static ALBEZO.Localization.GlobalizatorRegisrty;
    using Category = ALBEZO.BusinessLogic.Entities.Category;
    using Command = ALBEZO.Common.GUI.Command;
    using CommandManager = ALBEZO.Common.GUI.CommandManager;
    using System.Configuration;
    using Solvetix.Core.Interfaces;
    using ALBEZO.TALDANEX.ClientForms;

    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Created in Init and set as the tree's DataSource. The tree-view tab assigns it again
        /// only when it finds the tree without root nodes.
        /// </summary>
        private ALBEZO.Controls.TreeViewDataProvider _dataProvider;

        /// <summary>
        /// Builds only the designer controls. Presenters, commands and the menu state do not exist
        /// until Init runs, so the form is not usable before then. Main also builds one without
        /// Init just to read a localized string.
        /// </summary>
        public MainForm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Main calls this once, after construction and before Application.Run. Controls,
        /// presenters and commands are built first, because the tree handlers subscribed below call
        /// into the presenters and the command manager.
        /// </summary>
        public void Init() {
            InitializeControls();

            // Drag and drop on the tree uses the same 16x16 tree icon list that the designer loads
            // from resources.
            _dragImpl = new DragDropImpl(_treeViewPage.Tree, _imgTreeIcons);

            // The provider is assigned before Fill, because Fill loads the root customer nodes
            // from whatever DataSource is set.
            this._dataProvider = new ALBEZO.Controls.TreeViewDataProvider();
            _treeViewPage.Tree.DataSource = this._dataProvider;
            _treeViewPage.Tree.Fill();
            // The handlers attached here use _cmdMgr and the presenters, which InitializeControls
            // has already created.
            TreeViewEnentsSubscriber();
            ((System.Windows.Forms.Control)this._sbStatusPage).Text = GetString("StatusbarTxtTPTableView");
            // Fills the grid for the table view, the first tab. It uses the same null-argument
            // View call that runs each time the table view is selected again.
            _timeSheetPresenter.View(null);

            // The manager is created after InitializeControls. MenuStateChanged is subscribed only
            // after the first state is assigned, so the initial TableViewSubPage does not run
            // OnMenuStateChanged.
            this._menuStateManager = new MenuStateManager();
            this._menuStateManager.MenuState = new TableViewSubPage();
            this._menuStateManager.MenuStateChanged += new MenuStateChangedEventHandler(OnMenuStateChanged);

            // Raised last, when the tree, grid and menu state are ready. Main uses it to close the
            // splash screen, so it must stay at the end of Init.
            if (FormLoaded != null)
                FormLoaded(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Components in the designer container, such as the image lists and toolbar managers,
            // are disposed only on the explicit dispose path. On the finalizer path only the base
            // cleanup runs.
            if( disposing )
                if(components != null)
                    components.Dispose();

            base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomerID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProjectID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TaskID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EntryDate", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimeFrom");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TimeTo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Duration");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Completed");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Billable");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Command");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Save Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Cancel Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Customer");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Project");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Task");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Add Time Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Customer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Project");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Task");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Time Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Exit");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main Menu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mi1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mi2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mi3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Actions");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mi4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Options");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool helpTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrCancelEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Cancel Entry");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Copy");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrCut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Cut");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrPaste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Paste");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Exit");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Save Entry");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCancel = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Cancel Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemOpenRep = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Open Reports");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCreate = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Create New Reports");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemExitInFile = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Exit");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrNewCustomer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Customer");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrNewProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Project");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrNewTask = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr New Task");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrDeleteCustomer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Customer");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrDeleteProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Project");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrDeleteTask = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Task");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrSaveEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Save Entry");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrCancelEntryEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Cancel Entry");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrOpenReports = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Open Reports");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrCreateNewReports = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Create New Reports");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuEdit = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemPaste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Paste");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuActions = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Actions");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemAddTimeEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Add Time Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelTimeEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Time Entry");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewCustomer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Customer");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelCustomer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Customer");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Project");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelProject = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Project");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewTask = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Task");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelTask = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Task");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuOptions = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSettings = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Programm Settings");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool mnuHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemALBEZOSite = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu ALBEZO Site");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSupportPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Support Page");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSuggest = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Suggest");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemEPWebSite = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu EP Site");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemLSSite = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu LS Site");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu About");
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCutEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Cut");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemCopyEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Copy");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemPasteEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Paste");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemAddTimeEntryEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Add Time Entry");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelTimeEntryEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Time Entry");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewCustomerEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Customer");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelCustomerEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Customer");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewProjectEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Project");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelProjectEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Project");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemNewTaskEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu New Task");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemDelTaskEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Delete Task");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSettingsEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Programm Settings");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemALBEZOSiteEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu ALBEZO Site");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSupportPageEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Support Page");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemSuggestEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu Suggest");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemLSSiteEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu LS Site");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mnuItemAboutEx = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu About");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrClear = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Save Entry");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrDelTimeEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Delete Time Entry");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrAddTimeEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tbr Add Time Entry");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbrEPSite = new Infragistics.Win.UltraWinToolbars.ButtonTool("Menu EP Site");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListBar.Group ultraListBarGroup3 = new Infragistics.Win.UltraWinListBar.Group(true);
            Infragistics.Win.UltraWinListBar.Item ultraListBarItem3 = new Infragistics.Win.UltraWinListBar.Item();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListBar.Item ultraListBarItem2 = new Infragistics.Win.UltraWinListBar.Item();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListBar.Item ultraListBarItem13 = new Infragistics.Win.UltraWinListBar.Item();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            this._tpTableView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._gridTableView = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._tpTreeView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._treeViewPage = new ALBEZO.Controls.TreeViewPage();
            this._imgTreeIcons = new System.Windows.Forms.ImageList(this.components);
            this._imgMenu = new System.Windows.Forms.ImageList(this.components);
            this._imgMain = new System.Windows.Forms.ImageList(this.components);
            this._imgContextMenu = new System.Windows.Forms.ImageList(this.components);
            this._imgButtons = new System.Windows.Forms.ImageList(this.components);
            this._sbStatusPage = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._panelMain = new System.Windows.Forms.Panel();
            this._tabControl = new ALBEZO.Controls.TimeSheetPage();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._tbrManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._imgMainMenu = new System.Windows.Forms.ImageList(this.components);
            this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._lstvLeftMenu = new Infragistics.Win.UltraWinListBar.UltraListBar();
            this._tpTableView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridTableView)).BeginInit();
            this._tpTreeView.SuspendLayout();
            this._panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this._tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tbrManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _tpTableView
            // 
            this._tpTableView.Controls.Add(this._gridTableView);
            this._tpTableView.Location = new System.Drawing.Point(1, 20);
            this._tpTableView.Name = "_tpTableView";
            this._tpTableView.Size = new System.Drawing.Size(846, 543);
            appearance5.BackColor = System.Drawing.Color.White;
            this._gridTableView.DisplayLayout.Appearance = appearance5;
            this._gridTableView.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.AddButtonCaption = "New Time Entry";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 97;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 65;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 53;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 113;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 79;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 94;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 79;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.MaskInput = "";
            ultraGridColumn8.NullText = "00:00";
            ultraGridColumn8.Width = 82;
            ultraGridColumn9.Header.VisiblePosition = 9;
            ultraGridColumn9.Width = 91;
            ultraGridColumn10.Header.VisiblePosition = 8;
            ultraGridColumn10.Width = 72;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10});
            ultraGridBand1.SummaryFooterCaption = "Grand Summaries";
            this._gridTableView.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this._gridTableView.DisplayLayout.MaxColScrollRegions = 1;
            this._gridTableView.DisplayLayout.MaxRowScrollRegions = 1;
            this._gridTableView.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this._gridTableView.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this._gridTableView.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this._gridTableView.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this._gridTableView.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this._gridTableView.DisplayLayout.Override.CardAreaAppearance = appearance6;
            this._gridTableView.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._gridTableView.DisplayLayout.Override.CellPadding = 3;
            appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
            this._gridTableView.DisplayLayout.Override.HeaderAppearance = appearance1;
            appearance2.BorderColor = System.Drawing.Color.LightGray;
            appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
            this._gridTableView.DisplayLayout.Override.RowAppearance = appearance2;
            this._gridTableView.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this._gridTableView.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this._gridTableView.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.RowBordersOnly;
            appearance3.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance3.BorderColor = System.Drawing.Color.Black;
            appearance3.ForeColor = System.Drawing.Color.Black;
            this._gridTableView.DisplayLayout.Override.SelectedRowAppearance = appearance3;
            this._gridTableView.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this._gridTableView.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._gridTableView.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._gridTableView.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._gridTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridTableView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gridTableView.Location = new System.Drawing.Point(0, 0);
            this._gridTableView.Name = "_gridTableView";
            this._gridTableView.Size = new System.Drawing.Size(846, 543);
            this._gridTableView.TabIndex = 1;
            this._gridTableView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // _tpTreeView
            // 
            this._tpTreeView.Controls.Add(this._treeViewPage);
            this._tpTreeView.Location = new System.Drawing.Point(-10000, -10000);
            this._tpTreeView.Name = "_tpTreeView";
            this._tpTreeView.Size = new System.Drawing.Size(846, 543);
            // 
            // _treeViewPage
            // 
            this._treeViewPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeViewPage.Location = new System.Drawing.Point(0, 0);
            this._treeViewPage.Name = "_treeViewPage";
            this._treeViewPage.Size = new System.Drawing.Size(846, 543);
            this._treeViewPage.TabIndex = 6;
            // 
            // _imgTreeIcons
            // 
            this._imgTreeIcons.ImageSize = new System.Drawing.Size(16, 16);
            this._imgTreeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgTreeIcons.ImageStream")));
            this._imgTreeIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _imgMenu
            // 
            this._imgMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imgMenu.ImageSize = new System.Drawing.Size(48, 48);
            this._imgMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgMenu.ImageStream")));
            this._imgMenu.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _imgMain
            // 
            this._imgMain.ImageSize = new System.Drawing.Size(16, 16);
            this._imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgMain.ImageStream")));
            this._imgMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _imgContextMenu
            // 
            this._imgContextMenu.ImageSize = new System.Drawing.Size(16, 16);
            this._imgContextMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgContextMenu.ImageStream")));
            this._imgContextMenu.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _imgButtons
            // 
            this._imgButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imgButtons.ImageSize = new System.Drawing.Size(24, 24);
            this._imgButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgButtons.ImageStream")));
            this._imgButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _sbStatusPage
            // 
            this._sbStatusPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._sbStatusPage.Location = new System.Drawing.Point(0, 646);
            this._sbStatusPage.Name = "_sbStatusPage";
            this._sbStatusPage.Size = new System.Drawing.Size(952, 23);
            this._sbStatusPage.TabIndex = 1;
            this._sbStatusPage.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2003;
            // 
            // _panelMain
            // 
            this._panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._panelMain.Controls.Add(this._tabControl);
            this._panelMain.Location = new System.Drawing.Point(104, 82);
            this._panelMain.Name = "_panelMain";
            this._panelMain.Size = new System.Drawing.Size(848, 564);
            this._panelMain.TabIndex = 10;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this._tabControl.Controls.Add(this._tpTableView);
            this._tabControl.Controls.Add(this._tpTreeView);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.ImageList = this._imgMain;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this._tabControl.Size = new System.Drawing.Size(848, 564);
            this._tabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.PropertyPage2003;
            this._tabControl.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this._tabControl.TabIndex = 11;
            appearance4.Image = ((object)(resources.GetObject("appearance6.Image")));
            ultraTab1.Appearance = appearance4;
            appearance20.Image = ((object)(resources.GetObject("appearance7.Image")));
            ultraTab1.SelectedAppearance = appearance20;
            ultraTab1.TabPage = this._tpTableView;
            ultraTab1.Text = "Table View";
            ultraTab1.ToolTipText = "Timesheet - Table View";
            appearance21.Image = ((object)(resources.GetObject("appearance8.Image")));
            ultraTab2.Appearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance9.Image")));
            ultraTab2.SelectedAppearance = appearance22;
            ultraTab2.TabPage = this._tpTreeView;
            ultraTab2.Text = "Tree View";
            ultraTab2.ToolTipText = "Timesheet - Tree View";
            this._tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this._tabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2003;
            this._tabControl.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.OnTabControlSelectedIndexChanging);
            this._tabControl.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTabControlPaint);
            this._tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.OnTabControlSelectedIndexChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(846, 543);
            // 
            // _MainForm_Toolbars_Dock_Area_Top
            // 
            this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(229)), ((System.Byte)(229)), ((System.Byte)(215)));
            this._MainForm_Toolbars_Dock_Area_Top.Cursor = System.Windows.Forms.Cursors.Default;
            this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
            this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(952, 161);
            this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this._tbrManager;
            // 
            // _tbrManager
            // 
            this._tbrManager.DesignerFlags = 1;
            this._tbrManager.DockWithinContainer = this;
            this._tbrManager.ImageListLarge = this._imgButtons;
            this._tbrManager.ImageListSmall = this._imgMainMenu;
            this._tbrManager.ShowFullMenusDelay = 500;
            this._tbrManager.ShowQuickCustomizeButton = false;
            this._tbrManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 1;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(69, 258);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(228, 58);
            ultraToolbar1.Settings.CaptionPlacement = Infragistics.Win.TextPlacement.BelowImage;
            ultraToolbar1.Text = "Command";
            buttonTool12.InstanceProps.IsFirstInGroup = true;
            appearance7.Image = 15;
            buttonTool14.InstanceProps.AppearancesSmall.Appearance = appearance7;
            buttonTool14.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool10});
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.IsMainMenuBar = true;
            ultraToolbar2.Text = "Main Menu";
            ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mi1,
            mi2,
            mi3,
            mi4,
            helpTool});
            this._tbrManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            appearance8.Image = ((object)(resources.GetObject("appearance11.Image")));
            tbrCancelEntry.SharedProps.AppearancesLarge.Appearance = appearance8;
            tbrCancelEntry.SharedProps.Caption = "Cancel Entry";
            tbrCancelEntry.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance9.Image = ((object)(resources.GetObject("appearance12.Image")));
            tbrCopy.SharedProps.AppearancesLarge.Appearance = appearance9;
            tbrCopy.SharedProps.Caption = "Copy";
            tbrCopy.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            tbrCopy.Tag = "Tbr Copy";
            appearance10.Image = ((object)(resources.GetObject("appearance13.Image")));
            tbrCut.SharedProps.AppearancesLarge.Appearance = appearance10;
            tbrCut.SharedProps.Caption = "Cut";
            tbrCut.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance11.Image = ((object)(resources.GetObject("appearance14.Image")));
            tbrPaste.SharedProps.AppearancesLarge.Appearance = appearance11;
            tbrPaste.SharedProps.Caption = "Paste";
            tbrPaste.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance12.Image = ((object)(resources.GetObject("appearance15.Image")));
            tbrExit.SharedProps.AppearancesLarge.Appearance = appearance12;
            tbrExit.SharedProps.Caption = "Exit";
            tbrExit.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            mnuFile.SharedProps.Caption = "&File";
            appearance13.Image = ((object)(resources.GetObject("appearance16.Image")));
            mnuItemSave.InstanceProps.AppearancesLarge.Appearance = appearance13;
            mnuItemOpenRep.InstanceProps.IsFirstInGroup = true;
            mnuItemExitInFile.InstanceProps.IsFirstInGroup = true;
            mnuFile.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuItemSave,
            mnuItemCancel,
            mnuItemOpenRep,
            mnuItemCreate,
            mnuItemExitInFile});
            appearance14.Image = ((object)(resources.GetObject("appearance17.Image")));
            mnuItemExit.SharedProps.AppearancesSmall.Appearance = appearance14;
            appearance15.Image = ((object)(resources.GetObject("appearance18.Image")));
            mnuItemExit.SharedProps.AppearancesSmall.AppearanceOnMenu = appearance15;
            mnuItemExit.SharedProps.Caption = "E&xit";
            mnuItemExit.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance16.Image = ((object)(resources.GetObject("appearance19.Image")));
            tbrNewCustomer.SharedProps.AppearancesLarge.Appearance = appearance16;
            tbrNewCustomer.SharedProps.Caption = "New Customer";
            tbrNewCustomer.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance17.Image = ((object)(resources.GetObject("appearance20.Image")));
            tbrNewProject.SharedProps.AppearancesLarge.Appearance = appearance17;
            tbrNewProject.SharedProps.Caption = "New Project";
            tbrNewProject.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance18.Image = ((object)(resources.GetObject("appearance21.Image")));
            tbrNewTask.SharedProps.AppearancesLarge.Appearance = appearance18;
            tbrNewTask.SharedProps.Caption = "New Task";
            tbrNewTask.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance19.Image = ((object)(resources.GetObject("appearance22.Image")));
            tbrDeleteCustomer.SharedProps.AppearancesLarge.Appearance = appearance19;
            tbrDeleteCustomer.SharedProps.Caption = "Delete Customer";
            tbrDeleteCustomer.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
            tbrDeleteProject.SharedProps.AppearancesLarge.Appearance = appearance23;
            tbrDeleteProject.SharedProps.Caption = "Delete Project";
            tbrDeleteProject.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
            tbrDeleteTask.SharedProps.AppearancesLarge.Appearance = appearance24;
            tbrDeleteTask.SharedProps.Caption = "Delete Task";
            tbrDeleteTask.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            tbrSaveEntry.SharedProps.AppearancesSmall.Appearance = appearance25;
            tbrSaveEntry.SharedProps.Caption = "Save Entry";
            appearance26.Image = ((object)(resources.GetObject("appearance26.Image")));
            tbrCancelEntryEx.SharedProps.AppearancesSmall.Appearance = appearance26;
            tbrCancelEntryEx.SharedProps.Caption = "Cancel Entry";
            appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
            tbrOpenReports.SharedProps.AppearancesSmall.Appearance = appearance27;
            tbrOpenReports.SharedProps.Caption = "Open Reports";
            appearance28.Image = ((object)(resources.GetObject("appearance28.Image")));
            tbrCreateNewReports.SharedProps.AppearancesLarge.Appearance = appearance28;
            appearance33.Image = ((object)(resources.GetObject("appearance29.Image")));
            tbrCreateNewReports.SharedProps.AppearancesSmall.Appearance = appearance33;
            tbrCreateNewReports.SharedProps.Caption = "Create New Reports";
            mnuEdit.SharedProps.Caption = "&Edit";
            mnuEdit.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuItemCut,
            mnuItemCopy,
            mnuItemPaste});
            mnuActions.SharedProps.Caption = "Actions";
            mnuItemNewCustomer.InstanceProps.IsFirstInGroup = true;
            mnuItemNewProject.InstanceProps.IsFirstInGroup = true;
            mnuItemNewTask.InstanceProps.IsFirstInGroup = true;
            mnuActions.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuItemAddTimeEntry,
            mnuItemDelTimeEntry,
            mnuItemNewCustomer,
            mnuItemDelCustomer,
            mnuItemNewProject,
            mnuItemDelProject,
            mnuItemNewTask,
            mnuItemDelTask});
            mnuOptions.SharedProps.Caption = "Options";
            mnuOptions.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuItemSettings});
            mnuHelp.SharedProps.Caption = "&Help";
            mnuItemEPWebSite.InstanceProps.IsFirstInGroup = true;
            mnuItemAbout.InstanceProps.IsFirstInGroup = true;
            mnuHelp.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnuItemALBEZOSite,
            mnuItemSupportPage,
            mnuItemSuggest,
            mnuItemEPWebSite,
            mnuItemLSSite,
            mnuItemAbout});
            appearance29.Image = ((object)(resources.GetObject("appearance30.Image")));
            mnuItemCutEx.SharedProps.AppearancesSmall.Appearance = appearance29;
            mnuItemCutEx.SharedProps.Caption = "&Cut";
            appearance30.Image = ((object)(resources.GetObject("appearance31.Image")));
            mnuItemCopyEx.SharedProps.AppearancesSmall.Appearance = appearance30;
            mnuItemCopyEx.SharedProps.Caption = "&Copy";
            appearance31.Image = ((object)(resources.GetObject("appearance32.Image")));
            mnuItemPasteEx.SharedProps.AppearancesSmall.Appearance = appearance31;
            mnuItemPasteEx.SharedProps.Caption = "&Paste";
            appearance32.Image = ((object)(resources.GetObject("appearance33.Image")));
            mnuItemAddTimeEntryEx.SharedProps.AppearancesSmall.Appearance = appearance32;
            mnuItemAddTimeEntryEx.SharedProps.Caption = "Add Time Entry";
            appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
            mnuItemDelTimeEntryEx.SharedProps.AppearancesSmall.Appearance = appearance34;
            mnuItemDelTimeEntryEx.SharedProps.Caption = "Delete Time Entry";
            appearance35.Image = ((object)(resources.GetObject("appearance35.Image")));
            mnuItemNewCustomerEx.SharedProps.AppearancesSmall.Appearance = appearance35;
            mnuItemNewCustomerEx.SharedProps.Caption = "New Customer";
            appearance36.Image = ((object)(resources.GetObject("appearance36.Image")));
            mnuItemDelCustomerEx.SharedProps.AppearancesSmall.Appearance = appearance36;
            mnuItemDelCustomerEx.SharedProps.Caption = "Delete Customer";
            appearance37.Image = ((object)(resources.GetObject("appearance37.Image")));
            mnuItemNewProjectEx.SharedProps.AppearancesSmall.Appearance = appearance37;
            mnuItemNewProjectEx.SharedProps.Caption = "New Project";
            appearance38.Image = ((object)(resources.GetObject("appearance38.Image")));
            mnuItemDelProjectEx.SharedProps.AppearancesSmall.Appearance = appearance38;
            mnuItemDelProjectEx.SharedProps.Caption = "Delete Project";
            appearance39.Image = ((object)(resources.GetObject("appearance39.Image")));
            mnuItemNewTaskEx.SharedProps.AppearancesSmall.Appearance = appearance39;
            mnuItemNewTaskEx.SharedProps.Caption = "New Task";
            appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
            mnuItemDelTaskEx.SharedProps.AppearancesSmall.Appearance = appearance40;
            mnuItemDelTaskEx.SharedProps.Caption = "Delete Task";
            appearance41.Image = ((object)(resources.GetObject("appearance41.Image")));
            mnuItemSettingsEx.SharedProps.AppearancesSmall.Appearance = appearance41;
            mnuItemSettingsEx.SharedProps.Caption = "Programm Settings";
            appearance42.Image = ((object)(resources.GetObject("appearance42.Image")));
            mnuItemALBEZOSiteEx.SharedProps.AppearancesSmall.Appearance = appearance42;
            mnuItemALBEZOSiteEx.SharedProps.Caption = "Easy Time Tracking .NET Official Web-site";
            appearance43.Image = ((object)(resources.GetObject("appearance43.Image")));
            mnuItemSupportPageEx.SharedProps.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = ((object)(resources.GetObject("appearance44.Image")));
            mnuItemSupportPageEx.SharedProps.AppearancesSmall.Appearance = appearance44;
            mnuItemSupportPageEx.SharedProps.Caption = "Support Page";
            appearance45.Image = ((object)(resources.GetObject("appearance45.Image")));
            mnuItemSuggestEx.SharedProps.AppearancesSmall.Appearance = appearance45;
            mnuItemSuggestEx.SharedProps.Caption = "Suggest a New Feature";
            appearance46.Image = 8;
            mnuItemLSSiteEx.SharedProps.AppearancesLarge.Appearance = appearance46;
            appearance47.Image = ((object)(resources.GetObject("appearance47.Image")));
            mnuItemLSSiteEx.SharedProps.AppearancesSmall.Appearance = appearance47;
            mnuItemLSSiteEx.SharedProps.Caption = "Vendor Web-site";
            appearance48.Image = ((object)(resources.GetObject("appearance48.Image")));
            mnuItemAboutEx.SharedProps.AppearancesSmall.Appearance = appearance48;
            mnuItemAboutEx.SharedProps.Caption = "About";
            appearance49.Image = ((object)(resources.GetObject("appearance49.Image")));
            tbrClear.SharedProps.AppearancesLarge.Appearance = appearance49;
            tbrClear.SharedProps.Caption = "Save Entry";
            tbrClear.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance50.Image = ((object)(resources.GetObject("appearance50.Image")));
            tbrDelTimeEntry.SharedProps.AppearancesLarge.Appearance = appearance50;
            tbrDelTimeEntry.SharedProps.Caption = "Delete Time Entry";
            tbrDelTimeEntry.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance51.Image = ((object)(resources.GetObject("appearance51.Image")));
            tbrAddTimeEntry.SharedProps.AppearancesLarge.Appearance = appearance51;
            tbrAddTimeEntry.SharedProps.Caption = "Add Time Entry";
            tbrAddTimeEntry.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance52.Image = ((object)(resources.GetObject("appearance52.Image")));
            tbrEPSite.SharedProps.AppearancesSmall.Appearance = appearance52;
            tbrEPSite.SharedProps.Caption = "Web-based Project Management Software";
            this._tbrManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbrCancelEntry,
            tbrCopy,
            tbrCut,
            tbrPaste,
            tbrExit,
            mnuFile,
            mnuItemExit,
            tbrNewCustomer,
            tbrNewProject,
            tbrNewTask,
            tbrDeleteCustomer,
            tbrDeleteProject,
            tbrDeleteTask,
            tbrSaveEntry,
            tbrCancelEntryEx,
            tbrOpenReports,
            tbrCreateNewReports,
            mnuEdit,
            mnuActions,
            mnuOptions,
            mnuHelp,
            mnuItemCutEx,
            mnuItemCopyEx,
            mnuItemPasteEx,
            mnuItemAddTimeEntryEx,
            mnuItemDelTimeEntryEx,
            mnuItemNewCustomerEx,
            mnuItemDelCustomerEx,
            mnuItemNewProjectEx,
            mnuItemDelProjectEx,
            mnuItemNewTaskEx,
            mnuItemDelTaskEx,
            mnuItemSettingsEx,
            mnuItemALBEZOSiteEx,
            mnuItemSupportPageEx,
            mnuItemSuggestEx,
            mnuItemLSSiteEx,
            mnuItemAboutEx,
            tbrClear,
            tbrDelTimeEntry,
            tbrAddTimeEntry,
            tbrEPSite});
            this._tbrManager.UseLargeImagesOnToolbar = true;
            // 
            // _imgMainMenu
            // 
            this._imgMainMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imgMainMenu.ImageSize = new System.Drawing.Size(16, 16);
            this._imgMainMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgMainMenu.ImageStream")));
            this._imgMainMenu.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _MainForm_Toolbars_Dock_Area_Bottom
            // 
            this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(229)), ((System.Byte)(229)), ((System.Byte)(215)));
            this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 646);
            this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
            this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(952, 0);
            this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._tbrManager;
            // 
            // _MainForm_Toolbars_Dock_Area_Left
            // 
            this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(229)), ((System.Byte)(229)), ((System.Byte)(215)));
            this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 161);
            this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
            this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 485);
            this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this._tbrManager;
            // 
            // _MainForm_Toolbars_Dock_Area_Right
            // 
            this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(229)), ((System.Byte)(229)), ((System.Byte)(215)));
            this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(952, 161);
            this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
            this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 485);
            this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this._tbrManager;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            // 
            // _lstvLeftMenu
            // 
            appearance54.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(204)), ((System.Byte)(153)));
            this._lstvLeftMenu.Appearance = appearance54;
            this._lstvLeftMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this._lstvLeftMenu.GroupHeadersVisible = false;
            appearance55.Image = ((object)(resources.GetObject("appearance54.Image")));
            ultraListBarItem3.Appearance = appearance55;
            ultraListBarItem3.Text = "Timesheet";
            appearance57.Image = ((object)(resources.GetObject("appearance55.Image")));
            ultraListBarItem2.Appearance = appearance57;
            ultraListBarItem2.Text = "Projects & Tasks";
            appearance58.Image = ((object)(resources.GetObject("appearance56.Image")));
            ultraListBarItem13.Appearance = appearance58;
            ultraListBarItem13.Text = "Reports";
            ultraListBarGroup3.Items.Add(ultraListBarItem3);
            ultraListBarGroup3.Items.Add(ultraListBarItem2);
            ultraListBarGroup3.Items.Add(ultraListBarItem13);
            this._lstvLeftMenu.Groups.Add(ultraListBarGroup3);
            appearance56.FontData.BoldAsString = "True";
            this._lstvLeftMenu.ItemAppearance = appearance56;
            this._lstvLeftMenu.Location = new System.Drawing.Point(0, 161);
            this._lstvLeftMenu.Name = "_lstvLeftMenu";
            this._lstvLeftMenu.ShowContextMenus = false;
            this._lstvLeftMenu.Size = new System.Drawing.Size(104, 485);
            this._lstvLeftMenu.ItemSelected += new Infragistics.Win.UltraWinListBar.ItemEventHandler(this.OnLeftMenuItemSelected);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(952, 669);
            this.Controls.Add(this._lstvLeftMenu);
            this.Controls.Add(this._panelMain);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._sbStatusPage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(750, 463);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Easy Time Tracking .NET";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Closed += new System.EventHandler(this.OnMainFormClosed);
            this._tpTableView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gridTableView)).EndInit();
            this._tpTreeView.ResumeLayout(false);
            this._panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this._tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._tbrManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region ACTIVE DOCUMENT SUPPORT

        /// <summary>
        /// Private to the form, so every raise and subscription happens inside this class.
        /// </summary>
        private delegate void ActiveEntityChangedEventHandler(object sender);
        /// <summary>
        /// NodeSelected raises this with the selected node's tag. Its only subscriber,
        /// OnActiveEntityChanged, is attached at the end of InitializeControls.
        /// </summary>
        private event ActiveEntityChangedEventHandler ActiveEntityChanged;

        /// <summary>
        /// Passes the form itself rather than EventArgs, so a static handler in Main can act
        /// without keeping a reference.
        /// </summary>
        public delegate void FormLoadedEventHandler(MainForm form);
        /// <summary>
        /// Public so that the static Main can subscribe. Init raises it synchronously, so the
        /// subscription must exist before Init is called.
        /// </summary>
        public event FormLoadedEventHandler FormLoaded;
        

        #endregion

        #region Members

        /// <summary>
        /// Owns the image lists and toolbar managers created with it, and Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList _imgTreeIcons;
        private System.Windows.Forms.ImageList _imgMenu;
        private System.Windows.Forms.ImageList _imgMain;
        private System.Windows.Forms.ImageList _imgContextMenu;
        /// <summary>
        /// 24x24 images used as the toolbar manager's large image list. _imgMainMenu supplies the
        /// 16x16 small images.
        /// </summary>
        private System.Windows.Forms.ImageList _imgButtons;
        private System.Windows.Forms.ImageList _imgMainMenu;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar _sbStatusPage;
        private System.Windows.Forms.Panel _panelMain;
        /// <summary>
        /// Hosts two tabs, the table view at index 0 and the tree view at index 1. Both timesheet
        /// sub-page states are registered to this one control.
        /// </summary>
        private ALBEZO.Controls.TimeSheetPage _tabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tpTableView;
        private Infragistics.Win.UltraWinGrid.UltraGrid _gridTableView;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tpTreeView;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _tbrManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        /// <summary>
        /// A single instance is moved between the tree-view tab and _panelMain, depending on the
        /// state. Its Panel holds the entity editor pages and the message page.
        /// </summary>
        private ALBEZO.Controls.TreeViewPage _treeViewPage;
        /// <summary>
        /// The message page shown when no editor applies to the selection. Clicking its link label
        /// adds a customer.
        /// </summary>
        private ALBEZO.Controls.SelectOtherPageRequest _selectTaskRequestPage;
        /// <summary>
        /// Its three items carry the top-level menu states in their Tags, which the selection
        /// handlers cast to IMenuState.
        /// </summary>
        private Infragistics.Win.UltraWinListBar.UltraListBar _lstvLeftMenu;
        /// <summary>
        /// Holds the current view state. Assigning MenuState raises MenuStateChanged, which
        /// OnMenuStateChanged handles once Init has subscribed it.
        /// </summary>
        MenuStateManager _menuStateManager;
        /// <summary>
        /// Maps command names to their execute handlers and to the toolbar and menu tools that
        /// share each command's enabled state.
        /// </summary>
        CommandManager _cmdMgr;
        /// <summary>
        /// Shows the page registered for a menu state's type inside _panelMain.
        /// </summary>
        MainMenuDynamicViewer _mainPagesViewer;
        /// <summary>
        /// Chooses what the tree panel shows for a selected entity while the timesheet tree view is
        /// active.
        /// </summary>
        TreeNodeDynamicPresenter _timeSheetNodePresenter;
        /// <summary>
        /// Chooses the entity editor for a selected node while the Projects &amp; Tasks item is
        /// active.
        /// </summary>
        TreeNodeDynamicPresenter _projectsTasksNodePresenter;
        CustomerPage _pageCustomer;
        TaskPage _pageTask;
        ProjectPage _pageProject;
        TimeEntryPage _pageTimeEntry;
        ReportsPage _pageReports;

        ProjectsTasksPage _pageProjectsTasks;
        /// <summary>
        /// Handles drag and drop on the tree using the tree icon list.
        /// </summary>
        DragDropImpl _dragImpl;
        CustomerPresenter _customerPersenter;
        ProjectPresenter _projectPresenter;
        TaskPresenter _taskPresenter;
        TimeEntryPresenter _timeEntryPresenter;
        TimeSheetPresenter _timeSheetPresenter;
        /// <summary>
        /// Holds the five presenters in a fixed order that ApplyChanges and CancelInput walk.
        /// </summary>
        ArrayList _presenters;
        ArrayList _commandRegistry = new ArrayList();
        ComboBox _customCombo = new ComboBox();


        #endregion

        #region Initialization
        /// <summary>
        /// Order matters here. Presenters must exist before their events are subscribed, and the
        /// command manager must exist before DisableAllActions looks up commands by name.
        /// </summary>
        private void InitializeControls() {                        
            // Created before InitPresenters, because the time sheet node presenter registers it
            // for customer and project nodes.
            _selectTaskRequestPage = new SelectOtherPageRequest();
            _selectTaskRequestPage.AddCustomerLabelClicked +=
                new SelectOtherPageRequest.AddCustomerLabelClickedEventHandler(
                    OnLabelAddCustomerClicked);

            // Viewers are registered and the item and tab Tags are set before any handler casts
            // those Tags to IMenuState.
            InitMainMenuViewers();
            InitMenuStates();
            // Every presenter must exist here, because the AfterSetDirty and saved/cancelled
            // subscriptions below dereference them.
            InitPresenters();
            // Looks up tools in _tbrManager by key, so InitializeComponent must already have built
            // them, which the constructor ensures.
            InitializeCommandManager();
            // All five presenters report dirtiness to one handler, which enables Save Entry and
            // Cancel Entry.
            _timeSheetPresenter.AfterSetDirty += new AfterSetDirtyEventHandler(OnAfterSetDirty);
            _customerPersenter.AfterSetDirty += new AfterSetDirtyEventHandler(OnAfterSetDirty);
            _projectPresenter.AfterSetDirty += new AfterSetDirtyEventHandler(OnAfterSetDirty);
            _taskPresenter.AfterSetDirty += new AfterSetDirtyEventHandler(OnAfterSetDirty);
            _timeEntryPresenter.AfterSetDirty += new AfterSetDirtyEventHandler(OnAfterSetDirty);

            // Saves from these three editors rerun SaveChanges, which also resets the tree's
            // active node to the same node.
            _customerPersenter.AfterEntitySaved += new AfterEntitySavedEventHandler(AfterPresenterEntitySaved);
            _projectPresenter.AfterEntitySaved += new AfterEntitySavedEventHandler(AfterPresenterEntitySaved);
            _taskPresenter.AfterEntitySaved += new AfterEntitySavedEventHandler(AfterPresenterEntitySaved);

            // A cancel in any of these three editors runs CancelInput, which clears every dirty
            // presenter and not just the sender.
            _customerPersenter.AfterEntityCanceled += new AfterEntityCanceledEventHandler(AfterPresenterEntityCancelled);
            _projectPresenter.AfterEntityCanceled += new AfterEntityCanceledEventHandler(AfterPresenterEntityCancelled);
            _taskPresenter.AfterEntityCanceled += new AfterEntityCanceledEventHandler(AfterPresenterEntityCancelled);

            // Delete Time Entry is turned on when a grid row becomes active.
            _gridTableView.AfterRowActivate += new EventHandler(EnableEntityCommands);

            // Entity commands start disabled. Commands outside DisableAllActions, such as Exit and
            // the help items, keep their default state.
            DisableAllActions();

            ActiveEntityChanged += new ActiveEntityChangedEventHandler(OnActiveEntityChanged);            
        }

        /// <summary>
        /// Delete is enabled only on an enabled grid that has rows. Nothing here switches it off
        /// again.
        /// </summary>
        private void EnableEntityCommands(Object sender, EventArgs e) {            
            // For example, an enabled grid with 3 rows enables Delete Time Entry. A grid that
            // OnMenuStateChanged disabled for lack of tasks leaves it as it was.
            if (_gridTableView.Enabled && _gridTableView.Rows.Count > 0)
                _cmdMgr.Commands["DeleteTimeEntry"].Enabled = true;
        }

        /// <summary>
        /// Both timesheet sub-pages are shown by the same tab control. The Projects &amp; Tasks
        /// item reuses the tree page.
        /// </summary>
        private void InitMainMenuViewers() {                                    
            // Both pages are created here, and only the reports page is registered with the viewer
            // below.
            _pageProjectsTasks = new ProjectsTasksPage();
            _pageReports = new ReportsPage();
            // The viewer gets the main panel to host pages and the status bar as well.
            _mainPagesViewer = new MainMenuDynamicViewer(_panelMain, _sbStatusPage);
            _mainPagesViewer.RegisterViewer(typeof(TreeViewSubPage), _tabControl);
            _mainPagesViewer.RegisterViewer(typeof(TableViewSubPage), _tabControl);            
            // The tab control is shown at startup, because the first state is the table view.
            _tabControl.Show();
            // The Projects & Tasks item shows the same tree page that the tree-view tab hosts,
            // which is why the handlers move it between parents.
            _mainPagesViewer.RegisterViewer(typeof(ProjectsTasksItem), _treeViewPage);
            _mainPagesViewer.RegisterViewer(typeof(ReportsItem), _pageReports);
        }
        
        /// <summary>
        /// Pairs each entity editor page with its presenter and then registers those pairs for the
        /// two tree modes.
        /// </summary>
        private void InitPresenters() {            
            _pageCustomer = new CustomerPage();
            _pageProject = new ProjectPage();
            _pageTask = new TaskPage();
            _pageTimeEntry = new TimeEntryPage();

            // The time sheet presenter works on the grid directly rather than on a separate page.
            _timeSheetPresenter = new TimeSheetPresenter(_gridTableView);
            _customerPersenter = new CustomerPresenter(_pageCustomer);
            _projectPresenter = new ProjectPresenter(_pageProject);
            _taskPresenter = new TaskPresenter(_pageTask);
            _timeEntryPresenter = new TimeEntryPresenter(_pageTimeEntry);

            
            // This order decides which pending edit ApplyChanges saves, because it stops at the
            // first dirty presenter. The table view comes first, then customer, project, task and
            // time entry.
            _presenters = new ArrayList();
            _presenters.Add(_timeSheetPresenter);
            _presenters.Add(_customerPersenter);
            _presenters.Add(_projectPresenter);
            _presenters.Add(_taskPresenter);
            _presenters.Add(_timeEntryPresenter);

            // In the time sheet tree only task nodes open an editor; customer and project nodes
            // show the request page.
            _timeSheetNodePresenter = new TreeNodeTimeSheetDynamicPresenter(_treeViewPage.Panel);
           _timeSheetNodePresenter.RegisterPresenter(typeof(Customer), _selectTaskRequestPage);
            _timeSheetNodePresenter.RegisterPresenter(typeof(Project), _selectTaskRequestPage);
            _timeSheetNodePresenter.RegisterPresenter(typeof(Task), _timeEntryPresenter, _pageTimeEntry);
            // In Projects & Tasks mode each entity type opens its own editor in the same tree
            // panel.
            _projectsTasksNodePresenter = new TreeNodeProjectsTasksDynamicPresenter(_treeViewPage.Panel);
            _projectsTasksNodePresenter.RegisterPresenter(typeof(Customer), _customerPersenter, _pageCustomer);
            _projectsTasksNodePresenter.RegisterPresenter(typeof(Project), _projectPresenter, _pageProject);
            _projectsTasksNodePresenter.RegisterPresenter(typeof(Task), _taskPresenter, _pageTask);           
        }

        /// <summary>
        /// Command names are lookup keys used as strings throughout this class. Tool keys must
        /// match those given in InitializeComponent, and the toolbar and menu tools of one command
        /// share its enabled state.
        /// </summary>
        private void InitializeCommandManager() {
            // Each command below has a name key, a handler and a null third argument. The names
            // are the keys used by every later lookup and enable switch.
            _cmdMgr = new CommandManager();
            _cmdMgr.Commands.Add(new Command("SaveEntry", new Command.ExecuteHandler(OnCmdSaveEntry), null));
            _cmdMgr.Commands.Add(new Command("CancelEntry", new Command.ExecuteHandler(OnCmdCancelEntry), null));
            _cmdMgr.Commands.Add(new Command("OpenReports", new Command.ExecuteHandler(OnCmdOpenReports), null));
            _cmdMgr.Commands.Add(new Command("CreateNewReports", new Command.ExecuteHandler(OnCmdCreateNewReports), null));
            _cmdMgr.Commands.Add(new Command("Exit", new Command.ExecuteHandler(OnCmdExit), null));

            _cmdMgr.Commands.Add(new Command("Cut", new Command.ExecuteHandler(OnCmdCut), null));
            _cmdMgr.Commands.Add(new Command("Copy", new Command.ExecuteHandler(OnCmdCopy), null));
            _cmdMgr.Commands.Add(new Command("Paste", new Command.ExecuteHandler(OnCmdPaste), null));

            _cmdMgr.Commands.Add(new Command("AddTimeEntry", new Command.ExecuteHandler(OnCmdAddTimeEntry), null));
            _cmdMgr.Commands.Add(new Command("DeleteTimeEntry", new Command.ExecuteHandler(OnCmdDeleteTimeEntry), null));

            _cmdMgr.Commands.Add(new Command("NewCustomer", new Command.ExecuteHandler(OnCmdNewCustomer), null));
            _cmdMgr.Commands.Add(new Command("DeleteCustomer", new Command.ExecuteHandler(OnCmdDeleteCustomer), null));
            _cmdMgr.Commands.Add(new Command("NewProject", new Command.ExecuteHandler(OnCmdNewProject), null));
            _cmdMgr.Commands.Add(new Command("DeleteProject", new Command.ExecuteHandler(OnCmdDeleteProject), null));
            _cmdMgr.Commands.Add(new Command("NewTask", new Command.ExecuteHandler(OnCmdNewTask), null));
            _cmdMgr.Commands.Add(new Command("DeleteTask", new Command.ExecuteHandler(OnCmdDeleteTask), null));

            _cmdMgr.Commands.Add(new Command("ProgrammSettings", new Command.ExecuteHandler(OnCmdProgrammSettings), null));
            _cmdMgr.Commands.Add(new Command("ALBEZOWebSite", new Command.ExecuteHandler(OnCmdALBEZOWebSite), null));            
            _cmdMgr.Commands.Add(new Command("SupportPage", new Command.ExecuteHandler(OnCmdSupportPage), null));
            _cmdMgr.Commands.Add(new Command("SuggestNewFeature", new Command.ExecuteHandler(OnCmdSuggestNewFeature), null));
            _cmdMgr.Commands.Add(new Command("LSWebSite", new Command.ExecuteHandler(OnCmdLSWebSite), null));
            _cmdMgr.Commands.Add(new Command("EPWebSite", new Command.ExecuteHandler(OnCmdEPWebSite), null));
            _cmdMgr.Commands.Add(new Command("About", new Command.ExecuteHandler(OnCmdAbout), null));

            // The toolbar tool keyed "Tbr Save Entry" is the one created as tbrClear in
            // InitializeComponent. Only the key is matched here.
            _cmdMgr.Commands["SaveEntry"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Tbr Save Entry"],
                _tbrManager.Tools["Menu Save Entry"]});

            _cmdMgr.Commands["CancelEntry"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Tbr Cancel Entry"],
                _tbrManager.Tools["Menu Cancel Entry"]});

            // Open Reports and Create New Reports have only a menu tool, so enabling them affects
            // no toolbar button.
            _cmdMgr.Commands["OpenReports"].CommandInstances.Add(
                _tbrManager.Tools["Menu Open Reports"]);

            _cmdMgr.Commands["CreateNewReports"].CommandInstances.Add(
                (_tbrManager.Tools["Menu Create New Reports"]));

            _cmdMgr.Commands["Exit"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Exit"],
                _tbrManager.Tools["Tbr Exit"]});

            _cmdMgr.Commands["Cut"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Tbr Cut"],
                _tbrManager.Tools["Menu Cut"]});

            _cmdMgr.Commands["Copy"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Tbr Copy"],
                _tbrManager.Tools["Menu Copy"]});

            _cmdMgr.Commands["Paste"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Tbr Paste"],
                _tbrManager.Tools["Menu Paste"]});

            _cmdMgr.Commands["AddTimeEntry"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Add Time Entry"],
                _tbrManager.Tools["Tbr Add Time Entry"]});

            _cmdMgr.Commands["DeleteTimeEntry"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Delete Time Entry"],
                _tbrManager.Tools["Tbr Delete Time Entry"]});

            _cmdMgr.Commands["NewCustomer"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu New Customer"],
                _tbrManager.Tools["Tbr New Customer"]});

            _cmdMgr.Commands["DeleteCustomer"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Delete Customer"],
                _tbrManager.Tools["Tbr Delete Customer"]});

            _cmdMgr.Commands["NewProject"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu New Project"],
                _tbrManager.Tools["Tbr New Project"]});

            _cmdMgr.Commands["DeleteProject"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Delete Project"],
                _tbrManager.Tools["Tbr Delete Project"]});

            _cmdMgr.Commands["NewTask"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu New Task"],
                _tbrManager.Tools["Tbr New Task"]});

            _cmdMgr.Commands["DeleteTask"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu Delete Task"],
                _tbrManager.Tools["Tbr Delete Task"]});

            // Settings and the help-menu commands each bind only a menu tool.
            _cmdMgr.Commands["ProgrammSettings"].CommandInstances.Add(
                _tbrManager.Tools["Menu Programm Settings"]);

            _cmdMgr.Commands["ALBEZOWebSite"].CommandInstances.Add(
                _tbrManager.Tools["Menu ALBEZO Site"]);

            _cmdMgr.Commands["SupportPage"].CommandInstances.Add(
                _tbrManager.Tools["Menu Support Page"]);

            _cmdMgr.Commands["SuggestNewFeature"].CommandInstances.Add(
                _tbrManager.Tools["Menu Suggest"]);

            _cmdMgr.Commands["LSWebSite"].CommandInstances.Add(
                _tbrManager.Tools["Menu LS Site"]);

            _cmdMgr.Commands["EPWebSite"].CommandInstances.Add(
                _tbrManager.Tools["Menu EP Site"]);

            _cmdMgr.Commands["About"].CommandInstances.Add(new object[] {
                _tbrManager.Tools["Menu About"]});
        }        

        /// <summary>
        /// Stores a fresh state object in each list-bar item and tab Tag. The handlers later hand
        /// these instances to _menuStateManager.
        /// </summary>
        private void InitMenuStates() {            
            // Indices follow the item order built in InitializeComponent: Timesheet, Projects &
            // Tasks, Reports. Tab 0 is the table view and tab 1 is the tree view.
            _lstvLeftMenu.Groups[0].Items[0].Tag = new TimeSheetItem();
            _lstvLeftMenu.Groups[0].Items[1].Tag = new ProjectsTasksItem();
            _lstvLeftMenu.Groups[0].Items[2].Tag = new ReportsItem();
            // These tags are what the tab and list-bar handlers cast to IMenuState.
            _tabControl.Tabs[0].Tag = new TableViewSubPage();
            _tabControl.Tabs[1].Tag = new TreeViewSubPage();            
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Pages are hidden, not removed, so they stay in the panel and can be shown again without
        /// being re-added.
        /// </summary>
        private void ClearTreePanel() {
            // Hides every control in the tree panel, including the message page and any entity
            // editor. The next page shown must be brought forward explicitly.
            foreach (Control c in _treeViewPage.Panel.Controls)
                c.Hide();
        }

        /// <summary>
        /// Any message page allows creating a customer. BringToFront keeps it above the hidden
        /// pages docked in the same panel.
        /// </summary>
        private void SetMessagePage(string message) {
            _cmdMgr.Commands["NewCustomer"].Enabled = true;
            _treeViewPage.Panel.SuspendLayout();
            _selectTaskRequestPage.SuspendLayout();                                              
            // Adding the page here makes sure it lives in the tree panel before it is docked and
            // shown.
            _treeViewPage.Panel.Controls.Add(_selectTaskRequestPage);            
            // Only the main message is set here. Link texts are changed only by the two setters
            // below, so callers that show a plain message leave them as they were.
            _selectTaskRequestPage.MessageText = message;            
            _selectTaskRequestPage.Dock = DockStyle.Fill;
            _selectTaskRequestPage.BringToFront();
            _selectTaskRequestPage.Show();
            _selectTaskRequestPage.ResumeLayout();
            _treeViewPage.Panel.ResumeLayout();            
        }

        /// <summary>
        /// Sets the text of the link label whose click runs OnLabelAddCustomerClicked.
        /// </summary>
        private void SetLinkOnMessagePage(string link) {
            _selectTaskRequestPage.LinkText = link;
        }

        /// <summary>
        /// Sets the text shown after the link label.
        /// </summary>
        private void SetMessageAfterLink(string text) {
            _selectTaskRequestPage.AfrerLinkText = text;            
        }
        /// <summary>
        /// Attaches the four tree events: node selection, node and empty-area context menus, and a
        /// click on an empty area.
        /// </summary>
        private void TreeViewEnentsSubscriber() {
            _treeViewPage.Tree.ObjectSelected +=
                new TreeViewStrategy.ObjectSelectEventHandler(NodeSelected);
            _treeViewPage.Tree.PopupMenuSelected +=
                new TreeViewStrategy.PopupMenuSelectedEventHandler(TreeViewPopupMenuSelected);
            _treeViewPage.Tree.EmptyPopupMenuSelected +=
                new TreeViewStrategy.EmptyPopupMenuSelectedEventHandler(TreeViewEmptyPopupMenuSelected);
            _treeViewPage.Tree.EmptyTreeobjectSelected +=
                new TreeViewStrategy.EmptyTreeObjectSelectedEventHandler(EmptyTreeobjectSelected);
        }        
        #endregion

        #region Event Handlers        

        /// <summary>
        /// Rebuilds the tree context menu for the node under the cursor. The item subset depends on
        /// the node's tag, and nothing is offered under a disabled customer.
        /// </summary>
        private void TreeViewPopupMenuSelected(object treeNode, object popupMenu) {
            MenuExtender menuExt = new MenuExtender();
            menuExt.ImageList = _imgContextMenu;

            // Items are built fresh each time the menu opens, so each one has a single Click
            // subscription and no handlers pile up.
            System.Windows.Forms.MenuItem miAddCustomer = new System.Windows.Forms.MenuItem();
            miAddCustomer.DefaultItem = true;
            menuExt.SetExtEnable(miAddCustomer, true);
            // Image indexes point into _imgContextMenu: 0 add customer, 1 add project, 2 delete
            // customer, 3 delete project, 4 add task, 5 delete task.
            menuExt.SetImageIndex(miAddCustomer, 0);
            miAddCustomer.OwnerDraw = true;
            miAddCustomer.Text = GetString("MenuItemAddCustomer");            
            miAddCustomer.Click += new EventHandler(AddCustomer);

            System.Windows.Forms.MenuItem miAddProject = new System.Windows.Forms.MenuItem();
            miAddProject.DefaultItem = true;
            menuExt.SetExtEnable(miAddProject, true);
            menuExt.SetImageIndex(miAddProject, 1);
            miAddProject.OwnerDraw = true;
            miAddProject.Text = GetString("MenuItemAddProject");
            miAddProject.Click += new EventHandler(AddProject);

            System.Windows.Forms.MenuItem miDeleteCustomer = new System.Windows.Forms.MenuItem();
            miDeleteCustomer.DefaultItem = true;
            menuExt.SetExtEnable(miDeleteCustomer, true);
            menuExt.SetImageIndex(miDeleteCustomer, 2);
            miDeleteCustomer.OwnerDraw = true;
            miDeleteCustomer.Text = GetString("MenuItemDeleteCustomer");
            miDeleteCustomer.Click += new System.EventHandler(this.MiDeleteCustomer);

            System.Windows.Forms.MenuItem miAddTask = new System.Windows.Forms.MenuItem();
            miAddTask.DefaultItem = true;
            menuExt.SetExtEnable(miAddTask, true);
            menuExt.SetImageIndex(miAddTask, 4);
            miAddTask.OwnerDraw = true;
            miAddTask.Text = GetString("MenuItemAddTask");
            miAddTask.Click += new EventHandler(AddTask);

            System.Windows.Forms.MenuItem miDeleteProject = new System.Windows.Forms.MenuItem();
            miDeleteProject.DefaultItem = true;
            menuExt.SetExtEnable(miDeleteProject, true);
            menuExt.SetImageIndex(miDeleteProject, 3);
            miDeleteProject.OwnerDraw = true;
            miDeleteProject.Text = GetString("MenuItemDeleteProj");
            miDeleteProject.Click += new EventHandler(DeleteProject);

            System.Windows.Forms.MenuItem miDeleteTask = new System.Windows.Forms.MenuItem();
            miDeleteTask.DefaultItem = true;
            menuExt.SetExtEnable(miDeleteTask, true);
            menuExt.SetImageIndex(miDeleteTask, 5);
            miDeleteTask.OwnerDraw = true;
            miDeleteTask.Text = GetString("MenuItemDeleteTask");
            miDeleteTask.Click += new EventHandler(DeleteTask);

            System.Windows.Forms.MenuItem miAddTE = new System.Windows.Forms.MenuItem();
            miAddTE.DefaultItem = true;
            menuExt.SetExtEnable(miAddTE, true);
            menuExt.SetImageIndex(miAddTE, 1);
            miAddTE.OwnerDraw = true;
            miAddTE.Text = GetString("MenuItemAddTE");
            miAddTE.Click += new EventHandler(AddTimeEntry);

            // Only a WinForms ContextMenu is expected here; any other object leaves menu null.
            System.Windows.Forms.ContextMenu menu = popupMenu as System.Windows.Forms.ContextMenu;
            
            // The menu object is reused between openings, so old items are dropped before the new
            // set is added.
            menu.MenuItems.Clear();
            // A null node means a click outside any node, so only Add customer is offered.
            if (treeNode == null) {
                menu.MenuItems.Add(miAddCustomer);
            }
            else {
                // Non-null nodes are expected to be TreeNodeBase with an entity tag.
                TreeNodeBase node = treeNode as TreeNodeBase;
                if (node.Tag is Customer) {
                    Customer customer = node.Tag as Customer;
                    // A disabled customer and everything under it gets no context menu. The user
                    // is told why, and the emptied menu shows nothing.
                    if (customer.IsEnabled == false) {
                        MessageBox.Show(GetString("MessageCustomerDisabled"), "ALBEZO .NET",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        menu.MenuItems.Clear();
                        return;
                    }
                }
                else
                if (node.Tag is Project) {
                    // A project node's direct parent is expected to be its customer node.
                    Customer customer = (node.Parent as TreeNodeBase).Tag as Customer;
                    if (customer.IsEnabled == false) {
                        MessageBox.Show(GetString("MessageCustomerDisabled"), "ALBEZO .NET",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        menu.MenuItems.Clear();
                        return;
                    }
                }
                else
                    if (node.Tag is Task) {
                    // Tasks can sit under other tasks, so the walk climbs until it meets the
                    // customer node. Every task node must have a customer ancestor, or the loop
                    // runs off the root.
                    UltraTreeNode parentNode = node.Parent;
                    while (parentNode.Tag.GetType() != typeof(Customer))
                            parentNode = parentNode.Parent;

                    Customer customer = parentNode.Tag as Customer;
                    if (customer.IsEnabled == false) {
                        MessageBox.Show(GetString("MessageCustomerDisabled"), "ALBEZO .NET",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        menu.MenuItems.Clear();
                        return;
                    }
                }
                Debug.Assert(node != null);
                if (node == null)
                    return;

                // Tags are read as IDomainObject. A tag of another type matches none of the
                // branches below and leaves the menu empty.
                IDomainObject entity = node.Tag as IDomainObject;

                // Cleared again so the item set always starts empty after the disabled-customer
                // checks.
                menu.MenuItems.Clear();
                // A customer node offers add customer, add project and delete customer. It is
                // expanded so a project added from here is visible at once.
                if (entity is Customer) {
                    menu.MenuItems.Add(miAddCustomer);
                    menu.MenuItems.Add(miAddProject);
                    menu.MenuItems.Add(miDeleteCustomer);
                    node.Expanded = true;
                }
                else
                    if (entity is Project) {
                        menu.MenuItems.Add(miAddTask);
                        menu.MenuItems.Add(miDeleteProject);
                        node.Expanded = true;
                    }
                    else
                        if (entity is Task) {
                            // Both branches build the same items, Add Task when the parent is a
                            // project and then Delete Task, so the current state does not change
                            // the result.
                            if (_menuStateManager.MenuState is ProjectsTasksItem ) {
                                // Add Task is offered only for tasks directly under a project.
                                // AddTask turns such a node into a parent of subtasks, so the menu
                                // never creates a third task level.
                                if ((node.Parent as TreeNodeBase).Tag is Project)
                                    menu.MenuItems.Add(miAddTask);
                                menu.MenuItems.Add(miDeleteTask);
                            }
                            else {
                                if ((node.Parent as TreeNodeBase).Tag is Project)
                                    menu.MenuItems.Add(miAddTask);
                                menu.MenuItems.Add(miDeleteTask);
                            }
                        }
            }
        }        

        /// <summary>
        /// An empty area of the tree resets all commands and offers only Add customer.
        /// </summary>
        private void TreeViewEmptyPopupMenuSelected(object sender, object popupMenu) {
            // Resets the commands first, so nothing from the previously selected entity stays
            // enabled while the empty area is in use.
            DisableAllActions();
            _cmdMgr.Commands["NewCustomer"].Enabled = true;
            System.Windows.Forms.ContextMenu menu = popupMenu as System.Windows.Forms.ContextMenu;
            menu.MenuItems.Clear();
            MenuExtender menuExt = new MenuExtender();
            menuExt.ImageList = _imgContextMenu;

            System.Windows.Forms.MenuItem miAddCustomer = new System.Windows.Forms.MenuItem();
            miAddCustomer.DefaultItem = true;
            menuExt.SetExtEnable(miAddCustomer, true);
            menuExt.SetImageIndex(miAddCustomer, 0);
            miAddCustomer.OwnerDraw = true;
            // The caption here is fixed text, while the node menu reads the same item's caption
            // through GetString.
            miAddCustomer.Text = "Add customer";            
            miAddCustomer.Click += new EventHandler(AddCustomer);

            menu.MenuItems.Add(miAddCustomer);
        }

        /// <summary>
        /// Pending edits of the previously shown entity are saved first, because presenters save
        /// against the tree's OldSelectedNode. Then the commands are recomputed for the new entity,
        /// and only then is its page shown.
        /// </summary>
        private void NodeSelected(object sender) {
            // The result of ApplyChanges is not checked, so the selection goes ahead even when the
            // save fails.
            ApplyChanges();
            // Assume that all node tag object implement IDomainObject interface
            if (ActiveEntityChanged != null)
                ActiveEntityChanged(sender);
            // The sender is the selected node's tag. A null or non-IDomainObject sender reaches
            // ShowPage as null.
            IDomainObject entity = sender as IDomainObject;
            // The request page is hidden so the editor about to be shown is not covered by it.
            _selectTaskRequestPage.Hide();            
            // The same tree serves two states. The time sheet tree view shows time-entry pages,
            // and the Projects & Tasks item shows entity editors.
            if (_menuStateManager.MenuState is TreeViewSubPage)                 
                _timeSheetNodePresenter.ShowPage(entity);
            else
                if ( _menuStateManager.MenuState is ProjectsTasksItem )
                    _projectsTasksNodePresenter.ShowPage(entity);
        }

        // for Tree Menu Strip
        private void AddCustomer(object sender, EventArgs e) {
            // Also runs from the New Customer command and the message page link, which pass a null
            // sender.
            RequestForm requestForm = new RequestForm();
            requestForm.RequestText = GetString("RequestFormAddCustomer");            
            requestForm.ShowDialog();

            string newCustomerName = requestForm.Value;

            // For example, pressing OK with an empty box returns, and so does Cancel with any
            // text.
            if (newCustomerName == "" || requestForm.DialogResult == DialogResult.Cancel)
                return;

            // Names are compared with == against root node tags, so the check is exact and
            // case-sensitive. Every root node must be tagged with a Customer.
            if (IsCustomerWithSameNameExist(newCustomerName))
                MessageBox.Show(GetString("ErrorCustomerExists"), "ALBEZO .NET",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else {
                string emptyField = String.Empty;
                // Only the company name is filled in. The other text fields start empty, the
                // number is 0 and the flag is true.
                Customer customer = CustomerService.AddNewCustomer
                    (newCustomerName, emptyField, emptyField, emptyField,
                    emptyField, emptyField, emptyField, 0, true, emptyField);
                // Image index 0 is the customer icon. The text is set after the node joins the
                // tree, from the stored company name.
                TreeNodeBase node = new TreeNodeBase("", 0, 0);
                node.Tag = customer;
                _treeViewPage.Tree.Nodes.Add(node);
                node.Text = customer.CompanyName;
                // The new customer becomes the selected and active node.
                node.Selected = true;
                _treeViewPage.Tree.ActiveNode = node;
            }
        }

        /// <summary>
        /// Expects the active node to be a customer node. The tree context menu and
        /// OnCmdDeleteCustomer are the callers.
        /// </summary>
        private void DeleteCustomer(object sender, EventArgs e) {
            TreeNodeBase customerNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(customerNode != null);
            Customer customer = customerNode.Tag as Customer;
            // Answering No leaves storage and tree unchanged.
            if (MessageBox.Show(GetString("DeleteCustomerConfirmMsg"), "ALBEZO .NET",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                // The customer is removed from storage first and its tree node second. New Project
                // is switched off because no customer remains selected.
                CustomerService.DeleteCustomer(customer);
                // Erase child nodes
                customerNode.Nodes.Clear();
                _treeViewPage.Tree.Nodes.Remove(customerNode);
                _cmdMgr.Commands["NewProject"].Enabled = false;
            }
        }

        private void DuplicateCustomer(object sender, EventArgs e) {
            TreeNodeBase customerNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(customerNode != null);
            Customer oldCustomer = customerNode.Tag as Customer;                        
            Customer newCustomer = CustomerService.DuplicateCustomer(oldCustomer);
            TreeNodeBase newCustomerNode = new TreeNodeBase(newCustomer.CompanyName);
            customerNode.Nodes.Add(newCustomerNode);
        }

        /// <summary>
        /// Expects the active node to be a customer node, whose tag supplies the new project's
        /// customer id.
        /// </summary>
        private void AddProject(Object sender, EventArgs e) {
            TreeNodeBase node = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Customer customer = node.Tag as Customer;
            RequestForm requestForm = new RequestForm();
            requestForm.RequestText = GetString("RequestFormAddProject");
            requestForm.ShowDialog();

            string newProjectName = requestForm.Value;

            if (newProjectName=="" || requestForm.DialogResult == DialogResult.Cancel)
                return;

            // Only direct children of the active customer node are checked, with exact text
            // comparison.
            if (IsProjectWithSameNameExist(node, newProjectName))
                MessageBox.Show("Project with the same name already exists in tree, please enter a new name", "ALBEZO .NET",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else {
                // Descriptions start empty, the three dates are all the current time and the two
                // numeric arguments are 1. The project is tied to the active customer's id.
                Project newProject = ProjectService.AddNewProject
                    (newProjectName, string.Empty, 1, DateTime.Now,
                    DateTime.Now, DateTime.Now, 1, customer.CustomerID);

                // Image index 1 is the project icon. The tag is set after the node is added,
                // before it is selected.
                TreeNodeBase childNode = new TreeNodeBase(newProjectName, 1, 1);
                node.Nodes.Add(childNode);
                childNode.Tag = newProject;
                node.Expanded = true;
                childNode.Selected = true;
                _treeViewPage.Tree.ActiveNode = childNode;
            }
        }

        /// <summary>
        /// Compares only the direct children's text, exactly and case-sensitively. For example,
        /// "Alpha" and "alpha" are treated as different names.
        /// </summary>
        private bool IsProjectWithSameNameExist(TreeNodeBase node, string projectName) {
            foreach (UltraTreeNode n in node.Nodes)
                if (n.Text == projectName)
                    return true;
            return false;
        }

        /// <summary>
        /// The same exact, case-sensitive check over a node's direct children, here for task names.
        /// </summary>
        private bool IsTaskWithSameNameExist(TreeNodeBase node, string taskName) {
            foreach (UltraTreeNode n in node.Nodes)
                if (taskName == n.Text)
                    return true;
            return false;
        }

        /// <summary>
        /// Expects the active node to be a project node with a parent customer node.
        /// </summary>
        private void DeleteProject(object sender, EventArgs e) {
            TreeNodeBase projectNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(projectNode != null);
            Project project = projectNode.Tag as Project;            
            if (MessageBox.Show(GetString("DeleteProjectConfirmMsg"), "ALBEZO .NET",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                // The project is removed from storage before its node leaves the tree.
                ProjectService.DeleteProject(project);
                // After a delete the parent becomes the active node, so the tree never keeps a
                // removed node active. DeleteTask does the same.
                TreeNodeBase parentNode = projectNode.Parent as TreeNodeBase;
                parentNode.Nodes.Remove(projectNode);
                parentNode.Selected = true;
                _treeViewPage.Tree.ActiveNode = parentNode;
            }
        }

        private void DuplicateProject(object sender, EventArgs e) {
            TreeNodeBase oldProjectNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(oldProjectNode != null);
            Project oldProject = oldProjectNode.Tag as Project;
            ProjectService.DuplicateProject(oldProject);
            TreeNodeBase currentProjectNode = oldProjectNode.Parent as TreeNodeBase;
            TreeNodeBase duplicateProject = new TreeNodeBase(oldProject.Name);
            duplicateProject.Tag = oldProject;
            currentProjectNode.Nodes.Add(duplicateProject);
        }

        /// <summary>
        /// Expects the active node to be a project or a task node. Any other tag passes the dialog
        /// and then adds nothing.
        /// </summary>
        private void AddTask(Object sender, EventArgs e) {
            TreeNodeBase node = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(node != null);
            RequestForm requestForm = new RequestForm();
            requestForm.RequestText = GetString("RequestFormAddTask");
            requestForm.ShowDialog();

            string newTaskName = requestForm.Value;
            if (newTaskName == "" || requestForm.DialogResult == DialogResult.Cancel)
                return;

            // A project node gets a top-level task, with parent task id 0. A task node gets a
            // subtask under it, with the parent's id. Both take the category and rate from the
            // owning project.
            if ((node.Tag as Project) != null) {
                // means that a new Task is added
                Project project = (node.Tag as Project);
                Debug.Assert(project != null);
                // The category comes from the owning project, so a new task always starts in its
                // project's current category.
                Category category = ProjectService.GetCurrentProjectCategory(project);
                // The project id is cast to int for the service. The trailing numeric arguments
                // are passed as 1 and 0 unchanged.
                Task task = TaskService.AddNewTask((int)project.ID, 0, newTaskName,
                    string.Empty, (int)category.ID, 1, project.Rate, 0);
                // Image index 2 is the task icon in the tree image list; projects use 1 and
                // customers 0.
                TreeNodeBase childNode = new TreeNodeBase(newTaskName, 2, 2);
                childNode.Tag = task;
                node.Nodes.Add(childNode);
                node.Expanded = true;
                childNode.Selected = true;
                childNode.Selected = true;
                _treeViewPage.Tree.ActiveNode = childNode;
            }
            else
            if ((node.Tag as Task) != null) {
                // means that a new subtask is added
                Task ptask = (node.Tag as Task);
                Debug.Assert(ptask != null);
                // A subtask looks up its project by the parent task's ProjectID to read the
                // category and rate.
                Project project = ProjectService.GetProjectByID(ptask.ProjectID);
                Category category = ProjectService.GetCurrentProjectCategory(project);
                Task newTask = TaskService.AddNewTask(ptask.ProjectID, (int)ptask.ID, newTaskName,
                    string.Empty, (int)category.ID, 1, project.Rate, 0);
                // The node text comes from the stored task's Title rather than the typed name.
                TreeNodeBase childNode = new TreeNodeBase(newTask.Title, 2, 2);
                childNode.Tag = newTask;
                node.Nodes.Add(childNode);
                node.Expanded = true;
                childNode.Selected = true;
                childNode.Selected = true;
                _treeViewPage.Tree.ActiveNode = childNode;
            }                        
        }

        /// <summary>
        /// Expects the active node to be a task node. Its parent can be a project or another task.
        /// </summary>
        private void DeleteTask(object sender, EventArgs e) {
            TreeNodeBase taskNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(taskNode != null);
            Task task = taskNode.Tag as Task;
            Debug.Assert(task != null);
            if (MessageBox.Show(GetString("DeleteTaskConfirmMsg"), "ALBEZO .NET",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                // The task is deleted in storage before its node is removed.
                TaskService.DeleteTask(task);
                TreeNodeBase parentNode = taskNode.Parent as TreeNodeBase;
                parentNode.Nodes.Remove(taskNode);
                parentNode.Selected = true;
                _treeViewPage.Tree.ActiveNode = parentNode;
            }
        }

        private void AddTimeEntry(object sender, EventArgs e) {
            TreeNodeBase taskNode = _treeViewPage.Tree.ActiveNode as TreeNodeBase;
            Debug.Assert(taskNode != null);
        }

        /// <summary>
        /// Every dirty presenter is cleared, not just the first one, unlike ApplyChanges.
        /// </summary>
        public void CancelInput() {
            // For example, with the grid and the customer editor both dirty, both are cleared,
            // while ApplyChanges would save only the grid.
            foreach (object entry in _presenters) {
                IPresenter presenter = entry as IPresenter;
                if (presenter.IsDirty)                    
                    presenter.Clear();
            }
            // Save and Cancel are turned off afterwards, since no pending edit remains.
            DisableEntityCommands();
        }

        public bool ApplyChanges() {
            // Only the first dirty presenter, in _presenters order, is saved, and its result is
            // returned at once. Callers treat false as "stay where you are", so a failed save
            // blocks the page, tab or menu switch that triggered it. When nothing is dirty the
            // result is true.
            foreach (object entry in _presenters) {
                IPresenter presenter = entry as IPresenter;

                if (presenter.IsDirty) {
                    // For example, with the customer and task presenters both dirty, only the
                    // customer one is saved and the task edit stays pending.
                    bool ret = presenter.Save(_treeViewPage.Tree.OldSelectedNode);
                    // Save and Cancel are switched off even when the save returns false.
                    DisableEntityCommands();
                    return ret;                    
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the editor whose page is visible, checked in the order customer, project, task,
        /// time entry, so at most one of these editors is saved per call.
        /// </summary>
        public void SaveChanges() {
            if (_pageCustomer.Visible) {
                // The active node is set to null and then back to the same node, which makes the
                // tree activate it again after the save. The sequence repeats for each entity page
                // below.
                UltraTreeNode oldNode = _treeViewPage.Tree.ActiveNode;                
                _customerPersenter.DoSave(oldNode);
                _treeViewPage.Tree.ActiveNode = null;
                _treeViewPage.Tree.ActiveNode = oldNode;
            }
            else
                if (_pageProject.Visible) {
                    UltraTreeNode oldNode = _treeViewPage.Tree.ActiveNode;                    
                    _projectPresenter.DoSave(oldNode);
                    _treeViewPage.Tree.ActiveNode = null;
                    _treeViewPage.Tree.ActiveNode = oldNode;
                }
                else
                    if (_pageTask.Visible) {
                        UltraTreeNode oldNode = _treeViewPage.Tree.ActiveNode;                        
                        _taskPresenter.DoSave(oldNode);
                        _treeViewPage.Tree.ActiveNode = null;                        
                        _treeViewPage.Tree.ActiveNode = oldNode;                        
                    }
                    else
                        if (_pageTimeEntry.Visible)
                            _timeEntryPresenter.DoSave();
            // The grid is saved whenever the table view is the current state, independent of which
            // tree page is visible.
            if (_menuStateManager.MenuState is TableViewSubPage)
                _timeSheetPresenter.DoSave();
            // Save and Cancel are switched off once the save has been attempted.
            DisableEntityCommands();
        }


        /// <summary>
        /// Touches only Save Entry and Cancel Entry. Entity commands keep their current state.
        /// </summary>
        private void DisableEntityCommands() {
            _cmdMgr.Commands["SaveEntry"].Enabled = false;
            _cmdMgr.Commands["CancelEntry"].Enabled = false;
        }
        
        private void OnTabControlSelectedIndexChanging(object sender, SelectedTabChangingEventArgs e) {                  
            // Pending edits are saved before the tab changes. The change still goes ahead when the
            // save fails.
            ApplyChanges();
            UltraTab activeTab = e.Tab;            
        }        

        /// <summary>
        /// The sender is expected to be the TimeSheetPage tab control.
        /// </summary>
        private void OnTabControlSelectedIndexChanged(object sender, SelectedTabChangedEventArgs e) {
            TimeSheetPage timeSheet = sender as TimeSheetPage;
            UltraTab selectedTab = timeSheet.SelectedTab;
            if (selectedTab != null)
                _menuStateManager.MenuState = (IMenuState)selectedTab.Tag;

            if (_menuStateManager.MenuState is TreeViewSubPage) {
                if (_treeViewPage.Tree.Nodes.Count == 0) {
                    // The tree is filled lazily; it is reloaded only when it has no root nodes.
                    _treeViewPage.Tree.DataSource = this._dataProvider;
                    _treeViewPage.Tree.Fill();
                }
            }
            else
                _timeSheetPresenter.View(null);            
        }

        private void OnTabControlPaint(object sender, PaintEventArgs e) {
        }
        
        private void OnMenuStateChanged(object sender, EventArgs e) {  
            // Pending edits are saved and every entity command is switched off before the new
            // state decides which commands to enable again.
            ApplyChanges();
            DisableAllActions();
            // The sender is the new state object itself, not the manager.
            IMenuState state = (IMenuState) sender;
            if (state is TreeViewSubPage) {                
                _sbStatusPage.Text = GetString("StatusbarTxtTPTreeView");                
                // Every page in the tree panel is hidden before the message page is chosen.
                ClearTreePanel();                           
                // The tree page is shared with the Projects & Tasks view, which moves it into
                // _panelMain. It is moved back onto the tree tab here.
                _tpTreeView.Controls.Add(_treeViewPage);                
                // The tree page is shown again because the Projects & Tasks view may have hidden
                // it while it was in the main panel.
                _treeViewPage.Show();                                
                // An empty tree gets the add-customer message with its link. Otherwise the user is
                // asked to select a task.
                if (!IsCustomerExistInTree()) {
                    SetMessagePage(GetString("AddCustomerRequest"));
                    SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                    SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));                    
                }
                else
                    SetMessagePage(GetString("SelectTaskRequest"));
            }
            else
            if (state is TimeSheetItem) {
                // Choosing the Timesheet item hands over to the state stored on the selected tab,
                // so tree-view or table-view handling applies.
                IMenuState menuState = (IMenuState) _tabControl.SelectedTab.Tag;
                if (menuState is TreeViewSubPage) {
                    _sbStatusPage.Text = GetString("StatusbarTxtTPTreeView");
                    // Assigning the tab's state runs this handler again, nested, with the
                    // tree-view or table-view branch.
                    _menuStateManager.MenuState = menuState;                    
                    ClearTreePanel();
                }
                else
                    if (menuState is TableViewSubPage)
                        _menuStateManager.MenuState = menuState;
            }
            else
            if (state is TableViewSubPage) {
                // The status text is set even when the grid ends up disabled.
                _sbStatusPage.Text = GetString("StatusbarTxtTPTableView");
                // Enabled is set first, so a grid disabled earlier becomes usable once tasks and
                // an enabled customer exist.
                _gridTableView.Enabled = true;                
                // The grid is usable only when some project has a task and at least one customer
                // is enabled; otherwise it stays disabled.
                if (IsTaskExistInTree() && IsEnabledCustomerExistInTree()) {
                    _cmdMgr.Commands["AddTimeEntry"].Enabled = true;
                    _timeSheetPresenter.View(null);                                       
                }
                else
                    _gridTableView.Enabled = false;                    
            }
        }

        /// <summary>
        /// Root nodes are expected to carry Customer tags. Returns false for an empty tree.
        /// </summary>
        private bool IsEnabledCustomerExistInTree() {
            // For example, with customers A (disabled) and B (enabled), the loop stops at B and
            // returns true. With only disabled customers it returns false.
            if (!IsCustomerExistInTree())
                return false;
            foreach (TreeNodeBase node in _treeViewPage.Tree.Nodes) {                
                Customer customer = node.Tag as Customer;
                if (customer.IsEnabled)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Queries storage for each customer's projects, so the cost grows with the number of root
        /// nodes.
        /// </summary>
        private bool IsTaskExistInTree() {            
            // Returns on the first project found with tasks, so the storage calls stop early when
            // an early customer has one.
            foreach (UltraTreeNode customerNode in _treeViewPage.Tree.Nodes) {
                Customer customer = customerNode.Tag as Customer;
                ProjectCollection projects = CustomerService.GetProjectsForCustomer(customer, false);
                foreach (Project project in projects)
                    if (ProjectService.HasTasks(project)) 
                        return true;
            }
            return false;
        }

        private bool IsCustomerExistInTree() {
            // Counts root nodes only, which are the customer nodes.
            return _treeViewPage.Tree.Nodes.Count != 0;
        }
        
        /// <summary>
        /// Root tags are expected to be Customer. The company name is compared exactly and
        /// case-sensitively.
        /// </summary>
        private bool IsCustomerWithSameNameExist(string name) {
            foreach (UltraTreeNode node in _treeViewPage.Tree.Nodes) {
                Customer customer = node.Tag as Customer;
                if (customer.CompanyName == name)
                    return true;
            }
            return false;
        }        

        /// <summary>
        /// Cut, Copy, Paste, Exit, reports, settings and help are never switched off here.
        /// </summary>
        private void DisableAllActions() {            
            // Switches off the time entry and entity create/delete commands, then Save and Cancel.
            _cmdMgr.Commands["AddTimeEntry"].Enabled = false;
            _cmdMgr.Commands["DeleteTimeEntry"].Enabled = false;
            _cmdMgr.Commands["NewCustomer"].Enabled = false;
            _cmdMgr.Commands["DeleteCustomer"].Enabled = false;
            _cmdMgr.Commands["NewProject"].Enabled = false;
            _cmdMgr.Commands["DeleteProject"].Enabled = false;
            _cmdMgr.Commands["NewTask"].Enabled = false;
            _cmdMgr.Commands["DeleteTask"].Enabled = false;

            _cmdMgr.Commands["SaveEntry"].Enabled = false;
            _cmdMgr.Commands["CancelEntry"].Enabled = false;            
        }

        
        #endregion

        #region CommandInstance Click Handlers                        
        /// <summary>
        /// Opens a fixed address through GoToWebPage.
        /// </summary>
        private void OnCmdEPWebSite(Command cmd) {
            GoToWebPage("http://www.projects-suite.example");
        }
        public void CommandHandler(Command cmd) {
            MessageBox.Show(cmd.Tag, "Command Executed");
        }

        /// <summary>
        /// The Save Entry command saves the visible editor and, in the table view, the grid.
        /// </summary>
        private void OnCmdSaveEntry(Command cmd) {
            SaveChanges();            
        }
        /// <summary>
        /// The Cancel Entry command discards every pending edit.
        /// </summary>
        private void OnCmdCancelEntry(Command cmd) {
            CancelInput();
        }
        /// <summary>
        /// The reports page is shown only when the pending edit saved or none existed.
        /// </summary>
        private void OnCmdOpenReports(Command cmd) {            
            if (ApplyChanges())
                _mainPagesViewer.ShowPage(new ReportsItem());
        }
        /// <summary>
        /// The reports page is shown only after a successful save, while the report wizard dialog
        /// opens in every case.
        /// </summary>
        private void OnCmdCreateNewReports(Command cmd) {
            if (ApplyChanges())
                _mainPagesViewer.ShowPage(new ReportsItem());
            _pageReports.ReportsWizard.ShowDialog();
        }
        /// <summary>
        /// Exit asks first. The result of ApplyChanges is not checked, so the form closes even if
        /// the save fails, and closing stores the window settings.
        /// </summary>
        private void OnCmdExit(Command cmd) {
            if (MessageBox.Show("Do you really want to exit?", "ALBEZO .NET",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                ApplyChanges();
                this.Close();
            }
        }

        private void OnCmdCut(Command cmd) {
            // SendKeys sends the Ctrl shortcut to the focused control, so these commands act on
            // whichever editor has focus.
            SendKeys.Send("^(X)");
        }

        private void OnCmdCopy(Command cmd) {
            SendKeys.Send("^(C)");
        }

        private void OnCmdPaste(Command cmd) {
            SendKeys.Send("^(V)");
        }

        /// <summary>
        /// The time entry page takes precedence when visible. Otherwise the grid is used only if it
        /// is visible.
        /// </summary>
        private void OnCmdAddTimeEntry(Command cmd) {
            if (_pageTimeEntry.Visible)
                _pageTimeEntry.AddTimeEntry();
            else
                if (_gridTableView.Visible) {
                    // The add-row style is switched just long enough to activate the template add
                    // row, then put back to the designer's TemplateOnBottom.
                    _gridTableView.DisplayLayout.Override.AllowAddNew =
                        Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;
                    _gridTableView.Rows.TemplateAddRow.Activate();
                    _gridTableView.DisplayLayout.Override.AllowAddNew =
                        Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
                } 
        }

        /// <summary>
        /// In the tree view the time entry page deletes, in the table view the grid presenter
        /// deletes, and other states do nothing.
        /// </summary>
        private void OnCmdDeleteTimeEntry(Command cmd) {
            if (_menuStateManager.MenuState is TreeViewSubPage)
                _pageTimeEntry.DeleteTimeEntry();
            else
                if (_menuStateManager.MenuState is TableViewSubPage)
                    _timeSheetPresenter.DeteteTimeEntry();
        }

        /// <summary>
        /// Runs the same dialog flow as the tree context menu, with a null sender.
        /// </summary>
        private void OnCmdNewCustomer(Command cmd) {
            AddCustomer(null, EventArgs.Empty);
        }
        /// <summary>
        /// After the delete, the message page is rebuilt so an empty tree shows the add-customer
        /// request instead of a stale page.
        /// </summary>
        private void OnCmdDeleteCustomer(Command cmd) {
            // If the user declines the delete, the checks below run against the unchanged tree.
            DeleteCustomer(null, EventArgs.Empty);
            // Delete Customer is switched off once no customer remains.
            if (!IsCustomerExistInTree())
                _cmdMgr.Commands["DeleteCustomer"].Enabled = false;
            if (_menuStateManager.MenuState is ProjectsTasksItem) {
                DisableAllActions();
                if (!IsCustomerExistInTree()) {
                    SetMessagePage(GetString("AddCustomerRequest"));
                    SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                    SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));
                }
                else
                    SetMessagePage(GetString("SelectTaskProjCustRequest"));
            }
            else
                if (_menuStateManager.MenuState is TreeViewSubPage)
                    if (!IsCustomerExistInTree()) {
                        SetMessagePage(GetString("AddCustomerRequest"));
                        SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                        SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));
                    }
        }
        /// <summary>
        /// The toolbar and menu entity commands reuse the tree context-menu handlers, which work on
        /// the tree's active node.
        /// </summary>
        private void OnCmdNewProject(Command cmd) {
            AddProject(null, EventArgs.Empty);
        }
        private void OnCmdDeleteProject(Command cmd) {
            DeleteProject(null, EventArgs.Empty);
        }
        private void OnCmdNewTask(Command cmd) {
            AddTask(null, EventArgs.Empty);
        }
        private void OnCmdDeleteTask(Command cmd) {
            DeleteTask(null, EventArgs.Empty);
        }
        private void OnCmdProgrammSettings(Command cmd) {
            // Opens the options dialog modally, with an empty list of types.
            ALBEZO.GUI.SettingsPages.OptionsForm settingsForm = new ALBEZO.GUI.SettingsPages.OptionsForm(new System.Collections.Generic.List<Type>());
            settingsForm.ShowDialog();
        }
        /// <summary>
        /// The help links all go through GoToWebPage.
        /// </summary>
        private void OnCmdALBEZOWebSite(Command cmd) {
            GoToWebPage("http://www.product-site.example");
        }
        private void OnCmdSupportPage(Command cmd) {
            GoToWebPage("http://www.product-site.example/support.asp");
        }
        /// <summary>
        /// Opens the feedback dialog modally.
        /// </summary>
        private void OnCmdSuggestNewFeature(Command cmd) {
            FeedbackForm suggestForm = new FeedbackForm();
            suggestForm.ShowDialog();
        }
        private void OnCmdLSWebSite(Command cmd) {
            GoToWebPage("http://www.vendor.example");
        }
        private void OnCmdAbout(Command cmd) {
            // The splash screen doubles as the About box and is shown for 3000 ms.
            int showSplashTimer = 3000;
            // The fade step and fade-in values are passed to the splash form as they are. Main
            // uses the same pair.
            double fadeOut = 0.05;
            int fadeIn = 20;            
            SplashForm.Showasyncsplash(showSplashTimer, fadeOut, fadeIn);
        }

        /// <summary>
        /// Process.Start with an address string hands it to the shell, which opens it with the
        /// default handler.
        /// </summary>
        private void GoToWebPage(string url) {
            Process.Start(url);
        }

        /// <summary>
        /// Starts from all entity commands off and enables only those valid for the new selection.
        /// A null sender leaves everything disabled.
        /// </summary>
        private void OnActiveEntityChanged(object sender) {
            DisableAllActions();
            if (sender == null)
                return;
            // The types are compared exactly, so subclasses of these entities get no commands.
            // Entities of a disabled customer also keep everything switched off.
            if (sender.GetType() == typeof(Customer)) {
                // For example, an enabled customer gets New Customer, Delete Customer and New
                // Project, and a disabled one gets none.
                if (((Customer)sender).IsEnabled){
                    _cmdMgr.Commands["NewCustomer"].Enabled = true;
                    _cmdMgr.Commands["DeleteCustomer"].Enabled = true;
                    _cmdMgr.Commands["NewProject"].Enabled = true;
                }                
            }
            else
                if (sender.GetType() == typeof(Project)) {                    
                    // A project's commands depend on its customer's flag, looked up through
                    // storage.
                    if (IsCustomerEnabled((Project) sender)) {
                        _cmdMgr.Commands["DeleteProject"].Enabled = true;
                        _cmdMgr.Commands["NewTask"].Enabled = true;
                    }
                }
                else
                    if (sender.GetType() == typeof(Task)) {                        
                        if (IsCustomerEnabled((Task)sender)) {
                            // The active node is expected to be the selected task's node, with a
                            // non-null parent.
                            UltraTreeNode node = _treeViewPage.Tree.ActiveNode;
                            // New Task is enabled only for a task directly under a project, the
                            // same rule as the context menu.
                            if (node.Parent.Tag is Project)
                                _cmdMgr.Commands["NewTask"].Enabled = true;                            
                            _cmdMgr.Commands["DeleteTask"].Enabled = true;                            
                            // Delete Time Entry is enabled for a task only in the timesheet tree
                            // view, where the time entry page is shown.
                            if (_menuStateManager.MenuState is TreeViewSubPage )
                                _cmdMgr.Commands["DeleteTimeEntry"].Enabled = true;
                        }
                    }                    
        }

        /// <summary>
        /// For example, a project whose CustomerID matches an enabled customer returns true. An id
        /// matching no customer returns false.
        /// </summary>
        private bool IsCustomerEnabled(Project project) {
            // All customers are loaded and scanned for every check. An unknown customer id counts
            // as disabled.
            CustomerCollection allCustomers = CustomerService.GetAllCustomers();
            foreach (Customer customer in allCustomers)
                if (customer.CustomerID == project.CustomerID)
                    return customer.IsEnabled;
            return false;
        }

        /// <summary>
        /// Resolves the task's project through storage and then uses the project check.
        /// </summary>
        private bool IsCustomerEnabled(Task task) {
            Project project = ProjectService.GetProjectByID(task.ProjectID);
            return IsCustomerEnabled(project);
        }

        /// <summary>
        /// Any dirty presenter enables Save and Cancel. DisableEntityCommands turns them off after
        /// a save or cancel.
        /// </summary>
        private void OnAfterSetDirty(IPresenter sender) {
            // The same handler serves every presenter, so the sender is not inspected.
            _cmdMgr.Commands["SaveEntry"].Enabled = true;
            _cmdMgr.Commands["CancelEntry"].Enabled = true;
        }

        private void OnMenuSelectedIndexChanged(object sender, EventArgs e) {
            // The flag marks this selection as handled, so OnLeftMenuItemActivated does not run
            // the same switch a second time for one click. It is cleared again when the save
            // fails, so the next activation can retry.
            _isCurrentItemAlreadySelected = true;
            // The sender is expected to be a ListView whose item Tags hold menu states.
            ListView.SelectedListViewItemCollection selectedItems = (sender as ListView).SelectedItems;
            if (selectedItems.Count > 0) {
                if (!ApplyChanges()) {
                    _isCurrentItemAlreadySelected = false;
                    return;
                                        
                }
                ListViewItem selectedItem = selectedItems[0];
                // Assigning the state raises MenuStateChanged before the page is shown.
                _menuStateManager.MenuState = (IMenuState)selectedItem.Tag;
                _mainPagesViewer.ShowPage(_menuStateManager.MenuState);
                if (_menuStateManager.MenuState is ProjectsTasksItem) {
                    _panelMain.SuspendLayout();
                    ClearTreePanel();
                    // The shared tree page is moved from the tree-view tab into the main panel for
                    // the Projects & Tasks view.
                    _panelMain.Controls.Add(_treeViewPage);
                    _panelMain.ResumeLayout();
                    if (!IsCustomerExistInTree()) {
                        SetMessagePage(GetString("AddCustomerRequest"));
                        SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                        SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));
                    }
                    else
                        SetMessagePage(GetString("SelectTaskProjCustRequest"));
                }
                else
                    if (_menuStateManager.MenuState is TreeViewSubPage)
                        if (!IsCustomerExistInTree())
                            SetMessagePage(GetString("AddCustomerRequest"));
                        else
                            SetMessagePage(GetString("SelectTaskRequest"));
                    else
                        if (_menuStateManager.MenuState is TableViewSubPage)
                            _timeSheetPresenter.View(null);
            }
        }

        /// <summary>
        /// Looks up a localized string by key for this form.
        /// </summary>
        private string GetString(string name) {
            return Globalizator.GetString(this, name);
        }


        /// <summary>
        /// Set by the selection handlers and read by OnLeftMenuItemActivated, so one click runs the
        /// state switch at most once.
        /// </summary>
        private bool _isCurrentItemAlreadySelected = false;

        private void OnLeftMenuItemActivated(object sender, EventArgs e) {
            // Runs the selection logic only when no selection handler has already done it for this
            // click. The flag is always cleared afterwards, so it covers a single click.
            if (!_isCurrentItemAlreadySelected)
                OnMenuSelectedIndexChanged(sender, EventArgs.Empty);
            _isCurrentItemAlreadySelected = false;
        }

        /// <summary>
        /// Assigning a fresh TreeViewSubPage runs the state change again, which rebuilds the
        /// tree-view message page.
        /// </summary>
        private void EmptyTreeobjectSelected() {
            // Nothing changes when the pending save fails.
            if (_menuStateManager.MenuState is TreeViewSubPage) {
                if (ApplyChanges()) {
                    // A new instance is assigned rather than the current one, so the state-change
                    // handler runs again even though the state type is unchanged.
                    _menuStateManager.MenuState = new TreeViewSubPage();
                    DisableAllActions();
                }
            }
            else
                if (_menuStateManager.MenuState is ProjectsTasksItem)
                    if (ApplyChanges()) {
                        // In Projects & Tasks mode the message page is rebuilt here directly
                        // instead of through a state change.
                        DisableAllActions();
                        if (!IsCustomerExistInTree()) {
                            SetMessagePage(GetString("AddCustomerRequest"));
                            SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                            SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));
                        }
                        else
                            SetMessagePage(GetString("SelectTaskProjCustRequest"));
                    }
        }

        /// <summary>
        /// The active node is cleared after adding, so the panel shows the "nothing selected"
        /// message instead of the new customer.
        /// </summary>
        private void OnLabelAddCustomerClicked() {
            // If the dialog is cancelled, no node is added and the steps below work on the
            // existing tree.
            AddCustomer(null, EventArgs.Empty);
            _treeViewPage.Tree.ActiveNode = null;
            // Runs only when at least one customer exists, so an empty tree keeps its add-customer
            // message.
            if (_treeViewPage.Tree.Nodes.Count > 0)
                EmptyTreeobjectSelected();
        }

        private void MainForm_Load(object sender, System.EventArgs e) {
            // The form's own texts are translated on Load, after Init has already built the
            // controls.
            Globalizator.Translate(this);
            Infragistics.Shared.ResourceCustomizer customizer =
                Infragistics.Win.UltraWinGrid.Resources.Customizer;
            // The customizer is static, so these texts apply to every UltraGrid in the process,
            // not only this form's grid.
            customizer.SetCustomizedString("GroupByBoxDefaultPrompt", GetString("GroupByBoxDefaultPrompt"));
            customizer.SetCustomizedString("DeleteMultipleRowsPrompt", GetString("DeleteMultipleRowsPrompt"));
            customizer.SetCustomizedString("DeleteSingleRowPrompt", GetString("DeleteSingleRowPrompt"));
            customizer.SetCustomizedString("DeleteRowsMessageTitle", GetString("DeleteRowsMessageTitle"));
            customizer.SetCustomizedString("RowFilterDropDownAllItem", GetString("RowFilterDropDownAllItem"));                                    
            customizer.SetCustomizedString("RowFilterDropDownBlanksItem", GetString("RowFilterDropDownBlanksItem"));
        }

        /// <summary>
        /// The context-menu delete goes through the command handler, so the message page is rebuilt
        /// after the delete.
        /// </summary>
        private void MiDeleteCustomer(object sender, System.EventArgs e) {
            OnCmdDeleteCustomer(null);
        }
        private void OnLeftMenuItemSelected(object sender, Infragistics.Win.UltraWinListBar.ItemEventArgs e) {
            // Same protocol as OnMenuSelectedIndexChanged. Set the flag first, and clear it if
            // pending changes cannot be saved, so the state switch is not done twice.
            _isCurrentItemAlreadySelected = true;
            // Checks that the selected group has items, while the state is taken from the event's
            // item.
            Infragistics.Win.UltraWinListBar.ItemsCollection items = (sender as Infragistics.Win.UltraWinListBar.UltraListBar).SelectedGroup.Items;
            if (items.Count > 0) {
                if (!ApplyChanges()) {
                    _isCurrentItemAlreadySelected = false;
                    return;                    
                }
                Infragistics.Win.UltraWinListBar.Item selectedItem = e.Item;
                // The item Tag was set in InitMenuStates. Assigning it raises MenuStateChanged
                // before the page is shown.
                _menuStateManager.MenuState = (IMenuState)selectedItem.Tag;
                _mainPagesViewer.ShowPage(_menuStateManager.MenuState);
                if (_menuStateManager.MenuState is ProjectsTasksItem) {
                    _panelMain.SuspendLayout();
                    ClearTreePanel();
                    _panelMain.Controls.Add(_treeViewPage);
                    _panelMain.ResumeLayout();
                    if (!IsCustomerExistInTree()) {
                        SetMessagePage(GetString("AddCustomerRequest"));
                        SetLinkOnMessagePage(GetString("LinkAddCustomerRequest"));
                        SetMessageAfterLink(GetString("AddCustomerRequestAfrerLink"));
                    }
                    else
                        SetMessagePage(GetString("SelectTaskProjCustRequest"));
                }
                else
                    if (_menuStateManager.MenuState is TreeViewSubPage)
                        if (!IsCustomerExistInTree())
                            SetMessagePage(GetString("AddCustomerRequest"));
                        else
                            SetMessagePage(GetString("SelectTaskRequest"));
                    else
                        if (_menuStateManager.MenuState is TableViewSubPage)
                            _timeSheetPresenter.View(null);
            }
        }

        /// <summary>
        /// Ignores the sender and saves through SaveChanges, which picks the visible editor.
        /// </summary>
        private void AfterPresenterEntitySaved(IPresenter sender) {
            SaveChanges();
        }

        /// <summary>
        /// Ignores the sender and clears every dirty presenter.
        /// </summary>
        private void AfterPresenterEntityCancelled(IPresenter sender) {
            CancelInput();
        }

        private void OnMainFormClosed(object sender, EventArgs e) {
            // Size and location are stored on close and applied again by Main before
            // Application.Run.
            if (this.WindowState != FormWindowState.Minimized) {
                // A minimized window is skipped so its minimized bounds are not stored.
                Config.Instance.MainSettings.MainFormSize = this.Size;
                Config.Instance.MainSettings.MainFormLocation = this.Location;
            }
            // The configuration is written on every close, including when the window is minimized.
            Config.Instance.Save();
        }

        private void OnKeyUp(object sender, KeyEventArgs e) {
            // && binds tighter than ||, so Insert adds an entry with any modifiers held, while N
            // adds one only when Control is the sole modifier (Ctrl+Shift+N does nothing).
            if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.N && e.Modifiers == Keys.Control)
                OnCmdAddTimeEntry(null);
        }
        #endregion        
        

        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread for clipboard, drag
        /// and drop and common dialogs.
        /// </summary>
        [STAThread]
		static void Main() {
            // Any exception from configuration, startup or the message loop reaches the error
            // dialog in the catch block.
            try {
                // The section is read up front, so configuration errors land in the catch below
                // before any form is built.
                ConfigurationSettings.GetConfig("SolvetixConfig");
                System.Reflection.AssemblyName aname =
                    Assembly.GetExecutingAssembly().GetName();
                Version ver = aname.Version;                
                // Must run before any form is created for visual styles to take effect.
                Application.EnableVisualStyles();
                // Processes pending messages once before the first form appears.
                Application.DoEvents();

                // A second instance only shows a localized message. The MainForm is created just
                // to reach its strings and is never shown.
                if (ApplicationInstance.CheckIfExists(true)) {
                    MainForm message = new MainForm();
                    MessageBox.Show(message.GetString("MessageAppIsRunning"), "ALBEZO .NET",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A timer of 0 here, unlike the 3000 ms used by About. The splash screen is closed
                // by the FormLoaded handler instead.
                int showSplashTimer = 0;
                double fadeOut = 0.05;
                int fadeIn = 20;            
                SplashForm.Showasyncsplash(showSplashTimer, fadeOut, fadeIn);
                SplashForm.StatusText = "ALBEZO .NET" + " Loading";

                // Built before the version is appended to the title and before Init.
                MainForm form = new MainForm();                
                // Keeps only the first five characters of the product version, for example
                // "2.1.0.12345" becomes "2.1.0". A version string of five characters or fewer is
                // used whole.
                String ver2 = Application.ProductVersion.Length > 5
                    ? Application.ProductVersion.Substring(0, 5) : Application.ProductVersion;
                // For example, a title of "App" with product version "2.1.0.12345" becomes "App
                // 2.1.0".
                form.Text = form.Text + " " + ver2;
                // Subscribed before Init, because Init raises FormLoaded and a later subscription
                // would leave the splash screen open.
                form.FormLoaded +=new FormLoadedEventHandler(OnFormLoaded);                
                // Builds the controls, fills the tree and grid, and raises FormLoaded last.
                form.Init();                
                // StartPosition is Manual, so the saved location is honoured.
                form.Location = Config.Instance.MainSettings.MainFormLocation;
                // The size is applied after the location and, like it, overrides the designer's
                // ClientSize.
                form.Size = Config.Instance.MainSettings.MainFormSize;

                // Blocks until the main form closes.
                Application.Run(form); 
                Application.DoEvents();                
            }
            catch (Exception err) {
                // The exception is wrapped with the application title and shown in a modal dialog
                // before Main returns.
                TALDANEX.UIHelper.ExceptionInfo ex =
                    new TALDANEX.UIHelper.ExceptionInfo(err, "ALBEZO .NET");
                TALDANEX.ClientForms.ExceptionForm exForm = new TALDANEX.ClientForms.ExceptionForm(ex);
                exForm.ShowDialog();
            }
		}

        /// <summary>
        /// Closes the splash screen that Main opened with a zero timer, once Init has raised
        /// FormLoaded.
        /// </summary>
        static private void OnFormLoaded(MainForm form) {
            SplashForm.closeAsyncSplash();
        }

    }
}
