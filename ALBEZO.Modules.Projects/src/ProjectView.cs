/*
 * Pane that edits the project held by the selected node of the parent TreeNavigationView. Activate
 * loads that project and its statuses into the fields with the change handlers detached, then
 * reattaches them. After that, any edit calls UpdateButtonsState, which enables OK only while the
 * name validates and the SaveEntity command is enabled. Save validates, writes the fields into the
 * node's Project and its text, stores it through ProjectService and reactivates to reload. Cancel
 * reactivates to discard the edits. _editingProject marks whether a project is loaded and is
 * cleared when deactivation is not cancelled.
 */
#region namespaces
using System;
using System.Windows.Forms;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using Infragistics.Win.UltraWinEditors;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;

#endregion

namespace ALBEZO.Modules
{
    /// <summary>
    /// The project pane of the projects tree: name, description, status and rate of the project
    /// of the selected node, saved through ProjectService.
    /// </summary>
    public class ProjectView : SimpleView
    {
        /// <summary>
        /// Shows the blank-name error beside the name box; Validate and Activate clear it.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lbDetails;
        private System.Windows.Forms.Label _lbProjectDetails;
        private System.Windows.Forms.Label _lblProjectName;
        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.Label _lblStatus;
        private System.Windows.Forms.Label _lblRate;
        private System.Windows.Forms.TextBox _txtProjectName;
        private System.Windows.Forms.TextBox _txtDescription;
        private UltraComboEditor _cboStatus;
        private UltraCurrencyEditor _txtRate;

        #region static helper method

        private static string GetString(string name)
        {
            return Globalizator.GetString(typeof(ProjectView), name);
        }
        #endregion

        /// <summary>
        /// Owns errorProvider1, which InitializeComponent creates with it, and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Project loaded by the last Activate, or null when the selected node holds none or after
        /// deactivation; while it is null, Validate passes and both buttons stay disabled.
        /// </summary>
        private Project _editingProject = null;

