/*
 * Copies a source entity to a target under a new name, with a check-box tree for choosing what
 * goes along. The ICopyEntity passed in supplies the tree, the labels, the name check and the copy
 * itself. The OK handler checks the name on the UI thread, clones the tree, then runs DoCopy on a
 * delegate's background thread. The completion callback moves back to the UI thread, marks the
 * copy complete and closes the form, and only then does FormClosed activate the last view. When
 * the entity adds no nodes, the form shrinks and hides the tree controls.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using static Rensatix.Windows.UI.Framework.Shell;

using ALBEZO.Common;
using ALBEZO.Localization;
using ALBEZO.TALDANEX.ClientForms;
using ALBEZO.TALDANEX.UIHelper;

namespace ALBEZO.Controls
{
    public partial class CopyForm : Form
    {
        #region Nested types

            private delegate void CopyEntityDelegate();

            private enum TreeViewState
            {
                Shown,
                Hidden
            }

        #endregion

        #region Fields

        /// <summary>
        /// Set only by the completion callback, so closing the form any other way leaves it false
        /// and FormClosed does nothing.
        /// </summary>
        private bool _copyComplete = false;
        private ICopyEntity _copyEntity;
        private TreeNode _selectedNode = null;
        /// <summary>
        /// Never shown; it receives clones of the visible nodes so the background copy never reads
        /// the live control.
        /// </summary>
        private TreeView _treeCopy = new TreeView();

        /// <summary>
        /// Tracks which of ShowTreeView and HideTreeView ran last; the link label click toggles on
        /// it.
        /// </summary>
        private TreeViewState _treeViewState = TreeViewState.Shown;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, since every control field is created there. Checking
        /// _cbSelectAll raises its CheckedChanged handler because it starts unchecked, so every
        /// node is checked and expanded; an empty tree instead switches the form to its compact
        /// layout.
        /// </summary>
        public CopyForm(ICopyEntity copyEntityImpl)
        {
            InitializeComponent();

            _copyEntity = copyEntityImpl;
            // The image list is attached and the form translated before the entity fills the tree,
            // so the nodes it adds use these images.
            _treeView.ImageList = _albezoTreeViewImageList.TreeViewImageList;

            GlobalizatorRegisrty.Globalizator.Translate(this);

            _copyEntity.FillTreeView(_treeView);

            if (_treeView.Nodes.Count > 0)
            {
                ShowTreeView();
                _cbSelectAll.Checked = true;
                _treeView.ExpandAll();
            }
            else
            {
                HideTreeView();
            }
        }

        #endregion

        #region Private methods

        private void InitializeContextMenuItems()
        {
        }

        private string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(this, name);
        }

        /// <summary>
        /// Maps the three known entity types to localized names; null gives an empty string and any
        /// other type throws, and that exception escapes CopyForm_Load.
        /// </summary>
        private string GetEntityName(Solvetix.Core.Interfaces.IDomainObject ido)
        {
            if (ido == null) return "";
            else if (ido is BusinessLogic.Entities.Customer) return GetString("Customer");
            else if (ido is BusinessLogic.Entities.Project) return GetString("Project");
            else if (ido is BusinessLogic.Entities.Task) return GetString("Task");
            else throw new NotImplementedException("There is no implementation for this Entity");
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
        }

        private void CopyForm_Load(object sender, EventArgs e)
        {
            // These overwrite the translated captions, since Load runs after the constructor's
            // Translate call; a Project source, for example, gives the localized "Copy" followed
            // by the localized "Project".
            Text = string.Format("{0} {1}", GetString("Copy"), GetEntityName(_copyEntity.SourceObject));
            _lbCopyWhatNote.Text = string.Format("{0} {1}:", GetString("Copy"), GetEntityName(_copyEntity.SourceObject));
            _lbCopyToNote.Text = string.Format("{0} {1}:", GetString("To"), GetEntityName(_copyEntity.TgrObject));

            _lbCopyWhat.Text = _copyEntity.SourceObjectName;
            _lbCopyTo.Text = _copyEntity.TgrObjectName;
            _txtNewName.Text = _copyEntity.NewName;
        }

        private void _btnCopy_Click(object sender, EventArgs e)
        {
            try
			{
				// Both checks run before any control is disabled, so a rejected name leaves the
				// form usable for another try.
				if (_txtNewName.Text == string.Empty)
				{
					MessageBox.Show(GetString("EmptyNewName"), ApplicationInfo.ALBEZO, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (! _copyEntity.ValidateNewName(_txtNewName.Text))
				{
					MessageBox.Show(GetString("NewNameExists"), ApplicationInfo.ALBEZO, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// On success these stay disabled, because completion closes the form rather than
				// enabling them again.
				_treeView.Enabled = false;
				_btnCancel.Enabled = false;
				_btnCopy.Enabled = false;
				Cursor = Cursors.WaitCursor;

				// NewName is set before the worker starts, so DoCopy sees the edited name.
				_copyEntity.NewName = _txtNewName.Text;
				// The copy reads a detached copy of the tree, made here on the UI thread.
				foreach (TreeNode node in _treeView.Nodes)
					_treeCopy.Nodes.Add((TreeNode)node.Clone());
				AsyncCallback cb = new AsyncCallback(OnCopyEntityComplete);
				CopyEntityDelegate del = new CopyEntityDelegate(CopyEntity);
				// Exceptions thrown inside DoCopy never reach the catch below; it only covers
				// failures up to and including starting the worker.
				IAsyncResult iResult = del.BeginInvoke(cb, null);    
			}
			catch (Exception ex)
			{
				// After a synchronous failure the error dialog is shown and the tree and buttons
				// are enabled again, so the user can retry or cancel.
				ExceptionInfo exInfo = new ExceptionInfo(ex, ApplicationInfo.NameWithVersion);
				ExceptionForm exForm = new ExceptionForm(exInfo);
				exForm.ShowDialog();
				_treeView.Enabled = true;
				_btnCancel.Enabled = true;
				_btnCopy.Enabled = true;
			}
        }

        private void CopyEntity()
        {
            // This runs on the background thread; the new name and the tree were taken on the UI thread before it started.
            _copyEntity.DoCopy(_treeCopy);
        }

        /// <summary>
        /// Called on the background thread once CopyEntity finishes, whether or not it threw, since
        /// EndInvoke is never called; it moves itself to the UI thread before touching the form.
        /// </summary>
        private void OnCopyEntityComplete(IAsyncResult iResult)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AsyncCallback(OnCopyEntityComplete), iResult);
                return;
            }
            _copyComplete = true;
            Cursor = Cursors.Default;
            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CopyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The last view is activated only after a finished copy; a cancelled dialog leaves it
            // alone.
            if (_copyComplete)
            {
                if (ViewManager.LastView != null)
                    ViewManager.LastView.Activate();
            }
        }

        private void _cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            _treeView.SetCheckedForAllNodes(_cbSelectAll.Checked);
            if (_cbSelectAll.Checked)
                _treeView.ExpandAll();
        }

        /// <summary>
        /// Records the node under the pointer for left or right presses; GetNodeAt gives null when
        /// the press misses every node.
        /// </summary>
        private void _treeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
            {
                _selectedNode = _treeView.GetNodeAt(e.X, e.Y);
            }
        }

        /// <summary>
        /// The compact layout is fixed at 500 by 145 with the select-all box and note hidden;
        /// ShowTreeView restores the sizable 584 by 392 layout.
        /// </summary>
        private void HideTreeView()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Size = new Size(500, 145);
            _cbSelectAll.Visible = false;
            _lbNote1.Visible = false;
            _llbShowHideTree.Text = GetString("ShowTree");
            _treeViewState = TreeViewState.Hidden;
        }

        private void ShowTreeView()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Size = new Size(584, 392);
            _cbSelectAll.Visible = true;
            _lbNote1.Visible = true;
            _llbShowHideTree.Text = GetString("HideTree");
            _treeViewState = TreeViewState.Shown;
        }

        #endregion

        private void _llbShowHideTree_Click(object sender, EventArgs e)
        {
            if (_treeViewState == TreeViewState.Hidden)
            {
                ShowTreeView();
            }
            else if (_treeViewState == TreeViewState.Shown)
            {
                HideTreeView();
            }
        }
    }
}
