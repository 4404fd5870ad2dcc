/*
 * A four-page Windows Forms wizard that creates or edits a report definition, saves it as an XML
 * metadata file in the working folder's reports directory, and then generates the report and shows
 * it. Leaving page 1 fills the customer, project and task tree and copies the date range and
 * checked users into the report. Leaving page 2 copies the checked tree nodes into the report and
 * sets up page 3 with the grouping or billing fields for that report kind. Page 4 takes the name,
 * and Finish saves and opens the report. The `_report` field is the shared state: the report-type
 * radio handlers replace it with a fresh instance, and the other control handlers write directly
 * into it. `_isInitialization` silences those handlers while code sets controls itself, so it has
 * to be raised before such assignments and cleared after them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Policy;
using System.Security.Permissions;
using System.Data;
using Infragistics;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using ALBEZO.Reports;
using ALBEZO.Reports.Wizard;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Localization;
using ALBEZO.GUI;
using ALBEZO.Modules;

namespace ALBEZO.Modules
{
    public class ReportsWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// True only when the form was built from an existing report. It lets Finish overwrite that
        /// report's own file without asking, and it lets RestoreSelectedPeriod put back a stored
        /// custom period.
        /// </summary>
        private bool isEditing;
        /// <summary>
        /// The edited report's file name. Finish compares it with the typed name to decide whether
        /// an existing file needs confirmation before it is overwritten.
        /// </summary>
        private string _originalFileName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DateTimePicker _dtpTo;
        private System.Windows.Forms.DateTimePicker _dtpFrom;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox _groupPage3;
        private System.Windows.Forms.GroupBox _groupBilling;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox _txtReportName;
        private AdvancedWizard _wizard;
        private System.Windows.Forms.RadioButton _rbPage31;
        private System.Windows.Forms.RadioButton _rbPage32;
        private System.Windows.Forms.RadioButton _rbPage33;
        private System.Windows.Forms.TextBox _txtInvoiceNumber;
        private System.Windows.Forms.TextBox _txtTerms;
        private ALBEZO.Reports.Wizard.WizardPage _wizardPage3;
        private ALBEZO.Reports.Wizard.WizardPage _wizardPage2;
        private ALBEZO.Reports.Wizard.WizardPage _wizardPage1;
        private ALBEZO.Reports.Wizard.WizardPage _wizardPage4;
        private System.Windows.Forms.NumericUpDown _nudTax;
        private System.Windows.Forms.CheckBox _cbxIncludeTimeEntryDesc;
        private System.Windows.Forms.RadioButton _rbDTReport;
        private System.Windows.Forms.RadioButton _rbSTReport;
        private System.Windows.Forms.RadioButton _rbDI;
        private System.Windows.Forms.RadioButton _rbSI;
        private System.Windows.Forms.Label _lblFrom;
        private System.Windows.Forms.Label _lblTo;
        private System.Windows.Forms.Label _lblStep;
        private System.Windows.Forms.Label _lblSaveAs;
        private System.Windows.Forms.Label _lblStep4;
        public System.Windows.Forms.Label _lblStep3;
        private System.Windows.Forms.GroupBox _gbDateRange;
        private System.Windows.Forms.GroupBox _gbReportType;
        private TreeViewStrategy _treeAllInfo;
		private Label _lblInvoiceN;
		private Label _lblTax;
		private Label _lblTerms;
		private Label _lbStep2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbDateRange;
        private GroupBox gbUsers;
        private CheckedListBox _clbUsers;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The report being built. It starts as a summary timesheet, is replaced whenever another
        /// report-type radio is checked, and is reset after Finish.
        /// </summary>
        private Report _report = ReportFactory.Create(typeof(SummaryTimesheetReport));
        private Config _config = Config.Instance;
        /// <summary>
        /// Maps each label shown in _clbUsers to a user id, with the "All" label mapped to 0.
        /// OnNextClicked looks up the checked labels here to build AllowedUsers.
        /// </summary>
        private Hashtable users = new Hashtable();
        /// <summary>
        /// While true, the report-type, date-picker and grouping handlers return at once, so
        /// setting those controls from code neither replaces _report nor triggers validation.
        /// </summary>
        private bool _isInitialization = false;


        /// <summary>
        /// Builds the wizard for a new summary timesheet report. The user list is pre-checked with
        /// the current user.
        /// </summary>
        public ReportsWizard()
        {
            InitializeComponent();
            // The users group is hidden, but its list is still filled, and its checked items still
            // become AllowedUsers when page 1 is left.
            this.gbUsers.Visible = false;
            GlobalizatorRegisrty.Globalizator.Translate(this);
            ArrayList all = SecurityHelper.Users();
            _clbUsers.Items.Clear();
            users.Clear();
            // The "All" entry is added first with id 0. It is checked below only if the current
            // user's id is 0.
            users.Add(GetString("All"), 0);
            foreach (User user in all)
            {
                // Display names are the Hashtable keys, so a repeated display name gets the user
                // id appended to keep the key unique.
                string name = user.DisplayName;
                if (users.ContainsKey(name))
                    name += " (" + user.UserId + ")";
                users.Add(name, user.UserId);
            }
            // Hashtable key order is not insertion order, but the list is sorted (set in the
            // designer), so the labels appear alphabetically whatever the enumeration order.
            foreach (string s in users.Keys)
            {
                bool isChecked = NavigationHelper.CurrentUser.UserId == (int)users[s];
                _clbUsers.Items.Add(s, isChecked);

            }
            // ReportsWizard_Load clears the combo, refills it and sets this value again, so the
            // picker dates are finally set there.
            _cmbDateRange.Value = ReportDateRange.AllDates;


            _config = Config.Instance;
        	// Page 1's VisibleChanged handler copies FileName into the name box, so a new report
        	// shows this text as its proposed name.
        	_report.FileName = "New Report";
            isEditing = false;
			_wizard.CancelButtonText = GetString( "btnCancel" );
			_wizard.BackButtonText = GetString( "btnBack" );
			_wizard.NextButtonText = GetString( "btnNext" );
			_wizard.NextButtonText = GetString( "btnNext" );
			_wizard.FinishButtonText = GetString( "btnFinish" );
        }

        /// <summary>
        /// Builds the wizard for editing an existing report. The controls are loaded from it, and
        /// the user list is checked from its AllowedUsers ids.
        /// </summary>
        public ReportsWizard(Report report)
        {
            InitializeComponent();
            this.gbUsers.Visible = false;

            _config = Config.Instance;
            _txtReportName.Text = "";
            // The flag keeps the radio handlers from replacing the passed report with blank
            // instances. It also stops the picker handlers from running the From/To check while
            // the stored values go in one at a time.
            _isInitialization = true;
            _rbSTReport.Checked = report is SummaryTimesheetReport;
            _rbDTReport.Checked = report is DetailedTimesheetReport;
            _rbSI.Checked = report is SummaryInvoice;
            _rbDI.Checked = report is DetailedInvoice;
            _cmbDateRange.Value = report.DateRange;
            _dtpFrom.Value = report.From;
            _dtpTo.Value = report.To; ;
            // _report is assigned only after the radios are set, so it is the passed instance that
            // survives.
            _report = report;
            _isInitialization = false;

            isEditing = true;
            _originalFileName = report.FileName;

            ArrayList all = SecurityHelper.Users();
            _clbUsers.Items.Clear();
            users.Clear();
            users.Add(" All", 0);

            foreach (User user in all)
            {
                string name = user.DisplayName;
                if (users.ContainsKey(name))
                    name += " (" + user.UserId + ")";
                users.Add(name, user.UserId);
            }
            // AllowedUsers is the comma list written by OnNextClicked, such as "0,7,". The empty
            // piece after the trailing comma fails Convert.ToInt32, and the catch skips it.
            string allowedUsers = report.AllowedUsers;

            {
                {
                    string[] res;
                    res = allowedUsers.Split(new char[] { ',' });
                    bool isChecked;
                    // A label is checked when any stored id equals its user id. For example,
                    // "3,7," checks the users with ids 3 and 7 and leaves "All" (id 0) unchecked.
                    foreach (string s in users.Keys)
                    {
                        isChecked = false;
                        foreach (string id in res)
                        {
                            try
                            {
                                if (Convert.ToInt32(id) == (int)users[s])
                                {
                                    isChecked = true;
                                    break;
                                }
                            }
                            catch { }
                        }
                        _clbUsers.Items.Add(s, isChecked);
                    }
                }
            }
        }


        private void updateUsers(string users, CheckedListBox cblUsers)
        {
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

		/// <summary>
		/// Looks up a localized string by this form's type and a resource name. All messages,
		/// labels and combo texts in the wizard come through here.
		/// </summary>
		private static string GetString(string name) 
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(ReportsWizard), name);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportsWizard));
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            this._wizard = new ALBEZO.Reports.Wizard.AdvancedWizard();
            this._wizardPage1 = new ALBEZO.Reports.Wizard.WizardPage();
            this.gbUsers = new System.Windows.Forms.GroupBox();
            this._clbUsers = new System.Windows.Forms.CheckedListBox();
            this._gbDateRange = new System.Windows.Forms.GroupBox();
            this._cmbDateRange = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblFrom = new System.Windows.Forms.Label();
            this._gbReportType = new System.Windows.Forms.GroupBox();
            this._rbDI = new System.Windows.Forms.RadioButton();
            this._rbSI = new System.Windows.Forms.RadioButton();
            this._rbDTReport = new System.Windows.Forms.RadioButton();
            this._rbSTReport = new System.Windows.Forms.RadioButton();
            this._lblStep = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._wizardPage3 = new ALBEZO.Reports.Wizard.WizardPage();
            this._groupBilling = new System.Windows.Forms.GroupBox();
            this._txtTerms = new System.Windows.Forms.TextBox();
            this._lblTerms = new System.Windows.Forms.Label();
            this._lblTax = new System.Windows.Forms.Label();
            this._nudTax = new System.Windows.Forms.NumericUpDown();
            this._txtInvoiceNumber = new System.Windows.Forms.TextBox();
            this._lblInvoiceN = new System.Windows.Forms.Label();
            this._groupPage3 = new System.Windows.Forms.GroupBox();
            this._rbPage33 = new System.Windows.Forms.RadioButton();
            this._rbPage32 = new System.Windows.Forms.RadioButton();
            this._rbPage31 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this._lblStep3 = new System.Windows.Forms.Label();
            this._cbxIncludeTimeEntryDesc = new System.Windows.Forms.CheckBox();
            this._wizardPage2 = new ALBEZO.Reports.Wizard.WizardPage();
            this._lbStep2 = new System.Windows.Forms.Label();
            this._treeAllInfo = new ALBEZO.Common.GUI.TreeViewStrategy();
            this.panel2 = new System.Windows.Forms.Panel();
            this._wizardPage4 = new ALBEZO.Reports.Wizard.WizardPage();
            this._txtReportName = new System.Windows.Forms.TextBox();
            this._lblSaveAs = new System.Windows.Forms.Label();
            this._lblStep4 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this._wizard.SuspendLayout();
            this._wizardPage1.SuspendLayout();
            this.gbUsers.SuspendLayout();
            this._gbDateRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).BeginInit();
            this._gbReportType.SuspendLayout();
            this._wizardPage3.SuspendLayout();
            this._groupBilling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTax)).BeginInit();
            this._groupPage3.SuspendLayout();
            this._wizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._treeAllInfo)).BeginInit();
            this._wizardPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.BackButtonEnabled = false;
            this._wizard.BackButtonText = "< Back";
            this._wizard.ButtonLayout = ALBEZO.Reports.Wizard.ButtonLayoutKind.Windows;
            this._wizard.CancelButtonText = "&Cancel";
            this._wizard.Controls.Add(this._wizardPage1);
            this._wizard.Controls.Add(this._wizardPage3);
            this._wizard.Controls.Add(this._wizardPage2);
            this._wizard.Controls.Add(this._wizardPage4);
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
            this._wizard.Size = new System.Drawing.Size(544, 389);
            this._wizard.TabIndex = 0;
            this._wizard.WizardPages.Add(this._wizardPage1);
            this._wizard.WizardPages.Add(this._wizardPage2);
            this._wizard.WizardPages.Add(this._wizardPage3);
            this._wizard.WizardPages.Add(this._wizardPage4);
            this._wizard.Next += new ALBEZO.Reports.Wizard.WizardEventHandler(this.OnNextClicked);
            this._wizard.Finish += new System.EventHandler(this.OnFinishClicked);
            this._wizard.Cancel += new System.EventHandler(this.OnCancelClicked);
            // 
            // _wizardPage1
            // 
            this._wizardPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wizardPage1.Controls.Add(this.gbUsers);
            this._wizardPage1.Controls.Add(this._gbDateRange);
            this._wizardPage1.Controls.Add(this._gbReportType);
            this._wizardPage1.Controls.Add(this._lblStep);
            this._wizardPage1.Controls.Add(this.panel1);
            this._wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage1.Header = false;
            this._wizardPage1.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage1.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage1.HeaderImage")));
            this._wizardPage1.HeaderImageVisible = true;
            this._wizardPage1.HeaderTitle = "";
            this._wizardPage1.Location = new System.Drawing.Point(0, 0);
            this._wizardPage1.Name = "_wizardPage1";
            this._wizardPage1.PreviousPage = 0;
            this._wizardPage1.Size = new System.Drawing.Size(544, 349);
            this._wizardPage1.SubTitle = "";
            this._wizardPage1.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage1.TabIndex = 1;
            this._wizardPage1.TabStop = true;
            this._wizardPage1.VisibleChanged += new System.EventHandler(this._wizardPage1_VisibleChanged);
            // 
            // gbUsers
            // 
            this.gbUsers.Controls.Add(this._clbUsers);
            this.gbUsers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbUsers.ForeColor = System.Drawing.SystemColors.Desktop;
            this.gbUsers.Location = new System.Drawing.Point(256, 272);
            this.gbUsers.Name = "gbUsers";
            this.gbUsers.Size = new System.Drawing.Size(232, 64);
            this.gbUsers.TabIndex = 11;
            this.gbUsers.TabStop = false;
            this.gbUsers.Text = "Users";
            // 
            // _clbUsers
            // 
            this._clbUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._clbUsers.Location = new System.Drawing.Point(3, 17);
            this._clbUsers.Name = "_clbUsers";
            this._clbUsers.Size = new System.Drawing.Size(226, 36);
            this._clbUsers.Sorted = true;
            this._clbUsers.TabIndex = 0;
            // 
            // _gbDateRange
            // 
            this._gbDateRange.Controls.Add(this._cmbDateRange);
            this._gbDateRange.Controls.Add(this._dtpTo);
            this._gbDateRange.Controls.Add(this._dtpFrom);
            this._gbDateRange.Controls.Add(this._lblTo);
            this._gbDateRange.Controls.Add(this._lblFrom);
            this._gbDateRange.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbDateRange.ForeColor = System.Drawing.SystemColors.Desktop;
            this._gbDateRange.Location = new System.Drawing.Point(256, 168);
            this._gbDateRange.Name = "_gbDateRange";
            this._gbDateRange.Size = new System.Drawing.Size(232, 104);
            this._gbDateRange.TabIndex = 10;
            this._gbDateRange.TabStop = false;
            this._gbDateRange.Text = "Date Range";
            // 
            // _cmbDateRange
            // 
            this._cmbDateRange.Location = new System.Drawing.Point(16, 24);
            this._cmbDateRange.Name = "_cmbDateRange";
            this._cmbDateRange.Size = new System.Drawing.Size(208, 22);
            this._cmbDateRange.TabIndex = 5;
            this._cmbDateRange.ValueChanged += new System.EventHandler(this.OnDateRangeChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.CustomFormat = "dd/MM/yy";
            this._dtpTo.Enabled = false;
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpTo.Location = new System.Drawing.Point(72, 72);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(152, 21);
            this._dtpTo.TabIndex = 4;
            this._dtpTo.ValueChanged += new System.EventHandler(this.OnTimeToChanged);
            // 
            // _dtpFrom
            // 
            this._dtpFrom.CustomFormat = "dd/MM/yy";
            this._dtpFrom.Enabled = false;
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtpFrom.Location = new System.Drawing.Point(72, 48);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(152, 21);
            this._dtpFrom.TabIndex = 3;
            this._dtpFrom.ValueChanged += new System.EventHandler(this.OnTimeFromChanged);
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblTo.Location = new System.Drawing.Point(16, 72);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(18, 17);
            this._lblTo.TabIndex = 2;
            this._lblTo.Text = "To";
            // 
            // _lblFrom
            // 
            this._lblFrom.AutoSize = true;
            this._lblFrom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblFrom.Location = new System.Drawing.Point(16, 48);
            this._lblFrom.Name = "_lblFrom";
            this._lblFrom.Size = new System.Drawing.Size(33, 17);
            this._lblFrom.TabIndex = 1;
            this._lblFrom.Text = "From";
            // 
            // _gbReportType
            // 
            this._gbReportType.Controls.Add(this._rbDI);
            this._gbReportType.Controls.Add(this._rbSI);
            this._gbReportType.Controls.Add(this._rbDTReport);
            this._gbReportType.Controls.Add(this._rbSTReport);
            this._gbReportType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbReportType.ForeColor = System.Drawing.SystemColors.Desktop;
            this._gbReportType.Location = new System.Drawing.Point(256, 40);
            this._gbReportType.Name = "_gbReportType";
            this._gbReportType.Size = new System.Drawing.Size(232, 128);
            this._gbReportType.TabIndex = 9;
            this._gbReportType.TabStop = false;
            this._gbReportType.Text = "Report Type";
            // 
            // _rbDI
            // 
            this._rbDI.Dock = System.Windows.Forms.DockStyle.Top;
            this._rbDI.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbDI.Location = new System.Drawing.Point(3, 89);
            this._rbDI.Name = "_rbDI";
            this._rbDI.Size = new System.Drawing.Size(226, 24);
            this._rbDI.TabIndex = 3;
            this._rbDI.Text = "Detailed Invoice";
            this._rbDI.CheckedChanged += new System.EventHandler(this.OnDetailedInvoiceChanged);
            // 
            // _rbSI
            // 
            this._rbSI.Dock = System.Windows.Forms.DockStyle.Top;
            this._rbSI.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbSI.Location = new System.Drawing.Point(3, 65);
            this._rbSI.Name = "_rbSI";
            this._rbSI.Size = new System.Drawing.Size(226, 24);
            this._rbSI.TabIndex = 2;
            this._rbSI.Text = "Summary Invoice";
            this._rbSI.CheckedChanged += new System.EventHandler(this.OnSummaryInvoiceChanged);
            // 
            // _rbDTReport
            // 
            this._rbDTReport.Dock = System.Windows.Forms.DockStyle.Top;
            this._rbDTReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbDTReport.Location = new System.Drawing.Point(3, 41);
            this._rbDTReport.Name = "_rbDTReport";
            this._rbDTReport.Size = new System.Drawing.Size(226, 24);
            this._rbDTReport.TabIndex = 1;
            this._rbDTReport.Text = "Detailed Timesheet Report";
            this._rbDTReport.CheckedChanged += new System.EventHandler(this.OnDetailedTimeSheetReportChanged);
            // 
            // _rbSTReport
            // 
            this._rbSTReport.Checked = true;
            this._rbSTReport.Dock = System.Windows.Forms.DockStyle.Top;
            this._rbSTReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbSTReport.Location = new System.Drawing.Point(3, 17);
            this._rbSTReport.Name = "_rbSTReport";
            this._rbSTReport.Size = new System.Drawing.Size(226, 24);
            this._rbSTReport.TabIndex = 0;
            this._rbSTReport.TabStop = true;
            this._rbSTReport.Text = "Summary Timesheet Report";
            this._rbSTReport.CheckedChanged += new System.EventHandler(this.OnSummaryTimeSheetReportChanged);
            // 
            // _lblStep
            // 
            this._lblStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lblStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep.Location = new System.Drawing.Point(200, 0);
            this._lblStep.Name = "_lblStep";
            this._lblStep.Size = new System.Drawing.Size(344, 40);
            this._lblStep.TabIndex = 8;
            this._lblStep.Text = "Step 1 of 4 :  Please select Report Type and Date Range ";
            this._lblStep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 349);
            this.panel1.TabIndex = 1;
            // 
            // _wizardPage3
            // 
            this._wizardPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wizardPage3.Controls.Add(this._groupBilling);
            this._wizardPage3.Controls.Add(this._groupPage3);
            this._wizardPage3.Controls.Add(this.panel3);
            this._wizardPage3.Controls.Add(this._lblStep3);
            this._wizardPage3.Controls.Add(this._cbxIncludeTimeEntryDesc);
            this._wizardPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage3.Header = false;
            this._wizardPage3.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage3.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage3.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage3.HeaderImage")));
            this._wizardPage3.HeaderImageVisible = true;
            this._wizardPage3.HeaderTitle = "";
            this._wizardPage3.Location = new System.Drawing.Point(0, 0);
            this._wizardPage3.Name = "_wizardPage3";
            this._wizardPage3.PreviousPage = 0;
            this._wizardPage3.Size = new System.Drawing.Size(544, 349);
            this._wizardPage3.SubTitle = "";
            this._wizardPage3.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage3.TabIndex = 3;
            this._wizardPage3.Paint += new System.Windows.Forms.PaintEventHandler(this._wizardPage3_Paint);
            // 
            // _groupBilling
            // 
            this._groupBilling.Controls.Add(this._txtTerms);
            this._groupBilling.Controls.Add(this._lblTerms);
            this._groupBilling.Controls.Add(this._lblTax);
            this._groupBilling.Controls.Add(this._nudTax);
            this._groupBilling.Controls.Add(this._txtInvoiceNumber);
            this._groupBilling.Controls.Add(this._lblInvoiceN);
            this._groupBilling.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._groupBilling.Location = new System.Drawing.Point(232, 208);
            this._groupBilling.Name = "_groupBilling";
            this._groupBilling.Size = new System.Drawing.Size(200, 128);
            this._groupBilling.TabIndex = 3;
            this._groupBilling.TabStop = false;
            this._groupBilling.Text = "Billing settings";
            // 
            // _txtTerms
            // 
            this._txtTerms.Location = new System.Drawing.Point(88, 96);
            this._txtTerms.Name = "_txtTerms";
            this._txtTerms.TabIndex = 5;
            this._txtTerms.Text = "";
            this._txtTerms.TextChanged += new System.EventHandler(this._txtTerms_TextChanged);
            // 
            // _lblTerms
            // 
            this._lblTerms.AutoSize = true;
            this._lblTerms.Location = new System.Drawing.Point(8, 96);
            this._lblTerms.Name = "_lblTerms";
            this._lblTerms.Size = new System.Drawing.Size(35, 17);
            this._lblTerms.TabIndex = 4;
            this._lblTerms.Text = "Terms";
            // 
            // _lblTax
            // 
            this._lblTax.AutoSize = true;
            this._lblTax.Location = new System.Drawing.Point(8, 64);
            this._lblTax.Name = "_lblTax";
            this._lblTax.Size = new System.Drawing.Size(71, 17);
            this._lblTax.TabIndex = 3;
            this._lblTax.Text = "Apply Tax, %";
            // 
            // _nudTax
            // 
            this._nudTax.DecimalPlaces = 2;
            this._nudTax.Location = new System.Drawing.Point(88, 64);
            this._nudTax.Name = "_nudTax";
            this._nudTax.Size = new System.Drawing.Size(56, 21);
            this._nudTax.TabIndex = 4;
            this._nudTax.ValueChanged += new System.EventHandler(this._nudTax_ValueChanged);
            // 
            // _txtInvoiceNumber
            // 
            this._txtInvoiceNumber.Location = new System.Drawing.Point(88, 32);
            this._txtInvoiceNumber.Name = "_txtInvoiceNumber";
            this._txtInvoiceNumber.TabIndex = 3;
            this._txtInvoiceNumber.Text = "";
            this._txtInvoiceNumber.TextChanged += new System.EventHandler(this._txtInvoiceNumber_TextChanged);
            // 
            // _lblInvoiceN
            // 
            this._lblInvoiceN.AutoSize = true;
            this._lblInvoiceN.Location = new System.Drawing.Point(8, 32);
            this._lblInvoiceN.Name = "_lblInvoiceN";
            this._lblInvoiceN.Size = new System.Drawing.Size(52, 17);
            this._lblInvoiceN.TabIndex = 0;
            this._lblInvoiceN.Text = "Invoice #";
            // 
            // _groupPage3
            // 
            this._groupPage3.Controls.Add(this._rbPage33);
            this._groupPage3.Controls.Add(this._rbPage32);
            this._groupPage3.Controls.Add(this._rbPage31);
            this._groupPage3.Location = new System.Drawing.Point(224, 64);
            this._groupPage3.Name = "_groupPage3";
            this._groupPage3.Size = new System.Drawing.Size(208, 120);
            this._groupPage3.TabIndex = 3;
            this._groupPage3.TabStop = false;
            this._groupPage3.Text = "Group by";
            // 
            // _rbPage33
            // 
            this._rbPage33.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage33.Location = new System.Drawing.Point(8, 88);
            this._rbPage33.Name = "_rbPage33";
            this._rbPage33.Size = new System.Drawing.Size(144, 24);
            this._rbPage33.TabIndex = 2;
            this._rbPage33.Text = "Day";
            this._rbPage33.CheckedChanged += new System.EventHandler(this.OnButton3GroupChecked);
            // 
            // _rbPage32
            // 
            this._rbPage32.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage32.Location = new System.Drawing.Point(8, 56);
            this._rbPage32.Name = "_rbPage32";
            this._rbPage32.Size = new System.Drawing.Size(144, 24);
            this._rbPage32.TabIndex = 1;
            this._rbPage32.Text = "Category";
            this._rbPage32.CheckedChanged += new System.EventHandler(this.OnButton2GroupChecked);
            // 
            // _rbPage31
            // 
            this._rbPage31.Checked = true;
            this._rbPage31.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage31.Location = new System.Drawing.Point(8, 24);
            this._rbPage31.Name = "_rbPage31";
            this._rbPage31.Size = new System.Drawing.Size(144, 24);
            this._rbPage31.TabIndex = 0;
            this._rbPage31.TabStop = true;
            this._rbPage31.Text = "Task";
            this._rbPage31.CheckedChanged += new System.EventHandler(this.OnButton1GroupChecked);
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 349);
            this.panel3.TabIndex = 2;
            // 
            // _lblStep3
            // 
            this._lblStep3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lblStep3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep3.Location = new System.Drawing.Point(200, 0);
            this._lblStep3.Name = "_lblStep3";
            this._lblStep3.Size = new System.Drawing.Size(344, 40);
            this._lblStep3.TabIndex = 1;
            this._lblStep3.Text = "Step 3 of 4 : Please customize the report";
            this._lblStep3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbxIncludeTimeEntryDesc
            // 
            this._cbxIncludeTimeEntryDesc.Location = new System.Drawing.Point(232, 64);
            this._cbxIncludeTimeEntryDesc.Name = "_cbxIncludeTimeEntryDesc";
            this._cbxIncludeTimeEntryDesc.Size = new System.Drawing.Size(200, 24);
            this._cbxIncludeTimeEntryDesc.TabIndex = 3;
            this._cbxIncludeTimeEntryDesc.Text = "Include task description";
            this._cbxIncludeTimeEntryDesc.CheckedChanged += new System.EventHandler(this._cbxIncludeTimeEntryDesc_CheckedChanged);
            // 
            // _wizardPage2
            // 
            this._wizardPage2.Controls.Add(this._lbStep2);
            this._wizardPage2.Controls.Add(this._treeAllInfo);
            this._wizardPage2.Controls.Add(this.panel2);
            this._wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage2.Header = false;
            this._wizardPage2.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage2.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage2.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage2.HeaderImage")));
            this._wizardPage2.HeaderImageVisible = true;
            this._wizardPage2.HeaderTitle = "";
            this._wizardPage2.Location = new System.Drawing.Point(0, 0);
            this._wizardPage2.Name = "_wizardPage2";
            this._wizardPage2.PreviousPage = 0;
            this._wizardPage2.Size = new System.Drawing.Size(544, 349);
            this._wizardPage2.SubTitle = "";
            this._wizardPage2.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage2.TabIndex = 2;
            // 
            // _lbStep2
            // 
            this._lbStep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lbStep2.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbStep2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbStep2.Location = new System.Drawing.Point(200, 0);
            this._lbStep2.Name = "_lbStep2";
            this._lbStep2.Size = new System.Drawing.Size(344, 40);
            this._lbStep2.TabIndex = 12;
            this._lbStep2.Text = "Step 2 of 4: Please select tasks and projects to be included in the report";
            this._lbStep2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _treeAllInfo
            // 
            this._treeAllInfo.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this._treeAllInfo.Location = new System.Drawing.Point(200, 40);
            this._treeAllInfo.Name = "_treeAllInfo";
            this._treeAllInfo.Size = new System.Drawing.Size(344, 304);
            this._treeAllInfo.TabIndex = 2;
            this._treeAllInfo.TreeViewDataSource = null;
            this._treeAllInfo.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this._treeAllInfo_AfterCollapse);
            this._treeAllInfo.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this._treeAllInfo_AfterCheck);
            this._treeAllInfo.BeforeCheck += new Infragistics.Win.UltraWinTree.BeforeCheckEventHandler(this.OnNodeBeforeChecked);
            this._treeAllInfo.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnNodeExplaned);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 349);
            this.panel2.TabIndex = 1;
            // 
            // _wizardPage4
            // 
            this._wizardPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wizardPage4.Controls.Add(this._txtReportName);
            this._wizardPage4.Controls.Add(this._lblSaveAs);
            this._wizardPage4.Controls.Add(this._lblStep4);
            this._wizardPage4.Controls.Add(this.panel4);
            this._wizardPage4.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage4.Header = false;
            this._wizardPage4.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage4.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage4.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage4.HeaderImage")));
            this._wizardPage4.HeaderImageVisible = true;
            this._wizardPage4.HeaderTitle = "";
            this._wizardPage4.Location = new System.Drawing.Point(0, 0);
            this._wizardPage4.Name = "_wizardPage4";
            this._wizardPage4.PreviousPage = 0;
            this._wizardPage4.Size = new System.Drawing.Size(544, 349);
            this._wizardPage4.SubTitle = "";
            this._wizardPage4.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage4.TabIndex = 4;
            this._wizardPage4.Paint += new System.Windows.Forms.PaintEventHandler(this._wizardPage4_Paint);
            // 
            // _txtReportName
            // 
            this._txtReportName.Location = new System.Drawing.Point(344, 80);
            this._txtReportName.Name = "_txtReportName";
            this._txtReportName.Size = new System.Drawing.Size(136, 21);
            this._txtReportName.TabIndex = 0;
            this._txtReportName.Text = "";
            this._txtReportName.KeyDown += new System.Windows.Forms.KeyEventHandler(this._txtReportName_KeyDown);
            // 
            // _lblSaveAs
            // 
            this._lblSaveAs.AutoSize = true;
            this._lblSaveAs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblSaveAs.Location = new System.Drawing.Point(224, 80);
            this._lblSaveAs.Name = "_lblSaveAs";
            this._lblSaveAs.Size = new System.Drawing.Size(83, 18);
            this._lblSaveAs.TabIndex = 3;
            this._lblSaveAs.Text = "Save report as";
            // 
            // _lblStep4
            // 
            this._lblStep4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lblStep4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep4.Location = new System.Drawing.Point(200, 0);
            this._lblStep4.Name = "_lblStep4";
            this._lblStep4.Size = new System.Drawing.Size(344, 40);
            this._lblStep4.TabIndex = 2;
            this._lblStep4.Text = "Step 4: Please, specify report name";
            this._lblStep4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 349);
            this.panel4.TabIndex = 1;
            // 
            // ReportsWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(544, 389);
            this.Controls.Add(this._wizard);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportsWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Wizard";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnWizardKeyPressed);
            this.Load += new System.EventHandler(this.ReportsWizard_Load);
            this._wizard.ResumeLayout(false);
            this._wizardPage1.ResumeLayout(false);
            this.gbUsers.ResumeLayout(false);
            this._gbDateRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).EndInit();
            this._gbReportType.ResumeLayout(false);
            this._wizardPage3.ResumeLayout(false);
            this._groupBilling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._nudTax)).EndInit();
            this._groupPage3.ResumeLayout(false);
            this._wizardPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._treeAllInfo)).EndInit();
            this._wizardPage4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Runs whenever the range combo changes. The date pickers are editable only for
		/// SelectedPeriod, and for every range value SetFromTo then overwrites them.
		/// </summary>
		private void OnDateRangeChanged(object sender, System.EventArgs e)
		{
            // The value is null while the combo has no selection, for example just after its items
            // are cleared in Load.
            if( _cmbDateRange.Value == null )
                return;
			if( _cmbDateRange.Value.Equals( ReportDateRange.SelectedPeriod ) )
			{
				_dtpFrom.Enabled = true; 
				_dtpTo.Enabled = true;
			}
			else
			{
				_dtpFrom.Enabled = false;
				_dtpTo.Enabled = false;
			}

            // The type test keeps the cast below from failing on a value that is not a
            // ReportDateRange.
            if (_cmbDateRange.Value is ReportDateRange)
            {
                SetFromTo((ReportDateRange)_cmbDateRange.Value);
            }

		}


		/// <summary>
		/// Turns a named range into From/To dates and writes them to the pickers without triggering
		/// their validation handlers.
		/// </summary>
		private void SetFromTo( ReportDateRange range ) 
		{
			DateTime from, to;
			// Midnight today. It is the base for Yesterday and the comparison point for the Sunday
			// case of ThisWeek.
			DateTime now = DateUtilities.GetStartOfDay( DateTime.Today );

			switch( range ) 
			{
                // Spans from the earliest to the latest time entry that the service reports.
                case ReportDateRange.AllDates:
                    from = TimeEntryService.GetMinEntryDate();
                    to = TimeEntryService.GetMaxEntryDate();
                    break;
                // A custom period also starts from the full entry span. The user can then edit the
                // pickers, and RestoreSelectedPeriod puts a stored period back when editing.
                case ReportDateRange.SelectedPeriod:
                    from = TimeEntryService.GetMinEntryDate();
                    to = TimeEntryService.GetMaxEntryDate();
                    break;
				// Both ends fall on the start of yesterday, so the range covers a single day.
				case ReportDateRange.Yesterday:
					from = now.AddDays(-1);
					to = now.AddDays(-1);
					break;
				// The DateUtilities week is moved one day later when the settings say weeks start
				// on Monday.
				case ReportDateRange.ThisWeek:
					from = DateUtilities.GetStartOfCurrentWeek(  );
					to = DateUtilities.GetEndOfCurrentWeek(  );
                    if (Config.Instance.MainSettings.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        from = from.AddDays(1);
                        to = to.AddDays(1);
                        // On a Sunday the shifted week would start tomorrow, so the week ending today is used.
                        if (from > now)
                        {
                            from = from.AddDays(-7);
                            to = to.AddDays(-7);
                        }
                    }
					break;
				// Gets the same Monday shift, but needs no roll-back because last week always ends
				// before today.
				case ReportDateRange.LastWeek:
					from = DateUtilities.GetStartOfLastWeek(  );
					to = DateUtilities.GetEndOfLastWeek(  );
                    if (Config.Instance.MainSettings.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        from = from.AddDays(1);
                        to = to.AddDays(1);
                    }
					break;
				case ReportDateRange.ThisMonth:
					from = DateUtilities.GetStartOfCurrentMonth(  );
					to = DateUtilities.GetEndOfCurrentMonth(  );
					break;
				case ReportDateRange.LastMonth:
					from = DateUtilities.GetStartOfLastMonth(  );
					to = DateUtilities.GetEndOfLastMonth(  );
					break;
				case ReportDateRange.ThisYear:
					from = DateUtilities.GetStartOfCurrentYear(  );
					to = DateUtilities.GetEndOfCurrentYear(  );
					break;
				case ReportDateRange.LastYear:
					from = DateUtilities.GetStartOfLastYear(  );
					to = DateUtilities.GetEndOfLastYear(  );
					break;
				// Any other value falls back to today for both ends.
				default:
					from = DateTime.Today;
					to = DateTime.Today;
					break;
			}
             // The handlers are detached so that writing the two ends one at a time cannot trip
             // CheckDate. Without this, moving from 1–5 Jan to a February range would set From to
             // 1 Feb while To was still 5 Jan. That would show TimeRangeError and force From back
             // to 5 Jan.
             _dtpFrom.ValueChanged -= new EventHandler(OnTimeFromChanged);
             _dtpTo.ValueChanged -= new EventHandler(OnTimeToChanged);

             _dtpFrom.Value = from;
             _dtpTo.Value = to;
            _dtpFrom.ValueChanged += new EventHandler(OnTimeFromChanged);
            _dtpTo.ValueChanged += new EventHandler(OnTimeToChanged);


		}


		/// <summary>
		/// Runs on each Next. CurrentTabIndex is the page being left and NewTabIndex the page being
		/// entered, counted 0 to 3 in WizardPages order. Setting AllowPageChange to false keeps the
		/// current page.
		/// </summary>
		private void OnNextClicked(object sender, WizardEventArgs e)
		{
			if( e.CurrentTabIndex == 0 )
			{
				// The tree gets a new data provider and is refilled every time page 1 is left,
				// which clears any earlier checks. ReportToTreeView then restores them from
				// _report.
				ITreeViewDataProvider dataProvider = new TreeViewDataProvider(  );
				_treeAllInfo.TreeViewDataSource = dataProvider;
                _treeAllInfo.Override.NodeStyle = NodeStyle.Standard;
				_treeAllInfo.Fill(  );

				// The cast needs the combo to hold a ReportDateRange, and Load always sets one.
				_report.DateRange = (ReportDateRange)_cmbDateRange.Value;
				_report.From = _dtpFrom.Value;
				_report.To = _dtpTo.Value;
                // Builds one "id," piece per checked label. For example, "All" plus user 7 gives
                // "0,7,", and checking nothing gives an empty string.
                string allowedUsers = String.Empty;
                foreach (object user in _clbUsers.CheckedItems)
                {
                    allowedUsers += users[user].ToString() + ",";
                }
                _report.AllowedUsers = allowedUsers;
                // Runs after Fill so that the new nodes take the customers, projects and tasks
                // already stored in the report.
                ReportToTreeView();
			}

			// On entering page 3, at least one customer must be selected before the tree is copied
			// into the report.
			if( e.NewTabIndex == 2 )
			{
                // Only fully checked top-level nodes count. Without one, a message matching the
                // report kind is shown and the wizard stays on page 2.
                if (!IsSelectedCustomerNodeExists())
                {
                    if (_report is SummaryInvoice || _report is DetailedInvoice)
                    {
                        System.Windows.Forms.MessageBox.Show(GetString("SelectOneCustomerRequest"), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(GetString("SelectCustomerRequest"), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    e.AllowPageChange = false;
                    return;
                }

				// Replaces the report's customers, projects and tasks with what is checked now.
				TreeViewToReport();

                // The same three radios serve every report kind. They mean Task, Category and Day
                // for a summary timesheet; Date, Task and Category for a detailed timesheet; and
                // Customer, Task and Day for a summary invoice. A detailed invoice hides the group
                // box and shows the description checkbox.
                if (_report is SummaryTimesheetReport)
                {
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbxIncludeTimeEntryDesc.Visible = false;
                    _groupPage3.Text = GetString("GBLabel");
                    _rbPage31.Text = GetString("RBPage31");
                    _rbPage32.Text = GetString("RBPage32");
                    _rbPage33.Text = GetString("RBPage33");
                    _wizardPage3.ResumeLayout();
                    // Checking a radio here runs its group handler, because _isInitialization is
                    // false. The handler writes the same group value back into the report.
                    _rbPage31.Checked = ((SummaryTimesheetReport)_report).Group == GroupST.Task;
                    _rbPage32.Checked = ((SummaryTimesheetReport)_report).Group == GroupST.Category;
                    _rbPage33.Checked = ((SummaryTimesheetReport)_report).Group == GroupST.Day;
                }
                else if (_report is DetailedTimesheetReport)
                {
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbxIncludeTimeEntryDesc.Hide();
                    _groupPage3.Text = GetString("GBLabela");
                    _rbPage31.Text = GetString("RBPage31a");
                    _rbPage32.Text = GetString("RBPage32a");
                    _rbPage33.Text = GetString("RBPage33a");
                    _wizardPage3.ResumeLayout();
                    _rbPage31.Checked = ((DetailedTimesheetReport)_report).Group == GroupIST.Date;
                    _rbPage32.Checked = ((DetailedTimesheetReport)_report).Group == GroupIST.Task;
                    _rbPage33.Checked = ((DetailedTimesheetReport)_report).Group == GroupIST.Category;
                }
                else if (_report is SummaryInvoice)
                {
                    _wizardPage3.SuspendLayout();
                    _cbxIncludeTimeEntryDesc.Hide();
                    _groupPage3.Show();
                    _rbPage31.Text = GetString("RBPage31b");
                    _rbPage32.Text = GetString("RBPage32b");
                    _rbPage33.Text = GetString("RBPage33b");
                    _groupBilling.Show();
                    _wizardPage3.ResumeLayout();
                    // A new invoice proposes the stored counter plus one, so a counter of 41
                    // proposes 42. A number already on the report, typed or carried over, is kept.
                    if (((SummaryInvoice)_report).InvoiceNumber == null)
                    {
                        ((SummaryInvoice)_report).InvoiceNumber = _config.ReportSettings.SummaryInvoiceNumber + 1;
                    }
                    // Setting the text raises _txtInvoiceNumber_TextChanged, which parses it back
                    // into the report and the counter only when the box reports itself visible.
                    _txtInvoiceNumber.Text = ((SummaryInvoice)_report).InvoiceNumber.ToString();
                    _nudTax.Value = ((SummaryInvoice)_report).Tax;
                    _txtTerms.Text = ((SummaryInvoice)_report).Terms;
                    _rbPage31.Checked = ((SummaryInvoice)_report).Group.Equals(GroupSI.Customer);
                    _rbPage32.Checked = ((SummaryInvoice)_report).Group == GroupSI.Task;
                    _rbPage33.Checked = ((SummaryInvoice)_report).Group == GroupSI.Day;
                }
                else if (_report is DetailedInvoice)
                {
                    _wizardPage3.SuspendLayout();
                    _groupPage3.Hide();
                    _groupBilling.Show();
                    _cbxIncludeTimeEntryDesc.Visible = true;
                    _wizardPage3.ResumeLayout();
                    DetailedInvoice det = _report as DetailedInvoice;
                    // Loading the checkbox raises its CheckedChanged handler, which writes the
                    // same value back into the detailed invoice.
                    _cbxIncludeTimeEntryDesc.Checked = det.IsTimeEntryDescIncluded;
                    if (det.InvoiceNumber == null)
                    {
                        det.InvoiceNumber = _config.ReportSettings.SummaryInvoiceNumber + 1;
                    }
                    _txtInvoiceNumber.Text = det.InvoiceNumber.ToString();
                    _nudTax.Value = det.Tax;
                    _txtTerms.Text = det.Terms;
                }
				// Billing labels are localized only when the billing group is in use.
				if( _groupBilling.Visible )
				{
					_groupBilling.Text = GetString( "GroupBilling" );	
					_lblInvoiceN.Text = GetString( "InvoiceN" );
					_lblTax.Text = GetString( "Tax" );
					_lblTerms.Text = GetString( "Terms" );
				}
			}

			// On entering page 4, the tax is copied from the spinner once more in case its change
			// event was skipped while the spinner was not visible.
			if( e.NewTabIndex == 3 )
			{
				if( _nudTax.Visible )
				{
					try 
					{
						if(_report is SummaryInvoice)
						{
							SummaryInvoice rep = _report as SummaryInvoice;
							rep.Tax = _nudTax.Value;
						}
						if(_report is DetailedInvoice)
						{
							DetailedInvoice rep = _report as DetailedInvoice;
							rep.Tax = _nudTax.Value;
						}
					}
					catch
					{ }					
				}
				// Focus goes to the name box so the user can type the name and press Enter to
				// finish.
				_txtReportName.Focus();
			}
		}

        /// <summary>
        /// When a node is expanded, a fully checked or fully unchecked node passes its state to its
        /// direct children. An indeterminate node leaves its children as they are.
        /// </summary>
        private void OnNodeExplaned(object sender, NodeEventArgs e)
        {
            UltraTreeNode curnode = e.TreeNode;

            if( curnode.CheckedState == CheckState.Checked )
            {
                foreach( UltraTreeNode node in curnode.Nodes )
                {
                    node.CheckedState = CheckState.Checked;
                }
            }
            else if( curnode.CheckedState == CheckState.Unchecked )
            {
                foreach( UltraTreeNode node in curnode.Nodes )
                {
                    node.CheckedState = CheckState.Unchecked;
                }
            }
        }
        /// <summary>
        /// For invoice reports, at most one customer may be checked. A check change on a customer
        /// node is cancelled with a warning when some other top-level node is already checked. Only
        /// top-level nodes are scanned, so changes to projects and tasks are never blocked.
        /// </summary>
        private void OnNodeBeforeChecked(object sender, Infragistics.Win.UltraWinTree.BeforeCheckEventArgs e)
        {
            bool tooMuch = false;
            if (_report is SummaryInvoice || _report is DetailedInvoice)
            {
                foreach (UltraTreeNode node in _treeAllInfo.Nodes)
                {
                    if (node.CheckedState == CheckState.Checked && e.TreeNode.Tag is Customer && node != e.TreeNode)
                    {
                        tooMuch = true;
                        MessageBox.Show(GetString("SingleCustomerMessage"), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                }
            }
            if (tooMuch)
                e.Cancel = true;
        }

        /// <summary>
        /// Reads the saved metadata back from reports\&lt;path&gt;.xml and rebuilds a Report from
        /// it. It then generates output with the generator for that report's type and shows it in a
        /// modal viewer. If the metadata cannot be restored, it shows a warning and nothing is
        /// generated.
        /// </summary>
        private void GenerateAndOpenReport( string path )
        {
            string file = NavigationHelper.WorkingFolder + "\\reports\\" + path + ".xml";
            ReportRestorer restorer = ReportRestorerFactory.CreateRestorer( file );
            Report report = restorer.RestoreFromMetaData( );
            if( report == null )
            {
                System.Windows.Forms.MessageBox.Show( GetString( "InvalidReport" ), VersionHelper.ALBEZO, 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                return;
            }

            HtmlViewer viewer = new HtmlViewer(path);
            IReportGenerator generator = ReportGeneratorFacory.CreateForReport(report);
            string output = generator.GenerateReport( report );
            viewer.OpenFile(output);
            viewer.ShowDialog( );
            // The viewer is disposed only after its modal dialog closes.
            viewer.Dispose();
        }

		/// <summary>
		/// Each report-type radio, when it becomes checked, swaps _report for a new default
		/// instance of its type. Customers, range, users and grouping chosen earlier for the old
		/// instance are dropped with it. The event for the radio being unchecked does nothing.
		/// </summary>
		private void OnSummaryTimeSheetReportChanged(object sender, System.EventArgs e)
		{
            if (_isInitialization)
                return;

			RadioButton rbSender = sender as RadioButton;
			if( rbSender.Checked )
				_report = ReportFactory.Create(typeof(SummaryTimesheetReport));
		}
		/// <summary>
		/// Same pattern as the summary timesheet radio, creating a detailed timesheet report.
		/// </summary>
		private void OnDetailedTimeSheetReportChanged(object sender, System.EventArgs e)
		{
            if( _isInitialization )
                return;

            RadioButton rbSender = sender as RadioButton;
            if( rbSender.Checked )
                _report = ReportFactory.Create( typeof( DetailedTimesheetReport ) );
        }
        /// <summary>
        /// Same pattern, creating a summary invoice.
        /// </summary>
        private void OnSummaryInvoiceChanged(object sender, System.EventArgs e)
        {
            if( _isInitialization )
                return;

            RadioButton rbSender = sender as RadioButton;
            if( rbSender.Checked )
                _report = ReportFactory.Create( typeof( SummaryInvoice ) );
        }
        /// <summary>
        /// Same pattern, creating a detailed invoice.
        /// </summary>
        private void OnDetailedInvoiceChanged(object sender, System.EventArgs e)
        {
            if( _isInitialization )
                return;

            RadioButton rbSender = sender as RadioButton;
            if( rbSender.Checked )
                _report = ReportFactory.Create( typeof( DetailedInvoice ) );
        }
        /// <summary>
        /// Keeps From no later than To. For example, with To at 10 Mar, choosing From 12 Mar shows
        /// TimeRangeError and sets From to 10 Mar. That assignment runs this handler again, but the
        /// range is then valid.
        /// </summary>
        private void OnTimeFromChanged( object sender, System.EventArgs e )
        {
            if( _isInitialization )
                return;

            if( !CheckDate( _dtpFrom.Value, _dtpTo.Value ) )
            {
                System.Windows.Forms.MessageBox.Show( GetString( "TimeRangeError" ), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                _dtpFrom.Value = _dtpTo.Value;
            }
        }
        /// <summary>
        /// The mirror case: an earlier To is pulled up to From after a warning.
        /// </summary>
        private void OnTimeToChanged( object sender, System.EventArgs e )
        {
            if( _isInitialization )
                return;
            if( !CheckDate( _dtpFrom.Value, _dtpTo.Value ) )
            {
                System.Windows.Forms.MessageBox.Show( GetString( "TimeRangeError" ), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                _dtpTo.Value = _dtpFrom.Value;
            }
        }
        /// <summary>
        /// Equal dates are valid, so a single-day range passes.
        /// </summary>
        private bool CheckDate( DateTime from, DateTime to )
        {
            return from <= to ;
        }
        /// <summary>
        /// Each radio change raises CheckedChanged twice, once for the radio losing the check and
        /// once for the one gaining it. Only the newly checked radio acts. The first radio maps to
        /// Task, Date or Customer depending on the report kind.
        /// </summary>
        private void OnButton1GroupChecked( object sender, System.EventArgs e )
        {
            if( _isInitialization || !((RadioButton)sender).Checked)
                return;
            if( _report is SummaryTimesheetReport )
            {
                SummaryTimesheetReport rep = _report as SummaryTimesheetReport;
                rep.SetGroup( GroupST.Task );
            }
            else if( _report is DetailedTimesheetReport )
            {
                DetailedTimesheetReport rep = _report as DetailedTimesheetReport;
                rep.SetGroup( GroupIST.Date );
            }
            else if( _report is SummaryInvoice )
            {
                SummaryInvoice rep = _report as SummaryInvoice;
                rep.SetGroup(GroupSI.Customer);
            }
            else if( _report is DetailedInvoice )
            {
                DetailedInvoice rep = _report as DetailedInvoice;
            }
        }
        /// <summary>
        /// The second radio maps to Category, Task or Task for a summary timesheet, detailed
        /// timesheet or summary invoice.
        /// </summary>
        private void OnButton2GroupChecked( object sender, System.EventArgs e )
        {
            if( _isInitialization || !((RadioButton)sender).Checked )
                return;

            if( _report is SummaryTimesheetReport )
            {
                SummaryTimesheetReport rep = _report as SummaryTimesheetReport;
                rep.SetGroup( GroupST.Category );
            }
            else if( _report is DetailedTimesheetReport )
            {
                DetailedTimesheetReport rep = _report as DetailedTimesheetReport;
                rep.SetGroup( GroupIST.Task );
            }
            else if( _report is SummaryInvoice )
            {
                SummaryInvoice rep = _report as SummaryInvoice;
                rep.SetGroup( GroupSI.Task );
            }
            else if( _report is DetailedInvoice )
            {
                DetailedInvoice rep = _report as DetailedInvoice;
            }
        }

        /// <summary>
        /// The third radio maps to Day, Category or Day for a summary timesheet, detailed timesheet
        /// or summary invoice.
        /// </summary>
        private void OnButton3GroupChecked( object sender, System.EventArgs e)
        {
            if( _isInitialization || !((RadioButton)sender).Checked )
                return;

            if( _report is SummaryTimesheetReport )
            {
                SummaryTimesheetReport rep = _report as SummaryTimesheetReport;
                rep.SetGroup( GroupST.Day );
            }
            else if( _report is DetailedTimesheetReport )
            {
                DetailedTimesheetReport rep = _report as DetailedTimesheetReport;
                rep.SetGroup( GroupIST.Category );
            }
            else if( _report is SummaryInvoice )
            {
                SummaryInvoice rep = _report as SummaryInvoice;
                rep.SetGroup( GroupSI.Day );
            }
            else if( _report is DetailedInvoice )
            {
                DetailedInvoice rep = _report as DetailedInvoice;
            }
        }

		/// <summary>
		/// Rebuilds the report's selection from the tree by clearing all three lists and then
		/// walking fully checked customers and their checked projects. A customer that is unchecked
		/// or only partly checked is skipped together with all its projects.
		/// </summary>
		private void TreeViewToReport()
		{
            _report.DeleteAllCustomers();
            _report.DeleteAllProjects();
            _report.DeleteAllTasks();

			foreach( UltraTreeNode node in _treeAllInfo.Nodes )
			{
                if (node.CheckedState == CheckState.Checked)
                {
                    _report.AddCustomer((Customer)node.Tag);
                    foreach (UltraTreeNode projectNode in node.Nodes)
                    {
                        if (projectNode.CheckedState == CheckState.Checked)
                        {
                            AddProjectNode(projectNode);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// The reverse of TreeViewToReport. It sets every node's check state by matching IDs
		/// against the report's customer, project and task lists, and visits tasks down to two
		/// levels below a project. Nodes with no Tag at the project or task levels end up
		/// unchecked.
		/// </summary>
		private void ReportToTreeView()
		{
			foreach( UltraTreeNode Node in _treeAllInfo.Nodes )
			{
				bool flag = false;
                foreach (Customer cont in _report.GetAllCustomers())
                {
                    if (cont.CustomerID == ((Customer)Node.Tag).CustomerID)
                    {
                        flag = true;
                        break;
                    }
                }        
				Node.CheckedState = flag ? CheckState.Checked : CheckState.Unchecked;
				NodeEnumerator enumerator = Node.Nodes.GetEnumerator();
				while(enumerator.MoveNext())
				{
					UltraTreeNode ProjectNode = enumerator.Current as UltraTreeNode;
					bool flag2 = false;
                    foreach (Project proj in _report.GetAllProjects())
                    {
                        if (ProjectNode.Tag != null && proj.ProjectID == ((Project)ProjectNode.Tag).ProjectID)
                        {
                            flag2 = true;
                            break;
                        }
                    }        
					ProjectNode.CheckedState = flag2 ? CheckState.Checked : CheckState.Unchecked;
					NodeEnumerator enumerator2 = ProjectNode.Nodes.GetEnumerator();

					while(enumerator2.MoveNext())
					{
						UltraTreeNode TaskNode = enumerator2.Current as UltraTreeNode;
						bool flag3 = false;
                        foreach (Task task in _report.GetAllTasks())
                        {
                            if (TaskNode.Tag != null && task.TaskID == ((Task)TaskNode.Tag).TaskID)
                            {
                                flag3 = true;
                                break;
                            }
                        }
                        TaskNode.CheckedState = flag3 ? CheckState.Checked : CheckState.Unchecked;
						NodeEnumerator enumerator3 = TaskNode.Nodes.GetEnumerator();

						while(enumerator3.MoveNext())
						{
							UltraTreeNode node = enumerator3.Current as UltraTreeNode;
							bool flag4 = false;
                            foreach (Task task1 in _report.GetAllTasks())
                            {
                                if (node.Tag != null && task1.TaskID == ((Task)node.Tag).TaskID)
                                {
                                    flag4 = true;
                                    break;
                                }
                            }        
                            node.CheckedState = flag4 ? CheckState.Checked : CheckState.Unchecked;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the project, then each checked direct child as a task.
		/// </summary>
		private void AddProjectNode( UltraTreeNode node)
		{
			// Add project node
			_report.AddProject((Project)node.Tag);

			// Iterate through all child nodes
			foreach( UltraTreeNode childNode in node.Nodes )
					if( childNode.CheckedState == CheckState.Checked )		
						AddTaskNode( childNode);
			
		}

		/// <summary>
		/// Recurses to any depth, but only through checked nodes. A checked task under an unchecked
		/// parent is never reached.
		/// </summary>
		private void AddTaskNode( UltraTreeNode node)
		{
			// Add task node
			_report.AddTask((Task)node.Tag);
			
			// Iterate through all child nodes
			foreach( UltraTreeNode childNode in node.Nodes )
					if( childNode.CheckedState == CheckState.Checked )						
						// Recursive call
						AddTaskNode( childNode );
		}
		/// <summary>
		/// Validates the name, settles an existing file of that name, and stores the invoice
		/// counter. It then writes the metadata, generates and shows the report, and closes the
		/// wizard. Any failed check shows a message and leaves the wizard open on page 4.
		/// </summary>
		private void OnFinishClicked(object sender, System.EventArgs e)
		{
            // Trimming with an empty char array removes white space, so a name made only of spaces
            // is refused.
            if (_txtReportName.Text.TrimEnd(new char[] { }).TrimStart(new char[] { }).Equals(String.Empty))
            {
                System.Windows.Forms.MessageBox.Show(GetString("ReportTitleRequest"), VersionHelper.ALBEZO, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                _txtReportName.Focus();
                return;
            }
            // The typed name becomes both the report's FileName and the base of the metadata file
            // name.
            _report.FileName = _txtReportName.Text;
            string file = _txtReportName.Text;
            string report = NavigationHelper.WorkingFolder + "\\reports\\";
    
			// Ensure there is a valid report name
			if( _txtReportName.Text.TrimEnd(new char[]{}).TrimStart(new char[]{}).Equals(String.Empty) )
			{
				System.Windows.Forms.MessageBox.Show(GetString("ReportNameRequest"), VersionHelper.ALBEZO, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				_txtReportName.Focus();
				return;
			}

            // Names of 260 characters or more are refused before any file access.
            if (file.Length >= 260)
            {
                System.Windows.Forms.MessageBox.Show(GetString("LongReportLitle"), VersionHelper.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Refuses names containing invalid path characters, '*', ':' or '/', and names that
            // begin with a backslash.
            int badIndex = file.IndexOfAny(Path.InvalidPathChars);
            if (badIndex > -1 ||
                file.IndexOf("\\") == 0 ||
                file.IndexOfAny(new char[] { '*', ':' }) > -1 ||
                file.IndexOf("/") > -1)
            {
                System.Windows.Forms.MessageBox.Show(GetString("InvalidFileName"),
                    VersionHelper.ALBEZO, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Check where report file with the same name exists
            if( IsFileExists( file + ".xml" ) && file != String.Empty )
            {
                // When editing, the report's own file is overwritten without asking. Any other
                // existing file asks first.
                if( !isEditing || file != _originalFileName ) 
                { 
                    // Report with the same name exists. Warn user
                    if (System.Windows.Forms.MessageBox.Show(String.Format(GetString("ReportExistsMessage"), file), VersionHelper.ALBEZO,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        _txtReportName.Focus(  );
                        return;
                    }
                }

				// Reached only when overwriting was confirmed or the file is the edited report's
				// own file. The old file is deleted so that fresh metadata can be written under
				// the same name.
				File.Delete( report + file + ".xml" );
            }
            // The factory picks the metadata writer that matches the report's concrete type.
            IReportMetadataGenerator metaDataGenerator = ReportMetadataGeneratorFactory.CreateForReport(_report);
            // Saving the config here persists the invoice counter, set from the finished invoice's
            // number whether proposed on page 3 or typed.
            IInvoice invoice = _report as IInvoice;
            if (invoice != null && invoice.InvoiceNumber is int)
                _config.ReportSettings.SummaryInvoiceNumber = (int)invoice.InvoiceNumber;
            // Saving persists any counter change, including the ones _txtInvoiceNumber_TextChanged
            // made in memory.
            _config.Save();

            // The metadata must be written first, because GenerateAndOpenReport reads the report
            // back from that file rather than from _report.
            metaDataGenerator.GenerateMetaData( _report );
            GenerateAndOpenReport( file );

            // A fresh report is put back before closing, so nothing from this run remains in
            // _report.
            _report = ReportFactory.Create( typeof( SummaryTimesheetReport ) );
            this.Close();
		}

        /// <summary>
        /// Compares each file name in the reports folder with == against the given name. This is an
        /// exact, case-sensitive comparison, with the extension included.
        /// </summary>
        private bool IsFileExists( string fileName )
        {
            DirectoryInfo info = new DirectoryInfo( NavigationHelper.WorkingFolder + "\\reports" );
            foreach( FileInfo file in info.GetFiles() )
            {
                if( file.Name == fileName ) 
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when any top-level node is fully checked. Partly checked customers do not count.
        /// </summary>
        private bool IsSelectedCustomerNodeExists()
        {
            foreach (UltraTreeNode node in _treeAllInfo.Nodes)
            {
                if (node.CheckedState == CheckState.Checked)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the checkbox into the detailed invoice. The checkbox is shown only for that
        /// report kind.
        /// </summary>
        private void _cbxIncludeTimeEntryDesc_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckBox check = sender as CheckBox;
            DetailedInvoice rep = _report as DetailedInvoice;
            rep.IsTimeEntryDescIncluded = check.Checked;
        }

        /// <summary>
        /// Closes only after the user confirms. Answering No keeps the wizard open on the current
        /// page.
        /// </summary>
        private void OnCancelClicked( object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(GetString("Quit"), VersionHelper.ALBEZO,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    this.Close();
        }

        /// <summary>
        /// The combo items are added with localized labels before the range is selected (AllDates
        /// for a new report, the stored range when editing), and selecting it sets the pickers
        /// through OnDateRangeChanged. A stored selected period is then put back.
        /// </summary>
        private void ReportsWizard_Load(object sender, EventArgs e)
        {
            GlobalizatorRegisrty.Globalizator.Translate(this);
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
            _cmbDateRange.Value = isEditing ? _report.DateRange : ReportDateRange.AllDates;
            RestoreSelectedPeriod();
            // The checkbox text is localized here, on load, rather than by the page 3 setup in
            // OnNextClicked.
            _cbxIncludeTimeEntryDesc.Text = GetString("InclTimeEntryDesc");
        }

        /// <summary>
        /// Re-applies translations to page 3's controls each time the page paints, after
        /// OnNextClicked may have changed them.
        /// </summary>
        private void _wizardPage3_Paint(object sender, PaintEventArgs e)
        {
            GlobalizatorRegisrty.Globalizator.Translate(this._wizardPage3);

        }

        /// <summary>
        /// Re-applies translations to page 4's controls each time the page paints.
        /// </summary>
        private void _wizardPage4_Paint(object sender, PaintEventArgs e)
        {
            GlobalizatorRegisrty.Globalizator.Translate(this._wizardPage4);
        }

        /// <summary>
        /// A checked node is collapsed and then fully expanded, so its whole branch is shown open.
        /// An unchecked node is collapsed. OnNodeExplaned, the AfterExpand handler, copies a full
        /// check state down to the children. An indeterminate node is left as it is.
        /// </summary>
        private void _treeAllInfo_AfterCheck(object sender, NodeEventArgs e)
        {
            if (e.TreeNode.CheckedState == CheckState.Checked)
            {
                e.TreeNode.CollapseAll();
                e.TreeNode.ExpandAll();
            }
            else if (e.TreeNode.CheckedState == CheckState.Unchecked)
            {
                e.TreeNode.CollapseAll();
            }
        }

        private void OnWizardKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void _treeAllInfo_AfterCollapse(object sender, NodeEventArgs e)
        {
        }

        /// <summary>
        /// Enter in the name box acts like Finish. The null sender and args are fine because
        /// OnFinishClicked never reads them.
        /// </summary>
        private void _txtReportName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.OnFinishClicked(null, null);
            }
        }

        /// <summary>
        /// Runs whenever page 1 is shown or hidden, including on returning with Back. It reloads
        /// the range, name and report type from _report. The flag stops the radio handlers from
        /// replacing _report and the pickers from validating.
        /// </summary>
        private void _wizardPage1_VisibleChanged(object sender, EventArgs e)
        {
            _isInitialization = true;
            _cmbDateRange.Value = _report.DateRange;
            RestoreSelectedPeriod();
            _txtReportName.Text = _report.FileName;
            _rbSTReport.Checked = _report is SummaryTimesheetReport;
            _rbDTReport.Checked = _report is DetailedTimesheetReport;
            _rbSI.Checked = _report is SummaryInvoice;
            _rbDI.Checked = _report is DetailedInvoice;
            _isInitialization = false;
        }

        /// <summary>
        /// For an edited report with a custom period, it puts the stored From/To back after the
        /// combo change has filled the pickers with the full entry span. The flag is saved and
        /// restored, not just cleared, so a caller that already has it raised keeps it raised.
        /// </summary>
        private void RestoreSelectedPeriod()
        {
            if (!isEditing || _report.DateRange != ReportDateRange.SelectedPeriod)
                return;
            bool wasInitialization = _isInitialization;
            _isInitialization = true;
            _dtpFrom.Value = _report.From;
            _dtpTo.Value = _report.To;
            _isInitialization = wasInitialization;
        }


		/// <summary>
		/// Numeric text is stored on the invoice as an int and also updates the in-memory counter.
		/// Other text, such as "INV-7", fails int.Parse and is stored as the string, leaving the
		/// counter alone. The handler does nothing while the box is not visible.
		/// </summary>
		private void _txtInvoiceNumber_TextChanged(object sender, System.EventArgs e)
		{
			if(!_txtInvoiceNumber.Visible)
				return;
			try
			{
				if(_report is SummaryInvoice)
				{
					SummaryInvoice rep = _report as SummaryInvoice;
					rep.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text); 
					_config.ReportSettings.SummaryInvoiceNumber = (int) rep.InvoiceNumber;
				}

				if(_report is DetailedInvoice)
				{
					DetailedInvoice rep = _report as DetailedInvoice;
					rep.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
					_config.ReportSettings.SummaryInvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
				}
			}
			catch
			{
				if(_report is SummaryInvoice)
				{
					SummaryInvoice rep = _report as SummaryInvoice;
					rep.InvoiceNumber = _txtInvoiceNumber.Text;
				}

				if(_report is DetailedInvoice)
				{
					DetailedInvoice rep = _report as DetailedInvoice;
					rep.InvoiceNumber = _txtInvoiceNumber.Text;
				}
			}
		}

		/// <summary>
		/// Copies the spinner's tax percentage into either invoice kind. It does nothing while the
		/// spinner is not visible.
		/// </summary>
		private void _nudTax_ValueChanged(object sender, System.EventArgs e)
		{
			if(!_nudTax.Visible)
				return;

			try
			{
				if(_report is SummaryInvoice)
				{
					SummaryInvoice rep = _report as SummaryInvoice;
					rep.Tax = _nudTax.Value;
				}

				if(_report is DetailedInvoice)
				{					
					DetailedInvoice rep = _report as DetailedInvoice;
					rep.Tax = _nudTax.Value;
				}
			}
			catch{}
		}

		/// <summary>
		/// Copies the terms text into either invoice kind. It does nothing while the box is not
		/// visible.
		/// </summary>
		private void _txtTerms_TextChanged(object sender, System.EventArgs e)
		{
			if(!_txtTerms.Visible)
				return;

			try
			{
				if(_report is SummaryInvoice)
				{
					SummaryInvoice rep = _report as SummaryInvoice;
					rep.Terms = _txtTerms.Text;					
				}

				if(_report is DetailedInvoice)
				{					
					DetailedInvoice rep = _report as DetailedInvoice;
					rep.Terms = _txtTerms.Text;
				}
			}
			catch{}
		}
	}
}
