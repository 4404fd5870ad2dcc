/*
 * A Windows Forms pane that collects a server URL, user name and password and hands the sync
 * dialog a ready synchronizer. The server box starts from the saved settings. Each read of
 * Synchronizer builds a new instance: its security type comes from the URL's scheme and its start
 * point from the stored last sync date. When that instance raises its end event, the URL and its
 * EndLocalToRemoteSynch are saved back for the next run.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Plugins.Synchronization.Forms;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// The EP pane of the sync dialog: the server URL (EasyProjectsSettings.ServerURL), the EP
    /// user name and password. A sync goes on from the end of the last one
    /// (EpSynchSettings.LastSynchDate); an https URL is synchronized over SSL.
    /// </summary>
    internal class EPSyncPane : UserControl, ISyncPane
    {
        private Label _lbServer;
        private TextBox _txtServer;
        private Label _lbLogin;
        private TextBox _txtLogin;
        private Label _lbPassword;
        private TextBox _txtPassword;

        public EPSyncPane()
        {
            InitializeComponent();
            // Pre-filled from the saved settings; whatever the user types replaces it, and it is
            // saved only after a run ends.
            _txtServer.Text = EasyProjectsSettings.Default.ServerURL;
        }

        public string ServerURL
        {
            // Trimmed, so a URL typed with stray spaces still passes the scheme test, and an
            // all-space entry counts as empty in ValidateSyncParams.
            get { return _txtServer.Text.Trim(); }
            set { _txtServer.Text = value; }
        }

        public string Login
        {
            get { return _txtLogin.Text.Trim(); }
            set { _txtLogin.Text = value; }
        }

        public string Password
        {
            // Unlike the URL and the user name, the password is not trimmed, so leading and
            // trailing spaces are kept.
            get { return _txtPassword.Text; }
            set { _txtPassword.Text = value; }
        }

        public RemoteClientId RemoteClientId
        {
            get { return RemoteClientId.EasyProjects; }
        }

        /// <summary>
        /// A new synchronizer for the account; once it ends, the server URL and the end of the
        /// sync are kept.
        /// </summary>
        public Synchronizer Synchronizer
        {
            get
            {
                SecuritySynchType securityType = ServerURL.StartsWith("https:", StringComparison.OrdinalIgnoreCase)
                    ? SecuritySynchType.Ssl : SecuritySynchType.Simple;
                EPSynchronizer synchronizer = new EPSynchronizer(ServerURL, Login, Password,
                    Config.Instance.EpSynchSettings.LastSynchDate, securityType);
                // The handler reads ServerURL when the event fires, so it saves the box's text at
                // that moment.
                synchronizer.SynchronizationEnded += delegate
                {
                    EasyProjectsSettings.Default.ServerURL = ServerURL;
                    EasyProjectsSettings.Default.Save();
                    // The next call to Synchronizer starts its run from this value.
                    Config.Instance.EpSynchSettings.LastSynchDate = synchronizer.EndLocalToRemoteSynch;
                    Config.Instance.Save();
                };
                return synchronizer;
            }
        }

        public bool ValidateSyncParams()
        {
            // An empty password is allowed; only the URL and the user name are required.
            if (ServerURL.Length == 0 || Login.Length == 0)
            {
                MessageBox.Show("Enter the server URL and the user name.", "Easy Projects", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void InitializeComponent()
        {
            this._lbServer = new Label();
            this._txtServer = new TextBox();
            this._lbLogin = new Label();
            this._txtLogin = new TextBox();
            this._lbPassword = new Label();
            this._txtPassword = new TextBox();
            this.SuspendLayout();
            // 
            // _lbServer
            // 
            this._lbServer.AutoSize = true;
            this._lbServer.Location = new System.Drawing.Point(3, 9);
            this._lbServer.Name = "_lbServer";
            this._lbServer.Text = "Server URL:";
            // 
            // _txtServer
            // 
            this._txtServer.Location = new System.Drawing.Point(110, 6);
            this._txtServer.Name = "_txtServer";
            this._txtServer.Size = new System.Drawing.Size(300, 20);
            this._txtServer.TabIndex = 0;
            // 
            // _lbLogin
            // 
            this._lbLogin.AutoSize = true;
            this._lbLogin.Location = new System.Drawing.Point(3, 38);
            this._lbLogin.Name = "_lbLogin";
            this._lbLogin.Text = "User name:";
            // 
            // _txtLogin
            // 
            this._txtLogin.Location = new System.Drawing.Point(110, 35);
            this._txtLogin.Name = "_txtLogin";
            this._txtLogin.Size = new System.Drawing.Size(220, 20);
            this._txtLogin.TabIndex = 1;
            // 
            // _lbPassword
            // 
            this._lbPassword.AutoSize = true;
            this._lbPassword.Location = new System.Drawing.Point(3, 67);
            this._lbPassword.Name = "_lbPassword";
            this._lbPassword.Text = "Password:";
            // 
            // _txtPassword
            // 
            this._txtPassword.Location = new System.Drawing.Point(110, 64);
            this._txtPassword.Name = "_txtPassword";
            this._txtPassword.Size = new System.Drawing.Size(220, 20);
            this._txtPassword.TabIndex = 2;
            this._txtPassword.UseSystemPasswordChar = true;
            // 
            // EPSyncPane
            // 
            this.Controls.Add(this._lbServer);
            this.Controls.Add(this._txtServer);
            this.Controls.Add(this._lbLogin);
            this.Controls.Add(this._txtLogin);
            this.Controls.Add(this._lbPassword);
            this.Controls.Add(this._txtPassword);
            this.Name = "EPSyncPane";
            this.Size = new System.Drawing.Size(420, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
