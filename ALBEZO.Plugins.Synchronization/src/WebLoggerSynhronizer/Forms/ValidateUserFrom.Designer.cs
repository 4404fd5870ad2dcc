namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.Forms
{
    partial class ValidateUserFrom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._btnOK = new System.Windows.Forms.Button();
            this._lvUsers = new System.Windows.Forms.ListView();
            this._chUserDisplayName = new System.Windows.Forms.ColumnHeader();
            this._chWrongEmail = new System.Windows.Forms.ColumnHeader();
            this._cMenuEditUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lbNote1 = new System.Windows.Forms.Label();
            this._cMenuEditUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(296, 229);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // _lvUsers
            // 
            this._lvUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chUserDisplayName,
            this._chWrongEmail});
            this._lvUsers.ContextMenuStrip = this._cMenuEditUser;
            this._lvUsers.FullRowSelect = true;
            this._lvUsers.GridLines = true;
            this._lvUsers.Location = new System.Drawing.Point(13, 51);
            this._lvUsers.MultiSelect = false;
            this._lvUsers.Name = "_lvUsers";
            this._lvUsers.Size = new System.Drawing.Size(440, 167);
            this._lvUsers.TabIndex = 1;
            this._lvUsers.UseCompatibleStateImageBehavior = false;
            this._lvUsers.View = System.Windows.Forms.View.Details;
            this._lvUsers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._lvUsers_MouseDoubleClick);
            // 
            // _chUserDisplayName
            // 
            this._chUserDisplayName.Text = "Display Name";
            this._chUserDisplayName.Width = 337;
            // 
            // _chWrongEmail
            // 
            this._chWrongEmail.Text = "Invalid Email";
            this._chWrongEmail.Width = 83;
            // 
            // _cMenuEditUser
            // 
            this._cMenuEditUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsmiEdit});
            this._cMenuEditUser.Name = "_cMenuEditUser";
            this._cMenuEditUser.ShowImageMargin = false;
            this._cMenuEditUser.Size = new System.Drawing.Size(79, 26);
            this._cMenuEditUser.Opening += new System.ComponentModel.CancelEventHandler(this._cMenuEditUser_Opening);
            // 
            // _tsmiEdit
            // 
            this._tsmiEdit.Name = "_tsmiEdit";
            this._tsmiEdit.Size = new System.Drawing.Size(78, 22);
            this._tsmiEdit.Text = "Edit";
            this._tsmiEdit.Click += new System.EventHandler(this._tsmiEdit_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(378, 229);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _lbNote1
            // 
            this._lbNote1.Location = new System.Drawing.Point(9, 9);
            this._lbNote1.Name = "_lbNote1";
            this._lbNote1.Size = new System.Drawing.Size(443, 29);
            this._lbNote1.TabIndex = 3;
            this._lbNote1.Text = "Double click a user with invalid email. Enter valid address on the form that will open, and click OK.";
            // 
            // ValidateUserFrom
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 259);
            this.Controls.Add(this._lbNote1);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._lvUsers);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValidateUserFrom";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Login Validation";
            this.Load += new System.EventHandler(this.ValidateUserFrom_Load);
            this._cMenuEditUser.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.ListView _lvUsers;
        private System.Windows.Forms.ColumnHeader _chUserDisplayName;
        private System.Windows.Forms.ContextMenuStrip _cMenuEditUser;
        private System.Windows.Forms.ToolStripMenuItem _tsmiEdit;
        private System.Windows.Forms.ColumnHeader _chWrongEmail;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lbNote1;
    }
}
