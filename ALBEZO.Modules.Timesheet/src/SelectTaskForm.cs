/*
 * Fills a tree through a NativeTreeViewDataProvider, expands it and lets the user pick a node,
 * enabling OK only while the picked node's Tag is a Task. AfterSelect keeps the picked node in
 * _selectedNode, and SelectedTask reads that field, so the task can still be read after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Common.GUI;

namespace ALBEZO.Modules.Timesheet
{
    /// <summary>
    /// Dialog listing customers, projects and tasks with every node expanded. OK returns the Task
    /// of the selected node.
    /// </summary>
    public class SelectTaskForm : Form
    {
        private TreeView _treeView;
        private Button _btnCancel;
        private Button _btnOK;
        private TreeViewToolBar treeViewToolBar1;
        private ALBEZO.Common.ALBEZOTreeViewImageList albezoTreeViewImageList1;
        private System.ComponentModel.IContainer components = null;

        public SelectTaskForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates both the tree and the image list.
            _treeView.ImageList = albezoTreeViewImageList1.TreeViewImageList;

            INativeTreeViewDataProvider provider = new NativeTreeViewDataProvider();
            // Nodes are filled before ExpandAll so the whole tree opens at once.
            provider.RequestCustomerNodes(_treeView, true);

            _treeView.ExpandAll();
            // Checks the tree's own SelectedNode, because _selectedNode is set only by
            // AfterSelect.
            _btnOK.Enabled = _treeView.SelectedNode != null && _treeView.SelectedNode.Tag is Task;
        }

        /// <summary>
        /// The node selected last: Mono's TreeView forgets its SelectedNode when the closed
        /// dialog's handle goes, before the caller reads SelectedTask.
        /// </summary>
        private TreeNode _selectedNode;

        /// <summary>
        /// Callers must read this only after a selection, since _selectedNode stays null until
        /// AfterSelect runs.
        /// </summary>
        public Task SelectedTask
        {
            get
            {
                // A node whose Tag is not a Task yields null, which leaves OK disabled. A node
                // without a Tag throws.
                if (_selectedNode.Tag != null)
                {
                    return _selectedNode.Tag as Task;
                }
                else
                {
                    throw new Exception(" SelectedNode.Tag must contain an entity");
                }
            }
        }

        private void _treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Stored before SelectedTask is read on the next line, because the getter reads
            // _selectedNode.
            _selectedNode = e.Node;
            _btnOK.Enabled = SelectedTask != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the image list created in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._treeView = new System.Windows.Forms.TreeView();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this.albezoTreeViewImageList1 = new ALBEZO.Common.ALBEZOTreeViewImageList(this.components);
            this.treeViewToolBar1 = new ALBEZO.Controls.TreeViewToolBar();
            this.SuspendLayout();
            // 
            // _treeView
            // 
            this._treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._treeView.Location = new System.Drawing.Point(3, 41);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(363, 221);
            this._treeView.TabIndex = 0;
            this._treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._treeView_AfterSelect);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(291, 268);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(210, 268);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            // 
            // treeViewToolBar1
            // 
            this.treeViewToolBar1.Location = new System.Drawing.Point(3, 12);
            this.treeViewToolBar1.Name = "treeViewToolBar1";
            this.treeViewToolBar1.Size = new System.Drawing.Size(150, 24);
            this.treeViewToolBar1.TabIndex = 3;
            this.treeViewToolBar1.Tree = this._treeView;
            // 
            // SelectTaskForm
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(368, 303);
            this.Controls.Add(this.treeViewToolBar1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._treeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "SelectTaskForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Task";
            this.ResumeLayout(false);
        }
    }
}