        public ProjectView()
        {
            InitializeComponent();

            Globalizator.Translate(this);

            this.StateBehavior = StateBehavior.ButtonsOnOK;

            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter saves, except in the multiline description.
            if (keyData == Keys.Return && !_txtDescription.Focused)
            {
                // PerformClick does nothing while OK is disabled, so Enter saves only when a
                // change has enabled it.
                btnOK.PerformClick();
                // Returning true marks the key as handled, so the focused control does not also
                // receive it.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectView));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this._lbDetails = new System.Windows.Forms.Label();
            this._lbProjectDetails = new System.Windows.Forms.Label();
            this._lblProjectName = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this._lblStatus = new System.Windows.Forms.Label();
            this._lblRate = new System.Windows.Forms.Label();
            this._txtProjectName = new System.Windows.Forms.TextBox();
            this._txtDescription = new System.Windows.Forms.TextBox();
            this._cboStatus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._txtRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.buttonPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cboStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(413, 3);
            this.btnCancel.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(333, 3);
            this.btnOK.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.ContentPanel.Controls.Add(this._lbProjectDetails);
            this.ContentPanel.Controls.Add(this.pictureBox2);
            this.ContentPanel.Controls.Add(this._lbDetails);
            this.ContentPanel.Controls.Add(this.label1);
            this.ContentPanel.Controls.Add(this._lblProjectName);
            this.ContentPanel.Controls.Add(this._txtProjectName);
            this.ContentPanel.Controls.Add(this._lblDescription);
            this.ContentPanel.Controls.Add(this._txtDescription);
            this.ContentPanel.Controls.Add(this._lblStatus);
            this.ContentPanel.Controls.Add(this._cboStatus);
            this.ContentPanel.Controls.Add(this._lblRate);
            this.ContentPanel.Controls.Add(this._txtRate);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ContentPanel.Size = new System.Drawing.Size(610, 260);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(16, 16);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(610, 56);
            // 
            // _lbProjectDetails
            // 
            this._lbProjectDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this._lbProjectDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._lbProjectDetails.Location = new System.Drawing.Point(40, 16);
            this._lbProjectDetails.Name = "_lbProjectDetails";
            this._lbProjectDetails.Size = new System.Drawing.Size(416, 16);
            this._lbProjectDetails.Text = "Project Details";
            // 
            // _lbDetails
            // 
            this._lbDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this._lbDetails.Location = new System.Drawing.Point(40, 32);
            this._lbDetails.Name = "_lbDetails";
            this._lbDetails.Size = new System.Drawing.Size(567, 16);
            this._lbDetails.Text = "Please specify Project Details";
            // 
            // _lblProjectName
            // 
            this._lblProjectName.AutoSize = true;
            this._lblProjectName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._lblProjectName.Location = new System.Drawing.Point(40, 72);
            this._lblProjectName.Name = "_lblProjectName";
            this._lblProjectName.Text = "Project Name : ";
            // 
            // _txtProjectName
            // 
            this._txtProjectName.Location = new System.Drawing.Point(152, 72);
            this._txtProjectName.MaxLength = 50;
            this._txtProjectName.Name = "_txtProjectName";
            this._txtProjectName.Size = new System.Drawing.Size(336, 20);
            this._txtProjectName.TabIndex = 1;
            // 
            // _lblDescription
            // 
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(40, 100);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Text = "Description : ";
            // 
            // _txtDescription
            // 
            this._txtDescription.Location = new System.Drawing.Point(152, 100);
            this._txtDescription.Multiline = true;
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtDescription.Size = new System.Drawing.Size(336, 58);
            this._txtDescription.TabIndex = 2;
            // 
            // _lblStatus
            // 
            this._lblStatus.AutoSize = true;
            this._lblStatus.Location = new System.Drawing.Point(40, 170);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Text = "Status : ";
            // 
            // _cboStatus
            // 
            this._cboStatus.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cboStatus.Location = new System.Drawing.Point(152, 170);
            this._cboStatus.Name = "_cboStatus";
            this._cboStatus.Size = new System.Drawing.Size(200, 21);
            this._cboStatus.TabIndex = 3;
            // 
            // _lblRate
            // 
            this._lblRate.AutoSize = true;
            this._lblRate.Location = new System.Drawing.Point(40, 200);
            this._lblRate.Name = "_lblRate";
            this._lblRate.Text = "Rate per hour : ";
            // 
            // _txtRate
            // 
            this._txtRate.Location = new System.Drawing.Point(152, 200);
            this._txtRate.MaskInput = "nnnnn.nn";
            this._txtRate.MaxValue = new decimal(new int[] { 9999999, 0, 0, 131072 });
            this._txtRate.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._txtRate.Name = "_txtRate";
            this._txtRate.PromptChar = ' ';
            this._txtRate.Size = new System.Drawing.Size(74, 22);
            this._txtRate.TabIndex = 4;
            // 
            // ProjectView
            // 
            this.AutoScroll = true;
            this.Name = "ProjectView";
            this.Size = new System.Drawing.Size(610, 300);
            this.buttonPanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cboStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRate)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region view functions

        public override bool Validate()
        {
            // The marker is cleared first so a stale error disappears even when the checks below
            // return early.
            errorProvider1.SetError(_txtProjectName, "");

            // A hidden or deactivated view, or one with no project loaded, never blocks
            // navigation.
            if (!this.Visible || isDeactivated || _editingProject == null)
                return true;

            // The base checks run first; the name must then be non-blank after trimming, so "  "
            // fails.
            if (base.Validate())
            {
                if (_txtProjectName.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(_txtProjectName, GetString("ValidProject"));
                    return false;
                }
                return true;
            }
            return false;
        }

        public override void Save()
        {
            if (!Validate()) return;

            TreeNavigationView view = ParentView as TreeNavigationView;
            if (view != null && view.NavigationTree.SelectedNode != null)
            {
                // The edits go into the node's tag rather than _editingProject; a node that holds
                // no project leaves everything untouched.
                Project project = view.NavigationTree.SelectedNode.Tag as Project;
                if (project != null)
                {
                    // The node text is set before storing, so it shows the new name whatever
                    // UpdateProjectInfo returns.
                    view.NavigationTree.SelectedNode.Text = _txtProjectName.Text.Trim();
                    project.Name = _txtProjectName.Text.Trim();
                    project.Description = _txtDescription.Text;
                    // Value holds the status number that Activate added as the item's data value.
                    project.Status = (int)_cboStatus.Value;
                    project.Rate = _txtRate.Value;

                    // Reloading reformats the fields from the stored project and disables the
                    // buttons again.
                    if (ProjectService.UpdateProjectInfo(project) && !isDeactivated)
                        Activate();
                }
            }
        }

        public override void Cancel()
        {
            // Reloading the stored project discards the edits before the base cancel runs.
            Activate();
            base.Cancel();
        }

        #endregion

        #region override properties, methods

        public override void Activate()
        {
            // Loading the fields must not count as a user change.
            RemoveHandlers();

            buttonPanel.BringToFront();
            base.Activate();

            errorProvider1.SetError(_txtProjectName, "");

            TreeNavigationView view = ParentView as TreeNavigationView;
            ProjectViewInfo info = LoadInfo(view == null ? null : view.SelectionNode);
            if (info != null)
            {
                Project project = info.CurrentProject;
                _txtProjectName.Text = project.Name;
                _txtDescription.Text = project.Description;

                // The list is rebuilt on every activation because the statuses are loaded per
                // project; each item carries the status number as its value and the name as its
                // text.
                _cboStatus.Items.Clear();
                foreach (Status s in info.Statuses)
                    _cboStatus.Items.Add(s.Nubmer, s.StatusName);
                _cboStatus.Value = project.Status;

                _txtRate.Value = project.Rate;
            }
            // Set after the fields are filled and before UpdateButtonsState, which reads it.
            _editingProject = info == null ? null : info.CurrentProject;

            // Buttons start disabled; only a later change event enables them.
            UpdateButtonsState(false);
            SetHandlers();

            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
        }

        public override void Deactivate(ref bool Cancel)
        {
            base.Deactivate(ref Cancel);
            // When the base lets deactivation go ahead, the loaded project is dropped, so Validate
            // and the buttons treat the view as empty until the next Activate.
            if (!Cancel)
            {
                _editingProject = null;
            }
        }

        #endregion

        #region handlers disable/enable

        /// <summary>
        /// Returns null unless the node exists and its tag is a Project; otherwise pairs the
        /// project with the statuses ProjectService gives for its ID.
        /// </summary>
        private ProjectViewInfo LoadInfo(TreeNode projectNode)
        {
            Project project = projectNode == null ? null : projectNode.Tag as Project;
            if (project == null) return null;

            ProjectViewInfo info = new ProjectViewInfo();
            info.CurrentProject = project;
            info.Statuses = ProjectService.GetStausesForProject(project.ProjectID);
            return info;
        }

        private void UpdateButtonsState(bool enabled)
        {
            // OK needs a change, a loaded project, a valid name and an enabled SaveEntity command;
            // calling Validate here also sets or clears the name error as the user types.
            btnOK.Enabled = enabled && _editingProject != null && Validate() && GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled;
            btnCancel.Enabled = enabled && _editingProject != null;
        }

        private void DoChange(object sender, System.EventArgs e)
        {
            UpdateButtonsState(true);
        }

        private void RemoveHandlers()
        {
            // Removing before adding leaves exactly one DoChange per event even though Activate
            // runs repeatedly; removing a handler that is not attached has no effect.
            _txtProjectName.TextChanged -= new EventHandler(DoChange);
            _txtDescription.TextChanged -= new EventHandler(DoChange);
            _cboStatus.ValueChanged -= new EventHandler(DoChange);
            _txtRate.ValueChanged -= new EventHandler(DoChange);
        }

        private void SetHandlers()
        {
            _txtProjectName.TextChanged += new EventHandler(DoChange);
            _txtDescription.TextChanged += new EventHandler(DoChange);
            _cboStatus.ValueChanged += new EventHandler(DoChange);
            _txtRate.ValueChanged += new EventHandler(DoChange);
        }

        #endregion
    }
}
