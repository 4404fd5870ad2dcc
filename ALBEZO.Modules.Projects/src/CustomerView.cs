/*
 * A WinForms panel for editing one customer record, hosted in a tree-navigation parent view whose
 * nodes carry Customer objects in their Tag. Activate copies the customer from the parent's
 * SelectionNode into the controls while the change handlers are detached, then attaches them
 * again, so only later edits reach DoChange and enable the OK and Cancel buttons. Validate
 * requires a non-blank company name that no other top-level customer node already uses. Save
 * writes the trimmed control values into the customer on the parent's SelectedNode, renames that
 * node and passes the customer to CustomerService. Cancel reloads the controls by calling Activate
 * again, and Deactivate drops the edited customer unless the base class vetoes the deactivation.
 */
#region namespaces
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rensatix.Windows.UI.Framework;
using ALBEZO.BusinessLogic.Entities;
using Infragistics.Win.UltraWinEditors;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using System.Xml;

#endregion

namespace ALBEZO.Modules
{
    public class CustomerView : SimpleView
    {
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lbDetails;
        private System.Windows.Forms.Label _lbCustomerDetails;
        private System.Windows.Forms.Label _lblPhone1;
        private System.Windows.Forms.Label _lblCompanyName;
        private System.Windows.Forms.Label _lblAddress1;
        private System.Windows.Forms.Label _lblCountry;
        private System.Windows.Forms.Label _lblPhone2;
        private System.Windows.Forms.Label _lblFax;
        private System.Windows.Forms.Label _lblRate;
        private System.Windows.Forms.Label _lblNotes;
        private System.Windows.Forms.Label _lblEmail;
        private System.Windows.Forms.TextBox _txtEmail;
        private System.Windows.Forms.TextBox _txtCompanyName;
        private System.Windows.Forms.TextBox _txtAddress;
        private System.Windows.Forms.TextBox _txtPhone1;
        private System.Windows.Forms.TextBox _txtPhone2;
        private System.Windows.Forms.TextBox _txtFax;
        private UltraCurrencyEditor _txtRate;
        private System.Windows.Forms.TextBox _txtNotes;
        private System.Windows.Forms.CheckBox _chkIsEnabled;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _ddlCountryList;
        private System.Windows.Forms.Label lbHelpMessage;
        private System.Windows.Forms.Label _lbAddressNote;
        private System.Windows.Forms.Label _lbEmailNote;

        /// <summary>
        /// Set by Activate to the customer it last loaded into the controls.
        /// </summary>
        private Customer glCustomer;

        #region static helper method

