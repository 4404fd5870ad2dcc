/*
 * A dialog that hosts an ISyncPane, runs that pane's synchronizer on a worker thread while keeping
 * its own window responsive, and shows progress on two label and bar pairs.
 * SynchronizationContext.Logger is shared across a run: Synchronize clears it first, then stores
 * its full text in a SyncLog entry at the end. The dialog's thread and the worker share the error
 * variable and the progress events. OnShown resets the display, and for the AfterLoading and
 * BaforeClosing start types it runs once and closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Plugins.Synchronization;
using ALBEZO.Plugins.Synchronization.Forms;
using ALBEZO.Plugins.Synchronization.SyncHistory.Forms;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer;

namespace ALBEZO.Plugins
{
    /// <summary>
    /// The dialog that starts a synchronization: the pane of the remote service (its account and
    /// its synchronizer) on top, the progress of the run below, and its result; every run is
    /// kept in the sync history with its log. Started after loading or before closing, the run
    /// starts when the dialog shows and the dialog closes after it.
    /// </summary>
    public class SyncroDialog : Form
    {
        /// <summary>
        /// The pane is used both as an ISyncPane and as a Control, so it must be both.
        /// </summary>
        private readonly ISyncPane _pane;
        private Panel _pnlPane;
        private Label _lbPack;
        private ProgressBar _pbPack;
        private Label _lbObject;
        private ProgressBar _pbObject;
        private Label _lbResult;
        private Button _btnSync;
        private Button _btnHistory;
        private Button _btnClose;

        /// <summary>
        /// The dialog of the WebLogger synchronization.
        /// </summary>
        public SyncroDialog()
            : this(new WLSyncPane())
        {
        }

        internal SyncroDialog(ISyncPane pane)
        {
            InitializeComponent();
            _pane = pane;
            // A pane that is not a Control makes this cast throw InvalidCastException.
            Control paneControl = (Control)pane;
            paneControl.Dock = DockStyle.Fill;
            _pnlPane.Controls.Add(paneControl);
            // Manual is the default; a caller sets AfterLoading or BaforeClosing before showing
            // the dialog to make it run on its own.
            ProcessStartedType = SyncProcessStartedType.Manual;
        }

        /// <summary>
        /// How this run was started (SyncAdditionalInfo.ProcessStartedType of the plug-in).
        /// </summary>
        public SyncProcessStartedType ProcessStartedType { get; set; }

        internal ISyncPane Pane
        {
            get { return _pane; }
        }

        /// <summary>
        /// Runs one synchronization with the pane's synchronizer, showing its progress, and keeps
        /// the run (status, description, log) in the sync history. False when the pane's
        /// parameters are not valid or the run failed.
        /// </summary>
        internal bool Synchronize()
        {
            // With invalid parameters, nothing is logged or stored in the history.
            if (!_pane.ValidateSyncParams())
                return false;

            // Clearing the log here keeps the text stored by LogToString below limited to this
            // run.
            Synchronization.SynchronizationContext.Logger.ClearLog();
            Synchronization.SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem(string.Format("Synchronization started: {0}", ProcessStartedType)));
            SyncCompleteStatus status;
            string description;
            // While the loop below pumps messages, the disabled button keeps a click from starting
            // a second run inside this one.
            _btnSync.Enabled = false;
            Cursor = Cursors.WaitCursor;
            // The worker writes this variable and the dialog's thread reads it only after Join has
            // returned.
            Exception error = null;
            try
            {
                // Each read builds a new synchronizer, so these handlers belong to this run alone.
                Synchronizer synchronizer = _pane.Synchronizer;
                synchronizer.SynchProgressChanged += Synchronizer_SynchProgressChanged;
                synchronizer.SynchEntityChanged += Synchronizer_SynchEntityChanged;
                // The run goes on a thread of its own while the dialog keeps drawing: a service
                // call made on the window's thread waits for replies that are posted to it.
                Thread worker = new Thread(delegate()
                {
                    try
                    {
                        // A failure is caught and stored here, not left unhandled on the worker
                        // thread.
                        synchronizer.Start();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                worker.Start();
                // Join waits up to 50 ms at a time, and DoEvents lets paint messages and queued
                // progress updates run in between.
                while (!worker.Join(50))
                    Application.DoEvents();
            }
            catch (Exception ex)
            {
                // This catches failures on the dialog's thread, such as building the synchronizer
                // or starting the thread.
                error = ex;
            }
            finally
            {
                Cursor = Cursors.Default;
                _btnSync.Enabled = true;
            }
            if (error == null)
            {
                status = SyncCompleteStatus.Successfuly;
                description = "Synchronization completed successfully";
            }
            else
            {
                // The exception is written before LogToString is called, so it appears in the
                // stored log.
                Synchronization.SynchronizationContext.Logger.WriteException(error);
                status = SyncCompleteStatus.Failed;
                description = error.Message;
            }

            SyncLog syncLog = new SyncLog();
            syncLog.RemoteClientId = (int)_pane.RemoteClientId;
            // When no user is signed in, the entry has a null UserId.
            syncLog.UserId = NavigationHelper.CurrentUser != null ? (int?)NavigationHelper.CurrentUser.UserId : null;
            syncLog.EntryTime = DateTime.Now;
            syncLog.Status = (int)status;
            syncLog.Description = description;
            syncLog.Log = Synchronization.SynchronizationContext.Logger.LogToString();
            // An entry is stored for both successful and failed runs.
            SyncLogService.AddSyncLog(syncLog);

            _lbResult.Text = description;
            return status == SyncCompleteStatus.Successfuly;
        }

        private void Synchronizer_SynchProgressChanged(object sender, SynchChangedEventArgs e)
        {
            // SynchObjectChanged goes to the lower pair; every other progress type goes to the
            // upper pair.
            if (e.ProgressType == ProgressType.SynchObjectChanged)
            {
                ShowProgress(_lbObject, _pbObject, e);
            }
            else
            {
                ShowProgress(_lbPack, _pbPack, e);
            }
        }

        private void Synchronizer_SynchEntityChanged(object sender, SynchChangedEventArgs e)
        {
            ShowProgress(_lbObject, _pbObject, e);
        }

        private void ShowProgress(Label label, ProgressBar progressBar, SynchChangedEventArgs e)
        {
            // Events come from the worker thread. BeginInvoke queues the update without blocking
            // the worker, and the DoEvents loop runs it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Label, ProgressBar, SynchChangedEventArgs>(ShowProgress), label, progressBar, e);
                return;
            }
            label.Text = e.Message;
            // The value is clamped to the bar's range, which keeps the setter from throwing
            // ArgumentOutOfRangeException. For example, with 0 to 100, a value of 130 gives 100
            // and -5 gives 0.
            progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(progressBar.Maximum, e.ProgressPercentage));
            // Repaints right away instead of waiting for the next pass of the message loop.
            label.Refresh();
            progressBar.Refresh();
        }

        private void _btnSync_Click(object sender, EventArgs e)
        {
            Synchronize();
        }

        private void _btnHistory_Click(object sender, EventArgs e)
        {
            new SyncHistoryForm(_pane.RemoteClientId).ShowDialog(this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The display is cleared each time the dialog is shown.
            _lbResult.Text = string.Empty;
            _lbPack.Text = string.Empty;
            _lbObject.Text = string.Empty;
            _pbPack.Value = 0;
            _pbObject.Value = 0;
            // The result is ignored; the dialog closes whether the run succeeded or not.
            if (ProcessStartedType == SyncProcessStartedType.AfterLoading || ProcessStartedType == SyncProcessStartedType.BaforeClosing)
            {
                Synchronize();
                Close();
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncroDialog));
            this._pnlPane = new Panel();
            this._lbPack = new Label();
            this._pbPack = new ProgressBar();
            this._lbObject = new Label();
            this._pbObject = new ProgressBar();
            this._lbResult = new Label();
            this._btnSync = new Button();
            this._btnHistory = new Button();
            this._btnClose = new Button();
            this.SuspendLayout();
            // 
            // _pnlPane
            // 
            this._pnlPane.Location = new System.Drawing.Point(12, 12);
            this._pnlPane.Name = "_pnlPane";
            this._pnlPane.Size = new System.Drawing.Size(420, 95);
            // 
            // _lbPack
            // 
            this._lbPack.AutoEllipsis = true;
            this._lbPack.Location = new System.Drawing.Point(12, 115);
            this._lbPack.Name = "_lbPack";
            this._lbPack.Size = new System.Drawing.Size(420, 16);
            // 
            // _pbPack
            // 
            this._pbPack.Location = new System.Drawing.Point(12, 133);
            this._pbPack.Name = "_pbPack";
            this._pbPack.Size = new System.Drawing.Size(420, 18);
            // 
            // _lbObject
            // 
            this._lbObject.AutoEllipsis = true;
            this._lbObject.Location = new System.Drawing.Point(12, 158);
            this._lbObject.Name = "_lbObject";
            this._lbObject.Size = new System.Drawing.Size(420, 16);
            // 
            // _pbObject
            // 
            this._pbObject.Location = new System.Drawing.Point(12, 176);
            this._pbObject.Name = "_pbObject";
            this._pbObject.Size = new System.Drawing.Size(420, 18);
            // 
            // _lbResult
            // 
            this._lbResult.AutoEllipsis = true;
            this._lbResult.Location = new System.Drawing.Point(12, 202);
            this._lbResult.Name = "_lbResult";
            this._lbResult.Size = new System.Drawing.Size(420, 32);
            // 
            // _btnSync
            // 
            this._btnSync.Location = new System.Drawing.Point(12, 240);
            this._btnSync.Name = "_btnSync";
            this._btnSync.Size = new System.Drawing.Size(100, 23);
            this._btnSync.TabIndex = 0;
            this._btnSync.Text = "Synchronize";
            this._btnSync.UseVisualStyleBackColor = true;
            this._btnSync.Click += new System.EventHandler(this._btnSync_Click);
            // 
            // _btnHistory
            // 
            this._btnHistory.Location = new System.Drawing.Point(118, 240);
            this._btnHistory.Name = "_btnHistory";
            this._btnHistory.Size = new System.Drawing.Size(100, 23);
            this._btnHistory.TabIndex = 1;
            this._btnHistory.Text = "History";
            this._btnHistory.UseVisualStyleBackColor = true;
            this._btnHistory.Click += new System.EventHandler(this._btnHistory_Click);
            // 
            // _btnClose
            // 
            this._btnClose.DialogResult = DialogResult.Cancel;
            this._btnClose.Location = new System.Drawing.Point(357, 240);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // SyncroDialog
            // 
            this.AcceptButton = this._btnSync;
            this.CancelButton = this._btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 275);
            this.Controls.Add(this._pnlPane);
            this.Controls.Add(this._lbPack);
            this.Controls.Add(this._pbPack);
            this.Controls.Add(this._lbObject);
            this.Controls.Add(this._pbObject);
            this.Controls.Add(this._lbResult);
            this.Controls.Add(this._btnSync);
            this.Controls.Add(this._btnHistory);
            this.Controls.Add(this._btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncroDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Synchronization";
            this.ResumeLayout(false);
        }
    }
}
