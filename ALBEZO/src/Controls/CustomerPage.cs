/*
 * Shows one customer's record in a WinForms user control whose shell is driven through the IPage
 * members. View copies the customer held by a CustomerViewInfo into the edit fields and loads the
 * country drop-down from CountryList.xml beside the executable. Only after that does it attach the
 * change handlers, so filling the form raises no ChangeState. Once they are attached, every edit
 * goes through DoChange into ChangeState, and the Save and Cancel clicks raise AfterDoSave and
 * AfterDoCancel with the page itself. The _isHandlersSet flag keeps SetHandlers, RemoveHandlers
 * and the focus-entry handlers in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GroupBox = Infragistics.Win.Misc.UltraGroupBox;
using Button = Infragistics.Win.Misc.UltraButton;

using ALBEZO.BusinessLogic.Entities;
using System.Xml;
using Infragistics.Win.UltraWinGrid;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Label = System.Windows.Forms.Label;
using PictureBox = System.Windows.Forms.PictureBox;
using TextBox = System.Windows.Forms.TextBox;

namespace ALBEZO.Controls
{
	public class CustomerPage : System.Windows.Forms.UserControl, IPage
	{
		#region Fields
		/// <summary>
		/// Holds the view passed to the last View call so that Clear can redisplay it; it stays
		/// null when the parameterless constructor is used and View has not been called.
		/// </summary>
		private ViewInfo _page;
		#endregion	
	
		#region Controls
		private PictureBox pictureBox1;
		private CheckBox _chkIsEnabled;
		private TextBox _txtNotes;
		private TextBox _txtCompanyName;
		private TextBox _txtAddressLine1;
		private TextBox _txtAddressLine2;
		private TextBox _txtCity;
		private TextBox _txtZip;
		private TextBox _txtPhone1;
		private TextBox _txtPhone2;
		private TextBox _txtFax;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _txtRate;
		private GroupBox _gbCustomerDetails;
		private PictureBox pictureBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private Button _btnCancel;
		private Button _btnSave;
		private Panel panel1;
		private System.Windows.Forms.Label _lblPhone1;
		private System.Windows.Forms.Label _lblCompanyName;
		private System.Windows.Forms.Label _lblAddress1;
		private System.Windows.Forms.Label _lblAddress2;
		private System.Windows.Forms.Label _lblCity;
		private System.Windows.Forms.Label _lblCountry;
		private System.Windows.Forms.Label _lblZip;
		private System.Windows.Forms.Label _lblPhone2;
		private System.Windows.Forms.Label _lblFax;
		private System.Windows.Forms.Label _lblRate;
		private System.Windows.Forms.Label _lblNotes;
		private ErrorProvider errorProvider1;
		private System.Windows.Forms.Label _lblState;
		private System.Windows.Forms.Label _lblEmail;
		private System.Windows.Forms.TextBox _txtEmail;
		private System.Windows.Forms.TextBox _txtState;
		private System.Windows.Forms.ComboBox _ddlCountryList;
		#endregion
		#region Properties
		/// <summary>
		/// Gets or Sets Customer Name
		/// </summary>
		public string NameOfCompany
		{
			get{ return _txtCompanyName.Text; }
			set{ _txtCompanyName.Text = value; }
		}		
		/// <summary>
		/// Gets or Sets Customer Address1
		/// </summary>
		public string Address1
		{
			get{ return _txtAddressLine1.Text; }
			set{ _txtAddressLine1.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer Address2
		/// </summary>
		public string Address2
		{
			get{ return _txtAddressLine2.Text; }
			set{ _txtAddressLine2.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer City
		/// </summary>
		public string City
		{
			get{ return _txtCity.Text; }
			set{ _txtCity.Text = value; }
		}
		/// <summary>
		/// Gets Customer Country
		/// </summary>
		public string Country
		{
			// Read-only, because the country comes from the drop-down selection;
			// FillCbCountryState always selects the first item, so SelectedItem is only null if
			// the list was never filled.
			get{ return _ddlCountryList.SelectedItem.ToString();}
		}
		/// <summary>
		/// Gets or Sets Customer Zip
		/// </summary>
		public string Zip
		{
			get{ return _txtZip.Text; }
			set{ _txtZip.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer Phone1
		/// </summary>
		public string Phone1
		{
			get{ return _txtPhone1.Text; }
			set{ _txtPhone1.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer Phone2
		/// </summary>
		public string Phone2
		{
			get{ return _txtPhone2.Text; }
			set{ _txtPhone2.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer Fax
		/// </summary>
		public string Fax
		{
			get{ return _txtFax.Text; }
			set{ _txtFax.Text = value; }
		}
		/// <summary>
		/// Gets or Sets Customer Rate per hour
		/// </summary>
		public decimal Rate
		{
			// Returns the editor's decimal value, while the setter writes text that the editor
			// parses; InitializeComponent gives the editor the input mask nnn.n and a MinValue of
			// zero.
			get{ return _txtRate.Value; }
			set{ _txtRate.Text = value.ToString(); }
		}
		/// <summary>
		/// Gets or Sets Is Customer Enabled
		/// </summary>
		public bool IsEnabled
		{
			get{ return _chkIsEnabled.Checked; }
			set{ _chkIsEnabled.Checked = value; }
		}
		/// <summary>
		/// Gets or Sets Notes
		/// </summary>
		public string Notes
		{
			get{ return _txtNotes.Text; }
			set{ _txtNotes.Text = value; }
		}
		public string State
		{
			get{ return _txtState.Text; }
			set{ _txtState.Text = value; }
		}
		public string Email
		{
			get{ return _txtEmail.Text; }
			set{ _txtEmail.Text = value; }
		}
		#endregion
		#region  Events
		/// <summary>
		/// Raised through DoChange for every tracked field edit, with the changed control as sender
		/// and EventArgs.Empty as arguments.
		/// </summary>
		public event ChangeStateEventHandler ChangeState;
		public event AfterDoSaveEventHandler AfterDoSave;
		public event AfterDoCancelEventHandler AfterDoCancel;

		/// <summary>
		/// Receives the company name TextBox itself, so a handler can read its current Text.
		/// </summary>
		public delegate void CustomerNameChangeEventHandler(TextBox customerName);
		public event CustomerNameChangeEventHandler CustomerNameChanged;
		#endregion
 
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		#region Constructors and Destructors
		/// <summary>
		/// Builds only the controls; change tracking starts when a field is first entered, because
		/// the Enter handlers call SetHandlers while _isHandlersSet is false.
		/// </summary>
		public CustomerPage()
		{
			InitializeComponent();
		}
		/// <summary>
		/// View also calls SetHandlers, so this constructor attaches them again only when View
		/// did not.
		/// </summary>
		public CustomerPage(CustomerViewInfo page)
		{
			InitializeComponent();
			View(page);
			if (!_isHandlersSet)
				SetHandlers();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
        	#region UI stuff
		/// <summary>
		/// Requires a CustomerViewInfo: with any other ViewInfo the as-cast yields null, and
		/// reading CurrentCustomer then throws a NullReferenceException.
		/// </summary>
		public void View(ViewInfo page)
		{
			_page = page;
			CustomerViewInfo customerPage = page as CustomerViewInfo;
			Customer customer = customerPage.CurrentCustomer;

			_txtCompanyName.Text		= customer.CompanyName;
			_txtAddressLine1.Text	= customer.AddressInfo;
			// Reloads the country file on every call; Clear's item removal happens inside
			// FillCbCountryState, so repeated calls do not duplicate entries.
			FillCbCountryState(_ddlCountryList,Application.StartupPath + "\\CountryList.xml");
			// Selects the item whose text equals the customer's country, for example "Canada"
			// against item "Canada"; with no match the first item chosen by FillCbCountryState
			// stays selected, and with duplicates the last match wins.
			foreach (var item in _ddlCountryList.Items)
			{
				if(item.ToString() == customer.Country)
					_ddlCountryList.SelectedItem = item;
			}
			_txtPhone1.Text			= customer.Phone1;
			_txtPhone2.Text			= customer.Phone2;
			_txtFax.Text				= customer.Fax;

			_txtRate.Text				= customer.Rate.ToString();
			_chkIsEnabled.Checked = customer.IsEnabled;
			_txtNotes.Text			= customer.Notes;
            _txtEmail.Text = customer.Email;
			// Comes last so that the assignments above do not raise ChangeState; View attaches
			// handlers without checking the flag, which is why Clear removes them first.
			SetHandlers();
		}
		/// <summary>
		/// Batches the docking and z-order change between SuspendLayout and ResumeLayout so the
		/// control lays out once and fills its parent on top of its siblings.
		/// </summary>
		public void SetSize()
		{
			this.SuspendLayout();
			Dock = DockStyle.Fill; 
			BringToFront();
			this.ResumeLayout();			
		}
		/// <summary>
		/// Detaches exactly the set that SetHandlers attaches and resets the flag, after which the
		/// next Enter on a field or the next View attaches them again.
		/// </summary>
		public void RemoveHandlers()
		{
			_txtCompanyName.TextChanged -= new System.EventHandler(_txtCompanyName_TextChanged);
			_txtAddressLine1.TextChanged -= new System.EventHandler(_txtAddressLine1_TextChanged);
			_txtAddressLine2.TextChanged -= new System.EventHandler(_txtAddressLine2_TextChanged);
			_txtCity.TextChanged -= new System.EventHandler(_txtCity_TextChanged);
			_txtZip.TextChanged -= new System.EventHandler(_txtZip_TextChanged);
			_txtPhone1.TextChanged -= new System.EventHandler(_txtPhone1_TextChanged);
			_txtPhone2.TextChanged -= new System.EventHandler(_txtPhone2_TextChanged);
			_txtFax.TextChanged -= new System.EventHandler(_txtFax_TextChanged);

			_txtRate.TextChanged -= new EventHandler(_txtRate_TextChanged);
			_chkIsEnabled.CheckedChanged -= new EventHandler(_chkIsEnabled_CheckedChanged);
			_txtNotes.TextChanged -= new EventHandler(_txtNotes_TextChanged);

            _txtState.TextChanged -= new EventHandler(_txtState_TextChanged);
            _txtEmail.TextChanged -= new EventHandler(_txtEmail_TextChanged);
            _ddlCountryList.SelectedIndexChanged -= new EventHandler(_ddlCountryList_SelectedIndexChanged);
            _isHandlersSet = false;
		}

        /// <summary>
        /// Throws away unsaved edits by redisplaying the customer in _page; removing the handlers
        /// first keeps the redisplay from raising ChangeState.
        /// </summary>
        public void Clear()
		{
			RemoveHandlers();
			View(_page);
		}

		/// <summary>
		/// Checks only that the company name is not the empty string; a name of a single space
		/// passes, because " " differs from "".
		/// </summary>
		public bool IsDataToSaveValid()
		{
            return ValidateCustomerName();
		}

		/// <summary>
		/// Makes every text editor writable and the country list selectable; the Enabled check box
		/// is not touched here or in DisablePage.
		/// </summary>
		public void EnablePage()
		{
            _txtCompanyName.ReadOnly = false;
            _txtAddressLine1.ReadOnly = false;
            _txtAddressLine2.ReadOnly = false;
            _txtCity.ReadOnly = false;
            _txtFax.ReadOnly = false;
            _txtNotes.ReadOnly = false;
            _txtPhone1.ReadOnly = false;
            _txtPhone2.ReadOnly = false;
            _txtRate.ReadOnly = false;
            _txtZip.ReadOnly = false;
            _txtRate.ReadOnly = false;
            _txtEmail.ReadOnly = false;
            _txtState.ReadOnly = false;
            _ddlCountryList.Enabled = true;
		}
		/// <summary>
		/// Locks the text editors with ReadOnly rather than Enabled, so their text stays readable
		/// and selectable, and disables the country drop-down.
		/// </summary>
		public void DisablePage()
		{
            _txtCompanyName.ReadOnly = true;
            _txtAddressLine1.ReadOnly = true;
            _txtAddressLine2.ReadOnly = true;
            _txtCity.ReadOnly = true;
            _txtFax.ReadOnly = true;
            _txtNotes.ReadOnly = true;
            _txtPhone1.ReadOnly = true;
            _txtPhone2.ReadOnly = true;
            _txtRate.ReadOnly = true;
            _txtZip.ReadOnly = true;
            _txtRate.ReadOnly = true;
            _txtEmail.ReadOnly = true;
            _txtState.ReadOnly = true;
            _ddlCountryList.Enabled = false;

		}

		#endregion
		#region Events Handlers
		#region TextChanged
		private void _txtCompanyName_TextChanged(object sender, System.EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtAddressLine1_TextChanged(object sender, System.EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtAddressLine2_TextChanged(object sender, System.EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtCity_TextChanged(object sender, System.EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtCountry_TextChanged(object sender, System.EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtZip_TextChanged(object sender, System.EventArgs e)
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

		private void _txtRate_TextChanged(object sender, EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _chkIsEnabled_CheckedChanged(object sender, EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtState_TextChanged(object sender, EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _txtEmail_TextChanged(object sender, EventArgs e)
		{
			DoChange(sender, e);
		}

		private void _ddlCountryList_SelectedIndexChanged(object sender, EventArgs e)
		{
			DoChange(sender, e);
		}

		/// <summary>
		/// Forwards every tracked edit to ChangeState; the incoming EventArgs are replaced with
		/// EventArgs.Empty, and when nothing is subscribed the edit is ignored.
		/// </summary>
		private void DoChange(object sender,System.EventArgs e)
		{
			if (ChangeState != null)
				ChangeState(sender, EventArgs.Empty);
		}
		

		#endregion
		#region Load
		//upload country list
		private void FillCbCountryState(ComboBox ddl,string pathToFile)
		{
			// Empties the list first so that repeated loads replace the items instead of appending
			// to them.
			ddl.Items.Clear();
			XmlDocument doc = new XmlDocument();
			// Setting no resolver keeps XmlDocument from fetching external DTDs or entities that
			// the file refers to.
			doc.XmlResolver = null;
			doc.Load(pathToFile);

			XmlNodeList nodeList = null;
			// Takes the text of each full element under a country element under the Countries
			// root, in document order, as one drop-down item.
			nodeList = doc.SelectNodes("/Countries/country/full");
			foreach (XmlNode node in nodeList)
			{
				
				ddl.Items.Add(node.InnerText);
			}
			// Throws ArgumentOutOfRangeException when the XPath matched nothing and the list is
			// empty; doc.Load likewise throws when the file is missing.
			ddl.SelectedIndex = 0;
		}
        #endregion


        /// <summary>
        /// True while the change handlers of SetHandlers are attached; SetHandlers sets it and
        /// RemoveHandlers clears it.
        /// </summary>
        private bool _isHandlersSet = false;
		/// <summary>
		/// Raises CustomerNameChanged when the company name text changes.
		/// </summary>
		private void _txtCompanyName_TextChanged_1(object sender, System.EventArgs e)
		{
			// Wired in InitializeComponent, not in SetHandlers, so it fires on every change,
			// including while View fills the name box and after RemoveHandlers.
			if(CustomerNameChanged != null)
				CustomerNameChanged(_txtCompanyName);
		}

		#region Set up Handlers during navigation on text fields
		/// <summary>
		/// Each Enter handler below resumes change tracking on the first focus after construction
		/// or RemoveHandlers; the country drop-down has no Enter handler, so focusing it does not
		/// resume tracking.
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
		#region Buttons

		/// <summary>
		/// Raises AfterDoSave without checking the data itself; IsDataToSaveValid performs the name
		/// check on its own.
		/// </summary>
		private void _btnSave_Click(object sender, System.EventArgs e)
		{
			if (AfterDoSave != null)
				AfterDoSave(this);
		}

		#endregion

		/// <summary>
		/// Besides the layout, this wires the Enter handlers, the company name's Validating and
		/// TextChanged_1 handlers and both button clicks, limits the company name to 40 characters
		/// and turns off validation on Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomerPage));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._chkIsEnabled = new System.Windows.Forms.CheckBox();
			this._txtNotes = new System.Windows.Forms.TextBox();
			this._txtRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this._gbCustomerDetails = new Infragistics.Win.Misc.UltraGroupBox();
			this._ddlCountryList = new System.Windows.Forms.ComboBox();
			this._txtState = new System.Windows.Forms.TextBox();
			this._txtEmail = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._lblState = new System.Windows.Forms.Label();
			this._lblPhone1 = new System.Windows.Forms.Label();
			this._lblCompanyName = new System.Windows.Forms.Label();
			this._lblAddress1 = new System.Windows.Forms.Label();
			this._lblAddress2 = new System.Windows.Forms.Label();
			this._lblCity = new System.Windows.Forms.Label();
			this._lblCountry = new System.Windows.Forms.Label();
			this._lblZip = new System.Windows.Forms.Label();
			this._lblPhone2 = new System.Windows.Forms.Label();
			this._lblFax = new System.Windows.Forms.Label();
			this._lblRate = new System.Windows.Forms.Label();
			this._lblNotes = new System.Windows.Forms.Label();
			this._lblEmail = new System.Windows.Forms.Label();
			this._txtCompanyName = new System.Windows.Forms.TextBox();
			this._txtAddressLine1 = new System.Windows.Forms.TextBox();
			this._txtAddressLine2 = new System.Windows.Forms.TextBox();
			this._txtCity = new System.Windows.Forms.TextBox();
			this._txtZip = new System.Windows.Forms.TextBox();
			this._txtPhone1 = new System.Windows.Forms.TextBox();
			this._txtPhone2 = new System.Windows.Forms.TextBox();
			this._txtFax = new System.Windows.Forms.TextBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._btnCancel = new Infragistics.Win.Misc.UltraButton();
			this._btnSave = new Infragistics.Win.Misc.UltraButton();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this._txtRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gbCustomerDetails)).BeginInit();
			this._gbCustomerDetails.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(768, 632);
			this.pictureBox1.TabIndex = 28;
			this.pictureBox1.TabStop = false;
			// 
			// _chkIsEnabled
			// 
			this._chkIsEnabled.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this._chkIsEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._chkIsEnabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._chkIsEnabled.Location = new System.Drawing.Point(168, 488);
			this._chkIsEnabled.Name = "_chkIsEnabled";
			this._chkIsEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._chkIsEnabled.Size = new System.Drawing.Size(64, 24);
			this._chkIsEnabled.TabIndex = 45;
			this._chkIsEnabled.Text = "Enabled";
			this._chkIsEnabled.Enter += new System.EventHandler(this._chkIsEnabled_Enter);
			// 
			// _txtNotes
			// 
			this._txtNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtNotes.Location = new System.Drawing.Point(168, 416);
			this._txtNotes.Multiline = true;
			this._txtNotes.Name = "_txtNotes";
			this._txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._txtNotes.Size = new System.Drawing.Size(272, 64);
			this._txtNotes.TabIndex = 44;
			this._txtNotes.Text = "";
			this._txtNotes.Enter += new System.EventHandler(this._txtNotes_Enter);
			// 
			// _txtRate
			// 
			this._txtRate.Location = new System.Drawing.Point(168, 384);
			this._txtRate.MaskInput = "nnn.n";
			this._txtRate.MaxValue = new System.Decimal(new int[] {
																	  9999,
																	  0,
																	  0,
																	  65536});
			this._txtRate.MinValue = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this._txtRate.Name = "_txtRate";
			this._txtRate.PromptChar = ' ';
			this._txtRate.Size = new System.Drawing.Size(48, 22);
			this._txtRate.TabIndex = 43;
			this._txtRate.Enter += new System.EventHandler(this._txtRate_Enter);
			// 
			// _gbCustomerDetails
			// 
			this._gbCustomerDetails.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this._gbCustomerDetails.Controls.Add(this._ddlCountryList);
			this._gbCustomerDetails.Controls.Add(this._txtState);
			this._gbCustomerDetails.Controls.Add(this._txtEmail);
			this._gbCustomerDetails.Controls.Add(this.panel1);
			this._gbCustomerDetails.Controls.Add(this._txtCompanyName);
			this._gbCustomerDetails.Controls.Add(this._txtAddressLine1);
			this._gbCustomerDetails.Controls.Add(this._txtAddressLine2);
			this._gbCustomerDetails.Controls.Add(this._txtCity);
			this._gbCustomerDetails.Controls.Add(this._txtZip);
			this._gbCustomerDetails.Controls.Add(this._txtPhone1);
			this._gbCustomerDetails.Controls.Add(this._txtPhone2);
			this._gbCustomerDetails.Controls.Add(this._txtFax);
			this._gbCustomerDetails.Controls.Add(this._txtRate);
			this._gbCustomerDetails.Controls.Add(this._txtNotes);
			this._gbCustomerDetails.Controls.Add(this._chkIsEnabled);
			this._gbCustomerDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._gbCustomerDetails.Location = new System.Drawing.Point(8, 64);
			this._gbCustomerDetails.Name = "_gbCustomerDetails";
			this._gbCustomerDetails.Size = new System.Drawing.Size(456, 520);
			this._gbCustomerDetails.SupportThemes = false;
			this._gbCustomerDetails.TabIndex = 30;
			this._gbCustomerDetails.Text = "Company info";
			// 
			// _ddlCountryList
			// 
			this._ddlCountryList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ddlCountryList.Location = new System.Drawing.Point(168, 128);
			this._ddlCountryList.Name = "_ddlCountryList";
			this._ddlCountryList.Size = new System.Drawing.Size(272, 21);
			this._ddlCountryList.TabIndex = 35;
			// 
			// _txtState
			// 
			this._txtState.Location = new System.Drawing.Point(168, 192);
			this._txtState.Name = "_txtState";
			this._txtState.Size = new System.Drawing.Size(272, 21);
			this._txtState.TabIndex = 37;
			this._txtState.Text = "";
			this._txtState.Enter += new System.EventHandler(this._txtState_Enter);
			// 
			// _txtEmail
			// 
			this._txtEmail.Location = new System.Drawing.Point(168, 352);
			this._txtEmail.Name = "_txtEmail";
			this._txtEmail.Size = new System.Drawing.Size(272, 21);
			this._txtEmail.TabIndex = 42;
			this._txtEmail.Text = "";
			this._txtEmail.Enter += new System.EventHandler(this._txtEmail_Enter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._lblState);
			this.panel1.Controls.Add(this._lblPhone1);
			this.panel1.Controls.Add(this._lblCompanyName);
			this.panel1.Controls.Add(this._lblAddress1);
			this.panel1.Controls.Add(this._lblAddress2);
			this.panel1.Controls.Add(this._lblCity);
			this.panel1.Controls.Add(this._lblCountry);
			this.panel1.Controls.Add(this._lblZip);
			this.panel1.Controls.Add(this._lblPhone2);
			this.panel1.Controls.Add(this._lblFax);
			this.panel1.Controls.Add(this._lblRate);
			this.panel1.Controls.Add(this._lblNotes);
			this.panel1.Controls.Add(this._lblEmail);
			this.panel1.Location = new System.Drawing.Point(16, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(136, 416);
			this.panel1.TabIndex = 48;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// _lblState
			// 
			this._lblState.AutoSize = true;
			this._lblState.Location = new System.Drawing.Point(16, 168);
			this._lblState.Name = "_lblState";
			this._lblState.Size = new System.Drawing.Size(87, 17);
			this._lblState.TabIndex = 56;
			this._lblState.Text = "Sate / Province :";
			// 
			// _lblPhone1
			// 
			this._lblPhone1.AutoSize = true;
			this._lblPhone1.Location = new System.Drawing.Point(16, 232);
			this._lblPhone1.Name = "_lblPhone1";
			this._lblPhone1.Size = new System.Drawing.Size(52, 17);
			this._lblPhone1.TabIndex = 51;
			this._lblPhone1.Text = "Phone1 : ";
			// 
			// _lblCompanyName
			// 
			this._lblCompanyName.AutoSize = true;
			this._lblCompanyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblCompanyName.Location = new System.Drawing.Point(16, 8);
			this._lblCompanyName.Name = "_lblCompanyName";
			this._lblCompanyName.Size = new System.Drawing.Size(104, 17);
			this._lblCompanyName.TabIndex = 45;
			this._lblCompanyName.Text = "Company Name : ";
			// 
			// _lblAddress1
			// 
			this._lblAddress1.AutoSize = true;
			this._lblAddress1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblAddress1.Location = new System.Drawing.Point(16, 40);
			this._lblAddress1.Name = "_lblAddress1";
			this._lblAddress1.Size = new System.Drawing.Size(85, 17);
			this._lblAddress1.TabIndex = 46;
			this._lblAddress1.Text = "Address line 1 : ";
			// 
			// _lblAddress2
			// 
			this._lblAddress2.AutoSize = true;
			this._lblAddress2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblAddress2.Location = new System.Drawing.Point(16, 72);
			this._lblAddress2.Name = "_lblAddress2";
			this._lblAddress2.Size = new System.Drawing.Size(85, 17);
			this._lblAddress2.TabIndex = 47;
			this._lblAddress2.Text = "Address line 2 : ";
			// 
			// _lblCity
			// 
			this._lblCity.AutoSize = true;
			this._lblCity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblCity.Location = new System.Drawing.Point(16, 136);
			this._lblCity.Name = "_lblCity";
			this._lblCity.Size = new System.Drawing.Size(34, 17);
			this._lblCity.TabIndex = 48;
			this._lblCity.Text = "City : ";
			// 
			// _lblCountry
			// 
			this._lblCountry.AutoSize = true;
			this._lblCountry.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblCountry.Location = new System.Drawing.Point(16, 104);
			this._lblCountry.Name = "_lblCountry";
			this._lblCountry.Size = new System.Drawing.Size(53, 16);
			this._lblCountry.TabIndex = 49;
			this._lblCountry.Text = "Country : ";
			// 
			// _lblZip
			// 
			this._lblZip.AutoSize = true;
			this._lblZip.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblZip.Location = new System.Drawing.Point(16, 200);
			this._lblZip.Name = "_lblZip";
			this._lblZip.TabIndex = 50;
			this._lblZip.Text = "ZIP / Postal code : ";
			// 
			// _lblPhone2
			// 
			this._lblPhone2.AutoSize = true;
			this._lblPhone2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblPhone2.Location = new System.Drawing.Point(16, 264);
			this._lblPhone2.Name = "_lblPhone2";
			this._lblPhone2.Size = new System.Drawing.Size(54, 16);
			this._lblPhone2.TabIndex = 52;
			this._lblPhone2.Text = "Phone 2 : ";
			// 
			// _lblFax
			// 
			this._lblFax.AutoSize = true;
			this._lblFax.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblFax.Location = new System.Drawing.Point(16, 296);
			this._lblFax.Name = "_lblFax";
			this._lblFax.Size = new System.Drawing.Size(33, 17);
			this._lblFax.TabIndex = 53;
			this._lblFax.Text = "Fax : ";
			// 
			// _lblRate
			// 
			this._lblRate.AutoSize = true;
			this._lblRate.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this._lblRate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblRate.Location = new System.Drawing.Point(16, 368);
			this._lblRate.Name = "_lblRate";
			this._lblRate.Size = new System.Drawing.Size(84, 17);
			this._lblRate.TabIndex = 55;
			this._lblRate.Text = "Rate per hour : ";
			// 
			// _lblNotes
			// 
			this._lblNotes.AutoSize = true;
			this._lblNotes.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this._lblNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._lblNotes.Location = new System.Drawing.Point(16, 392);
			this._lblNotes.Name = "_lblNotes";
			this._lblNotes.Size = new System.Drawing.Size(44, 17);
			this._lblNotes.TabIndex = 54;
			this._lblNotes.Text = "Notes : ";
			// 
			// _lblEmail
			// 
			this._lblEmail.AutoSize = true;
			this._lblEmail.Location = new System.Drawing.Point(16, 328);
			this._lblEmail.Name = "_lblEmail";
			this._lblEmail.Size = new System.Drawing.Size(43, 17);
			this._lblEmail.TabIndex = 49;
			this._lblEmail.Text = "E-mail :";
			// 
			// _txtCompanyName
			// 
			this._txtCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtCompanyName.Location = new System.Drawing.Point(168, 32);
			this._txtCompanyName.MaxLength = 40;
			this._txtCompanyName.Name = "_txtCompanyName";
			this._txtCompanyName.Size = new System.Drawing.Size(272, 20);
			this._txtCompanyName.TabIndex = 32;
			this._txtCompanyName.Text = "";
			this._txtCompanyName.Validating += new System.ComponentModel.CancelEventHandler(this._txtCompanyName_Validating);
			this._txtCompanyName.TextChanged += new System.EventHandler(this._txtCompanyName_TextChanged_1);
			this._txtCompanyName.Enter += new System.EventHandler(this._txtCompanyName_Enter);
			// 
			// _txtAddressLine1
			// 
			this._txtAddressLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtAddressLine1.Location = new System.Drawing.Point(168, 64);
			this._txtAddressLine1.Name = "_txtAddressLine1";
			this._txtAddressLine1.Size = new System.Drawing.Size(272, 20);
			this._txtAddressLine1.TabIndex = 33;
			this._txtAddressLine1.Text = "";
			this._txtAddressLine1.Enter += new System.EventHandler(this._txtAddressLine1_Enter);
			// 
			// _txtAddressLine2
			// 
			this._txtAddressLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtAddressLine2.Location = new System.Drawing.Point(168, 96);
			this._txtAddressLine2.Name = "_txtAddressLine2";
			this._txtAddressLine2.Size = new System.Drawing.Size(272, 20);
			this._txtAddressLine2.TabIndex = 34;
			this._txtAddressLine2.Text = "";
			this._txtAddressLine2.Enter += new System.EventHandler(this._txtAddressLine2_Enter);
			// 
			// _txtCity
			// 
			this._txtCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtCity.Location = new System.Drawing.Point(168, 160);
			this._txtCity.Name = "_txtCity";
			this._txtCity.Size = new System.Drawing.Size(272, 20);
			this._txtCity.TabIndex = 36;
			this._txtCity.Text = "";
			this._txtCity.Enter += new System.EventHandler(this._txtCity_Enter);
			// 
			// _txtZip
			// 
			this._txtZip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtZip.Location = new System.Drawing.Point(168, 224);
			this._txtZip.Name = "_txtZip";
			this._txtZip.Size = new System.Drawing.Size(272, 20);
			this._txtZip.TabIndex = 38;
			this._txtZip.Text = "";
			this._txtZip.Enter += new System.EventHandler(this._txtZip_Enter);
			// 
			// _txtPhone1
			// 
			this._txtPhone1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtPhone1.Location = new System.Drawing.Point(168, 256);
			this._txtPhone1.Name = "_txtPhone1";
			this._txtPhone1.Size = new System.Drawing.Size(272, 20);
			this._txtPhone1.TabIndex = 39;
			this._txtPhone1.Text = "";
			this._txtPhone1.Enter += new System.EventHandler(this._txtPhone1_Enter);
			// 
			// _txtPhone2
			// 
			this._txtPhone2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtPhone2.Location = new System.Drawing.Point(168, 288);
			this._txtPhone2.Name = "_txtPhone2";
			this._txtPhone2.Size = new System.Drawing.Size(272, 20);
			this._txtPhone2.TabIndex = 40;
			this._txtPhone2.Text = "";
			this._txtPhone2.Enter += new System.EventHandler(this._txtPhone2_Enter);
			// 
			// _txtFax
			// 
			this._txtFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._txtFax.Location = new System.Drawing.Point(168, 320);
			this._txtFax.Name = "_txtFax";
			this._txtFax.Size = new System.Drawing.Size(272, 20);
			this._txtFax.TabIndex = 41;
			this._txtFax.Text = "";
			this._txtFax.Enter += new System.EventHandler(this._txtFax_Enter);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(16, 16);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(16, 16);
			this.pictureBox2.TabIndex = 45;
			this.pictureBox2.TabStop = false;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(40, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 16);
			this.label3.TabIndex = 44;
			this.label3.Text = "Change customer details";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(40, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 43;
			this.label2.Text = "Customer Details";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(768, 56);
			this.label1.TabIndex = 42;
			// 
			// _btnCancel
			// 
			this._btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._btnCancel.Location = new System.Drawing.Point(368, 592);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 47;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.CausesValidation = false;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnSave
			// 
			this._btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._btnSave.Location = new System.Drawing.Point(280, 592);
			this._btnSave.Name = "_btnSave";
			this._btnSave.TabIndex = 46;
			this._btnSave.Text = "Save";
			this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// CustomerPage
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((byte)(242)), ((byte)(242)), ((byte)(242)));
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnSave);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._gbCustomerDetails);
			this.Controls.Add(this.pictureBox1);
			this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "CustomerPage";
			this.Size = new System.Drawing.Size(768, 632);
			((System.ComponentModel.ISupportInitialize)(this._txtRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gbCustomerDetails)).EndInit();
			this._gbCustomerDetails.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void SetHandlers()
		{
			// The flag is set before attaching, so an Enter handler that checks it will not attach
			// a second copy.
			_isHandlersSet = true;
			_txtCompanyName.TextChanged += new System.EventHandler(_txtCompanyName_TextChanged);
			_txtAddressLine1.TextChanged += new System.EventHandler(_txtAddressLine1_TextChanged);
			_txtAddressLine2.TextChanged += new System.EventHandler(_txtAddressLine2_TextChanged);
			_txtCity.TextChanged += new System.EventHandler(_txtCity_TextChanged);
			_txtZip.TextChanged += new System.EventHandler(_txtZip_TextChanged);
			_txtPhone1.TextChanged += new System.EventHandler(_txtPhone1_TextChanged);
			_txtPhone2.TextChanged += new System.EventHandler(_txtPhone2_TextChanged);
			_txtFax.TextChanged += new System.EventHandler(_txtFax_TextChanged);

			_txtRate.TextChanged += new EventHandler(_txtRate_TextChanged);
			_chkIsEnabled.CheckedChanged += new EventHandler(_chkIsEnabled_CheckedChanged);
			_txtNotes.TextChanged += new EventHandler(_txtNotes_TextChanged);
	
			_txtState.TextChanged += new EventHandler(_txtState_TextChanged);
			_txtEmail.TextChanged += new EventHandler(_txtEmail_TextChanged);
			_ddlCountryList.SelectedIndexChanged += new EventHandler(_ddlCountryList_SelectedIndexChanged);
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private bool ValidateCustomerName()
		{
            // Compares with the empty string only; whitespace-only names count as valid.
            return (_txtCompanyName.Text != "");
		}
		/// <summary>
		/// While the company name is empty, this cancels the Validating event, so focus cannot
		/// leave the box, except to the Cancel button. Entering a name clears the error icon again.
		/// </summary>
		private void _txtCompanyName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!ValidateCustomerName())
			{
				errorProvider1.SetError(this._txtCompanyName, "Please enter the valid name");
				e.Cancel = true;
			}
			else
				errorProvider1.SetError(this._txtCompanyName, "");

		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel reaches this handler even when the name is empty, because the button does not
			// cause validation.
			if (AfterDoCancel != null)
				AfterDoCancel(this);
		}
		/// <summary>
		/// The explicit IPage members forward to Control.Hide and Control.Show, which toggle the
		/// control's visibility.
		/// </summary>
		void IPage.Hide()
		{
			Hide();
		}
		void IPage.Show()
		{
			Show();		
		}
		#endregion
	}
}
