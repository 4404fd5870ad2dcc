/*
 * Shows and edits the database file location and the default backup folder. LoadSettings reads the
 * connection string from the security registry into a ConnectionStringHelper, expands its Data
 * Source template with the working folder and fills the read-only location box; the file dialog
 * can replace that text. Each change of the box is compared with the location in the data
 * gateway's connection string, which drives the restart note and flag. SaveSettings edits the
 * helper that LoadSettings created, so LoadSettings must run first, and the restart flag it leaves
 * tells the host form whether to offer a restart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.GUI.SettingsPages
{
    [ALBEZO.Common.Security.SystemVersionSecurity(ALBEZO.Common.Security.Versions.Professional)]
    [ALBEZO.Common.Security.SystemModuleSecurity(ALBEZO.BusinessLogic.Entities.Roles.Administrator)]
    [OptionsPageDescription("General", "Database", "General_Database")]
    public class DataBasePage : OptionsPageBase
    {
        private UltraGroupBox ugbDefaultBackupPath;
        private Button btnSelectPath;
        private TextBox _txtBackupPath;
        private UltraGroupBox ugbLocation;
        private Button btnSelectDB;
        private TextBox _txtDBLocation;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Reported by NeedApplicationRestart; written both by the text-change check and by the
        /// utility run in SaveSettings, so whichever ran last decides the value.
        /// </summary>
        private bool _connectionStringChanged = false;
        private Label _lbNotesAboutRestart;

        #region private vars

        /// <summary>
        /// Created by LoadSettings from the registry connection string and edited in place by
        /// SaveSettings.
        /// </summary>
        private ConnectionStringHelper dm;
        #endregion

        private System.ComponentModel.IContainer components = null;

        public DataBasePage()
        {
            InitializeComponent();

            // translate all text
            Globalizator.Translate(this);
        }

        private static string GetString(string name)
        {
            return Globalizator.GetString(typeof(DataBasePage), name);
        }

        #region private properties
        private ConnectionStringHelper ConnectionStringHelper
        {
            get
            {
                return this.dm;
            }
            set
            {
                this.dm = value;
            }
        }
        #endregion

        public override bool NeedApplicationRestart
        {
            get
            {
                return _connectionStringChanged;
            }
        }

        #region override methods
        /// <summary>
        /// The location is stored with the working folder swapped for "{0}", so the database
        /// follows the program folder. Example: with working folder "c:\albezo", "C:\ALBEZO\data\albezo.mdb"
        /// is stored as "{0}\data\albezo.mdb". The utility runs only when this differs from the stored
        /// location, and the restart flag takes its result.
        /// </summary>
        public override void SaveSettings()
        {

            if(!string.IsNullOrEmpty (this._txtDBLocation.Text))
            {
                // Lowercased so the working-folder match is case-insensitive, which also means the
                // stored Data Source is lowercase.
                string newDbLocation = this._txtDBLocation.Text.ToLower();
                if (newDbLocation.IndexOf(NavigationHelper.WorkingFolder.ToLower()) != -1)
                {
                    newDbLocation = newDbLocation.Replace(NavigationHelper.WorkingFolder.ToLower(), "{0}");
                }
                ConnectionStringHelper.SetValue("Data Source", newDbLocation);
                // Read again from the registry instead of from the helper, whose Data Source was
                // just overwritten, so the comparison is against the location still stored.
                string connectionStringTemplate = new ConnectionStringHelper(ALBEZO.Common.Security.SecurityRegistry.ReadConnectionString()).GetValue("Data Source");

                // Example: stored "{0}\data\a.mdb" with working folder "C:\App" expands to
                // "c:\app\data\a.mdb"; a box holding "C:\App\data\a.mdb" compares equal and
                // nothing is run.
                if (string.Compare(this._txtDBLocation.Text.ToLower(), string.Format(connectionStringTemplate, NavigationHelper.WorkingFolder).ToLower()) != 0)
                {
                    // The full new connection string is passed quoted after /s; the utility's
                    // boolean result becomes the restart flag, so a false result clears a flag set
                    // by the text-change handler.
                    this._connectionStringChanged = ALBEZO.Common.DbUtilityRunner.Run(this, "/s \"" + ConnectionStringHelper.GetConnectionString() + "\" /o ChangeConnectionString");
                }
            }

            // Saved independently of the database location; an empty box keeps the previous backup
            // folder.
            if(!string.IsNullOrEmpty (this._txtBackupPath.Text))
                MainSettings.Default.PathToDBBackup = this._txtBackupPath.Text;

            base.SaveSettings();
        }

        public override void LoadSettings()
		{
			try
			{
                // If reading or parsing throws, the message is shown and the location box keeps
                // its text, but the backup path below is still loaded.
                string connectionString = ALBEZO.Common.Security.SecurityRegistry.ReadConnectionString();

                ConnectionStringHelper = new ConnectionStringHelper(connectionString);

                // Assigning Text raises _txtDBLocation_TextChanged, which recomputes the restart
                // flag and note for the loaded location.
                this._txtDBLocation.Text = string.Format(ConnectionStringHelper.GetValue("Data Source"), NavigationHelper.WorkingFolder);
			}
			catch (Exception error)
			{
                MessageBox.Show("Load db store failed: " + error.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

            _txtBackupPath.Text = MainSettings.Default.PathToDBBackup;

            base.LoadSettings();
		}
        #endregion
        #region private events

		private void btnSelectDB_Click(object sender, EventArgs e)
		{
			if ( openFileDialog1.ShowDialog() == DialogResult.OK )
			{
                // Lowercased in the same way SaveSettings lowercases the location; the assignment
                // also raises the text-change check.
                _txtDBLocation.Text = openFileDialog1.FileName.ToLower();
			}
		}

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            // Opens the browser at the current backup folder.
            folderDialog.SelectedPath = _txtBackupPath.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                _txtBackupPath.Text = folderDialog.SelectedPath;
            }
        }
        #endregion

        private void _txtDBLocation_TextChanged(object sender, EventArgs e)
        {
            // Compares with the gateway's connection string rather than with the registry copy
            // read in LoadSettings.
            string connectionStringTemplate = new ConnectionStringHelper(ALBEZO.DataFacade.Gateway.ConnectionString).GetValue("Data Source");
            string currentLocation = string.Format(connectionStringTemplate, NavigationHelper.WorkingFolder);
            // An empty box leaves the flag and the note as they were.
            if (!string.IsNullOrEmpty(this._txtDBLocation.Text))
            {
                this._connectionStringChanged = (string.Compare(this._txtDBLocation.Text.ToLower(), currentLocation.ToLower()) != 0);
                this._lbNotesAboutRestart.Visible = this._connectionStringChanged;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ugbDefaultBackupPath = new UltraGroupBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this._txtBackupPath = new System.Windows.Forms.TextBox();
            this.ugbLocation = new UltraGroupBox();
            this._lbNotesAboutRestart = new System.Windows.Forms.Label();
            this.btnSelectDB = new System.Windows.Forms.Button();
            this._txtDBLocation = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ugbDefaultBackupPath)).BeginInit();
            this.ugbDefaultBackupPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbLocation)).BeginInit();
            this.ugbLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // ugbDefaultBackupPath
            // 
            this.ugbDefaultBackupPath.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ugbDefaultBackupPath.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularInsetSolid;
            this.ugbDefaultBackupPath.Controls.Add(this.btnSelectPath);
            this.ugbDefaultBackupPath.Controls.Add(this._txtBackupPath);
            this.ugbDefaultBackupPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ugbDefaultBackupPath.Location = new System.Drawing.Point(3, 91);
            this.ugbDefaultBackupPath.Name = "ugbDefaultBackupPath";
            this.ugbDefaultBackupPath.Size = new System.Drawing.Size(448, 80);
            this.ugbDefaultBackupPath.SupportThemes = false;
            this.ugbDefaultBackupPath.TabIndex = 2;
            this.ugbDefaultBackupPath.Text = "Default database backup folder";
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelectPath.Location = new System.Drawing.Point(408, 32);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(32, 21);
            this.btnSelectPath.TabIndex = 2;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // _txtBackupPath
            // 
            this._txtBackupPath.Location = new System.Drawing.Point(8, 33);
            this._txtBackupPath.Name = "_txtBackupPath";
            this._txtBackupPath.ReadOnly = true;
            this._txtBackupPath.Size = new System.Drawing.Size(392, 21);
            this._txtBackupPath.TabIndex = 1;
            // 
            // ugbLocation
            // 
            this.ugbLocation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ugbLocation.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularInsetSolid;
            this.ugbLocation.Controls.Add(this._lbNotesAboutRestart);
            this.ugbLocation.Controls.Add(this.btnSelectDB);
            this.ugbLocation.Controls.Add(this._txtDBLocation);
            this.ugbLocation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ugbLocation.Location = new System.Drawing.Point(3, 3);
            this.ugbLocation.Name = "ugbLocation";
            this.ugbLocation.Size = new System.Drawing.Size(448, 80);
            this.ugbLocation.SupportThemes = false;
            this.ugbLocation.TabIndex = 1;
            this.ugbLocation.Text = "Database location";
            // 
            // _lbNotesAboutRestart
            // 
            this._lbNotesAboutRestart.AutoSize = true;
            this._lbNotesAboutRestart.ForeColor = System.Drawing.Color.Red;
            this._lbNotesAboutRestart.Location = new System.Drawing.Point(5, 57);
            this._lbNotesAboutRestart.Name = "_lbNotesAboutRestart";
            this._lbNotesAboutRestart.Size = new System.Drawing.Size(322, 13);
            this._lbNotesAboutRestart.TabIndex = 3;
            this._lbNotesAboutRestart.Text = "For this setting to take effect the program needs to be restarted.";
            this._lbNotesAboutRestart.Visible = false;
            // 
            // btnSelectDB
            // 
            this.btnSelectDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSelectDB.Location = new System.Drawing.Point(408, 32);
            this.btnSelectDB.Name = "btnSelectDB";
            this.btnSelectDB.Size = new System.Drawing.Size(32, 21);
            this.btnSelectDB.TabIndex = 2;
            this.btnSelectDB.Text = "...";
            this.btnSelectDB.Click += new System.EventHandler(this.btnSelectDB_Click);
            // 
            // _txtDBLocation
            // 
            this._txtDBLocation.Location = new System.Drawing.Point(8, 33);
            this._txtDBLocation.Name = "_txtDBLocation";
            this._txtDBLocation.ReadOnly = true;
            this._txtDBLocation.Size = new System.Drawing.Size(392, 21);
            this._txtDBLocation.TabIndex = 1;
            this._txtDBLocation.TextChanged += new System.EventHandler(this._txtDBLocation_TextChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Easy Time Tracking Data Base|*.mdb";
            // 
            // DataBasePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.ugbDefaultBackupPath);
            this.Controls.Add(this.ugbLocation);
            this.Name = "DataBasePage";
            this.Size = new System.Drawing.Size(479, 185);
            ((System.ComponentModel.ISupportInitialize)(this.ugbDefaultBackupPath)).EndInit();
            this.ugbDefaultBackupPath.ResumeLayout(false);
            this.ugbDefaultBackupPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugbLocation)).EndInit();
            this.ugbLocation.ResumeLayout(false);
            this.ugbLocation.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
