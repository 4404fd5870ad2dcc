namespace ALBEZO.Modules.Invoices.Forms
{
    partial class ChooseDataSourceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ALBEZO.Modules.Invoices.DetailedItemsAppearance detailedItemsAppearance1 = new ALBEZO.Modules.Invoices.DetailedItemsAppearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseDataSourceForm));
            this._wizard = new ALBEZO.Controls.Wizard.AdvancedWizard();
            this._wpSelectType = new ALBEZO.Controls.Wizard.WizardPage();
            this._lbNoteFromProject = new System.Windows.Forms.Label();
            this._lbNoteManually = new System.Windows.Forms.Label();
            this._lbCustomer = new System.Windows.Forms.Label();
            this._lbInvoiceToBeCreated = new System.Windows.Forms.Label();
            this._lbHeaderStep1 = new System.Windows.Forms.Label();
            this._rbFromProjects = new System.Windows.Forms.RadioButton();
            this._cbCustomers = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._rbManually = new System.Windows.Forms.RadioButton();
            this._wpSelectGrouping = new ALBEZO.Controls.Wizard.WizardPage();
            this._itemAppearancePane = new ALBEZO.Modules.Invoices.Controls.ItemAppearancePane();
            this._lbHeaderStep3 = new System.Windows.Forms.Label();
            this._wpProjectPage = new ALBEZO.Controls.Wizard.WizardPage();
            this._panelPrTask = new ALBEZO.Modules.Invoices.Controls.DataSourcePanel();
            this._lbHeaderStep2 = new System.Windows.Forms.Label();
            this._wizard.SuspendLayout();
            this._wpSelectType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbCustomers)).BeginInit();
            this._wpSelectGrouping.SuspendLayout();
            this._wpProjectPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this._wizard.BackButtonEnabled = false;
            this._wizard.BackButtonText = "< Back";
            this._wizard.BackButtonVisible = true;
            this._wizard.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.DefaultLayout;
            this._wizard.CancelButtonText = "&Cancel";
            this._wizard.CancelButtonVisible = true;
            this._wizard.Controls.Add(this._wpProjectPage);
            this._wizard.Controls.Add(this._wpSelectType);
            this._wizard.Controls.Add(this._wpSelectGrouping);
            this._wizard.CurrentPageIsFinishPage = false;
            this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizard.FinishButton = false;
            this._wizard.FinishButtonEnabled = true;
            this._wizard.FinishButtonText = "&OK";
            this._wizard.FinishButtonVisible = false;
            this._wizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._wizard.HelpButton = false;
            this._wizard.HelpButtonText = "&Help";
            this._wizard.Location = new System.Drawing.Point(0, 0);
            this._wizard.Name = "_wizard";
            this._wizard.NextButtonEnabled = true;
            this._wizard.NextButtonText = "Next >";
            this._wizard.NextButtonVisible = true;
            this._wizard.ProcessKeys = true;
            this._wizard.Size = new System.Drawing.Size(692, 419);
            this._wizard.TabIndex = 67;
            this._wizard.WizardPages.Add(this._wpSelectType);
            this._wizard.WizardPages.Add(this._wpProjectPage);
            this._wizard.WizardPages.Add(this._wpSelectGrouping);
            this._wizard.Finish += new System.EventHandler(this._wizard_Finish);
            this._wizard.Cancel += new System.EventHandler(this._wizard_Cancel);
            this._wizard.Next += new ALBEZO.Controls.Wizard.WizardEventHandler(this._wizard_Next);
            this._wizard.PageChanged += new ALBEZO.Controls.Wizard.PageChangedEventHandler(this._wizard_PageChanged);
            // 
            // _wpSelectType
            // 
            this._wpSelectType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wpSelectType.Controls.Add(this._lbNoteFromProject);
            this._wpSelectType.Controls.Add(this._lbNoteManually);
            this._wpSelectType.Controls.Add(this._lbCustomer);
            this._wpSelectType.Controls.Add(this._lbInvoiceToBeCreated);
            this._wpSelectType.Controls.Add(this._lbHeaderStep1);
            this._wpSelectType.Controls.Add(this._rbFromProjects);
            this._wpSelectType.Controls.Add(this._cbCustomers);
            this._wpSelectType.Controls.Add(this._rbManually);
            this._wpSelectType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wpSelectType.Header = false;
            this._wpSelectType.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wpSelectType.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wpSelectType.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wpSelectType.HeaderImage")));
            this._wpSelectType.HeaderImageVisible = false;
            this._wpSelectType.HeaderTitle = "";
            this._wpSelectType.Location = new System.Drawing.Point(0, 0);
            this._wpSelectType.Name = "_wpSelectType";
            this._wpSelectType.PreviousPage = 0;
            this._wpSelectType.Size = new System.Drawing.Size(692, 419);
            this._wpSelectType.SubTitle = "Your page description goes here";
            this._wpSelectType.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wpSelectType.TabIndex = 4;
            this._wpSelectType.Validating += new System.ComponentModel.CancelEventHandler(this._wpSelectType_Validating);
            // 
            // _lbNoteFromProject
            // 
            this._lbNoteFromProject.AutoEllipsis = true;
            this._lbNoteFromProject.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNoteFromProject.Location = new System.Drawing.Point(159, 112);
            this._lbNoteFromProject.Name = "_lbNoteFromProject";
            this._lbNoteFromProject.Size = new System.Drawing.Size(451, 34);
            this._lbNoteFromProject.TabIndex = 8;
            this._lbNoteFromProject.Text = "All billable time entries and expenses from a specific project(s) for a specific " +
                "period will be imported in the invoice.";
            // 
            // _lbNoteManually
            // 
            this._lbNoteManually.AutoEllipsis = true;
            this._lbNoteManually.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNoteManually.Location = new System.Drawing.Point(159, 173);
            this._lbNoteManually.Name = "_lbNoteManually";
            this._lbNoteManually.Size = new System.Drawing.Size(432, 34);
            this._lbNoteManually.TabIndex = 5;
            this._lbNoteManually.Text = "Invoice is created by manually adding each entry.";
            // 
            // _lbCustomer
            // 
            this._lbCustomer.AutoSize = true;
            this._lbCustomer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbCustomer.Location = new System.Drawing.Point(6, 59);
            this._lbCustomer.Name = "_lbCustomer";
            this._lbCustomer.Size = new System.Drawing.Size(85, 13);
            this._lbCustomer.TabIndex = 4;
            this._lbCustomer.Text = "For customer:";
            // 
            // _lbInvoiceToBeCreated
            // 
            this._lbInvoiceToBeCreated.AutoSize = true;
            this._lbInvoiceToBeCreated.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbInvoiceToBeCreated.Location = new System.Drawing.Point(6, 94);
            this._lbInvoiceToBeCreated.Name = "_lbInvoiceToBeCreated";
            this._lbInvoiceToBeCreated.Size = new System.Drawing.Size(131, 13);
            this._lbInvoiceToBeCreated.TabIndex = 7;
            this._lbInvoiceToBeCreated.Text = "Invoice to be created:";
            // 
            // _lbHeaderStep1
            // 
            this._lbHeaderStep1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lbHeaderStep1.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbHeaderStep1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbHeaderStep1.Location = new System.Drawing.Point(0, 0);
            this._lbHeaderStep1.Name = "_lbHeaderStep1";
            this._lbHeaderStep1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._lbHeaderStep1.Size = new System.Drawing.Size(692, 40);
            this._lbHeaderStep1.TabIndex = 6;
            this._lbHeaderStep1.Text = "Step 1 of 3: Select method (from projects or manually)";
            this._lbHeaderStep1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _rbFromProjects
            // 
            this._rbFromProjects.AutoSize = true;
            this._rbFromProjects.Location = new System.Drawing.Point(143, 92);
            this._rbFromProjects.Name = "_rbFromProjects";
            this._rbFromProjects.Size = new System.Drawing.Size(91, 17);
            this._rbFromProjects.TabIndex = 2;
            this._rbFromProjects.TabStop = true;
            this._rbFromProjects.Text = "From projects";
            this._rbFromProjects.UseVisualStyleBackColor = true;
            this._rbFromProjects.CheckedChanged += new System.EventHandler(this._rbFromProjects_CheckedChanged);
            // 
            // _cbCustomers
            // 
            this._cbCustomers.AutoSize = true;
            this._cbCustomers.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._cbCustomers.Location = new System.Drawing.Point(143, 55);
            this._cbCustomers.Name = "_cbCustomers";
            this._cbCustomers.NullText = "[Please select]";
            this._cbCustomers.Size = new System.Drawing.Size(264, 22);
            this._cbCustomers.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this._cbCustomers.TabIndex = 1;
            this._cbCustomers.ValueChanged += new System.EventHandler(this._cbCustomers_ValueChanged);
            // 
            // _rbManually
            // 
            this._rbManually.AutoSize = true;
            this._rbManually.Location = new System.Drawing.Point(143, 153);
            this._rbManually.Name = "_rbManually";
            this._rbManually.Size = new System.Drawing.Size(86, 17);
            this._rbManually.TabIndex = 4;
            this._rbManually.TabStop = true;
            this._rbManually.Text = "Blank invoice";
            this._rbManually.UseVisualStyleBackColor = true;
            this._rbManually.CheckedChanged += new System.EventHandler(this._rbManually_CheckedChanged);
            // 
            // _wpSelectGrouping
            // 
            this._wpSelectGrouping.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wpSelectGrouping.Controls.Add(this._itemAppearancePane);
            this._wpSelectGrouping.Controls.Add(this._lbHeaderStep3);
            this._wpSelectGrouping.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wpSelectGrouping.Header = false;
            this._wpSelectGrouping.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wpSelectGrouping.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wpSelectGrouping.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wpSelectGrouping.HeaderImage")));
            this._wpSelectGrouping.HeaderImageVisible = true;
            this._wpSelectGrouping.HeaderTitle = "Welcome to Advanced Wizard";
            this._wpSelectGrouping.Location = new System.Drawing.Point(0, 0);
            this._wpSelectGrouping.Name = "_wpSelectGrouping";
            this._wpSelectGrouping.PreviousPage = 0;
            this._wpSelectGrouping.Size = new System.Drawing.Size(692, 419);
            this._wpSelectGrouping.SubTitle = "Your page description goes here";
            this._wpSelectGrouping.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wpSelectGrouping.TabIndex = 6;
            this._wpSelectGrouping.Validating += new System.ComponentModel.CancelEventHandler(this._wpSelectGrouping_Validating);
            // 
            // _itemAppearancePane
            // 
            this._itemAppearancePane.AutoSize = true;
            this._itemAppearancePane.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._itemAppearancePane.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            detailedItemsAppearance1.IsEntryDateIncluded = false;
            detailedItemsAppearance1.IsIncludeUserColumn = false;
            detailedItemsAppearance1.IsProjectNameIncluded = false;
            detailedItemsAppearance1.IsTaskNameIncluded = false;
            detailedItemsAppearance1.IsTimeEntryDescIncluded = false;
            this._itemAppearancePane.ItemsAppearance = detailedItemsAppearance1;
            this._itemAppearancePane.Location = new System.Drawing.Point(12, 59);
            this._itemAppearancePane.Name = "_itemAppearancePane";
            this._itemAppearancePane.Size = new System.Drawing.Size(629, 155);
            this._itemAppearancePane.TabIndex = 8;
            // 
            // _lbHeaderStep3
            // 
            this._lbHeaderStep3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lbHeaderStep3.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbHeaderStep3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbHeaderStep3.Location = new System.Drawing.Point(0, 0);
            this._lbHeaderStep3.Name = "_lbHeaderStep3";
            this._lbHeaderStep3.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._lbHeaderStep3.Size = new System.Drawing.Size(692, 40);
            this._lbHeaderStep3.TabIndex = 7;
            this._lbHeaderStep3.Text = "Step 3 of 3: Type of invoice (detailed or summary)";
            this._lbHeaderStep3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _wpProjectPage
            // 
            this._wpProjectPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wpProjectPage.Controls.Add(this._panelPrTask);
            this._wpProjectPage.Controls.Add(this._lbHeaderStep2);
            this._wpProjectPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wpProjectPage.Header = false;
            this._wpProjectPage.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wpProjectPage.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wpProjectPage.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wpProjectPage.HeaderImage")));
            this._wpProjectPage.HeaderImageVisible = true;
            this._wpProjectPage.HeaderTitle = "Welcome to Advanced Wizard";
            this._wpProjectPage.Location = new System.Drawing.Point(0, 0);
            this._wpProjectPage.Name = "_wpProjectPage";
            this._wpProjectPage.PreviousPage = 0;
            this._wpProjectPage.Size = new System.Drawing.Size(692, 379);
            this._wpProjectPage.SubTitle = "Your page description goes here";
            this._wpProjectPage.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wpProjectPage.TabIndex = 5;
            // 
            // _panelPrTask
            // 
            this._panelPrTask.AllNodesChecked = false;
            this._panelPrTask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._panelPrTask.Location = new System.Drawing.Point(0, 40);
            this._panelPrTask.MetaData = null;
            this._panelPrTask.Name = "_panelPrTask";
            this._panelPrTask.Size = new System.Drawing.Size(680, 339);
            this._panelPrTask.TabIndex = 42;
            // 
            // _lbHeaderStep2
            // 
            this._lbHeaderStep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lbHeaderStep2.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbHeaderStep2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbHeaderStep2.Location = new System.Drawing.Point(0, 0);
            this._lbHeaderStep2.Name = "_lbHeaderStep2";
            this._lbHeaderStep2.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._lbHeaderStep2.Size = new System.Drawing.Size(692, 40);
            this._lbHeaderStep2.TabIndex = 43;
            this._lbHeaderStep2.Text = "Step 2 of 3: Select from where data should be imported into the invoice.";
            this._lbHeaderStep2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChooseDataSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 419);
            this.Controls.Add(this._wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseDataSourceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Creating invoice";
            this._wizard.ResumeLayout(false);
            this._wpSelectType.ResumeLayout(false);
            this._wpSelectType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cbCustomers)).EndInit();
            this._wpSelectGrouping.ResumeLayout(false);
            this._wpSelectGrouping.PerformLayout();
            this._wpProjectPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ALBEZO.Controls.Wizard.AdvancedWizard _wizard;
        private ALBEZO.Controls.Wizard.WizardPage _wpSelectType;
        private System.Windows.Forms.RadioButton _rbFromProjects;
        private System.Windows.Forms.RadioButton _rbManually;
        private System.Windows.Forms.Label _lbCustomer;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cbCustomers;
        private ALBEZO.Controls.Wizard.WizardPage _wpProjectPage;
        private System.Windows.Forms.Label _lbHeaderStep1;
        private System.Windows.Forms.Label _lbInvoiceToBeCreated;
        private System.Windows.Forms.Label _lbNoteFromProject;
        private System.Windows.Forms.Label _lbNoteManually;
        private System.Windows.Forms.Label _lbHeaderStep2;
        private Controls.DataSourcePanel _panelPrTask;
        private ALBEZO.Controls.Wizard.WizardPage _wpSelectGrouping;
        private Controls.ItemAppearancePane _itemAppearancePane;
        private System.Windows.Forms.Label _lbHeaderStep3;
        #endregion

    }
}
