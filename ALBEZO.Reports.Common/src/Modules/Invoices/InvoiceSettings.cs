/*
 * Holds the invoice module's persisted settings (two grid layout strings, two window settings, a
 * customization object, two tax objects and two flags) and shares one instance across callers. The
 * Instance getter reads that instance from an XML file on first access and falls back to a new
 * default object if reading throws. Save writes the shared instance back to the same path.
 * LoadOnlyApprovedData is forced to false on every load, so a value stored in the file never
 * survives loading.
 */
namespace ALBEZO.Modules.Invoices
{
	public class InvoiceSettings
	{
        #region Variables and Constructors

        private bool _loadOnlyApprovedData = false;
        /// <summary>
        /// Kept as an opaque string; nothing in this class parses or checks it.
        /// </summary>
        string _invoiceViewInvoiceGridSettings;
        public string InvoiceViewInvoiceGridSettings
        {
            get { return _invoiceViewInvoiceGridSettings; }
            set { _invoiceViewInvoiceGridSettings = value; }
        }

        string _listOfInvoiceGridSettings;
        public string ListOfInvoiceGridSettings
        {
            get { return _listOfInvoiceGridSettings; }
            set { _listOfInvoiceGridSettings = value; }
        }
        private InvoiceCustomization _customization;
        private Tax _tax1;
        private Tax2 _tax2;
        private bool _showCompanuInfoAtActiovation;
        private WindowSettings _masterScreenWndSetting;
        private WindowSettings _customizationWndSettings;

        /// <summary>
        /// Every child object is created here, so a default instance, as used when loading fails,
        /// has none of these references null.
        /// </summary>
        public InvoiceSettings() 
        {
            _customization = new InvoiceCustomization();
            _tax1 = new Tax();
            _tax2 = new Tax2();
            _masterScreenWndSetting = new WindowSettings();
            _customizationWndSettings = new WindowSettings();
            _showCompanuInfoAtActiovation = true;
        }

        #endregion

        #region Public Methods

        public static InvoiceSettings Instance
        {
            get
            {
                // Only the first access reads the file; later accesses return the cached object
                // even if the file changes.
                if (_instance == null)
                {
                    try
                    {
                        _instance = Common.XmlUtility.FromFileToObj<InvoiceSettings>(ConfigPath);
                    }
                    catch
                    {
                        // Any exception from reading, such as a missing or malformed file, yields
                        // defaults instead of reaching the caller.
                        _instance = new InvoiceSettings();
                    }

                    // Runs after both the loaded and the fallback branch, overriding whatever the
                    // file held.
                    _instance.LoadOnlyApprovedData = false;
                }

                return _instance;
            }
        }

        /// <summary>
        /// Serializes the shared static instance, not necessarily the object Save is called on, so
        /// edits to a separately constructed InvoiceSettings are not written.
        /// </summary>
        public void Save()
        {
            Common.XmlUtility.ObjToXmlFile(_instance, ConfigPath);
        }

        #endregion

        #region Public Properties

        public WindowSettings CustomizationWndSettings
        {
            get
            {
                return _customizationWndSettings;
            }
            set
            {
                _customizationWndSettings = value;
            }
        }

        public WindowSettings MasterScreenWndSetting
        {
            get
            {
                return _masterScreenWndSetting;
            }
            set
            {
                _masterScreenWndSetting = value;
            }
        }

        public bool LoadOnlyApprovedData
        {
            get
            {
                return _loadOnlyApprovedData;
            }
            set
            {
                _loadOnlyApprovedData = value;
            }
        }

        public bool ShowCompanuInfoAtActiovation
        {
            get
            {
                return _showCompanuInfoAtActiovation;
            }
            set
            {
                _showCompanuInfoAtActiovation = value;
            }
        }

        public InvoiceCustomization Customization
        {
            get
            {
                return _customization;
            }
            set
            {
                _customization = value;
            }
        }

        public Tax Tax1
        {
            get
            {
                return _tax1;
            }
            set
            {
                _tax1 = value;
            }
        }

        public Tax2 Tax2
        {
            get
            {
                return _tax2;
            }
            set
            {
                _tax2 = value;
            }
        }

        /// <summary>
        /// Cache behind Instance; null until the first access.
        /// </summary>
        private static InvoiceSettings _instance = null;
        public static readonly string ConfigFileName = "InvoiceSettings.xml";
        /// <summary>
        /// Yields a backslash then the file name; XmlUtility puts the working folder in front of it.
        /// </summary>
        private static readonly string ConfigPath =
            string.Format("\\{0}", ConfigFileName);

        #endregion
	}
}