        /// <summary>
        /// Looks up a localized string keyed by this class's type and the given name.
        /// </summary>
        private static string GetString(string name)
        {
            return Globalizator.GetString(typeof(CustomerView), name);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The customer whose data the controls show. It is null before the first Activate and
        /// after an accepted Deactivate, and Validate and UpdateButtonsState treat null as nothing
        /// to edit.
        /// </summary>
        private Customer _editingCustomer = null;
		
		/// <summary>
		/// True between SetHandlers and RemoveHandlers. The Enter handlers read it to decide
		/// whether the change handlers need attaching again.
		/// </summary>
		private bool _isHandlersSet = false;
		
        public CustomerView()
        {
            InitializeComponent();

            // Translation runs first, so the button captions assigned just below replace whatever
            // it set on them.
            Globalizator.Translate(this);

            this.StateBehavior = StateBehavior.ButtonsOnOK;

            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");

            // The rate label and editor are shown only when the current user's role is Employee.
            _lblRate.Visible = _txtRate.Visible =
                NavigationHelper.CurrentUser.RoleId == Roles.Employee;
            // Loads the country names from CountryList.xml in the executable's folder.
            // XmlDocument.Load throws when that file is absent, so construction fails.
            this.FillCbCountryState(this._ddlCountryList, Application.StartupPath + @"\CountryList.xml");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from a finalizer.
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
            // Return acts as a click on OK unless focus is in the multiline notes or address box,
            // where Return must still insert a new line.
            if (keyData == Keys.Return && !_txtNotes.Focused && !_txtAddress.Focused)
            {
                btnOK.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerView));
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();			
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._lbDetails = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._lbCustomerDetails = new System.Windows.Forms.Label();
            this._lblPhone1 = new System.Windows.Forms.Label();
            this._lblCompanyName = new System.Windows.Forms.Label();
            this._lblAddress1 = new System.Windows.Forms.Label();
            this._lblCountry = new System.Windows.Forms.Label();
            this._lblPhone2 = new System.Windows.Forms.Label();
            this._lblFax = new System.Windows.Forms.Label();
            this._lblRate = new System.Windows.Forms.Label();
            this._lblNotes = new System.Windows.Forms.Label();
            this._lblEmail = new System.Windows.Forms.Label();
            this._txtEmail = new System.Windows.Forms.TextBox();
            this._txtCompanyName = new System.Windows.Forms.TextBox();
            this._txtAddress = new System.Windows.Forms.TextBox();
            this._txtPhone1 = new System.Windows.Forms.TextBox();
            this._txtPhone2 = new System.Windows.Forms.TextBox();
            this._txtFax = new System.Windows.Forms.TextBox();
            this._txtRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this._txtNotes = new System.Windows.Forms.TextBox();
            this._chkIsEnabled = new System.Windows.Forms.CheckBox();
            this._ddlCountryList = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lbHelpMessage = new System.Windows.Forms.Label();
            this._lbAddressNote = new System.Windows.Forms.Label();
            this._lbEmailNote = new System.Windows.Forms.Label();
            this.buttonPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ddlCountryList)).BeginInit();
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
            this.btnOK.Text = "Save";
            // 
            // buttonPanel
            // 
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(0, 0);
            this.buttonPanel.Size = new System.Drawing.Size(610, 532);
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.ContentPanel.Controls.Add(this._lbEmailNote);
            this.ContentPanel.Controls.Add(this._lbAddressNote);
            this.ContentPanel.Controls.Add(this.lbHelpMessage);
            this.ContentPanel.Controls.Add(this._lbCustomerDetails);
            this.ContentPanel.Controls.Add(this.pictureBox2);
            this.ContentPanel.Controls.Add(this._lbDetails);
            this.ContentPanel.Controls.Add(this.label1);
            this.ContentPanel.Controls.Add(this._lblCompanyName);
            this.ContentPanel.Controls.Add(this._txtCompanyName);
            this.ContentPanel.Controls.Add(this._txtRate);
            this.ContentPanel.Controls.Add(this._txtPhone2);
            this.ContentPanel.Controls.Add(this._txtPhone1);
            this.ContentPanel.Controls.Add(this._ddlCountryList);
            this.ContentPanel.Controls.Add(this._lblEmail);
            this.ContentPanel.Controls.Add(this._txtEmail);
            this.ContentPanel.Controls.Add(this._lblPhone1);
            this.ContentPanel.Controls.Add(this._lblFax);
            this.ContentPanel.Controls.Add(this._txtAddress);
            this.ContentPanel.Controls.Add(this._lblRate);
            this.ContentPanel.Controls.Add(this._lblPhone2);
            this.ContentPanel.Controls.Add(this._lblCountry);
            this.ContentPanel.Controls.Add(this._lblNotes);
            this.ContentPanel.Controls.Add(this._txtFax);
            this.ContentPanel.Controls.Add(this._txtNotes);
            this.ContentPanel.Controls.Add(this._chkIsEnabled);
            this.ContentPanel.Controls.Add(this._lblAddress1);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ContentPanel.Size = new System.Drawing.Size(610, 491);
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
            this.pictureBox2.TabIndex = 49;
            this.pictureBox2.TabStop = false;
            // 
            // _lbDetails
            // 
            this._lbDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this._lbDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lbDetails.Location = new System.Drawing.Point(40, 32);
            this._lbDetails.Name = "_lbDetails";
            this._lbDetails.Size = new System.Drawing.Size(567, 16);
            this._lbDetails.TabIndex = 12;
            this._lbDetails.Text = "Please specify Customer Details";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(610, 56);
            this.label1.TabIndex = 0;
            // 
            // _lbCustomerDetails
            // 
            this._lbCustomerDetails.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this._lbCustomerDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lbCustomerDetails.Location = new System.Drawing.Point(40, 16);
            this._lbCustomerDetails.Name = "_lbCustomerDetails";
            this._lbCustomerDetails.Size = new System.Drawing.Size(416, 16);
            this._lbCustomerDetails.TabIndex = 11;
            this._lbCustomerDetails.Text = "Customer Details";
            // 
            // _lblPhone1
            // 
            this._lblPhone1.AutoSize = true;
            this._lblPhone1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblPhone1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblPhone1.Location = new System.Drawing.Point(40, 250);
            this._lblPhone1.Name = "_lblPhone1";
            this._lblPhone1.Size = new System.Drawing.Size(53, 13);
            this._lblPhone1.TabIndex = 0;
            this._lblPhone1.Text = "Phone1 : ";
            // 
            // _lblCompanyName
            // 
            this._lblCompanyName.AutoSize = true;
            this._lblCompanyName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblCompanyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblCompanyName.Location = new System.Drawing.Point(40, 72);
            this._lblCompanyName.Name = "_lblCompanyName";
            this._lblCompanyName.Size = new System.Drawing.Size(104, 13);
            this._lblCompanyName.TabIndex = 0;
            this._lblCompanyName.Text = "Company Name : ";
            // 
            // _lblAddress1
            // 
            this._lblAddress1.AutoSize = true;
            this._lblAddress1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblAddress1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblAddress1.Location = new System.Drawing.Point(40, 96);
            this._lblAddress1.Name = "_lblAddress1";
            this._lblAddress1.Size = new System.Drawing.Size(84, 13);
            this._lblAddress1.TabIndex = 0;
            this._lblAddress1.Text = "Billing address : ";
            // 
            // _lblCountry
            // 
            this._lblCountry.AutoSize = true;
            this._lblCountry.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblCountry.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblCountry.Location = new System.Drawing.Point(40, 160);
            this._lblCountry.Name = "_lblCountry";
            this._lblCountry.Size = new System.Drawing.Size(56, 13);
            this._lblCountry.TabIndex = 0;
            this._lblCountry.Text = "Country : ";
            // 
            // _lblPhone2
            // 
            this._lblPhone2.AutoSize = true;
            this._lblPhone2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblPhone2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblPhone2.Location = new System.Drawing.Point(40, 274);
            this._lblPhone2.Name = "_lblPhone2";
            this._lblPhone2.Size = new System.Drawing.Size(56, 13);
            this._lblPhone2.TabIndex = 0;
            this._lblPhone2.Text = "Phone 2 : ";
            // 
            // _lblFax
            // 
            this._lblFax.AutoSize = true;
            this._lblFax.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblFax.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblFax.Location = new System.Drawing.Point(40, 298);
            this._lblFax.Name = "_lblFax";
            this._lblFax.Size = new System.Drawing.Size(35, 13);
            this._lblFax.TabIndex = 0;
            this._lblFax.Text = "Fax : ";
            // 
            // _lblRate
            // 
            this._lblRate.AutoSize = true;
            this._lblRate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblRate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblRate.Location = new System.Drawing.Point(40, 322);
            this._lblRate.Name = "_lblRate";
            this._lblRate.Size = new System.Drawing.Size(84, 13);
            this._lblRate.TabIndex = 0;
            this._lblRate.Text = "Rate per hour : ";
            // 
            // _lblNotes
            // 
            this._lblNotes.AutoSize = true;
            this._lblNotes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblNotes.Location = new System.Drawing.Point(40, 350);
            this._lblNotes.Name = "_lblNotes";
            this._lblNotes.Size = new System.Drawing.Size(45, 13);
            this._lblNotes.TabIndex = 0;
            this._lblNotes.Text = "Notes : ";
            // 
            // _lblEmail
            // 
            this._lblEmail.AutoSize = true;
            this._lblEmail.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._lblEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lblEmail.Location = new System.Drawing.Point(40, 187);
            this._lblEmail.Name = "_lblEmail";
            this._lblEmail.Size = new System.Drawing.Size(42, 13);
            this._lblEmail.TabIndex = 0;
            this._lblEmail.Text = "E-mail :";
            // 
            // _txtEmail
            // 
            this._txtEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtEmail.Location = new System.Drawing.Point(152, 187);
            this._txtEmail.MaxLength = 50;
            this._txtEmail.Name = "_txtEmail";
            this._txtEmail.Size = new System.Drawing.Size(336, 21);
            this._txtEmail.TabIndex = 4;
            this._txtEmail.Enter += new System.EventHandler(this._txtEmail_Enter);
            // 
            // _txtCompanyName
            // 
            this._txtCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtCompanyName.Location = new System.Drawing.Point(152, 72);
            this._txtCompanyName.MaxLength = 50;
            this._txtCompanyName.Name = "_txtCompanyName";
            this._txtCompanyName.Size = new System.Drawing.Size(336, 20);
            this._txtCompanyName.TabIndex = 1;
            this._txtCompanyName.Enter += new System.EventHandler(this._txtCompanyName_Enter);
            // 
            // _txtAddress
            // 
            this._txtAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtAddress.Location = new System.Drawing.Point(152, 96);
            this._txtAddress.Multiline = true;
            this._txtAddress.Name = "_txtAddress";
            this._txtAddress.Size = new System.Drawing.Size(336, 58);
            this._txtAddress.TabIndex = 2;
            this._txtAddress.Enter += new System.EventHandler(this._txtAddressLine1_Enter);
            // 
            // _txtPhone1
            // 
            this._txtPhone1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtPhone1.Location = new System.Drawing.Point(152, 250);
            this._txtPhone1.MaxLength = 30;
            this._txtPhone1.Name = "_txtPhone1";
            this._txtPhone1.Size = new System.Drawing.Size(336, 20);
            this._txtPhone1.TabIndex = 5;
            this._txtPhone1.Enter += new System.EventHandler(this._txtPhone1_Enter);
            // 
            // _txtPhone2
            // 
            this._txtPhone2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtPhone2.Location = new System.Drawing.Point(152, 274);
            this._txtPhone2.MaxLength = 30;
            this._txtPhone2.Name = "_txtPhone2";
            this._txtPhone2.Size = new System.Drawing.Size(336, 20);
            this._txtPhone2.TabIndex = 6;
            this._txtPhone2.Enter += new System.EventHandler(this._txtPhone2_Enter);
            // 
            // _txtFax
            // 
            this._txtFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtFax.Location = new System.Drawing.Point(152, 298);
            this._txtFax.MaxLength = 30;
            this._txtFax.Name = "_txtFax";
            this._txtFax.Size = new System.Drawing.Size(336, 20);
            this._txtFax.TabIndex = 7;
            this._txtFax.Enter += new System.EventHandler(this._txtFax_Enter);
            // 
            // _txtRate
            // 
			appearance7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._txtRate.Appearance = appearance7;
            this._txtRate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._txtRate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtRate.Location = new System.Drawing.Point(152, 322);
            this._txtRate.MaskInput = "nnnnn.nn";
            this._txtRate.MaxValue = new decimal(new int[] {
            9999999,
            0,
            0,
            131072});
            this._txtRate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._txtRate.Name = "_txtRate";
            this._txtRate.PromptChar = ' ';
            this._txtRate.Size = new System.Drawing.Size(74, 22);
            this._txtRate.TabIndex = 8;
            this._txtRate.Enter += new System.EventHandler(this._txtRate_Enter);
            // 
            // _txtNotes
            // 
            this._txtNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._txtNotes.Location = new System.Drawing.Point(152, 350);
            this._txtNotes.Multiline = true;
            this._txtNotes.Name = "_txtNotes";
            this._txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtNotes.Size = new System.Drawing.Size(336, 53);
            this._txtNotes.TabIndex = 9;
            this._txtNotes.Enter += new System.EventHandler(this._txtNotes_Enter);
            // 
            // _chkIsEnabled
            // 
            this._chkIsEnabled.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this._chkIsEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._chkIsEnabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._chkIsEnabled.Location = new System.Drawing.Point(152, 409);
            this._chkIsEnabled.Name = "_chkIsEnabled";
            this._chkIsEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._chkIsEnabled.Size = new System.Drawing.Size(64, 24);
            this._chkIsEnabled.TabIndex = 10;
            this._chkIsEnabled.Text = "Enabled";
            this._chkIsEnabled.UseVisualStyleBackColor = false;
            this._chkIsEnabled.Enter += new System.EventHandler(this._chkIsEnabled_Enter);
            // 
            // _ddlCountryList
            // 
			appearance8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this._ddlCountryList.Appearance = appearance8;
            this._ddlCountryList.AutoSize = true;
            this._ddlCountryList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));			
            this._ddlCountryList.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this._ddlCountryList.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._ddlCountryList.Location = new System.Drawing.Point(152, 160);
            this._ddlCountryList.MaxLength = 50;
            this._ddlCountryList.Name = "_ddlCountryList";
            this._ddlCountryList.Size = new System.Drawing.Size(336, 22);
            this._ddlCountryList.TabIndex = 3;
            this._ddlCountryList.Enter += new System.EventHandler(this._txtCountry_Enter);
            // 
            // lbHelpMessage
            // 
            this.lbHelpMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbHelpMessage.Location = new System.Drawing.Point(169, 434);
            this.lbHelpMessage.Name = "lbHelpMessage";
            this.lbHelpMessage.Size = new System.Drawing.Size(319, 49);
            this.lbHelpMessage.TabIndex = 0;
            this.lbHelpMessage.Text = "Disabled customers do not show on lists, reports or invoices along with their pro" +
                "jects and tasks, unless you choose Show Disabled Customers in Options, General";
            // 
            // _lbAddressNote
            // 
            this._lbAddressNote.AutoEllipsis = true;
            this._lbAddressNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lbAddressNote.Location = new System.Drawing.Point(43, 110);
            this._lbAddressNote.Name = "_lbAddressNote";
            this._lbAddressNote.Size = new System.Drawing.Size(100, 44);
            this._lbAddressNote.TabIndex = 0;
            this._lbAddressNote.Text = "This will be used as Bill to info on invoices";
            // 
            // _lbEmailNote
            // 
            this._lbEmailNote.AutoEllipsis = true;
            this._lbEmailNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this._lbEmailNote.Location = new System.Drawing.Point(41, 202);
            this._lbEmailNote.Name = "_lbEmailNote";
            this._lbEmailNote.Size = new System.Drawing.Size(102, 40);
            this._lbEmailNote.TabIndex = 0;
            this._lbEmailNote.Text = "This address will be used to e-mail your invoices";
            // 
            // CustomerView
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(480, 528);
            this.Name = "CustomerView";
            this.Size = new System.Drawing.Size(610, 532);
            this.StateBehavior = Rensatix.Windows.UI.Framework.StateBehavior.ButtonsOnOK;
            this.buttonPanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ddlCountryList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region view functions	

        public override bool Validate()
        {
            // Clears any earlier error icon first, so a corrected name does not keep a stale
            // warning.
            errorProvider1.SetError(_txtCompanyName, "");

            // A hidden or deactivated view, or one with no customer loaded, passes validation, so
            // it never blocks saving or navigation.
            if (!this.Visible || isDeactivated || _editingCustomer == null)
                return true;

            // The base class checks run first. If they fail, control falls through to the final
            // return false.
            if (base.Validate())
            {
                // Company Name
                if (_txtCompanyName.Text == string.Empty ||
                    _txtCompanyName.Text.TrimEnd().TrimStart().Length == 0)
                {
                    // A name that is empty or only whitespace fails. For example, "   " trims to
                    // length 0.
                    errorProvider1.SetError(_txtCompanyName, "Enter valid Company Name");
                    return false;
                }
                else
                {
                    // The duplicate check covers only the tree's root node collection, not child
                    // nodes.
                    if (ParentView is TreeNavigationView)
                    {
                        TreeNavigationView tnv = (TreeNavigationView)ParentView;
                        foreach (TreeNode node in tnv.NavigationTree.Nodes)
                        {
                            // Nodes whose Tag is not a Customer are skipped.
                            Customer c = node.Tag as Customer;
                            if (c == null)
                                continue;
                            else if (
                                c.CompanyName.Equals(_txtCompanyName.Text.TrimEnd().TrimStart()) 
                                && (object)_editingCustomer != node.Tag)
                            {
                                // The match is case-sensitive and exact against the trimmed input.
                                // The reference test skips the node holding the customer being
                                // edited, so saving an unchanged name passes. With another node
                                // named "Acme", typing "Acme" fails and "acme" passes.
                                errorProvider1.SetError(_txtCompanyName, GetString("InvalidCustomerNameMsg"));
                                return false;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        // Without a tree parent there are no sibling customers to compare against,
                        // so the name passes.
                        errorProvider1.SetError(_txtCompanyName, "");
                        return true;
                    }
                }

            }
            return false;
        }

        public override void Save()
        {
            if (!Validate()) return;
            
            // The target is the tree's SelectedNode customer, not _editingCustomer, so a node
            // selected since Activate receives these values.
            if (ParentView is TreeNavigationView && 
                   ((TreeNavigationView)ParentView).NavigationTree.SelectedNode != null)
            {
                Customer cur = ((TreeNavigationView)ParentView).NavigationTree.SelectedNode.Tag as Customer;
                if (cur != null)
                {
                    // Each field takes its control text with both ends trimmed. A country text of
                    // "None" is stored as an empty string; any other country text is stored
                    // untrimmed.
                    try
                    {
                        // Company Name                    
                        ((TreeNavigationView)ParentView).NavigationTree.SelectedNode.Text = 
                            _txtCompanyName.Text.TrimEnd().TrimStart();
                        cur.CompanyName = _txtCompanyName.Text.TrimEnd().TrimStart();
                        
                        //Address
                        cur.AddressInfo = _txtAddress.Text.TrimEnd().TrimStart(); ;
                        
                        //Country
                        cur.Country = (_ddlCountryList.Text.CompareTo("None") == 0 ? string.Empty : _ddlCountryList.Text);
                        cur.Phone1 = _txtPhone1.Text.TrimEnd().TrimStart();
                        cur.Phone2 = _txtPhone2.Text.TrimEnd().TrimStart();

                        cur.Fax = _txtFax.Text.TrimEnd().TrimStart();
                        // Rate takes the editor's parsed Value, which the designer limits to 0
                        // through 99999.99.
                        cur.Rate = _txtRate.Value;
                        cur.IsEnabled = _chkIsEnabled.Checked;
                        cur.Notes = _txtNotes.Text.TrimEnd().TrimStart();

                        cur.Email = _txtEmail.Text.TrimEnd().TrimStart();
                    }
                    catch (InvalidCastException ex)
                    {
                        // Fields assigned before the exception keep their new values, and the
                        // update call below still runs.
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }

                    // After a successful update, Activate reloads the controls from the node and
                    // leaves both buttons disabled again. This is skipped if the view was
                    // deactivated in the meantime.
                    if (CustomerService.UpdateCustomerInfo(cur) && !isDeactivated)
                        Activate();
                }
            }
        }

        public override void Cancel()
        {
            // Reloads the customer's stored values over the user's edits before the base cancel
            // logic runs.
            Activate();
            base.Cancel();
        }

        #endregion


        #region  override properties, methods

        public override void Activate()
        {
            // Detaching first keeps the control assignments below from raising DoChange and
            // enabling the buttons.
            RemoveHandlers();

            buttonPanel.BringToFront();
            base.Activate();

            errorProvider1.SetError(_txtCompanyName, "");

            // Loading reads SelectionNode. If it is null, the controls keep their previous
            // contents.
            if (ParentView is TreeNavigationView && ((TreeNavigationView)ParentView).SelectionNode != null)
            {
                Customer cur = ((TreeNavigationView)ParentView).SelectionNode.Tag as Customer;
                if (cur != null)
                {
                    glCustomer = cur;

                    _txtCompanyName.Text = cur.CompanyName;
                    _txtAddress.Text = cur.AddressInfo;
                    _ddlCountryList.Value = cur.Country;
                    // With an empty stored country and a non-empty list, the first list item is
                    // selected. In this branch Country is empty, so the first branch of the
                    // conditional is the one taken.
                    if (cur.Country.Length == 0 && _ddlCountryList.Items.Count > 0)
                    {
                        _ddlCountryList.Value = (cur.Country == string.Empty) ? _ddlCountryList.Items[0].DataValue : cur.Country;
                    }
                    _txtPhone1.Text = cur.Phone1;
                    _txtPhone2.Text = cur.Phone2;

                    _txtFax.Text = cur.Fax;
                    // The rate is set through its text, using the decimal's current-culture string
                    // form.
                    _txtRate.Text = cur.Rate.ToString();
                    _chkIsEnabled.Checked = cur.IsEnabled;
                    _txtNotes.Text = cur.Notes;
                    _txtEmail.Text = cur.Email;

                    // A freshly loaded customer starts with OK and Cancel disabled.
                    UpdateButtonsState(false);
                }
                // This is assigned even when the node's Tag is not a Customer, which leaves
                // _editingCustomer null.
                _editingCustomer = cur;
            }

            // Attaching the handlers here means only edits made after loading count as changes.
            SetHandlers();

            this.btnCancel.Text = GetString("btnCancel");
            this.btnOK.Text = GetString("btnOK");
        }

        #endregion

        #region handlers disable/enable

        private void UpdateButtonsState(bool enabled)
        {
            // The && chain stops early, so Validate and the SaveEntity command lookup run only
            // when enabled is true. While the user types, Validate updates the company-name error
            // icon as a side effect.
            btnOK.Enabled = enabled && _editingCustomer != null && Validate() && GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled;
            btnCancel.Enabled = enabled && _editingCustomer != null;
        }

        private void DoChange(object sender, System.EventArgs e)
        {
            // Edits enable the buttons only when EPID is zero or negative and not -1. For example,
            // EPID 0 or -2 enables them, while EPID 5 or -1 leaves them unchanged.
            if (_editingCustomer != null && !(_editingCustomer.EPID > 0 || _editingCustomer.EPID == -1))
            {
                UpdateButtonsState(true);
            }
        }

        /// <summary>
        /// This handler and the other change handlers below only forward to DoChange.
        /// </summary>
        private void _txtCompanyName_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtAddressLine1_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtPhone1_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtPhone2_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtFax_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtNotes_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtRate_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _chkIsEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _txtEmail_TextChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        private void _ddlCountryList_ValueChanged(object sender, System.EventArgs e)
        {
            DoChange(sender, e);
        }

        public void RemoveHandlers()
        {
            // Removal works with a new delegate instance because delegates compare by target and
            // method. Removing a handler that is not attached does nothing, so repeated calls are
            // harmless.
            _txtCompanyName.TextChanged -= new EventHandler(_txtCompanyName_TextChanged);
            _txtAddress.TextChanged -= new EventHandler(_txtAddressLine1_TextChanged);
            _txtPhone1.TextChanged -= new EventHandler(_txtPhone1_TextChanged);
            _txtPhone2.TextChanged -= new EventHandler(_txtPhone2_TextChanged);
            
            _txtFax.TextChanged -= new EventHandler(_txtFax_TextChanged);
            _txtRate.TextChanged -= new EventHandler(_txtRate_TextChanged);
            _chkIsEnabled.CheckedChanged -= new EventHandler(_chkIsEnabled_CheckedChanged);
            _txtNotes.TextChanged -= new EventHandler(_txtNotes_TextChanged);
            _txtEmail.TextChanged -= new EventHandler(_txtEmail_TextChanged);

            _ddlCountryList.ValueChanged -= new EventHandler(_ddlCountryList_ValueChanged);
            _isHandlersSet = false;
        }

        private void SetHandlers()
        {
            // Each call adds every handler again. A second call without RemoveHandlers in between
            // would make each change fire DoChange twice, which is why the Enter handlers check
            // the flag first.
            _isHandlersSet = true;
            _txtCompanyName.TextChanged += new EventHandler(_txtCompanyName_TextChanged);
            _txtAddress.TextChanged += new EventHandler(_txtAddressLine1_TextChanged);
            _txtPhone1.TextChanged += new EventHandler(_txtPhone1_TextChanged);
            _txtPhone2.TextChanged += new EventHandler(_txtPhone2_TextChanged);

            _txtFax.TextChanged += new EventHandler(_txtFax_TextChanged);
            _txtRate.TextChanged += new EventHandler(_txtRate_TextChanged);
            _chkIsEnabled.CheckedChanged += new EventHandler(_chkIsEnabled_CheckedChanged);
            _txtNotes.TextChanged += new EventHandler(_txtNotes_TextChanged);
            _txtEmail.TextChanged += new EventHandler(_txtEmail_TextChanged);

            _ddlCountryList.ValueChanged += new EventHandler(_ddlCountryList_ValueChanged);
        }

        /// <summary>
        /// Entering a control attaches the change handlers again if a RemoveHandlers call left them
        /// detached. The other wired Enter handlers below do the same.
        /// </summary>
        private void _txtNotes_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtState_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _chkIsEnabled_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtRate_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtCompanyName_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtAddressLine1_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtAddressLine2_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtCity_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtCountry_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtZip_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtPhone1_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtPhone2_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtFax_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        private void _txtEmail_Enter(object sender, System.EventArgs e)
        {
            if (!_isHandlersSet)
                SetHandlers();
        }

        #endregion

        #region Private Methods
        private void FillCbCountryState(Infragistics.Win.UltraWinEditors.UltraComboEditor ddl, string pathToFile)
        {
            XmlDocument myXMLDoc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched.
            myXMLDoc.XmlResolver = null;
            myXMLDoc.Load(pathToFile);
            XmlNodeList ndList = null;
            // Only the text of each full element under Countries/country becomes an item, in
            // document order. If nothing matches, the list stays empty and Activate keeps the
            // stored country.
            ndList = myXMLDoc.SelectNodes("/Countries/country/full");
            foreach (XmlNode item in ndList)
            {
                ddl.Items.Add(item.InnerText);
            }
        }
        #endregion
        public override void Deactivate(ref bool Cancel)
        {
            // The base class may set Cancel to veto. Only an accepted deactivation clears the
            // edited customer, after which Validate passes without checking.
            base.Deactivate(ref Cancel);
            if (!Cancel)
            {
                _editingCustomer = null;
            }
        }
    }
}
