namespace ALBEZO.Controls
{
    partial class CopyForm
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
            this._btnCopy = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lbCopyWhatNote = new System.Windows.Forms.Label();
            this._lbNewName = new System.Windows.Forms.Label();
            this._txtNewName = new System.Windows.Forms.TextBox();
            this._llbShowHideTree = new System.Windows.Forms.LinkLabel();
            this._cbSelectAll = new System.Windows.Forms.CheckBox();
            this._lbCopyToNote = new System.Windows.Forms.Label();
            this._lbNote1 = new System.Windows.Forms.Label();
            this._lbCopyWhat = new System.Windows.Forms.Label();
            this._lbCopyTo = new System.Windows.Forms.Label();
            this._treeView = new ALBEZO.Controls.CopyTreeView();
            this._albezoTreeViewImageList = new ALBEZO.Common.ALBEZOTreeViewImageList(this.components);
            this.SuspendLayout();
            // 
            // _btnCopy
            // 
            this._btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCopy.Location = new System.Drawing.Point(410, 331);
            this._btnCopy.Name = "_btnCopy";
            this._btnCopy.Size = new System.Drawing.Size(75, 23);
            this._btnCopy.TabIndex = 0;
            this._btnCopy.Text = "OK";
            this._btnCopy.UseVisualStyleBackColor = true;
            this._btnCopy.Click += new System.EventHandler(this._btnCopy_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.Location = new System.Drawing.Point(491, 331);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lbCopyWhatNote
            // 
            this._lbCopyWhatNote.AutoEllipsis = true;
            this._lbCopyWhatNote.Location = new System.Drawing.Point(37, 9);
            this._lbCopyWhatNote.Name = "_lbCopyWhatNote";
            this._lbCopyWhatNote.Size = new System.Drawing.Size(85, 13);
            this._lbCopyWhatNote.TabIndex = 4;
            this._lbCopyWhatNote.Text = "Copy:";
            // 
            // _lbNewName
            // 
            this._lbNewName.AutoEllipsis = true;
            this._lbNewName.Location = new System.Drawing.Point(37, 54);
            this._lbNewName.Name = "_lbNewName";
            this._lbNewName.Size = new System.Drawing.Size(85, 13);
            this._lbNewName.TabIndex = 5;
            this._lbNewName.Text = "New name :";
            // 
            // _txtNewName
            // 
            this._txtNewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtNewName.Location = new System.Drawing.Point(131, 51);
            this._txtNewName.Name = "_txtNewName";
            this._txtNewName.Size = new System.Drawing.Size(433, 20);
            this._txtNewName.TabIndex = 6;
            // 
            // _llbShowHideTree
            // 
            this._llbShowHideTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._llbShowHideTree.AutoSize = true;
            this._llbShowHideTree.Location = new System.Drawing.Point(12, 335);
            this._llbShowHideTree.Name = "_llbShowHideTree";
            this._llbShowHideTree.Size = new System.Drawing.Size(78, 13);
            this._llbShowHideTree.TabIndex = 7;
            this._llbShowHideTree.TabStop = true;
            this._llbShowHideTree.Text = "Show subitems";
            this._llbShowHideTree.Visible = false;
            this._llbShowHideTree.Click += new System.EventHandler(this._llbShowHideTree_Click);
            // 
            // _cbSelectAll
            // 
            this._cbSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbSelectAll.AutoSize = true;
            this._cbSelectAll.Location = new System.Drawing.Point(15, 306);
            this._cbSelectAll.Name = "_cbSelectAll";
            this._cbSelectAll.Size = new System.Drawing.Size(69, 17);
            this._cbSelectAll.TabIndex = 8;
            this._cbSelectAll.Text = "Select all";
            this._cbSelectAll.UseVisualStyleBackColor = true;
            this._cbSelectAll.CheckedChanged += new System.EventHandler(this._cbSelectAll_CheckedChanged);
            // 
            // _lbCopyToNote
            // 
            this._lbCopyToNote.AutoEllipsis = true;
            this._lbCopyToNote.Location = new System.Drawing.Point(37, 30);
            this._lbCopyToNote.Name = "_lbCopyToNote";
            this._lbCopyToNote.Size = new System.Drawing.Size(85, 13);
            this._lbCopyToNote.TabIndex = 11;
            this._lbCopyToNote.Text = "To:";
            // 
            // _lbNote1
            // 
            this._lbNote1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lbNote1.AutoEllipsis = true;
            this._lbNote1.Location = new System.Drawing.Point(15, 90);
            this._lbNote1.Name = "_lbNote1";
            this._lbNote1.Size = new System.Drawing.Size(549, 16);
            this._lbNote1.TabIndex = 13;
            this._lbNote1.Text = "Select what should be included in the item being copied:";
            // 
            // _lbCopyWhat
            // 
            this._lbCopyWhat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lbCopyWhat.AutoEllipsis = true;
            this._lbCopyWhat.Location = new System.Drawing.Point(128, 9);
            this._lbCopyWhat.Name = "_lbCopyWhat";
            this._lbCopyWhat.Size = new System.Drawing.Size(436, 13);
            this._lbCopyWhat.TabIndex = 15;
            this._lbCopyWhat.Text = "source";
            // 
            // _lbCopyTo
            // 
            this._lbCopyTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._lbCopyTo.AutoEllipsis = true;
            this._lbCopyTo.Location = new System.Drawing.Point(128, 30);
            this._lbCopyTo.Name = "_lbCopyTo";
            this._lbCopyTo.Size = new System.Drawing.Size(433, 13);
            this._lbCopyTo.TabIndex = 16;
            this._lbCopyTo.Text = "target";
            // 
            // _treeView
            // 
            this._treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._treeView.CheckBoxes = true;
            this._treeView.Location = new System.Drawing.Point(15, 115);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(549, 185);
            this._treeView.TabIndex = 9;
            this._treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._treeView_MouseDown);
            // 
            // CopyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 366);
            this.Controls.Add(this._lbCopyTo);
            this.Controls.Add(this._lbCopyWhat);
            this.Controls.Add(this._lbNote1);
            this.Controls.Add(this._lbCopyToNote);
            this.Controls.Add(this._treeView);
            this.Controls.Add(this._cbSelectAll);
            this.Controls.Add(this._llbShowHideTree);
            this.Controls.Add(this._txtNewName);
            this.Controls.Add(this._lbNewName);
            this.Controls.Add(this._lbCopyWhatNote);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnCopy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CopyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Form";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CopyForm_FormClosed);
            this.Load += new System.EventHandler(this.CopyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _btnCopy;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lbCopyWhatNote;
        private System.Windows.Forms.Label _lbNewName;
        private System.Windows.Forms.TextBox _txtNewName;
        private System.Windows.Forms.LinkLabel _llbShowHideTree;
        private System.Windows.Forms.CheckBox _cbSelectAll;
        private CopyTreeView _treeView;
        private System.Windows.Forms.Label _lbCopyToNote;
        private System.Windows.Forms.Label _lbNote1;
        private System.Windows.Forms.Label _lbCopyWhat;
        private System.Windows.Forms.Label _lbCopyTo;
        private ALBEZO.Common.ALBEZOTreeViewImageList _albezoTreeViewImageList;
    }
}
