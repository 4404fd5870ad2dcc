/*
 * Defines the user-editable wording and print options of an invoice as a tree of plain property
 * bags that XmlSerializer can round-trip. Each class has a public parameterless constructor and
 * public read/write properties. InvoiceCustomization is the root and creates one of each child
 * when constructed: dynamic text blocks, static header labels, item-table column headings and
 * billing-total labels. Every string and flag starts from an English default in its field
 * initializer or constructor, so a freshly built tree is complete. During deserialization, values
 * found in the XML replace those defaults, and the XML element names are the property names.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices
{
    public class InvoiceCustomization
    {
        private static InvoiceCustomization _instance = null;
        private static readonly string CONFIG_PATH = "\\InvoiceSettings.xml";

        private InvoiceDynamicCaption _invoiceDynamicCaption;
        private InvoiceStaticCaption _invoiceStaticCaption;
        private ItemsColumnCaption _itemsColumnCaption;
        private BillingInfoCaptiton _billingInfoCaption;

        /// <summary>
        /// Both flags start true; a stored settings file can override them.
        /// </summary>
        private bool _markItemWithT = true;
        private bool _itemColumnVisible = true;
        /// <summary>
        /// English default captions for the time log, expenses and inventory sections, used until a
        /// stored value replaces them.
        /// </summary>
        private string _timeLogCaption = "Time log";
        private string _expensesCaption = "Expenses";
        private string _inventoryCaption = "Inventory";

        /// <summary>
        /// Creates every child up front so no sub-object is null in a new instance. XmlSerializer
        /// also runs this constructor before applying stored values, so a child whose element is
        /// missing from the file keeps these defaults.
        /// </summary>
        public InvoiceCustomization()
        {
            _invoiceDynamicCaption = new InvoiceDynamicCaption();
            _invoiceStaticCaption = new InvoiceStaticCaption();
            _itemsColumnCaption = new ItemsColumnCaption();
            _billingInfoCaption = new BillingInfoCaptiton();            
        }

        public bool MarkItemWithT
        {
            get
            {
                return _markItemWithT;
            }
            set
            {
                _markItemWithT = value;
            }
        }

        public bool ItemColumnVisible
        {
            get
            {
                return _itemColumnVisible;
            }
            set
            {
                _itemColumnVisible = value;
            }
        }

        public string TimeLogCaption
        {
            get
            {
                return _timeLogCaption;
            }
            set
            {
                _timeLogCaption = value;
            }
        }

        public string ExpensesCaption
        {
            get
            {
                return _expensesCaption;
            }
            set
            {
                _expensesCaption = value;
            }
        }

        /// <summary>
        /// The setter stores whatever it is given, including null, which replaces the child created
        /// by the constructor.
        /// </summary>
        public InvoiceDynamicCaption InvoiceDynamicCaption
        {
            get
            {
                return _invoiceDynamicCaption;
            }
            set
            {
                _invoiceDynamicCaption = value;
            }
        }

        public string InventoryCaption
        {
            get
            {
                return _inventoryCaption;
            }
            set
            {
                _inventoryCaption = value;
            }
        }

        public InvoiceStaticCaption InvoiceStaticCaption
        {
            get
            {
                return _invoiceStaticCaption;
            }
            set
            {
                _invoiceStaticCaption = value;
            }
        }

        public BillingInfoCaptiton BillingInfoCaption
        {
            get
            {
                return _billingInfoCaption;
            }
            set
            {
                _billingInfoCaption = value;
            }
        }

        public ItemsColumnCaption ItemsColumnCaption
        {
            get
            {
                return _itemsColumnCaption;
            }
            set
            {
                _itemsColumnCaption = value;
            }
        }
    }

    /// <summary>
    /// Groups the three text blocks of an invoice layout: the block above the item list, the block
    /// below it, and the company information block. All three properties are virtual, so a subclass
    /// can return different objects.
    /// </summary>
    public class InvoiceDynamicCaption
    {
        private InvoiceText _textAboveItems ;
        private InvoiceText _textUnderItems;        
        private InvoiceCompanyInfo _textCompanyInfo;

        /// <summary>
        /// Both text blocks start printed and left-aligned with placeholder text. For the company
        /// block, InvoiceCompanyInfo's constructor first sets the logo to the right and the text to
        /// the left. This initializer then switches on logo and company-info printing and sets the
        /// text alignment to left again, so the logo stays on the right.
        /// </summary>
        public InvoiceDynamicCaption()
        {
            _textAboveItems = new InvoiceText()
            {
                Print = true,
                Text = "Here goes text above the list of items.",
                TextAlign = HorizontalAlignment.Left
            };
            _textUnderItems = new InvoiceText()
            {
                Print = true,
                Text = "Here goes text below the list of items.",
                TextAlign = HorizontalAlignment.Left
            };
            _textCompanyInfo = new InvoiceCompanyInfo()
            {
                 PrintLogo = true,
                 PrintCompanyInfo = true,
                 TextAlign = HorizontalAlignment.Left
              };
        }
       
        public virtual InvoiceText TextAboveItems
        {
            get
            {
                return _textAboveItems;
            }
            set
            {
                _textAboveItems = value;
            }
        }
        
        public virtual InvoiceText TextUnderItems
        {
            get
            {
                return _textUnderItems;
            }
            set
            {
                _textUnderItems = value;
            }
        }

        public virtual InvoiceCompanyInfo TextCompanyInfo
        {
            get
            {
                return _textCompanyInfo;
            }
            set
            {
                _textCompanyInfo = value;
            }
        }
    }

    /// <summary>
    /// Label strings for the invoice heading, bill-to, number, date, amount-due, terms and
    /// page-count fields, each with an English default that a stored value can replace.
    /// </summary>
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
        }

        public string TermsCaption
        {
            get
            {
                return _termsCaption;
            }
            set
            {
                _termsCaption = value;
            }
        }

        public string OfPageCaption
        {
            get
            {
                return _ofPageCaption;
            }
            set
            {
                _ofPageCaption = value;
            }
        }

        public string PageCaption
        {
            get
            {
                return _pageCaption;
            }
            set
            {
                _pageCaption = value;
            }
        }

        public string AmountDueCaption
        {
            get
            {
                return _amountDueCaption;
            }
            set
            {
                _amountDueCaption = value;
            }
        }

        public string DateCaption
        {
            get
            {
                return _dateCaption;
            }
            set
            {
                _dateCaption = value;
            }
        }

        public string InvoiceNumberCaption
        {
            get
            {
                return _invoiceNumberCaption;
            }
            set
            {
                _invoiceNumberCaption = value;
            }
        }

        public string BillToCaption
        {
            get
            {
                return _billToCaption;
            }
            set
            {
                _billToCaption = value;
            }
        }

        public string InvoiceCaption
        {
            get
            {
                return _invoiceCaption;
            }
            set
            {
                _invoiceCaption = value;
            }
        }
    }

    /// <summary>
    /// Headings for the columns of the item table, each with an English default.
    /// </summary>
    public class ItemsColumnCaption
    {
        private string _itemCaption = "Item";
        private string _descriptionCaption = "Description";
        private string _unitCostCaption = "Unit cost";
        private string _qtyCaption = "Qty";
        private string _price = "Price";

        public ItemsColumnCaption()
        {
        }

        public string ItemCaption
        {
            get
            {
                return _itemCaption;
            }
            set
            {
                _itemCaption = value;
            }
        }

        public string DescriptionCaption
        {
            get
            {
                return _descriptionCaption;
            }
            set
            {
                _descriptionCaption = value;
            }
        } 

        public string UnitCostCaption
        {
            get
            {
                return _unitCostCaption;
            }
            set
            {
                _unitCostCaption = value;
            }
        } 
        
        public string QtyCaption
        {
            get
            {
                return _qtyCaption;
            }
            set
            {
                _qtyCaption = value;
            }
        }

        /// <summary>
        /// This heading's property is named Price rather than following the ...Caption pattern. Its
        /// stored XML element is therefore also named Price.
        /// </summary>
        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }

       
    }

    /// <summary>
    /// Labels for the totals section, running from sub total through discount and total to amount
    /// paid and balance due.
    /// </summary>
    public class BillingInfoCaptiton
    {
        private string _subTotalCaption = "Sub total:";
        private string _discountCaption = "Discount:";
        private string _totalCaption = "Total:";
        private string _amountPaidCapiton = "Amount paid:";
        private string _balanceDueCaption = "Balance due:";

        public BillingInfoCaptiton()
        {
        }

        public string DiscountCaption
        {
            get
            {
                return _discountCaption;
            }
            set
            {
                _discountCaption = value;
            }
        }

        public string SubTotalCaption
        {
            get
            {
                return _subTotalCaption;
            }
            set
            {
                _subTotalCaption = value;
            }
        }
       

        public string BalanceDueCaption
        {
            get
            {
                return _balanceDueCaption;
            }
            set
            {
                _balanceDueCaption = value;
            }
        }

        public string TotalCaption
        {
            get
            {
                return _totalCaption;
            }
            set
            {
                _totalCaption = value;
            }
        }
        /// <summary>
        /// The property name, spelling included, is the XML element name. Renaming it would stop
        /// existing settings files from restoring this label.
        /// </summary>
        public string AmountPaidCapiton
        {
            get
            {
                return _amountPaidCapiton;
            }
            set
            {
                _amountPaidCapiton = value;
            }
        }
    }
}
