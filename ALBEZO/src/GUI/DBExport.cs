/*
 * Runs a wizard form that, on construction, has the helper back up the current database and
 * possibly expand a fresh one, then on Finish either copies the old data into the current file,
 * keeps the new file, or gives up and returns to the old file. The isCancell flag is shared
 * between the Finish, Cancel and Closing handlers: it starts true, so any close that does not pass
 * through a new-database or upgrade branch of Finish restores the backup. DoUpgrade opens the
 * backup through Jet OLE DB, works out which columns its schema has, empties some tables in the
 * current database and then runs INSERT ... IN '<path>' SELECT statements on the backup
 * connection, so each one reads the backup and writes into the current file. fillOpened and
 * fillClosed load status names from the backup into the list views and must run in that order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.Controls.Wizard;
using System.Data.OleDb;

using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.GUI
{
	/// <summary>
	/// Every handler after construction relies on eHelper, so the form cannot do anything useful
	/// without a helper passed in.
	/// </summary>
	public class DBExport : System.Windows.Forms.Form
	{
		#region Globalization
		/// <summary>
		/// Looks up a localized string keyed by this form's type and the given name, so each key
		/// resolves per form rather than globally.
		/// </summary>
		private static string GetString(string name) 
		{ 
			return Globalizator.GetString(typeof (DBExport), name); 
		}
		#endregion
		/// <summary>
		/// Set once by the constructor; provides the backup and current database paths, version
		/// reading and comparison, and backup restore for every step of the wizard.
		/// </summary>
		ALBEZO.Common.ExporterHelper eHelper = null;

		private ALBEZO.Controls.Wizard.AdvancedWizard advancedWizard1;
		private ALBEZO.Controls.Wizard.WizardPage selectDBPage;
		private ALBEZO.Controls.Wizard.WizardPage selectOpenStatusPage;
		private ALBEZO.Controls.Wizard.WizardPage selectCloseStatusPage;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ListView osplistView;
		private System.Windows.Forms.ListView ostlistView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ListView cstlistView;
		private System.Windows.Forms.ListView csplistView;
		/// <summary>
		/// Filled by fillOpened from the backup's task statuses; fillClosed then removes the one
		/// chosen as open so it cannot also be picked as closed.
		/// </summary>
		private System.Collections.ArrayList taskStatuses;
		/// <summary>
		/// Project-status counterpart of taskStatuses, filled and trimmed the same way.
		/// </summary>
		private System.Collections.ArrayList projectsStatuses;
		/// <summary>
		/// Taken by fillClosed from the Tag of the selected open-task item; it is the same object
		/// held in taskStatuses, which is why Remove can find it.
		/// </summary>
		private taskStatus openTS;
		private taskStatus closeTS;
		private projectStatus openPS;
		private projectStatus closePS;
		private System.Windows.Forms.Label lblNotes;
		private System.Windows.Forms.GroupBox _grTasks;
		private System.Windows.Forms.GroupBox _grProjects;
		private System.Windows.Forms.GroupBox _grTask0;
		private System.Windows.Forms.GroupBox _grProjects0;
		private System.Windows.Forms.RadioButton rbUpgrade;
		private System.Windows.Forms.RadioButton rbNew;
		private System.Windows.Forms.RadioButton rbDonot;
		
		/// <summary>
		/// True means the Closing handler will restore the backup. It starts true so that closing
		/// the form by any path other than a finished new or upgrade choice puts the old database
		/// back.
		/// </summary>
		bool isCancell=true;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters: controls must exist before Translate and the button setup touch them, and
		/// the backup is made before the notes label is formatted with the database path.
		/// </summary>
		public DBExport(ALBEZO.Common.ExporterHelper eHelper)
		{
			this.eHelper = eHelper;
			
			InitializeComponent();
			// Runs after InitializeComponent so localized texts replace the designer's English
			// texts; the button captions below are then set explicitly from the string table.
			Globalizator.Translate(this);
			advancedWizard1.CancelButtonText = string.Empty;
			// Cancel is hidden, so from the user's side the wizard can only end through Finish.
			advancedWizard1.CancelButtonVisible = false;
			advancedWizard1.BackButtonText = GetString("btnBack");
			advancedWizard1.NextButtonText = GetString("btnNext");
			advancedWizard1.NextButtonText = GetString("btnNext");
			advancedWizard1.FinishButtonText = GetString("btnFinish");
		

			// With Next and Back hidden and Finish shown, the first page is the only one the user
			// works with; its radio buttons decide everything.
			advancedWizard1.NextButtonVisible = false;
			advancedWizard1.BackButtonVisible = false;
			advancedWizard1.FinishButton = true;

			// Both lists start empty; fillOpened only ever adds to them.
			taskStatuses = new ArrayList();
			projectsStatuses = new ArrayList();

			// ExpandDB is only called when the helper reports that the backup was made and the
			// current file removed; otherwise the current file is left as the helper found it.
			if(eHelper.CreateBackUpAndDeleteCurrent())
			{
				eHelper.ExpandDB();	
			}	
			
			// The label text is used as a format string with the database path as {0}; if the text
			// has no placeholder, string.Format returns it unchanged.
			lblNotes.Text = string.Format(lblNotes.Text, eHelper.DbPath);
		}

		/// <summary>
		/// Standard form disposal: releases designer components only when called from Dispose, then
		/// lets the base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{

					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. The three pages are registered with the wizard in the order database,
		/// open statuses, closed statuses. rbUpgrade starts checked, so pressing Finish without
		/// changing anything runs the upgrade. The file dialog filter only offers files named
		/// ALBEZO.mdb.bak.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DBExport));
			this.advancedWizard1 = new ALBEZO.Controls.Wizard.AdvancedWizard();
			this.selectDBPage = new ALBEZO.Controls.Wizard.WizardPage();
			this.lblNotes = new System.Windows.Forms.Label();
			this.selectCloseStatusPage = new ALBEZO.Controls.Wizard.WizardPage();
			this._grTasks = new System.Windows.Forms.GroupBox();
			this.cstlistView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._grProjects = new System.Windows.Forms.GroupBox();
			this.csplistView = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.selectOpenStatusPage = new ALBEZO.Controls.Wizard.WizardPage();
			this._grTask0 = new System.Windows.Forms.GroupBox();
			this.ostlistView = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._grProjects0 = new System.Windows.Forms.GroupBox();
			this.osplistView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.rbUpgrade = new System.Windows.Forms.RadioButton();
			this.rbNew = new System.Windows.Forms.RadioButton();
			this.rbDonot = new System.Windows.Forms.RadioButton();
			this.advancedWizard1.SuspendLayout();
			this.selectDBPage.SuspendLayout();
			this.selectCloseStatusPage.SuspendLayout();
			this._grTasks.SuspendLayout();
			this._grProjects.SuspendLayout();
			this.selectOpenStatusPage.SuspendLayout();
			this._grTask0.SuspendLayout();
			this._grProjects0.SuspendLayout();
			this.SuspendLayout();
			// 
			// advancedWizard1
			// 
			this.advancedWizard1.BackButtonEnabled = false;
			this.advancedWizard1.BackButtonText = "< Back";
			this.advancedWizard1.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.Default;
			this.advancedWizard1.CancelButtonText = "&Cancel";
			this.advancedWizard1.Controls.Add(this.selectDBPage);
			this.advancedWizard1.Controls.Add(this.selectCloseStatusPage);
			this.advancedWizard1.Controls.Add(this.selectOpenStatusPage);
			this.advancedWizard1.Controls.Add(this.panel1);
			this.advancedWizard1.CurrentPageIsFinishPage = false;
			this.advancedWizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.advancedWizard1.FinishButton = false;
			this.advancedWizard1.FinishButtonEnabled = true;
			this.advancedWizard1.FinishButtonText = "&Finish";
			this.advancedWizard1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.advancedWizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.advancedWizard1.HelpButton = false;
			this.advancedWizard1.HelpButtonText = "&Help";
			this.advancedWizard1.Location = new System.Drawing.Point(0, 0);
			this.advancedWizard1.Name = "advancedWizard1";
			this.advancedWizard1.NextButtonEnabled = true;
			this.advancedWizard1.NextButtonText = "Finish";
			this.advancedWizard1.ProcessKeys = true;
			this.advancedWizard1.Size = new System.Drawing.Size(512, 405);
			this.advancedWizard1.TabIndex = 0;
			this.advancedWizard1.WizardPages.Add(this.selectDBPage);
			this.advancedWizard1.WizardPages.Add(this.selectOpenStatusPage);
			this.advancedWizard1.WizardPages.Add(this.selectCloseStatusPage);
			this.advancedWizard1.Next += new ALBEZO.Controls.Wizard.WizardEventHandler(this.advancedWizard1_Next);
			this.advancedWizard1.Finish += new System.EventHandler(this.advancedWizard1_Finish);
			this.advancedWizard1.Cancel += new System.EventHandler(this.advancedWizard1_Cancel);
			// 
			// selectDBPage
			// 
			this.selectDBPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.selectDBPage.Controls.Add(this.rbDonot);
			this.selectDBPage.Controls.Add(this.rbNew);
			this.selectDBPage.Controls.Add(this.rbUpgrade);
			this.selectDBPage.Controls.Add(this.lblNotes);
			this.selectDBPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectDBPage.Header = true;
			this.selectDBPage.HeaderBackgroundColor = System.Drawing.Color.White;
			this.selectDBPage.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.selectDBPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("selectDBPage.HeaderImage")));
			this.selectDBPage.HeaderImageVisible = false;
			this.selectDBPage.HeaderTitle = "Welcome to Database converter Wizard";
			this.selectDBPage.Location = new System.Drawing.Point(190, 0);
			this.selectDBPage.Name = "selectDBPage";
			this.selectDBPage.PreviousPage = 0;
			this.selectDBPage.Size = new System.Drawing.Size(322, 365);
			this.selectDBPage.SubTitle = "";
			this.selectDBPage.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
			this.selectDBPage.TabIndex = 1;
			// 
			// lblNotes
			// 
			this.lblNotes.Location = new System.Drawing.Point(8, 80);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Size = new System.Drawing.Size(312, 72);
			this.lblNotes.TabIndex = 0;
			this.lblNotes.Text = "Choose your previous database if you have one. Click Cancel to create a new datab" +
				"ase";
			// 
			// selectCloseStatusPage
			// 
			this.selectCloseStatusPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.selectCloseStatusPage.Controls.Add(this._grTasks);
			this.selectCloseStatusPage.Controls.Add(this._grProjects);
			this.selectCloseStatusPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectCloseStatusPage.Header = true;
			this.selectCloseStatusPage.HeaderBackgroundColor = System.Drawing.Color.White;
			this.selectCloseStatusPage.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.selectCloseStatusPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("selectCloseStatusPage.HeaderImage")));
			this.selectCloseStatusPage.HeaderImageVisible = false;
			this.selectCloseStatusPage.HeaderTitle = "Please specify \"Closed\" statuses";
			this.selectCloseStatusPage.Location = new System.Drawing.Point(190, 0);
			this.selectCloseStatusPage.Name = "selectCloseStatusPage";
			this.selectCloseStatusPage.PreviousPage = 0;
			this.selectCloseStatusPage.Size = new System.Drawing.Size(322, 365);
			this.selectCloseStatusPage.SubTitle = "";
			this.selectCloseStatusPage.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
			this.selectCloseStatusPage.TabIndex = 3;
			// 
			// _grTasks
			// 
			this._grTasks.Controls.Add(this.cstlistView);
			this._grTasks.Location = new System.Drawing.Point(160, 88);
			this._grTasks.Name = "_grTasks";
			this._grTasks.Size = new System.Drawing.Size(160, 248);
			this._grTasks.TabIndex = 0;
			this._grTasks.TabStop = false;
			this._grTasks.Text = "Tasks";
			// 
			// cstlistView
			// 
			this.cstlistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader3});
			this.cstlistView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cstlistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.cstlistView.HideSelection = false;
			this.cstlistView.Location = new System.Drawing.Point(3, 17);
			this.cstlistView.Name = "cstlistView";
			this.cstlistView.Size = new System.Drawing.Size(154, 228);
			this.cstlistView.TabIndex = 0;
			this.cstlistView.View = System.Windows.Forms.View.Details;
			// 
			// _grProjects
			// 
			this._grProjects.Controls.Add(this.csplistView);
			this._grProjects.Location = new System.Drawing.Point(0, 88);
			this._grProjects.Name = "_grProjects";
			this._grProjects.Size = new System.Drawing.Size(160, 248);
			this._grProjects.TabIndex = 3;
			this._grProjects.TabStop = false;
			this._grProjects.Text = "Projects";
			// 
			// csplistView
			// 
			this.csplistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader4});
			this.csplistView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.csplistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.csplistView.HideSelection = false;
			this.csplistView.Location = new System.Drawing.Point(3, 17);
			this.csplistView.Name = "csplistView";
			this.csplistView.Size = new System.Drawing.Size(154, 228);
			this.csplistView.TabIndex = 0;
			this.csplistView.View = System.Windows.Forms.View.Details;
			this.csplistView.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Width = 145;
			// 
			// selectOpenStatusPage
			// 
			this.selectOpenStatusPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.selectOpenStatusPage.Controls.Add(this._grTask0);
			this.selectOpenStatusPage.Controls.Add(this._grProjects0);
			this.selectOpenStatusPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectOpenStatusPage.Header = true;
			this.selectOpenStatusPage.HeaderBackgroundColor = System.Drawing.Color.White;
			this.selectOpenStatusPage.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.selectOpenStatusPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("selectOpenStatusPage.HeaderImage")));
			this.selectOpenStatusPage.HeaderImageVisible = false;
			this.selectOpenStatusPage.HeaderTitle = "Please specify \"Open\" statuses";
			this.selectOpenStatusPage.Location = new System.Drawing.Point(190, 0);
			this.selectOpenStatusPage.Name = "selectOpenStatusPage";
			this.selectOpenStatusPage.PreviousPage = 0;
			this.selectOpenStatusPage.Size = new System.Drawing.Size(322, 365);
			this.selectOpenStatusPage.SubTitle = "";
			this.selectOpenStatusPage.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
			this.selectOpenStatusPage.TabIndex = 2;
			this.selectOpenStatusPage.Paint += new System.Windows.Forms.PaintEventHandler(this.selectOpenStatusPage_Paint);
			// 
			// _grTask0
			// 
			this._grTask0.Controls.Add(this.ostlistView);
			this._grTask0.Location = new System.Drawing.Point(160, 80);
			this._grTask0.Name = "_grTask0";
			this._grTask0.Size = new System.Drawing.Size(160, 248);
			this._grTask0.TabIndex = 2;
			this._grTask0.TabStop = false;
			this._grTask0.Text = "Tasks";
			// 
			// ostlistView
			// 
			this.ostlistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader2});
			this.ostlistView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ostlistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ostlistView.HideSelection = false;
			this.ostlistView.Location = new System.Drawing.Point(3, 17);
			this.ostlistView.Name = "ostlistView";
			this.ostlistView.Size = new System.Drawing.Size(154, 228);
			this.ostlistView.TabIndex = 0;
			this.ostlistView.View = System.Windows.Forms.View.Details;
			// 
			// _grProjects0
			// 
			this._grProjects0.Controls.Add(this.osplistView);
			this._grProjects0.Location = new System.Drawing.Point(0, 80);
			this._grProjects0.Name = "_grProjects0";
			this._grProjects0.Size = new System.Drawing.Size(160, 248);
			this._grProjects0.TabIndex = 1;
			this._grProjects0.TabStop = false;
			this._grProjects0.Text = "Projects";
			// 
			// osplistView
			// 
			this.osplistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1});
			this.osplistView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.osplistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.osplistView.HideSelection = false;
			this.osplistView.Location = new System.Drawing.Point(3, 17);
			this.osplistView.Name = "osplistView";
			this.osplistView.Size = new System.Drawing.Size(154, 228);
			this.osplistView.TabIndex = 0;
			this.osplistView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 145;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(190, 365);
			this.panel1.TabIndex = 0;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Old ALBEZO Database|ALBEZO.mdb.bak";
			// 
			// rbUpgrade
			// 
			this.rbUpgrade.Checked = true;
			this.rbUpgrade.Location = new System.Drawing.Point(32, 160);
			this.rbUpgrade.Name = "rbUpgrade";
			this.rbUpgrade.Size = new System.Drawing.Size(288, 24);
			this.rbUpgrade.TabIndex = 1;
			this.rbUpgrade.TabStop = true;
			this.rbUpgrade.Text = "Upgrade my database";
			this.rbUpgrade.CheckedChanged += new System.EventHandler(this.rbUpgrade_CheckedChanged);
			// 
			// rbNew
			// 
			this.rbNew.Location = new System.Drawing.Point(32, 192);
			this.rbNew.Name = "rbNew";
			this.rbNew.Size = new System.Drawing.Size(288, 24);
			this.rbNew.TabIndex = 2;
			this.rbNew.Text = "Create a new database ";
			this.rbNew.CheckedChanged += new System.EventHandler(this.rbNew_CheckedChanged);
			// 
			// rbDonot
			// 
			this.rbDonot.Location = new System.Drawing.Point(32, 224);
			this.rbDonot.Name = "rbDonot";
			this.rbDonot.Size = new System.Drawing.Size(288, 24);
			this.rbDonot.TabIndex = 3;
			this.rbDonot.Text = "Do not upgrade, keep my database as it is";
			// 
			// DBExport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 405);
			this.ControlBox = false;
			this.Controls.Add(this.advancedWizard1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DBExport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Export";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DBExport_Closing);
			this.advancedWizard1.ResumeLayout(false);
			this.selectDBPage.ResumeLayout(false);
			this.selectCloseStatusPage.ResumeLayout(false);
			this._grTasks.ResumeLayout(false);
			this._grProjects.ResumeLayout(false);
			this.selectOpenStatusPage.ResumeLayout(false);
			this._grTask0.ResumeLayout(false);
			this._grProjects0.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Has no body; moving between pages triggers no work.
		/// </summary>
		private void advancedWizard1_Next(object sender, ALBEZO.Controls.Wizard.WizardEventArgs e)
		{
		}

		private void advancedWizard1_Finish(object sender, System.EventArgs e)
		{
			// Cleared first so that the Close calls in the new-database and upgrade branches do
			// not restore the backup in the Closing handler.
			isCancell=false;
			try
			{
				// Only one radio button can be checked, so exactly one branch runs: new database,
				// keep as is, or (falling through) upgrade.
				if(rbNew.Checked)
				{
					CreateNewDB();
					isCancell=false;
					this.Close();
					return;
				}
				else
					if(rbDonot.Checked)
				{
					// Setting the flag back to true makes the Closing handler restore the backup,
					// returning the user to the database they had before the wizard opened.
					isCancell=true;
					this.Close();
					return;
				}
				// Security is only started after every copy in DoUpgrade has succeeded; an
				// exception skips both it and Close.
				DoUpgrade();
				ALBEZO.Common.Security.SecurityHelper.StartSecurity();
				this.Close();
			}
			catch(Exception ex)
			{

				// On failure the form stays open with isCancell still false, so the backup is not
				// restored by this path.
				MessageBox.Show(GetString("SomeError"));
				MessageBox.Show(ex.Message);
			}

		}


		/// <summary>
		/// Copies the user's data from the backup file into the current database. Older schemas
		/// lack some columns, so each missing column is replaced by a literal default in the SELECT
		/// list. Lookup tables are emptied in the current file first so the copied IDs do not clash
		/// with existing rows. Any exception other than those caught here propagates to the Finish
		/// handler.
		/// </summary>
		public void DoUpgrade()
		{
			int version=2;
			
			string connString=ALBEZO.DataFacade.Gateway.ConnectionString;
			
			OleDbConnection mainConnection = new OleDbConnection(connString);
			// The path is placed inside a single-quoted Jet SQL literal in each IN clause, so any
			// apostrophe is doubled to keep the statement valid.
			string targetDb = mainConnection.DataSource == null ? null : mainConnection.DataSource.Replace("'", "''");
		
			// The backup is opened with the Jet 4.0 provider and the default Admin user with an
			// empty password.
			OleDbConnection possibleConnection = new OleDbConnection(String.Format(
				"Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;Data Source={0};" ,
				 eHelper.BackupPath));

			OleDbCommand cmdToPossibleConn;
			
			// Only the column count of TT_EntryLog is read here; no rows are fetched.
			cmdToPossibleConn = new OleDbCommand("SELECT * FROM  TT_EntryLog;", possibleConnection);
			possibleConnection.Open();
			OleDbDataReader reader=cmdToPossibleConn.ExecuteReader();
				
			// Example: a TT_EntryLog with 11 columns gives version 2, and EPID is then left out of
			// the entry-log copy; 12 or more gives version 3.
			if(reader.FieldCount <12)
				version=2;
			else
				version = 3;
			reader.Close();
			possibleConnection.Close();
			
			OleDbCommand cmdFromPossibleConnToConn;
			
			// Each string below is a fragment spliced into a SELECT list. The defaults name real
			// columns in the backup; the version checks replace them with literals when the
			// backup's schema is older.
			string epid=",EPID";
			// Replaces a null EPID in the source row with 0.
			string select_epid=", iif( isnull(EPID), 0, EPID)";
			string est_TT = " , EstStartDate, EstCompletionDate, EstHours ";
			string est_Task = " , EstStartDate, EstEndDate, EstHours, RateType, Amount ";
			string disabled=" , Disabled ";
			string taskID=" , TaskID ";
			string pritaskDisabled=" , Disabled ";
			string pristatusDisabled=" , Disabled ";
			string isDeletedSyncTimeTasks="IsDeleted, SyncTime";
			
			
			string isDeletedSyncTimeExpride="IsDeleted, SyncTime";
			string isDeletedSyncTimeCust="IsDeleted, SyncTime";
			string isDeletedSyncTimePro="IsDeleted, SyncTime";
			string isDeletedSyncTimeLog="IsDeleted, SyncTime";
			
			string epIDtype=" , EPID ";
			string insertSelectEpId="SyncTime, EPID";
			string pritaskInsSlEpId="SyncTime, EPID";
			string pristatusInsSlEpId="SyncTime, EPID";
			
			string taxableField="Taxable";
            string cust_id_1 = " Address ";

			// For version 2 the EPID column is dropped from both the INSERT list and the SELECT
			// list of the entry-log copy, so the two lists stay the same length.
			if(version==2)
			{
				epid="";
				select_epid="";
			}
				
			// The version string is read from the backup, not from the current database.
			string DBVersion=eHelper.GetDbVersion(String.Format(
					"Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;Data Source={0};" ,
					eHelper.BackupPath));

			// The checks are cumulative. Example: a backup that compares below 4.2 but not below
			// 4.1 keeps real Disabled and IsDeleted/SyncTime columns, but gets "null, 0" for
			// SyncTime and EPID, true for Taxable and the composed address.
			if(eHelper.compareVersions(DBVersion,"4.0")<0)
			{
				est_TT=" , Date(), Date(), 0 ";
				est_Task=" , Date(), Date(), 0, 1, null ";
				disabled=" , false " ;
				taskID=" , null ";
				pritaskDisabled=" , false ";
				pristatusDisabled=" , false ";
				
			}
			if(eHelper.compareVersions(DBVersion,"4.1")<0)
			{
				isDeletedSyncTimeTasks="false, null";
				isDeletedSyncTimePro="false, null";
				isDeletedSyncTimeExpride="false, null";
				isDeletedSyncTimeCust="false, null";
				isDeletedSyncTimeLog="false, null";
			}
			if(eHelper.compareVersions(DBVersion,"4.2")<0)
			{
				insertSelectEpId="null, 0";
				pritaskInsSlEpId="null, 0";
				pristatusInsSlEpId="null, 0";
			}
			if(eHelper.compareVersions(DBVersion,"4.3")<0)
			{
				taxableField="true";
			}
           if(eHelper.compareVersions(DBVersion, "5.0") < 0)
           {
               // Older customer records keep address parts in separate columns; they are joined
               // into one text with CR LF line breaks: first line, then city, state and ZIP, then
               // second line.
               cust_id_1 = " TT_CustomerDetails.Address1 & Chr(13) & Chr(10) & TT_CustomerDetails.City & ' ' & TT_CustomerDetails.State & ' ' & TT_CustomerDetails.ZIP & Chr(13) & Chr(10) & TT_CustomerDetails.Address2";
           }
			// The backup connection stays open through all the copies below; the main connection
			// is opened only around the statements that delete from or read the current file
			// directly.
			possibleConnection.Open();
			mainConnection.Open();
			// Clears the current database's users, categories and statuses so the IDs copied from
			// the backup can be inserted without colliding with rows ExpandDB may have created.
			cmdToPossibleConn = new OleDbCommand("delete * from  TT_Users", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			cmdToPossibleConn = new OleDbCommand("delete * from TT_Categories;", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			cmdToPossibleConn = new OleDbCommand("delete * from TT_NewCategories;", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			cmdToPossibleConn = new OleDbCommand("delete * from TT_NewProjectStatuses;", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			cmdToPossibleConn = new OleDbCommand("delete * from TT_NewTaskStatuses;", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			cmdToPossibleConn = new OleDbCommand("delete * from TT_Statuses;", mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			mainConnection.Close();



			// TT_Users
            //First try with that where is new web access
            try
            {
                // Tries the newer user layout with web login columns first; if the backup's
                // TT_Users lacks them, the statement fails and the catch repeats the copy without
                // those two columns.
                cmdFromPossibleConnToConn = new OleDbCommand(String.Format("INSERT INTO TT_USERS " +
                    " ( DisplayName, [Password],UserID,UserName,RoleID,Email,Enabled,Security,HourlyRate,WebLogin,WebPassword ) IN '{0}' " +
                    " SELECT TT_Users.DisplayName, TT_Users.Password, TT_Users.UserID, TT_Users.UserName, TT_Users.RoleID, TT_Users.Email, TT_Users.Enabled, TT_Users.Security, TT_Users.HourlyRate, TT_Users.WebLogin, TT_Users.WebPassword FROM TT_USERS;", 
                    targetDb), possibleConnection);
                cmdFromPossibleConnToConn.ExecuteNonQuery();
            }
            catch
            {
                // Any exception from the first attempt leads here, not only a missing column; if
                // this one also fails, the error reaches the Finish handler.
                cmdFromPossibleConnToConn = new OleDbCommand(String.Format("INSERT INTO TT_USERS " +
                    " ( DisplayName, [Password],UserID,UserName,RoleID,Email,Enabled,Security,HourlyRate ) IN '{0}' " +
                    " SELECT TT_Users.DisplayName, TT_Users.Password, TT_Users.UserID, TT_Users.UserName, TT_Users.RoleID, TT_Users.Email,  TT_Users.Enabled, TT_Users.Security, TT_Users.HourlyRate FROM TT_USERS;",
                    targetDb), possibleConnection);
                cmdFromPossibleConnToConn.ExecuteNonQuery();
            }
			// Statuses are copied before the tables that refer to them. The Disabled fragment
			// begins with a comma, so the format supplies no comma before {1}.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_NewProjectStatuses " +
				" ( ID, [Name] , Disabled, SyncTime, EPID ) IN '{0}' " +
				" SELECT TT_NewProjectStatuses.ID, TT_NewProjectStatuses.Name {1}, {2} FROM TT_NewProjectStatuses;",
				targetDb, pristatusDisabled,pristatusInsSlEpId), possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_NewTaskStatuses " +
				" ( ID, [Name] , Disabled, SyncTime, EPID ) IN '{0}' " +
				" SELECT TT_NewTaskStatuses.ID, TT_NewTaskStatuses.Name {1}, {2} FROM TT_NewTaskStatuses;",
				targetDb, pritaskDisabled, pritaskInsSlEpId), possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_NewCategories " +
				" ( ID, [Name],SyncTime, EPID  ) IN '{0}' " +
				" SELECT ID, Name, {1} FROM TT_NewCategories;",
				targetDb, insertSelectEpId), possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();



			// Customers are copied before projects and expenses; the expense copy below only takes
			// rows whose CustomerID exists in the backup's customer table.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_CustomerDetails " +
				" ( [CustomerID], [UserID], [CompanyName], [Address], [Country], [Phone1], [Phone2], [Fax], [Notes], [Rate], [IsEnabled], [Email], EPID, IsDeleted, SyncTime ) IN '{0}' " +
				" SELECT TT_CustomerDetails.CustomerID, TT_CustomerDetails.[UserID], TT_CustomerDetails.CompanyName, {2}, TT_CustomerDetails.Country, TT_CustomerDetails.Phone1, TT_CustomerDetails.Phone2, TT_CustomerDetails.Fax, TT_CustomerDetails.Notes, TT_CustomerDetails.Rate, TT_CustomerDetails.IsEnabled, TT_CustomerDetails.Email, iif( isnull(EPID), 0, EPID), {1} FROM TT_CustomerDetails;",
				targetDb, isDeletedSyncTimeCust, cust_id_1)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			// The estimate fragment begins with " , " and so supplies the comma after the EPID
			// expression.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_Projects " +
				" ( ProjectID, [Name], Description, ManagerUserID, Status, Rate, CustomerID, EPID, EstStartDate, EstCompletionDate, EstHours, IsDeleted, SyncTime ) IN '{0}' " +
				" SELECT TT_Projects.ProjectID, TT_Projects.Name, TT_Projects.Description, TT_Projects.[ManagerUserID],  TT_Projects.Status, TT_Projects.Rate, TT_Projects.CustomerID, iif( isnull(EPID), 0, EPID) {1}, {2} FROM TT_Projects;",
				targetDb, est_TT, isDeletedSyncTimePro)	
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_Categories " +
				" ( CategoryID, ProjectID, [Name], EPID ) IN '{0}' " +
				" SELECT TT_Categories.CategoryID, TT_Categories.ProjectID, TT_Categories.Name, iif( isnull(EPID), 0, EPID) FROM TT_Categories;", targetDb), possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();
			
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_Statuses " +
				" ( StatusID, ProjectID, StatusName, [Number], StatusType, EPID , Disabled ) IN '{0}' " +
				" SELECT TT_Statuses.StatusID, TT_Statuses.ProjectID, TT_Statuses.StatusName, TT_Statuses.Number, TT_Statuses.StatusType, iif( isnull(EPID), 0, EPID) {1}  FROM TT_Statuses;", targetDb, disabled)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();
			

			// Nineteen target columns are matched by the ten fixed source columns, the EPID
			// expression, five estimate values, two deletion/sync values and Taxable.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_Tasks " +
				" ( TaskID, Description, ParentID, Status, Title, Rate, Billable, ProjectID, Completed, CategoryID, EPID , EstStartDate, EstEndDate, EstHours, RateType, Amount, IsDeleted, SyncTime, Taxable ) IN '{0}' " +
				" SELECT TT_Tasks.TaskID, TT_Tasks.Description, TT_Tasks.ParentID, TT_Tasks.Status, TT_Tasks.Title, TT_Tasks.Rate, TT_Tasks.Billable, TT_Tasks.ProjectID, TT_Tasks.Completed, TT_Tasks.CategoryID, iif( isnull(EPID), 0, EPID) {1}, {2}, {3} FROM TT_Tasks;"
				, targetDb, est_Task, isDeletedSyncTimeTasks, taxableField)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			// The subquery runs against the backup, so only entries whose task exists in the
			// backup's TT_Tasks are copied; Approved is set to false for every copied row.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_EntryLog " +
				" ( EntryLogID, [UserID], ProjectID, TaskID, EntryDate, Description, TimeFrom, TimeTo, Duration, Billable {1}, IsDeleted, SyncTime, Approved ) IN '{0}' " +
				" SELECT TT_EntryLog.EntryLogID, [UserID], TT_EntryLog.ProjectID, TT_EntryLog.TaskID, TT_EntryLog.EntryDate, TT_EntryLog.Description, TT_EntryLog.TimeFrom, TT_EntryLog.TimeTo, TT_EntryLog.Duration, TT_EntryLog.Billable{2} , {3}, false " +
				" FROM TT_EntryLog where TT_EntryLog.TaskID in (select TaskID from TT_Tasks);", 
				targetDb,epid, select_epid, isDeletedSyncTimeLog)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			try
			{
				// The old expense Amount becomes Cost with a Quantity of 1, EPID is forced to 0
				// and Approved to false.
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO TT_ExpensesLog " +
					" ( ExpenseLogID, UserID, CustomerID,ProjectID, TaskID, EntryDate, Description, Cost, Quantity, Billable, Invoiced, InvoiceID, EPID, IsDeleted, SyncTime, Approved ) IN '{0}' " +
					" SELECT TT_ExpensesLog.ExpenseLogID, TT_ExpensesLog.UserID, TT_ExpensesLog.CustomerID, TT_ExpensesLog.ProjectID, TT_ExpensesLog.TaskID, TT_ExpensesLog.EntryDate, TT_ExpensesLog.Description, TT_ExpensesLog.Amount, 1, TT_ExpensesLog.Billable, TT_ExpensesLog.Invoiced, TT_ExpensesLog.InvoiceID, 0, {1} , false " +
					" FROM TT_ExpensesLog where TT_ExpensesLog.CustomerID in (select CustomerID from TT_CustomerDetails);", 
					targetDb, isDeletedSyncTimeExpride)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
                // A failure here, such as a backup without TT_ExpensesLog, is swallowed and the
                // upgrade carries on without expenses.
                string smt = ex.Message;
			}





			// TT_Priority is cleared only now, just before its rows are copied, rather than with
			// the earlier deletes.
			mainConnection.Open();
			cmdToPossibleConn = new OleDbCommand(String.Format(
				"delete * from  TT_Priority;"), mainConnection);
			cmdToPossibleConn.ExecuteNonQuery();
			mainConnection.Close();



			// Priorities are copied before to-do items, which refer to them by PriorityID.
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_Priority " +
				" ( PriorityID, Title, Color) IN '{0}' " +
				" SELECT TT_Priority.PriorityID, TT_Priority.Title, TT_Priority.Color FROM TT_Priority;", targetDb, epid)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_ToDo " +
				" ( ToDoID, UserID, ProjectID, PriorityID, Title, DueDate, Completed) IN '{0}' " +
				" SELECT TT_ToDo.ToDoID, TT_ToDo.UserID, TT_ToDo.ProjectID, TT_ToDo.PriorityID, TT_ToDo.Title, TT_ToDo.DueDate, TT_ToDo.Completed FROM TT_ToDo;", targetDb)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();
			cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO TT_UserOps " +
				" ( OptionID, UserID, Tooltips, ShowCompletePjs , TaskID ) IN '{0}' " +
				" SELECT TT_UserOps.OptionID, TT_UserOps.UserID, TT_UserOps.Tooltips, TT_UserOps.ShowCompletePjs {1} FROM TT_UserOps;", targetDb, taskID)
				, possibleConnection);
			cmdFromPossibleConnToConn.ExecuteNonQuery();

			// The invoice tables are copied only from backups that compare at 5.0 or above; older
			// backups do not have them.
			if(eHelper.compareVersions(DBVersion,"5.0")>=0)
			{
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
				"INSERT INTO Invoice " +
				" ( ID, InvoiceMetaData, ItemsAppearance, TaxableAmount , UntaxableAmount ) IN '{0}' " +
				" SELECT ID, InvoiceMetaData, ItemsAppearance, TaxableAmount , UntaxableAmount FROM Invoice;", targetDb)
				, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO ItemViews " +
					" ( ID, InvoiceID, TypeAdded, EntityType , Description, UnitCost, Qty, OrdinalNumber, Discount,Taxable ) IN '{0}' " +
					" SELECT ID, InvoiceID, TypeAdded, EntityType , Description, UnitCost, Qty, OrdinalNumber, Discount, Taxable FROM ItemViews;", targetDb)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO InvoiceItem " +
					" ( ID, InvoiceID ) IN '{0}' " +
					" SELECT ID, InvoiceID FROM InvoiceItem;", targetDb)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
			
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO InvoiceTimeLog " +
					" ( TimeLogID, InvoiceItemID ) IN '{0}' " +
					" SELECT TimeLogID, InvoiceItemID FROM InvoiceTimeLog;", targetDb)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
			
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO InvoiceExpenses " +
					" ( ExpensesID, InvoiceItemID ) IN '{0}' " +
					" SELECT ExpensesID, InvoiceItemID FROM InvoiceExpenses;", targetDb)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
				
				cmdFromPossibleConnToConn = new OleDbCommand(String.Format(
					"INSERT INTO InvoiceInventory " +
					" ( InventoryID, InvoiceItemID ) IN '{0}' " +
					" SELECT InventoryID, InvoiceItemID FROM InvoiceInventory;", targetDb)
					, possibleConnection);
				cmdFromPossibleConnToConn.ExecuteNonQuery();
			}
			// Connections are closed here only on success; an exception above leaves them to be
			// released when the objects are collected.
			possibleConnection.Close();
		}
		
		private void selectOpenStatusPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		private void listView2_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Restores the backup and closes; Close raises Closing, which checks isCancell again.
		/// </summary>
		private void advancedWizard1_Cancel(object sender, System.EventArgs e)
		{
			isCancell=true;
			eHelper.RestoreBackUp();
			this.Close();
		}

		/// <summary>
		/// Reads project and task statuses from the backup, adds them to the lists, shows them in
		/// the open-status views and preselects any entry named exactly "Opened". Each call appends
		/// to the lists again.
		/// </summary>
		private void fillOpened()
		{

			string connString= String.Format(
				"Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;Data Source={0};" ,eHelper.BackupPath);
			OleDbConnection conn = new OleDbConnection(connString);
			
			OleDbCommand cmd = new OleDbCommand("SELECT TT_NewProjectStatuses.ID, TT_NewProjectStatuses.Name FROM TT_NewProjectStatuses;", conn);
			conn.Open();
			OleDbDataReader reader=cmd.ExecuteReader();
			while (reader.Read())
			{
				// The ID must be an integer and the name a non-null string; any other column type
				// or a null name throws from the reader.
				projectsStatuses.Add(new projectStatus(reader.GetInt32(0),reader.GetString(1)));
			}
			reader.Close();
			cmd = new OleDbCommand("SELECT TT_NewTaskStatuses.ID, TT_NewTaskStatuses.Name FROM TT_NewTaskStatuses;", conn);
			reader=cmd.ExecuteReader();
			while (reader.Read())
			{
				taskStatuses.Add(new taskStatus(reader.GetInt32(0),reader.GetString(1)));
			}
			conn.Close();

			foreach(taskStatus ts in taskStatuses)
			{
				ostlistView.Items.Add(ts.Name).Tag = ts;
				// Equals is case-sensitive, so "opened" would not be preselected; if several items
				// match, each is selected.
				if(ts.Name.Equals("Opened"))
					ostlistView.Items[ostlistView.Items.Count-1].Selected=true;
			}

			foreach(projectStatus ps in projectsStatuses)
			{
				osplistView.Items.Add(ps.Name).Tag = ps;
				if(ps.Name.Equals("Opened"))
					osplistView.Items[osplistView.Items.Count-1].Selected=true;
			
			}
		}

		/// <summary>
		/// Must run after fillOpened and after the user has selected one item in each open-status
		/// view; with nothing selected, SelectedItems[0] throws.
		/// </summary>
		private void fillClosed()
		{
			openTS=(taskStatus)ostlistView.SelectedItems[0].Tag;
			openPS=(projectStatus)osplistView.SelectedItems[0].Tag;
			
			// Removing the chosen open statuses keeps them out of the closed lists. The views are
			// cleared first, so repeated calls do not duplicate items, but each call removes
			// whichever open statuses are selected at the time.
			taskStatuses.Remove(openTS);
			projectsStatuses.Remove(openPS);
			
			csplistView.Items.Clear();
			cstlistView.Items.Clear();

			foreach(taskStatus ts in taskStatuses)
			{
				cstlistView.Items.Add(ts.Name).Tag = ts;
				// Preselects any status named exactly "Closed", following the same rule as the
				// open lists.
				if(ts.Name.Equals("Closed"))
					cstlistView.Items[cstlistView.Items.Count-1].Selected=true;
			}

			foreach(projectStatus ps in projectsStatuses)
			{
				csplistView.Items.Add(ps.Name).Tag = ps;
				if(ps.Name.Equals("Closed"))
					csplistView.Items[csplistView.Items.Count-1].Selected=true;
			
			}

		}

		/// <summary>
		/// Has no body, so the new-database branch keeps whatever the constructor's backup and
		/// ExpandDB step left in place.
		/// </summary>
		public static void CreateNewDB()
		{
		}



		private void rbUpgrade_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void rbNew_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// This is where a cancelled or abandoned wizard returns the user to the old database. The
		/// flag is false only after Finish has taken the new-database or upgrade branch.
		/// </summary>
		private void DBExport_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(isCancell)
				eHelper.RestoreBackUp();
		}
	}
}
