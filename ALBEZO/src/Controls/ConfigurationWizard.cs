/*
 * Lets the user choose time-tracking and module settings through a four-page wizard and writes
 * them to MainSettings. The constructor builds the controls and localizes them. It then records
 * the mode and copies the current settings into the checkboxes and radio buttons through
 * BindValues. On Load the navigation buttons are shown, and in FromOptions mode the welcome page
 * is skipped. Reaching _wizardPage4 turns on the Finish button. Finish copies the controls back
 * with ApplyValues, saves all settings and closes with OK, while Cancel closes with Cancel without
 * writing anything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

using ALBEZO.Controls.Wizard;
using ALBEZO.Localization;
using ALBEZO.Common;
using ALBEZO.Common.Properties;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Mode of ConfigurationWizard
    /// </summary>
    public enum ConfigurationWizardMode
    {
        /// <summary>
        /// Configuration over Configuration wizard form from Options form
        /// </summary>
        FromOptions,

        /// <summary>
        /// Configuration over Configuration wizard from first launch
        /// </summary>
        FromFirstLaunch,
    }

    /// <summary>
    /// Configuration wizard instead Options form
    /// </summary>
    public class ConfigurationWizard : Form
    {
        #region API method RemoveMenu

        private const int MF_BYPOSITION = 0x400;

        /// <summary>
        /// Win32 user32 imports for a window's system menu: GetSystemMenu returns its handle,
        /// GetMenuItemCount counts its items, and RemoveMenu with MF_BYPOSITION treats nPosition as
        /// a zero-based index.
        /// </summary>
        [DllImport("User32")]
        private static extern int RemoveMenu(
            IntPtr hMenu,
            int nPosition,
            int wFlags
            );

        [DllImport("User32")]
        private static extern IntPtr GetSystemMenu(
            IntPtr hWnd,
            bool bRevert
            );

        [DllImport("User32")]
        private static extern int GetMenuItemCount(
            IntPtr hWnd
            );

        #endregion

        #region Private Fileds

        /// <summary>
        /// Hosts the four pages and raises the Cancel, Finish and PageChanged events wired up in
        /// InitializeComponent.
        /// </summary>
        private ALBEZO.Controls.Wizard.AdvancedWizard _wizard;
        /// <summary>
        /// Last page; _wizard_PageChanged compares the current page against it to decide whether
        /// Finish is offered.
        /// </summary>
        private WizardPage _wizardPage4;
        private WizardPage _wizardPage3;
        private WizardPage _wizardPage2;
        private WizardPage _wizardPage1;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.Label _lbWelcome;
        private System.Windows.Forms.Label _lbNote;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelSecondPage;
        private System.Windows.Forms.Label _lbFirstStep;
        private System.Windows.Forms.TableLayoutPanel _tlpSecondStepContent;
        private System.Windows.Forms.Label _lbEnableTodoListNote;
        private System.Windows.Forms.CheckBox _cbEnableTodoList;
        private System.Windows.Forms.Label _lbEnaleExpensesNote;
        private System.Windows.Forms.CheckBox _cbEnableInvoice;
        private System.Windows.Forms.Label _lbEnableInvoiceNote;
        private System.Windows.Forms.CheckBox _cbEnableExpenses;
        private System.Windows.Forms.Label _lbChooseOptions;
        private System.Windows.Forms.Label _lbFromToFormatNote;
        private System.Windows.Forms.Label _lbDurationFormatNote;
        private System.Windows.Forms.RadioButton _rbFromToTrackingFormat;
        private System.Windows.Forms.RadioButton _rbDurationTrackingFormat;
        private System.Windows.Forms.RadioButton _rbDecimalFormat;
        private System.Windows.Forms.RadioButton _rbTimeFormat;
        private System.Windows.Forms.Label _lbApproveNote;
        private System.Windows.Forms.CheckBox _cbApprove;
        private System.Windows.Forms.CheckBox _cbEnableAlbezoWeb;
        private System.Windows.Forms.Label _lbEnableAlbezoWebNote;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel3thPage;
        private System.Windows.Forms.Label _lbSecondStep;
        private System.Windows.Forms.Label label4;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _lb3ThStep;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label8;
        private TableLayoutPanel _tlpFirstPageChooseOptions;
        private Panel _panelApprove;
        private System.Windows.Forms.TableLayoutPanel _tlpApproveContent;
        private System.Windows.Forms.Label _lbApprove;
        private Panel _panelTimeFormat;
        private Label _lbFirstPageLine2;
        private TableLayoutPanel _tlpTimeFormatContent;
        private Label _lbTimeFormat;
        private Panel _panelTrackingFormat;
        private Label _lbFirstPageLine1;
        private TableLayoutPanel _tlpTrackingFormatContent;
        private Label _lbTrackingFormat;

        /// <summary>
        /// Set once in the constructor and read by the Load handler to pick the starting page.
        /// </summary>
        private ConfigurationWizardMode _configurationWizardMode;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Properties

        /// <summary>
        /// Mode of Configuration wizard
        /// </summary>
        private ConfigurationWizardMode ConfigurationWizardMode
        {
            get { return _configurationWizardMode; }
            set { _configurationWizardMode = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConfigurationWizard(ConfigurationWizardMode configurationWizardMode)
        {
            // The controls must exist before the caption is set, translation runs and BindValues
            // writes their Checked states.
            InitializeComponent();
            // Replaces the designer's hard-coded caption with the localized "FormText" string.
            Text = GetString( "FormText" );
            GlobalizatorRegisrty.Globalizator.Translate(this);
            this.ConfigurationWizardMode = configurationWizardMode;
            BindValues();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up a localized string keyed by this form's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ConfigurationWizard), name);
        }

        #endregion

        #region Private Handlers

        private void ConfogurationWizard_Load(object sender,EventArgs e)
        {
            // The designer code starts with Back and Next hidden; they are shown only once the
            // form loads, and Finish stays hidden until the last page.
            _wizard.NextButtonVisible = true;
            _wizard.BackButtonVisible = true;
            _wizard.FinishButtonVisible = false;
            
            // From Options the wizard starts at _wizardPage2, skipping the welcome page; both
            // modes show Cancel.
            if ( ConfigurationWizardMode == ConfigurationWizardMode.FromOptions)
            {
                _wizard.GoToPage( _wizardPage2 );
                _wizard.CancelButtonVisible = true;
            }
            else if ( ConfigurationWizardMode == ConfigurationWizardMode.FromFirstLaunch )
            {
                _wizard.CancelButtonVisible = true;
            }
        }

        private void _wizard_Finish(object sender, EventArgs e)
        {
            // The controls are copied into MainSettings before SaveAllSettings, so the saved state
            // includes the choices made in this wizard.
            ApplyValues();
            AlbezoSettingsManager.SaveAllSettings();
            // Setting DialogResult lets a caller using ShowDialog tell OK from Cancel.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Bind values from MainSettings
        /// </summary>
        private void BindValues()
        {
            // Each radio pair shares a TableLayoutPanel parent, so WinForms keeps one choice
            // checked per pair. If DurationMeasure is neither Time nor Decimal, both time-format
            // buttons start unchecked.
            this._rbDurationTrackingFormat.Checked = !MainSettings.Default.IsFromTo;
            this._rbFromToTrackingFormat.Checked = MainSettings.Default.IsFromTo;
            this._rbTimeFormat.Checked = MainSettings.Default.DurationMeasure == DurationMeasure.Time;
            this._rbDecimalFormat.Checked = MainSettings.Default.DurationMeasure == DurationMeasure.Decimal;

            this._cbApprove.Checked = MainSettings.Default.IsApproveUsing;
            this._cbEnableInvoice.Checked = MainSettings.Default.IsInvoiceUsing;
            this._cbEnableExpenses.Checked = MainSettings.Default.IsExpensesUsing;
            this._cbEnableTodoList.Checked = MainSettings.Default.IsTodoListUsing;
            this._cbEnableAlbezoWeb.Checked = MainSettings.Default.IsWebLoggerUsing;
        }

        /// <summary>
        /// Apply values to MainSettings
        /// </summary>
        private void ApplyValues()
        {
            // The second assignment overwrites the first, so IsFromTo ends up equal to the
            // From..To button's state.
            MainSettings.Default.IsFromTo = !this._rbDurationTrackingFormat.Checked;
            MainSettings.Default.IsFromTo = this._rbFromToTrackingFormat.Checked;
            // Any state other than HH:MM being checked stores Decimal, including the case where
            // neither button is checked.
            MainSettings.Default.DurationMeasure = this._rbTimeFormat.Checked?
                DurationMeasure.Time :
                DurationMeasure.Decimal;
            
            MainSettings.Default.IsApproveUsing = this._cbApprove.Checked;
            MainSettings.Default.IsInvoiceUsing = this._cbEnableInvoice.Checked;
            MainSettings.Default.IsExpensesUsing = this._cbEnableExpenses.Checked;
            MainSettings.Default.IsTodoListUsing = this._cbEnableTodoList.Checked;
            MainSettings.Default.IsWebLoggerUsing = this._cbEnableAlbezoWeb.Checked;
        }

        private void _wizard_PageChanged(object sender,ALBEZO.Controls.Wizard.PageChangedEventArgs e)
        {
            // Runs after every page change. FinishButton is true only on _wizardPage4, so going
            // Back from it to _wizardPage3 turns Finish off again.
            if (this._wizard.CurrentPage == _wizardPage4)
            {
                this._wizard.FinishButton = true;
                // The Finish label is localized again each time the last page is reached.
                this._wizard.FinishButtonText = GetString( "Finish" );
            }
            else
            {
                this._wizard.FinishButton = false;
            }
        }

        private void _wizard_Cancel(object sender,EventArgs e)
        {
            // Closes without calling ApplyValues, so any edits made on the pages are not written
            // to MainSettings.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region GenerateCode (Un Change)

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components holds the non-control components created by the designer; it stays null
            // when none were created.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the control tree, with four WizardPage objects that each hold a TableLayoutPanel
        /// of labels and inputs. Pages enter WizardPages in order 1, 2, 3, 4, even though
        /// _wizardPage4 is added to Controls before _wizardPage3. The Cancel, Finish, PageChanged
        /// and Load handlers are attached here, and the 654x401 client area matches the size of the
        /// docked wizard.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationWizard));
            this._wizard = new ALBEZO.Controls.Wizard.AdvancedWizard();
            this._wizardPage1 = new ALBEZO.Controls.Wizard.WizardPage();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._lbWelcome = new System.Windows.Forms.Label();
            this._lbNote = new System.Windows.Forms.Label();
            this._wizardPage2 = new ALBEZO.Controls.Wizard.WizardPage();
            this._tableLayoutPanelSecondPage = new System.Windows.Forms.TableLayoutPanel();
            this._lbFirstStep = new System.Windows.Forms.Label();
            this._lbChooseOptions = new System.Windows.Forms.Label();
            this._tlpFirstPageChooseOptions = new System.Windows.Forms.TableLayoutPanel();
            this._panelApprove = new System.Windows.Forms.Panel();
            this._tlpApproveContent = new System.Windows.Forms.TableLayoutPanel();
            this._lbApproveNote = new System.Windows.Forms.Label();
            this._cbApprove = new System.Windows.Forms.CheckBox();
            this._lbApprove = new System.Windows.Forms.Label();
            this._panelTimeFormat = new System.Windows.Forms.Panel();
            this._lbFirstPageLine2 = new System.Windows.Forms.Label();
            this._tlpTimeFormatContent = new System.Windows.Forms.TableLayoutPanel();
            this._rbTimeFormat = new System.Windows.Forms.RadioButton();
            this._rbDecimalFormat = new System.Windows.Forms.RadioButton();
            this._lbTimeFormat = new System.Windows.Forms.Label();
            this._panelTrackingFormat = new System.Windows.Forms.Panel();
            this._lbFirstPageLine1 = new System.Windows.Forms.Label();
            this._tlpTrackingFormatContent = new System.Windows.Forms.TableLayoutPanel();
            this._rbDurationTrackingFormat = new System.Windows.Forms.RadioButton();
            this._rbFromToTrackingFormat = new System.Windows.Forms.RadioButton();
            this._lbDurationFormatNote = new System.Windows.Forms.Label();
            this._lbFromToFormatNote = new System.Windows.Forms.Label();
            this._lbTrackingFormat = new System.Windows.Forms.Label();
            this._wizardPage4 = new ALBEZO.Controls.Wizard.WizardPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lb3ThStep = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._lbEnableAlbezoWebNote = new System.Windows.Forms.Label();
            this._cbEnableAlbezoWeb = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this._wizardPage3 = new ALBEZO.Controls.Wizard.WizardPage();
            this._tableLayoutPanel3thPage = new System.Windows.Forms.TableLayoutPanel();
            this._lbSecondStep = new System.Windows.Forms.Label();
            this._tlpSecondStepContent = new System.Windows.Forms.TableLayoutPanel();
            this._lbEnableTodoListNote = new System.Windows.Forms.Label();
            this._cbEnableTodoList = new System.Windows.Forms.CheckBox();
            this._lbEnaleExpensesNote = new System.Windows.Forms.Label();
            this._cbEnableInvoice = new System.Windows.Forms.CheckBox();
            this._lbEnableInvoiceNote = new System.Windows.Forms.Label();
            this._cbEnableExpenses = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this._wizard.SuspendLayout();
            this._wizardPage1.SuspendLayout();
            this._tableLayoutPanel.SuspendLayout();
            this._wizardPage2.SuspendLayout();
            this._tableLayoutPanelSecondPage.SuspendLayout();
            this._tlpFirstPageChooseOptions.SuspendLayout();
            this._panelApprove.SuspendLayout();
            this._tlpApproveContent.SuspendLayout();
            this._panelTimeFormat.SuspendLayout();
            this._tlpTimeFormatContent.SuspendLayout();
            this._panelTrackingFormat.SuspendLayout();
            this._tlpTrackingFormatContent.SuspendLayout();
            this._wizardPage4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this._wizardPage3.SuspendLayout();
            this._tableLayoutPanel3thPage.SuspendLayout();
            this._tlpSecondStepContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // _wizard
            // 
            this._wizard.BackButtonEnabled = false;
            this._wizard.BackButtonText = "< Back";
            this._wizard.BackButtonVisible = false;
            this._wizard.ButtonLayout = ALBEZO.Controls.Wizard.ButtonLayoutKind.Default;
            this._wizard.CancelButtonText = "&Cancel";
            this._wizard.CancelButtonVisible = false;
            this._wizard.Controls.Add(this._wizardPage1);
            this._wizard.Controls.Add(this._wizardPage2);
            this._wizard.Controls.Add(this._wizardPage4);
            this._wizard.Controls.Add(this._wizardPage3);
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
            this._wizard.NextButtonVisible = false;
            this._wizard.ProcessKeys = true;
            this._wizard.Size = new System.Drawing.Size(654, 401);
            this._wizard.TabIndex = 0;
            this._wizard.WizardPages.Add(this._wizardPage1);
            this._wizard.WizardPages.Add(this._wizardPage2);
            this._wizard.WizardPages.Add(this._wizardPage3);
            this._wizard.WizardPages.Add(this._wizardPage4);
            this._wizard.Cancel += new System.EventHandler(this._wizard_Cancel);
            this._wizard.Finish += new System.EventHandler(this._wizard_Finish);
            this._wizard.PageChanged += new ALBEZO.Controls.Wizard.PageChangedEventHandler(this._wizard_PageChanged);
            // 
            // _wizardPage1
            // 
            this._wizardPage1.Controls.Add(this._tableLayoutPanel);
            this._wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage1.Header = false;
            this._wizardPage1.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage1.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage1.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage1.HeaderImage")));
            this._wizardPage1.HeaderImageVisible = true;
            this._wizardPage1.HeaderTitle = "Welcome to Advanced Wizard";
            this._wizardPage1.Location = new System.Drawing.Point(0, 0);
            this._wizardPage1.Name = "_wizardPage1";
            this._wizardPage1.PreviousPage = 0;
            this._wizardPage1.Size = new System.Drawing.Size(654, 361);
            this._wizardPage1.SubTitle = "Your page description goes here";
            this._wizardPage1.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage1.TabIndex = 1;
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._lbWelcome, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._lbNote, 0, 1);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 2;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(654, 361);
            this._tableLayoutPanel.TabIndex = 1;
            // 
            // _lbWelcome
            // 
            this._lbWelcome.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbWelcome.AutoSize = true;
            this._lbWelcome.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbWelcome.Location = new System.Drawing.Point(50, 20);
            this._lbWelcome.Margin = new System.Windows.Forms.Padding(50, 20, 3, 0);
            this._lbWelcome.Name = "_lbWelcome";
            this._lbWelcome.Size = new System.Drawing.Size(349, 25);
            this._lbWelcome.TabIndex = 0;
            this._lbWelcome.Text = "Welcome to Easy Time Tracking Pro";
            // 
            // _lbNote
            // 
            this._lbNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbNote.Location = new System.Drawing.Point(50, 65);
            this._lbNote.Margin = new System.Windows.Forms.Padding(50, 20, 3, 0);
            this._lbNote.Name = "_lbNote";
            this._lbNote.Size = new System.Drawing.Size(549, 261);
            this._lbNote.TabIndex = 1;
            this._lbNote.Text = "This short wizard will help you set up the program to suit your needs best.\r\n\r\nYou" +
                " can change the settings later.(Options | Setup Wizard)\r\n\r\nClick Next to start." +
                "";
            // 
            // _wizardPage2
            // 
            this._wizardPage2.Controls.Add(this._tableLayoutPanelSecondPage);
            this._wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage2.Header = false;
            this._wizardPage2.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage2.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage2.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage2.HeaderImage")));
            this._wizardPage2.HeaderImageVisible = true;
            this._wizardPage2.HeaderTitle = "Welcome to Advanced Wizard";
            this._wizardPage2.Location = new System.Drawing.Point(0, 0);
            this._wizardPage2.Name = "_wizardPage2";
            this._wizardPage2.PreviousPage = 0;
            this._wizardPage2.Size = new System.Drawing.Size(654, 361);
            this._wizardPage2.SubTitle = "Your page description goes here";
            this._wizardPage2.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage2.TabIndex = 2;
            // 
            // _tableLayoutPanelSecondPage
            // 
            this._tableLayoutPanelSecondPage.ColumnCount = 1;
            this._tableLayoutPanelSecondPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelSecondPage.Controls.Add(this._lbFirstStep, 0, 0);
            this._tableLayoutPanelSecondPage.Controls.Add(this._lbChooseOptions, 0, 1);
            this._tableLayoutPanelSecondPage.Controls.Add(this._tlpFirstPageChooseOptions, 0, 2);
            this._tableLayoutPanelSecondPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanelSecondPage.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanelSecondPage.Name = "_tableLayoutPanelSecondPage";
            this._tableLayoutPanelSecondPage.RowCount = 3;
            this._tableLayoutPanelSecondPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanelSecondPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._tableLayoutPanelSecondPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelSecondPage.Size = new System.Drawing.Size(654, 361);
            this._tableLayoutPanelSecondPage.TabIndex = 2;
            // 
            // _lbFirstStep
            // 
            this._lbFirstStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbFirstStep.AutoSize = true;
            this._lbFirstStep.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbFirstStep.Location = new System.Drawing.Point(50, 20);
            this._lbFirstStep.Margin = new System.Windows.Forms.Padding(50, 20, 3, 0);
            this._lbFirstStep.Name = "_lbFirstStep";
            this._lbFirstStep.Size = new System.Drawing.Size(461, 25);
            this._lbFirstStep.TabIndex = 0;
            this._lbFirstStep.Text = "Step 1 of 3: Time Tracking Format and Approve";
            // 
            // _lbChooseOptions
            // 
            this._lbChooseOptions.AutoSize = true;
            this._lbChooseOptions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbChooseOptions.Location = new System.Drawing.Point(50, 60);
            this._lbChooseOptions.Margin = new System.Windows.Forms.Padding(50, 15, 3, 0);
            this._lbChooseOptions.Name = "_lbChooseOptions";
            this._lbChooseOptions.Size = new System.Drawing.Size(287, 16);
            this._lbChooseOptions.TabIndex = 1;
            this._lbChooseOptions.Text = "Choose options you would like to enable/disable:";
            // 
            // _tlpFirstPageChooseOptions
            // 
            this._tlpFirstPageChooseOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tlpFirstPageChooseOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this._tlpFirstPageChooseOptions.ColumnCount = 1;
            this._tlpFirstPageChooseOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlpFirstPageChooseOptions.Controls.Add(this._panelApprove, 0, 2);
            this._tlpFirstPageChooseOptions.Controls.Add(this._panelTimeFormat, 0, 1);
            this._tlpFirstPageChooseOptions.Controls.Add(this._panelTrackingFormat, 0, 0);
            this._tlpFirstPageChooseOptions.Location = new System.Drawing.Point(45, 90);
            this._tlpFirstPageChooseOptions.Margin = new System.Windows.Forms.Padding(45, 10, 15, 3);
            this._tlpFirstPageChooseOptions.Name = "_tlpFirstPageChooseOptions";
            this._tlpFirstPageChooseOptions.RowCount = 3;
            this._tlpFirstPageChooseOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpFirstPageChooseOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpFirstPageChooseOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this._tlpFirstPageChooseOptions.Size = new System.Drawing.Size(594, 268);
            this._tlpFirstPageChooseOptions.TabIndex = 2;
            // 
            // _panelApprove
            // 
            this._panelApprove.Controls.Add(this._tlpApproveContent);
            this._panelApprove.Controls.Add(this._lbApprove);
            this._panelApprove.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelApprove.Location = new System.Drawing.Point(0, 182);
            this._panelApprove.Margin = new System.Windows.Forms.Padding(0);
            this._panelApprove.Name = "_panelApprove";
            this._panelApprove.Size = new System.Drawing.Size(594, 86);
            this._panelApprove.TabIndex = 2;
            // 
            // _tlpApproveContent
            // 
            this._tlpApproveContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tlpApproveContent.ColumnCount = 2;
            this._tlpApproveContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.11486F));
            this._tlpApproveContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.88513F));
            this._tlpApproveContent.Controls.Add(this._lbApproveNote, 1, 0);
            this._tlpApproveContent.Controls.Add(this._cbApprove, 0, 0);
            this._tlpApproveContent.Location = new System.Drawing.Point(10, 23);
            this._tlpApproveContent.Name = "_tlpApproveContent";
            this._tlpApproveContent.RowCount = 1;
            this._tlpApproveContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpApproveContent.Size = new System.Drawing.Size(576, 54);
            this._tlpApproveContent.TabIndex = 1;
            // 
            // _lbApproveNote
            // 
            this._lbApproveNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbApproveNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbApproveNote.Location = new System.Drawing.Point(124, 3);
            this._lbApproveNote.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._lbApproveNote.Name = "_lbApproveNote";
            this._lbApproveNote.Size = new System.Drawing.Size(449, 51);
            this._lbApproveNote.TabIndex = 1;
            this._lbApproveNote.Text = "Timelogs or expenses can be reviewed and approved directly on Time Logs/Expenses s" +
                "creen by an administrative user. Approved items will be locked to prevent modific" +
                "ation.";
            // 
            // _cbApprove
            // 
            this._cbApprove.AutoSize = true;
            this._cbApprove.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbApprove.Location = new System.Drawing.Point(3, 3);
            this._cbApprove.Name = "_cbApprove";
            this._cbApprove.Size = new System.Drawing.Size(65, 20);
            this._cbApprove.TabIndex = 0;
            this._cbApprove.Text = "Enable";
            this._cbApprove.UseVisualStyleBackColor = true;
            // 
            // _lbApprove
            // 
            this._lbApprove.AutoSize = true;
            this._lbApprove.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbApprove.Location = new System.Drawing.Point(6, 4);
            this._lbApprove.Name = "_lbApprove";
            this._lbApprove.Size = new System.Drawing.Size(64, 16);
            this._lbApprove.TabIndex = 0;
            this._lbApprove.Text = "Approve";
            // 
            // _panelTimeFormat
            // 
            this._panelTimeFormat.Controls.Add(this._lbFirstPageLine2);
            this._panelTimeFormat.Controls.Add(this._tlpTimeFormatContent);
            this._panelTimeFormat.Controls.Add(this._lbTimeFormat);
            this._panelTimeFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelTimeFormat.Location = new System.Drawing.Point(0, 117);
            this._panelTimeFormat.Margin = new System.Windows.Forms.Padding(0);
            this._panelTimeFormat.Name = "_panelTimeFormat";
            this._panelTimeFormat.Size = new System.Drawing.Size(594, 65);
            this._panelTimeFormat.TabIndex = 1;
            // 
            // _lbFirstPageLine2
            // 
            this._lbFirstPageLine2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lbFirstPageLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lbFirstPageLine2.Location = new System.Drawing.Point(11, 59);
            this._lbFirstPageLine2.Name = "_lbFirstPageLine2";
            this._lbFirstPageLine2.Size = new System.Drawing.Size(577, 2);
            this._lbFirstPageLine2.TabIndex = 3;
            // 
            // _tlpTimeFormatContent
            // 
            this._tlpTimeFormatContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tlpTimeFormatContent.ColumnCount = 2;
            this._tlpTimeFormatContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.11486F));
            this._tlpTimeFormatContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.88513F));
            this._tlpTimeFormatContent.Controls.Add(this._rbTimeFormat, 0, 0);
            this._tlpTimeFormatContent.Controls.Add(this._rbDecimalFormat, 1, 0);
            this._tlpTimeFormatContent.Location = new System.Drawing.Point(10, 23);
            this._tlpTimeFormatContent.Name = "_tlpTimeFormatContent";
            this._tlpTimeFormatContent.RowCount = 1;
            this._tlpTimeFormatContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tlpTimeFormatContent.Size = new System.Drawing.Size(576, 30);
            this._tlpTimeFormatContent.TabIndex = 1;
            // 
            // _rbTimeFormat
            // 
            this._rbTimeFormat.AutoSize = true;
            this._rbTimeFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbTimeFormat.Location = new System.Drawing.Point(3, 3);
            this._rbTimeFormat.Name = "_rbTimeFormat";
            this._rbTimeFormat.Size = new System.Drawing.Size(67, 20);
            this._rbTimeFormat.TabIndex = 0;
            this._rbTimeFormat.TabStop = true;
            this._rbTimeFormat.Text = "HH:MM";
            this._rbTimeFormat.UseVisualStyleBackColor = true;
            // 
            // _rbDecimalFormat
            // 
            this._rbDecimalFormat.AutoSize = true;
            this._rbDecimalFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbDecimalFormat.Location = new System.Drawing.Point(124, 3);
            this._rbDecimalFormat.Name = "_rbDecimalFormat";
            this._rbDecimalFormat.Size = new System.Drawing.Size(120, 20);
            this._rbDecimalFormat.TabIndex = 2;
            this._rbDecimalFormat.TabStop = true;
            this._rbDecimalFormat.Text = "HH.XX (decimal)";
            this._rbDecimalFormat.UseVisualStyleBackColor = true;
            // 
            // _lbTimeFormat
            // 
            this._lbTimeFormat.AutoSize = true;
            this._lbTimeFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTimeFormat.Location = new System.Drawing.Point(6, 4);
            this._lbTimeFormat.Name = "_lbTimeFormat";
            this._lbTimeFormat.Size = new System.Drawing.Size(85, 16);
            this._lbTimeFormat.TabIndex = 0;
            this._lbTimeFormat.Text = "Time format";
            // 
            // _panelTrackingFormat
            // 
            this._panelTrackingFormat.Controls.Add(this._lbFirstPageLine1);
            this._panelTrackingFormat.Controls.Add(this._tlpTrackingFormatContent);
            this._panelTrackingFormat.Controls.Add(this._lbTrackingFormat);
            this._panelTrackingFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelTrackingFormat.Location = new System.Drawing.Point(0, 0);
            this._panelTrackingFormat.Margin = new System.Windows.Forms.Padding(0);
            this._panelTrackingFormat.Name = "_panelTrackingFormat";
            this._panelTrackingFormat.Size = new System.Drawing.Size(594, 117);
            this._panelTrackingFormat.TabIndex = 0;
            // 
            // _lbFirstPageLine1
            // 
            this._lbFirstPageLine1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lbFirstPageLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lbFirstPageLine1.Location = new System.Drawing.Point(10, 111);
            this._lbFirstPageLine1.Name = "_lbFirstPageLine1";
            this._lbFirstPageLine1.Size = new System.Drawing.Size(577, 2);
            this._lbFirstPageLine1.TabIndex = 2;
            // 
            // _tlpTrackingFormatContent
            // 
            this._tlpTrackingFormatContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tlpTrackingFormatContent.ColumnCount = 2;
            this._tlpTrackingFormatContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.07926F));
            this._tlpTrackingFormatContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.92074F));
            this._tlpTrackingFormatContent.Controls.Add(this._rbDurationTrackingFormat, 0, 0);
            this._tlpTrackingFormatContent.Controls.Add(this._rbFromToTrackingFormat, 0, 1);
            this._tlpTrackingFormatContent.Controls.Add(this._lbDurationFormatNote, 1, 0);
            this._tlpTrackingFormatContent.Controls.Add(this._lbFromToFormatNote, 1, 1);
            this._tlpTrackingFormatContent.Location = new System.Drawing.Point(9, 23);
            this._tlpTrackingFormatContent.Name = "_tlpTrackingFormatContent";
            this._tlpTrackingFormatContent.RowCount = 2;
            this._tlpTrackingFormatContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTrackingFormatContent.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlpTrackingFormatContent.Size = new System.Drawing.Size(577, 83);
            this._tlpTrackingFormatContent.TabIndex = 1;
            // 
            // _rbDurationTrackingFormat
            // 
            this._rbDurationTrackingFormat.AutoSize = true;
            this._rbDurationTrackingFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbDurationTrackingFormat.Location = new System.Drawing.Point(3, 3);
            this._rbDurationTrackingFormat.Name = "_rbDurationTrackingFormat";
            this._rbDurationTrackingFormat.Size = new System.Drawing.Size(74, 20);
            this._rbDurationTrackingFormat.TabIndex = 0;
            this._rbDurationTrackingFormat.TabStop = true;
            this._rbDurationTrackingFormat.Text = "Duration";
            this._rbDurationTrackingFormat.UseVisualStyleBackColor = true;
            // 
            // _rbFromToTrackingFormat
            // 
            this._rbFromToTrackingFormat.AutoSize = true;
            this._rbFromToTrackingFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._rbFromToTrackingFormat.Location = new System.Drawing.Point(3, 44);
            this._rbFromToTrackingFormat.Name = "_rbFromToTrackingFormat";
            this._rbFromToTrackingFormat.Size = new System.Drawing.Size(79, 20);
            this._rbFromToTrackingFormat.TabIndex = 0;
            this._rbFromToTrackingFormat.TabStop = true;
            this._rbFromToTrackingFormat.Text = "From..To";
            this._rbFromToTrackingFormat.UseVisualStyleBackColor = true;
            // 
            // _lbDurationFormatNote
            // 
            this._lbDurationFormatNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbDurationFormatNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbDurationFormatNote.Location = new System.Drawing.Point(124, 3);
            this._lbDurationFormatNote.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._lbDurationFormatNote.Name = "_lbDurationFormatNote";
            this._lbDurationFormatNote.Size = new System.Drawing.Size(450, 38);
            this._lbDurationFormatNote.TabIndex = 2;
            this._lbDurationFormatNote.Text = "Time entry will be recorded as an interval of time, with no reference to when it" +
                " started or ended.";
            // 
            // _lbFromToFormatNote
            // 
            this._lbFromToFormatNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbFromToFormatNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbFromToFormatNote.Location = new System.Drawing.Point(124, 44);
            this._lbFromToFormatNote.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._lbFromToFormatNote.Name = "_lbFromToFormatNote";
            this._lbFromToFormatNote.Size = new System.Drawing.Size(450, 39);
            this._lbFromToFormatNote.TabIndex = 3;
            this._lbFromToFormatNote.Text = "Apart from Duration, an entry will have a From and To values(start and finish of" +
                " a task).";
            // 
            // _lbTrackingFormat
            // 
            this._lbTrackingFormat.AutoSize = true;
            this._lbTrackingFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbTrackingFormat.Location = new System.Drawing.Point(6, 4);
            this._lbTrackingFormat.Name = "_lbTrackingFormat";
            this._lbTrackingFormat.Size = new System.Drawing.Size(110, 16);
            this._lbTrackingFormat.TabIndex = 0;
            this._lbTrackingFormat.Text = "Tracking format";
            // 
            // _wizardPage4
            // 
            this._wizardPage4.Controls.Add(this.tableLayoutPanel1);
            this._wizardPage4.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage4.Header = false;
            this._wizardPage4.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage4.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage4.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage4.HeaderImage")));
            this._wizardPage4.HeaderImageVisible = true;
            this._wizardPage4.HeaderTitle = "Welcome to Advanced Wizard";
            this._wizardPage4.Location = new System.Drawing.Point(0, 0);
            this._wizardPage4.Name = "_wizardPage4";
            this._wizardPage4.PreviousPage = 0;
            this._wizardPage4.Size = new System.Drawing.Size(654, 361);
            this._wizardPage4.SubTitle = "Your page description goes here";
            this._wizardPage4.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage4.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._lb3ThStep, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(654, 361);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // _lb3ThStep
            // 
            this._lb3ThStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lb3ThStep.AutoSize = true;
            this._lb3ThStep.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lb3ThStep.Location = new System.Drawing.Point(50, 20);
            this._lb3ThStep.Margin = new System.Windows.Forms.Padding(50, 20, 3, 0);
            this._lb3ThStep.Name = "_lb3ThStep";
            this._lb3ThStep.Size = new System.Drawing.Size(214, 25);
            this._lb3ThStep.TabIndex = 0;
            this._lb3ThStep.Text = "Step 3 of 3: ALBEZO Web";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.05175F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.94825F));
            this.tableLayoutPanel2.Controls.Add(this._lbEnableAlbezoWebNote, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._cbEnableAlbezoWeb, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(45, 90);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(45, 10, 15, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(594, 112);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // _lbEnableAlbezoWebNote
            // 
            this._lbEnableAlbezoWebNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbEnableAlbezoWebNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbEnableAlbezoWebNote.Location = new System.Drawing.Point(187, 3);
            this._lbEnableAlbezoWebNote.Margin = new System.Windows.Forms.Padding(3);
            this._lbEnableAlbezoWebNote.Name = "_lbEnableAlbezoWebNote";
            this._lbEnableAlbezoWebNote.Size = new System.Drawing.Size(404, 106);
            this._lbEnableAlbezoWebNote.TabIndex = 1;
            this._lbEnableAlbezoWebNote.Text = resources.GetString("_lbEnableAlbezoWebNote.Text");
            // 
            // _cbEnableAlbezoWeb
            // 
            this._cbEnableAlbezoWeb.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableAlbezoWeb.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbEnableAlbezoWeb.Location = new System.Drawing.Point(10, 3);
            this._cbEnableAlbezoWeb.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._cbEnableAlbezoWeb.Name = "_cbEnableAlbezoWeb";
            this._cbEnableAlbezoWeb.Size = new System.Drawing.Size(171, 105);
            this._cbEnableAlbezoWeb.TabIndex = 0;
            this._cbEnableAlbezoWeb.Text = "Enable Web Access Module";
            this._cbEnableAlbezoWeb.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableAlbezoWeb.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(50, 60);
            this.label8.Margin = new System.Windows.Forms.Padding(50, 15, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(287, 16);
            this.label8.TabIndex = 1;
            this.label8.Text = "Choose options you would like to enable/disable:";
            // 
            // _wizardPage3
            // 
            this._wizardPage3.Controls.Add(this._tableLayoutPanel3thPage);
            this._wizardPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._wizardPage3.Header = false;
            this._wizardPage3.HeaderBackgroundColor = System.Drawing.Color.White;
            this._wizardPage3.HeaderFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._wizardPage3.HeaderImage = ((System.Drawing.Image)(resources.GetObject("_wizardPage3.HeaderImage")));
            this._wizardPage3.HeaderImageVisible = true;
            this._wizardPage3.HeaderTitle = "Welcome to Advanced Wizard";
            this._wizardPage3.Location = new System.Drawing.Point(0, 0);
            this._wizardPage3.Name = "_wizardPage3";
            this._wizardPage3.PreviousPage = 0;
            this._wizardPage3.Size = new System.Drawing.Size(654, 361);
            this._wizardPage3.SubTitle = "Your page description goes here";
            this._wizardPage3.SubTitleFont = new System.Drawing.Font("Tahoma", 8F);
            this._wizardPage3.TabIndex = 3;
            // 
            // _tableLayoutPanel3thPage
            // 
            this._tableLayoutPanel3thPage.ColumnCount = 1;
            this._tableLayoutPanel3thPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel3thPage.Controls.Add(this._lbSecondStep, 0, 0);
            this._tableLayoutPanel3thPage.Controls.Add(this._tlpSecondStepContent, 0, 2);
            this._tableLayoutPanel3thPage.Controls.Add(this.label4, 0, 1);
            this._tableLayoutPanel3thPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel3thPage.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel3thPage.Name = "_tableLayoutPanel3thPage";
            this._tableLayoutPanel3thPage.RowCount = 3;
            this._tableLayoutPanel3thPage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel3thPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._tableLayoutPanel3thPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel3thPage.Size = new System.Drawing.Size(654, 361);
            this._tableLayoutPanel3thPage.TabIndex = 4;
            // 
            // _lbSecondStep
            // 
            this._lbSecondStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbSecondStep.AutoSize = true;
            this._lbSecondStep.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbSecondStep.Location = new System.Drawing.Point(50, 20);
            this._lbSecondStep.Margin = new System.Windows.Forms.Padding(50, 20, 3, 0);
            this._lbSecondStep.Name = "_lbSecondStep";
            this._lbSecondStep.Size = new System.Drawing.Size(451, 25);
            this._lbSecondStep.TabIndex = 0;
            this._lbSecondStep.Text = "Step 2 of 3: Invoices, Expenses, and To-do List";
            // 
            // _tlpSecondStepContent
            // 
            this._tlpSecondStepContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this._tlpSecondStepContent.ColumnCount = 2;
            this._tlpSecondStepContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.05175F));
            this._tlpSecondStepContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.94825F));
            this._tlpSecondStepContent.Controls.Add(this._lbEnableTodoListNote, 1, 2);
            this._tlpSecondStepContent.Controls.Add(this._cbEnableTodoList, 0, 2);
            this._tlpSecondStepContent.Controls.Add(this._lbEnaleExpensesNote, 1, 1);
            this._tlpSecondStepContent.Controls.Add(this._cbEnableInvoice, 0, 0);
            this._tlpSecondStepContent.Controls.Add(this._lbEnableInvoiceNote, 1, 0);
            this._tlpSecondStepContent.Controls.Add(this._cbEnableExpenses, 0, 1);
            this._tlpSecondStepContent.Location = new System.Drawing.Point(45, 90);
            this._tlpSecondStepContent.Margin = new System.Windows.Forms.Padding(45, 10, 15, 3);
            this._tlpSecondStepContent.Name = "_tlpSecondStepContent";
            this._tlpSecondStepContent.RowCount = 3;
            this._tlpSecondStepContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this._tlpSecondStepContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._tlpSecondStepContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlpSecondStepContent.Size = new System.Drawing.Size(594, 112);
            this._tlpSecondStepContent.TabIndex = 1;
            // 
            // _lbEnableTodoListNote
            // 
            this._lbEnableTodoListNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbEnableTodoListNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbEnableTodoListNote.Location = new System.Drawing.Point(187, 82);
            this._lbEnableTodoListNote.Margin = new System.Windows.Forms.Padding(3);
            this._lbEnableTodoListNote.Name = "_lbEnableTodoListNote";
            this._lbEnableTodoListNote.Size = new System.Drawing.Size(404, 27);
            this._lbEnableTodoListNote.TabIndex = 5;
            this._lbEnableTodoListNote.Text = "To enable the To-do List module, select the checkbox.";
            // 
            // _cbEnableTodoList
            // 
            this._cbEnableTodoList.AutoSize = true;
            this._cbEnableTodoList.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableTodoList.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbEnableTodoList.Location = new System.Drawing.Point(10, 82);
            this._cbEnableTodoList.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._cbEnableTodoList.Name = "_cbEnableTodoList";
            this._cbEnableTodoList.Size = new System.Drawing.Size(130, 20);
            this._cbEnableTodoList.TabIndex = 4;
            this._cbEnableTodoList.Text = "Enable To-do List ";
            this._cbEnableTodoList.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableTodoList.UseVisualStyleBackColor = true;
            // 
            // _lbEnaleExpensesNote
            // 
            this._lbEnaleExpensesNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbEnaleExpensesNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbEnaleExpensesNote.Location = new System.Drawing.Point(187, 49);
            this._lbEnaleExpensesNote.Margin = new System.Windows.Forms.Padding(3);
            this._lbEnaleExpensesNote.Name = "_lbEnaleExpensesNote";
            this._lbEnaleExpensesNote.Size = new System.Drawing.Size(404, 27);
            this._lbEnaleExpensesNote.TabIndex = 3;
            this._lbEnaleExpensesNote.Text = "To be able to log expenses, select the checkbox.";
            // 
            // _cbEnableInvoice
            // 
            this._cbEnableInvoice.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableInvoice.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbEnableInvoice.Location = new System.Drawing.Point(10, 3);
            this._cbEnableInvoice.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._cbEnableInvoice.Name = "_cbEnableInvoice";
            this._cbEnableInvoice.Size = new System.Drawing.Size(171, 39);
            this._cbEnableInvoice.TabIndex = 0;
            this._cbEnableInvoice.Text = "Enable Invoices && Payments ";
            this._cbEnableInvoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableInvoice.UseVisualStyleBackColor = true;
            // 
            // _lbEnableInvoiceNote
            // 
            this._lbEnableInvoiceNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbEnableInvoiceNote.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbEnableInvoiceNote.Location = new System.Drawing.Point(187, 3);
            this._lbEnableInvoiceNote.Margin = new System.Windows.Forms.Padding(3);
            this._lbEnableInvoiceNote.Name = "_lbEnableInvoiceNote";
            this._lbEnableInvoiceNote.Size = new System.Drawing.Size(404, 40);
            this._lbEnableInvoiceNote.TabIndex = 1;
            this._lbEnableInvoiceNote.Text = "If you do not want to use the program for creating invoices, leave the checkbox e" +
                "mpty.";
            // 
            // _cbEnableExpenses
            // 
            this._cbEnableExpenses.AutoSize = true;
            this._cbEnableExpenses.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableExpenses.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbEnableExpenses.Location = new System.Drawing.Point(10, 49);
            this._cbEnableExpenses.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._cbEnableExpenses.Name = "_cbEnableExpenses";
            this._cbEnableExpenses.Size = new System.Drawing.Size(122, 20);
            this._cbEnableExpenses.TabIndex = 2;
            this._cbEnableExpenses.Text = "Enable Expenses";
            this._cbEnableExpenses.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this._cbEnableExpenses.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(50, 60);
            this.label4.Margin = new System.Windows.Forms.Padding(50, 15, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(287, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Choose options you would like to enable/disable:";
            // 
            // ConfigurationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 401);
            this.Controls.Add(this._wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Easy Time Tracking Setup Wizard";
            this.Load += new System.EventHandler(this.ConfogurationWizard_Load);
            this._wizard.ResumeLayout(false);
            this._wizardPage1.ResumeLayout(false);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this._wizardPage2.ResumeLayout(false);
            this._tableLayoutPanelSecondPage.ResumeLayout(false);
            this._tableLayoutPanelSecondPage.PerformLayout();
            this._tlpFirstPageChooseOptions.ResumeLayout(false);
            this._panelApprove.ResumeLayout(false);
            this._panelApprove.PerformLayout();
            this._tlpApproveContent.ResumeLayout(false);
            this._tlpApproveContent.PerformLayout();
            this._panelTimeFormat.ResumeLayout(false);
            this._panelTimeFormat.PerformLayout();
            this._tlpTimeFormatContent.ResumeLayout(false);
            this._tlpTimeFormatContent.PerformLayout();
            this._panelTrackingFormat.ResumeLayout(false);
            this._panelTrackingFormat.PerformLayout();
            this._tlpTrackingFormatContent.ResumeLayout(false);
            this._tlpTrackingFormatContent.PerformLayout();
            this._wizardPage4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this._wizardPage3.ResumeLayout(false);
            this._tableLayoutPanel3thPage.ResumeLayout(false);
            this._tableLayoutPanel3thPage.PerformLayout();
            this._tlpSecondStepContent.ResumeLayout(false);
            this._tlpSecondStepContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
