/*
 * Holds the user-editable text and formatting of a printed invoice as a tree of settings objects
 * rooted in InvoiceCustomization, whose constructor builds one each of the dynamic-text,
 * static-caption, item-column and billing-caption groups. Each group pairs caption strings with a
 * TextStyle per caption and gives every field a default, so a new object can print before anything
 * is loaded. State lives in public read-write properties, which suits XmlSerializer: it runs the
 * parameterless constructors first, so any element missing from saved XML keeps its default.
 * InvoiceCompanyInfo also exposes company details that are read from CompanyInfoService on each
 * access instead of being stored.
 */
using System;
using System.Xml.Serialization;

using System.Drawing;
using System.Windows.Forms;


namespace ALBEZO.Modules.Invoices
{   
    /// <summary>
    /// Root of the settings tree; the four caption groups are created eagerly, so callers can set
    /// nested values such as InvoiceStaticCaption.InvoiceCaption directly unless a setter has
    /// replaced a group with null.
    /// </summary>
    [Serializable]
	public class InvoiceCustomization
	{
        /// <summary>
        /// These are class instances handed out by reference through the getters, so editing a
        /// returned group changes this customization itself.
        /// </summary>
        private InvoiceDynamicCaption	_invoiceDynamicCaption;
        private InvoiceStaticCaption	_invoiceStaticCaption;
        private ItemsColumnCaption		_itemsColumnCaption;
        private BillingInfoCaptiton     _billingInfoCaption;

	
        private bool _markItemWithT = true;
        private bool _itemColumnVisible = true;
		
        /// <summary>
        /// Section captions start as English text, and the setters replace them as given without
        /// checking for null or empty strings.
        /// </summary>
        private string _timeLogCaption = "Time log";
        private string _expensesCaption = "Expenses";		               
		private string _inventoryCaption = "Inventory";
						
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it builds every group with its
		/// defaults, and deserialization then overwrites only what the XML contains.
		/// </summary>
		public InvoiceCustomization():base()
		{
            _invoiceDynamicCaption = new InvoiceDynamicCaption();
            _invoiceStaticCaption = new InvoiceStaticCaption();            
            _itemsColumnCaption = new ItemsColumnCaption();
            _billingInfoCaption = new BillingInfoCaptiton();
	
		}

        
        public bool MarkItemWithT
        {
            get { return _markItemWithT; }
            set { _markItemWithT = value; }
        }

        public bool ItemColumnVisible
        {
            get { return _itemColumnVisible; }
            set { _itemColumnVisible = value; }
        }
		
								
        public string TimeLogCaption
        {
            get { return _timeLogCaption; }
            set { _timeLogCaption = value; }
        }

        public string ExpensesCaption
        {
            get { return _expensesCaption; }
            set { _expensesCaption = value; }
        }

        /// <summary>
        /// Property names double as XML element names, so renaming any public property here or in
        /// the nested groups stops previously saved values from being read and leaves the
        /// constructor defaults in place.
        /// </summary>
        public InvoiceDynamicCaption InvoiceDynamicCaption
        {
            get { return _invoiceDynamicCaption; }
            set { _invoiceDynamicCaption = value; }
        }

        public string InventoryCaption
        {
            get { return _inventoryCaption; }
            set { _inventoryCaption = value; }
        }

        public InvoiceStaticCaption InvoiceStaticCaption
        {
            get { return _invoiceStaticCaption; }
            set { _invoiceStaticCaption = value; }
        }

        public BillingInfoCaptiton BillingInfoCaption
        {
            get { return _billingInfoCaption; }
            set { _billingInfoCaption = value; }
        }

        public ItemsColumnCaption ItemsColumnCaption
        {
            get { return _itemsColumnCaption; }
            set { _itemsColumnCaption = value; }
        }
       
    }

