/*
 * Converts objects to and from XML with XmlSerializer, either as strings or as files under
 * NavigationHelper.WorkingFolder. File paths are built by plain concatenation, so callers pass a
 * name with a leading backslash, as InvoiceSettings does. The readers prohibit DTDs, so any
 * document containing a DOCTYPE fails to load.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices
{
    public class XmlUtility
    {
        public static string ObjToXMLString(object obj)
        {
            StringWriter sw = new StringWriter();
            // Uses the object's runtime type, so a derived object such as Tax2 is written with its
            // extra members.
            XmlSerializer ser = new XmlSerializer(obj.GetType());
            ser.Serialize(sw, obj);
            sw.Close();
            return sw.ToString();
        }

        public static T XMLStringToObj<T>(string xml)
        {
            using (XmlTextReader reader = new XmlTextReader(new StringReader(xml)))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlSerializer ser = new XmlSerializer(typeof(T));

                return (T)ser.Deserialize(reader);
            }
        }

        public static T FromFileToObj<T>(string xmlPath) 
        {
            // FileMode.Open throws when the file is missing, and InvoiceSettings.Instance relies
            // on that exception to fall back to defaults.
            using (FileStream fileReader = new FileStream(NavigationHelper.WorkingFolder + xmlPath, FileMode.Open))
            using (XmlTextReader xmlReader= new XmlTextReader(fileReader))
            {
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                XmlSerializer ser = new XmlSerializer(typeof(T));

                return (T)ser.Deserialize(xmlReader);
            }
        }

        public static void ObjToXmlFile(Object obj, string fileFullName)
        {
            // FileMode.Create truncates an existing file first, so its old content is gone even if
            // serialization then fails.
            using (FileStream fileStream = new FileStream(NavigationHelper.WorkingFolder + fileFullName, FileMode.Create))
            {
           XmlSerializer ser = new XmlSerializer(obj.GetType());
           XmlSerializerNamespaces xmlsns = new XmlSerializerNamespaces();
           // Mapping the empty prefix to the empty namespace stops the serializer from writing the
           // xsi and xsd namespace declarations on the root element.
           xmlsns.Add("","");
            ser.Serialize(fileStream, obj,xmlsns);
            }
        }

    }
}
