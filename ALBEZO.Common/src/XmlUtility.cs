/*
 * Converts objects to and from XML with XmlSerializer, either as strings or as files under
 * NavigationHelper.WorkingFolder. The file helpers prepend that folder by plain concatenation, so
 * the given path must carry any separator the folder lacks.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace ALBEZO.Common
{
    /// <summary>
    /// Xml Utils.
    /// </summary>
    public class XmlUtility
    {

        /// <summary>
        /// Object To XML String.
        /// </summary>
        public static string ObjToXMLString(object obj)
        {
            StringWriter sw = new StringWriter();
            // The serializer is built from the runtime type of obj, so a derived instance is
            // written with its own members; a null obj fails here.
            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());

            xmlSerializer.Serialize(sw, obj);

            sw.Close();

            string result = sw.ToString();
            return result;
        }

        /// <summary>
        /// XML String To Obj.
        /// </summary>
        public static T XMLStringToObj<T>(string xml)
        {
            using (XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(xml)))
            {
                // With no XmlResolver set, the reader does not fetch external entities or DTDs.
                xmlTextReader.XmlResolver = null;
                XmlSerializer vk = new XmlSerializer(typeof(T));
                return (T)vk.Deserialize(xmlTextReader);
            }
        }

        /// <summary>
        /// From File To Obj.
        /// </summary>
        public static T FromFileToObj<T>(string xmlPath)
        {
            // FileMode.Open throws if the file does not exist.
            using (FileStream fileStream = new FileStream(NavigationHelper.WorkingFolder + xmlPath, FileMode.Open))
                using (XmlTextReader xmlTextReader = new XmlTextReader(fileStream))
                {
                    xmlTextReader.XmlResolver = null;
                    XmlSerializer vk = new XmlSerializer(typeof(T));
                    return (T)vk.Deserialize(xmlTextReader);
                }
        }

        /// <summary>
        /// Object To Xml File.
        /// </summary>
        public static void ObjToXmlFile(object obj, string fileFullName)
        {
            using (FileStream fileStream = new FileStream(NavigationHelper.WorkingFolder + fileFullName, FileMode.Create))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // An empty prefix and namespace pair keeps the serializer from adding the default
                // xsi and xsd declarations to the root element.
                namespaces.Add("", "");
                xmlSerializer.Serialize(fileStream, obj, namespaces);
            }
        }
    }
}
