/*
 * Version-1 XML serializer on BaseSerializator: it wraps the payload in a SerializationRoot
 * carrying Version and recognises its documents by root element name and version attribute. Types
 * marked with SerializationWithPropertyAttribute are handled here property by property, honouring
 * XmlAttribute, XmlElement and XmlIgnore, with attributes written before elements; other types
 * fall back to the base member logic. The writer or reader is stored in Writer or Reader before
 * recursion begins, and every later step reads and writes through it. Property lists are cached
 * per type in a static concurrent dictionary shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs.CustomMemberInfos;

namespace QUAVORIX.Serialization.XMLs
{
    internal sealed class Serializator_v1 : BaseSerializator
    {
        /// <summary>
        /// Stored in SerializationRoot.Version on write and compared with the root's version
        /// attribute in CanDeserialize.
        /// </summary>
        public static readonly uint Version = 1;
        /// <summary>
        /// Selects instance properties of any visibility.
        /// </summary>
        private readonly BindingFlags _bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty;
        /// <summary>
        /// Keyed by runtime type and holding the properties without XmlIgnore, shared by every
        /// instance and thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> _typePropertyCache = new ConcurrentDictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// Serialize the given object
        /// </summary>
        /// <param name="xmlWriter">XmlWriter to serialize to</param>
        /// <param name="obj">Object to serialize</param>
        public override void Serialize(XmlWriter xmlWriter, object obj)
        {
            try
            {
                // Must be set before SerializeObject, since the whole recursive write goes through
                // Writer.
                Writer = xmlWriter; // save the XmlTextWriter in class variable

                //  serialize the object with root he type of 'SerializationRoot'
                SerializeObject(new SerializationRoot
                {
                    Version = Version,
                    Data = obj
                });
            }
            catch (Exception ex)
            {
                // Fatal runtime exceptions pass through untouched; a reflection
                // TargetInvocationException is unwrapped so the real cause becomes the inner
                // exception.
                if (ex is ThreadAbortException || ex is StackOverflowException || ex is OutOfMemoryException)
                    throw;
                if (ex is TargetInvocationException)
                    ex = ex.InnerException;
                throw new InvalidOperationException("Serializator_v1 failed", ex);
            }
        }

        /// <summary>
        /// Deserialize the given document
        /// </summary>
        /// <typeparam name="T">Type of the final object</typeparam>
        /// <param name="xmlReader"></param>
        /// <param name="info">out parameter to get more info about the deserialization</param>
        /// <returns>The deserialized object</returns>
        public override T Deserialize<T>(XmlReader xmlReader, out DeserializationResult info)
        {
            try
            {
                Reader = xmlReader;

                // The root must deserialize to a SerializationRoot; otherwise the cast throws and
                // is reported below.
                var root = (SerializationRoot)DeserializeObject(out info);

                // A Data of another type or null returns default(T) instead of throwing, e.g.
                // asking for string over a root holding an int gives null.
                if (root.Data is T)
                    return (T)root.Data;

                // deserialized object is null
                return default(T);
            }
            catch (Exception ex)
            {
                if (ex is ThreadAbortException || ex is StackOverflowException || ex is OutOfMemoryException)
                    throw;
                if (ex is TargetInvocationException)
                    ex = ex.InnerException;
                // When the reader tracks positions, the line and column where reading stopped go
                // into the message.
                if (xmlReader is IXmlLineInfo)
                {
                    var line = (IXmlLineInfo)xmlReader;

                    throw new InvalidOperationException("Serializator_v1 failed at line='" +
                                                        line.LineNumber.ToString(CultureInfo.InvariantCulture) +
                                                        "', position='" +
                                                        line.LinePosition.ToString(CultureInfo.InvariantCulture) + "'",
                        ex);
                }

                throw new InvalidOperationException("Serializator_v1 failed", ex);
            }
        }

        public override bool CanDeserialize(XmlReader xmlReader)
        {
            try
            {
                // XDocument.Load reads the whole document, so this reader is consumed and a fresh
                // one is needed to deserialize.
                var element = XDocument.Load(xmlReader).Root;
                // The root local name must equal this key and its version attribute must parse as
                // a uint equal to Version; any load error or mismatch gives false.
                const string documentKey = "a7ac7e18-7a81-4a04-ba57-30e60aa5f368";

                if (element.Name.LocalName == documentKey)
                {
                    var version = element.Attribute("version");
                    uint v;
                    if (!string.IsNullOrWhiteSpace(version?.Value) && uint.TryParse(version.Value, out v))
                    {
                        return v == Version;
                    }
                }
            }
            catch { }

            return false;
        }

        private bool IsSerializationWithProperty(object o)
        {
            // Checked on the runtime type with inherited attributes included.
            return o.GetType().GetCustomAttribute(typeof(SerializationWithPropertyAttribute), true) != null;
        }

        private PropertyInfo[] CacheAndGetProperties(Type type)
        {
            PropertyInfo[] cachedResult;
            // Concurrent misses may each compute the list; they build the same array and the
            // indexer write keeps one.
            if (_typePropertyCache.TryGetValue(type, out cachedResult))
            {
                return cachedResult;
            }
            else
            {
                //No cache, so we get and add to cache the properties
                var result = type.GetProperties(_bindingFlags).Where(x => x.GetCustomAttributes(typeof(XmlIgnoreAttribute), true).Any() == false).ToArray();
                _typePropertyCache[type] = result;
                return result;
            }
        }

        private string SafeGetName(string name, string overrideName)
        {
            // Whitespace-only override names count as absent, so the property name is used.
            if (!string.IsNullOrWhiteSpace(overrideName))
            {
                return overrideName;
            }
            else
            {
                return name;
            }
        }

        private PropertyInfo GetXmlElementPropertyInfo(object o, string value)
        {
            var type = o.GetType();

            // The name compared is ElementName when XmlElement sets one, else the property name,
            // so XmlAttribute properties also match by their own names; the first match in cached
            // order wins, or null when none matches.
            foreach (var pir in CacheAndGetProperties(type).Select(x => new
            {
                Property = x,
                ElementAttribute = x.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault() as XmlElementAttribute
            }))
            {
                if (SafeGetName(pir.Property.Name, pir.ElementAttribute?.ElementName) == value)
                {
                    return pir.Property;
                }
            }

            return null;
        }

        private PropertyInfo GetXmlAttributePropertyInfo(object o, string value)
        {
            var type = o.GetType();

            // Only properties with XmlAttribute are considered, matched by AttributeName or else
            // the property name.
            foreach (var pir in CacheAndGetProperties(type).Select(x => new
            {
                Property = x,
                AttributeAttribute = x.GetCustomAttributes(typeof(XmlAttributeAttribute), true).FirstOrDefault() as XmlAttributeAttribute
            }).Where(x => x.AttributeAttribute != null))
            {
                if (SafeGetName(pir.Property.Name, pir.AttributeAttribute.AttributeName) == value)
                {
                    return pir.Property;
                }
            }

            return null;
        }

        protected override ICustomMemberInfo GetCustomMemberInfo(object o, string value)
        {
            if (IsSerializationWithProperty(o))
            {
                // For marked types the element name is resolved to a property rather than a field.
                return new PropertyCustomMemberInfo(GetXmlElementPropertyInfo(o, value));
            }
            else
            {
                return base.GetCustomMemberInfo(o, value);
            }
        }

        protected override void DeserializeFields(object o, ref DeserializationResult info)
        {
            if (IsSerializationWithProperty(o))
            {
                //There is no element at this level, so there isn't any fields in SerializationWithProperty, only properties.
                //But there is some attribute that are XmlAttribute (could be from ISecureSerializable)
                while (Reader.MoveToNextAttribute())
                {
                    PropertyInfo field = null;

                    try
                    {
                        // Reverses the EncodeNmToken applied when writing, e.g. a space written as
                        // _x0020_ comes back as a space.
                        var encodedName = XmlConvert.DecodeName(Reader.Name);
                        field = GetXmlAttributePropertyInfo(o, encodedName);

                        // get value type  so we can use the appropriate type converter
                        var grv = GetGenericTypeObjectFromXMLValue(Reader.Value, field.PropertyType);

                        field.SetValue(o, grv);
                    }
                    catch (Exception ex)
                    {
                        // Any failure aborts the read with the property name, or <NoName> when no
                        // XmlAttribute property matched and field stayed null, plus the raw
                        // attribute text.
                        throw new InvalidOperationException(
                            string.Format("Cannot set property {0} to value {1}", field != null ? field.Name : "<NoName>",
                                Reader.Value),
                            ex);
                    }
                }
            }
            else
            {
                base.DeserializeFields(o, ref info);
            }
        }

        /// <summary>
        /// Writes every attribute before any child element, because XmlWriter accepts attributes
        /// only before the element's content.
        /// </summary>
        private void SerializeProperties(object o)
        {
            var type = o.GetType();

            var properties = CacheAndGetProperties(type)
                .Select(x => new
                {
                    Property = x,
                    ElementAttribute = x.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault() as XmlElementAttribute,
                    AttributeAttribute = x.GetCustomAttributes(typeof(XmlAttributeAttribute), true).FirstOrDefault() as XmlAttributeAttribute
                });

            //Write Xml Attributes (not elements, they will be written when looping for xml elements), since we don't want this corrupted Xml :    
            // <start><elementWithAttribute>bloupi</elementWithAttribute>likeThis<attribute1>value</attribute1></start>
            foreach (var pair in properties)
            {
                //Write attributes fields
                if (pair.AttributeAttribute != null)
                {
                    var propertyInfo = pair.Property.PropertyType;
                    var typeCode = Type.GetTypeCode(propertyInfo);
                    // Only value types and strings become attributes, so an XmlAttribute on
                    // another reference type writes nothing.
                    if (propertyInfo.IsValueType || typeCode == TypeCode.String)
                    {
                        var val = pair.Property.GetValue(o);
                        var defaultVal = propertyInfo.GetDefaultValue();
                        // Values equal to the type default are skipped, e.g. int 0, false or a
                        // null string.
                        if (val != null && !val.Equals(defaultVal))
                        {
                            var name = SafeGetName(pair.Property.Name, pair.AttributeAttribute.AttributeName);
                            var fieldValue = GetXMLValueFromGenericTypeObject(val, propertyInfo, typeCode, name);

                            if (fieldValue != null)
                            {
                                // EncodeNmToken turns the name into a legal XML token, undone by
                                // DecodeName on read.
                                var encodedName = XmlConvert.EncodeNmToken(name);
                                Writer.WriteAttributeString(encodedName, fieldValue);
                            }
                        }
                    }
                }
            }

            //Write elements then
            foreach (var pair in properties)
            {
                //Write elements fields
                if (pair.AttributeAttribute == null)
                {
                    var propertyInfo = pair.Property.PropertyType;
                    var typeCode = Type.GetTypeCode(propertyInfo);
                    // Value types and strings become simple text elements, with the same
                    // default-skip rule as attributes.
                    if (propertyInfo.IsValueType || typeCode == TypeCode.String)
                    {
                        var val = pair.Property.GetValue(o);
                        var defaultVal = propertyInfo.GetDefaultValue();
                        if (val != null && !val.Equals(defaultVal))
                        {
                            var name = SafeGetName(pair.Property.Name, pair.ElementAttribute?.ElementName);
                            var fieldValue = GetXMLValueFromGenericTypeObject(val, propertyInfo, typeCode, name);

                            if (fieldValue != null)
                            {
                                var encodedName = XmlConvert.EncodeNmToken(name);
                                Writer.WriteElementString(encodedName, fieldValue);
                            }
                        }
                    }
                    else if (propertyInfo.IsClass || type.BaseType == null)
                    {
                        // Other reference values are written as nested elements through
                        // SerializeObject under the property's XML name, and null references are
                        // left out.
                        var val = pair.Property.GetValue(o);

                        if (val != null)
                        {
                            var name = SafeGetName(pair.Property.Name, pair.ElementAttribute?.ElementName);
                            SerializeObject(val, null, name);
                        }
                    }
                }
            }
        }

        protected override void SerializeMembers(object o)
        {
            // Marked types are written from their properties only; fields are not visited.
            if (IsSerializationWithProperty(o))
            {
                //Yeah, no field here, used only for custom setter and getter
                SerializeProperties(o);
                this.DebugFlushStream();
            }
            else
            {
                base.SerializeMembers(o);
            }
        }
    }
}
