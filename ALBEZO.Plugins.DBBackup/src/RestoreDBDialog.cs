/*
 * Lists database files found under a folder and either restores one over the current database or
 * imports one from an older install. Setting Import picks the mode: it adds the list columns, sets
 * the texts and wires the list-selection and action-button handlers for that mode. Each search
 * goes through ShowProgressWindow, which opens a modal progress window whose FileFinded event
 * calls GetDBInfo and FillListView for each match, keeping the DBRestoreInfo in the row's Tag. The
 * action handlers read that Tag, copy the chosen file over the database named by the current
 * connection string's Data Source, run the upgrade check, then start a new process and exit the
 * application.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using System.Threading;

using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using RenmeVio.ALBEZOLicensing;
using ALBEZO.Common.GUI;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins
{
    /// <summary>
    /// Import must be set before the form is first activated, because RestoreDBDialog_Activated
    /// reads _import to decide between filling the version list and searching the saved backup
    /// folder.
    /// </summary>
    public class RestoreDBDialog : Form
	{
        #region global vars
	    /// <summary>
	    /// Filled from the saved setting and the folder browser; the searches themselves read
	    /// _txtFolderPath.Text, not this field.
	    /// </summary>
	    private string folderPath = string.Empty;
        /// <summary>
        /// Copied to the progress window on each search; only the subfolder button sets it true,
        /// and every other search path resets it to false first.
        /// </summary>
        private bool useRecursion = false;
        /// <summary>
        /// ok and na hold localized texts, shown in the License column for import candidates whose
        /// licence check passes or fails.
        /// </summary>
        string ok = string.Empty;
        string na = string.Empty;
        /// <summary>
        /// Progress window of the latest search, replaced each time ShowProgressWindow runs.
        /// </summary>
        ProgressWindow pw;
        /// <summary>
        /// File mask handed to the progress window; empty until Import is set, and both modes set
        /// the same mask.
        /// </summary>
        private string _searchMask = string.Empty;
		private bool _import = false;
        private System.Windows.Forms.Label _lbSelectUser;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox _txtFolderPath;
		private System.Windows.Forms.ListView _lvDB;
		private System.Windows.Forms.Button _btnRestore;
		private System.Windows.Forms.Label _lbBackupFolder;
		private System.Windows.Forms.Label lbHelpMessage;
		private System.Windows.Forms.Label lbWarning;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _bntRecursionSearch;
		private System.Windows.Forms.ColumnHeader columnLicenseStatus;
		private System.Windows.Forms.ColumnHeader columnDBName;
		private System.Windows.Forms.ColumnHeader columnDate;
		private System.Windows.Forms.ColumnHeader columnUsersCount;
		private System.Windows.Forms.ColumnHeader columnTimeEntryCount;
		private System.Windows.Forms.ColumnHeader columnExpensesCount;
		private System.Windows.Forms.ColumnHeader columnDBVersion;
		private System.Windows.Forms.Label _lbVers;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label _lbNote;
		private System.Windows.Forms.Label _lbUnderListView;
		private ALBEZO.Controls.HelpLabel helpLabel2;
		private System.Windows.Forms.ToolTip _toolTip;
		private System.ComponentModel.IContainer components;
        #endregion

        public RestoreDBDialog()
		{
			InitializeComponent();
			_toolTip.SetToolTip(_bntRecursionSearch,GetString("SearchSubfolderButtonTooltip"));
			// The column headers are created here, not in InitializeComponent, and join the list
			// only when Import is set.
			columnLicenseStatus = new ColumnHeader();
			columnDBVersion = new ColumnHeader();
			columnDBName = new ColumnHeader();
			columnDate = new ColumnHeader();
			columnUsersCount = new ColumnHeader();
			columnTimeEntryCount = new ColumnHeader();
			columnExpensesCount = new ColumnHeader();

			ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
			ok = GetString("OK");
			na = GetString("NA");
			// The saved backup folder is the starting value; restore mode searches it on first
			// activation.
			folderPath = MainSettings.Default.PathToDBBackup;
		}

		/// <summary>
		/// Setting configures the whole dialog for one mode, true for import and false for restore;
		/// the mode's initializer runs before _import is stored.
		/// </summary>
		public Boolean Import
		{
			set
			{
				if (value)
				{
					InitializeImport();
				}
				else
				{
					InitializetRestore();
				}

				_import = value;
			}
			get
			{
				return _import;
			}
		}

		/// <summary>
		/// Restore mode shows six columns starting with DB Version, hides the version picker, and
		/// routes the action button to _btnRestore_Click. The column order matches FillListView's
		/// restore branch, which puts DBVersion in the first cell.
		/// </summary>
		private void InitializetRestore()
		{
			this._lvDB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] 
				{this.columnDBVersion, this.columnDBName, this.columnDate, this.columnUsersCount,
				 this.columnTimeEntryCount, this.columnExpensesCount});

			// These header texts are replaced by localized ones in RestoreDBDialog_Activated.
			columnDBVersion.Text = "DB Version";
			columnDBVersion.Width = 80;
			columnDBName.Text = "DB Name";
			columnDBName.Width = 250;
			columnDate.Text = "Create date";
			columnDate.Width = 140;
			columnUsersCount.Text = "User Count";
			columnUsersCount.Width = 71;
			columnTimeEntryCount.Text = "TimeEntryCount";
			columnTimeEntryCount.Width = 89;
			columnExpensesCount.Text = "ExpensesCount";
			columnExpensesCount.Width = 90;
			
			_searchMask = "ALBEZO*.mdb";
			_lbVers.Visible = false;
			comboBox1.Visible = false;
			_lbUnderListView.Text = GetString("BackupToRestore");
			_lbBackupFolder.Text = GetString("LookForBackups");
			lbWarning.Text = GetString("RestoreWarning");
			_btnRestore.Text = GetString("btnRestore");
			lbHelpMessage.Text = GetString("HelpMessageRestore");

			this._lvDB.SelectedIndexChanged += new System.EventHandler(_lvDB_SelectedIndexChanged);
			this._btnRestore.Click += new System.EventHandler(_btnRestore_Click);
		}
		/// <summary>
		/// Import mode adds a leading License column, matching FillListView's import branch, which
		/// puts the licence text first, and shows the version picker whose choice sets the search
		/// folder.
		/// </summary>
		private void InitializeImport()
		{
			this._lvDB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] 
				{this.columnLicenseStatus, this.columnDBVersion, this.columnDBName, this.columnDate, this.columnUsersCount, 
				 this.columnTimeEntryCount, this.columnExpensesCount});

			columnLicenseStatus.Text = "License";
			columnLicenseStatus.Width = 60;
			columnDBVersion.Text = "DB Version";
			columnDBVersion.Width = 80;
			columnDBName.Text = "DB Name";
			columnDBName.Width = 200;
			columnDate.Text = "Create date";
			columnDate.Width = 140;
			columnUsersCount.Text = "User Count";
			columnUsersCount.Width = 71;
			columnTimeEntryCount.Text = "TimeEntryCount";
			columnTimeEntryCount.Width = 89;
			columnExpensesCount.Text = "ExpensesCount";
			columnExpensesCount.Width = 90;

			_searchMask = "ALBEZO*.mdb";
			_lbVers.Visible = true;
			comboBox1.Visible = true;
			_lbUnderListView.Text = GetString("NoteNA");
			_btnRestore.Text = GetString("btnDBImport");
			
			_lbBackupFolder.Text = GetString("LookForDatabase");
			lbWarning.Text = GetString("ImportWarning");
			lbHelpMessage.Text = GetString("HelpMessageImport");

			this._lvDB.SelectedIndexChanged += new System.EventHandler(_lvDB_ImportSelectedIndexChanged);
			this._btnRestore.Click += new System.EventHandler(_btnDBImport_Click);
		}

		/// <summary>
		/// Strings are looked up by name under this dialog's type.
		/// </summary>
		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(RestoreDBDialog),name);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The action button starts disabled and the folder box is read-only, so the folder changes
		/// only through the browse button, the version picker or code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreDBDialog));
			this._lbSelectUser = new System.Windows.Forms.Label();
			this._lbBackupFolder = new System.Windows.Forms.Label();
			this._lbUnderListView = new System.Windows.Forms.Label();
			this._lvDB = new System.Windows.Forms.ListView();
			this.button2 = new System.Windows.Forms.Button();
			this._txtFolderPath = new System.Windows.Forms.TextBox();
			this._btnRestore = new System.Windows.Forms.Button();
			this.lbHelpMessage = new System.Windows.Forms.Label();
			this.lbWarning = new System.Windows.Forms.Label();
			this._btnCancel = new System.Windows.Forms.Button();
			this._bntRecursionSearch = new System.Windows.Forms.Button();
			this._lbVers = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this._lbNote = new System.Windows.Forms.Label();
			this.helpLabel2 = new ALBEZO.Controls.HelpLabel();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// _lbSelectUser
			// 
			this._lbSelectUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._lbSelectUser.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lbSelectUser.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lbSelectUser.Location = new System.Drawing.Point(0, 0);
			this._lbSelectUser.Name = "_lbSelectUser";
			this._lbSelectUser.Size = new System.Drawing.Size(808, 48);
			this._lbSelectUser.TabIndex = 19;
			// 
			// _lbBackupFolder
			// 
			this._lbBackupFolder.Location = new System.Drawing.Point(32, 168);
			this._lbBackupFolder.Name = "_lbBackupFolder";
			this._lbBackupFolder.Size = new System.Drawing.Size(192, 23);
			this._lbBackupFolder.TabIndex = 24;
			this._lbBackupFolder.Text = "Database backup folder:";
			// 
			// _lbUnderListView
			// 
			this._lbUnderListView.Location = new System.Drawing.Point(32, 232);
			this._lbUnderListView.Name = "_lbUnderListView";
			this._lbUnderListView.Size = new System.Drawing.Size(752, 23);
			this._lbUnderListView.TabIndex = 23;
			this._lbUnderListView.Text = "Backup source:";
			// 
			// _lvDB
			// 
			this._lvDB.FullRowSelect = true;
			this._lvDB.GridLines = true;
			this._lvDB.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvDB.Location = new System.Drawing.Point(32, 256);
			this._lvDB.MultiSelect = false;
			this._lvDB.Name = "_lvDB";
			this._lvDB.Size = new System.Drawing.Size(752, 152);
			this._lvDB.TabIndex = 22;
			this._lvDB.UseCompatibleStateImageBehavior = false;
			this._lvDB.View = System.Windows.Forms.View.Details;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(464, 192);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(24, 23);
			this.button2.TabIndex = 21;
			this.button2.Text = "...";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// _txtFolderPath
			// 
			this._txtFolderPath.HideSelection = false;
			this._txtFolderPath.Location = new System.Drawing.Point(32, 192);
			this._txtFolderPath.Name = "_txtFolderPath";
			this._txtFolderPath.ReadOnly = true;
			this._txtFolderPath.Size = new System.Drawing.Size(424, 20);
			this._txtFolderPath.TabIndex = 20;
			this._txtFolderPath.TextChanged += new System.EventHandler(this._txtFolderPath_TextChanged);
			// 
			// _btnRestore
			// 
			this._btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnRestore.Enabled = false;
			this._btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnRestore.Location = new System.Drawing.Point(616, 424);
			this._btnRestore.Name = "_btnRestore";
			this._btnRestore.Size = new System.Drawing.Size(80, 24);
			this._btnRestore.TabIndex = 26;
			this._btnRestore.Text = "button2";
			// 
			// lbHelpMessage
			// 
			this.lbHelpMessage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.lbHelpMessage.Location = new System.Drawing.Point(32, 8);
			this.lbHelpMessage.Name = "lbHelpMessage";
			this.lbHelpMessage.Size = new System.Drawing.Size(744, 32);
			this.lbHelpMessage.TabIndex = 27;
			this.lbHelpMessage.Text = "label1";
			// 
			// lbWarning
			// 
			this.lbWarning.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(252)), ((System.Byte)(252)));
			this.lbWarning.Location = new System.Drawing.Point(64, 72);
			this.lbWarning.Name = "lbWarning";
			this.lbWarning.Size = new System.Drawing.Size(560, 40);
			this.lbWarning.TabIndex = 29;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(704, 424);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(80, 24);
			this._btnCancel.TabIndex = 31;
			this._btnCancel.Text = "button2";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _bntRecursionSearch
			// 
			this._bntRecursionSearch.Location = new System.Drawing.Point(536, 192);
			this._bntRecursionSearch.Name = "_bntRecursionSearch";
			this._bntRecursionSearch.Size = new System.Drawing.Size(104, 23);
			this._bntRecursionSearch.TabIndex = 32;
			this._bntRecursionSearch.Text = "Search subfoldes";
			this._bntRecursionSearch.Click += new System.EventHandler(this._bntRecursionSearch_Click);
			// 
			// _lbVers
			// 
			this._lbVers.Location = new System.Drawing.Point(32, 136);
			this._lbVers.Name = "_lbVers";
			this._lbVers.Size = new System.Drawing.Size(192, 23);
			this._lbVers.TabIndex = 36;
			this._lbVers.Text = "ALBEZO version to import database from:";
			// 
			// comboBox1
			// 
			this.comboBox1.DisplayMember = "Version";
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(224, 136);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(104, 21);
			this.comboBox1.TabIndex = 41;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// _lbNote
			// 
			this._lbNote.Location = new System.Drawing.Point(216, 168);
			this._lbNote.Name = "_lbNote";
			this._lbNote.Size = new System.Drawing.Size(424, 23);
			this._lbNote.TabIndex = 42;
			this._lbNote.Text = "(NOTE: Use \'Search subfolders\' to look for ALBEZO databases, if any, in subfolders.)" +
				"";
			this._lbNote.Visible = false;
			// 
			// helpLabel2
			// 
			this.helpLabel2.HelpText = "";
			this.helpLabel2.Location = new System.Drawing.Point(32, 64);
			this.helpLabel2.Name = "helpLabel2";
			this.helpLabel2.Size = new System.Drawing.Size(608, 56);
			this.helpLabel2.TabIndex = 43;
			// 
			// RestoreDBDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.ClientSize = new System.Drawing.Size(802, 464);
			this.Controls.Add(this.lbWarning);
			this.Controls.Add(this.helpLabel2);
			this.Controls.Add(this._lbNote);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this._lbVers);
			this.Controls.Add(this._bntRecursionSearch);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this.lbHelpMessage);
			this.Controls.Add(this._btnRestore);
			this.Controls.Add(this._lbSelectUser);
			this.Controls.Add(this._lbBackupFolder);
			this.Controls.Add(this.button2);
			this.Controls.Add(this._txtFolderPath);
			this.Controls.Add(this._lvDB);
			this.Controls.Add(this._lbUnderListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RestoreDBDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RestoreDBDialog";
			this.Closed += new System.EventHandler(this.RestoreDBDialog_Closed);
			this.Activated += new System.EventHandler(this.RestoreDBDialog_Activated);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        /// <summary>
        /// First-activation setup: localizes headers and the title, then unsubscribes itself so it
        /// runs once per showing; RestoreDBDialog_Closed subscribes it again.
        /// </summary>
        void RestoreDBDialog_Activated(object sender, System.EventArgs e)
        {
            if(_import)
            {
                // Setting SelectedIndex inside raises comboBox1_SelectedIndexChanged, which may
                // start a search of that entry's folder.
                FillVersionsCombobox();
            }
            
            columnDBVersion.Text = GetString("columnDBVersion");
            columnDBName.Text = GetString("columnDBName");
            columnDate.Text = GetString("columnDate");
            columnUsersCount.Text = GetString("columnUsersCount");
            columnTimeEntryCount.Text = GetString("columnTimeEntryCount");
            columnExpensesCount.Text = GetString("columnExpensesCount");

            Text = ApplicationInfo.ALBEZO + " " + ApplicationInfo.MinVersion;

            Activated -= new System.EventHandler(this.RestoreDBDialog_Activated);
            if (!_import)
            {
                if (Directory.Exists(MainSettings.Default.PathToDBBackup))
                {
                    // The saved path is set with TextChanged unhooked so the single explicit
                    // search below is not doubled by _txtFolderPath_TextChanged.
                    RemoveHandlers();
                    _txtFolderPath.Text = MainSettings.Default.PathToDBBackup;
                    SetHandlers();
                    useRecursion = false;
                    ShowProgressWindow();
                }
                else
                {
                    MessageBox.Show(GetString("InvalidPathToDBBackup"),"",MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Nothing is selected after a fresh search, so the action stays disabled until a row
            // is picked.
            _btnRestore.Enabled = false;
        }
        /// <summary>
        /// Fills the picker in a fixed order; index 0 is selected by default. The 4.0 entry's
        /// folder depends on which of two candidate folders exists. _btnDBImport_Click compares
        /// Version text with two of these labels, so changing a label changes which imports copy
        /// reports.
        /// </summary>
        private void FillVersionsCombobox()
        {
            comboBox1.Items.Clear();
            comboBox1.Items.Add(new DbVersionItem("ALBEZO 5.2.X", NavigationHelper.DefaultDBLocation + " 5.2", @"C:\Program Files\RenmeVio\Easy Time Tracking 5.2"));
			comboBox1.Items.Add(new DbVersionItem("ALBEZO 5.1.X",NavigationHelper.DefaultDBLocation + " 5.1",@"C:\Program Files\RenmeVio\Easy Time Tracking 5.1"));
			comboBox1.Items.Add(new DbVersionItem("ALBEZO 5.0.X", NavigationHelper.DefaultDBLocation + " 5.0", @"C:\Program Files\RenmeVio\Easy Time Tracking 5.0"));
            comboBox1.Items.Add(new DbVersionItem("ALBEZO 4.X.X",NavigationHelper.DefaultDBLocation, string.Empty));
            if (Directory.Exists(@"C:\Program Files\RenmeVio\Easy Time Tracking 4.0\DB"))
            {
                comboBox1.Items.Add(new DbVersionItem("ALBEZO 4.0", @"C:\Program Files\RenmeVio\Easy Time Tracking 4.0\DB", string.Empty));
            }
            else
            {
                comboBox1.Items.Add(new DbVersionItem("ALBEZO 4.0",@"C:\Program Files\RenmeVio\Easy Time Tracking\DB", string.Empty));
            }
            comboBox1.Items.Add(new DbVersionItem("ALBEZO 3.0.X",@"C:\Program Files\RenmeVio\Easy Time Tracking\DB", string.Empty));
            comboBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// SetHandlers and RemoveHandlers are paired around code that sets _txtFolderPath.Text and
        /// starts its own search, so the change does not start a second one.
        /// </summary>
        private void SetHandlers()
        {
            _txtFolderPath.TextChanged += new System.EventHandler(this._txtFolderPath_TextChanged);
        }
        private void RemoveHandlers()
        {
            _txtFolderPath.TextChanged -= new System.EventHandler(this._txtFolderPath_TextChanged);
        }
		/// <summary>
		/// On OK the new text raises TextChanged, which runs a non-recursive search; choosing the
		/// folder already shown raises no TextChanged and so no new search. Cancel changes nothing.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = _txtFolderPath.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                folderPath = dlg.SelectedPath;
                _txtFolderPath.Text = folderPath;
            }
        }
		/// <summary>
		/// Builds one row whose cells follow the column order set up for the current mode; the Tag
		/// keeps the whole DBRestoreInfo for the action handlers.
		/// </summary>
		private void FillListView(DBRestoreInfo dbInfo)
		{
			ListViewItem item;
			if(_import)
			{
				item = new ListViewItem(dbInfo.LicenseStatusText);
				item.SubItems.Add(Path.GetFileName(dbInfo.DBVersion));
			}
			else
			{
				item = new ListViewItem(dbInfo.DBVersion);
			}

			item.SubItems.Add(Path.GetFileName(dbInfo.DBLocation));
			item.SubItems.Add(dbInfo.DBModificationDate.ToString());
			item.SubItems.Add(dbInfo.UserCount.ToString());
			item.SubItems.Add(dbInfo.TimeEntryCount.ToString());
			item.SubItems.Add(dbInfo.ExpensesCount.ToString());
			item.Tag = dbInfo;
			_lvDB.Items.Add(item);
		}

        /// <summary>
        /// Runs a non-recursive search of the folder now in the box; it fires for browse-button
        /// changes because the other setters unhook it.
        /// </summary>
        private void _txtFolderPath_TextChanged(object sender, System.EventArgs e)
        {
            folderPath = MainSettings.Default.PathToDBBackup;
            useRecursion = false;
            ShowProgressWindow();
        }
		
		/// <summary>
		/// DBService builds the info; the modification date is overwritten with the file's
		/// last-write time, and the licence is checked only in import mode.
		/// </summary>
		private DBRestoreInfo GetDBInfo(string dbPath)
		{
			DBService service = new DBService();
			DBRestoreInfo res = service.CreateDBInfo(dbPath);
			res.DBModificationDate = File.GetLastWriteTime(dbPath);
			if(_import)
			{
				bool licenseStatus = GetLicenseStatus(dbPath);
				res.LicenseStatusValue = licenseStatus;
				
				res.LicenseStatusText = licenseStatus ? ok : na;
			}
			return res;
		}

		/// <summary>
		/// The licence is looked up in ALBEZO.config next to the database. Any exception counts as not
		/// licensed.
		/// </summary>
		private bool GetLicenseStatus(string dbPath)
		{
			bool result = false;
			try
			{
				ALBEZOLicFile licFile = new ALBEZOLicFile(DateTime.Today);
				licFile.LicenseLocation = Path.Combine(Path.GetDirectoryName(dbPath), "ALBEZO.config");

				if (licFile.CheckLicense(null))
				{
					result = true;
				}
				else
				{
					result = false;
				}

			}
			catch
			{
				
			}			

			return result;
		}

		/// <summary>
		/// MultiSelect is off, so the count is 0 or 1 and the button is enabled exactly when one
		/// row is selected.
		/// </summary>
		private void _lvDB_ImportSelectedIndexChanged(object sender, System.EventArgs e)
		{
			_btnRestore.Enabled = _lvDB.SelectedItems.Count > 0;
		}

		private void _lvDB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_btnRestore.Enabled = _lvDB.SelectedItems.Count > 0;
		}

        /// <summary>
        /// Copies each top-level file of the folder into the user's report folder without
        /// overwriting, so a report with the same name already there is kept. A failure on one file
        /// is swallowed and the loop goes on; a missing folder does nothing.
        /// </summary>
        private void CopyReportToWorkFolder(string oldReportPath)
        {
            if (Directory.Exists(oldReportPath))
            {
                string[] fileNames = Directory.GetFiles(oldReportPath);
                if (fileNames.Length > 0)
                {
                    foreach (string report in fileNames)
                    {
                        try
                        {
                            File.Copy(report, Path.Combine(NavigationHelper.ReportFolderForUser,Path.GetFileName(report)), false);
                        }
                        catch 
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Import flow: a licensed candidate replaces the database and, if the running licence is
        /// not OK, brings its licence config file along; an unlicensed one may first need the Lite
        /// confirmation, where Cancel stops before anything is changed. Reports are then copied for
        /// the two oldest picker versions, and the database is upgraded and the application
        /// restarted.
        /// </summary>
        private void _btnDBImport_Click(object sender, System.EventArgs e)
        {
            ConnectionStringHelper csh = new ConnectionStringHelper(ALBEZO.DataFacade.Gateway.ConnectionString);
            // Read before SetValue below, so these name the current database's folder and file.
            string installFolder = Path.GetDirectoryName(csh.GetValue("Data Source"));
            string currentDBLocation = csh.GetValue("Data Source");

            // From here csh's Data Source is the selected file, used as the copy source.
            csh.SetValue("Data Source", ((DBRestoreInfo)_lvDB.SelectedItems[0].Tag).DBLocation);
            
            DBRestoreInfo dbInfo = (DBRestoreInfo)_lvDB.SelectedItems[0].Tag;
            string importInstallFolder = Path.GetDirectoryName(dbInfo.DBLocation);

            if (dbInfo.LicenseStatusValue)
            {
                // False means the copy failed and was already reported; the import stops with the
                // current database in place.
                if (!ReplaceDatabase(csh.GetValue("Data Source"), currentDBLocation))
                    return;

                if (!SecurityHelper.Licence._isOK)
                {
                    try
                    {
                        if (File.Exists(Path.Combine(installFolder, "ALBEZO.config")))
                        {
                            File.Delete(Path.Combine(installFolder, "ALBEZO.config"));
                        }
                        // An error here is shown, but the import still goes on to upgrade and
                        // restart.
                        File.Copy(Path.Combine(importInstallFolder, "ALBEZO.config"), Path.Combine(installFolder, "ALBEZO.config"), true);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(GetString("CannotActivate"), ex.Message));
                    }
                }
            }
            else
            {
                if (SecurityManager.GetCurrentVersion() == Versions.Lite)
                {
                    if (IsFutureModeLite(dbInfo))
                    {
                        SwitchToLiteDialog dlg = new SwitchToLiteDialog(DateTime.Today);
                        if (dlg.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                if (!ReplaceDatabase(csh.GetValue("Data Source"), currentDBLocation))
                    return;
            }

            if (((DbVersionItem)this.comboBox1.SelectedItem).Version == "ALBEZO 3.0.X" || 
                ((DbVersionItem)this.comboBox1.SelectedItem).Version == "ALBEZO 4.0")
            {
                // The reports folder sits beside the candidate's folder: for a candidate at
                // D:\App\DB\x.mdb, importInstallFolder is D:\App\DB and this copies from
                // D:\App\reports.
                CopyReportToWorkFolder(Path.GetDirectoryName(importInstallFolder) + @"\reports");
            }

            DBUpgrade(dbInfo);
            ApplicationRestart();
        }


        /// <summary>
        /// Copies fileName from one folder to the other, overwriting, only when the source file
        /// exists; a missing file is skipped silently.
        /// </summary>
        private void CopyIfExist(string fromPath,string toPath,string fileName)
        {
            string pathTmp = Path.Combine(fromPath, fileName);
            string pathTmp2 = Path.Combine(toPath, fileName);
            if (File.Exists(pathTmp))
            {
                File.Copy(pathTmp, pathTmp2, true);
            }
        }

		/// <summary>
		/// Restore flow: the current path is read before Data Source is switched to the selected
		/// file, whose version is checked through that connection string. Then the Lite
		/// confirmation, an optional backup of the current database, the file replacement, the
		/// upgrade and the restart follow in that order.
		/// </summary>
		private void _btnRestore_Click(object sender, System.EventArgs e)
		{
			string dbLocation;
			ConnectionStringHelper csh = new ConnectionStringHelper(ALBEZO.DataFacade.Gateway.ConnectionString);

			dbLocation = csh.GetValue("Data Source");

			csh.SetValue("Data Source", ((DBRestoreInfo)_lvDB.SelectedItems[0].Tag).DBLocation);
			
			ExporterHelper eh = new ExporterHelper();
            string sourceConnectionString = csh.GetConnectionString();
            
			// Only a database whose version compares at or above 3.0 is restored; anything else
			// gets the IncorrectDB message.
			if (eh.compareVersions(eh.GetDbVersion(sourceConnectionString), "3.0") >= 0)
			{
				if (SecurityManager.GetCurrentVersion() == Versions.Lite && IsFutureModeLite((DBRestoreInfo)_lvDB.SelectedItems[0].Tag))
				{
					SwitchToLiteDialog dlg = new SwitchToLiteDialog(DateTime.Today);
					if (dlg.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
				}

				// Yes runs the CreateBackup command before the current file is replaced, so the
				// user can keep a copy of it.
				if (MessageBox.Show(GetString("QuestionForBackup"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					GUIHelper.Manager.Commands["CreateBackup"].Execute();
				}

                // A SystemException from delete or upgrade is shown to the user; a failed copy is
                // shown by ReplaceDatabase and leaves the current database in place.
                try
                {
                    if (!ReplaceDatabase(csh.GetValue("Data Source"), dbLocation))
                        return;
                    DBUpgrade((DBRestoreInfo)_lvDB.SelectedItems[0].Tag);
                    ApplicationRestart();
                }
                catch(SystemException ex)
                {
                    MessageBox.Show(ex.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }		
			}
			else
			{
				MessageBox.Show(GetString("IncorrectDB"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Copies the selected database beside the current one, then puts it in the current one's
		/// place. A failed copy is shown, leaves the current database and gives false.
		/// </summary>
		private static bool ReplaceDatabase(string source, string current)
		{
			try
			{
				// The copy goes to a sibling file first, such as C:\data\db.mdb.new for
				// C:\data\db.mdb, overwriting any left there, so the current file is deleted only
				// once a full copy exists.
				File.Copy(source, current + ".new", true);
			}
			catch (SystemException ex)
			{
				MessageBox.Show(ex.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Delete comes before Move because File.Move does not overwrite an existing target.
			File.Delete(current);
			File.Move(current + ".new", current);
			return true;
		}

		/// <summary>
		/// Runs the upgrade only when IsDBCorrect reports the given connection string's database as
		/// not correct; DoUpgrade takes no argument, so its target comes from ExporterHelper
		/// itself.
		/// </summary>
		private void DBUpgrade(DBRestoreInfo dbInfo)
		{
			ExporterHelper helper = new ExporterHelper();
			if (!helper.IsDBCorrect(dbInfo.DBConnectionString))
			{	
				helper.DoUpgrade();
			}
		}

		/// <summary>
		/// True when more than 30 whole days have passed since DBInstallDate and the current
		/// licence flag is not OK: installed 31 days ago gives 31 &gt; 30 and true, exactly 30 days
		/// gives false.
		/// </summary>
		private bool IsFutureModeLite(DBRestoreInfo dbInfo)
		{
            return (DateTime.Today - dbInfo.DBInstallDate).Days > 30 && !SecurityHelper.Licence._isOK;
		}

		/// <summary>
		/// The launch runs on a new thread, which is a foreground thread by default, so the process
		/// stays alive until the launch call returns even though Application.Exit follows at once.
		/// </summary>
		private void ApplicationRestart()
		{
			Thread t = new Thread(new ThreadStart(processApplicationDownload));
			t.Start();


			Application.Exit();
		}

		/// <summary>
		/// Starts the application executable from NavigationHelper.WorkingFolder with that folder
		/// as its working directory.
		/// </summary>
		private void processApplicationDownload()
		{			
			ProcessStartInfo pi = new ProcessStartInfo(Path.Combine(NavigationHelper.WorkingFolder, "ALBEZO.exe"));
            pi.WorkingDirectory = NavigationHelper.WorkingFolder;
			Process proc = Process.Start(pi);
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Recursion is set only for this search; the next search from any other path resets it to
		/// false.
		/// </summary>
		private void _bntRecursionSearch_Click(object sender, System.EventArgs e)
		{
			if (!string.IsNullOrEmpty(_txtFolderPath.Text))
			{
				useRecursion = true;
				ShowProgressWindow();
			}
			else
			{
				MessageBox.Show(GetString("SelectImportFolder"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Clears the list, disables the action, configures the progress window with mask, start
		/// folder, recursion and the current database's file path, and shows it modally, so this
		/// returns only after the search window closes. Each match arrives through pw_FileFinded
		/// while it is open.
		/// </summary>
		private void ShowProgressWindow()
		{
			this._lvDB.Items.Clear();
            this._btnRestore.Enabled = false;
			pw = new ProgressWindow();
			pw.UseRecursion = useRecursion;
			pw.SearchMask = _searchMask;
			pw.StartPath = _txtFolderPath.Text;
            ConnectionStringHelper csh = new ConnectionStringHelper(ALBEZO.DataFacade.Gateway.ConnectionString);
            string installFolder = csh.GetValue("Data Source");
            pw.CurrentDBPath = installFolder;
			pw.FileFinded += new FileFindedEventHandler(pw_FileFinded);
			pw.ShowDialog(this);
		}

		/// <summary>
		/// Subscribing again lets a later showing of the same instance rerun the first-activation
		/// setup.
		/// </summary>
		private void RestoreDBDialog_Closed(object sender, System.EventArgs e)
		{
			this.Activated += new EventHandler(this.RestoreDBDialog_Activated);
		}

        /// <summary>
        /// When the entry's default folder exists it is put in the box with TextChanged unhooked,
        /// and the search is queued with BeginInvoke so it runs after this selection event finishes
        /// rather than inside it. A missing folder leaves the box and list unchanged.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedPath = ((DbVersionItem)comboBox1.SelectedItem).DefaultDBPath;
            if (Directory.Exists(selectedPath))
            {
                RemoveHandlers();
                this._txtFolderPath.Text = selectedPath;
                this.useRecursion = false;
                SetHandlers();
                ComboDelegate comboDelegate = new ComboDelegate(ComboSelectionAsync);
                this.comboBox1.BeginInvoke(comboDelegate);
            }
        }

        /// <summary>
        /// Parameterless delegate so ComboSelectionAsync can be queued with BeginInvoke.
        /// </summary>
        private delegate void ComboDelegate();
        private void ComboSelectionAsync()
        {
            ShowProgressWindow();
        }

		/// <summary>
		/// Raised by the progress window once for each matching file it finds.
		/// </summary>
		private void pw_FileFinded(string filePath)
		{
			FillListView(GetDBInfo(filePath));
		}

        /// <summary>
        /// One picker entry; the combo's DisplayMember is Version, so that text is what the list
        /// shows and what _btnDBImport_Click compares.
        /// </summary>
        private class DbVersionItem
        {
            private string
                _version = string.Empty,
                _defaultDBPath = string.Empty,
                _defaultAppInstallFolder = string.Empty;
            
            public DbVersionItem(string version, string defaultDBPath, string defaultAppInstallFolder)
            {
                _version = version;
                _defaultDBPath = defaultDBPath;
                DefaultAppInstallFolder = defaultAppInstallFolder;
            }

            public string DefaultAppInstallFolder 
            { 
                get { return _defaultAppInstallFolder; }
                set { _defaultAppInstallFolder = value; } 
            }

            public string Version 
            { 
                get { return _version; }
                set { _version = value; }
            }

            public string DefaultDBPath
            {
                get { return _defaultDBPath; }
                set { _defaultDBPath = value; }
            }
        }            
	}
}
