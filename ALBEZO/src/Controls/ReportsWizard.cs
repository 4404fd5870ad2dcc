/*
 * Runs a four-page Windows Forms wizard. The pages collect a report type and date range, then a
 * checked customer, project and task tree, then grouping or billing options, then a file name. The
 * wizard then writes report metadata and shows the generated report. Checking a report-type radio
 * button replaces `_report` with a new report, and later handlers change that report after testing
 * its runtime type. `OnNextClicked` fills the tree when page 1 is left, refuses to move to page 3
 * unless a customer is checked, and sets up page 3 for the current type when page 2 is left.
 * `OnFinishClicked` checks the name, copies the dates and tree selection into the report, sets the
 * invoice fields, saves the config and writes metadata. `GenerateAndOpenReport` then reads
 * `reports\<name>.xml` back and shows the result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using ALBEZO.Common;
using ALBEZO.BusinessLogic.Operations;

using ALBEZO.Reports;
using ALBEZO.Controls.Wizard;
using ALBEZO.Localization;

using Infragistics.Win.UltraWinTree;
using IO = System.IO;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Wizard that builds timesheet and invoice reports.
	/// </summary>
	public class ReportsWizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DateTimePicker _dtpTo;
		private System.Windows.Forms.DateTimePicker _dtpFrom;
		private System.Windows.Forms.Label _lblFrom;
		private System.Windows.Forms.Label _lblTo;
		private System.Windows.Forms.ComboBox _cmbDateRange;
		private System.Windows.Forms.Label _lblStep;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.GroupBox _groupPage3;
		public System.Windows.Forms.Label _lblStep3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label _lblStep4;
		private System.Windows.Forms.TextBox _txtReportName;
		private System.Windows.Forms.Label _lblSaveAs;
		/// <summary>
		/// This must match the Summary Timesheet radio button, which the designer checks before its
		/// CheckedChanged handler is attached. That handler never runs for the initial state, so
		/// this initializer is the only source of the starting report.
		/// </summary>
		private ALBEZO.Reports.Report _report = ReportFactory.Create(typeof(SummaryTimesheetReport));
		private ALBEZO.Controls.Wizard.AdvancedWizard _wizard;
		private System.Windows.Forms.RadioButton _rbPage31;
		private System.Windows.Forms.RadioButton _rbPage32;
		private System.Windows.Forms.RadioButton _rbPage33;
		private System.Windows.Forms.CheckBox _cbxIncludeTimeEntryDesc;
		private System.Windows.Forms.GroupBox _groupBilling;
		 
		private System.Windows.Forms.TextBox _txtInvoiceNumber;
		private System.Windows.Forms.Label _lblInvoiceN;
		private System.Windows.Forms.Label _lblTax;
		private System.Windows.Forms.Label _lblTerms;
		private System.Windows.Forms.TextBox _txtTerms;
		/// <summary>
		/// Holds the invoice counter. Page 3 reads it to propose the next number, and
		/// `OnFinishClicked` writes it back and saves it.
		/// </summary>
		private Config _config = Config.Instance;
		private ALBEZO.Controls.Wizard.WizardPage _wizardPage3;
		private ALBEZO.Controls.Wizard.WizardPage _wizardPage2;
		private ALBEZO.Controls.Wizard.WizardPage _wizardPage1;
		private ALBEZO.Controls.Wizard.WizardPage _wizardPage4;
		/// <summary>
		/// Checkbox tree whose top-level node Tags carry Customer objects, second-level Tags
		/// Project objects and deeper Tags Task objects. `TreeViewToReport` reads it only through
		/// its check states.
		/// </summary>
		private TreeViewStrategy _treeAllInfo;
		/// <summary>
		/// `SetFromTo` sets this for combo indexes 0 to 8, and `GetAllInfo` copies it into the
		/// report. An index outside that range leaves the previous value here.
		/// </summary>
		private ALBEZO.Reports.ReportDateRange _dateRange = ReportDateRange.AllDates;
		private System.Windows.Forms.NumericUpDown _nudTax;
		private System.Windows.Forms.RadioButton _rbDTReport;
		private System.Windows.Forms.RadioButton _rbSTReport;
		private System.Windows.Forms.GroupBox _gbDateRange;
		private System.Windows.Forms.GroupBox _gbReportType;
		private System.Windows.Forms.RadioButton _rbDI;
		private System.Windows.Forms.RadioButton _rbSI;
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// `InitializeComponent` must run before the combo index is set below, because setting the
		/// index fires `OnDateRangeChanged`, which uses the pickers.
		/// </summary>
		public ReportsWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This fires OnDateRangeChanged, which queries the earliest and latest entry dates to
			// fill the pickers.
			_cmbDateRange.SelectedIndex = 0;

			_config = Config.Instance;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportsWizard));
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet _treeUsersTeams_UltraTreeColumnSet = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			Infragistics.Win.UltraWinTree.Override _treeAllInfo_Override = new Infragistics.Win.UltraWinTree.Override();
			this._wizard = new ALBEZO.Controls.Wizard.AdvancedWizard();
			this._wizardPage3 = new ALBEZO.Controls.Wizard.WizardPage();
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
			this._wizardPage2 = new ALBEZO.Controls.Wizard.WizardPage();
			this._treeAllInfo = new TreeViewStrategy();
			this.panel2 = new System.Windows.Forms.Panel();
			this._wizardPage1 = new ALBEZO.Controls.Wizard.WizardPage();
			this._gbDateRange = new System.Windows.Forms.GroupBox();
			this._dtpTo = new System.Windows.Forms.DateTimePicker();
			this._dtpFrom = new System.Windows.Forms.DateTimePicker();
			this._lblTo = new System.Windows.Forms.Label();
			this._lblFrom = new System.Windows.Forms.Label();
			this._cmbDateRange = new System.Windows.Forms.ComboBox();
			this._gbReportType = new System.Windows.Forms.GroupBox();
			this._rbDI = new System.Windows.Forms.RadioButton();
			this._rbSI = new System.Windows.Forms.RadioButton();
			this._rbDTReport = new System.Windows.Forms.RadioButton();
			this._rbSTReport = new System.Windows.Forms.RadioButton();
			this._lblStep = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this._wizardPage4 = new ALBEZO.Controls.Wizard.WizardPage();
			this._txtReportName = new System.Windows.Forms.TextBox();
			this._lblSaveAs = new System.Windows.Forms.Label();
			this._lblStep4 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this._wizard.SuspendLayout();
			this._wizardPage3.SuspendLayout();
			this._groupBilling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nudTax)).BeginInit();
			this._groupPage3.SuspendLayout();
			this._wizardPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._treeAllInfo)).BeginInit();
			this._wizardPage1.SuspendLayout();
			this._gbDateRange.SuspendLayout();
			this._gbReportType.SuspendLayout();
			this._wizardPage4.SuspendLayout();
			this.SuspendLayout();
			// 
			// _wizard
			// 
			this._wizard.BackButtonEnabled = true;
			this._wizard.BackButtonText = "< Back";
			this._wizard.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.RightAligned;
			this._wizard.CancelButtonText = "&Cancel";
			this._wizard.Controls.Add(this._wizardPage3);
			this._wizard.Controls.Add(this._wizardPage2);
			this._wizard.Controls.Add(this._wizardPage1);
			this._wizard.Controls.Add(this._wizardPage4);
			this._wizard.CurrentPageIsFinishPage = false;
			this._wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this._wizard.FinishButton = false;
			this._wizard.FinishButtonEnabled = true;
			this._wizard.FinishButtonText = "&Finish";
			this._wizard.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this._wizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this._wizard.Next += new ALBEZO.Controls.Wizard.WizardEventHandler(this.OnNextClicked);
			this._wizard.Finish += new System.EventHandler(this.OnFinishClicked);
			this._wizard.Cancel += new System.EventHandler(this.OnCancelClicked);
			// 
			// _wizardPage3
			// 
			this._wizardPage3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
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
			this._groupBilling.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this._nudTax.Location = new System.Drawing.Point(88, 64);
			this._nudTax.Name = "_nudTax";
			this._nudTax.Size = new System.Drawing.Size(40, 21);
			this._nudTax.TabIndex = 4;
			// 
			// _txtInvoiceNumber
			// 
			this._txtInvoiceNumber.Location = new System.Drawing.Point(88, 32);
			this._txtInvoiceNumber.Name = "_txtInvoiceNumber";
			this._txtInvoiceNumber.TabIndex = 3;
			this._txtInvoiceNumber.Text = "";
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
			this._rbPage33.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._rbPage33.Location = new System.Drawing.Point(8, 88);
			this._rbPage33.Name = "_rbPage33";
			this._rbPage33.Size = new System.Drawing.Size(144, 24);
			this._rbPage33.TabIndex = 2;
			this._rbPage33.Text = "Day";
			this._rbPage33.CheckedChanged += new System.EventHandler(this.OnButton3GroupChecked);
			// 
			// _rbPage32
			// 
			this._rbPage32.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this._rbPage31.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this._lblStep3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lblStep3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			// _treeAllInfo
			// 
			this._treeAllInfo.ColumnSettings.RootColumnSet = _treeUsersTeams_UltraTreeColumnSet;
			this._treeAllInfo.Location = new System.Drawing.Point(200, 0);
			this._treeAllInfo.Name = "_treeAllInfo";
			_treeAllInfo_Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
			this._treeAllInfo.Override = _treeAllInfo_Override;
			this._treeAllInfo.Size = new System.Drawing.Size(392, 352);
			this._treeAllInfo.TabIndex = 2;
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
			// _wizardPage1
			// 
			this._wizardPage1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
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
			// 
			// _gbDateRange
			// 
			this._gbDateRange.Controls.Add(this._dtpTo);
			this._gbDateRange.Controls.Add(this._dtpFrom);
			this._gbDateRange.Controls.Add(this._lblTo);
			this._gbDateRange.Controls.Add(this._lblFrom);
			this._gbDateRange.Controls.Add(this._cmbDateRange);
			this._gbDateRange.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._gbDateRange.ForeColor = System.Drawing.SystemColors.Desktop;
			this._gbDateRange.Location = new System.Drawing.Point(256, 192);
			this._gbDateRange.Name = "_gbDateRange";
			this._gbDateRange.Size = new System.Drawing.Size(216, 128);
			this._gbDateRange.TabIndex = 10;
			this._gbDateRange.TabStop = false;
			this._gbDateRange.Text = "Date Range";
			// 
			// _dtpTo
			// 
			this._dtpTo.CustomFormat = "dd/MM/yy";
			this._dtpTo.Enabled = false;
			this._dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpTo.Location = new System.Drawing.Point(72, 96);
			this._dtpTo.Name = "_dtpTo";
			this._dtpTo.Size = new System.Drawing.Size(112, 21);
			this._dtpTo.TabIndex = 4;
			this._dtpTo.ValueChanged += new System.EventHandler(this.OnTimeToChanged);
			// 
			// _dtpFrom
			// 
			this._dtpFrom.CustomFormat = "dd/MM/yy";
			this._dtpFrom.Enabled = false;
			this._dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._dtpFrom.Location = new System.Drawing.Point(72, 64);
			this._dtpFrom.Name = "_dtpFrom";
			this._dtpFrom.Size = new System.Drawing.Size(112, 21);
			this._dtpFrom.TabIndex = 3;
			this._dtpFrom.ValueChanged += new System.EventHandler(this.OnTimeFromChanged);
			// 
			// _lblTo
			// 
			this._lblTo.AutoSize = true;
			this._lblTo.ForeColor = System.Drawing.SystemColors.ControlText;
			this._lblTo.Location = new System.Drawing.Point(16, 96);
			this._lblTo.Name = "_lblTo";
			this._lblTo.Size = new System.Drawing.Size(18, 17);
			this._lblTo.TabIndex = 2;
			this._lblTo.Text = "To";
			// 
			// _lblFrom
			// 
			this._lblFrom.AutoSize = true;
			this._lblFrom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._lblFrom.Location = new System.Drawing.Point(16, 64);
			this._lblFrom.Name = "_lblFrom";
			this._lblFrom.Size = new System.Drawing.Size(33, 17);
			this._lblFrom.TabIndex = 1;
			this._lblFrom.Text = "From";
			// 
			// _cmbDateRange
			// 
			this._cmbDateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbDateRange.Items.AddRange(new object[] {
															   "All dates",
															   "Selected period",
															   "Yesterday",
															   "This week",
															   "Last week",
															   "This month",
															   "Last month",
															   "This year",
															   "Last year"});
			this._cmbDateRange.Location = new System.Drawing.Point(16, 32);
			this._cmbDateRange.Name = "_cmbDateRange";
			this._cmbDateRange.Size = new System.Drawing.Size(168, 21);
			this._cmbDateRange.TabIndex = 0;
			this._cmbDateRange.SelectedIndexChanged += new System.EventHandler(this.OnDateRangeChanged);
			// 
			// _gbReportType
			// 
			this._gbReportType.Controls.Add(this._rbDI);
			this._gbReportType.Controls.Add(this._rbSI);
			this._gbReportType.Controls.Add(this._rbDTReport);
			this._gbReportType.Controls.Add(this._rbSTReport);
			this._gbReportType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._gbReportType.ForeColor = System.Drawing.SystemColors.Desktop;
			this._gbReportType.Location = new System.Drawing.Point(256, 48);
			this._gbReportType.Name = "_gbReportType";
			this._gbReportType.Size = new System.Drawing.Size(216, 128);
			this._gbReportType.TabIndex = 9;
			this._gbReportType.TabStop = false;
			this._gbReportType.Text = "Report Type";
			// 
			// _rbDI
			// 
			this._rbDI.ForeColor = System.Drawing.SystemColors.ControlText;
			this._rbDI.Location = new System.Drawing.Point(8, 96);
			this._rbDI.Name = "_rbDI";
			this._rbDI.Size = new System.Drawing.Size(120, 24);
			this._rbDI.TabIndex = 3;
			this._rbDI.Text = "Detailed Invoice";
			this._rbDI.CheckedChanged += new System.EventHandler(this.OnDetailedInvoiceChanged);
			// 
			// _rbSI
			// 
			this._rbSI.ForeColor = System.Drawing.SystemColors.ControlText;
			this._rbSI.Location = new System.Drawing.Point(8, 72);
			this._rbSI.Name = "_rbSI";
			this._rbSI.Size = new System.Drawing.Size(136, 24);
			this._rbSI.TabIndex = 2;
			this._rbSI.Text = "Summary Invoice";
			this._rbSI.CheckedChanged += new System.EventHandler(this.OnSummaryInvoiceChanged);
			// 
			// _rbDTReport
			// 
			this._rbDTReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this._rbDTReport.Location = new System.Drawing.Point(8, 48);
			this._rbDTReport.Name = "_rbDTReport";
			this._rbDTReport.Size = new System.Drawing.Size(176, 24);
			this._rbDTReport.TabIndex = 1;
			this._rbDTReport.Text = "Detailed Timesheet Report";
			this._rbDTReport.CheckedChanged += new System.EventHandler(this.OnDetailedTimeSheetReportChanged);
			// 
			// _rbSTReport
			// 
			this._rbSTReport.Checked = true;
			this._rbSTReport.ForeColor = System.Drawing.SystemColors.ControlText;
			this._rbSTReport.Location = new System.Drawing.Point(8, 24);
			this._rbSTReport.Name = "_rbSTReport";
			this._rbSTReport.Size = new System.Drawing.Size(184, 24);
			this._rbSTReport.TabIndex = 0;
			this._rbSTReport.TabStop = true;
			this._rbSTReport.Text = "Summary Timesheet Report";
			this._rbSTReport.CheckedChanged += new System.EventHandler(this.OnSummaryTimeSheetReportChanged);
			// 
			// _lblStep
			// 
			this._lblStep.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lblStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			// _wizardPage4
			// 
			this._wizardPage4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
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
			// 
			// _lblSaveAs
			// 
			this._lblSaveAs.AutoSize = true;
			this._lblSaveAs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this._lblSaveAs.Location = new System.Drawing.Point(224, 80);
			this._lblSaveAs.Name = "_lblSaveAs";
			this._lblSaveAs.Size = new System.Drawing.Size(83, 18);
			this._lblSaveAs.TabIndex = 3;
			this._lblSaveAs.Text = "Save report as";
			// 
			// _lblStep4
			// 
			this._lblStep4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this._lblStep4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this._wizardPage3.ResumeLayout(false);
			this._groupBilling.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._nudTax)).EndInit();
			this._groupPage3.ResumeLayout(false);
			this._wizardPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._treeAllInfo)).EndInit();
			this._wizardPage1.ResumeLayout(false);
			this._gbDateRange.ResumeLayout(false);
			this._gbReportType.ResumeLayout(false);
			this._wizardPage4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		/// <summary>
		/// Only index 1, the selected period, lets the user edit the pickers. For every other index
		/// the pickers stay disabled and show the values `SetFromTo` computes.
		/// </summary>
		private void OnDateRangeChanged(object sender, System.EventArgs e)
		{
			// This handler is attached only to `_cmbDateRange`, so the sender is that combo.
			ComboBox cb = sender as ComboBox;
			if(cb.SelectedIndex == 1)
			{
				_dtpFrom.Enabled = true;
				_dtpTo.Enabled = true;
			}
			else
			{
				_dtpFrom.Enabled = false;
				_dtpTo.Enabled = false;
			}
			SetFromTo(cb.SelectedIndex);
		}

		/// <summary>
		/// Maps a combo index to a From/To pair for the pickers and to a `ReportDateRange` value.
		/// For example, index 2 gives From and To both equal to the start of today minus one day.
		/// </summary>
		private void SetFromTo(int range)
		{
			DateTime dtFrom;
			DateTime dtTo;
			// Start of the current day. Only the yesterday case uses it.
			DateTime today = DateUtilities.GetStartOfDay(DateTime.Today);
			switch(range)
			{ 
				// "All dates" and "Selected period" both start from the earliest and latest entry
				// dates. Selected period also enables the pickers so the user can narrow that
				// span.
				case 0: // ANY
					dtFrom = TimeEntryService.GetMinEntryDate();
					dtTo = TimeEntryService.GetMaxEntryDate();
					_dateRange = ReportDateRange.AllDates;
					break;
				case 1://selected period
					dtFrom = TimeEntryService.GetMinEntryDate();
					dtTo = TimeEntryService.GetMaxEntryDate();
					_dateRange = ReportDateRange.SelectedPeriod;
					break;
				case 2:
					dtFrom = today.AddDays(-1);
					dtTo = today.AddDays(-1);
					_dateRange = ReportDateRange.Yesterday;
					break;
				case 3: //THIS WEEK
					dtFrom = DateUtilities.GetStartOfCurrentWeek();
					dtTo = DateUtilities.GetEndOfCurrentWeek();
					// Both ends move forward one day when the week is set to start on Monday. Only
					// the this-week case does this; last week uses the helper values unchanged.
					if(Config.Instance.MainSettings.DayOfWeekStart == DayOfWeek.Monday)
					{
						dtFrom = dtFrom.AddDays(1);
						dtTo = dtTo.AddDays(1);
					}
						
					_dateRange = ReportDateRange.ThisWeek;
					break;
				case 4: //LAST WEEK
					dtFrom = DateUtilities.GetStartOfLastWeek();
					dtTo = DateUtilities.GetEndOfLastWeek();
					_dateRange = ReportDateRange.LastWeek;
					break;
				case 5: //THIS MONTH
					dtFrom = DateUtilities.GetStartOfCurrentMonth();
					dtTo = DateUtilities.GetEndOfCurrentMonth();
					_dateRange = ReportDateRange.ThisMonth;
					break;
				case 6: //LAST MONTH
					dtFrom = DateUtilities.GetStartOfLastMonth();
					dtTo = DateUtilities.GetEndOfLastMonth();
					_dateRange = ReportDateRange.LastMonth;
					break;
				case 7: //THIS YEAR
					dtFrom = DateUtilities.GetStartOfCurrentYear();
					dtTo = DateUtilities.GetEndOfCurrentYear();
					_dateRange = ReportDateRange.ThisYear;
					break;
				case 8: //LAST YEAR
					dtFrom = DateUtilities.GetStartOfLastYear();
					dtTo = DateUtilities.GetEndOfLastYear();
					_dateRange = ReportDateRange.LastYear;
					break;
				// An index outside 0 to 8 puts today into both pickers and leaves `_dateRange`
				// unchanged.
				default:
					dtFrom = DateTime.Today;
					dtTo = DateTime.Today;
					break;
			}

			// Both handlers are detached while the pair is set, because assigning From first can
			// make it later than the old To for a moment. With the handlers attached, that step
			// would show the range warning and overwrite the value just computed.
			_dtpFrom.ValueChanged -= new System.EventHandler(this.OnTimeFromChanged);
			_dtpTo.ValueChanged -= new System.EventHandler(this.OnTimeToChanged);
			_dtpFrom.Value = dtFrom;
			_dtpTo.Value = dtTo;
			// The handlers are attached again, so later edits by the user are checked against the
			// other picker.
			_dtpFrom.ValueChanged += new System.EventHandler(this.OnTimeFromChanged);
			_dtpTo.ValueChanged += new System.EventHandler(this.OnTimeToChanged);
		}

		/// <summary>
		/// Runs on each Next press. The checks below are independent of each other. Leaving page 2
		/// with no checked customer refuses the page change, but the page-3 setup further down
		/// still runs for that press.
		/// </summary>
		private void OnNextClicked(object sender, ALBEZO.Controls.Wizard.WizardEventArgs e)
		{
			// fill the selection tree when leaving the first page
			if (e.CurrentTabIndex == 0)
			{
				// A new data provider is assigned and the tree is filled again every time page 1
				// is left, so going back and forward rebuilds the tree.
				ITreeViewDataProvider tvdp = new TreeViewDataProvider();
				_treeAllInfo.DataSource = tvdp;
				_treeAllInfo.Fill();
			}
			// before we switch from page 2 (customer selection)
			// make sure that at least one customer is selected
			if(e.NewTabIndex == 2 && !IsSelectedCustomerNodeExists()) 
			{
				MessageBox.Show(GetString("SelectCustomerRequest"), "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				e.AllowPageChange = false;
			}
			// clear the report name when page 4 is shown
			if(e.NewTabIndex == 3)
			{
				_txtReportName.Text = "";
				_txtReportName.Focus();
			}
			

			// Page 3 is set up when leaving page 2, from the report type chosen on page 1.
			// Changing the type therefore takes effect only after passing through page 2 again.
			if (e.CurrentTabIndex == 1)
			{
				if (this._report is SummaryTimesheetReport)
				{
					_wizardPage3.SuspendLayout();
					_groupBilling.Hide();
					_groupPage3.Show();
					_cbxIncludeTimeEntryDesc.Visible = false;
					// Each report type reads its own set of localized keys for the group caption
					// and the three grouping buttons.
					_groupPage3.Text = GetString("GBLabel");
					_rbPage31.Text = GetString("RBPage31");
					_rbPage32.Text = GetString("RBPage32");
					_rbPage33.Text = GetString("RBPage33");
					_wizardPage3.ResumeLayout();
					
				}
				else if(_report is DetailedTimesheetReport)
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
				}
				else if(_report is SummaryInvoice)
				{
					// The summary invoice shows both the grouping buttons and the billing group.
					// The grouping caption is not set here, so it keeps whatever text it last had.
					_wizardPage3.SuspendLayout();
					_cbxIncludeTimeEntryDesc.Hide();
					_groupPage3.Show();
					_rbPage31.Text = GetString("RBPage31b");
					_rbPage32.Text = GetString("RBPage32b");
					_rbPage33.Text = GetString("RBPage33b");

					_groupBilling.Show();
					_wizardPage3.ResumeLayout();
					// The proposed number is the stored counter plus one, so a stored 41 shows 42.
					// Both invoice types read and write the same SummaryInvoiceNumber counter.
					int sim = _config.ReportSettings.SummaryInvoiceNumber + 1;
					_txtInvoiceNumber.Text = sim.ToString();
				
				}
				else if(_report is DetailedInvoice)
				{
					// The detailed invoice has no grouping. It shows billing and the task
					// description checkbox instead.
					_wizardPage3.SuspendLayout();
					_groupPage3.Hide();
					_groupBilling.Show();
					_cbxIncludeTimeEntryDesc.Visible = true;
					_wizardPage3.ResumeLayout();
					int dim = _config.ReportSettings.SummaryInvoiceNumber + 1;
					_txtInvoiceNumber.Text = dim.ToString();
				}
				// The billing labels are relabelled only when the billing group is shown, which
				// happens only for the two invoice types.
				if (_groupBilling.Visible)
				{
					_groupBilling.Text = GetString("GroupBilling");
					_lblInvoiceN.Text = GetString("InvoiceN");
					_lblTax.Text = GetString("Tax");
					_lblTerms.Text = GetString("Terms");
				}
			}
		}

		/// <summary>
		/// Expands a node and its subtree when it becomes checked and collapses it when cleared. An
		/// indeterminate state changes nothing.
		/// </summary>
		private void OnTreeNodeChecked(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			if(e.TreeNode.CheckedState == CheckState.Checked)
				e.TreeNode.ExpandAll();
			else if(e.TreeNode.CheckedState == CheckState.Unchecked)
				e.TreeNode.CollapseAll();
		}

		/// <summary>
		/// Runs after a node expands in `_treeAllInfo`, so a node's check state is passed to its
		/// direct children only when they are revealed.
		/// </summary>
		private void OnNodeExplaned(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			UltraTreeNode utn = e.TreeNode;
			if(utn.CheckedState == CheckState.Checked)
			{
				// On expand, the parent's own Checked or Unchecked state is pushed to its direct
				// children. An indeterminate parent leaves its children as they are.
				foreach(UltraTreeNode child in utn.Nodes)         
					child.CheckedState = CheckState.Checked;
			}
			else if(utn.CheckedState == CheckState.Unchecked)
			{
				foreach(UltraTreeNode child in utn.Nodes)         
					child.CheckedState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// Example: with customer A checked on an invoice report, checking customer B shows the
		/// warning and the check is cancelled. Unchecking A first lets B be checked.
		/// </summary>
		private void OnNodeBeforeChecked(object sender, BeforeCheckEventArgs e)
		{
			bool cancel = false;

			// For invoices only one customer may be checked. Checking a customer node is cancelled
			// while any other top-level node is checked. Only the top level is scanned, so project
			// and task nodes are never blocked.
			if(this._report is SummaryInvoice || this._report is DetailedInvoice)
				foreach(UltraTreeNode utn in _treeAllInfo.Nodes)
				{
					if(utn.CheckedState == CheckState.Checked &&
						e.TreeNode.Tag is ALBEZO.BusinessLogic.Entities.Customer &&
						utn != e.TreeNode)
					{
						cancel = true;
						MessageBox.Show(GetString("SingleCustomerMessage"),"ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning );
						break;
					}
				}
			if(cancel) e.Cancel = true;
		}

		/// <summary>
		/// `path` is the bare report name without folder or extension. It becomes
		/// `reports\&lt;path&gt;.xml` under the current directory.
		/// </summary>
		private void GenerateAndOpenReport(string path)
		{
			HtmlViewer htmlViewer = new HtmlViewer(path);
			// The report files live under the process's current directory, not the executable's
			// folder. This is the same folder IsFileExists and OnFinishClicked check.
			string meatadata = System.Environment.CurrentDirectory + "\\reports\\" + path + ".xml";
			// The restorer is chosen for that metadata file and rebuilds a report object from it.
			ReportRestorer rr = ReportRestorerFactory.CreateRestorer(meatadata);
			Report report = rr.RestoreFromMetaData();
			// A null result ends the method here, so nothing is generated or shown.
			if(report == null)
			{
				MessageBox.Show("This report contains references to the objects that no longer exist. Please re-create this report", "ALBEZO .NET",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The viewer opens `reports\staticdata\<FileName>.xml`, where the name comes from the
			// restored report's `FileName` rather than from `path`.
			IReportGenerator reportGenerator = ReportGeneratorFacory.CreateForReport(report);
			reportGenerator.GenerateReport(report);
			htmlViewer.OpenFile(System.Environment.CurrentDirectory + "\\reports\\staticdata\\" + report.FileName + ".xml");
			htmlViewer.ShowDialog();
		}

		private void OnSummaryTimeSheetReportChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires for the button being cleared as well as the one being set, so
			// only the newly checked button replaces the report. Each replacement is a fresh
			// report, so grouping or description flags set earlier are lost.
			RadioButton rb = sender as RadioButton;
			if(rb.Checked == true)
				_report = ReportFactory.Create(typeof(SummaryTimesheetReport));
		}

		private void OnDetailedTimeSheetReportChanged(object sender, System.EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			if(rb.Checked == true)
				_report = ReportFactory.Create(typeof(DetailedTimesheetReport));
		}

		private void OnSummaryInvoiceChanged(object sender, System.EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			if(rb.Checked == true)
				_report = ReportFactory.Create(typeof(SummaryInvoice));
		}

		private void OnDetailedInvoiceChanged(object sender, System.EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			if(rb.Checked == true)
				_report = ReportFactory.Create(typeof(DetailedInvoice));
		}

		/// <summary>
		/// When From passes To, From is pulled back to To. For example, From on day 10 with To on
		/// day 5 leaves both on day 5.
		/// </summary>
		private void OnTimeFromChanged(object sender, System.EventArgs e)
		{
			if(!CheckDate(_dtpFrom.Value, _dtpTo.Value))
			{
				MessageBox.Show(GetString("TimeRangeError"),"ALBEZO .NET",
				MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// Resetting the value re-enters this handler, but From now equals To, so the check
				// passes and no second warning appears.
				_dtpFrom.Value = _dtpTo.Value;
			}
		}

		/// <summary>
		/// This mirrors `OnTimeFromChanged`, but here To is pushed up to From. Resetting To
		/// re-enters this handler with equal values, so no second warning appears.
		/// </summary>
		private void OnTimeToChanged(object sender, System.EventArgs e)
		{
			if(!CheckDate(_dtpFrom.Value, _dtpTo.Value))
			{
				MessageBox.Show(GetString("TimeRangeError"),"ALBEZO .NET",
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
				_dtpTo.Value = _dtpFrom.Value;
			}
		}

		/// <summary>
		/// The comparison is inclusive, so equal values pass. It compares the full `DateTime`,
		/// including the time of day.
		/// </summary>
		private bool CheckDate(DateTime from, DateTime to)
		{
			return (from <= to );
		}

		/// <summary>
		/// DetailedInvoice takes no grouping here; its group box is hidden on page 3.
		/// </summary>
		private void OnButton1GroupChecked(object sender, System.EventArgs e)
		{
			// Each report type has its own grouping enum, so the same button maps to a `GroupST`,
			// `GroupIST` or `GroupSI` member. These handlers do not check which button fired or
			// whether it is now checked. If the user never changes the Group by buttons,
			// `SetGroup` is never called and the report keeps its own default grouping.
			if(this._report is SummaryTimesheetReport)
			{
				SummaryTimesheetReport sh = this._report as SummaryTimesheetReport;
				sh.SetGroup(GroupST.Task);
			}
			else if(this._report is DetailedTimesheetReport)
			{
				DetailedTimesheetReport dtr = this._report as DetailedTimesheetReport;
				dtr.SetGroup(GroupIST.Task);
			}
			else if(this._report is SummaryInvoice)
			{
				SummaryInvoice si = this._report as SummaryInvoice;
				si.SetGroup(GroupSI.Task);
			}
			else if(this._report is DetailedInvoice)
			{
			}
		}

		/// <summary>
		/// Same pattern as `OnButton1GroupChecked`, using the Category member of each enum.
		/// </summary>
		private void OnButton2GroupChecked(object sender, System.EventArgs e)
		{
			if(this._report is SummaryTimesheetReport)
			{
				SummaryTimesheetReport sh = this._report as SummaryTimesheetReport;
				sh.SetGroup(GroupST.Category);
			}
			else if(this._report is DetailedTimesheetReport)
			{
				DetailedTimesheetReport dtr = this._report as DetailedTimesheetReport;
				dtr.SetGroup(GroupIST.Category);
			}
			else if(this._report is SummaryInvoice)
			{
				SummaryInvoice si = this._report as SummaryInvoice;
				si.SetGroup(GroupSI.Category);
			}
			else if(this._report is DetailedInvoice)
			{
			}
		}

		/// <summary>
		/// Same pattern as `OnButton1GroupChecked`, using the Day member of each enum.
		/// </summary>
		private void OnButton3GroupChecked(object sender, System.EventArgs e)
		{
			if(this._report is SummaryTimesheetReport)
			{
				SummaryTimesheetReport sh = this._report as SummaryTimesheetReport;
				sh.SetGroup(GroupST.Day);
			}
			else if(this._report is DetailedTimesheetReport)
			{
				DetailedTimesheetReport dtr = this._report as DetailedTimesheetReport;
				dtr.SetGroup(GroupIST.Day);
			}
			else if(this._report is SummaryInvoice)
			{
				SummaryInvoice si = this._report as SummaryInvoice;
				si.SetGroup(GroupSI.Day);
			}
			else if(this._report is DetailedInvoice)
			{
			}
		}

		/// <summary>
		/// Copies the current picker values rather than recomputing them, so an edited selected
		/// period is what the report receives. `_dateRange` still records which combo entry was
		/// chosen.
		/// </summary>
		private void GetAllInfo()
		{		
			_report.From = _dtpFrom.Value;
			_report.To = _dtpTo.Value;
			_report.DateRange = _dateRange;	
			TreeViewToReport();			
		}

		private void TreeViewToReport()
		{
			// The report is cleared first, so it reflects only the tree's current check state.
			_report.DeleteAllCustomers();
			_report.DeleteAllProjects();
			_report.DeleteAllTasks();
			
			// Only checked top-level nodes count, and a project is taken only when its customer is
			// also checked. A checked project under an unchecked customer is ignored.
			foreach(UltraTreeNode customerNode in _treeAllInfo.Nodes)
			{
				if(customerNode.CheckedState == CheckState.Checked)
				{
					// Top-level Tags must be Customer, second-level Tags Project and deeper Tags
					// Task. Any other Tag makes these casts throw InvalidCastException.
					_report.AddCustomer((ALBEZO.BusinessLogic.Entities.Customer)customerNode.Tag);

					foreach(UltraTreeNode child in customerNode.Nodes)
					{
						if(child.CheckedState == CheckState.Checked)
							AddProjectNode(child);
					}
				}
			}
		}

		/// <summary>
		/// A checked project with no checked tasks is still added, with no tasks under it.
		/// </summary>
		private void AddProjectNode(Infragistics.Win.UltraWinTree.UltraTreeNode node)
		{
			ALBEZO.BusinessLogic.Entities.Project pr = (ALBEZO.BusinessLogic.Entities.Project)node.Tag;
			_report.AddProject(pr);

			foreach(UltraTreeNode child in node.Nodes)
				if(child.CheckedState == CheckState.Checked)
					AddTaskNode(child);
		}

		private void AddTaskNode(Infragistics.Win.UltraWinTree.UltraTreeNode node)
		{
			ALBEZO.BusinessLogic.Entities.Task tk = (ALBEZO.BusinessLogic.Entities.Task)node.Tag;
			_report.AddTask(tk);

			// Sub-tasks are walked recursively. A checked task below an unchecked task is skipped
			// together with that parent's whole branch.
			foreach(UltraTreeNode child in node.Nodes)
				if(child.CheckedState == CheckState.Checked)
					AddTaskNode(child);
		}


        /// <summary>
        /// The steps run in a fixed order. First the name is checked for empty, length, characters
        /// and an existing file. Then the selection is copied into the report, the invoice fields
        /// are set, the config is saved and the metadata is written. Finally the report is built,
        /// shown, and the form closes.
        /// </summary>
        private void OnFinishClicked(object sender, System.EventArgs e)
        {
            if (_txtReportName.Text == "")
            {
                MessageBox.Show(GetString("ReportTitleRequest"), "ALBEZO .NET",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // `FileName` is set before the checks below. A name those checks reject stays on
            // `_report` until the next Finish overwrites it.
            _report.FileName = _txtReportName.Text;
            string reportName = _txtReportName.Text;
            string reportsDir = System.Environment.CurrentDirectory + "\\reports\\";

            // Names of 260 characters or more are refused. A name of 259 characters passes this
            // check.
            if ((reportName == string.Empty))
                MessageBox.Show(GetString("ReportNameRequest"), "ALBEZO .NET",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (reportName.Length >= 260)
                MessageBox.Show(GetString("LongReportLitle"), "ALBEZO .NET",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                // The name becomes a file name under the reports folder. Besides the framework's
                // invalid path characters, it refuses a leading backslash, '*', ':' and '/'.
                if (reportName.IndexOfAny(IO.Path.InvalidPathChars) > -1 || reportName.IndexOf("\\") == 0
                    || reportName.IndexOfAny(new char[] { '*', ':' }) > -1 || reportName.IndexOf("/") > -1)
                {
                    MessageBox.Show(GetString("InvalidFileName"), "ALBEZO .NET",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // `IsFileExists` compares names with `==`, which is case-sensitive. A name that
                // differs from an existing file only by case is therefore not treated as existing.
                if (IsFileExists(reportName + ".xml") && (reportName != string.Empty))
                {
                    MessageBox.Show(GetString("ReportExistsMessage") + "(" + reportName + ")", "ALBEZO .NET",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The range and tree selection are copied into the report only after the name
                    // has passed every check.
                    GetAllInfo();

                    //generate metadata for report

                    IReportMetadataGenerator rmg = ReportMetadataGeneratorFactory.CreateForReport(_report);
					// int.Parse throws on text that is empty, not numeric or outside the int
					// range. The catch then stores the text exactly as typed, sets Tax and
					// leaves the stored invoice counter unchanged.
					try
					{
						if(_report is SummaryInvoice)
						{
							SummaryInvoice si = _report as SummaryInvoice;
							si.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
							// The tax control keeps the `NumericUpDown` default range of 0 to 100
							// with no decimal places, so `Tax` is a whole percentage in that
							// range.
							si.Tax = (int)_nudTax.Value;
							si.Terms = _txtTerms.Text;
							// The number actually used is written back, so the next invoice
							// proposes that number plus one. If the user typed 100, the next
							// invoice proposes 101.
							_config.ReportSettings.SummaryInvoiceNumber = (int)si.InvoiceNumber; // we order the numbering for this type
						}
						if(_report is DetailedInvoice)
						{
							DetailedInvoice di = _report as DetailedInvoice;
							// For a detailed invoice, the text is parsed again on the counter line
							// below. If this first parse throws, the counter is never reached.
							di.InvoiceNumber = int.Parse(_txtInvoiceNumber.Text);							
							di.Tax = (int)_nudTax.Value;
							_config.ReportSettings.SummaryInvoiceNumber = int.Parse(_txtInvoiceNumber.Text);
							di.Terms = _txtTerms.Text;
						}
					} 
					catch
					{
						 // This is reached only when the typed invoice number could not be parsed
						 // as an int.
						 if(_report is SummaryInvoice)
						{
							SummaryInvoice si = _report as SummaryInvoice;
							si.InvoiceNumber = _txtInvoiceNumber.Text;
							si.Tax = (int)_nudTax.Value;
							si.Terms = _txtTerms.Text;
						}
						if(_report is DetailedInvoice)
						{
							DetailedInvoice di = _report as DetailedInvoice;
							di.InvoiceNumber = _txtInvoiceNumber.Text;							
							di.Tax = (int)_nudTax.Value;
							di.Terms = _txtTerms.Text;
						}
					}

					// The counter is saved before the metadata is written and the report is built.
					// A failure in either later step still leaves the new number stored.
					_config.Save();
                    rmg.GenerateMetaData(_report);

                    // This reads back the metadata file written by `GenerateMetaData` just above,
                    // found by the same report name.
                    GenerateAndOpenReport(reportName);

                    // `ShowDialog` inside `GenerateAndOpenReport` blocks, so the wizard closes
                    // only after the viewer is dismissed. It also closes when that method returns
                    // early because the restored report is null.
                    this.Close();
                }
            }
        }

		private bool IsFileExists(string fileName)
		{
			// `GetFiles` throws `DirectoryNotFoundException` if the reports folder does not exist
			// under the current directory.
			DirectoryInfo di = new DirectoryInfo(System.Environment.CurrentDirectory + "\\reports");
			FileInfo[] files = di.GetFiles();
			// Scans every file name in the folder for an exact match, with the extension included
			// by the caller.
			for(int i = 0; i < files.Length; i++)
				if(files[i].Name == fileName)
					return true;
			return false;
		}

		/// <summary>
		/// Only a fully checked top-level node counts here. A customer that is indeterminate,
		/// because only some of its children are checked, does not satisfy the page-2 rule.
		/// </summary>
		private bool IsSelectedCustomerNodeExists()
		{
			foreach(UltraTreeNode utn in _treeAllInfo.Nodes)
			{
				if(utn.CheckedState == CheckState.Checked)
					return true;
			}
			return false;
		}

		private void _cbxIncludeTimeEntryDesc_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			// The `as` cast yields null when `_report` is not a `DetailedInvoice`.
			DetailedInvoice di = _report as DetailedInvoice;
			// This relies on the checkbox being shown only for DetailedInvoice, which
			// OnNextClicked arranges. For any other report type the cast gives null.
			di.IsTimeEntryDescIncluded = cb.Checked;
		}

		private void OnCancelClicked(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		private void ReportsWizard_Load(object sender, System.EventArgs e)
		{
			// Translation runs first. The date-range items are then replaced, so the localized
			// text set below is what the user sees.
			GlobalizatorRegisrty.Globalizator.Translate(this);

			// The localized items must keep this order, because SetFromTo and OnDateRangeChanged
			// pick the range by index. For example, index 1 must stay the selected-period entry.
			_cmbDateRange.Items.Clear();
			_cmbDateRange.Items.AddRange(
				new object[] {GetString("CbIndexAllDates"),
				GetString("CbIndexSelectedPeriod"),
				GetString("CbIndexYesterday"),
				GetString("CbIndexThisWeek"),
				GetString("CbIndexLastWeek"),
				GetString("CbIndexThisMonth"),
				GetString("CbIndexLastMonth"),
				GetString("CbIndexThisYear"),
				GetString("CbIndexLastyear")
				});
			// Clearing the items drops the selection. Setting index 0 again fires
			// OnDateRangeChanged, which resets the pickers to the full entry range.
			_cmbDateRange.SelectedIndex = 0;
			_cbxIncludeTimeEntryDesc.Text  = GetString("InclTimeEntryDesc");
		}

		/// <summary>
		/// Looks up a localized string for this form by key. Every message box and relabelled
		/// control in the wizard goes through this lookup.
		/// </summary>
		private string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(this, name);
		}

		/// <summary>
		/// Page 3 is translated again on every repaint, not only once when the form loads.
		/// </summary>
		private void _wizardPage3_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			GlobalizatorRegisrty.Globalizator.Translate(_wizardPage3);
		}

		private void _wizardPage4_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			GlobalizatorRegisrty.Globalizator.Translate(_wizardPage4);
		}

		/// <summary>
		/// This is the handler attached to the tree's `AfterCheck` event. It expands a node's whole
		/// subtree when the node becomes checked and collapses it when the node is cleared.
		/// </summary>
		private void _treeAllInfo_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			if(e.TreeNode.CheckedState == CheckState.Checked)
				e.TreeNode.ExpandAll();
			else if(e.TreeNode.CheckedState == CheckState.Unchecked)
				e.TreeNode.CollapseAll();
		}

		/// <summary>
		/// Shows a fixed message box when a carriage-return character reaches this form's
		/// `KeyPress` handler.
		/// </summary>
		private void OnWizardKeyPressed(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
				MessageBox.Show("enter clicked!");
		}

	}
}
