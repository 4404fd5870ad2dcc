/*
 * Collects the FreshBooks server URL, token and date range in a Windows Forms pane and builds the
 * synchronizer from them. The constructor fills the controls from the saved settings.
 * ValidateSyncParams rejects empty fields and a reversed range. Synchronizer checks nothing
 * itself, so an empty token or a reversed range reaches IntegrationSynchronizer unless validation
 * ran first. Each read of Synchronizer also saves both settings objects, so the pane opens next
 * time with the values last used.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Plugins.Synchronization;
using ALBEZO.Plugins.Synchronization.Forms;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.UI
{
    /// <summary>
    /// The FreshBooks pane of the sync dialog: the server URL and the account's token
    /// (FreshBooksSettings) and the period of the time entries (SyncPeriod, kept in
    /// CommonSyncSettings). A sync goes on from the last successful FreshBooks run of the sync
    /// history.
    /// </summary>
    internal class FreshBooksSyncPane : UserControl, ISyncPane
    {
        private Label _lbServer;
        private TextBox _txtServer;
        private Label _lbToken;
        private TextBox _txtToken;
        private Label _lbPeriod;
        private DateTimePicker _dtFrom;
        private DateTimePicker _dtTo;

        public FreshBooksSyncPane()
        {
            // The fields are null until InitializeComponent creates the controls, so it must run
            // before the settings are copied into them.
            InitializeComponent();
            _txtServer.Text = FreshBooksSettings.Default.ServerURL;
            _txtToken.Text = FreshBooksSettings.Default.Token;
            _dtFrom.Value = CommonSyncSettings.Default.TimeForm;
            _dtTo.Value = CommonSyncSettings.Default.TimeTo;
        }

        public string ServerURL
        {
            // Trimmed on every read, so surrounding spaces never reach the settings or the
            // synchronizer, and a box holding only spaces counts as empty in ValidateSyncParams.
            get { return _txtServer.Text.Trim(); }
            set { _txtServer.Text = value; }
        }

        public string Token
        {
            get { return _txtToken.Text.Trim(); }
            set { _txtToken.Text = value; }
        }

        public SyncPeriod Period
        {
            // Date drops the time of day each picker carries: 3 May at 14:20 becomes 3 May 00:00.
            // Each read builds a new SyncPeriod.
            get { return new SyncPeriod(_dtFrom.Value.Date, _dtTo.Value.Date); }
            set
            {
                // The setter assigns the start first, then the end. DateTimePicker throws if a
                // value lies outside its MinDate and MaxDate.
                _dtFrom.Value = value.DateFrom;
                _dtTo.Value = value.DateTo;
            }
        }

        public RemoteClientId RemoteClientId
        {
            get { return RemoteClientId.FreshBooks; }
        }

        /// <summary>
        /// The end of the last successful FreshBooks run, from which local changes are sent.
        /// </summary>
        private static DateTime LastSyncDate
        {
            get
            {
                // Returns the EntryTime of the first successful log in the order GetSyncLogs
                // yields them. That is the latest run only if the service lists the newest first.
                // DateTime.MinValue is the result when the history has no successful FreshBooks
                // run.
                foreach (SyncLog log in SyncLogService.GetSyncLogs((int)RemoteClientId.FreshBooks))
                    if (log.Status == (int)SyncCompleteStatus.Successfuly)
                        return log.EntryTime;
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// A new synchronizer for the account and period; the server URL, the token and the period
        /// are kept.
        /// </summary>
        public Synchronizer Synchronizer
        {
            get
            {
                // The values are saved on each read, before the synchronizer is built, so they
                // persist even if the sync that follows fails.
                FreshBooksSettings.Default.ServerURL = ServerURL;
                FreshBooksSettings.Default.Token = Token;
                FreshBooksSettings.Default.Save();
                CommonSyncSettings.Default.TimeForm = Period.DateFrom;
                CommonSyncSettings.Default.TimeTo = Period.DateTo;
                CommonSyncSettings.Default.Save();
                // LastSyncDate queries the sync log service again on every read of this property.
                return new IntegrationSynchronizer(ServerURL, Token, Period, LastSyncDate);
            }
        }

        public bool ValidateSyncParams()
        {
            // Both values are trimmed, so whitespace-only input fails here. The user gets a
            // warning box and the method returns false.
            if (ServerURL.Length == 0 || Token.Length == 0)
            {
                MessageBox.Show("Enter the server URL and the token of your account.", "FreshBooks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Only the dates are compared, so a start and end on the same day pass as a one-day
            // period.
            if (_dtFrom.Value.Date > _dtTo.Value.Date)
            {
                MessageBox.Show("The period ends before it starts.", "FreshBooks", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void InitializeComponent()
        {
            this._lbServer = new Label();
            this._txtServer = new TextBox();
            this._lbToken = new Label();
            this._txtToken = new TextBox();
            this._lbPeriod = new Label();
            this._dtFrom = new DateTimePicker();
            this._dtTo = new DateTimePicker();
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
            // _lbToken
            // 
            this._lbToken.AutoSize = true;
            this._lbToken.Location = new System.Drawing.Point(3, 38);
            this._lbToken.Name = "_lbToken";
            this._lbToken.Text = "Token:";
            // 
            // _txtToken
            // 
            this._txtToken.Location = new System.Drawing.Point(110, 35);
            this._txtToken.Name = "_txtToken";
            this._txtToken.Size = new System.Drawing.Size(300, 20);
            this._txtToken.TabIndex = 1;
            // 
            // _lbPeriod
            // 
            this._lbPeriod.AutoSize = true;
            this._lbPeriod.Location = new System.Drawing.Point(3, 67);
            this._lbPeriod.Name = "_lbPeriod";
            this._lbPeriod.Text = "Time entries of:";
            // 
            // _dtFrom
            // 
            this._dtFrom.Format = DateTimePickerFormat.Short;
            this._dtFrom.Location = new System.Drawing.Point(110, 64);
            this._dtFrom.Name = "_dtFrom";
            this._dtFrom.Size = new System.Drawing.Size(140, 20);
            this._dtFrom.TabIndex = 2;
            // 
            // _dtTo
            // 
            this._dtTo.Format = DateTimePickerFormat.Short;
            this._dtTo.Location = new System.Drawing.Point(270, 64);
            this._dtTo.Name = "_dtTo";
            this._dtTo.Size = new System.Drawing.Size(140, 20);
            this._dtTo.TabIndex = 3;
            // 
            // FreshBooksSyncPane
            // 
            this.Controls.Add(this._lbServer);
            this.Controls.Add(this._txtServer);
            this.Controls.Add(this._lbToken);
            this.Controls.Add(this._txtToken);
            this.Controls.Add(this._lbPeriod);
            this.Controls.Add(this._dtFrom);
            this.Controls.Add(this._dtTo);
            this.Name = "FreshBooksSyncPane";
            this.Size = new System.Drawing.Size(420, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
