/*
 * Shows the WebLogger account fields of the sync dialog and keeps them in a WebLoggerOptions row.
 * The constructor reads the first row to fill the text boxes. The Synchronizer property builds a
 * WLSynchronizer from the fields and stored timestamps and writes the results back when it ends,
 * inserting the row the first time and updating it later. ValidateSyncParams gates a sync on the
 * account fields and on users' emails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Plugins.Synchronization.Forms;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.Forms;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// The WebLogger pane of the sync dialog: the account alias and password, kept in
    /// WebLoggerOptions with the server timestamp and the time of the last sync, from which the
    /// next sync goes on.
    /// </summary>
    internal class WLSyncPane : UserControl, ISyncPane
    {
        /// <summary>
        /// Static, so one mapper serves every pane; only SaveOptions uses it.
        /// </summary>
        private static readonly DACWebLoggerOptions _mapper = new DACWebLoggerOptions();

        /// <summary>
        /// Loaded once in the constructor and afterwards changed only by the synchronizer's end
        /// handler, which then saves it.
        /// </summary>
        private WebLoggerOptions _options;
        private Label _lbAlias;
        private TextBox _txtAlias;
        private Label _lbPassword;
        private TextBox _txtPassword;
        private Label _lbLastSync;

        public WLSyncPane()
        {
            InitializeComponent();
            _options = LoadOptions();
            if (_options.WebLoggerOptionsId != -1)
            {
                _txtAlias.Text = _options.Alias;
                _txtPassword.Text = _options.Password;
            }
            ShowLastSync();
        }

        public string Alias
        {
            // Alias is trimmed but Password is not, so surrounding spaces count in a password but
            // not in an alias.
            get { return _txtAlias.Text.Trim(); }
            set { _txtAlias.Text = value; }
        }

        public string Password
        {
            get { return _txtPassword.Text; }
            set { _txtPassword.Text = value; }
        }

        public RemoteClientId RemoteClientId
        {
            get { return RemoteClientId.WebLogger; }
        }

        /// <summary>
        /// A new synchronizer for the account, from the last sync on; once it ends, the account,
        /// the server timestamp to ask from and the end of the sync are kept.
        /// </summary>
        public Synchronizer Synchronizer
        {
            get
            {
                // Each read makes a new synchronizer with its own handler; with no previous sync
                // the start is DateTime.MinValue, so every change counts as new.
                WLSynchronizer synchronizer = new WLSynchronizer(Alias, Password,
                    _options.LastSyncDate ?? DateTime.MinValue, _options.ServerTimestamp);
                synchronizer.SynchronizationEnded += delegate
                {
                    // Alias and Password are read when the sync ends, so the stored values are
                    // those in the text boxes at that moment, not at the start.
                    _options.Alias = Alias;
                    _options.Password = Password;
                    _options.ServerTimestamp = synchronizer.NextServerTimestamp;
                    _options.LastSyncDate = synchronizer.EndLocalToRemoteSynch;
                    SaveOptions(_options);
                    ShowLastSync();
                };
                return synchronizer;
            }
        }

        /// <summary>
        /// The account must be given, and every user to be sent (added or changed since the last
        /// sync) must have a valid email, the user's web login: users without one are listed in
        /// ValidateUserFrom to be mended first.
        /// </summary>
        public bool ValidateSyncParams()
        {
            if (Alias.Length == 0 || Password.Length == 0)
            {
                MessageBox.Show("Enter the account alias and password.", "WebLogger", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            List<ValidateUserFrom.ListViewUserItem> userItems = new List<ValidateUserFrom.ListViewUserItem>();
            AlbezoSynchObjectsCache.Fill();
            // Changes run from the last sync, or DateTime.MinValue, up to one second past now for
            // both upper bounds; Fill runs first so the cache is loaded.
            AlbezoSynchObjectsCache.ALBEZOChanges changes = new AlbezoSynchObjectsCache.ALBEZOChanges(
                _options.LastSyncDate ?? DateTime.MinValue, DateTime.Now.AddSeconds(1), DateTime.Now.AddSeconds(1));
            foreach (User user in changes.GetUsers(SynchObjectChangeType.Inserted | SynchObjectChangeType.Updated))
            {
                if (!UserDetailsView.ValidateEmail(user.Email))
                    userItems.Add(new ValidateUserFrom.ListViewUserItem { User = user, EmailValidating = false });
            }
            // When every user has a valid email, the sync proceeds without showing the form, and
            // it goes on after the form only if the form closes with OK.
            if (userItems.Count == 0)
                return true;
            ValidateUserFrom validateUserForm = new ValidateUserFrom();
            validateUserForm.UserItems = userItems;
            return validateUserForm.ShowDialog(this) == DialogResult.OK;
        }

        private void ShowLastSync()
        {
            _lbLastSync.Text = _options.LastSyncDate != null
                ? string.Format("Last synchronization: {0}", _options.LastSyncDate.Value)
                : "Not synchronized yet";
        }

        /// <summary>
        /// The first row of WebLoggerOptions, or new options (Id -1) when there is none.
        /// </summary>
        private static WebLoggerOptions LoadOptions()
        {
            // ORDER BY Id means the row with the lowest Id is used when the table holds several.
            DataSet ds = Configuration.Provider.ExecuteDataset(
                Configuration.Provider.GetGenericCommand("SELECT * FROM WebLoggerOptions ORDER BY Id"));
            // Declared as object because AssignPropertyValuesFromDR takes a ref object; when there
            // are no rows, the new default options are returned.
            object options = new WebLoggerOptions();
            if (ds.Tables[0].Rows.Count > 0)
                MapperHelper.AssignPropertyValuesFromDR(ds.Tables[0].Rows[0], ref options);
            return (WebLoggerOptions)options;
        }

        private static void SaveOptions(WebLoggerOptions options)
        {
            IDomainObject obj = options;
            if (options.WebLoggerOptionsId == -1)
                _mapper.Insert(ref obj);
            else
                _mapper.Update(ref obj);
        }

        private void InitializeComponent()
        {
            this._lbAlias = new Label();
            this._txtAlias = new TextBox();
            this._lbPassword = new Label();
            this._txtPassword = new TextBox();
            this._lbLastSync = new Label();
            this.SuspendLayout();
            // 
            // _lbAlias
            // 
            this._lbAlias.AutoSize = true;
            this._lbAlias.Location = new System.Drawing.Point(3, 9);
            this._lbAlias.Name = "_lbAlias";
            this._lbAlias.Text = "Account alias:";
            // 
            // _txtAlias
            // 
            this._txtAlias.Location = new System.Drawing.Point(110, 6);
            this._txtAlias.Name = "_txtAlias";
            this._txtAlias.Size = new System.Drawing.Size(220, 20);
            this._txtAlias.TabIndex = 0;
            // 
            // _lbPassword
            // 
            this._lbPassword.AutoSize = true;
            this._lbPassword.Location = new System.Drawing.Point(3, 38);
            this._lbPassword.Name = "_lbPassword";
            this._lbPassword.Text = "Password:";
            // 
            // _txtPassword
            // 
            this._txtPassword.Location = new System.Drawing.Point(110, 35);
            this._txtPassword.Name = "_txtPassword";
            this._txtPassword.Size = new System.Drawing.Size(220, 20);
            this._txtPassword.TabIndex = 1;
            this._txtPassword.UseSystemPasswordChar = true;
            // 
            // _lbLastSync
            // 
            this._lbLastSync.AutoSize = true;
            this._lbLastSync.Location = new System.Drawing.Point(3, 66);
            this._lbLastSync.Name = "_lbLastSync";
            // 
            // WLSyncPane
            // 
            this.Controls.Add(this._lbAlias);
            this.Controls.Add(this._txtAlias);
            this.Controls.Add(this._lbPassword);
            this.Controls.Add(this._txtPassword);
            this.Controls.Add(this._lbLastSync);
            this.Name = "WLSyncPane";
            this.Size = new System.Drawing.Size(400, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
