/*
 * Converts objects to XML text and back with XmlSerializer. ToStringXML sends an object through an
 * XmlWriter into an in-memory string, and FromStringXMLToObject reads a string through an
 * XmlTextReader into a typed object. The two methods share no state.
 */
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace QUAVORIX.DbHelper.DataExport
{
    static class Extensions
    {
        /// <summary>
        /// Serialize de una clase a XML
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <param name="removeNsAndDeclaration"></param>
        /// <returns></returns>
        public static string ToStringXML<T>(this T o, bool removeNsAndDeclaration = true)
        {
            // A null object yields an empty string instead of an exception.
            string serializedXML = "";

            if (o != null)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = removeNsAndDeclaration;
                StringWriter stringWriter = new StringWriter();
                XmlWriter writer = XmlWriter.Create(stringWriter, settings);
                // The runtime type is used rather than T, so a derived object is serialized with
                // its own members.
                XmlSerializer serializer = new XmlSerializer(o.GetType());
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace stops the serializer from writing
                // the default xsi and xsd declarations on the root element.
                namespaces.Add(string.Empty, string.Empty);
                if (removeNsAndDeclaration)
                    serializer.Serialize(writer, o, namespaces);
                else
                    serializer.Serialize(writer, o);
                serializedXML = stringWriter.ToString();
            }

            return serializedXML;
        }

        /// <summary>
        /// deserialize XML to object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static T FromStringXMLToObject<T>(this string xmlString)
        {
            StringReader stringReader = new StringReader(xmlString);

            XmlSerializer serializer = new XmlSerializer(typeof(T));

            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // With no resolver, the reader does not fetch external DTDs or entities.
            xmlReader.XmlResolver = null;
            // Whitespace between elements that carries no meaning is skipped.
            xmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
            xmlReader.Normalization = true;

            return (T)serializer.Deserialize(xmlReader);
        }
    }
}