    /// <summary>
    /// Free text printed above and below the item list, plus the company block; the properties are
    /// virtual so a subclass can supply other instances.
    /// </summary>
    [Serializable]
    public class InvoiceDynamicCaption
    {
        public InvoiceDynamicCaption()
        {
            // Object initializers run after each type's constructor, so these values win: both
            // texts print, left-aligned, with placeholder wording and a default TextStyle.
            _textAboveItems = new InvoiceText() { Print = true, Text = "Here goes text above the list of items.", TextAlign = HorizontalAlignment.Left, Style = new TextStyle() };
            _textUnderItems = new InvoiceText() { Print = true, Text = "Here goes text below the list of items.", TextAlign = HorizontalAlignment.Left, Style = new TextStyle() };
            // InvoiceCompanyInfo's constructor already sets TextAlign to Left and LogoAlign to
            // Right; this initializer repeats TextAlign, turns on printing of both logo and
            // company info, and leaves LogoAlign at Right.
            _textCompanyInfo = new InvoiceCompanyInfo() { PrintLogo = true, PrintCompanyInfo = true, TextAlign = HorizontalAlignment.Left };
        }

        private InvoiceText _textAboveItems;
        private InvoiceText _textUnderItems;
        private InvoiceCompanyInfo _textCompanyInfo;


        public virtual InvoiceText TextAboveItems
        {
            get { return _textAboveItems; }
            set { _textAboveItems = value; }
        }

        public virtual InvoiceText TextUnderItems
        {
            get { return _textUnderItems; }
            set { _textUnderItems = value; }
        }

        public virtual InvoiceCompanyInfo TextCompanyInfo
        {
            get { return _textCompanyInfo; }
            set { _textCompanyInfo = value; }
        }
    }
	
    /// <summary>
    /// Layout of the company block: styles, alignment and print flags are stored, while the company
    /// details and logo path come from CompanyInfoService.Instatce on each read.
    /// </summary>
    [Serializable]
    public class InvoiceCompanyInfo
    {

        public InvoiceCompanyInfo()
        {
            // A new instance puts the logo on the right and the text on the left; both print flags
            // stay false here, since bool fields start false, until a caller sets them.
            LogoAlign = HorizontalAlignment.Right;
            TextAlign = HorizontalAlignment.Left;
            CompanyNameTextStyle = new TextStyle();
            CompanyDetailsTextStyle = new TextStyle();
        }

        private TextStyle _styleCompanyName;
        public TextStyle CompanyNameTextStyle
        {
            get { return _styleCompanyName; }
            set { _styleCompanyName = value; }
        }

        private TextStyle _styleCompanyDetails;
        public TextStyle CompanyDetailsTextStyle
        {
            get { return _styleCompanyDetails; }
            set { _styleCompanyDetails = value; }
        }
        
        private HorizontalAlignment _logoAlign;
        public HorizontalAlignment LogoAlign
        {
            get { return _logoAlign; }
            set { _logoAlign = value; }
        }

        private bool _printLogoImage;
        public bool PrintLogo
        {
            get { return _printLogoImage; }
            set { _printLogoImage = value; }
        }

        private bool _printCompanyInfo;
        public bool PrintCompanyInfo
        {
            get { return _printCompanyInfo; }
            set { _printCompanyInfo = value; }
        }        

        /// <summary>
        /// Left out of XML because it is computed: each read joins CompanyInfo.Info and
        /// CompanyInfo.CompanyFax with a CRLF, so Info "A" and fax "B" give "A", a line break, then
        /// "B".
        /// </summary>
        [XmlIgnore()]
        public string CompanyDetailsText
        {
            get
            {
                return string.Format("{0}\r\n{1}", CompanyInfo.Info, CompanyInfo.CompanyFax);
            }
       }

        /// <summary>
        /// Also computed and left out of XML; it returns whatever path the shared service holds
        /// when it is read.
        /// </summary>
        [XmlIgnore()]
        public string LogoPath
        {
            get 
            {
                return ALBEZO.BusinessLogic.Operations.CompanyInfoService.Instatce.LogoPath;
            }
       }

