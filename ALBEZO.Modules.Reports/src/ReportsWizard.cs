/*
 * Runs a four-page dialog that builds a report definition, saves it as metadata XML in the user's
 * report folder, generates the report and shows it in a modal viewer. The constructors fill the
 * user list and set up the report to edit. Load reads the earliest and latest expense and
 * time-entry dates and fills the date-range choices. Leaving page 1 copies the dates and users
 * into _report and rebuilds the customer tree. Reaching page 3 copies the tree's checks into
 * _report and shows the controls that suit its type, and from then on each control writes straight
 * into _report. Picking a report type replaces _report, and _isInitialization stops that while the
 * code sets controls itself.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Localization;
using ALBEZO.Reports;
using System.Drawing;
using Infragistics.Win.UltraWinTree;

#endregion

namespace ALBEZO.Modules
{
    /// <summary>
    /// This is a four-page wizard. Page 1 sets the type, dates and users, page 2 the customers,
    /// projects and tasks, page 3 grouping and billing, and page 4 the name. All choices are
    /// written into _report, which Finish saves and opens.
    /// </summary>
    public class ReportsWizard : Form
    {
        /// <summary>
        /// This is true only for the edit constructor. It controls the overwrite prompt and whether
        /// expense billing stays visible.
        /// </summary>
        bool isEditing = false;
        /// <summary>
        /// Set only by the edit constructor. OnFinishClicked compares the typed title with it, so
        /// saving an edited report under its old name overwrites the file without asking.
        /// </summary>
        string _originalFileName;
        /// <summary>
        /// Set once by each constructor. When false, the expense report types are hidden on page 1,
        /// and for new reports the expense-billing group is hidden on page 3.
        /// </summary>
        bool IsExpensesUsing { get; set; }

        /// <summary>
        /// Replaced with a new provider on each FillTreeView call; the tree is filled through it
        /// with customer nodes.
        /// </summary>
        INativeTreeViewDataProvider _dataProvider = null;
        /// <summary>
        /// A new wizard starts with a summary timesheet, which matches the Summary Timesheet radio
        /// that the designer checks. Every report-type radio handler swaps in a fresh instance, and
        /// OnFinishClicked resets it to this same default after a report is produced.
        /// </summary>
        Report _report = ReportFactory.Create(typeof(SummaryTimesheetReport));
        /// <summary>
        /// This maps the display name shown in _clbUsers to the user id. The "All" entry maps to 0.
        /// </summary>
        Hashtable users = new Hashtable();
        /// <summary>
        /// While true, the report-type and grouping radio handlers return at once, so the code can
        /// check radios to mirror _report without creating a new report or rewriting its group.
        /// </summary>
        bool _isInitialization = false;
        /// <summary>
        /// These four start as DateTime.MinValue and are filled in ReportsWizard_Load from the
        /// expense and time-entry services. GetFrom and GetTo choose among them for the "All dates"
        /// range.
        /// </summary>
        DateTime minExpenseDate = DateTime.MinValue;
        DateTime maxExpenseDate = DateTime.MinValue;
        DateTime minTimeEntryDate = DateTime.MinValue;
        DateTime maxTimeEntryDate = DateTime.MinValue;
        /// <summary>
        /// While false, closing the form asks for confirmation.
        /// </summary>
        bool ReportWasOpened = false;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DateTimePicker _dtpTo;
        private System.Windows.Forms.DateTimePicker _dtpFrom;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox _groupPage3;
        private System.Windows.Forms.GroupBox _groupBilling;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox _txtReportName;
        private ALBEZO.Controls.Wizard.AdvancedWizard _wizard;
        private System.Windows.Forms.RadioButton _rbPage31;
        private System.Windows.Forms.RadioButton _rbPage32;
        private System.Windows.Forms.RadioButton _rbPage33;
        private System.Windows.Forms.TextBox _txtInvoiceNumber;
        private System.ComponentModel.IContainer components;
        private ALBEZO.Controls.Wizard.WizardPage _wizardPage3;
        private ALBEZO.Controls.Wizard.WizardPage _wizardPage2;
        private ALBEZO.Controls.Wizard.WizardPage _wizardPage1;
        private ALBEZO.Controls.Wizard.WizardPage _wizardPage4;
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
        private System.Windows.Forms.Label _lblInvoiceN;
        private System.Windows.Forms.Label _lblTax;
        private System.Windows.Forms.Label _lblTerms;
        private System.Windows.Forms.Label _lbStep2;
        /// <summary>
        /// Its items are ReportDateRange values added in ReportsWizard_Load, and handlers cast
        /// Value straight to ReportDateRange.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbDateRange;
        private System.Windows.Forms.GroupBox gbUsers;
        /// <summary>
        /// Each item's text is a key of the users Hashtable. OnNextClicked looks each checked item
        /// up there to get the user id. The list is sorted, so its order does not follow the order
        /// in which items were added.
        /// </summary>
        private System.Windows.Forms.CheckedListBox _clbUsers;
        private System.Windows.Forms.ComboBox _cbxTerms;
        private System.Windows.Forms.CheckBox _cbxIncludeTimeFrom;
        private System.Windows.Forms.CheckBox _cbxIncludeUserName;
        private System.Windows.Forms.CheckBox _cbxIncludeTimeFrom1;
        private System.Windows.Forms.Label _lblHeader;
        private System.Windows.Forms.RichTextBox _rtxtHeader;
        private System.Windows.Forms.RadioButton _rbSEReport;
        private System.Windows.Forms.RadioButton _rbDEReport;
        private System.Windows.Forms.CheckBox _cbIncludeTasks;
        private System.Windows.Forms.CheckBox _cbIncludeProjects;
        private System.Windows.Forms.CheckBox _cbIncludeCustomer;
        private System.Windows.Forms.GroupBox _groupExpenseBilling;
        private System.Windows.Forms.CheckBox _cbIncludeUser;
        private System.Windows.Forms.TextBox _txtNameTax1;
        private System.Windows.Forms.TextBox _txtNameTax2;
        private System.Windows.Forms.Label _lbTax2;
        private System.Windows.Forms.NumericUpDown _nudTax2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lbPercent;
        private System.Windows.Forms.Label _lbNoteApplay;
        private System.Windows.Forms.RadioButton _rbTax1;
        private System.Windows.Forms.RadioButton _rbTax2;
        private System.Windows.Forms.Label _lbSNote;
        /// <summary>
        /// A check-box tree whose top-level nodes carry a Customer in Tag, with Project nodes below
        /// them and Task nodes below those, as the casts in TreeViewToReport and ReportToTreeView
        /// expect.
        /// </summary>
        private ALBEZO.Controls.CopyTreeView _treeView;
        private System.Windows.Forms.CheckBox _cbSelectAll;
        private ALBEZO.Common.ALBEZOTreeViewImageList albezoTreeViewImageList;
        private ALBEZO.Controls.TreeViewToolBar treeViewToolBar1;
        private System.Windows.Forms.CheckBox _cbMarkTaxable;
        private System.Windows.Forms.CheckBox _cbShowEmptyLogs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;

        /// <summary>
        /// Adds the user under its display name; a repeated display name gets the user id appended
        /// to keep the Hashtable key unique.
        /// </summary>
        private void AddUser(User user)
        {
            // For two users named Ann with ids 3 and 8, the keys become "Ann" and "Ann (8)". If
            // the suffixed name is also already a key, Hashtable.Add throws ArgumentException.
            string name = user.DisplayName;
            if (this.users.ContainsKey(name))
                name += " (" + user.UserId + ")";
            this.users.Add(name, user.UserId);
        }

        private static string GetString( string name )
        {
            // Strings are looked up under this form's type, so keys such as "Caption" or "btnNext"
            // resolve in the ReportsWizard resource set.
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ReportsWizard), name);
        }

        /// <summary>
        /// Builds the wizard for a new report. Role and version checks decide which controls show,
        /// and the user list is filled only in the pro version.
        /// </summary>
        public ReportsWizard(bool isExpensesUsing)
        {
            // The designer controls must exist before any of the settings below touch them.
            InitializeComponent();
            this.IsExpensesUsing = isExpensesUsing;
            // The users box starts hidden and is shown only to an admin in the pro version.
            gbUsers.Visible = false;
            _treeView.ImageList = albezoTreeViewImageList.TreeViewImageList;

            // Translation runs before the caption and wizard button texts below are set, so those
            // explicit GetString values are the ones that stay.
            GlobalizatorRegisrty.Globalizator.Translate(this);
            if (SecurityManager.IsProVersion())
            {

                if (NavigationHelper.CurrentUser.RoleId == Roles.Admin)
                    gbUsers.Visible = true;
            }
            // Plain users cannot choose either invoice type.
            if (NavigationHelper.CurrentUser.RoleId == Roles.User)
            {
                _rbSI.Visible = _rbDI.Visible = false;
            }

            _cbIncludeCustomer.Checked = false;
            _cbIncludeProjects.Checked = false;
            _cbIncludeTasks.Checked = false;
            _cbIncludeUser.Checked = false;

            // The user list is built only in the pro version. Otherwise _clbUsers stays empty, and
            // leaving page 1 yields an empty AllowedUsers string unless the version is Personal.
            UserCollection users = UserService.GetAllUsers();
            _clbUsers.Items.Clear();
            this.users.Clear();
            if (SecurityManager.IsProVersion())
            {

                // The "All" entry maps to id 0.
                this.users.Add(GetString("All"), 0);
                foreach (User user in users)
                    AddUser(user);
                foreach (String key in this.users.Keys)
                {
                    // Only the current user starts checked. "All" is pre-checked only if the
                    // current user's id is 0.
                    bool check =
                        NavigationHelper.CurrentUser.UserId == (int)this.users[key];
                    _clbUsers.Items.Add(key, check);
                }
            }

            // The date range set here is set again in ReportsWizard_Load, after the combo items
            // and the minimum and maximum entry dates are loaded.
            _cmbDateRange.Value = ReportDateRange.AllDates;
            // This name sits on the default report and is copied into the name box by
            // _wizardPage1_VisibleChanged while this instance is the current report.
            _report.FileName = "New Report";

            this.isEditing = false;

            this.Text = GetString("Caption");

            this._wizard.CancelButtonText = GetString("btnCancel");
            this._wizard.BackButtonText = GetString("btnBack");
            this._wizard.NextButtonText = GetString("btnNext");
            this._wizard.NextButtonText = GetString("btnNext");

            this._wizard.FinishButtonText = GetString("btnFinish");
            // The application-wide Refresh command rebuilds the customer tree on this form.
            GUIHelper.Manager.Commands[Actions.Refresh.ToString()].OnExecute += ObjectsTreeView_OnExecuteRefresh;

            if (!this.IsExpensesUsing)
            {
                this.DisableExpensesOnFirstPage();
            }

        }

        /// <summary>
        /// Rebuilds the wizard around an existing report. The report-type radios, date range,
        /// expense-billing boxes and checked users are restored from it before the form is shown.
        /// Unlike the new-report constructor, it does not call Translate here and does not hide the
        /// invoice types from plain users.
        /// </summary>
        public ReportsWizard( Report report, bool isExpensesUsing )
        {
            InitializeComponent();
            this.IsExpensesUsing = isExpensesUsing;
            gbUsers.Visible = false;
            _treeView.ImageList = albezoTreeViewImageList.TreeViewImageList;

            if (SecurityManager.IsProVersion())
            {

                if (NavigationHelper.CurrentUser.RoleId == Roles.Admin)
                    gbUsers.Visible = true;
            }
            // The name box is cleared here. _wizardPage1_VisibleChanged fills it later from the
            // report's FileName.
            _txtReportName.Text = "";
            // This flag makes the report-type radio handlers return early, so checking them here
            // does not replace the report being edited with a fresh instance.
            _isInitialization = true;
            _rbSTReport.Checked = report is SummaryTimesheetReport;
            _rbDTReport.Checked = report is DetailedTimesheetReport;
            _rbSEReport.Checked = report is SummaryExpensesReport;
            _rbDEReport.Checked = report is DetailedExpensesReport;
            _rbSI.Checked = report is SummaryInvoice;
            _rbDI.Checked = report is DetailedInvoice;
            // Setting the range fires OnDateRangeChanged, which overwrites both pickers. The saved
            // From and To are therefore assigned after it so they win.
            _cmbDateRange.Value = report.DateRange;
            _dtpFrom.Value = report.From;
            _dtpTo.Value = report.To;
            // _report is assigned only after the radios are set, and the flag is cleared after
            // that. With any other order, a radio handler could still swap in a new report.
            this._report = report;
            this._isInitialization = false;
            this.isEditing = true;
            this._originalFileName = report.FileName;

            // Checking these boxes fires their CheckedChanged handlers. Because _report already
            // holds the edited invoice, those handlers write the same values back into it.
            if (report is DetailedInvoice)
            {
                _cbIncludeCustomer.Checked = ((DetailedInvoice)report).IsIncludeGeneralCustomerExpenses;
                _cbIncludeProjects.Checked = ((DetailedInvoice)report).IsIncludeProjectExpenses;
                _cbIncludeTasks.Checked = ((DetailedInvoice)report).IsIncludeTaskExpenses;
                _cbIncludeUser.Checked = ((DetailedInvoice)report).IsIncludeUserColumn;
                // Mark-taxable comes from the saved setting rather than from the report.
                _cbMarkTaxable.Checked = ReportSettings.Default.MarkTaxable;
            }

            if (report is SummaryInvoice)
            {
                _cbIncludeCustomer.Checked = ((SummaryInvoice)report).IsIncludeGeneralCustomerExpenses;
                _cbIncludeProjects.Checked = ((SummaryInvoice)report).IsIncludeProjectExpenses;
                _cbIncludeTasks.Checked = ((SummaryInvoice)report).IsIncludeTaskExpenses;
            }
            // Here the list is filled whatever the version. The "All" key is the literal " All"
            // with a leading space rather than the localized string, and it still maps to id 0, so
            // a saved list containing "0" checks it again.
            UserCollection users = UserService.GetAllUsers();
            _clbUsers.Items.Clear();
            this.users.Clear();
            this.users.Add(" All", 0);
            foreach (User user in users)
                AddUser(user);
            // AllowedUsers is a comma-separated id list with a trailing comma, so "3,7," splits
            // into "3", "7" and "". The empty piece makes Convert.ToInt32 throw FormatException,
            // and the empty catch swallows it. Any non-numeric piece is skipped the same way.
            String[] _users = report.AllowedUsers.Split(new char[] { ',' });
            // For AllowedUsers "3,7," the entries for users 3 and 7 start checked, and "All" stays
            // unchecked because no piece equals 0.
            foreach (String key in this.users.Keys)
            {
                bool check = false;
                foreach (String userId in _users)
                {
                    try
                    {
                        if (Convert.ToInt32(userId) == (int)this.users[key])
                        {
                            check = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                _clbUsers.Items.Add(key, check);
            }
            // The expense report types are hidden when expenses are not in use, unless the report
            // being edited is itself an expense report.
            if (!this.IsExpensesUsing && ((!(report is SummaryExpensesReport)) && (!(report is DetailedExpensesReport))))
            {
                this.DisableExpensesOnFirstPage();
            }
        }

        private void DisableExpensesOnFirstPage()
        {
            // Hides both expense report types on page 1.
            _rbDEReport.Visible = false;
            _rbSEReport.Visible = false;
        }

        private void DisableExpensesOn3thPage()
        {
            // Hides the expense-billing group on page 3.
            _groupExpenseBilling.Visible = false;
        }

        private void ObjectsTreeView_OnExecuteRefresh(Command cmd)
        {
            // Rebuilds the tree from scratch. This path does not call ReportToTreeView, so any
            // checks made on page 2 are cleared.
            FillTreeView();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The Refresh handler is detached only on a disposing call. The command list holds a
            // reference to this form through the handler, so without this it would keep calling
            // FillTreeView on a disposed form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                GUIHelper.Manager.Commands[Actions.Refresh.ToString()].OnExecute -= ObjectsTreeView_OnExecuteRefresh;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsWizard));
            this._wizard = new ALBEZO.Controls.Wizard.AdvancedWizard();
            this._wizardPage3 = new ALBEZO.Controls.Wizard.WizardPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this._lblStep3 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._cbxIncludeTimeEntryDesc = new System.Windows.Forms.CheckBox();
            this._cbIncludeUser = new System.Windows.Forms.CheckBox();
            this._cbMarkTaxable = new System.Windows.Forms.CheckBox();
            this._groupPage3 = new System.Windows.Forms.GroupBox();
            this._rbPage31 = new System.Windows.Forms.RadioButton();
            this._rbPage33 = new System.Windows.Forms.RadioButton();
            this._rbPage32 = new System.Windows.Forms.RadioButton();
            this._cbShowEmptyLogs = new System.Windows.Forms.CheckBox();
            this._cbxIncludeTimeFrom1 = new System.Windows.Forms.CheckBox();
            this._cbxIncludeUserName = new System.Windows.Forms.CheckBox();
            this._groupExpenseBilling = new System.Windows.Forms.GroupBox();
            this._cbIncludeCustomer = new System.Windows.Forms.CheckBox();
            this._cbIncludeProjects = new System.Windows.Forms.CheckBox();
            this._cbIncludeTasks = new System.Windows.Forms.CheckBox();
            this._groupBilling = new System.Windows.Forms.GroupBox();
            this._lbSNote = new System.Windows.Forms.Label();
            this._rbTax2 = new System.Windows.Forms.RadioButton();
            this._rbTax1 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._lbPercent = new System.Windows.Forms.Label();
            this._lbNoteApplay = new System.Windows.Forms.Label();
            this._nudTax2 = new System.Windows.Forms.NumericUpDown();
            this._txtNameTax2 = new System.Windows.Forms.TextBox();
            this._lbTax2 = new System.Windows.Forms.Label();
            this._txtNameTax1 = new System.Windows.Forms.TextBox();
            this._lblTerms = new System.Windows.Forms.Label();
            this._cbxTerms = new System.Windows.Forms.ComboBox();
            this._lblTax = new System.Windows.Forms.Label();
            this._nudTax = new System.Windows.Forms.NumericUpDown();
            this._txtInvoiceNumber = new System.Windows.Forms.TextBox();
            this._lblInvoiceN = new System.Windows.Forms.Label();
            this._lblHeader = new System.Windows.Forms.Label();
            this._rtxtHeader = new System.Windows.Forms.RichTextBox();
            this._cbxIncludeTimeFrom = new System.Windows.Forms.CheckBox();
            this._wizardPage2 = new ALBEZO.Controls.Wizard.WizardPage();
            this.treeViewToolBar1 = new ALBEZO.Controls.TreeViewToolBar();
            this._treeView = new ALBEZO.Controls.CopyTreeView();
            this._cbSelectAll = new System.Windows.Forms.CheckBox();
            this._lbStep2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this._wizardPage1 = new ALBEZO.Controls.Wizard.WizardPage();
            this._lblStep = new System.Windows.Forms.Label();
            this.gbUsers = new System.Windows.Forms.GroupBox();
            this._clbUsers = new System.Windows.Forms.CheckedListBox();
            this._gbDateRange = new System.Windows.Forms.GroupBox();
            this._cmbDateRange = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._dtpTo = new System.Windows.Forms.DateTimePicker();
            this._dtpFrom = new System.Windows.Forms.DateTimePicker();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblFrom = new System.Windows.Forms.Label();
            this._gbReportType = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._rbSTReport = new System.Windows.Forms.RadioButton();
            this._rbDTReport = new System.Windows.Forms.RadioButton();
            this._rbSEReport = new System.Windows.Forms.RadioButton();
            this._rbDEReport = new System.Windows.Forms.RadioButton();
            this._rbSI = new System.Windows.Forms.RadioButton();
            this._rbDI = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this._wizardPage4 = new ALBEZO.Controls.Wizard.WizardPage();
            this._txtReportName = new System.Windows.Forms.TextBox();
            this._lblSaveAs = new System.Windows.Forms.Label();
            this._lblStep4 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.albezoTreeViewImageList = new ALBEZO.Common.ALBEZOTreeViewImageList(this.components);
            this._wizard.SuspendLayout();
            this._wizardPage3.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this._groupPage3.SuspendLayout();
            this._groupExpenseBilling.SuspendLayout();
            this._groupBilling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTax2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudTax)).BeginInit();
            this._wizardPage2.SuspendLayout();
            this._wizardPage1.SuspendLayout();
            this.gbUsers.SuspendLayout();
            this._gbDateRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).BeginInit();
            this._gbReportType.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._wizardPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.BackButtonEnabled = false;
            this._wizard.BackButtonText = "< Back";
            this._wizard.BackButtonVisible = true;
            this._wizard.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.RightAndLeft;
            this._wizard.CancelButtonText = "&Cancel";
            this._wizard.CancelButtonVisible = true;
            this._wizard.Controls.Add(this._wizardPage3);
            this._wizard.Controls.Add(this._wizardPage1);
            this._wizard.Controls.Add(this._wizardPage2);
            this._wizard.Controls.Add(this._wizardPage4);
            this._wizard.CurrentPageIsFinishPage = false;
            this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizard.FinishButton = false;
            this._wizard.FinishButtonEnabled = true;
            this._wizard.FinishButtonText = "&Finish";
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
            this._wizard.ProcessKeys = false;
            this._wizard.Size = new System.Drawing.Size(591, 542);
            this._wizard.TabIndex = 0;
            this._wizard.WizardPages.Add(this._wizardPage1);
            this._wizard.WizardPages.Add(this._wizardPage2);
            this._wizard.WizardPages.Add(this._wizardPage3);
            this._wizard.WizardPages.Add(this._wizardPage4);
            this._wizard.Cancel += new System.EventHandler(this.OnCancelClicked);
            this._wizard.Next += new ALBEZO.Controls.Wizard.WizardEventHandler(this.OnNextClicked);
            this._wizard.Finish += new System.EventHandler(this.OnFinishClicked);
            // 
            // _wizardPage3
            // 
            this._wizardPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wizardPage3.Controls.Add(this.flowLayoutPanel2);
            this._wizardPage3.Controls.Add(this.panel3);
            this._wizardPage3.Controls.Add(this._lblStep3);
            this._wizardPage3.Controls.Add(this._cbxIncludeTimeFrom);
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
            this._wizardPage3.Size = new System.Drawing.Size(591, 502);
            this._wizardPage3.SubTitle = "";
            this._wizardPage3.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage3.TabIndex = 3;
            this._wizardPage3.Paint += new System.Windows.Forms.PaintEventHandler(this._wizardPage3_Paint);
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 502);
            this.panel3.TabIndex = 2;
            // 
            // _lblStep3
            // 
            this._lblStep3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lblStep3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep3.Location = new System.Drawing.Point(200, 0);
            this._lblStep3.Name = "_lblStep3";
            this._lblStep3.Size = new System.Drawing.Size(405, 40);
            this._lblStep3.TabIndex = 1;
            this._lblStep3.Text = "Step 3 of 4 : Please customize the report";
            this._lblStep3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this._cbxIncludeTimeEntryDesc);
            this.flowLayoutPanel2.Controls.Add(this._cbIncludeUser);
            this.flowLayoutPanel2.Controls.Add(this._cbMarkTaxable);
            this.flowLayoutPanel2.Controls.Add(this._groupPage3);
            this.flowLayoutPanel2.Controls.Add(this._cbShowEmptyLogs);
            this.flowLayoutPanel2.Controls.Add(this._cbxIncludeTimeFrom1);
            this.flowLayoutPanel2.Controls.Add(this._cbxIncludeUserName);
            this.flowLayoutPanel2.Controls.Add(this._groupExpenseBilling);
            this.flowLayoutPanel2.Controls.Add(this._groupBilling);
            this.flowLayoutPanel2.Controls.Add(this._lblHeader);
            this.flowLayoutPanel2.Controls.Add(this._rtxtHeader);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(217, 43);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(374, 459);
            this.flowLayoutPanel2.TabIndex = 23;
            // 
            // _cbxIncludeTimeEntryDesc
            // 
            this._cbxIncludeTimeEntryDesc.AutoEllipsis = true;
            this._cbxIncludeTimeEntryDesc.AutoSize = true;
            this._cbxIncludeTimeEntryDesc.Location = new System.Drawing.Point(12, 3);
            this._cbxIncludeTimeEntryDesc.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbxIncludeTimeEntryDesc.Name = "_cbxIncludeTimeEntryDesc";
            this._cbxIncludeTimeEntryDesc.Size = new System.Drawing.Size(139, 17);
            this._cbxIncludeTimeEntryDesc.TabIndex = 3;
            this._cbxIncludeTimeEntryDesc.Text = "Include task description";
            this._cbxIncludeTimeEntryDesc.CheckedChanged += new System.EventHandler(this._cbxIncludeTimeEntryDesc_CheckedChanged);
            // 
            // _cbIncludeUser
            // 
            this._cbIncludeUser.AutoEllipsis = true;
            this._cbIncludeUser.AutoSize = true;
            this._cbIncludeUser.Location = new System.Drawing.Point(12, 26);
            this._cbIncludeUser.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbIncludeUser.Name = "_cbIncludeUser";
            this._cbIncludeUser.Size = new System.Drawing.Size(122, 17);
            this._cbIncludeUser.TabIndex = 20;
            this._cbIncludeUser.Text = "Include User column";
            this._cbIncludeUser.CheckedChanged += new System.EventHandler(this._cbIncludeUser_CheckedChanged);
            // 
            // _cbMarkTaxable
            // 
            this._cbMarkTaxable.AutoEllipsis = true;
            this._cbMarkTaxable.AutoSize = true;
            this._cbMarkTaxable.Location = new System.Drawing.Point(12, 49);
            this._cbMarkTaxable.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbMarkTaxable.Name = "_cbMarkTaxable";
            this._cbMarkTaxable.Size = new System.Drawing.Size(216, 17);
            this._cbMarkTaxable.TabIndex = 21;
            this._cbMarkTaxable.Text = "Mark taxable entries on invoices with \'T\'";
            this._cbMarkTaxable.UseVisualStyleBackColor = false;
            this._cbMarkTaxable.CheckedChanged += new System.EventHandler(this._cbMarkTaxable_CheckedChanged);
            // 
            // _groupPage3
            // 
            this._groupPage3.Controls.Add(this._rbPage31);
            this._groupPage3.Controls.Add(this._rbPage33);
            this._groupPage3.Controls.Add(this._rbPage32);
            this._groupPage3.Location = new System.Drawing.Point(3, 70);
            this._groupPage3.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this._groupPage3.Name = "_groupPage3";
            this._groupPage3.Size = new System.Drawing.Size(359, 96);
            this._groupPage3.TabIndex = 3;
            this._groupPage3.TabStop = false;
            this._groupPage3.Text = "Group by";
            // 
            // _rbPage31
            // 
            this._rbPage31.Checked = true;
            this._rbPage31.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage31.Location = new System.Drawing.Point(8, 16);
            this._rbPage31.Name = "_rbPage31";
            this._rbPage31.Size = new System.Drawing.Size(144, 24);
            this._rbPage31.TabIndex = 0;
            this._rbPage31.TabStop = true;
            this._rbPage31.Text = "Task";
            this._rbPage31.CheckedChanged += new System.EventHandler(this.OnButton1GroupChecked);
            // 
            // _rbPage33
            // 
            this._rbPage33.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage33.Location = new System.Drawing.Point(8, 64);
            this._rbPage33.Name = "_rbPage33";
            this._rbPage33.Size = new System.Drawing.Size(144, 24);
            this._rbPage33.TabIndex = 2;
            this._rbPage33.Text = "Day";
            this._rbPage33.CheckedChanged += new System.EventHandler(this.OnButton3GroupChecked);
            // 
            // _rbPage32
            // 
            this._rbPage32.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbPage32.Location = new System.Drawing.Point(8, 40);
            this._rbPage32.Name = "_rbPage32";
            this._rbPage32.Size = new System.Drawing.Size(144, 24);
            this._rbPage32.TabIndex = 1;
            this._rbPage32.Text = "Category";
            this._rbPage32.CheckedChanged += new System.EventHandler(this.OnButton2GroupChecked);
            // 
            // _cbShowEmptyLogs
            // 
            this._cbShowEmptyLogs.AutoEllipsis = true;
            this._cbShowEmptyLogs.AutoSize = true;
            this._cbShowEmptyLogs.Location = new System.Drawing.Point(12, 172);
            this._cbShowEmptyLogs.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbShowEmptyLogs.Name = "_cbShowEmptyLogs";
            this._cbShowEmptyLogs.Size = new System.Drawing.Size(110, 17);
            this._cbShowEmptyLogs.TabIndex = 22;
            this._cbShowEmptyLogs.Text = "Show Empty Logs";
            this._cbShowEmptyLogs.UseVisualStyleBackColor = true;
            this._cbShowEmptyLogs.CheckedChanged += new System.EventHandler(this._cbShowEmptyLogs_CheckedChanged);
            // 
            // _cbxIncludeTimeFrom1
            // 
            this._cbxIncludeTimeFrom1.AutoEllipsis = true;
            this._cbxIncludeTimeFrom1.AutoSize = true;
            this._cbxIncludeTimeFrom1.Location = new System.Drawing.Point(12, 195);
            this._cbxIncludeTimeFrom1.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbxIncludeTimeFrom1.Name = "_cbxIncludeTimeFrom1";
            this._cbxIncludeTimeFrom1.Size = new System.Drawing.Size(125, 17);
            this._cbxIncludeTimeFrom1.TabIndex = 5;
            this._cbxIncludeTimeFrom1.Text = "Include detailed time";
            this._cbxIncludeTimeFrom1.CheckedChanged += new System.EventHandler(this._cbxIncludeTimeFrom1_CheckedChanged);
            // 
            // _cbxIncludeUserName
            // 
            this._cbxIncludeUserName.AutoEllipsis = true;
            this._cbxIncludeUserName.AutoSize = true;
            this._cbxIncludeUserName.Location = new System.Drawing.Point(12, 218);
            this._cbxIncludeUserName.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this._cbxIncludeUserName.Name = "_cbxIncludeUserName";
            this._cbxIncludeUserName.Size = new System.Drawing.Size(113, 17);
            this._cbxIncludeUserName.TabIndex = 6;
            this._cbxIncludeUserName.Text = "Include User Name";
            this._cbxIncludeUserName.CheckedChanged += new System.EventHandler(this._cbxIncludeUserName_CheckedChanged);
            // 
            // _groupExpenseBilling
            // 
            this._groupExpenseBilling.Controls.Add(this._cbIncludeCustomer);
            this._groupExpenseBilling.Controls.Add(this._cbIncludeProjects);
            this._groupExpenseBilling.Controls.Add(this._cbIncludeTasks);
            this._groupExpenseBilling.Location = new System.Drawing.Point(3, 241);
            this._groupExpenseBilling.Name = "_groupExpenseBilling";
            this._groupExpenseBilling.Size = new System.Drawing.Size(359, 96);
            this._groupExpenseBilling.TabIndex = 19;
            this._groupExpenseBilling.TabStop = false;
            this._groupExpenseBilling.Text = "Expense Billing";
            // 
            // _cbIncludeCustomer
            // 
            this._cbIncludeCustomer.Location = new System.Drawing.Point(8, 16);
            this._cbIncludeCustomer.Name = "_cbIncludeCustomer";
            this._cbIncludeCustomer.Size = new System.Drawing.Size(216, 24);
            this._cbIncludeCustomer.TabIndex = 16;
            this._cbIncludeCustomer.Text = "checkBox1";
            this._cbIncludeCustomer.CheckedChanged += new System.EventHandler(this._cbIncludeCustomer_CheckedChanged);
            // 
            // _cbIncludeProjects
            // 
            this._cbIncludeProjects.Location = new System.Drawing.Point(8, 40);
            this._cbIncludeProjects.Name = "_cbIncludeProjects";
            this._cbIncludeProjects.Size = new System.Drawing.Size(216, 24);
            this._cbIncludeProjects.TabIndex = 17;
            this._cbIncludeProjects.Text = "checkBox2";
            this._cbIncludeProjects.CheckedChanged += new System.EventHandler(this._cbIncludeProjects_CheckedChanged);
            // 
            // _cbIncludeTasks
            // 
            this._cbIncludeTasks.Location = new System.Drawing.Point(8, 64);
            this._cbIncludeTasks.Name = "_cbIncludeTasks";
            this._cbIncludeTasks.Size = new System.Drawing.Size(216, 24);
            this._cbIncludeTasks.TabIndex = 18;
            this._cbIncludeTasks.Text = "checkBox3";
            this._cbIncludeTasks.CheckedChanged += new System.EventHandler(this._cbIncludeTasks_CheckedChanged);
            // 
            // _groupBilling
            // 
            this._groupBilling.Controls.Add(this._lbSNote);
            this._groupBilling.Controls.Add(this._rbTax2);
            this._groupBilling.Controls.Add(this._rbTax1);
            this._groupBilling.Controls.Add(this.label1);
            this._groupBilling.Controls.Add(this._lbPercent);
            this._groupBilling.Controls.Add(this._lbNoteApplay);
            this._groupBilling.Controls.Add(this._nudTax2);
            this._groupBilling.Controls.Add(this._txtNameTax2);
            this._groupBilling.Controls.Add(this._lbTax2);
            this._groupBilling.Controls.Add(this._txtNameTax1);
            this._groupBilling.Controls.Add(this._lblTerms);
            this._groupBilling.Controls.Add(this._cbxTerms);
            this._groupBilling.Controls.Add(this._lblTax);
            this._groupBilling.Controls.Add(this._nudTax);
            this._groupBilling.Controls.Add(this._txtInvoiceNumber);
            this._groupBilling.Controls.Add(this._lblInvoiceN);
            this._groupBilling.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._groupBilling.Location = new System.Drawing.Point(368, 3);
            this._groupBilling.Name = "_groupBilling";
            this._groupBilling.Size = new System.Drawing.Size(359, 171);
            this._groupBilling.TabIndex = 3;
            this._groupBilling.TabStop = false;
            this._groupBilling.Text = "Billing settings";
            // 
            // _lbSNote
            // 
            this._lbSNote.AutoSize = true;
            this._lbSNote.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbSNote.Location = new System.Drawing.Point(11, 152);
            this._lbSNote.Name = "_lbSNote";
            this._lbSNote.Size = new System.Drawing.Size(79, 11);
            this._lbSNote.TabIndex = 15;
            this._lbSNote.Text = "* Total before tax";
            // 
            // _rbTax2
            // 
            this._rbTax2.AutoSize = true;
            this._rbTax2.Location = new System.Drawing.Point(286, 137);
            this._rbTax2.Name = "_rbTax2";
            this._rbTax2.Size = new System.Drawing.Size(69, 17);
            this._rbTax2.TabIndex = 14;
            this._rbTax2.Text = "S + Tax1";
            this._rbTax2.UseVisualStyleBackColor = true;
            this._rbTax2.CheckedChanged += new System.EventHandler(this._rbTax2_CheckedChanged);
            // 
            // _rbTax1
            // 
            this._rbTax1.AutoSize = true;
            this._rbTax1.Checked = true;
            this._rbTax1.Location = new System.Drawing.Point(286, 114);
            this._rbTax1.Name = "_rbTax1";
            this._rbTax1.Size = new System.Drawing.Size(37, 17);
            this._rbTax1.TabIndex = 13;
            this._rbTax1.TabStop = true;
            this._rbTax1.Text = "S*";
            this._rbTax1.UseVisualStyleBackColor = true;
            this._rbTax1.CheckedChanged += new System.EventHandler(this._rbTax1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(210, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "% -";
            // 
            // _lbPercent
            // 
            this._lbPercent.AutoSize = true;
            this._lbPercent.Location = new System.Drawing.Point(210, 89);
            this._lbPercent.Name = "_lbPercent";
            this._lbPercent.Size = new System.Drawing.Size(18, 13);
            this._lbPercent.TabIndex = 11;
            this._lbPercent.Text = "%";
            // 
            // _lbNoteApplay
            // 
            this._lbNoteApplay.AutoSize = true;
            this._lbNoteApplay.Location = new System.Drawing.Point(234, 116);
            this._lbNoteApplay.Name = "_lbNoteApplay";
            this._lbNoteApplay.Size = new System.Drawing.Size(46, 13);
            this._lbNoteApplay.TabIndex = 10;
            this._lbNoteApplay.Text = "apply to";
            // 
            // _nudTax2
            // 
            this._nudTax2.DecimalPlaces = 2;
            this._nudTax2.Location = new System.Drawing.Point(152, 113);
            this._nudTax2.Name = "_nudTax2";
            this._nudTax2.Size = new System.Drawing.Size(56, 21);
            this._nudTax2.TabIndex = 9;
            this._nudTax2.ValueChanged += new System.EventHandler(this._nudTax2_ValueChanged);
            // 
            // _txtNameTax2
            // 
            this._txtNameTax2.Location = new System.Drawing.Point(48, 113);
            this._txtNameTax2.Name = "_txtNameTax2";
            this._txtNameTax2.Size = new System.Drawing.Size(98, 21);
            this._txtNameTax2.TabIndex = 8;
            this._txtNameTax2.Text = "Tax 2";
            this._txtNameTax2.TextChanged += new System.EventHandler(this._txtNameTax2_TextChanged);
            // 
            // _lbTax2
            // 
            this._lbTax2.AutoSize = true;
            this._lbTax2.Location = new System.Drawing.Point(9, 116);
            this._lbTax2.Name = "_lbTax2";
            this._lbTax2.Size = new System.Drawing.Size(34, 13);
            this._lbTax2.TabIndex = 7;
            this._lbTax2.Text = "Tax 2";
            // 
            // _txtNameTax1
            // 
            this._txtNameTax1.Location = new System.Drawing.Point(48, 86);
            this._txtNameTax1.Name = "_txtNameTax1";
            this._txtNameTax1.Size = new System.Drawing.Size(98, 21);
            this._txtNameTax1.TabIndex = 6;
            this._txtNameTax1.Text = "Tax 1";
            this._txtNameTax1.TextChanged += new System.EventHandler(this._txtNameTax1_TextChanged);
            // 
            // _lblTerms
            // 
            this._lblTerms.AutoSize = true;
            this._lblTerms.Location = new System.Drawing.Point(8, 62);
            this._lblTerms.Name = "_lblTerms";
            this._lblTerms.Size = new System.Drawing.Size(86, 13);
            this._lblTerms.TabIndex = 4;
            this._lblTerms.Text = "Payment terms :";
            // 
            // _cbxTerms
            // 
            this._cbxTerms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxTerms.Location = new System.Drawing.Point(110, 59);
            this._cbxTerms.Name = "_cbxTerms";
            this._cbxTerms.Size = new System.Drawing.Size(98, 21);
            this._cbxTerms.TabIndex = 5;
            this._cbxTerms.SelectedIndexChanged += new System.EventHandler(this._txtTerms_TextChanged);
            // 
            // _lblTax
            // 
            this._lblTax.AutoSize = true;
            this._lblTax.Location = new System.Drawing.Point(8, 89);
            this._lblTax.Name = "_lblTax";
            this._lblTax.Size = new System.Drawing.Size(34, 13);
            this._lblTax.TabIndex = 3;
            this._lblTax.Text = "Tax 1";
            // 
            // _nudTax
            // 
            this._nudTax.DecimalPlaces = 2;
            this._nudTax.Location = new System.Drawing.Point(152, 86);
            this._nudTax.Name = "_nudTax";
            this._nudTax.Size = new System.Drawing.Size(56, 21);
            this._nudTax.TabIndex = 4;
            this._nudTax.ValueChanged += new System.EventHandler(this._nudTax_ValueChanged);
            // 
            // _txtInvoiceNumber
            // 
            this._txtInvoiceNumber.Location = new System.Drawing.Point(88, 32);
            this._txtInvoiceNumber.Name = "_txtInvoiceNumber";
            this._txtInvoiceNumber.Size = new System.Drawing.Size(120, 21);
            this._txtInvoiceNumber.TabIndex = 3;
            this._txtInvoiceNumber.TextChanged += new System.EventHandler(this._txtInvoiceNumber_TextChanged);
            // 
            // _lblInvoiceN
            // 
            this._lblInvoiceN.AutoSize = true;
            this._lblInvoiceN.Location = new System.Drawing.Point(8, 32);
            this._lblInvoiceN.Name = "_lblInvoiceN";
            this._lblInvoiceN.Size = new System.Drawing.Size(60, 13);
            this._lblInvoiceN.TabIndex = 0;
            this._lblInvoiceN.Text = "Invoice # :";
            // 
            // _lblHeader
            // 
            this._lblHeader.AutoSize = true;
            this._lblHeader.Location = new System.Drawing.Point(368, 177);
            this._lblHeader.Name = "_lblHeader";
            this._lblHeader.Size = new System.Drawing.Size(46, 13);
            this._lblHeader.TabIndex = 6;
            this._lblHeader.Text = "Header:";
            // 
            // _rtxtHeader
            // 
            this._rtxtHeader.Location = new System.Drawing.Point(368, 193);
            this._rtxtHeader.Name = "_rtxtHeader";
            this._rtxtHeader.Size = new System.Drawing.Size(359, 56);
            this._rtxtHeader.TabIndex = 7;
            this._rtxtHeader.Text = "";
            this._rtxtHeader.TextChanged += new System.EventHandler(this._rtxtHeader_TextChanged);
            // 
            // _cbxIncludeTimeFrom
            // 
            this._cbxIncludeTimeFrom.Location = new System.Drawing.Point(226, 320);
            this._cbxIncludeTimeFrom.Name = "_cbxIncludeTimeFrom";
            this._cbxIncludeTimeFrom.Size = new System.Drawing.Size(176, 24);
            this._cbxIncludeTimeFrom.TabIndex = 4;
            this._cbxIncludeTimeFrom.Text = "Include detailed time";
            this._cbxIncludeTimeFrom.CheckedChanged += new System.EventHandler(this._cbxIncludeTimeFrom_CheckedChanged);
            // 
            // _wizardPage2
            // 
            this._wizardPage2.Controls.Add(this.treeViewToolBar1);
            this._wizardPage2.Controls.Add(this._cbSelectAll);
            this._wizardPage2.Controls.Add(this._lbStep2);
            this._wizardPage2.Controls.Add(this._treeView);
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
            this._wizardPage2.Size = new System.Drawing.Size(591, 502);
            this._wizardPage2.SubTitle = "";
            this._wizardPage2.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage2.TabIndex = 2;
            // 
            // treeViewToolBar1
            // 
            this.treeViewToolBar1.Location = new System.Drawing.Point(201, 40);
            this.treeViewToolBar1.Name = "treeViewToolBar1";
            this.treeViewToolBar1.Size = new System.Drawing.Size(150, 24);
            this.treeViewToolBar1.TabIndex = 15;
            this.treeViewToolBar1.Tree = this._treeView;
            // 
            // _treeView
            // 
            this._treeView.CheckBoxes = true;
            this._treeView.Location = new System.Drawing.Point(203, 64);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(388, 403);
            this._treeView.TabIndex = 13;
            this._treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this._treeView_BeforeCheck);
            // 
            // _cbSelectAll
            // 
            this._cbSelectAll.AutoSize = true;
            this._cbSelectAll.Location = new System.Drawing.Point(207, 473);
            this._cbSelectAll.Name = "_cbSelectAll";
            this._cbSelectAll.Size = new System.Drawing.Size(68, 17);
            this._cbSelectAll.TabIndex = 14;
            this._cbSelectAll.Text = "Select all";
            this._cbSelectAll.UseVisualStyleBackColor = true;
            this._cbSelectAll.CheckedChanged += new System.EventHandler(this._cbSelectAll_CheckedChanged);
            // 
            // _lbStep2
            // 
            this._lbStep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lbStep2.Dock = System.Windows.Forms.DockStyle.Top;
            this._lbStep2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbStep2.Location = new System.Drawing.Point(200, 0);
            this._lbStep2.Name = "_lbStep2";
            this._lbStep2.Size = new System.Drawing.Size(391, 40);
            this._lbStep2.TabIndex = 12;
            this._lbStep2.Text = "Step 2 of 4: Please select tasks and projects to be included in the report";
            this._lbStep2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 502);
            this.panel2.TabIndex = 1;
            // 
            // _wizardPage1
            // 
            this._wizardPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this._wizardPage1.Controls.Add(this._lblStep);
            this._wizardPage1.Controls.Add(this.gbUsers);
            this._wizardPage1.Controls.Add(this._gbDateRange);
            this._wizardPage1.Controls.Add(this._gbReportType);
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
            this._wizardPage1.Size = new System.Drawing.Size(591, 502);
            this._wizardPage1.SubTitle = "";
            this._wizardPage1.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage1.TabIndex = 1;
            this._wizardPage1.TabStop = true;
            this._wizardPage1.VisibleChanged += new System.EventHandler(this._wizardPage1_VisibleChanged);
            // 
            // _lblStep
            // 
            this._lblStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._lblStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblStep.Location = new System.Drawing.Point(200, 0);
            this._lblStep.Name = "_lblStep";
            this._lblStep.Size = new System.Drawing.Size(391, 40);
            this._lblStep.TabIndex = 8;
            this._lblStep.Text = "Step 1 of 4 :  Please select Report Type and Date Range ";
            this._lblStep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbUsers
            // 
            this.gbUsers.Controls.Add(this._clbUsers);
            this.gbUsers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbUsers.ForeColor = System.Drawing.SystemColors.Desktop;
            this.gbUsers.Location = new System.Drawing.Point(217, 352);
            this.gbUsers.Name = "gbUsers";
            this.gbUsers.Size = new System.Drawing.Size(359, 104);
            this.gbUsers.TabIndex = 11;
            this.gbUsers.TabStop = false;
            this.gbUsers.Text = "Users";
            // 
            // _clbUsers
            // 
            this._clbUsers.Location = new System.Drawing.Point(16, 24);
            this._clbUsers.Name = "_clbUsers";
            this._clbUsers.Size = new System.Drawing.Size(168, 68);
            this._clbUsers.Sorted = true;
            this._clbUsers.TabIndex = 0;
            this._clbUsers.CheckOnClick = true;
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
            this._gbDateRange.Location = new System.Drawing.Point(217, 240);
            this._gbDateRange.Name = "_gbDateRange";
            this._gbDateRange.Size = new System.Drawing.Size(359, 104);
            this._gbDateRange.TabIndex = 10;
            this._gbDateRange.TabStop = false;
            this._gbDateRange.Text = "Date Range";
            // 
            // _cmbDateRange
            // 
            this._cmbDateRange.AutoSize = true;
            this._cmbDateRange.Location = new System.Drawing.Point(16, 24);
            this._cmbDateRange.Name = "_cmbDateRange";
            this._cmbDateRange.Size = new System.Drawing.Size(168, 22);
            this._cmbDateRange.TabIndex = 5;
            this._cmbDateRange.ValueChanged += new System.EventHandler(this.OnDateRangeChanged);
            // 
            // _dtpTo
            // 
            this._dtpTo.Enabled = false;
            this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpTo.Location = new System.Drawing.Point(72, 72);
            this._dtpTo.Name = "_dtpTo";
            this._dtpTo.Size = new System.Drawing.Size(112, 21);
            this._dtpTo.TabIndex = 4;
            this._dtpTo.ValueChanged += new System.EventHandler(this.OnTimeToChanged);
            // 
            // _dtpFrom
            // 
            this._dtpFrom.Enabled = false;
            this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dtpFrom.Location = new System.Drawing.Point(72, 48);
            this._dtpFrom.Name = "_dtpFrom";
            this._dtpFrom.Size = new System.Drawing.Size(112, 21);
            this._dtpFrom.TabIndex = 3;
            this._dtpFrom.ValueChanged += new System.EventHandler(this.OnTimeFromChanged);
            // 
            // _lblTo
            // 
            this._lblTo.AutoSize = true;
            this._lblTo.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblTo.Location = new System.Drawing.Point(16, 72);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(21, 13);
            this._lblTo.TabIndex = 2;
            this._lblTo.Text = "To";
            // 
            // _lblFrom
            // 
            this._lblFrom.AutoSize = true;
            this._lblFrom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblFrom.Location = new System.Drawing.Point(16, 48);
            this._lblFrom.Name = "_lblFrom";
            this._lblFrom.Size = new System.Drawing.Size(36, 13);
            this._lblFrom.TabIndex = 1;
            this._lblFrom.Text = "From";
            // 
            // _gbReportType
            // 
            this._gbReportType.Controls.Add(this.flowLayoutPanel1);
            this._gbReportType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._gbReportType.ForeColor = System.Drawing.SystemColors.Desktop;
            this._gbReportType.Location = new System.Drawing.Point(217, 40);
            this._gbReportType.Name = "_gbReportType";
            this._gbReportType.Size = new System.Drawing.Size(359, 184);
            this._gbReportType.TabIndex = 9;
            this._gbReportType.TabStop = false;
            this._gbReportType.Text = "Report Type";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._rbSTReport);
            this.flowLayoutPanel1.Controls.Add(this._rbDTReport);
            this.flowLayoutPanel1.Controls.Add(this._rbSEReport);
            this.flowLayoutPanel1.Controls.Add(this._rbDEReport);
            this.flowLayoutPanel1.Controls.Add(this._rbSI);
            this.flowLayoutPanel1.Controls.Add(this._rbDI);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 20);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(337, 150);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // _rbSTReport
            // 
            this._rbSTReport.AutoSize = true;
            this._rbSTReport.Checked = true;
            this._rbSTReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbSTReport.Location = new System.Drawing.Point(3, 3);
            this._rbSTReport.Name = "_rbSTReport";
            this._rbSTReport.Size = new System.Drawing.Size(185, 17);
            this._rbSTReport.TabIndex = 0;
            this._rbSTReport.TabStop = true;
            this._rbSTReport.Text = "Summary Timesheet Report";
            this._rbSTReport.CheckedChanged += new System.EventHandler(this.OnSummaryTimeSheetReportChanged);
            // 
            // _rbDTReport
            // 
            this._rbDTReport.AutoSize = true;
            this._rbDTReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbDTReport.Location = new System.Drawing.Point(3, 26);
            this._rbDTReport.Name = "_rbDTReport";
            this._rbDTReport.Size = new System.Drawing.Size(177, 17);
            this._rbDTReport.TabIndex = 1;
            this._rbDTReport.Text = "Detailed Timesheet Report";
            this._rbDTReport.CheckedChanged += new System.EventHandler(this.OnDetailedTimeSheetReportChanged);
            // 
            // _rbSEReport
            // 
            this._rbSEReport.AutoSize = true;
            this._rbSEReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbSEReport.Location = new System.Drawing.Point(3, 49);
            this._rbSEReport.Name = "_rbSEReport";
            this._rbSEReport.Size = new System.Drawing.Size(178, 17);
            this._rbSEReport.TabIndex = 4;
            this._rbSEReport.Text = "Summary Expenses Report";
            this._rbSEReport.CheckedChanged += new System.EventHandler(this.OnSummaryExpensesReportChanged);
            // 
            // _rbDEReport
            // 
            this._rbDEReport.AutoSize = true;
            this._rbDEReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbDEReport.Location = new System.Drawing.Point(3, 72);
            this._rbDEReport.Name = "_rbDEReport";
            this._rbDEReport.Size = new System.Drawing.Size(170, 17);
            this._rbDEReport.TabIndex = 5;
            this._rbDEReport.Text = "Detailed Expenses Report";
            this._rbDEReport.CheckedChanged += new System.EventHandler(this.OnDetailedExpensesReportChanged);
            // 
            // _rbSI
            // 
            this._rbSI.AutoSize = true;
            this._rbSI.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbSI.Location = new System.Drawing.Point(3, 95);
            this._rbSI.Name = "_rbSI";
            this._rbSI.Size = new System.Drawing.Size(125, 17);
            this._rbSI.TabIndex = 2;
            this._rbSI.Text = "Summary Invoice";
            this._rbSI.CheckedChanged += new System.EventHandler(this.OnSummaryInvoiceChanged);
            // 
            // _rbDI
            // 
            this._rbDI.AutoSize = true;
            this._rbDI.ForeColor = System.Drawing.SystemColors.ControlText;
            this._rbDI.Location = new System.Drawing.Point(3, 118);
            this._rbDI.Name = "_rbDI";
            this._rbDI.Size = new System.Drawing.Size(117, 17);
            this._rbDI.TabIndex = 3;
            this._rbDI.Text = "Detailed Invoice";
            this._rbDI.CheckedChanged += new System.EventHandler(this.OnDetailedInvoiceChanged);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 502);
            this.panel1.TabIndex = 1;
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
            this._wizardPage4.Size = new System.Drawing.Size(591, 502);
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
            this._txtReportName.KeyDown += new System.Windows.Forms.KeyEventHandler(this._txtReportName_KeyDown);
            // 
            // _lblSaveAs
            // 
            this._lblSaveAs.AutoSize = true;
            this._lblSaveAs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lblSaveAs.Location = new System.Drawing.Point(224, 80);
            this._lblSaveAs.Name = "_lblSaveAs";
            this._lblSaveAs.Size = new System.Drawing.Size(86, 14);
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
            this.panel4.Size = new System.Drawing.Size(200, 502);
            this.panel4.TabIndex = 1;
            // 
            // ReportsWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(591, 542);
            this.Controls.Add(this._wizard);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportsWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Wizard";
            this.Load += new System.EventHandler(this.ReportsWizard_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ReportsWizard_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnWizardKeyPressed);
            this._wizard.ResumeLayout(false);
            this._wizardPage3.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this._groupPage3.ResumeLayout(false);
            this._groupExpenseBilling.ResumeLayout(false);
            this._groupBilling.ResumeLayout(false);
            this._groupBilling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTax2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudTax)).EndInit();
            this._wizardPage2.ResumeLayout(false);
            this._wizardPage2.PerformLayout();
            this._wizardPage1.ResumeLayout(false);
            this.gbUsers.ResumeLayout(false);
            this._gbDateRange.ResumeLayout(false);
            this._gbDateRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbDateRange)).EndInit();
            this._gbReportType.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._wizardPage4.ResumeLayout(false);
            this._wizardPage4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers
        #region OnDateRangeChanged
        /// <summary>
        /// Runs each time the range combo changes, whether the user picks a range or code sets one.
        /// Both pickers can be edited only for "Selected period"; for every other range they are
        /// filled in and locked.
        /// </summary>
        private void OnDateRangeChanged(object sender, EventArgs e)
        {
            // With no value selected, the pickers keep their current state and dates.
            if (_cmbDateRange.Value == null) return;
            if (_cmbDateRange.Value.Equals(ReportDateRange.SelectedPeriod))
            {
                _dtpFrom.Enabled = true;
                _dtpTo.Enabled = true;
            }
            else
            {
                _dtpFrom.Enabled = false;
                _dtpTo.Enabled = false;
            }
            // SetFromTo runs only when the value really is a ReportDateRange.
            if (_cmbDateRange.Value is ReportDateRange)
                this.SetFromTo((ReportDateRange)_cmbDateRange.Value);
        }

        /// <summary>
        /// This returns the earliest entry date for the selected type. Expense reports use
        /// expenses, timesheets use time entries, and invoices take the earlier of the two. When
        /// both are equal either value is the same. These fields hold DateTime.MinValue until
        /// ReportsWizard_Load fills them.
        /// </summary>
        private DateTime GetFrom()
        {
            if (_rbSEReport.Checked || _rbDEReport.Checked)
            {
                return this.minExpenseDate;
            }
            else if (_rbSTReport.Checked || _rbDTReport.Checked)
            {
                return this.minTimeEntryDate;
            }
            else if (_rbSI.Checked || _rbDI.Checked)
            {
                // For invoices the earlier start wins. If the first time entry comes before the
                // first expense, the time-entry date is used, and otherwise the expense date.
                if (this.minTimeEntryDate < this.minExpenseDate)
                {
                    return this.minTimeEntryDate;
                }
                else if (this.minTimeEntryDate > this.minExpenseDate)
                {
                    return this.minExpenseDate;
                }
                else
                {
                    return this.minExpenseDate;
                }
            }
            // This is reached only when none of the six report-type radios is checked.
            return DateTime.Today;
        }

        /// <summary>
        /// This is the mirror of GetFrom. Invoices take the later of the two maximum entry dates.
        /// </summary>
        private DateTime GetTo()
        {
            if (_rbSEReport.Checked || _rbDEReport.Checked)
            {
                return this.maxExpenseDate;
            }
            else if ((_rbSTReport.Checked) || (_rbDTReport.Checked))
            {
                return this.maxTimeEntryDate;
            }
            else if (_rbSI.Checked || _rbDI.Checked)
            {
                // For invoices the later end wins, so a last expense after the last time entry
                // makes the expense date the end of the range.
                if (this.maxTimeEntryDate > this.maxExpenseDate)
                {
                    return this.maxTimeEntryDate;
                }
                else if (this.maxTimeEntryDate < this.maxExpenseDate)
                {
                    return this.maxExpenseDate;
                }
                else
                {
                    return this.maxExpenseDate;
                }
            }
            // This is reached only when no report-type radio is checked.
            return DateTime.Today;
        }
        #endregion

        /// <summary>
        /// Turns a named range into concrete From and To values and writes them into the pickers
        /// without raising their ValueChanged events. Week, month and year bounds come from
        /// DateUtilities. Today is taken at start of day, so "Today" and "Yesterday" give the same
        /// day at both ends.
        /// </summary>
        private void SetFromTo(ReportDateRange range)
        {
            DateTime from;
            DateTime to;
            DateTime currentDay = DateUtilities.GetStartOfDay(DateTime.Today);

            #region Switch
            // Every case assigns both from and to, and the default case covers any other enum
            // value with today at both ends.
            switch (range)
            {
                case ReportDateRange.AllDates:
                    // These depend on the checked report type, which is why the report-type
                    // handlers call back into this case.
                    from = GetFrom();
                    to = GetTo();
                    break;

                // "Selected period" seeds the pickers with the full time-entry span.
                // OnDateRangeChanged enables both pickers only for this choice, so the user can
                // narrow the span.
                case ReportDateRange.SelectedPeriod:
                    from = TimeEntryService.GetMinEntryDate();
                    to = TimeEntryService.GetMaxEntryDate();
                    break;

                case ReportDateRange.Today:
                    // From equals To here. CheckDate accepts that, so a one-day range passes page
                    // 1.
                    from = currentDay;
                    to = currentDay;
                    break;

                case ReportDateRange.Yesterday:
                    // Both ends are the start of the previous day.
                    from = currentDay.AddDays(-1);
                    to = currentDay.AddDays(-1);
                    break;

                case ReportDateRange.ThisWeek:
                    from = DateUtilities.GetStartOfCurrentWeek();
                    to = DateUtilities.GetEndOfCurrentWeek();
                    // When weeks start on Monday, both ends move one day later (six days earlier on
                    // a Sunday), keeping a seven-day span. For example, 7th–13th becomes 8th–14th.
                    if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        // On a Sunday the week computed by DateUtilities is moved back six days
                        // instead, so the range still contains today.
                        int shift = currentDay.DayOfWeek == DayOfWeek.Sunday ? -6 : 1;
                        from = from.AddDays(shift);
                        to = to.AddDays(shift);
                    }
                    break;

                case ReportDateRange.LastWeek:
                    from = DateUtilities.GetStartOfLastWeek();
                    to = DateUtilities.GetEndOfLastWeek();
                    // For the previous week the Monday shift is always one day later.
                    if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
                    {
                        from = from.AddDays(1);
                        to = to.AddDays(1);
                    }
                    break;

                case ReportDateRange.ThisMonth:
                    // Month bounds come from DateUtilities and need no adjustment for the
                    // week-start setting.
                    from = DateUtilities.GetStartOfCurrentMonth();
                    to = DateUtilities.GetEndOfCurrentMonth();
                    break;

                case ReportDateRange.LastMonth:
                    from = DateUtilities.GetStartOfLastMonth();
                    to = DateUtilities.GetEndOfLastMonth();
                    break;

                case ReportDateRange.ThisYear:
                    // Year bounds come from DateUtilities as well.
                    from = DateUtilities.GetStartOfCurrentYear();
                    to = DateUtilities.GetEndOfCurrentYear();
                    break;

                case ReportDateRange.LastYear:
                    from = DateUtilities.GetStartOfLastYear();
                    to = DateUtilities.GetEndOfLastYear();
                    break;

                default:
                    // Any range value not listed above falls back to a one-day range on today.
                    from = DateTime.Today;
                    to = DateTime.Today;
                    break;
            }
            #endregion

            // The handlers are detached so these programmatic assignments raise no ValueChanged
            // events. They are re-attached afterwards so user edits still reach them.
            _dtpFrom.ValueChanged -= this.OnTimeFromChanged;
            _dtpTo.ValueChanged -= this.OnTimeToChanged;

            _dtpFrom.Value = from;
            _dtpTo.Value = to;

            _dtpFrom.ValueChanged += this.OnTimeFromChanged;
            _dtpTo.ValueChanged += this.OnTimeToChanged;
        }


        /// <summary>
        /// Called when leaving page 1 and by the application-wide Refresh command. It clears every
        /// node and asks a new provider for the customer nodes, with the wait cursor shown
        /// meanwhile. All check states are lost, so the caller must restore them.
        /// </summary>
        private void FillTreeView()
        {
            Cursor.Current = Cursors.WaitCursor;
            // create node provider
            _dataProvider = new Controls.NativeTreeViewDataProvider();
            _treeView.Nodes.Clear();

            // fill tree view
            _dataProvider.RequestCustomerNodes(_treeView, true);
            Cursor.Current = Cursors.Default;
        }

        #region treeView event handlers
        private void treeViewToolBar1_RefreshTree(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// The wizard raises this on each Next click. Leaving page 1 is detected through
        /// CurrentTabIndex 0, and arrival at pages 3 and 4 through NewTabIndex 2 and 3. Setting
        /// AllowPageChange to false keeps the user on the current page. Each block reads or writes
        /// _report, which is the only place the choices are kept between pages.
        /// </summary>
        private void OnNextClicked(object sender, Controls.Wizard.WizardEventArgs e)
        {
            #region first page
            if (e.CurrentTabIndex == 0)
            {
                // The whole date range is checked before anything is copied into the report.
                if (!CheckDate(_dtpFrom.Value, _dtpTo.Value))
                {
                    MessageBox.Show(GetString("TimeRangeError"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The from date is reset to the to date, so the next click passes CheckDate.
                    // The page change is refused this time.
                    _dtpFrom.Value = _dtpTo.Value;
                    e.AllowPageChange = false;
                    return;
                }
                // FillTreeView clears and rebuilds every node, which drops all checks.
                // ReportToTreeView must run after it to restore the report's selection.
                FillTreeView();
                // If "Select all" was checked, clearing it runs SetCheckedForAllNodes(false). That
                // has to happen before ReportToTreeView, or it would wipe the restored checks.
                this._cbSelectAll.Checked = false;
                // The combo value must be a ReportDateRange here; the cast does not accept any
                // other value.
                _report.DateRange = (ReportDateRange)_cmbDateRange.Value;
                _report.From = _dtpFrom.Value;
                _report.To = _dtpTo.Value;
                string allowedUsers = string.Empty;
                // In the Personal version the checked list box is ignored, whatever it holds.
                if (SecurityManager.GetCurrentVersion() == Versions.Personal)
                {
                    // The list always ends in a comma. The Personal version stores only the
                    // current user, e.g. "5,". Otherwise the id of each checked entry is appended
                    // in list order, and the "All" entry contributes 0, so "All" plus user 7 gives
                    // "0,7,".
                    allowedUsers = NavigationHelper.CurrentUser.UserId.ToString() + ",";
                }
                else
                {
                    // Each checked item is a Hashtable key, so users[key] gives the id stored by
                    // AddUser or the 0 stored for "All".
                    foreach (object key in _clbUsers.CheckedItems)
                    {
                        allowedUsers += users[key].ToString() + ",";
                    }
                }
                _report.AllowedUsers = allowedUsers;

                // Checks customers, projects and tasks that the report already lists, so an edited
                // report or a return from page 2 keeps its selection.
                ReportToTreeView();

                // Invoices allow a single customer (see _treeView_BeforeCheck), so "Select all"
                // would conflict and is hidden.
                if((_report is SummaryInvoice) || (_report is DetailedInvoice))
                    _cbSelectAll.Visible = false;
                else
                    _cbSelectAll.Visible = true;
            }
            #endregion
            #region second page
            if (e.NewTabIndex == 1)
            {
            }
            #endregion
            #region third page
            if (e.NewTabIndex == 2)
            {
                // At least one top-level customer node must be checked. Only then are the tree's
                // checks copied into the report.
                if (!IsSelectedCustomerNodeExists())
                {
                    if ((_report is SummaryInvoice) || (_report is DetailedInvoice))
                        MessageBox.Show(GetString("SelectOneCustomerRequest"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show(GetString("SelectCustomerRequest"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.AllowPageChange = false;
                    return;
                }
                // Customers, projects and tasks in the report are replaced by the tree's current
                // checks every time page 3 is entered.
                TreeViewToReport();
                // Each branch below sets which page-3 controls show for the report type, relabels
                // the grouping radios with that type's resource keys, and then sets the controls
                // from the report. Keys ending in "a" are used by the detailed timesheet and
                // detailed expense types, and keys ending in "b" by the summary invoice.
                if (_report is SummaryTimesheetReport)
                {
                    // Layout is suspended while many controls change visibility, so the flow panel
                    // re-lays out once at ResumeLayout.
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbxIncludeTimeFrom1.Hide();
                    _cbxIncludeUserName.Hide();
                    _cbxIncludeTimeFrom.Hide();
                    _cbShowEmptyLogs.Show();
                    _cbIncludeUser.Visible = false;

                    _cbxIncludeTimeEntryDesc.Visible = false;
                    _cbMarkTaxable.Visible = false;

                    _groupPage3.Text = GetString("GBLabel");
                    _rbPage31.Text = GetString("RBPage31");
                    _rbPage32.Text = GetString("RBPage32");
                    _rbPage33.Text = GetString("RBPage33");
                    _wizardPage3.ResumeLayout();
                    // The group radios are set while _isInitialization is false. The handler of
                    // the newly checked radio writes the same group back into _report.
                    _rbPage31.Checked =
                        ((SummaryTimesheetReport)_report).Group == GroupST.Task;
                    _rbPage32.Checked =
                        ((SummaryTimesheetReport)_report).Group == GroupST.Category;
                    _rbPage33.Checked =
                        ((SummaryTimesheetReport)_report).Group == GroupST.Day;
                    _cbIncludeUser.Checked = ReportSettings.Default.ShowEmptyLogs;
                    // Timesheet and expense reports have no invoice header, so the header box and
                    // label are hidden.
                    ShowHeaderControls(false);
                }
                else if (_report is DetailedTimesheetReport)
                {
                    // Only the detailed timesheet shows the detailed-time and user-name boxes.
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbIncludeUser.Show();
                    _cbxIncludeTimeFrom1.Show();
                    _cbxIncludeUserName.Show();
                    _cbxIncludeTimeFrom.Hide();
                    _cbShowEmptyLogs.Show();
                    _cbxIncludeTimeEntryDesc.Hide();
                    _cbIncludeUser.Visible = false;
                    _cbMarkTaxable.Visible = false;
                    _groupPage3.Text = GetString("GBLabela");
                    _rbPage31.Text = GetString("RBPage31a");
                    _rbPage32.Text = GetString("RBPage32a");
                    _rbPage33.Text = GetString("RBPage33a");
                    _wizardPage3.ResumeLayout();
                    _rbPage31.Checked =
                        ((DetailedTimesheetReport)_report).Group == GroupIST.Task;
                    _rbPage32.Checked =
                        ((DetailedTimesheetReport)_report).Group == GroupIST.Category;
                    _rbPage33.Checked =
                        ((DetailedTimesheetReport)_report).Group == GroupIST.Day;
                    // Checking the box fires _cbxIncludeTimeFrom1_CheckedChanged, which writes the
                    // same value back into the detailed timesheet.
                    _cbxIncludeTimeFrom1.Checked =
                        ((DetailedTimesheetReport)_report).IsTimeIncluded;
                    _cbIncludeUser.Checked =
                        ReportSettings.Default.ShowEmptyLogs;
                    ShowHeaderControls(false);
                }

                else if (_report is SummaryExpensesReport)
                {
                    // Summary expense reports show only the grouping radios.
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbxIncludeTimeFrom1.Hide();
                    _cbxIncludeUserName.Hide();
                    _cbxIncludeTimeFrom.Hide();
                    _cbIncludeUser.Hide();
                    _cbShowEmptyLogs.Hide();
                    _cbIncludeUser.Visible = false;
                    _cbxIncludeTimeEntryDesc.Visible = false;
                    _cbMarkTaxable.Visible = false;
                    _groupPage3.Text = GetString("GBLabel");
                    _rbPage31.Text = GetString("RBPage31");
                    _rbPage32.Text = GetString("RBPage32");
                    _rbPage33.Text = GetString("RBPage33");
                    _wizardPage3.ResumeLayout();
                    // Summary expense grouping uses its own GroupSE values.
                    _rbPage31.Checked =
                        ((SummaryExpensesReport)_report).Group == GroupSE.Task;
                    _rbPage32.Checked =
                        ((SummaryExpensesReport)_report).Group == GroupSE.Category;
                    _rbPage33.Checked =
                        ((SummaryExpensesReport)_report).Group == GroupSE.Day;
                    ShowHeaderControls(false);
                }
                else if (_report is DetailedExpensesReport)
                {
                    // Detailed expense reports group by the same GroupIST values as detailed
                    // timesheets.
                    _wizardPage3.SuspendLayout();
                    _groupBilling.Hide();
                    _groupPage3.Show();
                    _cbxIncludeTimeFrom1.Hide();
                    _cbxIncludeUserName.Hide();
                    _cbxIncludeTimeFrom.Hide();
                    _cbIncludeUser.Hide();
                    _cbxIncludeTimeEntryDesc.Hide();
                    _cbShowEmptyLogs.Hide();
                    _cbIncludeUser.Visible = false;
                    _cbMarkTaxable.Visible = false;
                    _groupPage3.Text = GetString("GBLabela");
                    _rbPage31.Text = GetString("RBPage31a");
                    _rbPage32.Text = GetString("RBPage32a");
                    _rbPage33.Text = GetString("RBPage33a");
                    _wizardPage3.ResumeLayout();
                    _rbPage31.Checked =
                        ((DetailedExpensesReport)_report).Group == GroupIST.Task;
                    _rbPage32.Checked =
                        ((DetailedExpensesReport)_report).Group == GroupIST.Category;
                    _rbPage33.Checked =
                        ((DetailedExpensesReport)_report).Group == GroupIST.Day;
                    // The box is hidden here, and its handler writes only into a
                    // DetailedTimesheetReport, so this assignment changes nothing in the expense
                    // report.
                    _cbxIncludeTimeFrom1.Checked =
                        ((DetailedExpensesReport)_report).IsTimeIncluded;
                    ShowHeaderControls(false);
                }
                else if (_report is SummaryInvoice)
                {
                    // The summary invoice shows both the grouping radios and the billing group.
                    _wizardPage3.SuspendLayout();
                    _cbxIncludeTimeEntryDesc.Hide();
                    _cbxIncludeTimeFrom1.Hide();
                    _cbxIncludeUserName.Hide();
                    _cbxIncludeTimeFrom.Hide();
                    _cbIncludeUser.Hide();
                    _cbShowEmptyLogs.Hide();
                    _cbIncludeUser.Visible = false;
                    _cbMarkTaxable.Visible = false;
                    _groupPage3.Show();
                    _rbPage31.Text = GetString("RBPage31b");
                    _rbPage32.Text = GetString("RBPage32b");
                    _rbPage33.Text = GetString("RBPage33b");
                    _groupBilling.Show();
                    _wizardPage3.ResumeLayout();
                    // A null number means the invoice has none yet, so it takes the saved counter
                    // plus one. A counter of 41 yields 42.
                    if (((SummaryInvoice)_report).InvoiceNumber == null)
                        ((SummaryInvoice)_report).InvoiceNumber = ReportSettings.Default.SummaryInvoiceNumber + 1;
                    // Setting the text fires _txtInvoiceNumber_TextChanged, which may write the
                    // number and the saved counter again.
                    _txtInvoiceNumber.Text = ((SummaryInvoice)_report).InvoiceNumber.ToString();
                    _nudTax.Value = ((SummaryInvoice)_report).Tax;
                    _nudTax2.Value = ((SummaryInvoice)_report).Tax2;
                    // Exactly one of the tax radios ends up checked when TaxType is Percent or
                    // Value. Each radio's handler writes its type into the invoice and into
                    // TaxSettings.
                    _rbTax1.Checked = ((SummaryInvoice)_report).TaxType == TaxType.Percent;
                    _rbTax2.Checked = ((SummaryInvoice)_report).TaxType == TaxType.Value;
                    _cbxTerms.SelectedText = ((SummaryInvoice)_report).Terms;
                    _rbPage31.Checked = ((SummaryInvoice)_report).Group.Equals(GroupSI.Task);
                    _rbPage32.Checked =
                        ((SummaryInvoice)_report).Group == GroupSI.Category;
                    _rbPage33.Checked =
                        ((SummaryInvoice)_report).Group == GroupSI.Day;
                    // Invoices show the header box, filled from the saved default header.
                    ShowHeaderControls(true);
                }
                else if (_report is DetailedInvoice)
                {
                    // The detailed invoice hides the grouping radios and shows its own boxes for
                    // the user column, entry descriptions and taxable marks.
                    _wizardPage3.SuspendLayout();
                    _groupPage3.Hide();
                    _cbxIncludeTimeFrom1.Hide();
                    _cbxIncludeUserName.Hide();
                    _cbxIncludeTimeFrom.Hide();
                    _cbIncludeUser.Hide();
                    _cbShowEmptyLogs.Hide();
                    _groupBilling.Show();
                    _cbIncludeUser.Visible = true;
                    _cbxIncludeTimeEntryDesc.Visible = true;
                    _cbMarkTaxable.Visible = true;
                    _wizardPage3.ResumeLayout();
                    DetailedInvoice invoice = _report as DetailedInvoice;
                    _cbxIncludeTimeEntryDesc.Checked = invoice.IsTimeEntryDescIncluded;
                    // The handler for this box casts _report to DetailedInvoice, which holds on
                    // this path.
                    _cbxIncludeTimeFrom.Checked = invoice.IsTimeIncluded;
                    _cbMarkTaxable.Checked = ReportSettings.Default.MarkTaxable;
                    // Detailed invoices draw their default number from the same
                    // SummaryInvoiceNumber counter, so both invoice types share one sequence.
                    if (invoice.InvoiceNumber == null)
                        invoice.InvoiceNumber = ReportSettings.Default.SummaryInvoiceNumber + 1;
                    _txtInvoiceNumber.Text = invoice.InvoiceNumber.ToString();
                    _nudTax.Value = invoice.Tax;
                    _nudTax2.Value = invoice.Tax2;
                    _rbTax1.Checked = invoice.TaxType == TaxType.Percent;
                    _rbTax2.Checked = invoice.TaxType == TaxType.Value;
                    // Terms are set from the invoice once the billing group is shown.
                    _cbxTerms.SelectedText = invoice.Terms;
                    ShowHeaderControls(true);
                }
                // The expense-billing options belong only to invoices. They are hidden when
                // expenses are not in use, except while editing an existing report.
                if ((_report is DetailedInvoice) || (_report is SummaryInvoice))
                {
                    _groupExpenseBilling.Visible = true;
                    if (!this.IsExpensesUsing && !this.isEditing)
                    {
                        this.DisableExpensesOn3thPage();
                    }
                }
                else
                {
                    _groupExpenseBilling.Visible = false;
                }

                // The billing labels are re-read from resources only when the billing group is
                // shown.
                if (_groupBilling.Visible)
                {
                    _groupBilling.Text = GetString("GroupBilling");
                    _lblInvoiceN.Text = GetString("InvoiceN");
                    _lblTax.Text = GetString("Tax");
                    _lblTerms.Text = GetString("Terms");
                }
            }
            #endregion
            #region fourth page
            // Leaving page 3 copies both tax rates into the invoice and also stores them as the
            // default tax settings. Any exception in that step is swallowed.
            if (e.NewTabIndex == 3)
            {
                // _nudTax is shown only for the two invoice types, so other reports skip this
                // block.
                if (_nudTax.Visible)
                {
                    try
                    {
                        if (_report is SummaryInvoice)
                        {
                            SummaryInvoice invoice = _report as SummaryInvoice;
                            invoice.Tax = _nudTax.Value;
                            invoice.Tax2 = _nudTax2.Value;
                        }
                        if (_report is DetailedInvoice)
                        {
                            DetailedInvoice invoice = _report as DetailedInvoice;
                            invoice.Tax = _nudTax.Value;
                            invoice.Tax2 = _nudTax2.Value;
                        }
                        TaxSettings.Default.Tax1 = _nudTax.Value;
                        TaxSettings.Default.Tax2 = _nudTax2.Value;
                    }
                    catch
                    {

                    }
                }
                // Focus goes to the name box on page 4, where pressing Enter runs the Finish
                // logic.
                _txtReportName.Focus();
            }
            #endregion
        }

        /// <summary>
        /// Showing the header loads the saved default with each "\n" turned into "\r\n", so "A\nB"
        /// becomes "A\r\nB". Setting Text fires _rtxtHeader_TextChanged, which copies the header
        /// into the report.
        /// </summary>
        private void ShowHeaderControls(bool p)
        {
            // Page 3 calls this with true for invoices and with false for all other report types.
            _rtxtHeader.Visible = p;
            _lblHeader.Visible = p;
            if (p)
                _rtxtHeader.Text = ReportSettings.Default.Header.Replace("\n", "\r\n");
        }

        #region UltraWinTree Event Handlers

        /// <summary>
        /// When a node expands, its children take the parent's checked or unchecked state. An
        /// indeterminate parent leaves the children as they are.
        /// </summary>
        private void OnNodeExplaned(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            Infragistics.Win.UltraWinTree.UltraTreeNode node = e.TreeNode;

            if (node.CheckedState == CheckState.Checked)
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode child in node.Nodes)
                    child.CheckedState = CheckState.Checked;
            else if (node.CheckedState == CheckState.Unchecked)
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode child in node.Nodes)
                    child.CheckedState = CheckState.Unchecked;

        }
        #endregion
        #region treeView event handlers
        /// <summary>
        /// For invoices, checking a node whose Tag is a Customer is cancelled whenever another
        /// top-level node is already checked. This keeps invoices to one customer.
        /// </summary>
        private void _treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if ((_report is SummaryInvoice) || (_report is DetailedInvoice))
            {
                foreach (TreeNode node in _treeView.Nodes)
                {
                    // Only top-level nodes are scanned, and only a node whose Tag is a Customer
                    // can be blocked, so project and task checks under the chosen customer are
                    // always allowed.
                    if (node.Checked && (e.Node.Tag is Customer) && (node != e.Node))
                    {
                        MessageBox.Show(GetString("SingleCustomerMessage"),
                            ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// path is the report name without extension. The metadata is read from "&lt;name&gt;.xml"
        /// in the user's report folder, and either a null restorer or a null restored report stops
        /// here with a warning.
        /// </summary>
        private void GenerateAndOpenReport(string path)
        {	
            // The style sheet is copied into the user's report folder on each run, replacing any
            // earlier copy there.
            string styleSheet = Path.Combine(NavigationHelper.WorkingFolder + 
                @"\reports\staticdata", "style.css");
            // The folder path is joined to the name by plain concatenation, so ReportFolderForUser
            // has to end with a path separator.
            string reportPath = NavigationHelper.ReportFolderForUser + path + ".xml";
            ReportRestorer restorer = ReportRestorerFactory.CreateRestorer(reportPath);
            
            if(restorer == null)
            {
                MessageBox.Show(GetString("InvalidReport"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            Report report = restorer.RestoreFromMetaData();

            if(report == null)
            {
                MessageBox.Show(GetString("InvalidReport"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            //copy the style sheet
            File.Copy(styleSheet, Path.Combine(NavigationHelper.ReportFolderForUser, "style.css"), true);

            //open the report
            HtmlViewer _Viewer = new HtmlViewer(path);

            // The generator writes the report and returns the path of the generated file, which
            // the viewer opens.
            IReportGenerator generator  = ReportGeneratorFacory.CreateForReport(report);
            string str = generator.GenerateReport(report);

            _Viewer.OpenFile(str);
            // The flag is set before the viewer is shown, so closing the wizard afterwards skips
            // the quit confirmation.
            this.ReportWasOpened = true;
            // ShowDialog blocks until the viewer is closed. Only then are the viewer disposed and
            // the generated file deleted.
            _Viewer.ShowDialog();
            _Viewer.Dispose();
            // The generated file lives only while the viewer is open and is deleted once the
            // viewer is closed.
            File.Delete(str);
        }
        #region _cmbDateRange text changed
        /// <summary>
        /// Every report-type handler recomputes an "All dates" range, because that span depends on
        /// the type. Each also replaces _report with a fresh instance, so customer, group and
        /// billing choices made for the previous type are discarded.
        /// </summary>
        private void OnSummaryTimeSheetReportChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                // Other ranges do not depend on the report type, so the pickers are left as they
                // are.
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                // The new report starts with the factory defaults. Dates, users and tree selection
                // are written into it again when page 1 is left.
                this._report = ReportFactory.Create(typeof(SummaryTimesheetReport));
            }
        }
        private void OnDetailedTimeSheetReportChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                // Same rule as the summary timesheet handler: only an "All dates" range is
                // recomputed.
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                this._report = ReportFactory.Create(typeof(DetailedTimesheetReport));
            }
        }
        private void OnDetailedExpensesReportChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                // Expense "All dates" ranges use the expense minimum and maximum from GetFrom and
                // GetTo.
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                this._report = ReportFactory.Create(typeof(DetailedExpensesReport));
            }
        }
        private void OnSummaryExpensesReportChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                _report = ReportFactory.Create(typeof(SummaryExpensesReport));
            }
        }
        private void OnSummaryInvoiceChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                // Invoice "All dates" ranges span both time entries and expenses.
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                _report = ReportFactory.Create(typeof(SummaryInvoice));
            }
        }
        private void OnDetailedInvoiceChanged(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                if ((ReportDateRange)_cmbDateRange.Value == ReportDateRange.AllDates)
                {
                    SetFromTo(ReportDateRange.AllDates);
                }
                _report = ReportFactory.Create(typeof(DetailedInvoice));
            }
        }
        #endregion

        private void OnTimeFromChanged(object sender, System.EventArgs e)
        {
        }
        private void OnTimeToChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Equal dates are allowed, so a one-day range passes.
        /// </summary>
        private bool CheckDate(DateTime from, DateTime to)
        {
            // The full DateTime is compared, times included, so on the same day a From later than
            // To fails.
            return (from <= to);
        }


        /// <summary>
        /// The unchecking radio also raises CheckedChanged, and that event is ignored. A
        /// DetailedInvoice has no grouping, since its group box is hidden.
        /// </summary>
        private void OnButton1GroupChecked(object sender, EventArgs e)
        {
            if (_isInitialization) return;
            // Without this check the radio being unchecked would also write its group, and
            // whichever event came last would win.
            if (!((RadioButton)sender).Checked) return;
            if (_report is SummaryTimesheetReport)
            {
                SummaryTimesheetReport report =
                    _report as SummaryTimesheetReport;
                report.SetGroup(GroupST.Task);
            }
            else if (_report is DetailedTimesheetReport)
            {
                DetailedTimesheetReport report =
                    _report as DetailedTimesheetReport;
                report.SetGroup(GroupIST.Task);
            }
            else if (_report is DetailedExpensesReport)
            {
                DetailedExpensesReport report = _report as DetailedExpensesReport;
                report.SetGroup(GroupIST.Task);
            }
            else if (_report is SummaryExpensesReport)
            {
                SummaryExpensesReport report = _report as SummaryExpensesReport;
                report.SetGroup(GroupSE.Task);
            }
            else if (_report is SummaryInvoice)
            {
                SummaryInvoice report =
                    _report as SummaryInvoice;
                report.SetGroup(GroupSI.Task);
            }
            else if (_report is DetailedInvoice) { }
        }
        private void OnButton2GroupChecked(object sender, EventArgs e)
        {
            // Same pattern as OnButton1GroupChecked, with Category as the group.
            if (_isInitialization) return;
            if (!((RadioButton)sender).Checked) return;
            if (_report is SummaryTimesheetReport)
            {
                SummaryTimesheetReport report =
                    _report as SummaryTimesheetReport;
                report.SetGroup(GroupST.Category);
            }
            else if (_report is DetailedTimesheetReport)
            {
                DetailedTimesheetReport report =
                    _report as DetailedTimesheetReport;
                report.SetGroup(GroupIST.Category);
            }
            else if (_report is DetailedExpensesReport)
            {
                DetailedExpensesReport report = _report as DetailedExpensesReport;
                report.SetGroup(GroupIST.Category);
            }
            else if (_report is SummaryExpensesReport)
            {
                SummaryExpensesReport report = _report as SummaryExpensesReport;
                report.SetGroup(GroupSE.Category);
            }
            else if (_report is SummaryInvoice)
            {
                SummaryInvoice report =
                    _report as SummaryInvoice;
                report.SetGroup(GroupSI.Category);
            }
            else if (_report is DetailedInvoice) { }
        }
        private void OnButton3GroupChecked(object sender, EventArgs e)
        {
            // Same pattern, with Day as the group.
            if (_isInitialization) return;
            if (!((RadioButton)sender).Checked) return;
            if (_report is SummaryTimesheetReport)
            {
                SummaryTimesheetReport report =
                    _report as SummaryTimesheetReport;
                report.SetGroup(GroupST.Day);
            }
            else if (_report is DetailedTimesheetReport)
            {
                DetailedTimesheetReport report =
                    _report as DetailedTimesheetReport;
                report.SetGroup(GroupIST.Day);
            }
            else if (_report is DetailedExpensesReport)
            {
                DetailedExpensesReport report = _report as DetailedExpensesReport;
                report.SetGroup(GroupIST.Day);
            }
            else if (_report is SummaryExpensesReport)
            {
                SummaryExpensesReport report = _report as SummaryExpensesReport;
                report.SetGroup(GroupSE.Day);
            }
            else if (_report is SummaryInvoice)
            {
                SummaryInvoice report =
                    _report as SummaryInvoice;
                report.SetGroup(GroupSI.Day);
            }
            else if (_report is DetailedInvoice) { }
        }

        /// <summary>
        /// The report's customer, project and task lists are cleared, then rebuilt from the checks.
        /// A project counts only under a checked customer, and a task only under a checked project
        /// or a checked parent task. A checked task under an unchecked project is left out.
        /// </summary>
        private void TreeViewToReport()
        {
            // Clearing first means nodes unchecked since the last visit to page 3 drop out of the
            // report.
            _report.DeleteAllCustomers();
            _report.DeleteAllProjects();
            _report.DeleteAllTasks();
            foreach (TreeNode cNode in this._treeView.Nodes)
            {
                if (cNode.Checked)
                {
                    // The top-level Tag is cast to Customer with no type check, which matches how
                    // the tree is filled.
                    _report.AddCustomer((Customer)cNode.Tag);
                    foreach (TreeNode node in cNode.Nodes)
                    {
                        if (node.Checked)
                        {
                            AddProjectNode(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks are restored by matching ids: customers, then projects, then two levels of tasks.
        /// Nodes deeper than that keep whatever check state they had. Project and task nodes with a
        /// null Tag stay unchecked.
        /// </summary>
        private void ReportToTreeView()
        {
            // Runs right after FillTreeView. Each node's check is set by searching the report's
            // lists, so work grows with nodes times report entries. Setting Checked raises
            // BeforeCheck, and for invoices that handler can cancel a second customer.
            foreach (TreeNode cNode in this._treeView.Nodes)
            {
                bool flag = false;
                foreach (Customer c in _report.GetAllCustomers())
                    if (c.CustomerID ==
                        ((Customer)cNode.Tag).CustomerID)
                    {
                        flag = true; break;
                    }
                cNode.Checked = flag;

                foreach (TreeNode node in cNode.Nodes)
                {
                    flag = false;
                    foreach (Project p in _report.GetAllProjects())
                        if (node.Tag != null && p.ProjectID ==
                            ((Project)node.Tag).ProjectID)
                        {
                            flag = true; break;
                        }
                    node.Checked = flag;

                    foreach (TreeNode t in node.Nodes)
                    {
                        flag = false;
                        foreach (ALBEZO.BusinessLogic.Entities.Task tsk in _report.GetAllTasks())
                            if (t.Tag != null && tsk.TaskID ==
                                ((ALBEZO.BusinessLogic.Entities.Task)t.Tag).TaskID)
                            {
                                flag = true; break;
                            }
                        t.Checked = flag;

                        foreach (TreeNode t1 in t.Nodes)
                        {
                            flag = false;
                            foreach (ALBEZO.BusinessLogic.Entities.Task tsk in _report.GetAllTasks())
                                if (t1.Tag != null && tsk.TaskID ==
                                    ((ALBEZO.BusinessLogic.Entities.Task)t1.Tag).TaskID)
                                {
                                    flag = true; break;
                                }
                            t1.Checked = flag;
                        }
                    }
                }
            }

        }

        private void AddProjectNode(TreeNode node)
        {
            // The project is added whenever its node is checked. Its task nodes count only when
            // checked themselves.
            _report.AddProject((Project)node.Tag);
            foreach (TreeNode childNode in node.Nodes)
                if (childNode.Checked)
                {
                    AddTaskNode(childNode);
                }
        }

        /// <summary>
        /// Subtasks are added depth-first, and only through an unbroken chain of checked nodes.
        /// </summary>
        private void AddTaskNode(TreeNode node)
        {
            // The recursion has no depth limit. It walks the whole checked chain below a project.
            _report.AddTask((ALBEZO.BusinessLogic.Entities.Task)node.Tag);
            foreach (TreeNode tnode in node.Nodes)
                if (tnode.Checked)
                {
                    AddTaskNode(tnode);
                }
        }

        #region _btnNext, _btnFinishsome
        /// <summary>
        /// Runs from the Finish button and from Enter in the name box. The order is: validate the
        /// name, resolve an existing file, write settings and metadata, generate and show the
        /// report, then reset _report and close. Each validation failure returns and leaves the
        /// wizard open on page 4.
        /// </summary>
        private void OnFinishClicked(object sender, System.EventArgs e)
        {
            // Trim with an empty char array strips white space, so a name of only spaces counts as
            // empty.
            if (_txtReportName.Text.TrimEnd(new char[0]).TrimStart(new char[0]).Equals(string.Empty))
            {
                MessageBox.Show(GetString("ReportTitleRequest"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtReportName.Focus();
                return;
            }
            else
            {
                // FileName is set before the length and character checks, so a rejected name still
                // stays on the report.
                _report.FileName = _txtReportName.Text;
                string title = _txtReportName.Text;
                
                string folderName = NavigationHelper.WorkingFolder + @"\" + @"reports" + @"\";
                if (_txtReportName.Text.TrimEnd(new char[0]).TrimStart(new char[0]).Equals(string.Empty))
                {
                    MessageBox.Show(GetString("ReportNameRequest"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _txtReportName.Focus();
                }
                else if (title.Length >= 260)
                {
                    MessageBox.Show(GetString("LongReportLitle"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // A name is rejected if it contains an invalid path character, starts with a
                    // backslash, or contains "/", "*" or ":" anywhere. For example, "Q1:sales" is
                    // refused.
                    int invalidCharAt = title.IndexOfAny(Path.GetInvalidPathChars());
                    bool startsWithBackslash = title.IndexOf("\\") == 0;
                    bool hasSlash = title.IndexOf("/") > -1;
                    bool hasStarOrColon = title.IndexOfAny(new char[] { '*', ':' }) > -1;
                    if (invalidCharAt > -1 || startsWithBackslash || hasSlash || hasStarOrColon)
                    {
                        MessageBox.Show(GetString("InvalidFileName"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    // Example: editing "Weekly" and saving it as "Weekly" overwrites it without a
                    // prompt. Saving it as "Monthly" when "Monthly.xml" exists asks first.
                    // Answering No returns focus to the name box.
                    if (IsFileExists(title + ".xml") && title != string.Empty)
                    {
                        // A new report asks before replacing a file with the same name. An edited
                        // report overwrites its own file without asking.
                        if (!isEditing || title != _originalFileName)
                            if (MessageBox.Show(string.Format(GetString("ReportExistsMessage"), title), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                _txtReportName.Focus();
                                return;
                            }
                        // The old metadata file is removed before the new one is written.
                        File.Delete(NavigationHelper.ReportFolderForUser + title + ".xml");
                    }

                    // Settings are saved and the metadata XML is written before
                    // GenerateAndOpenReport, because that method reads the XML back from the
                    // user's report folder.
                    IReportMetadataGenerator metaDataGen = ReportMetadataGeneratorFactory.CreateForReport(_report);
                    AlbezoSettingsManager.SaveAllSettings();
                    metaDataGen.GenerateMetaData(_report);
                    // The shared ReportHelper starts each run with an empty ExpensesToInvoiced
                    // list and with this report as CurrentReport.
                    ReportHelper.Instance.ExpensesToInvoiced.Clear();
                    ReportHelper.Instance.CurrentReport = _report;
                    GenerateAndOpenReport(title);
                    // _report is reset to a default summary timesheet, so nothing from this run is
                    // kept on the form.
                    _report = ReportFactory.Create(typeof(SummaryTimesheetReport));
                    // If GenerateAndOpenReport returned early, ReportWasOpened is still false, so
                    // this Close asks the quit question.
                    Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Names are compared exactly against the folder listing, with case counted.
        /// DirectoryInfo.GetFiles throws if the folder does not exist.
        /// </summary>
        private bool IsFileExists(string fileName)
        {
            // Only file names in the user's report folder are compared; subfolders are not
            // searched.
            DirectoryInfo dInfo = new DirectoryInfo(NavigationHelper.ReportFolderForUser);
            FileInfo[] finfos = dInfo.GetFiles();
            foreach (FileInfo info in finfos)
                if (info.Name == fileName) return true;
            return false;
        }

        /// <summary>
        /// Only top-level nodes are inspected, so a checked project under an unchecked customer
        /// does not count.
        /// </summary>
        private bool IsSelectedCustomerNodeExists()
        {
            foreach (TreeNode c in _treeView.Nodes)
                if (c.Checked) return true;
            return false;
        }

        #region _cbxIncludeTimeEntryDesc_CheckedChanged
        /// <summary>
        /// The cast assumes a DetailedInvoice, and only that report type shows this box.
        /// </summary>
        private void _cbxIncludeTimeEntryDesc_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chb = sender as CheckBox;
            DetailedInvoice invoice = _report as DetailedInvoice;
            invoice.IsTimeEntryDescIncluded = chb.Checked;
        }
        #endregion

        #region _btnCancel_Click
        private void OnCancelClicked(object sender, System.EventArgs e)
        {
            // Goes through ReportsWizard_Closing, which asks for confirmation unless a report was
            // opened.
            Close();
        }

        /// <summary>
        /// Unless a report has already been opened, closing asks for confirmation. Any answer other
        /// than Yes cancels the close.
        /// </summary>
        private void ReportsWizard_Closing(object sender, CancelEventArgs e)
        {
            if (!this.ReportWasOpened)
            {
                // Answering No cancels the close and keeps the wizard open.
                e.Cancel =
                (MessageBox.Show(GetString("Quit"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
                     DialogResult.Yes);
                this.ReportWasOpened = false;
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// The minimum and maximum dates load before the date range is set. Setting it
        /// fires OnDateRangeChanged, which uses those values.
        /// </summary>
        private void ReportsWizard_Load(object sender, EventArgs e)
        {
            GlobalizatorRegisrty.Globalizator.Translate(this);

            // These four values feed GetFrom and GetTo for the "All dates" range.
            minExpenseDate = ExpenseEntryService.GetMinEntryDate();
            maxExpenseDate = ExpenseEntryService.GetMaxEntryDate();
            minTimeEntryDate = TimeEntryService.GetMinEntryDate();
            maxTimeEntryDate = TimeEntryService.GetMaxEntryDate();

            // The choices are rebuilt on each Load, with localized texts and ReportDateRange
            // values.
            _cmbDateRange.Items.Clear();
            _cmbDateRange.Items.Add(ReportDateRange.AllDates, GetString("CbIndexAllDates"));
            _cmbDateRange.Items.Add(ReportDateRange.SelectedPeriod, GetString("CbIndexSelectedPeriod"));
            _cmbDateRange.Items.Add(ReportDateRange.Today, GetString("CbIndexToday"));
            _cmbDateRange.Items.Add(ReportDateRange.Yesterday, GetString("CbIndexYesterday"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisWeek, GetString("CbIndexThisWeek"));
            _cmbDateRange.Items.Add(ReportDateRange.LastWeek, GetString("CbIndexLastWeek"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisMonth, GetString("CbIndexThisMonth"));
            _cmbDateRange.Items.Add(ReportDateRange.LastMonth, GetString("CbIndexLastMonth"));
            _cmbDateRange.Items.Add(ReportDateRange.ThisYear, GetString("CbIndexThisYear"));
            _cmbDateRange.Items.Add(ReportDateRange.LastYear, GetString("CbIndexLastyear"));

            // An edited report gets back its saved range. Any other case starts at "All dates".
            _cmbDateRange.Value = isEditing ? _report.DateRange : ReportDateRange.AllDates;
            // For "Selected period", SetFromTo has just filled in the whole time-entry span, so
            // the saved dates are put back over it.
            if (isEditing && _report.DateRange == ReportDateRange.SelectedPeriod)
            {
                _dtpFrom.Value = _report.From;
                _dtpTo.Value = _report.To;
            }
            _cbxIncludeTimeEntryDesc.Text = GetString("InclTimeEntryDesc");
            // Setting this box fires _cbShowEmptyLogs_CheckedChanged, which writes the same value
            // back to ReportSettings.
            _cbShowEmptyLogs.Checked = ReportSettings.Default.ShowEmptyLogs;

            // Terms are filled only once. "None" at index 0 is turned into an empty Terms string
            // by _txtTerms_TextChanged.
            if (this._cbxTerms.Items.Count == 0)
            {
                // "None" is a literal, not a localized string, and _txtTerms_TextChanged compares
                // against that same literal.
                this._cbxTerms.Items.Insert(0, "None");
                foreach (Terms item in TermsService.GetAllTerms())
                {
                    _cbxTerms.Items.Add(item.Title);
                }
            }
            // Selecting index 0 fires _txtTerms_TextChanged, which does nothing while the combo is
            // not visible.
            _cbxTerms.SelectedIndex = 0;
        }
        #endregion

        #region panel paint event handlers
        /// <summary>
        /// Translation is re-applied on every repaint of page 3.
        /// </summary>
        private void _wizardPage3_Paint(object sender, PaintEventArgs e)
        {
            // This keeps page 3's texts translated after code changes them.
            GlobalizatorRegisrty.Globalizator.Translate(_wizardPage3);
        }
        private void _wizardPage4_Paint(object sender, PaintEventArgs e)
        {
            // Page 4 is translated again on every repaint, like page 3.
            GlobalizatorRegisrty.Globalizator.Translate(_wizardPage4);
        }
        private void OnWizardKeyPressed(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                MessageBox.Show("enter clicked!");
        }
        #endregion
        #region _txtReportName ENTER key event handlers
        /// <summary>
        /// Enter in the name box runs the Finish logic directly. OnFinishClicked does not use its
        /// sender or arguments, so passing nulls is enough.
        /// </summary>
        private void _txtReportName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // This does the same checks as the Finish button, including the empty-name
                // warning.
                OnFinishClicked(null, null);
            }
        }
        #endregion
        #region page 1 visible changed event handlers
        /// <summary>
        /// This resyncs page 1 from _report each time the page is shown or hidden. The flag stops
        /// the radio handlers from creating a new report meanwhile.
        /// </summary>
        private void _wizardPage1_VisibleChanged(object sender, EventArgs e)
        {
            // The expense report radios are not set here. Only the two timesheet and two invoice
            // radios mirror _report.
            _isInitialization = true;
            _cmbDateRange.Value = _report.DateRange;
            // This overwrites anything typed in the name box with the report's current FileName.
            _txtReportName.Text = _report.FileName;
            _rbSTReport.Checked = _report is SummaryTimesheetReport;
            _rbDTReport.Checked = _report is DetailedTimesheetReport;
            _rbSI.Checked = _report is SummaryInvoice;
            _rbDI.Checked = _report is DetailedInvoice;
            _isInitialization = false;
        }
        #endregion
        #region OnInvoiceNumberChanged
        /// <summary>
        /// A numeric entry is stored as an int and also becomes the saved invoice counter. Typing
        /// 105 saves 105, so the next new invoice defaults to 106. Text that int.Parse rejects,
        /// such as "INV-5" or a number past int range, is stored as the raw string and leaves the
        /// counter unchanged.
        /// </summary>
        private void _txtInvoiceNumber_TextChanged(object sender, EventArgs e)
        {
            // While the box is hidden, text changes are not written.
            if (!_txtInvoiceNumber.Visible) return;

            try
            {
                if (_report is SummaryInvoice)
                {
                    SummaryInvoice invoice = _report as SummaryInvoice;
                    invoice.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
                    ReportSettings.Default.SummaryInvoiceNumber =
                        (int)invoice.InvoiceNumber;
                }
                if (_report is DetailedInvoice)
                {
                    DetailedInvoice invoice = _report as DetailedInvoice;
                    invoice.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
                    // The text is parsed a second time for the counter and gives the same value as
                    // the line above.
                    ReportSettings.Default.SummaryInvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
                }
            }
            catch
            {
                if (_report is SummaryInvoice)
                {
                    SummaryInvoice invoice = _report as SummaryInvoice;
                    // The invoice number can hold either an int or the raw text, depending on
                    // whether parsing worked.
                    invoice.InvoiceNumber = _txtInvoiceNumber.Text;
                }
                if (_report is DetailedInvoice)
                {
                    DetailedInvoice invoice = _report as DetailedInvoice;
                    invoice.InvoiceNumber = _txtInvoiceNumber.Text;
                }
            }
        }
        #endregion
        #region OnTaxValueChanged
        /// <summary>
        /// The Visible guard keeps programmatic value changes from writing into the report while
        /// the page is hidden.
        /// </summary>
        private void _nudTax_ValueChanged(object sender, EventArgs e)
        {
            if (!_nudTax.Visible) return;
            try
            {
                if (_report is SummaryInvoice)
                {
                    SummaryInvoice invoice = _report as SummaryInvoice;
                    invoice.Tax = _nudTax.Value;
                }
                if (_report is DetailedInvoice)
                {
                    DetailedInvoice invoice = _report as DetailedInvoice;
                    invoice.Tax = _nudTax.Value;
                }
            }
            catch
            {

            }
        }
        #endregion

        #region _txtTerms_TextChanged
        private void _txtTerms_TextChanged(object sender, EventArgs e)
        {
            // The SelectedIndex set in ReportsWizard_Load happens before page 3 is shown, so this
            // guard keeps it from writing terms.
            if (!_cbxTerms.Visible) return;
            try
            {
                if (_report is SummaryInvoice)
                {
                    SummaryInvoice invoice = _report as SummaryInvoice;
                    // The "None" entry is stored as an empty string, so no terms are printed.
                    invoice.Terms = _cbxTerms.Text == "None" ? "" : _cbxTerms.Text;
                }
                if (_report is DetailedInvoice)
                {
                    DetailedInvoice invoice = _report as DetailedInvoice;
                    invoice.Terms = _cbxTerms.Text == "None" ? "" : _cbxTerms.Text;
                }
            }
            catch
            {

            }
        }
        #endregion

        #region _cbxIncludeTimeFrom_CheckedChanged
        /// <summary>
        /// The cast assumes a DetailedInvoice; the handler is used only on that path.
        /// </summary>
        private void _cbxIncludeTimeFrom_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chb = sender as CheckBox;
            DetailedInvoice invoice = _report as DetailedInvoice;
            invoice.IsTimeIncluded = chb.Checked;
        }
        #endregion

        #region _cbxIncludeUserName_CheckedChanged
        private void _cbxIncludeUserName_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chb = sender as CheckBox;
            // Only a detailed timesheet stores this option; for any other type the box changes
            // nothing.
            if (_report is DetailedTimesheetReport)
            {
                ((DetailedTimesheetReport)_report).IsUserNameIncluded = chb.Checked;
            }
        }
        #endregion
        #region _cbxIncludeTimeFrom1_CheckedChanged
        private void _cbxIncludeTimeFrom1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chb = sender as CheckBox;
            // Only a detailed timesheet stores detailed time here. Detailed invoices use
            // _cbxIncludeTimeFrom instead.
            if (_report is DetailedTimesheetReport)
            {
                ((DetailedTimesheetReport)_report).IsTimeIncluded = chb.Checked;
            }
        }
        #endregion
        #region _rtxtHeader_TextChanged
        /// <summary>
        /// The header is copied into the report on every edit, including the text that
        /// ShowHeaderControls loads.
        /// </summary>
        private void _rtxtHeader_TextChanged(object sender, EventArgs e)
        {
            // InvoiceHeader is set on the base report, so this runs for any report type.
            _report.InvoiceHeader = _rtxtHeader.Text;
        }
        #endregion
        #region IncludeCustomerExpenses_CheckedChanged
        private void _cbIncludeCustomer_CheckedChanged(object sender, EventArgs e)
        {
            // Only the two invoice types have expense-billing flags; other types ignore the box.
            if (_report is DetailedInvoice)
            {
                ((DetailedInvoice)_report).IsIncludeGeneralCustomerExpenses =
                    _cbIncludeCustomer.Checked;
            }
            if (_report is SummaryInvoice)
            {
                ((SummaryInvoice)_report).IsIncludeGeneralCustomerExpenses =
                    _cbIncludeCustomer.Checked;
            }
        }
        #endregion
        #region IncludeProjectsExpenses_CheckedChanged
        private void _cbIncludeProjects_CheckedChanged(object sender, EventArgs e)
        {
            // Project expenses are set the same way for both invoice types.
            if (_report is DetailedInvoice)
            {
                ((DetailedInvoice)_report).IsIncludeProjectExpenses =
                    _cbIncludeProjects.Checked;
            }
            if (_report is SummaryInvoice)
            {
                ((SummaryInvoice)_report).IsIncludeProjectExpenses =
                    _cbIncludeProjects.Checked;
            }
        }
        #endregion
        #region IncludeTasksExpenses_CheckedChanged
        private void _cbIncludeTasks_CheckedChanged(object sender, EventArgs e)
        {
            // Task expenses are set the same way for both invoice types.
            if (_report is DetailedInvoice)
            {
                ((DetailedInvoice)_report).IsIncludeTaskExpenses =
                    _cbIncludeTasks.Checked;
            }
            if (_report is SummaryInvoice)
            {
                ((SummaryInvoice)_report).IsIncludeTaskExpenses =
                    _cbIncludeTasks.Checked;
            }
        }
        #endregion
        #region IncludeUserColumn_CheckedChanged
        private void _cbIncludeUser_CheckedChanged(object sender, EventArgs e)
        {
            // Only the detailed invoice has a user column.
            if (_report is DetailedInvoice)
            {
                ((DetailedInvoice)_report).IsIncludeUserColumn =
                    _cbIncludeUser.Checked;
            }
        }
        #endregion
        #region Taxes
        /// <summary>
        /// The "S*" radio maps to TaxType.Percent and the "S + Tax1" radio to TaxType.Value. The
        /// choice is also kept as the default tax type.
        /// </summary>
        private void _rbTax1_CheckedChanged(object sender, EventArgs e)
        {
            if (_rbTax1.Checked)
            {
                if (_report is DetailedInvoice)
                {
                    ((DetailedInvoice)_report).TaxType =
                        TaxType.Percent;
                }
                if (_report is SummaryInvoice)
                {
                    ((SummaryInvoice)_report).TaxType =
                        TaxType.Percent;
                }
                TaxSettings.Default.TaxType = TaxType.Percent;
            }
        }
        private void _rbTax2_CheckedChanged(object sender, EventArgs e)
        {
            // TaxSettings is written along with the invoice, so the choice carries over to later
            // invoices.
            if (_rbTax2.Checked)
            {
                if (_report is DetailedInvoice)
                {
                    ((DetailedInvoice)_report).TaxType =
                        TaxType.Value;
                }
                if (_report is SummaryInvoice)
                {
                    ((SummaryInvoice)_report).TaxType =
                        TaxType.Value;
                }
                TaxSettings.Default.TaxType = TaxType.Value;
            }
        }
        private void _nudTax2_ValueChanged(object sender, System.EventArgs e)
        {
            // Unlike _nudTax_ValueChanged, this runs without a try block.
            if (!_nudTax2.Visible) return;
            if (_report is SummaryInvoice)
            {
                SummaryInvoice invoice = _report as SummaryInvoice;
                invoice.Tax2 = _nudTax2.Value;
            }
            if (_report is DetailedInvoice)
            {
                DetailedInvoice invoice = _report as DetailedInvoice;
                invoice.Tax2 = _nudTax2.Value;
            }
        }
        /// <summary>
        /// The tax name is written to the invoice and also kept as the default for later invoices.
        /// </summary>
        private void _txtNameTax1_TextChanged(object sender, EventArgs e)
        {
            if (_report is SummaryInvoice)
            {
                SummaryInvoice invoice = _report as SummaryInvoice;
                invoice.TaxName = _txtNameTax1.Text;
            }
            if (_report is DetailedInvoice)
            {
                DetailedInvoice invoice = _report as DetailedInvoice;
                invoice.TaxName = _txtNameTax1.Text;
            }
            // TaxSettings is updated for any report type, even when no invoice is being built.
            TaxSettings.Default.Tax1Name = _txtNameTax1.Text;
        }
        private void _txtNameTax2_TextChanged(object sender, EventArgs e)
        {
            if (_report is SummaryInvoice)
            {
                SummaryInvoice invoice = _report as SummaryInvoice;
                invoice.Tax2Name = _txtNameTax2.Text;
            }
            if (_report is DetailedInvoice)
            {
                DetailedInvoice invoice = _report as DetailedInvoice;
                invoice.Tax2Name = _txtNameTax2.Text;
            }
            // The second tax name is also kept as the default for later invoices.
            TaxSettings.Default.Tax2Name = _txtNameTax2.Text;
        }
        #endregion
        #region Node operations
        /// <summary>
        /// Every node follows the box, and checking it also expands the tree so the result can be
        /// seen.
        /// </summary>
        private void _cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // The tree's SetCheckedForAllNodes sets every node, so unchecking the box clears all
            // selections on page 2.
            _treeView.SetCheckedForAllNodes(((CheckBox)sender).Checked);
            if (((CheckBox)sender).Checked)
                _treeView.ExpandAll();
        }
        #endregion

        /// <summary>
        /// This setting is written at once rather than when the report is saved.
        /// </summary>
        private void _cbMarkTaxable_CheckedChanged(object sender, System.EventArgs e)
        {
            // The mark-taxable choice is saved right away, outside the report.
            ReportSettings.Default.MarkTaxable = ((CheckBox)sender).Checked;
        }
        /// <summary>
        /// This setting is also written at once, independent of any report.
        /// </summary>
        private void _cbShowEmptyLogs_CheckedChanged(object sender, System.EventArgs e)
        {
            // Like mark-taxable, the show-empty-logs choice goes straight to ReportSettings.
            ReportSettings.Default.ShowEmptyLogs = ((CheckBox)sender).Checked;
        }
        #endregion
    }
}
