using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUAVORIX.Serialization.XMLs
{
    public static class XmlExtensions
    {
        public static string ToStringXML<T>(
            this T o,
            bool removeNsAndDeclaration = true,
            XmlAttributeOverrides attrOverrides = null)
        {
            string s = "";
            if (o != null)
            {
                var settings = new XmlWriterSettings { OmitXmlDeclaration = removeNsAndDeclaration };
                using (StringWriter stringWriter = new StringWriter())
                {
                    XmlSerializer xmlSerializer;

                    if (attrOverrides != null)
                    {
                        xmlSerializer = new XmlSerializer(o.GetType(), attrOverrides);
                    }
                    else
                    {
                        xmlSerializer = new XmlSerializer(o.GetType());
                    }

                    var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

                    using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        if (removeNsAndDeclaration)
                        {
                            xmlSerializer.Serialize(xmlWriter, o, ns);
                        }
                        else
                        {
                            xmlSerializer.Serialize(xmlWriter, o);
                        }
                    }
                    
                    s = stringWriter.ToString();
                }
            }
            return s;
        }

        public static string ToStringXMLIgnoreElements<T>(
            this T o,
            bool removeNsAndDeclaration = true,
            string[] elementsToIgnore = null)
        {
            XmlAttributeOverrides attrOverrides = null;
            if (elementsToIgnore != null && elementsToIgnore.Length > 0)
            {
                attrOverrides = new XmlAttributeOverrides();
                foreach (var s in elementsToIgnore)
                {
                    var attrs = new XmlAttributes { XmlIgnore = true };
                    attrs.XmlElements.Add(new XmlElementAttribute(s));
                    attrOverrides.Add(typeof(T), s, attrs);
                }
            }

            return o.ToStringXML(removeNsAndDeclaration, attrOverrides);
        }
        
        public static T FromStringXML<T>(string xmlString)
        {
            using (StringReader stringReader = new StringReader(xmlString))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(stringReader);
            }
        }

        public static T FromStringXMLToObject<T>(this string xmlString)
        {
            using (StringReader stringReader = new StringReader(xmlString))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(stringReader);
            }
        }
        
    }
}