        private HorizontalAlignment _textAlign;
        public HorizontalAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        /// <summary>
        /// Returns the shared CompanyInfoService.Instatce object itself, typed as the CompanyInfo
        /// entity, so both computed properties above see changes made to it elsewhere.
        /// </summary>
        public ALBEZO.BusinessLogic.Entities.CompanyInfo CompanyInfo
        {
            get
            {
                return ALBEZO.BusinessLogic.Operations.CompanyInfoService.Instatce;
            }
        }
    }
   

    /// <summary>
    /// Stores a window position and size as nullable values; the parameterless constructor chains
    /// to the two-argument one with null for both, so a new instance holds neither.
    /// </summary>
    [Serializable]
    public class WindowSettings
    {
        public WindowSettings():this(null, null)
        {
        }

        public WindowSettings(Point? location, Size? size)
        {
            WndLocation = location;
            WndSize = size;
        }

        private Point? _location;		      
        public Point? WndLocation
        {
            get { return _location; }
            set { _location = value; }
        }

        private Size? _size;
        public Size? WndSize
        {
            get { return _size; }
            set { _size = value; }

        }
    }

    /// <summary>
    /// Fixed labels of the invoice page, each with its own TextStyle and English default text.
    /// </summary>
    [Serializable]
    public class InvoiceStaticCaption
    {
        private string _invoiceCaption = "Invoice";
        private string _billToCaption = "Bill to:";
        private string _invoiceNumberCaption = "Invoice #:";
        private string _dateCaption = "Date:";
        private string _amountDueCaption = "Amount due:";
        private string _termsCaption = "Terms of payment:";
        private string _pageCaption = "Page";
        private string _ofPageCaption = "of";

