/*
 * Collects a set of users and a date range on the first page and a target file on the second, then
 * writes each selected user's time logs as CSV rows when Finish is pressed. Load fills the range
 * combo and the user list, and setting the combo's value drives SetFromTo, which writes both date
 * pickers. Finish later reads the list's selection and the pickers. Next refuses the page change
 * until a user is selected and a range is set. Finish checks the file name, writes a header and
 * one row per log, and then closes the form. All state shared between the handlers lives in the
 * controls themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Transactions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using ALBEZO.Common;
using ALBEZO.Controls.Wizard;

using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessObjects;
using ALBEZO.BusinessLogic.Entities;

using ALBEZO.Controls;
using ALBEZO.Reports;
using ALBEZO.Common.Properties;
namespace ALBEZO.Plugins
{
    /// <summary>
    /// This two-page wizard exports the selected users' time logs for a date range to a CSV file
    /// with a fixed ten-column header.
    /// </summary>
    public class ExportWizard : Form
    {
        #region Fields
        /// <summary>
        /// Hosts both pages and raises the Next, Finish and Cancel events that InitializeComponent
        /// wires to the handlers below.
        /// </summary>
        private AdvancedWizard _wizard;
        private Panel panel1;
        private WizardPage wizardPage1;
        private WizardPage wizardPage2;
        private Label _lblSaveAs;
        private Button button1;
        /// <summary>
        /// Holds the output path, either typed in or filled from saveFileDialog1. Finish passes it
        /// unchanged to StreamWriter.
        /// </summary>
        private TextBox _txtFileName;
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Each item's Tag holds the User set by FillUsers, and only the selected items are
        /// exported.
        /// </summary>
        private ListView _lvUsers;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Item values are ReportDateRange members added in Load, with localized display text.
        /// </summary>
        private UltraComboEditor _cmbDateRange;
        /// <summary>
        /// Both pickers are enabled only for SelectedPeriod, yet Finish reads them for every range.
        /// </summary>
        private DateTimePicker _dtpTo;
        private DateTimePicker _dtpFrom;
        private Label _lblTo;
        private Label _lblFrom;
        private Panel panel2;
        private Panel panel3;
        private Label _lblStep;
        private Label _lbSelectUser;
        private UltraGroupBox _gbUsers;
        private Label _lbFileName;
        private Label _lblStep2;
        private UltraGroupBox _gbDateRange;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
        #region .ctors

        public ExportWizard()
        {
            // The controls must exist before Translate walks them and before the captions below
            // are assigned.
            InitializeComponent();

            // Translate runs first so the explicit captions set below take precedence over
            // whatever it assigns.
            Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
            // Replaces the designer caption with the localized text stored under the key Caption.
            this.Text = GetString("Caption");
            _wizard.CancelButtonText = GetString("btnCancel");
            _wizard.BackButtonText = GetString("btnBack");
            _wizard.NextButtonText = GetString("btnNext");
            _wizard.NextButtonText = GetString("btnNext");
            _wizard.FinishButtonText = GetString("btnFinish");

        }

        #endregion

        #region  Help Functions

        /// <summary>
        /// Get a string from Globalizator
        /// </summary>
        /// <param name="name">String name</param>
        /// <returns>String Text</returns>
        static string GetString(string name)
        {
            // Looks keys up in the scope of the ExportWizard type, so every key used in this form
            // belongs to that scope.
            return Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(ExportWizard), name);
        }

        private void FillUsers()
        {
            // Clearing first means a repeated call rebuilds the list instead of adding duplicate
            // users.
            _lvUsers.Items.Clear();
            User user;
            foreach (object o in ObjectsTree.AllUsers.Values)
            {
                // Every entry in AllUsers is cast to User. The Tag keeps that User so the export
                // can read its UserId later.
                user = (User)o;
                // The list has a single headerless column, so only the display name is shown.
                ListViewItem item = _lvUsers.Items.Add(
                user.DisplayName);
                item.Tag = user;
            }
        }


        #endregion
        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExportWizard));
            this._wizard = new ALBEZO.Controls.Wizard.AdvancedWizard();
            this.wizardPage1 = new ALBEZO.Controls.Wizard.WizardPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this._lbSelectUser = new System.Windows.Forms.Label();
            this._lblStep = new System.Windows.Forms.Label();
            this._gbDateRange = new Infragistics.Win.Misc.UltraGroupBox();
            this._cmbDateRange = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblFrom = new System.Windows.Forms.Label();
            this._gbUsers = new Infragistics.Win.Misc.UltraGroupBox();
            this._lvUsers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.wizardPage2 = new ALBEZO.Controls.Wizard.WizardPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this._lblStep2 = new System.Windows.Forms.Label();
            this._lbFileName = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this._txtFileName = new System.Windows.Forms.TextBox();
            this._lblSaveAs = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this._wizard.SuspendLayout();
            this.wizardPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gbDateRange)).BeginInit();
            this._gbDateRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gbUsers)).BeginInit();
            this._gbUsers.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.BackButtonEnabled = false;
            this._wizard.BackButtonText = "< Back";
            this._wizard.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.NoLines;
            this._wizard.CancelButtonText = "&Cancel";
            this._wizard.Controls.Add(this.wizardPage2);
            this._wizard.Controls.Add(this.wizardPage1);
            this._wizard.Controls.Add(this.panel1);
            this._wizard.CurrentPageIsFinishPage = false;
            this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizard.FinishButton = false;
            this._wizard.FinishButtonEnabled = true;
            this._wizard.FinishButtonText = "&Finish";
            this._wizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._wizard.HelpButton = false;
            this._wizard.HelpButtonText = "&Help";
            this._wizard.Location = new System.Drawing.Point(0, 0);
            this._wizard.Name = "_wizard";
            this._wizard.NextButtonEnabled = true;
            this._wizard.NextButtonText = "Next >";
            this._wizard.ProcessKeys = false;
            this._wizard.Size = new System.Drawing.Size(542, 387);
            this._wizard.TabIndex = 0;
            this._wizard.WizardPages.Add(this.wizardPage1);
            this._wizard.WizardPages.Add(this.wizardPage2);
            this._wizard.Next += new ALBEZO.Controls.Wizard.WizardEventHandler(this._wizard_Next);
            this._wizard.Finish += new System.EventHandler(this._wizard_Finish);
            this._wizard.Cancel += new System.EventHandler(this._wizard_Cancel);
            // 
            // wizardPage1
            // 
            this.wizardPage1.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.wizardPage1.Controls.Add(this.panel3);
            this.wizardPage1.Controls.Add(this._gbDateRange);
            this.wizardPage1.Controls.Add(this._gbUsers);
            this.wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage1.Header = false;
            this.wizardPage1.HeaderBackgroundColor = System.Drawing.Color.White;
            this.wizardPage1.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.wizardPage1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizardPage1.HeaderImage")));
            this.wizardPage1.HeaderImageVisible = true;
            this.wizardPage1.HeaderTitle = "Welcome to Advanced Wizard";
            this.wizardPage1.Location = new System.Drawing.Point(200, 0);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.PreviousPage = 0;
            this.wizardPage1.Size = new System.Drawing.Size(342, 347);
            this.wizardPage1.SubTitle = "Your page description goes here";
            this.wizardPage1.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this.wizardPage1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(224,224,224);
            this.panel3.Controls.Add(this._lbSelectUser);
            this.panel3.Controls.Add(this._lblStep);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(342, 40);
            this.panel3.TabIndex = 16;
            // 
            // _lbSelectUser
            // 
            this._lbSelectUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lbSelectUser.BackColor = System.Drawing.Color.FromArgb(224,224,224);
            this._lbSelectUser.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbSelectUser.Location = new System.Drawing.Point(16, 20);
            this._lbSelectUser.Name = "_lbSelectUser";
            this._lbSelectUser.Size = new System.Drawing.Size(342, 20);
            this._lbSelectUser.TabIndex = 17;
            this._lbSelectUser.Text = "Please select Users and Date Range ";
            // 
            // _lblStep
            // 
            this._lblStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblStep.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this._lblStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep.Location = new System.Drawing.Point(16, 0);
            this._lblStep.Name = "_lblStep";
            this._lblStep.Size = new System.Drawing.Size(342, 20);
            this._lblStep.TabIndex = 16;
            this._lblStep.Text = "Step 1 of 2 :";
            this._lblStep.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _gbDateRange
            // 
            this._gbDateRange.Controls.Add(this._cmbDateRange);
            this._gbDateRange.Controls.Add(this._dtpTo);
            this._gbDateRange.Controls.Add(this._dtpFrom);
            this._gbDateRange.Controls.Add(this._lblTo);
            this._gbDateRange.Controls.Add(this._lblFrom);
            this._gbDateRange.Location = new System.Drawing.Point(8, 208);
            this._gbDateRange.Name = "_gbDateRange";
            this._gbDateRange.Size = new System.Drawing.Size(320, 128);
            this._gbDateRange.SupportThemes = false;
            this._gbDateRange.TabIndex = 14;
            this._gbDateRange.Text = "Date Range";
            // 
            // _cmbDateRange
            // 
            this._cmbDateRange.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbDateRange.Location = new System.Drawing.Point(16, 22);
            this._cmbDateRange.Name = "_cmbDateRange";
            this._cmbDateRange.Size = new System.Drawing.Size(184, 22);
            this._cmbDateRange.TabIndex = 10;
            this._cmbDateRange.ValueChanged += new System.EventHandler(this._cmbDateRange_ValueChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.Enabled = false;
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpTo.Location = new System.Drawing.Point(72, 86);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(128, 21);
            this._dtpTo.TabIndex = 9;
            // 
            // _dtpFrom
            // 
            this._dtpFrom.Enabled = false;
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpFrom.Location = new System.Drawing.Point(72, 54);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(128, 21);
            this._dtpFrom.TabIndex = 8;
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblTo.Location = new System.Drawing.Point(16, 86);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(17, 17);
            this._lblTo.TabIndex = 7;
            this._lblTo.Text = "To";
            // 
            // _lblFrom
            // 
            this._lblFrom.AutoSize = true;
            this._lblFrom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblFrom.Location = new System.Drawing.Point(16, 54);
            this._lblFrom.Name = "_lblFrom";
            this._lblFrom.Size = new System.Drawing.Size(30, 17);
            this._lblFrom.TabIndex = 6;
            this._lblFrom.Text = "From";
            // 
            // _gbUsers
            // 
            this._gbUsers.ContentPadding.Bottom = 3;
            this._gbUsers.ContentPadding.Left = 3;
            this._gbUsers.ContentPadding.Right = 3;
            this._gbUsers.ContentPadding.Top = 3;
            this._gbUsers.Controls.Add(this._lvUsers);
            this._gbUsers.Location = new System.Drawing.Point(8, 40);
            this._gbUsers.Name = "_gbUsers";
            this._gbUsers.Size = new System.Drawing.Size(320, 160);
            this._gbUsers.SupportThemes = false;
            this._gbUsers.TabIndex = 13;
            this._gbUsers.Text = "Users";
            // 
            // _lvUsers
            // 
            this._lvUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._lvUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvUsers.FullRowSelect = true;
            this._lvUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._lvUsers.HideSelection = false;
            this._lvUsers.Location = new System.Drawing.Point(6, 20);
            this._lvUsers.Name = "_lvUsers";
            this._lvUsers.Size = new System.Drawing.Size(308, 134);
            this._lvUsers.TabIndex = 1;
            this._lvUsers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 281;
            // 
            // wizardPage2
            // 
            this.wizardPage2.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.wizardPage2.Controls.Add(this.panel2);
            this.wizardPage2.Controls.Add(this.button1);
            this.wizardPage2.Controls.Add(this._txtFileName);
            this.wizardPage2.Controls.Add(this._lblSaveAs);
            this.wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage2.Header = false;
            this.wizardPage2.HeaderBackgroundColor = System.Drawing.Color.White;
            this.wizardPage2.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.wizardPage2.HeaderImage = ((System.Drawing.Image)(resources.GetObject("wizardPage2.HeaderImage")));
            this.wizardPage2.HeaderImageVisible = true;
            this.wizardPage2.HeaderTitle = "Welcome to Advanced Wizard";
            this.wizardPage2.Location = new System.Drawing.Point(200, 0);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.PreviousPage = 0;
            this.wizardPage2.Size = new System.Drawing.Size(342, 347);
            this.wizardPage2.SubTitle = "Your page description goes here";
            this.wizardPage2.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this.wizardPage2.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.panel2.Controls.Add(this._lblStep2);
            this.panel2.Controls.Add(this._lbFileName);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(342, 40);
            this.panel2.TabIndex = 8;
            // 
            // _lblStep2
            // 
            this._lblStep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lblStep2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this._lblStep2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep2.Location = new System.Drawing.Point(16, 0);
            this._lblStep2.Name = "_lblStep2";
            this._lblStep2.Size = new System.Drawing.Size(320, 20);
            this._lblStep2.TabIndex = 9;
            this._lblStep2.Text = "Step 2:";
            this._lblStep2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _lbFileName
            // 
            this._lbFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lbFileName.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this._lbFileName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbFileName.Location = new System.Drawing.Point(16, 20);
            this._lbFileName.Name = "_lbFileName";
            this._lbFileName.Size = new System.Drawing.Size(312, 20);
            this._lbFileName.TabIndex = 8;
            this._lbFileName.Text = "Please, specify file name";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(296, 71);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // _txtFileName
            // 
            this._txtFileName.Location = new System.Drawing.Point(16, 72);
            this._txtFileName.Name = "_txtFileName";
            this._txtFileName.Size = new System.Drawing.Size(264, 21);
            this._txtFileName.TabIndex = 4;
            this._txtFileName.Text = "";
            // 
            // _lblSaveAs
            // 
            this._lblSaveAs.AutoSize = true;
            this._lblSaveAs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._lblSaveAs.Location = new System.Drawing.Point(16, 56);
            this._lblSaveAs.Name = "_lblSaveAs";
            this._lblSaveAs.Size = new System.Drawing.Size(73, 17);
            this._lblSaveAs.TabIndex = 5;
            this._lblSaveAs.Text = "Save file as:";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 347);
            this.panel1.TabIndex = 2;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.CreatePrompt = true;
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.Filter = "CSV files|*.csv";
            // 
            // ExportWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(542, 387);
            this.Controls.Add(this._wizard);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Wizard";
            this.Load += new System.EventHandler(this.ExportWizard_Load);
            this._wizard.ResumeLayout(false);
            this.wizardPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gbDateRange)).EndInit();
            this._gbDateRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gbUsers)).EndInit();
            this._gbUsers.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion 
        #endregion 
        #region Controls2

        /// <summary>
        /// Fires both when the user picks a range and when Load assigns AllDates.
        /// </summary>
        private void _cmbDateRange_ValueChanged(object sender, EventArgs e)
        {
            // The cast below needs a value, so a cleared selection changes nothing.
            if (_cmbDateRange.Value == null) return;
            // Value is an object holding the boxed enum, so Equals compares the value rather than
            // the reference.
            if (_cmbDateRange.Value.Equals(ReportDateRange.SelectedPeriod))
            {
                // Only a custom period lets the user edit the dates by hand.
                _dtpFrom.Enabled = true;
                _dtpTo.Enabled = true;
            }                
            else
            {
                _dtpFrom.Enabled = false;
                _dtpTo.Enabled = false;
            }
            // The pickers are reseeded even for SelectedPeriod, so choosing it again replaces any
            // dates the user typed.
            SetFromTo((ReportDateRange)_cmbDateRange.Value);           
        }
        /// <summary>
        /// This fills both pickers for the chosen preset. Yesterday and the default give a
        /// single-day span.
        /// </summary>
        private void SetFromTo(ReportDateRange range)
        {
            // Every branch, including default, assigns both values before they reach the pickers.
            DateTime start, end;
            // Yesterday sets both ends to the same midnight, so how much of that day is covered
            // depends on how DatePeriod treats the end.
            DateTime now = DateUtilities.GetStartOfDay(DateTime.Today);

            switch (range)
            {
                // The span comes from the earliest and latest entry dates that TimeEntryService
                // reports.
                case ReportDateRange.AllDates:
                    start = TimeEntryService.GetMinEntryDate();
                    end = TimeEntryService.GetMaxEntryDate();
                    break;
                // This seeds the now-enabled pickers with the full span of logged entries, as a
                // starting point for the user to narrow.
                case ReportDateRange.SelectedPeriod:
                    start = TimeEntryService.GetMinEntryDate();
                    end = TimeEntryService.GetMaxEntryDate();
                    break;
                case ReportDateRange.Yesterday:
                    start = now.AddDays(-1);
                    end = now.AddDays(-1);
                    break;
                case ReportDateRange.ThisWeek:
                    start = DateUtilities.GetStartOfCurrentWeek();
                    end = DateUtilities.GetEndOfCurrentWeek();

                    // With a Monday week start, both ends move one day later (six days earlier on
                    // a Sunday) than the DateUtilities result, so the span stays seven days long.
                    if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        // If the start from DateUtilities is day d, a Wednesday gives d+1 and a
                        // Sunday gives d-6.
                        int shift = now.DayOfWeek == DayOfWeek.Sunday ? -6 : 1;
                        start = start.AddDays(shift);
                        end = end.AddDays(shift);
                    }
                    break;
                case ReportDateRange.LastWeek:
                    start = DateUtilities.GetStartOfLastWeek();
                    end = DateUtilities.GetEndOfLastWeek();

                    // Unlike ThisWeek, there is no Sunday case here, so a Monday week start always
                    // moves both ends one day later.
                    if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        start = start.AddDays(1);
                        end = end.AddDays(1);
                    }
                    break;
                // Month and year ranges come straight from DateUtilities and ignore the week-start
                // setting.
                case ReportDateRange.ThisMonth:
                    start = DateUtilities.GetStartOfCurrentMonth();
                    end = DateUtilities.GetEndOfCurrentMonth();
                    break;
                case ReportDateRange.LastMonth:
                    start = DateUtilities.GetStartOfLastMonth();
                    end = DateUtilities.GetEndOfLastMonth();
                    break;
                case ReportDateRange.ThisYear:
                    start = DateUtilities.GetStartOfCurrentYear();
                    end = DateUtilities.GetEndOfCurrentYear();
                    break;
                case ReportDateRange.LastYear:
                    start = DateUtilities.GetStartOfLastYear();
                    end = DateUtilities.GetEndOfLastYear();
                    break;
                // Any range value not listed falls back to today for both ends.
                default:
                    start = DateTime.Today;
                    end = DateTime.Today;
                    break;
            }
            // Setting a picker's Value outside its MinDate to MaxDate range throws. The two ends
            // are assigned without checking that start precedes end.
            _dtpFrom.Value = start;
            _dtpTo.Value = end;
        }
        /// <summary>
        /// Runs when the user presses Finish on the file page.
        /// </summary>
        private void _wizard_Finish(object sender, EventArgs e)
        {
            // A null, empty or whitespace-only name keeps the wizard open on the file page.
            if (_txtFileName.Text == null || _txtFileName.Text.Equals(string.Empty) || _txtFileName.Text.TrimEnd().TrimStart().Equals(string.Empty))
            {
                MessageBox.Show(GetString("selectFile"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
                

            // A failure in opening, querying or writing is caught below, and the form still
            // closes.
            try
            {
                // false overwrites any existing file rather than appending. Encoding.Default
                // writes in the machine's ANSI code page, so non-ASCII names depend on the system
                // locale.
                StreamWriter sw = new StreamWriter(_txtFileName.Text, false, Encoding.Default);
                // The ten header names must stay in the same order as the ten values written for
                // each log below.
                sw.WriteLine("User,Customer,Project,Task,Description,EntryDate,From,To,Duration,Billable");
                // The scope is disposed without Complete, so anything that enlists in it is rolled
                // back rather than committed.
                TransactionScope tran = new TransactionScope();

                // The finally block releases the transaction scope even when a query or a write
                // throws.
                try
                {
                    
                    // Only rows selected in the list are exported, with one query per user. Rows
                    // are grouped by user in selection order.
                    foreach (ListViewItem selUser in _lvUsers.SelectedItems)
                    {
                        // The pickers are read even when disabled, because SetFromTo has already
                        // filled them for every preset range.
                        List<TimeLogInfo> logs = TimeEntryService.GetTimeLogsInfo(
                            new DatePeriod(_dtpFrom.Value, _dtpTo.Value),
                            ((ALBEZO.BusinessLogic.Entities.User)selUser.Tag).UserId, MainSettings.Default.IsCompletedShown);
                        // Each log becomes one line, written field by field with a trailing comma
                        // until the last.
                        foreach (TimeLogInfo toExport in logs)
                        {
                            // Text fields are wrapped in quotes with inner quotes doubled, and
                            // CR/LF become spaces so each entry stays on one row. For example, 12"
                            // pipe becomes "12"" pipe".
                            sw.Write(string.Format("\"{0}\",", toExport.UserName.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));                           
                            // The customer name is found by looking up CustomerId in
                            // ObjectsTree.Customers. That entry must exist, or the lookup or the
                            // cast fails and the catch below reports it.
                            sw.Write(string.Format("\"{0}\",", ((Customer)ObjectsTree.Customers[toExport.CustomerId]).CompanyName.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));                            
                            // The project is reached through the task's ProjectID, so both the
                            // task and its project must be present in ObjectsTree.
                            BusinessLogic.Entities.Task task = (BusinessLogic.Entities.Task)ObjectsTree.AllTasks[toExport.TimeLog.TaskID];
                            sw.Write(string.Format("\"{0}\",", ((Project)ObjectsTree.AllProjects[task.ProjectID]).Name.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            sw.Write(string.Format("\"{0}\",", toExport.TaskName.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            sw.Write(string.Format("\"{0}\",", toExport.TimeLog.Description.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            // The date is written unquoted, in the current culture's short date
                            // format.
                            sw.Write(string.Format("{0},", toExport.TimeLog.EntryDate.ToShortDateString().Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            // From and To may be DBNull or null. The bare comma keeps the row at
                            // ten columns so later fields don't shift left.
                            if (toExport.TimeLog.From != DBNull.Value && toExport.TimeLog.From != null)
                                sw.Write(string.Format("{0},", ((DateTime)toExport.TimeLog.From).ToShortTimeString().Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            else
                                sw.Write(",");
                            // To follows the same DBNull or null rule as From.
                            if(toExport.TimeLog.To != DBNull.Value && toExport.TimeLog.To != null)
                                sw.Write(string.Format("{0},", ((DateTime)toExport.TimeLog.To).ToShortTimeString().Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            else 
                                sw.Write(",");
                            // The duration is written as HH:mm, so one and a half hours appears as
                            // 01:30.
                            sw.Write(string.Format("{0},", toExport.TimeLog.Duration.ToString("HH:mm").Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                            // The last field uses WriteLine, which ends the row without a trailing
                            // comma.
                            sw.WriteLine(string.Format("{0}", toExport.TimeLog.IsBillable.ToString().Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", " ")));
                        }
                    }                    
                }

                finally
                {
                    // Disposing the scope here ends it before the writer is closed.
                    tran.Dispose();
                }
                // Closing flushes the buffered rows and releases the file. This line runs only if
                // every row was written without an exception.
                sw.Close();
            }
            catch (Exception ex)
            {
                // Only the exception text is shown, with no caption or icon.
                MessageBox.Show(ex.Message);
            }
            // The wizard closes after either success or an error. A failure is only reported
            // through the message above.
            this.Close();
        }
        /// <summary>
        /// Fills the form's data when it is first shown.
        /// </summary>
        private void ExportWizard_Load(object sender, EventArgs e)
        {
            // Clearing keeps the nine ranges from being listed twice if Load runs again.
            _cmbDateRange.Items.Clear();
            _cmbDateRange.Items.Add(ReportDateRange.AllDates, GetString("CbIndexAllDates"));
            _cmbDateRange.Items.Add(ReportDateRange.SelectedPeriod, GetString("CbIndexSelectedPeriod"));
            _cmbDateRange.Items.Add(ReportDateRange.Yesterday, GetString("CbIndexYesterday"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisWeek, GetString("CbIndexThisWeek"));
            _cmbDateRange.Items.Add(ReportDateRange.LastWeek, GetString("CbIndexLastWeek"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisMonth, GetString("CbIndexThisMonth"));
            _cmbDateRange.Items.Add(ReportDateRange.LastMonth, GetString("CbIndexLastMonth"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisYear, GetString("CbIndexThisYear"));
            _cmbDateRange.Items.Add(ReportDateRange.LastYear, GetString("CbIndexLastyear"));
            // The items must exist before this line. Setting Value raises ValueChanged, which
            // fills the pickers with the all-dates span.
            _cmbDateRange.Value = ReportDateRange.AllDates;
            // Users are listed after the range is set, and no user is selected initially.
            FillUsers();
        }

        /// <summary>
        /// Both checks always run, so two messages can appear in turn. Either failure alone blocks
        /// the page change.
        /// </summary>
        private void _wizard_Next(object sender, WizardEventArgs e)
        {
            // An empty selection would export nothing, so the page change is refused.
            if (_lvUsers.SelectedItems.Count == 0)
            {
                MessageBox.Show(GetString("selectUser"), ApplicationInfo.ALBEZO,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.AllowPageChange = false;
            }
            // Load assigns AllDates, so this case arises only if the value has been cleared
            // afterwards.
            if (_cmbDateRange.Value == null)
            {
                MessageBox.Show(GetString("selectDate"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.AllowPageChange = false;
            }
        }

        /// <summary>
        /// Opens the save dialog set up for csv files with a csv default extension.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // CreatePrompt asks before a file that doesn't exist yet is created. Cancelling the
            // dialog leaves the text box as it was.
            if(saveFileDialog1.ShowDialog() == DialogResult.OK)
                _txtFileName.Text = saveFileDialog1.FileName;
        }

        /// <summary>
        /// Answering No keeps the wizard open with its selections intact.
        /// </summary>
        private void _wizard_Cancel(object sender, EventArgs e)
        {
            // Only a Yes answer closes the form.
            if (MessageBox.Show(GetString("Quit"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation) == DialogResult.Yes)
                Close();
        }
        #endregion

    }
}
