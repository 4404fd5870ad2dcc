/*
 * Keeps every persisted invoice setting in one lazily created singleton, read from and written to
 * InvoiceSettings.xml in the working folder through XmlUtility. The first read of Instance tries
 * to deserialize the file and falls back to a fresh default object if that throws. Save writes the
 * singleton back, so edits made to Instance's object are what reach the disk. WindowSettings
 * records an optional window position and size.
 */
using System.Xml.Serialization;

using ALBEZO.Common.Security;
using ALBEZO.Localization;
using ALBEZO.Common;
using System.Drawing;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;


namespace ALBEZO.Modules.Invoices
{
    /// <summary>
    /// Both values are nullable, so "never stored" (null) stays distinct from a real position or
    /// size such as (0,0).
    /// </summary>
    public class WindowSettings
    {
        private Point? _location = null;
        private Size? _size = null;

        /// <summary>
        /// Parameterless constructor usable by XmlSerializer; it starts with no stored location or
        /// size.
        /// </summary>
        public WindowSettings() : this(null, null)
        {

        }

        public WindowSettings(Point? location, Size? size)
        {

            WndLocation = location;
            WndSize = size;
        }

        public Point? WndLocation
        {
            get { return _location; }
            set
            {
                _location = value;
                
            }
        }

        public Size? WndSize
        {
            get { return _size; }
            set
            {
                _size = value;
            }
        }

    }

    public class InvoiceSettings
    {
        private InvoiceCustomization _customization;
        private Tax _tax1;
        private Tax2 _tax2;

        private bool _showCompanuInfoAtActiovation;
        private WindowSettings _masterScreenWndSetting;
        private WindowSettings _customizationWndSettings;
        private bool _loadOnlyApprovedData = false;

        private static InvoiceSettings _instance = null;

        private static readonly string CONFIG_PATH = "\\InvoiceSettings.xml";

        public InvoiceSettings()
        {
            _customization = new InvoiceCustomization();
            _tax1 = new Tax();
            _tax2 = new Tax2();
            _masterScreenWndSetting = new WindowSettings();
            _customizationWndSettings = new WindowSettings();
            _showCompanuInfoAtActiovation = true;
        }
        
        //Singelton funcs
        public static InvoiceSettings Instance
        {
            get
            {
                // The object is built only on first access; later calls return the same object and
                // do not reread the file.
                if (_instance == null)
                {
                    try
                    {
                        // Any exception is caught and replaced by defaults, for example a missing
                        // file or XML that does not match the class.
                        _instance = XmlUtility.FromFileToObj<InvoiceSettings>(CONFIG_PATH);

                    }
                    catch
                    {
                        _instance = new InvoiceSettings();
                    }
                     // Runs after both the load path and the default path, so LoadOnlyApprovedData
                     // starts false in every session whatever the file held.
                     _instance.LoadOnlyApprovedData = false;
                }
                return _instance;
            }
         }

        /// <summary>
        /// Serializes the shared _instance rather than this object, overwriting the file. If
        /// Instance has never been read, _instance is null and serialization throws.
        /// </summary>
        public void Save()
        {
            XmlUtility.ObjToXmlFile(_instance, CONFIG_PATH);
        }

        public WindowSettings CustomizationWndSettings
        {
            get{return _customizationWndSettings;}
            set { _customizationWndSettings = value; }
        }

        public WindowSettings MasterScreenWndSetting
        {
            get { return _masterScreenWndSetting; }
            set { _masterScreenWndSetting = value; }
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
    }
}