        public InvoiceStaticCaption()
        {
            // Only the title style gets a font size range, FontMinSize 8 to FontMaxSize 32, and
            // later a 20-point Arial font; the other styles keep TextStyle's own defaults apart
            // from the fonts set below.
            _invoiceCaptionTextStyle = new TextStyle() { FontMinSize = 8, FontMaxSize = 32};            
            _billToCaptionTextStyle = new TextStyle();
            _invoiceNumberCaptionTextStyle = new TextStyle();
            _dateCaptionTextStyle = new TextStyle();
            _amountDueCaptionTextStyle = new TextStyle();
            _termsCaptionTextStyle = new TextStyle();
            _pageCaptionTextStyle = new TextStyle();
            _ofPageCaptionTextStyle = new TextStyle();
            _pageCaptionTextStyle = new TextStyle();
            _invoiceCaptionTextStyle.TextFont = new XmlFont(new Font("Arial",20,FontStyle.Regular, GraphicsUnit.Point, 204));
            XmlFont commonXmlFont = new XmlFont(new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point, 204));            
            // The chained assignment evaluates right to left and gives all seven non-title styles
            // commonXmlFont, a regular 10-point Arial.
            _pageCaptionTextStyle.TextFont = _ofPageCaptionTextStyle.TextFont = _termsCaptionTextStyle.TextFont = _amountDueCaptionTextStyle.TextFont 
                                          = _invoiceNumberCaptionTextStyle.TextFont = _dateCaptionTextStyle.TextFont = _billToCaptionTextStyle.TextFont = commonXmlFont;
            // Must stay after the chained assignment: it swaps only the invoice number font for a
            // bold one, and if it ran earlier the chain would set that font back to regular.
            _invoiceNumberCaptionTextStyle.TextFont = new XmlFont(new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point, 204));
        }

        private TextStyle _termsCaptionTextStyle;
		public string TermsCaption
		{
			get{ return _termsCaption;}
			set{ _termsCaption = value;}
		}
		public TextStyle TermsCaptionTextStyle
		{
			get{ return _termsCaptionTextStyle;}
			set{_termsCaptionTextStyle = value;}			
		}
        
        private TextStyle _ofPageCaptionTextStyle;
		public string OfPageCaption
		{
			get{ return _ofPageCaption;}
			set{ _ofPageCaption = value;}
		}

		public TextStyle OfPageCaptionTextStyle
		{
			get{ return _ofPageCaptionTextStyle;}
			set{_ofPageCaptionTextStyle = value;}			
		}

    	
        private TextStyle _pageCaptionTextStyle;
		public string PageCaption
		{
			get{ return _pageCaption;}
			set{ _pageCaption = value;}
		}

		public TextStyle PageCaptionTextStyle
        {
            get { return _pageCaptionTextStyle; }
            set { _pageCaptionTextStyle = value; }
        }
		
     	private TextStyle _amountDueCaptionTextStyle;
		public string AmountDueCaption
		{
			get{ return _amountDueCaption;}
			set{ _amountDueCaption = value;}
		}
		public TextStyle AmountDueCaptionTextStyle
		{
			get{ return _amountDueCaptionTextStyle;}
			set{_amountDueCaptionTextStyle = value;}			
		}


        private TextStyle _dateCaptionTextStyle;
		public string DateCaption
		{
			get{ return _dateCaption;}
			set{ _dateCaption = value;}
		}
		public TextStyle DateCaptionTextStyle
		{
			get{ return _dateCaptionTextStyle;}
			set{_dateCaptionTextStyle = value;}			
		}
       
	 	
        private TextStyle _invoiceNumberCaptionTextStyle;
		public string InvoiceNumberCaption
		{
			get{ return _invoiceNumberCaption;}
			set{ _invoiceNumberCaption = value;}
		}
		public TextStyle InvoiceNumberCaptionTextStyle
		{
			get{ return _invoiceNumberCaptionTextStyle;}
			set{_invoiceNumberCaptionTextStyle = value;}			
		}
				
        private TextStyle _billToCaptionTextStyle;
		public string BillToCaption
		{
			get{ return _billToCaption;}
			set{ _billToCaption = value;}
		}
		public TextStyle BillToCaptionTextStyle
		{
			get{ return _billToCaptionTextStyle;}
			set{_billToCaptionTextStyle = value;}			
		}

        private TextStyle _invoiceCaptionTextStyle;
		public string InvoiceCaption
		{
			get{ return _invoiceCaption;}
			set{ _invoiceCaption = value;}
		}
		public TextStyle InvoiceCaptionTextStyle
		{
			get{ return _invoiceCaptionTextStyle;}
			set{_invoiceCaptionTextStyle = value;}			
		}
    }

    /// <summary>
    /// Headers of the item table's five columns, each with text and style; the constructor gives
    /// every header a bold 10-point Arial font through one chained assignment.
    /// </summary>
    [Serializable]
	public class ItemsColumnCaption
	{
		private string _itemCaption ="Item";
		private string _descriptionCaption = "Description";
		private string _unitCostCaption = "Unit cost";
		private string _qtyCaption = "Qty";
		private string _price ="Price";

		public ItemsColumnCaption()
		{
    		_itemCaptionTextStyle = new TextStyle();
            _descriptionCaptionTextStyle = new TextStyle();
            _unitCostCaptionTextStyle = new TextStyle();
            _qtyCaptionTextStyle = new TextStyle();
            _priceCaptionTextStyle = new TextStyle();            
            _priceCaptionTextStyle.TextFont = _qtyCaptionTextStyle.TextFont = _unitCostCaptionTextStyle.TextFont = _descriptionCaptionTextStyle.TextFont = _itemCaptionTextStyle.TextFont
                                           = new XmlFont(new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point, 204));
	    }

		private TextStyle _itemCaptionTextStyle;
        public string ItemCaption
        {
            get { return _itemCaption; }
            set { _itemCaption = value; }
        }

		public TextStyle ItemCaptionTextStyle
        {
            get { return _itemCaptionTextStyle; }
            set { _itemCaptionTextStyle = value; }
        }

        
		private TextStyle _descriptionCaptionTextStyle;
        public string DescriptionCaption
        {
            get { return _descriptionCaption; }
            set { _descriptionCaption = value; }
        }

		public TextStyle DescriptionCaptionTextStyle
        {
            get { return _descriptionCaptionTextStyle; }
            set { _descriptionCaptionTextStyle = value; }
        }


		private TextStyle _unitCostCaptionTextStyle;
        public string UnitCostCaption
        {
            get { return _unitCostCaption; }
            set { _unitCostCaption = value; }
        }

		public TextStyle UnitCostCaptionTextStyle
        {
            get { return _unitCostCaptionTextStyle; }
            set { _unitCostCaptionTextStyle = value; }
        }

        
		private TextStyle _qtyCaptionTextStyle;
        public string QtyCaption
        {
            get { return _qtyCaption; }
            set { _qtyCaption = value; }
        }

		public TextStyle QtyCaptionTextStyle
        {
            get { return _qtyCaptionTextStyle; }
            set { _qtyCaptionTextStyle = value; }
        }

        
		private TextStyle _priceCaptionTextStyle;
        public string Price
        {
            get { return _price; }
            set { _price = value; }
        }

		public TextStyle PriceCaptionTextStyle
        {
            get { return _priceCaptionTextStyle; }
            set { _priceCaptionTextStyle = value; }
        }
	}
    
    /// <summary>
    /// Labels of the totals area; the constructor creates a default TextStyle for each of the five
    /// labels but sets no font, unlike the other caption groups.
    /// </summary>
    [Serializable]
    public class BillingInfoCaptiton
    {
        private string _subTotalCaption = "Sub total:";        
		private string _discountCaption = "Discount:";
		private string _totalCaption = "Total:";
		private string _amountPaidCapiton  = "Amount paid:";
		private string _balanceDueCaption = "Balance due:";

	    public BillingInfoCaptiton()
	    {
            _subTotalCaptionTextStyle = new TextStyle();
            _discountCaptionTextStyle = new TextStyle();
            _totalCaptionTextStyle = new TextStyle();
            _amountPaidCapitonTextStyle = new TextStyle();
            _balanceDueCaptionTextStyle = new TextStyle();            
	    }


        public string DiscountCaption
        {
            get { return _discountCaption; }
            set { _discountCaption = value; }
        }
		
        public string SubTotalCaption
        {
            get { return _subTotalCaption; }
            set { _subTotalCaption = value; }
        }

        public string BalanceDueCaption
        {
            get { return _balanceDueCaption; }
            set { _balanceDueCaption = value; }
        }

        public string TotalCaption
        {
            get { return _totalCaption; }
            set { _totalCaption = value; }
        }
		
        public string AmountPaidCapiton
        {
            get { return _amountPaidCapiton; }
            set { _amountPaidCapiton = value; }
        }

		private TextStyle _subTotalCaptionTextStyle;
		public TextStyle SubTotalCaptionTextStyle
		{
			get { return _subTotalCaptionTextStyle; }
			set{ _subTotalCaptionTextStyle = value;}
		}
		
		private TextStyle _discountCaptionTextStyle;
		public TextStyle DiscountCaptionTextStyle
		{
			get { return _discountCaptionTextStyle; }
			set{ _discountCaptionTextStyle = value;}
		}		

		private TextStyle _totalCaptionTextStyle;
		public TextStyle TotalCaptionTextStyle
		{
			get { return _totalCaptionTextStyle; }
			set{ _totalCaptionTextStyle = value;}
		}		


		private TextStyle _amountPaidCapitonTextStyle;
		public TextStyle AmountPaidCapitonTextStyle
		{
			get { return _amountPaidCapitonTextStyle; }
			set{ _amountPaidCapitonTextStyle = value;}
		}		

		private TextStyle _balanceDueCaptionTextStyle;
		public TextStyle BalanceDueCaptionTextStyle
		{
			get { return _balanceDueCaptionTextStyle; }
			set{ _balanceDueCaptionTextStyle = value;}
		}		
    }
}
