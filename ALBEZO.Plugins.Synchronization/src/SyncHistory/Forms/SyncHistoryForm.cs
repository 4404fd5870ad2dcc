/*
 * Shows a remote client's synchronization logs in a list view and lets the user view, submit or
 * delete the selected entries. The list is filled only by the combo's ValueChanged handler, which
 * asks SyncLogService for either the last N logs or all of them. Each row keeps its SyncLog in
 * Tag. The context menu handlers and SelectedLogs read the rows back from there, so the service
 * and Utils get the entity objects rather than the displayed text.
 */
namespace ALBEZO.Plugins.Synchronization.SyncHistory.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ALBEZO.BusinessLogic.Entities;
    using ALBEZO.BusinessLogic.Operations;
    using Infragistics.Win.UltraWinEditors;

    internal class SyncHistoryForm : Form
    {
        /// <summary>
        /// Cast to int when passed to SyncLogService.GetSyncLogs.
        /// </summary>
        private RemoteClientId _remoteClientId;

        private System.Windows.Forms.ListView _lvLogHistory;
        private System.Windows.Forms.ColumnHeader _clmnEntryDate;
        private System.Windows.Forms.ColumnHeader _clmnUses;
        private System.Windows.Forms.ColumnHeader _clmnStatus;
        private System.Windows.Forms.ColumnHeader _clmnDescription;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.ContextMenuStrip _cMenuLogHistory;
        private System.Windows.Forms.ToolStripMenuItem _miViewLog;
        private System.Windows.Forms.ToolStripMenuItem _miSubmitLogs;
        private System.Windows.Forms.Label _lbSelectLast;
        private UltraComboEditor _uceSelectLast;
        private ToolStripMenuItem _miDeleteLogs;

        private System.ComponentModel.IContainer components = null;

        public SyncHistoryForm(RemoteClientId remoteClientId)
        {
            this.InitializeComponent();
            this._remoteClientId = remoteClientId;
            // Set after the id is stored, because the ValueChanged handler wired in
            // InitializeComponent queries logs with _remoteClientId; 5 matches one of the combo's
            // items.
            this._uceSelectLast.Value = 5;
        }

        /// <summary>
        /// Builds every row first and then swaps the whole list in one AddRange, so earlier results
        /// are fully replaced. An empty collection leaves the list empty.
        /// </summary>
        private void BindLogHistoryToListView(SyncLogCollection logHistory)
        {
            var items = new List<ListViewItem>();
            foreach (SyncLog syncLog in logHistory)
            {
                var lvi = new ListViewItem(
                    string.Format("{0} {1}", syncLog.EntryTime.ToShortDateString(), syncLog.EntryTime.ToLongTimeString()));
                lvi.SubItems.Add(GetUserSubItemText(syncLog.UserId));
                lvi.SubItems.Add(syncLog.Status.ToString());
                lvi.SubItems.Add(syncLog.Description);
                lvi.Tag = syncLog;
                items.Add(lvi);
            }
            this._lvLogHistory.Items.Clear();
            this._lvLogHistory.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Returns an empty string when the log has no user and "User not found" when the lookup
        /// yields null. Each row makes its own UserService call.
        /// </summary>
        private string GetUserSubItemText(int? userId)
        {
            string userName = string.Empty;
            if (userId != null)
            {
                User user = UserService.GetUserByID(userId.Value);
                userName = user != null ? user.DisplayName : "User not found";
            }
            return userName;
        }

        private void _cMenuLogHistory_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // View log needs exactly one row because its handler reads SelectedItems[0]. Delete
            // logs is not toggled here.
            this._miViewLog.Enabled = this._lvLogHistory.SelectedItems.Count == 1;
            this._miSubmitLogs.Enabled = this._lvLogHistory.SelectedItems.Count > 0;
        }

        private void _miViewLog_Click(object sender, EventArgs e)
        {
            // Relies on the Opening handler enabling this item only when exactly one row is
            // selected.
            Utils.ViewSyncLog((SyncLog)this._lvLogHistory.SelectedItems[0].Tag);
        }

        private void _miSubmitLogs_Click(object sender, EventArgs e)
        {
            Utils.SubmitLogs(SelectedLogs);
        }

        private void _miDeleteLogs_Click(object sender, EventArgs e)
        {
            // Rows leave the view only when the service reports a successful delete; otherwise the
            // list is unchanged.
            if (SyncLogService.Delete(SelectedLogs))
            {
                foreach (ListViewItem item in _lvLogHistory.SelectedItems)
                {
                    _lvLogHistory.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Builds a new collection on each read from the selected rows' Tag values, in selection
        /// order.
        /// </summary>
        private SyncLogCollection SelectedLogs
        {
            get
            {
                var result = new SyncLogCollection();
                foreach (ListViewItem item in this._lvLogHistory.SelectedItems)
                {
                    result.Add(item.Tag);
                }
                return result;
            }
        }

        private void _uceSelectLast_ValueChanged(object sender, EventArgs e)
        {
            // The "All" item sets no DataValue, so a null Value calls the overload without a
            // count; for example, choosing 10 requests the last 10 logs.
            var selectedLogs = this._uceSelectLast.Value != null
                ? SyncLogService.GetSyncLogs((int)this._remoteClientId, (int)this._uceSelectLast.Value)
                : SyncLogService.GetSyncLogs((int)this._remoteClientId);
            BindLogHistoryToListView(selectedLogs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the menu Opening, menu item Click and combo ValueChanged
        /// handlers. The combo's items are All (no data value), 5, 10 and 20.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            this._lvLogHistory = new System.Windows.Forms.ListView();
            this._clmnEntryDate = new System.Windows.Forms.ColumnHeader();
            this._clmnUses = new System.Windows.Forms.ColumnHeader();
            this._clmnStatus = new System.Windows.Forms.ColumnHeader();
            this._clmnDescription = new System.Windows.Forms.ColumnHeader();
            this._cMenuLogHistory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miViewLog = new System.Windows.Forms.ToolStripMenuItem();
            this._miSubmitLogs = new System.Windows.Forms.ToolStripMenuItem();
            this._btnOK = new System.Windows.Forms.Button();
            this._lbSelectLast = new System.Windows.Forms.Label();
            this._uceSelectLast = new UltraComboEditor();
            this._miDeleteLogs = new ToolStripMenuItem();
            this._cMenuLogHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uceSelectLast)).BeginInit();
            this.SuspendLayout();
            // 
            // _lvLogHistory
            // 
            this._lvLogHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvLogHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._clmnEntryDate,
            this._clmnUses,
            this._clmnStatus,
            this._clmnDescription});
            this._lvLogHistory.ContextMenuStrip = this._cMenuLogHistory;
            this._lvLogHistory.FullRowSelect = true;
            this._lvLogHistory.GridLines = true;
            this._lvLogHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvLogHistory.Location = new System.Drawing.Point(16, 56);
            this._lvLogHistory.Name = "_lvLogHistory";
            this._lvLogHistory.Size = new System.Drawing.Size(520, 206);
            this._lvLogHistory.TabIndex = 0;
            this._lvLogHistory.UseCompatibleStateImageBehavior = false;
            this._lvLogHistory.View = System.Windows.Forms.View.Details;
            // 
            // _clmnEntryDate
            // 
            this._clmnEntryDate.Text = "Date";
            this._clmnEntryDate.Width = 170;
            // 
            // _clmnUses
            // 
            this._clmnUses.Text = "User";
            this._clmnUses.Width = 112;
            // 
            // _clmnStatus
            // 
            this._clmnStatus.Text = "Status";
            this._clmnStatus.Width = 90;
            // 
            // _clmnDescription
            // 
            this._clmnDescription.Text = "Description";
            this._clmnDescription.Width = 133;
            // 
            // _cMenuLogHistory
            // 
            this._cMenuLogHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._miViewLog,
            this._miSubmitLogs,
            this._miDeleteLogs});
            this._cMenuLogHistory.Name = "_cMenuLogHistory";
            this._cMenuLogHistory.Size = new System.Drawing.Size(153, 92);
            this._cMenuLogHistory.Opening += new System.ComponentModel.CancelEventHandler(this._cMenuLogHistory_Opening);
            // 
            // _miViewLog
            // 
            this._miViewLog.Name = "_miViewLog";
            this._miViewLog.Size = new System.Drawing.Size(152, 22);
            this._miViewLog.Text = "View log";
            this._miViewLog.Click += new System.EventHandler(this._miViewLog_Click);
            // 
            // _miSubmitLogs
            // 
            this._miSubmitLogs.Name = "_miSubmitLogs";
            this._miSubmitLogs.Size = new System.Drawing.Size(152, 22);
            this._miSubmitLogs.Text = "Submit logs";
            this._miSubmitLogs.Click += new System.EventHandler(this._miSubmitLogs_Click);
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(457, 268);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _lbSelectLast
            // 
            this._lbSelectLast.AutoSize = true;
            this._lbSelectLast.Location = new System.Drawing.Point(13, 13);
            this._lbSelectLast.Name = "_lbSelectLast";
            this._lbSelectLast.Size = new System.Drawing.Size(59, 13);
            this._lbSelectLast.TabIndex = 2;
            this._lbSelectLast.Text = "Select last ";
            // 
            // _uceSelectLast
            // 
            this._uceSelectLast.AutoSize = true;
            this._uceSelectLast.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._uceSelectLast.Font = new System.Drawing.Font("Tahoma", 8.25F);
            valueListItem1.DisplayText = "All";
            valueListItem2.DataValue = 5;
            valueListItem2.DisplayText = "5";
            valueListItem3.DataValue = 10;
            valueListItem3.DisplayText = "10";
            valueListItem4.DataValue = 20;
            valueListItem4.DisplayText = "20";
            this._uceSelectLast.Items.Add(valueListItem1);
            this._uceSelectLast.Items.Add(valueListItem2);
            this._uceSelectLast.Items.Add(valueListItem3);
            this._uceSelectLast.Items.Add(valueListItem4);
            this._uceSelectLast.Location = new System.Drawing.Point(78, 10);
            this._uceSelectLast.MaxLength = 50;
            this._uceSelectLast.Name = "_uceSelectLast";
            this._uceSelectLast.Size = new System.Drawing.Size(146, 22);
            this._uceSelectLast.TabIndex = 17;
            this._uceSelectLast.ValueChanged += new System.EventHandler(this._uceSelectLast_ValueChanged);
            // 
            // _miDeleteLogs
            // 
            this._miDeleteLogs.Name = "_miDeleteLogs";
            this._miDeleteLogs.Size = new System.Drawing.Size(152, 22);
            this._miDeleteLogs.Text = "Delete logs";
            this._miDeleteLogs.Click += new System.EventHandler(this._miDeleteLogs_Click);
            // 
            // SyncHistoryForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 303);
            this.Controls.Add(this._uceSelectLast);
            this.Controls.Add(this._lbSelectLast);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._lvLogHistory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncHistoryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sync History";
            this._cMenuLogHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._uceSelectLast)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
