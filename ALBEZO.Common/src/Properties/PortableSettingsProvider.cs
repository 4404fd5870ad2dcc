using System;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;

namespace ALBEZO.Common.Properties
{
    /// <summary>
    /// Keeps every settings group in one XML file beside the executable, laid out as
    /// Settings/section/name with each value as element text. Each section comes from
    /// GetSectionName.
    /// </summary>
    public class PortableSettingsProvider : SettingsProvider
    {
        private const string SETTINGSROOT = "Settings";  

        #region SettingsProvider overrides

        /// <summary>
        /// Initializes the provider with the application name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="col"></param>
        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection col)
        {
            // The name passed in is ignored. The provider always registers under ApplicationName.
            base.Initialize(this.ApplicationName, col);
        }

        /// <summary>
        /// override application name
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                // When ProductName is blank, the executable's file name without its extension is
                // used, e.g. "Tracker.exe" gives "Tracker".
                if (Application.ProductName.Trim().Length > 0)
                {
                    return Application.ProductName;
                }
                else
                {
                    FileInfo fi = new FileInfo(Application.ExecutablePath);
                    return fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
                }
            }
            // Assignments are ignored, so the name always comes from the getter.
            set
            {
                //''do nothing
            }
        }

        /// <summary>
        /// provider name
        /// </summary>
        public override string Name
        {
            get
            {
                return "PortableSettingsProvider";
            }
        }

        /// <summary>
        /// The file sits in the executable's folder, so saving needs write access there.
        /// </summary>
        public virtual string GetAppSettingsPath()
        {
            FileInfo fi = new FileInfo(Application.ExecutablePath);
            return fi.DirectoryName;
        }

        public virtual string GetAppSettingsFilename()
        {
            // E.g. an ApplicationName of "Tracker" gives "Tracker.settings".
            return this.ApplicationName + ".settings";
        }

        /// <summary>
        /// Sets the values of the specified group of property settings.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="propvals"></param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            //force the xml to be refreshed before next time it was accessed
            _settingsXML = null;

            //grab the sectioname from the context
            string sectionName = this.GetSectionName(context);

            //iterate through the settings to be stored
            //only dirty settings are included in propvals, and only ones relevant to this provider
            foreach (SettingsPropertyValue propval in propvals)
            {
                // The cached document was just dropped, so the first SetValue reloads the file.
                // Edits therefore land on the last saved copy, keeping other groups' sections.
                // Only dirty values arrive in propvals.
                this.SetValue(propval, sectionName);
            }

            // A failed write is ignored. The caller gets no error and the file keeps its earlier
            // contents.
            try
            {
                //save the XML document
                this.SettingsXML.Save(Path.Combine(this.GetAppSettingsPath(), this.GetAppSettingsFilename()));
            }
            catch (Exception ex)
            {
                //ignore if cant save, device been ejected
            }
        }

        /// <summary>
        /// Returns the collection of setting property values for the specified application instance and settings property group.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="props"></param>
        /// <returns></returns>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
        {
            //create new collection of values
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();

            //grab the sectioname from the context
            string sectionName = this.GetSectionName(context);

            //iterate thru the settings to be retrieved
            SettingsPropertyValue value;
            // Every requested property gets an entry. Missing ones fall back to their default
            // text.
            foreach (SettingsProperty setting in props)
            {
                value = new SettingsPropertyValue(setting);
                value.IsDirty = false;
                // Only the serialized string is set. The base class turns it into the property's
                // type on first read.
                value.SerializedValue = this.GetValue(setting, sectionName);
                values.Add(value);
            }

            return values;
        }

        #endregion
        
        #region helper functions

        private XmlDocument _settingsXML = null;

        /// <summary>
        /// Loads the XML configuration file from the application settingspath
        /// </summary>
        private XmlDocument SettingsXML
        {
            get
            {
                //if we dont hold an xml document, try opening one
                //otherwise create a new one
                if (_settingsXML == null)
                {
                    _settingsXML = new XmlDocument();
                    // With no resolver, no external DTDs or entities are fetched while loading.
                    _settingsXML.XmlResolver = null;

                    try
                    {
                        // Any load failure, whether the file is missing, unreadable or malformed,
                        // leaves an empty document holding only the declaration and the Settings
                        // root. The next save then overwrites the file.
                        _settingsXML.Load(Path.Combine(this.GetAppSettingsPath(), this.GetAppSettingsFilename()));
                    }
                    catch (Exception ex)
                    {
                        //create new document
                        XmlDeclaration dec = _settingsXML.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
                        _settingsXML.AppendChild(dec);

                        //create base node that will keep section keys inside
                        XmlNode rootNode = null;

                        //create nodes
                        rootNode = _settingsXML.CreateNode(XmlNodeType.Element, SETTINGSROOT, "");
                        _settingsXML.AppendChild(rootNode);
                    }
                }

                return _settingsXML;
            }
        }

        /// <summary>
        /// helper to get and return a setting value
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="sectionName"></param>
        /// <returns></returns>
        private string GetValue(SettingsProperty setting, string sectionName)
        {
            //value to return to caller
            string value = "";

                //try to retrieve it from the xml file
                try
                {
                    // A missing node makes SelectSingleNode return null, and reading InnerText
                    // then throws, which routes to the default below.
                    value = this.SettingsXML.SelectSingleNode("Settings/" + sectionName + "/" + setting.Name).InnerText;
                }
                catch (Exception ex)
                {
                    //failed to get the value so use the default from settings
                    if (setting.DefaultValue != null)
                    {
                        // The default is kept in its serialized string form, the same form as
                        // values read from the file.
                        value = setting.DefaultValue.ToString();
                    }
                    else
                    {
                        value = "";
                    }
                }

            return value;
        }

        /// <summary>
        /// helper to save a setting value
        /// </summary>
        /// <param name="propVal"></param>
        /// <param name="sectionName"></param>
        private void SetValue(SettingsPropertyValue propVal, string sectionName)
        {
            XmlElement MachineNode = null;
            XmlElement SettingNode = null;

            {
                //see if the setting already exists
                try
                {
                    // A missing node yields null rather than an exception. The catch only covers
                    // an unusable path.
                    SettingNode = (XmlElement)this.SettingsXML.SelectSingleNode("Settings/" + sectionName + "/" + propVal.Name);
                }
                catch (Exception ex)
                {
                    //doesnt exist
                    SettingNode = null;
                }

                if (SettingNode != null)
                {
                    //just update the existing value
                    SettingNode.InnerText = propVal.SerializedValue.ToString();
                }
                else
                {//doesnt exist so add new value
                    //see if the section exists
                    try
                    {
                        MachineNode = (XmlElement)this.SettingsXML.SelectSingleNode("Settings/" + sectionName);
                    }
                    catch (Exception ex)
                    {
                        //doesnt exist so create it
                        MachineNode = this.SettingsXML.CreateElement(sectionName);
                        //add it to the root
                        this.SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(MachineNode);
                    }

                    // A section is created under the root on the first write of any of its
                    // settings.
                    if (MachineNode == null)
                    {
                        //didnt find it so create it
                        MachineNode = this.SettingsXML.CreateElement(sectionName);
                        this.SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(MachineNode);
                    }

                    //create entry and add to section node
                    SettingNode = this.SettingsXML.CreateElement(propVal.Name);
                    SettingNode.InnerText = propVal.SerializedValue.ToString();
                    MachineNode.AppendChild(SettingNode);
                }
            }
        }

        /// <summary>
        /// helper to generate sectionname for current context
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private string GetSectionName(SettingsContext context)
        {
            //work out the section name we want to make sure that the sectionname
            //is a valid xml tagname
            // e.g. no spaces and doesnt start with a number

            string groupName = (string)context["GroupName"];
            // ApplicationSettingsBase puts the settings class's full name in GroupName, plus an
            // optional SettingsKey for separate instances.
            string key = (string)context["SettingsKey"];

            string stringKey = groupName;
            if (!string.IsNullOrEmpty(key))
            {
                // E.g. group "A.B" with key "k" gives section "A.B.k". With no key, the group name
                // alone is used.
                stringKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", stringKey, key);
            }

            // Characters not allowed in XML names are escaped, e.g. a space becomes "_x0020_". The
            // result is then valid as an element name and inside the XPath used above.
            return XmlConvert.EncodeLocalName(stringKey);
        }

        #endregion
    }
}
