/*
 * Shows the user's saved report definitions as icons in a list, with a create entry at index 0
 * that the handlers check before acting on the selection. The constructor fills the list from the
 * .xml files in the user's report folder and starts a watcher whose Created event rebuilds it.
 * Deletes rebuild the list directly, and renames move the file while the list updates its own
 * label. Opening a report restores it from its metadata, generates a file, shows that file modally
 * in an HtmlViewer and then deletes it. pathToMetadataFile, shared with the invoiced handler,
 * remembers which metadata file to mark.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rensatix.Windows.UI.Framework;
using ALBEZO.Controls;
using ALBEZO.Localization;
using ALBEZO.Common;
using System.Windows.Forms;
using System.IO;
using ALBEZO.Common.Properties;
using System.Xml;
using Infragistics.Win.UltraWinTree;
using ALBEZO.Reports;
using Microsoft.VisualBasic.FileIO;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;

namespace ALBEZO.Modules
{
    #region ReportsView class
    public class ReportsView : SinglepaneView, IUpdateViewActions
    {
        #region private schit
        /// <summary>
        /// Looks up localized text keyed by this view's type and the given name; it supplies
        /// labels, menu items and message texts.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ReportsView), name);
        }
        #endregion

        #region Constructors


        /// <summary>
        /// The report list. Item 0 is the create entry, and report items carry the file name
        /// without .xml, from which each handler rebuilds the path.
        /// </summary>
        private System.Windows.Forms.ListView _lstvPage;
        /// <summary>
        /// Large icons for the list: image 0 for the create entry and image 1 for reports.
        /// </summary>
        private System.Windows.Forms.ImageList _imgListReports;
        //reports folder watcher
        System.IO.FileSystemWatcher _watcher;

        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbHelp;
        private LinkLabel linkLabel;
        private Label _lblMessageAfter;
        /// <summary>
        /// Full path of the metadata file last restored by GenerateAndOpenReport or EditReport;
        /// ReportHelper_ReportInvoiced writes to this file.
        /// </summary>
        private string pathToMetadataFile;
        public ReportsView()
        {
            Name = GetString("PageName");
            InitializeComponent();
            // Runs after InitializeComponent, so the controls exist when the view is passed to the
            // translator.
            GlobalizatorRegisrty.Globalizator.Translate(this);
            UpdateViewActions = new ReportViewUpdateActions();
            // Expenses stay on until the module's Resolve calls DisableExpensesDependency.
            IsExpensesUsing = true;

            // Label editing backs the rename command; BeforeLabelEdit keeps the create entry from
            // being renamed.
            _lstvPage.LabelEdit = true;
            _lstvPage.BeforeLabelEdit += new LabelEditEventHandler(_lstvPage_BeforeLabelEdit);
            _lstvPage.AfterLabelEdit += new LabelEditEventHandler(_lstvPage_AfterLabelEdit);

            // The create entry is added first so it holds index 0. The text given here is replaced
            // at once by the localized one.
            _lstvPage.Items.Add("Create a new report", 0);
            _lstvPage.Items[0].Text = GetString("CreateNewReportItem");
            //reports folder watching
            DirectoryInfo dir = new DirectoryInfo(NavigationHelper.ReportFolderForUser);
            FileInfo[] files = dir.GetFiles();
            int itemIndex = 0;
            foreach (FileInfo fi in files)
            {
                // IndexOf finds the first ".xml" anywhere in the name and is case-sensitive. For
                // "Sales.xml", extIndex is 5 and Remove(5, 4) leaves "Sales". A name that starts
                // with ".xml" gives 0 and is skipped.
                int extIndex = fi.Name.IndexOf(".xml");
                if (extIndex > 0)
                {
                    string textWithoutExt = fi.Name.Remove(extIndex, 4);
                    if ((itemIndex % 7) != 0 && itemIndex != 8)
                    {
                        _lstvPage.Items.Add(new ListViewItem(""));
                    }
                    ListViewItem item = new ListViewItem(textWithoutExt, 0);
                    // This overrides the image index 0 given in the item's constructor, so reports
                    // show image 1.
                    item.ImageIndex = 1;
                    _lstvPage.Items.Add(item);


                }
            }

            // The watcher only handles Created. Renames and deletes made in this view therefore
            // update the list themselves, while a file created in the folder by any source
            // triggers a rebuild.
            _watcher = new System.IO.FileSystemWatcher();
            _watcher.Path = NavigationHelper.ReportFolderForUser;
            // Its events come on another thread; they are raised on the view's.
            _watcher.SynchronizingObject = this;
            // Add event handlers.
            _watcher.Created += new FileSystemEventHandler(OnReportFileCreated);
            // Only watch xml files.
            _watcher.Filter = "*.xml";

            // Begin watching.
            _watcher.EnableRaisingEvents = true;

        }

        /// <summary>
        /// Cancels label editing on the create entry so that its text, and its place at index 0,
        /// stay fixed.
        /// </summary>
        void _lstvPage_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Item == 0)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Renames the report file to match the edited label. e.Label is null when the edit ends
        /// without a change, and an unchanged text also does nothing. Otherwise, with a report
        /// renamed from "Q1" to "Q2", Q1.xml is moved to Q2.xml in the report folder. Setting
        /// CancelEdit on failure puts the old text back, so the item keeps matching the file on
        /// disk.
        /// </summary>
        void _lstvPage_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if ((_lstvPage.Items[e.Item].Text != e.Label) && e.Label != null)
            {
                // Test for invalid path characters
                if (e.Label.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
                {
                    // An invalid character ends the edit with the old label restored and no file
                    // touched.
                    MessageBox.Show(GetString("InvalidFileName"), ApplicationInfo.ALBEZO,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    e.CancelEdit = true;
                }
                else
                {
                    // change the filename in the file system
                    try
                    {
                        // The old path uses the item's current text, which the list has not yet
                        // changed while this event runs.
                        string oldPath = Path.Combine(NavigationHelper.ReportFolderForUser, string.Format("{0}.xml", _lstvPage.Items[e.Item].Text));
                        string newPath = Path.Combine(NavigationHelper.ReportFolderForUser, string.Format("{0}.xml", e.Label));

                        // File.Move throws if the target already exists or the source is missing.
                        // IOException and the other SystemException kinds are caught below.
                        File.Move(oldPath, newPath);
                    }
                    catch (SystemException ex)
                    {
                        MessageBox.Show(ex.Message, ApplicationInfo.ALBEZO,
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        e.CancelEdit = true;
                    }
                }


            }
        }

        /// <summary>
        /// Called by the module's Resolve when ExpensesCenter is among the skipped modules; from
        /// then on, wizards are created with false.
        /// </summary>
        public void DisableExpensesDependency()
        {
            IsExpensesUsing = false;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Backing field passed to every ReportsWizard this view creates; the constructor sets it
        /// to true.
        /// </summary>
        private bool isExpensesUsing;

        private bool IsExpensesUsing
        {
            get { return isExpensesUsing; }
            set { isExpensesUsing = value; }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container, which owns the image list created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportsView));
            this._lstvPage = new System.Windows.Forms.ListView();
            this._imgListReports = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbHelp = new System.Windows.Forms.Label();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this._lblMessageAfter = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            // _lstvPage
            this._lstvPage.BackColor = System.Drawing.Color.Beige;
            this._lstvPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstvPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lstvPage.FullRowSelect = true;
            this._lstvPage.LargeImageList = this._imgListReports;
            this._lstvPage.Location = new System.Drawing.Point(0, 56);
            this._lstvPage.MultiSelect = false;
            this._lstvPage.Name = "_lstvPage";
            this._lstvPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lstvPage.Size = new System.Drawing.Size(328, 272);
            this._lstvPage.TabIndex = 2;
            this._lstvPage.KeyDown += new KeyEventHandler(_lstvPage_KeyDown);
            this._lstvPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this._lstvPage.DoubleClick += new System.EventHandler(this.OnItemClicked);

            // _imgListReports
            this._imgListReports.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imgListReports.ImageSize = new System.Drawing.Size(48, 48);
            this._imgListReports.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgListReports.ImageStream")));
            this._imgListReports.TransparentColor = System.Drawing.Color.Transparent;

            //panel2  
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.panel2.Controls.Add(this.lbHelp);
            this.panel2.Controls.Add(this.linkLabel);
            this.panel2.Controls.Add(this._lblMessageAfter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(328, 56);
            this.panel2.TabIndex = 22;
            // 
            // lbHelp
            // 
            this.lbHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbHelp.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbHelp.Location = new System.Drawing.Point(16, 5);
            this.lbHelp.Name = "lbHelp";
            this.lbHelp.Size = new System.Drawing.Size(295, 48);
            this.lbHelp.TabIndex = 24;
            this.lbHelp.Text = "Please select a task on the lenft panel tree.";
            this.lbHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel.AutoSize = true;
            this.linkLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel.Location = new System.Drawing.Point(232, 16);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(0, 19);
            this.linkLabel.TabIndex = 22;
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._lblMessageAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._lblMessageAfter.AutoSize = true;
            this._lblMessageAfter.BackColor = System.Drawing.Color.Transparent;
            this._lblMessageAfter.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblMessageAfter.ForeColor = System.Drawing.Color.Black;
            this._lblMessageAfter.Location = new System.Drawing.Point(240, 19);
            this._lblMessageAfter.Name = "_lblMessageAfter";
            this._lblMessageAfter.Size = new System.Drawing.Size(0, 19);
            this._lblMessageAfter.TabIndex = 8;
            this._lblMessageAfter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //this
            this.Controls.Add(this._lstvPage);
            this.Controls.Add(this.panel2);
            this.Name = "ReportsView";
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);



        }

        /// <summary>
        /// Runs on the view's thread through SynchronizingObject. The create entry is saved first,
        /// because Clear removes it along with all other items and columns. It is re-added first so
        /// that it stays at index 0, and then the reports are listed again.
        /// </summary>
        private void OnReportFileCreated(object source, FileSystemEventArgs e)
        {
            string newfile = e.Name;
            ListViewItem newItem = _lstvPage.Items[0];
            _lstvPage.Clear();
            _lstvPage.Items.Add(newItem);
            AddAllReportItems();
        }

        /// <summary>
        /// method reloads template files and puts files to
        /// list view
        /// </summary>
        private void AddAllReportItems()
        {
            // Lists the folder with the same rules as the constructor. Callers must first leave
            // only the create entry in the list, or reports would appear twice.
            DirectoryInfo dir = new DirectoryInfo(NavigationHelper.ReportFolderForUser);
            FileInfo[] files = dir.GetFiles();
            int itemIndex = 0;
            foreach (FileInfo fi in files)
            {
                int extIndex = fi.Name.IndexOf(".xml");
                if (extIndex > 0)
                {
                    string textWithoutExt = fi.Name.Remove(extIndex, 4);
                    if ((itemIndex % 7) != 0 && itemIndex != 8)
                    {
                        _lstvPage.Items.Add(new ListViewItem(""));
                    }
                    ListViewItem item = new ListViewItem(textWithoutExt, 0);
                    item.ImageIndex = 1;
                    _lstvPage.Items.Add(item);
                }
            }
        }

        //the key handler for deleting selected report, for opening it or for creating new report
        private void _lstvPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete acts only on a report item; the create entry at index 0 is ignored.
            if (e.KeyCode == Keys.Delete)
            {
                if (_lstvPage.SelectedItems.Count > 0)
                {
                    ListViewItem lvItem = _lstvPage.SelectedItems[0];
                    if (lvItem.Index != 0)
                    {
                        string reportFolder = NavigationHelper.ReportFolderForUser;
                        // The item text is the file name without its extension, so ".xml" is
                        // appended to rebuild it.
                        string fileName = reportFolder + lvItem.Text + ".xml";
                        DialogResult dr = MessageBox.Show(GetString("DeleteConfirmation"),
                                GetString("DeleteTitle"),
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Information);

                        // Cancel, including closing the box, leaves both the file and the list
                        // unchanged.
                        if (dr == DialogResult.Cancel)
                            return;
                        // The file goes to the recycle bin, and only error dialogs are shown. The
                        // list is then rebuilt by hand, because the watcher does not report
                        // deletions.
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(fileName,
                                UIOption.OnlyErrorDialogs,
                                RecycleOption.SendToRecycleBin);
                        ListViewItem newItem = _lstvPage.Items[0];
                        _lstvPage.Clear();
                        _lstvPage.Items.Add(newItem);
                        AddAllReportItems();
                    }
                }
            }
            // Return opens the wizard on the create entry and otherwise generates and opens the
            // selected report, as a double-click does.
            if (e.KeyCode == Keys.Return)
            {
                if (_lstvPage.SelectedItems.Count > 0)
                {
                    ListViewItem lvItem = _lstvPage.SelectedItems[0];
                    if (lvItem.Index == 0)
                    {
                        ReportsWizard rw = new ReportsWizard(isExpensesUsing);
                        rw.ShowDialog();
                        rw.Dispose();
                    }
                    else
                    {
                        GenerateAndOpenReport(lvItem.Text);
                    }
                }
            }
        }


        /// <summary>
        /// Restores the selected report's definition and opens it in the wizard for editing. A null
        /// result means the report refers to objects that no longer exist, and the user is told to
        /// re-create it. FileName is set to the item text, without .xml, before the wizard sees it,
        /// and pathToMetadataFile is updated here as well.
        /// </summary>
        private void EditReport(object sender, System.EventArgs e)
        {
            ListViewItem lvItem = _lstvPage.SelectedItems[0];
            pathToMetadataFile = NavigationHelper.ReportFolderForUser + lvItem.Text + ".xml";

            ReportRestorer restorer = ReportRestorerFactory.CreateRestorer(pathToMetadataFile);
            Report report = restorer.RestoreFromMetaData();
            if (report != null)
            {
                report.FileName = lvItem.Text;
                ReportsWizard rw = new ReportsWizard(report, isExpensesUsing);
                rw.ShowDialog();
                rw.Dispose();
            }
            else
            {
                MessageBox.Show("This report contains references to the objects that no longer exist. Please re-create this report",
                    ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //the menu item handler for popup menu, that depends on place (in list view) where mouse click occurs
        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A fresh menu is built on each mouse-down and assigned to the list, so a right-click
            // shows the menu for the spot under the cursor. The create entry gets no menu, empty
            // space gets only create, and a report gets open, edit, delete and rename.
            ContextMenu menu = new ContextMenu();

            // GetItemAt returns null over empty space, which leads to the create-only menu.
            ListViewItem item = _lstvPage.GetItemAt(e.X, e.Y);
            if (item != null && item.Index == 0)
            {
                _lstvPage.ContextMenu = null;
                // A click on the create entry while selected starts its label edit, which the
                // cancel above ends; Mono's list then handles the pending mouse-up inside the
                // mouse-down and fails on its cleared clicked item. Unselected, it is selected anew.
                item.Selected = false;
            }
            else
            {
                if (item == null)//create first menu item for creating new report
                {
                    MenuItem createNewMenuItem = new MenuItem(GetString("CreateNewReportItem"));
                    createNewMenuItem.Text = GetString("CreateNewReportItem");
                    createNewMenuItem.Click += new System.EventHandler(this.CreateNewReport);
                    menu.MenuItems.Add(createNewMenuItem);
                    _lstvPage.ContextMenu = menu;
                }
                if (item != null)
                {
                    if (item.Index == 0)
                    {
                        MenuItem createNewMenuItem = new MenuItem(GetString("CreateNewReportItem"));
                        createNewMenuItem.Click += new System.EventHandler(this.CreateNewReport);
                        menu.MenuItems.Add(createNewMenuItem);
                    }
                    else
                    {
                        MenuItem openMenuItem = new MenuItem(GetString("OpenReportItem"));
                        openMenuItem.Click += new System.EventHandler(this.OpenReport);
                        MenuItem editMenuItem = new MenuItem(GetString("EditReportItem"));
                        editMenuItem.Click += new System.EventHandler(this.EditReport);
                        MenuItem deleteMenuItem = new MenuItem(GetString("DeleteReportItem"));
                        deleteMenuItem.Click += new System.EventHandler(this.DeleteReport);
                        MenuItem renameMenuItem = new MenuItem(GetString("RenameReportItem"));
                        renameMenuItem.Click += new System.EventHandler(this.RenameReport);

                        menu.MenuItems.AddRange(new MenuItem[] { openMenuItem, editMenuItem, deleteMenuItem, renameMenuItem });
                    }
                    _lstvPage.ContextMenu = menu;
                }
            }
        }

        /// <summary>
        /// The method opens the wizard for creating a new report
        /// </summary>
        public void CreateNewReport(object sender, System.EventArgs e)
        {
            // Public so that the module's CreateReport can call it with a null sender and null
            // args, neither of which is read. The wizard is modal and is disposed once it closes.
            ReportsWizard rw = new ReportsWizard(isExpensesUsing);
            rw.ShowDialog();
            rw.Dispose();
        }
        private void OpenReport(object sender, System.EventArgs e)
        {
            // Acts on the first selected item; the menu that calls this is only built for report
            // items.
            ListViewItem lvItem = _lstvPage.SelectedItems[0];
            GenerateAndOpenReport(lvItem.Text);
        }

        //this method performs report opening
        private void GenerateAndOpenReport(string path)
        {
            // Everything from restoring the report to deleting the generated file is inside the
            // try, so any failure shows one "Can not open report" message with the exception text.
            try
            {
                // Subscribed before the viewer opens, so an invoiced signal raised while the
                // report is shown updates the metadata file named by pathToMetadataFile.
                ReportHelper.Instance.ReportInvoiced +=new EventHandler(ReportHelper_ReportInvoiced);
                //copying styles.css to usersettings
                string stylesCSSSource = Path.Combine(NavigationHelper.WorkingFolder + "\\reports\\staticdata", "style.css");
                
                // Set before restoring and kept after the method returns, for use by
                // ReportHelper_ReportInvoiced.
                pathToMetadataFile = NavigationHelper.ReportFolderForUser + path + ".xml";
                ReportRestorer restorer = ReportRestorerFactory.CreateRestorer(pathToMetadataFile);
                Report report = restorer.RestoreFromMetaData();
                
                // A null report means it refers to objects that no longer exist, and the method
                // returns before anything is copied or generated.
                if (report == null)
                {
                    MessageBox.Show("This report contains references to the objects that no longer exist. Please re-create this report",
                        ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // style.css is copied from the working folder's reports\staticdata into the user's
                // report folder, overwriting any older copy. If the source is missing, File.Copy
                // throws and the catch below reports it.
                File.Copy(stylesCSSSource, Path.Combine(NavigationHelper.ReportFolderForUser, "style.css"), true);

                ReportHelper.Instance.CurrentReport = report;
                
                HtmlViewer viewer = new HtmlViewer(path);

                IReportGenerator generator = ReportGeneratorFacory.CreateForReport(report);
                // The generator is chosen for this report and returns the path of the file it
                // wrote. That file is shown in the viewer and deleted after the viewer closes.
                string filepath = generator.GenerateReport(report);

                // Resize and Move are hooked before the saved bounds are applied. The handlers
                // ignore events while the viewer is not yet visible, so applying the bounds does
                // not write them back.
                viewer.Resize += new EventHandler(viewer_Resize);
                viewer.Move += new EventHandler(viewer_Move);
                viewer.OpenFile(filepath);
                viewer.Left = ReportSettings.Default.Left;
                // The Right setting holds the viewer's top, as viewer_Move stores Top into it.
                viewer.Top = ReportSettings.Default.Right;
                viewer.Width = ReportSettings.Default.Width;
                viewer.Height = ReportSettings.Default.Heigth;   
                // ShowDialog blocks until the viewer closes, so the cleanup after it runs once the
                // user is done.
                viewer.ShowDialog();
                // Removing a new delegate for the same method and target detaches the one added
                // above, because delegates compare equal by target and method.
                ReportHelper.Instance.ReportInvoiced -= new EventHandler(ReportHelper_ReportInvoiced);
                viewer.Dispose();

                //deleting temp report
                File.Delete(filepath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Can not open report. Reason:{0}", ex.Message),
                    ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Marks the last opened report as invoiced by setting /Report/HeaderInfo/IsReportInvoiced
        /// to "True" in its metadata file and saving the file in place. It expects that node to
        /// exist, and expects pathToMetadataFile to name the file that GenerateAndOpenReport
        /// restored.
        /// </summary>
        void ReportHelper_ReportInvoiced(object sender, EventArgs e)
        {
            //code for writing attribute IsReportInvoiced = true 
            //the path to file can be found as pathToMetadataFile
            string reportFolder = NavigationHelper.ReportFolderForUser;

            XmlDocument doc = new XmlDataDocument();
            // With no resolver, external resources such as a referenced DTD are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.Load(pathToMetadataFile);
            XmlNode reportInvoicedNode = doc.SelectSingleNode("/Report/HeaderInfo/IsReportInvoiced");
            reportInvoicedNode.InnerText = bool.TrueString;
            doc.Save(pathToMetadataFile);
        }

        /// <summary>
        /// Performs the same deletion as the Delete key, but the confirmation uses the application
        /// name as its caption and the item comes from the context menu's selection.
        /// </summary>
        private void DeleteReport(object sender, System.EventArgs e)
        {
            ListViewItem lvItem = _lstvPage.SelectedItems[0];
            string reportFolder = NavigationHelper.ReportFolderForUser;
            string fileName = reportFolder + lvItem.Text + ".xml";
            DialogResult dr = MessageBox.Show(GetString("DeleteConfirmation"),
                    ApplicationInfo.ALBEZO,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information);

            if (dr == DialogResult.Cancel)
                return;

            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(fileName,
                    UIOption.OnlyErrorDialogs,
                    RecycleOption.SendToRecycleBin);
            // Rebuilds the list with the create entry kept at index 0, as OnReportFileCreated
            // does.
            ListViewItem newItem = _lstvPage.Items[0];
            _lstvPage.Clear();
            _lstvPage.Items.Add(newItem);
            AddAllReportItems();
        }

        /// <summary>
        /// Starts in-place editing of the selected item. _lstvPage_AfterLabelEdit finishes the edit
        /// and renames the file.
        /// </summary>
        private void RenameReport(object sender, System.EventArgs e)
        {
            if (_lstvPage.SelectedItems[0] != null)
            {
                _lstvPage.SelectedItems[0].BeginEdit();
            }

        }

        /// <summary>
        /// The method show selected report
        /// </summary>
        private void OnItemClicked(object sender, EventArgs e)
        {
            // Wired to the list's DoubleClick, where the double-clicked item is the first selected
            // one.
            ListView lv = sender as ListView;
            ListView.SelectedListViewItemCollection items = lv.SelectedItems;
            ListViewItem selItem = items[0];
            // Index 0 opens the wizard for a new report; any other item is generated and opened.
            if (selItem.Index == 0)
            {
                ReportsWizard rw = new ReportsWizard(isExpensesUsing);
                rw.ShowDialog();
                rw.Dispose();
            }
            else
            {
                GenerateAndOpenReport(selItem.Text);
            }
        }

        #endregion

        #region Public methods

        
        public override void Activate()
        {
            base.Activate();
        }

        public override void OnShow()
        {
            base.OnShow();
            // Focus goes to the list so that the Delete and Return keys reach _lstvPage_KeyDown at
            // once.
            _lstvPage.Focus();
        }

        /// <summary>
        /// Copies each .xml template from the working folder's reports folder into the user's
        /// report folder. overwrite is false, so a report already there is kept. That case and any
        /// other copy error are caught per file, so the remaining templates are still copied.
        /// </summary>
        private void CopyReportToWorkFolder()
        {
            string[] templates = System.IO.Directory.GetFiles(NavigationHelper.WorkingFolder + "\\reports", "*.xml");
            if (templates.Length > 0)
            {
                foreach (string template in templates)
                {
                    try
                    {
                        File.Copy(template, Path.Combine(NavigationHelper.ReportFolderForUser, Path.GetFileName(template)), false);
                    }
                    catch { }
                }
            }

        }
        #endregion
        /// <summary>
        /// Builds the same context menus as OnMouseDown, but from the current selection instead of
        /// the point under the mouse. It also passes the create and open items to
        /// MenuExtender.SetExtEnable.
        /// </summary>
        private void _lstvPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ContextMenu menu = new ContextMenu();
            ALBEZO.Controls.MenuExtender me = new ALBEZO.Controls.MenuExtender();

            //right click enabled at the empty space, but not enabled at "Create report" item
            ListViewItem item = null;
            if (_lstvPage.SelectedItems.Count > 0)
                item = _lstvPage.SelectedItems[0];
            if (item != null && item.Index == 0)
            {
                _lstvPage.ContextMenu = null;
            }
            else
            {
                if (item == null)//create first menu item for creating new report
                {
                    MenuItem createNewMenuItem = new MenuItem(GetString("CreateNewReportItem"));
                    me.SetExtEnable(createNewMenuItem, true);
                    createNewMenuItem.Text = GetString("CreateNewReportItem");
                    createNewMenuItem.Click += new System.EventHandler(this.CreateNewReport);
                    menu.MenuItems.Add(createNewMenuItem);
                    _lstvPage.ContextMenu = menu;
                }
                if (item != null)
                {
                    if (item.Index == 0)
                    {
                        MenuItem createNewMenuItem = new MenuItem(GetString("CreateNewReportItem"));
                        createNewMenuItem.Click += new System.EventHandler(this.CreateNewReport);
                        menu.MenuItems.Add(createNewMenuItem);
                    }
                    else
                    {
                        MenuItem openMenuItem = new MenuItem(GetString("OpenReportItem"));
                        openMenuItem.Click += new System.EventHandler(this.OpenReport);
                        me.SetExtEnable(openMenuItem, true);
                        MenuItem editMenuItem = new MenuItem(GetString("EditReportItem"));
                        editMenuItem.Click += new System.EventHandler(this.EditReport);
                        MenuItem deleteMenuItem = new MenuItem(GetString("DeleteReportItem"));
                        deleteMenuItem.Click += new System.EventHandler(this.DeleteReport);
                        MenuItem renameMenuItem = new MenuItem(GetString("RenameReportItem"));
                        renameMenuItem.Click += new System.EventHandler(this.RenameReport);

                        menu.MenuItems.AddRange(new MenuItem[] { openMenuItem, editMenuItem, deleteMenuItem, renameMenuItem });
                    }
                    _lstvPage.ContextMenu = menu;
                }
            }
        }

        /// <summary>
        /// Stores the viewer's size in ReportSettings only while the viewer is visible, so changes
        /// made before ShowDialog, such as applying the saved size, are not stored.
        /// </summary>
        void viewer_Resize(object sender, EventArgs e)
        {
            if (((HtmlViewer)sender).Visible)
            {
                ReportSettings.Default.Width = ((HtmlViewer)sender).Width;
                ReportSettings.Default.Heigth = ((HtmlViewer)sender).Height;
            }
        }

        /// <summary>
        /// Position follows the same rule: Left goes to the Left setting and Top to the Right
        /// setting, which GenerateAndOpenReport reads back as Top.
        /// </summary>
        void viewer_Move(object sender, EventArgs e)
        {
            if (((HtmlViewer)sender).Visible)
            {
                ReportSettings.Default.Left = ((HtmlViewer)sender).Left;
                ReportSettings.Default.Right = ((HtmlViewer)sender).Top;
            }
        }

        /// <summary>
        /// Handles the add-customer, add-project and add-task actions through AddEntityHelper and
        /// passes every other action to the base view. action must be a Common.Actions value, or
        /// the cast throws.
        /// </summary>
        public override void PerformAction(object action)
        {
            var castAction = (Common.Actions)action;
            switch (castAction)
            {
                case Common.Actions.AddCustomer:
                    ALBEZO.Controls.AddEntityHelper.AddCustomer();
                    break;
                case Common.Actions.AddProject:
                    ALBEZO.Controls.AddEntityHelper.AddProject();
                    break;
                case Common.Actions.AddTask:
                    ALBEZO.Controls.AddEntityHelper.AddTask();
                    break;
                default:
                    base.PerformAction(action);
                    break;
            }
        }

        #region IUpdateView implementation

        private IUpdateActions updateViewActions;

        public IUpdateActions UpdateViewActions
        {
            get { return updateViewActions; }
            private set { updateViewActions = value; }
        }

        /// <summary>
        /// Its UpdateActions does nothing, so updating this view's actions has no effect.
        /// </summary>
        private class ReportViewUpdateActions : IUpdateActions
        {
            public void UpdateActions()
            {
            }
        }

        #endregion

    }
    #endregion
}
