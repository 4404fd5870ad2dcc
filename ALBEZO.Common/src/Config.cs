/*
 * Loads the settings once from an XML file in the working folder and shares that object through
 * Instance. The first access reads the file under a lock, and XmlSerializer fills the public
 * setting groups. Any failure while opening or parsing the file leaves a new Config whose groups
 * keep their field-initializer defaults. Save writes the shared object back to the same path and
 * replaces the file.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace ALBEZO.Common
{
    /// <summary>
    /// Singleton class for persist user's setting.
    /// It's implemented as readonly singleton. User's changes are ignored.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// This is common file for all users.
        /// </summary>
        public static string SettingsFileName = "config.xml";
        /// <summary>
        /// Built once when the type initializes; SettingsFileName is declared above because static
        /// initializers run in textual order. Example: working folder C:\ALBEZO gives
        /// C:\ALBEZO\config.xml.
        /// </summary>
        public static string SettingsFilePath = NavigationHelper.WorkingFolder+string.Format("\\{0}", SettingsFileName);

        /// <summary>
        /// Instance
        /// </summary>
        private static Config instance;
        public static Config Instance
        {
            get
            {
                // The lock covers both the null check and the load, so concurrent first callers
                // read the file once and all get the same object.
                lock (lockFlag)
                {
                    if (instance == null)
                    {
                        try
                        {
                            using (FileStream stream = new FileStream(SettingsFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                XmlTextReader reader = new XmlTextReader(stream);
                                // DTDs are ignored and no resolver is set, so the reader fetches
                                // no external resources while it parses the file.
                                reader.DtdProcessing = DtdProcessing.Ignore;
                                reader.XmlResolver = null;
                                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                                instance = (Config)serializer.Deserialize(reader);
                                // LastSelectedDate is XmlIgnore, so it is set to today after every
                                // load instead of being read from the file.
                                instance.MainSettings.LastSelectedDate = DateTime.Today;
                            }
                        }
                        catch
                        {
                            // Any exception, including a missing file or malformed XML, ends here,
                            // and the default object is not written to disk.
                            instance = new Config();
                        }
                    }
                    return instance;
                }
            }
        }

        [Obsolete]
        public void Save()
        {
            try
            {
                using (FileStream stream = new FileStream(Config.SettingsFilePath, FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Config));
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping an empty prefix to an empty namespace stops the serializer from
                    // adding the xsi and xsd namespace declarations to the root element.
                    ns.Add("", "");
                    serializer.Serialize(stream, Config.instance, ns);
                }
            }
            catch
            {
            }
        }

        public void Reload()
        {
        }

        #region Setting groups

        /// <summary>
        /// Each group is a public field, so XmlSerializer writes it as a child element, and a group
        /// missing from the file keeps the instance built here.
        /// </summary>
        public ReportSettings ReportSettings = new ReportSettings();

		public MainSettings MainSettings = new MainSettings();

        public CommonSyncSettings CommonSyncSettings = new CommonSyncSettings();
        public FreshBooksSettings FreshBooksSettings = new FreshBooksSettings();
        public EasyProjectsSettings EasyProjectsSettings = new EasyProjectsSettings();

        public TaxSettings TaxSettings = new TaxSettings();

        public EpSynchSettings EpSynchSettings = new EpSynchSettings();

        public MultiTimerSettings MultiTimerSettings = new MultiTimerSettings();

        #endregion

        private static object lockFlag = new object();
    }
}
