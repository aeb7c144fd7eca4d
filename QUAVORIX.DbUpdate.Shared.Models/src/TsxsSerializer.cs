/*
 * Converts model objects to and from XML strings with XmlSerializer. Deserialize builds a
 * serializer for the requested type and reads the whole string. Both serialize methods use the
 * object's runtime type, omit the XML declaration and register an empty prefix, so no xmlns
 * attributes are written. SerializeStatement also wraps its output in a database element.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    public class TsxsSerializer
    {
        public static T Deserialize<T>(string input) where T : class
        {
            System.Xml.Serialization.XmlSerializer ser =
                new System.Xml.Serialization.XmlSerializer(typeof(T));

            using (StringReader sr = new StringReader(input))
            {
                // A root element that does not match the XmlRoot of T makes Deserialize throw
                // InvalidOperationException.
                return (T)ser.Deserialize(sr);
            }
        }

        public static string Serialize<T>(T objectToSerialize)
        {
            StringBuilder xml = new StringBuilder();
            // GetType gives the runtime type, so a Statement subclass is written under its own
            // XmlRoot name. A null object throws here.
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());

            using (XmlWriter xmlWriter = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);

                serializer.Serialize(xmlWriter, objectToSerialize, namespaces);

                return xml.ToString();
            }
        }

        public static string SerializeStatement<T>(T objectToSerialize)
        {
            StringBuilder xml = new StringBuilder();
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());

            using (XmlWriter xmlWriter = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);

                serializer.Serialize(xmlWriter, objectToSerialize, namespaces);

                // The wrapper is plain text around the serialized fragment. For example, a Comment
                // with Text "x" becomes <database><comment>x</comment></database>.
                return $"<database>{xml}</database>";
            }
        }
    }
}
