/*
 * Wraps XmlSerializer to turn objects into XML strings and back. Writing can drop the declaration
 * and namespace declarations and can apply XmlAttributeOverrides. Serializers built with overrides
 * are cached by type and overrides instance, and an ignore list's overrides are cached by type and
 * joined names, so repeated calls with the same names reuse one serializer. Reading builds a plain
 * XmlSerializer for T on each call.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUAVORIX.Serialization.XMLs
{
    public static class XmlExtensions
    {
        /// <summary>
        /// Keyed by the overrides reference, so only the same instance hits the cache;
        /// IgnoreOverrides supplies that reused instance.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, XmlAttributeOverrides>, XmlSerializer> OverrideSerializers =
            new ConcurrentDictionary<Tuple<Type, XmlAttributeOverrides>, XmlSerializer>();

        /// <summary>
        /// The key joins the names with spaces, so the same names in the same order share one
        /// overrides object.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlAttributeOverrides> IgnoreOverrides =
            new ConcurrentDictionary<Tuple<Type, string>, XmlAttributeOverrides>();
        public static string ToStringXML<T>(
            this T o,
            bool removeNsAndDeclaration = true,
            XmlAttributeOverrides attrOverrides = null)
        {
            string s = "";
            // A null object yields an empty string.
            if (o != null)
            {
                var settings = new XmlWriterSettings { OmitXmlDeclaration = removeNsAndDeclaration };
                using (StringWriter stringWriter = new StringWriter())
                {
                    XmlSerializer xmlSerializer;

                    if (attrOverrides != null)
                    {
                        xmlSerializer = OverrideSerializers.GetOrAdd(
                            Tuple.Create(o.GetType(), attrOverrides),
                            key => new XmlSerializer(key.Item1, key.Item2));
                    }
                    else
                    {
                        // The Type-only constructor is cached by the framework, so no local cache
                        // is kept for it.
                        xmlSerializer = new XmlSerializer(o.GetType());
                    }

                    // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                    // adding its default xsi and xsd declarations.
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
                    
                    // Read only after the XmlWriter is disposed, which flushes its buffered output
                    // into the StringWriter.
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
                attrOverrides = IgnoreOverrides.GetOrAdd(
                    Tuple.Create(typeof(T), string.Join(" ", elementsToIgnore)),
                    key =>
                    {
                        var created = new XmlAttributeOverrides();
                        foreach (var s in elementsToIgnore)
                        {
                            // Each listed name is registered against typeof(T) as an ignored
                            // member of that name.
                            var attrs = new XmlAttributes { XmlIgnore = true };
                            attrs.XmlElements.Add(new XmlElementAttribute(s));
                            created.Add(typeof(T), s, attrs);
                        }
                        return created;
                    });
            }

            return o.ToStringXML(removeNsAndDeclaration, attrOverrides);
        }
        
        /// <summary>
        /// Same body as FromStringXMLToObject; a root element that does not match T makes
        /// Deserialize throw InvalidOperationException.
        /// </summary>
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
