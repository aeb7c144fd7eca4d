/*
 * Writes object graphs to XML through Writer and rebuilds them from Reader using reflection. On
 * the write side, SerializeObject dispatches on the runtime type. Scalars become an element with
 * objectType and objectValue attributes. ArrayList, List<T>, StringCollection, Dictionary,
 * SortedList and arrays each get their own element layout. Any other object becomes an element
 * whose value, string and enum fields are attributes and whose class-typed fields are child
 * elements. Per-type field lists and default values are cached in static dictionaries shared by
 * all instances, and fields equal to their defaults are left out. Reading resolves type names
 * through SafeGetType, then walks Reader recursively, treating attributes as fields and child
 * elements as members until the depth returns to where each element started.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Collections.Specialized;
using System.Collections.Generic;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.Serialization.XMLs
{
    /// <summary>
    /// Derived classes supply the three public ISerializator members and may override
    /// SerializeMembers, DeserializeFields and GetCustomMemberInfo to change how members map to
    /// XML; every protected helper here uses Writer or Reader directly, so the relevant one must be
    /// set before any of them runs.
    /// </summary>
    internal abstract class BaseSerializator : ISerializator
    {
        /// <summary>
        /// Static, so every serializator instance and thread shares it; it maps type names to types
        /// and is consulted by SafeGetType before Type.GetType, and by DeserializeNonStandardField
        /// to find the handler type under a fixed key.
        /// </summary>
        private static readonly ConcurrentSerializationCache _cache = new ConcurrentSerializationCache();
        /// <summary>
        /// Per type, the serializable instance fields of the type and its bases, deduplicated by
        /// name and sorted ordinally; filled lazily by GetTypeFieldsAndValues, and two threads that
        /// miss at once both compute it, with the indexer write keeping the last result.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> typeFields = new ConcurrentDictionary<Type, FieldInfo[]>();
        /// <summary>
        /// Parallel to typeFields: entry i is the default value of field i of the same type, so
        /// both arrays must always be read for the same type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, object[]> typeDefaultValues = new ConcurrentDictionary<Type, object[]>();
        /// <summary>
        /// Target of every Serialize* method; none of them checks it for null.
        /// </summary>
        protected XmlWriter Writer { get; set; }
        /// <summary>
        /// Source for every Deserialize* method; their position and depth bookkeeping assumes this
        /// reader is used by nothing else while they run.
        /// </summary>
        protected XmlReader Reader { get; set; }

        #region Static

        /// <summary>
        /// Converts the text of a non-standard field using the short CLR type name (Name without
        /// namespace), so "Int32" works but "System.Int32" does not; only the eight listed names
        /// are understood.
        /// </summary>
        private object StringToObject(string fieldType, string fieldValue)
        {
            
            switch (fieldType)
            {
                case "String":
                    return fieldValue;
                case "Int32":
                    return XmlConvert.ToInt32(fieldValue);
                case "Int64":
                    return XmlConvert.ToInt64(fieldValue);
                case "UInt32":
                    return XmlConvert.ToUInt32(fieldValue);
                case "UInt64":
                    return XmlConvert.ToUInt64(fieldValue);
                case "Decimal":
                    return XmlConvert.ToDecimal(fieldValue);
                case "DateTime":
                    return SerializationHelper.StringToDate(fieldValue);
                case "Boolean":
                    return XmlConvert.ToBoolean(fieldValue);
            }
            // Any other name, for example "Double", yields null, and the handler is then
            // constructed with a null value.
            return null;
        }

        /// <summary>
        /// Type.GetType without throwOnError already returns null for unknown names; the catch also
        /// maps exceptions from malformed names or load failures to null.
        /// </summary>
        private Type InternalGetType(string typeName)
        {
            try
            {
                return Type.GetType(typeName);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Resolves type names read from the document: the shared cache first, then Type.GetType
        /// with throwOnError, so an unknown name raises an exception instead of returning null.
        /// Cached and loaded types alike must then pass IsAllowedType, or an
        /// InvalidOperationException naming the type is thrown.
        /// </summary>
        private Type SafeGetType(string typeName)
        {
            Type type;
            if (!_cache.TryGetValue(typeName, out type))
            {
                type = Type.GetType(typeName, true);
            }
            if (!IsAllowedType(type))
            {
                throw new InvalidOperationException("Type not allowed for deserialization: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Types a document may name: the application's own, and from the framework (mscorlib and the GAC)
        /// only value types, string, object, DBNull and the collections this serializer writes.
        /// </summary>
        private static bool IsAllowedType(Type type)
        {
            if (type.IsArray)
            {
                // Arrays are judged by their element type, recursively, so int[][] is allowed
                // because int is a value type.
                return IsAllowedType(type.GetElementType());
            }
            // A closed generic passes only if its definition and each of its type arguments pass;
            // List<string> passes because List<> is listed and string is allowed, while a List of
            // a disallowed framework class fails.
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                return IsAllowedType(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsAllowedType);
            }
            // Value types, the listed framework types and open definitions pass; any other type
            // passes only when it is neither in the core library assembly nor loaded from the
            // global assembly cache.
            return type.IsValueType || type == typeof(string) || type == typeof(object) || type == typeof(DBNull) || type == typeof(ArrayList) || type == typeof(StringCollection) ||
                   type == typeof(List<>) || type == typeof(Dictionary<,>) || type == typeof(SortedList<,>) ||
                   type.Assembly != typeof(object).Assembly && !type.Assembly.GlobalAssemblyCache;
        }

        /// <summary>
        /// Formats one value as attribute text with XmlConvert, which is culture-invariant.
        /// typeCode must be the type code of fieldType, and name is used only in error messages.
        /// Values from FieldInfo.GetValue on a Nullable&lt;T&gt; field arrive boxed as T or null,
        /// which is why the casts to the underlying type work.
        /// </summary>
        protected string GetXMLValueFromGenericTypeObject(object o, Type fieldType, TypeCode typeCode, string name)
        {
            string xmlValue;
            // Enums are written by ToString, so a value prints as its member name (Red) or as
            // comma-joined flag names; the reader parses that back with Enum.Parse ignoring case.
            if (fieldType.IsEnum)
            {
                xmlValue = o.ToString();
            }
            else if (fieldType.IsGenericType && fieldType.Name.StartsWith("Nullable"))
            {
                // Nullable types are recognised by the generic type's name prefix. A null value
                // yields null, and SerializeFields then writes no attribute at all, so on reading
                // the field keeps whatever the constructor gave it.
                if (o == null)
                {
                    xmlValue = null;
                }
                else if (fieldType == typeof(short?))
                {
                    xmlValue = XmlConvert.ToString((short)o);
                }
                else if (fieldType == typeof(ushort?))
                {
                    xmlValue = XmlConvert.ToString((ushort)o);
                }
                else if (fieldType == typeof(DateTime?))
                {
                    xmlValue = SerializationHelper.DateToString((DateTime)o);
                }
                else if (fieldType == typeof(int?))
                {
                    xmlValue = XmlConvert.ToString((int)o);
                }
                else if (fieldType == typeof(byte?))
                {
                    xmlValue = XmlConvert.ToString((byte)o);
                }
                else if (fieldType == typeof(bool?))
                {
                    xmlValue = XmlConvert.ToString((bool)o);
                }
                else if (fieldType == typeof(float?))
                {
                    xmlValue = XmlConvert.ToString((float)o);
                }
                else if (fieldType == typeof(double?))
                {
                    xmlValue = XmlConvert.ToString((double)o);
                }
                else if (fieldType == typeof(decimal?))
                {
                    // XmlConvert keeps the decimal's scale, for example 1.50m gives "1.50", before
                    // SerializationHelper.TrimEndZero is applied to the text.
                    xmlValue = SerializationHelper.TrimEndZero(XmlConvert.ToString((decimal)o));
                }
                else if (fieldType == typeof(long?))
                {
                    xmlValue = XmlConvert.ToString((long)o);
                }
                else if (fieldType == typeof(uint?))
                {
                    xmlValue = XmlConvert.ToString((uint)o);
                }
                else if (fieldType == typeof(ulong?))
                {
                    xmlValue = XmlConvert.ToString((ulong)o);
                }
                else
                {
                    // Nullables of other types, such as char?, sbyte? or a nullable enum, stop
                    // serialization here.
                    throw new ApplicationException("Serialization error: Invalid type of Nullable object " + fieldType.FullName + "." + name);
                }
            }
            else
            {
                // Non-nullable values are chosen by type code; the reader's switch in
                // GetGenericTypeObjectFromXMLValue must keep a matching case for each code written
                // here.
                switch (typeCode)
                {
                    case TypeCode.String:
                        xmlValue = (string)o;
                        break;
                    case TypeCode.Int16:
                        xmlValue = XmlConvert.ToString((short)o);
                        break;
                    case TypeCode.Int32:
                        xmlValue = XmlConvert.ToString((int)o);
                        break;
                    case TypeCode.Byte:
                        xmlValue = XmlConvert.ToString((byte)o);
                        break;
                    case TypeCode.Boolean:
                        xmlValue = XmlConvert.ToString((bool)o);
                        break;
                    case TypeCode.Single:
                        xmlValue = XmlConvert.ToString((float)o);
                        break;
                    case TypeCode.Double:
                        xmlValue = XmlConvert.ToString((double)o);
                        break;
                    case TypeCode.Decimal:
                        xmlValue = SerializationHelper.TrimEndZero(XmlConvert.ToString((decimal)o));
                        break;
                    case TypeCode.DateTime:
                        xmlValue = SerializationHelper.DateToString((DateTime)o);
                        break;
                    case TypeCode.Int64:
                        xmlValue = XmlConvert.ToString((long)o);
                        break;
                    case TypeCode.DBNull:
                        // The text comes from DBNull.Value.ToString(); the reader ignores the text
                        // and returns DBNull.Value for this type code.
                        xmlValue = DBNull.Value.ToString();
                        break;
                    case TypeCode.UInt32:
                        xmlValue = XmlConvert.ToString((uint)o);
                        break;
                    case TypeCode.UInt64:
                        xmlValue = XmlConvert.ToString((ulong)o);
                        break;
                    case TypeCode.UInt16:
                        xmlValue = XmlConvert.ToString((ushort)o);
                        break;
                    case TypeCode.SByte:
                        xmlValue = XmlConvert.ToString((sbyte)o);
                        break;
                    case TypeCode.Char:
                        // A char becomes a one-character string, which XmlConvert.ToChar reads
                        // back.
                        xmlValue = XmlConvert.ToString((char)o);
                        break;
                    default:
                        // Type code Object lands here, so a value-typed field such as a TimeSpan
                        // or Guid reaches this throw through SerializeFields whenever its value
                        // differs from the default.
                        throw new ApplicationException("Serialization error: Invalid type of field " + fieldType.FullName + "." + name);
                }
            }
            return xmlValue;
        }


        /// <summary>
        /// Serializes an ArrayList
        /// </summary>
        /// <param name="list">ArrayList</param>
        /// <param name="name">Name of the ArrayList element</param>
        private void SerializeArrayList(ArrayList list, string name)
        {
            // The caller has already encoded name. The objectType attribute lets DeserializeObject
            // recognise the ArrayList layout when the element is read back.
            Writer.WriteStartElement(name);
            string objType = XmlConvert.EncodeNmToken(list.GetType().FullName);
            Writer.WriteAttributeString("objectType", objType);
            // Items are written in list order and read back by appending, so order is kept. Null
            // items produce no element, because SerializeObject returns on null, so they vanish
            // and the list comes back shorter.
            foreach (object ob in list)
            {
                // List<T> items are written under the fixed element name "IList", which is exactly
                // what DeserializeArrayList looks for to rebuild a typed list from its
                // genericArgument attribute.
                if (ob != null && ob.GetType().IsGenericType && ob.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    SerializeList(ob, null, "IList");
                }
                else
                {
                    // A null name makes the element name the item's type key, and the reader
                    // resolves each child's element name as the item type.
                    SerializeObject(ob, null, null);
                }
            }
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes a List
        /// </summary>
        /// <param name="obj">List</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="name"> </param>
        private void SerializeList(object obj, object defaultValue, string name)
        {
            // Each guard returns without writing anything: null, a non-generic type, a generic
            // type whose argument count is not exactly one (also traced), or an object that is not
            // an IList.
            if (obj == null)
            {
                return;
            }
            Type type = obj.GetType();
            if (!type.IsGenericType)
            {
                return;
            }
            Type[] types = type.GetGenericArguments();
            if (types.Length != 1)
            {
                Trace.Trc("Invalid number of generic arguments ({0}) for element {1}", types.Length, name);
                return;
            }
            var list = obj as IList;
            if (list == null)
            {
                return;
            }

            var defaultList = defaultValue as IList;
            // An empty list whose default is also an empty list writes nothing, so reading leaves
            // the field as the constructor made it; an empty list without such a default is still
            // written as an empty element.
            if (defaultList != null && defaultList.Count == 0 && list.Count == 0)
            {
                return;
            }

            // The attributes genericType="List" and genericArgument are what DeserializeObject
            // keys on to rebuild a List of the named element type.
            Writer.WriteStartElement(XmlConvert.EncodeName(name));
            Writer.WriteAttributeString("genericType", "List");
            Writer.WriteAttributeString("genericArgument", XmlConvert.EncodeName(GetSerializationMapKeyOrDefault(types[0])));
            foreach (object o in list)
            {
                // Strings are written as a string element with a value attribute, so an empty or
                // whitespace string keeps its exact text instead of going through the scalar
                // layout.
                var str = o as string;
                if (str != null)
                {
                    Writer.WriteStartElement("string");
                    Writer.WriteAttributeString("value", str);
                    Writer.WriteEndElement();
                }
                else if (o == null)
                {
                    // A null entry becomes an empty NonStandardField element; DeserializeList
                    // reads it through DeserializeNonStandardField, which returns null when there
                    // is no name attribute, so the null slot survives the round trip.
                    Writer.WriteStartElement("NonStandardField");
                    Writer.WriteEndElement();
                }
                else
                {
                    // Other items get their type key as element name, which DeserializeList
                    // resolves as the item type.
                    SerializeObject(o, null, null);
                }
            }
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes a Dictionary or SortedList
        /// </summary>
        /// <param name="obj">Dictionary</param>
        /// <param name="defaultValue">Default Dictionary</param>
        /// <param name="name">Name of the Dictionary</param>
        /// <param name="genericType">Type of IDictionary : Dictionary or SortedList</param>
        private void SerializeIDictionary(object obj, object defaultValue, string name, string genericType)
        {
            // The guards mirror SerializeList but require exactly two generic arguments; a wrong
            // count is traced and nothing is written.
            if (obj == null)
            {
                return;
            }
            Type type = obj.GetType();
            if (!type.IsGenericType)
            {
                return;
            }
            Type[] types = type.GetGenericArguments();
            if (types.Length != 2)
            {
                Trace.Trc("Invalid number of generic arguments ({0}) for element {1}", types.Length, name);
                return;
            }
            var dictionary = obj as IDictionary;
            if (dictionary == null)
            {
                return;
            }

            var defaultDictionary = defaultValue as IDictionary;
            // An empty dictionary whose default is also empty is omitted; an empty one without
            // such a default is written with empty keys and values lists.
            if (defaultDictionary != null && defaultDictionary.Count == 0 && dictionary.Count == 0)
            {
                return;
            }

            // Writes genericType as Dictionary or SortedList plus both argument keys;
            // DeserializeObject uses genericType to choose the concrete dictionary type.
            Writer.WriteStartElement(XmlConvert.EncodeName(name));
            Writer.WriteAttributeString("genericType", genericType);
            Writer.WriteAttributeString("genericArgument1", XmlConvert.EncodeName(GetSerializationMapKeyOrDefault(types[0])));
            Writer.WriteAttributeString("genericArgument2", XmlConvert.EncodeName(GetSerializationMapKeyOrDefault(types[1])));
            Type plist = typeof(List<>);
            // The key type is re-resolved from its own map key or full name through SafeGetType,
            // so writing a dictionary already requires that name to be loadable and allowed, or an
            // exception is thrown mid-document.
            Type[] subTypes = { SafeGetType(GetSerializationMapKeyOrDefault(types[0])) };
            var keys = plist.MakeGenericType(subTypes).CreateInstance() as IList;
            if (keys == null)
            {
                return;
            }
            // Keys and values are copied into separate lists and paired back by index when read.
            // This relies on Keys and Values of Dictionary and SortedList enumerating in the same
            // order, so {a:1, b:2} becomes keys [a, b] and values [1, 2].
            foreach (object key in dictionary.Keys)
            {
                keys.Add(key);
            }
            // Passing no default means even an empty key list is written, so the reader always
            // finds both child lists.
            SerializeList(keys, null, "keys");

            Type plist1 = typeof(List<>);
            Type[] subTypes1 = { SafeGetType(GetSerializationMapKeyOrDefault(types[1])) };
            var values = plist1.MakeGenericType(subTypes1).CreateInstance() as IList;
            if (values == null)
            {
                return;
            }
            foreach (object value in dictionary.Values)
            {
                values.Add(value);
            }
            SerializeList(values, null, "values");
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Serialize a string Collection
        /// </summary>
        /// <param name="list"></param>
        /// <param name="name"></param>
        private void SerializeStringCollection(StringCollection list, string name)
        {
            // Every entry is written as a string element with a value attribute;
            // DeserializeStringCollection reads exactly that shape back. A null entry is written
            // with an empty value.
            Writer.WriteStartElement(name);
            string objType = XmlConvert.EncodeNmToken(list.GetType().FullName);
            Writer.WriteAttributeString("objectType", objType);
            for (int i = 0; i < list.Count; i++)
            {
                Writer.WriteStartElement("string");
                Writer.WriteAttributeString("value", list[i]);
                Writer.WriteEndElement();
            }
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Adds attributes to the element SerializeArray has just opened. The array claims
        /// objectType System.String, holds its bytes as Base64 in objectValue (for example {1, 2,
        /// 3} gives "AQID"), and carries isBase64ByteArray, which DeserializeArray and the string
        /// branch of DeserializeObject check.
        /// </summary>
        private void SerializeByteArray(byte[] array)
        {
            Writer.WriteAttributeString("objectType", "System.String");
            Writer.WriteAttributeString("objectValue", Convert.ToBase64String(array));
            Writer.WriteAttributeString("isBase64ByteArray", "true");
        }
        /// <summary>
        /// Serializes an Array
        /// </summary>
        /// <param name="array">Array</param>
        /// <param name="name">Name of the Array</param>
        private void SerializeArray(Array array, string name)
        {
            Writer.WriteStartElement(name);
            // byte[] is matched by exact type, so the Base64 form is used only for byte arrays and
            // never for other element types.
            if (array.GetType() == typeof(byte[]))
            {
                SerializeByteArray((byte[])array);
                Writer.WriteEndElement();
                return;
            }
            // objectType uses the element type's map key plus "[]" when the element type has a
            // SerializationMapAttribute, or else the array's full name, for example
            // System.Int32[].
            string objType = XmlConvert.EncodeNmToken(GetArraySerializationMapKeyOrDefault(array.GetType()));
            Writer.WriteAttributeString("objectType", objType);
            // length lets DeserializeArray size the array before reading any child.
            Writer.WriteAttributeString("length", array.Length.ToString());
            for (int i = 0; i < array.Length; i++)
            {
                object ob = array.GetValue(i);
                // Null elements are skipped, but each written child is named index_i so the reader
                // can put later items in their slots; {a, null, c} writes index_0 and index_2 and
                // leaves slot 1 at its default on reading.
                if (ob != null)
                {
                    SerializeObject(ob, null, $"index_{i}");
                }
            }
            Writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a complete document: standalone declaration, one root element from the
        /// three-argument overload, document end and a flush. With a null object only the
        /// declaration is produced.
        /// </summary>
        protected void SerializeObject(object o)
        {
            Writer.WriteStartDocument(true);
            SerializeObject(o, null, null);
            Writer.WriteEndDocument();
            Writer.Flush();
        }

        /// <summary>
        /// name is the element name; when null or empty, a name derived from the type is used,
        /// which the reader then treats as the type of the root or list item. defaultValue is used
        /// only by the list and dictionary branches to drop empty collections.
        /// </summary>
        protected void SerializeObject(object o, object defaultValue, string name)
        {
            // A null object writes no element, so a null member is read back as whatever the
            // owning object's constructor left there.
            if (o == null) { return; }
            Type type = o.GetType();
            TypeCode typeCode = Type.GetTypeCode(type);
            // Scalars: primitives, string, decimal, DateTime, enums and DBNull all use the same
            // one-element layout with objectType and objectValue.
            if (type.IsPrimitive || typeCode == TypeCode.String || typeCode == TypeCode.Decimal || typeCode == TypeCode.DateTime || type.IsEnum || type == typeof(DBNull))
            {
                // The type key comes from a SerializationMapAttribute or else the full name, so an
                // int written without a name becomes the element System.Int32 with objectType
                // System.Int32.
                string key = GetSerializationMapKeyOrDefault(type);
                if (string.IsNullOrEmpty(name)) { name = key; }
                string encodedName = XmlConvert.EncodeNmToken(name);
                Writer.WriteStartElement(encodedName);
                string objType = XmlConvert.EncodeNmToken(key);
                Writer.WriteAttributeString("objectType", objType);
                string xmlValue = GetXMLValueFromGenericTypeObject(o, type, typeCode, name);
                Writer.WriteAttributeString("objectValue", xmlValue);
                Writer.WriteEndElement();
                DebugFlushStream();
            }
            else if (type == typeof(ArrayList))
            {
                if (string.IsNullOrEmpty(name)) { name = "ArrayList"; }
                SerializeArrayList((ArrayList)o, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (string.IsNullOrEmpty(name)) { name = "List"; }
                SerializeList(o, defaultValue, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (type == typeof(StringCollection))
            {
                if (string.IsNullOrEmpty(name)) { name = "StringCollection"; }
                SerializeStringCollection((StringCollection)o, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>.KeyCollection) && type.GetGenericTypeDefinition() != typeof(Dictionary<,>.ValueCollection))
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    if (string.IsNullOrEmpty(name)) { name = "Dictionary"; }
                    // The name is not encoded here because SerializeIDictionary applies
                    // XmlConvert.EncodeName itself.
                    SerializeIDictionary(o, defaultValue, name, "Dictionary");
                    DebugFlushStream();
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(SortedList<,>))
                {
                    if (string.IsNullOrEmpty(name)) { name = "SortedList"; }
                    SerializeIDictionary(o, defaultValue, name, "SortedList");
                    DebugFlushStream();
                }
                else if (type.IsArray)
                {
                    Array array = (Array)o;
                    if (string.IsNullOrEmpty(name))
                    {
                        name = GetArraySerializationMapKeyOrDefault(type);
                    }

                    name = XmlConvert.EncodeNmToken(name);
                    // An empty array as the very first element only opens the element;
                    // WriteEndDocument in the one-argument overload closes it. The result has no
                    // objectType or length attribute, so DeserializeArray sees length 0.
                    if (Writer.WriteState == WriteState.Prolog && array.Length == 0)
                    {
                        Writer.WriteStartElement(name);
                    }
                    else
                    {
                        SerializeArray(array, name);
                    }
                    DebugFlushStream();
                }
                else
                {
                    // Plain objects: the element carries objectType, then SerializeMembers writes
                    // the value fields as attributes before any child element, which XmlWriter
                    // requires because attributes cannot follow content.
                    string key = GetSerializationMapKeyOrDefault(type);
                    if (string.IsNullOrEmpty(name)) { name = key; }

                    string encodedName = XmlConvert.EncodeNmToken(name);
                    Writer.WriteStartElement(encodedName);
                    string objType = XmlConvert.EncodeNmToken(key);
                    Writer.WriteAttributeString("objectType", objType);
                    SerializeMembers(o);
                    Writer.WriteEndElement();
                    DebugFlushStream();
                }
            }
            DebugFlushStream();
        }

        /// <summary>
        /// Serializes the object attribute fields
        /// </summary>
        /// <param name="fields">array of fields</param>
        /// <param name="defaultValues">array of default values</param>
        /// <param name="o">object</param>
        private void SerializeFields(FieldInfo[] fields, object[] defaultValues, object o)
        {
            // An object whose type is System.Object itself has no base type and so no fields to
            // write.
            if (o.GetType().BaseType == null) { return; }
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo info = fields[i];
                Type fieldType = info.FieldType;
                TypeCode typeCode = Type.GetTypeCode(fieldType);
                // Value types, strings and enums go to attributes here; class-typed fields are
                // left to SerializeClasses. Fields of interface type match neither this test nor
                // the one in SerializeClasses, so they are never written.
                if (fieldType.IsClass == false && fieldType.IsInterface == false || typeCode == TypeCode.String || fieldType.IsEnum)
                {
                    // native value
                    object value = info.GetValue(o);
                    object defaultValue = defaultValues[i];
                    // Values equal to the cached default are skipped: an int field holding 0
                    // writes nothing, and a DateTime field writes only when it differs from
                    // DateTime.MinValue. Null strings and null nullables are skipped as well.
                    if (value != null && !value.Equals(defaultValue))
                    {
                        string xmlValue = GetXMLValueFromGenericTypeObject(value, fieldType, typeCode, info.Name);
                        if (xmlValue != null)
                        {
                            // Field names are encoded as name tokens, so a backing field such as
                            // <Count>k__BackingField becomes _x003C_Count_x003E_k__BackingField,
                            // and DecodeName in DeserializeFields reverses it.
                            string encodedName = XmlConvert.EncodeNmToken(info.Name);
                            Writer.WriteAttributeString(encodedName, xmlValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the object class fields
        /// </summary>
        /// <param name="fields">array of fields</param>
        /// <param name="defaultValues">array of default values</param>
        /// <param name="o">object</param>
        private void SerializeClasses(FieldInfo[] fields, object[] defaultValues, object o)
        {
            // Runs after SerializeFields, so child elements follow every attribute of the element
            // opened by SerializeObject.
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo info = fields[i];
                // Selects class-typed fields other than string, including fields declared as
                // object. The BaseType test can only be true for a plain System.Object instance,
                // whose field list is empty.
                if (!info.IsNotSerialized && info.FieldType.IsClass && info.FieldType != typeof(string) || o.GetType().BaseType == null)
                {
                    // object
                    if (info.GetValue(o) != null)
                    {
                        // The field's default is passed on so that an empty list or dictionary
                        // whose constructor also leaves it empty is omitted, and the field name
                        // becomes the child element name that DeserializeObject maps back to the
                        // member.
                        SerializeObject(info.GetValue(o), defaultValues[i], info.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the attribute fields and class fields of an object
        /// </summary>
        /// <param name="o">object</param>
        protected virtual void SerializeMembers(object o)
        {
            // One cached lookup supplies both passes, so field index i matches default index i in
            // each.
            Type type = o.GetType();
            // Get class fields
            FieldInfo[] fields;
            object[] defaultValues;
            GetTypeFieldsAndValues(type, out fields, out defaultValues);
            // serialize attribute fields
            SerializeFields(fields, defaultValues, o);
            DebugFlushStream();
            // serialize class fields
            SerializeClasses(fields, defaultValues, o);
            DebugFlushStream();
        }

        /// <summary>
        /// Only an attribute declared directly on the type counts (inherit false). Otherwise the
        /// full name is used, which for a closed generic embeds assembly-qualified argument names
        /// that Type.GetType can resolve again.
        /// </summary>
        private string GetSerializationMapKeyOrDefault(Type type)
        {
            var serializationMapKey = type.GetCustomAttribute<SerializationMapAttribute>(false);
            return serializationMapKey != null ? serializationMapKey.Key : type.FullName;
        }

        /// <summary>
        /// The attribute is looked up on the element type; when it is missing, the array's own full
        /// name is used, for example MyApp.Item[].
        /// </summary>
        private string GetArraySerializationMapKeyOrDefault(Type arrayType)
        {

            var serializationMapKey = arrayType.GetElementType().GetCustomAttribute<SerializationMapAttribute>(false);
            return serializationMapKey != null ? serializationMapKey.Key + "[]" : arrayType.FullName;
        }

        /// <summary>
        /// The body is empty, so each call in this class has no effect, and because the method is
        /// not virtual a derived class cannot give it one.
        /// </summary>
        protected void DebugFlushStream()
        {
        }

        #endregion

        #region Abstract
        /// <summary>
        /// The public entry points are left to derived classes; the protected
        /// SerializeObject(object) and DeserializeObject(out) here are the matching building blocks
        /// and need Writer or Reader to hold the stream first.
        /// </summary>
        public abstract void Serialize(XmlWriter xmlWriter, object obj);
        public abstract bool CanDeserialize(XmlReader xmlReader);
        public abstract T Deserialize<T>(XmlReader xmlReader, out DeserializationResult info);
        #endregion

        #region Deserialization
        /// <summary>
        /// info starts as OK, and nested readers OR their flags into it, so one result can report
        /// several problems at once.
        /// </summary>
        protected object DeserializeObject(out DeserializationResult info)
        {
            info = DeserializationResult.OK;
            // The root element's decoded name is taken as the type name, for example System.Int32
            // gives int, and must pass SafeGetType before anything is built.
            return DeserializeObject(SafeGetType(GetNextElement()), ref info);
        }

        private string GetNextElement()
        {
            // Skips the declaration, whitespace and any other non-element nodes until the reader
            // rests on the next element.
            while (Reader.NodeType != XmlNodeType.Element)
            {
                Reader.Read();
            }
            return XmlConvert.DecodeName(Reader.Name);
        }

        /// <summary>
        /// Builds an object from the name, type and value attributes. An instance is created only
        /// when a name attribute is present and the shared cache holds a type under the fixed key;
        /// that type is constructed with the name and the converted value. In every other case the
        /// result is null.
        /// </summary>
        private object DeserializeNonStandardField()
        {
            string nameNonStandard = null;
            string typeNonStandard = "";
            string valueNonStandard = "";
            int myDepth = Reader.Depth;
            // Unknown attribute names are ignored, and a missing type or value attribute stays an
            // empty string, which StringToObject turns into null.
            while (Reader.MoveToNextAttribute())
            {
                switch (Reader.Name)
                {
                    case "name":
                        nameNonStandard = Reader.Value;
                        break;
                    case "type":
                        typeNonStandard = Reader.Value;
                        break;
                    case "value":
                        valueNonStandard = Reader.Value;
                        break;
                }
            }

            // Search for correct handler
            object denormalizedObject = null; 

            Type nonStandardType;
            if (nameNonStandard != null &&
                _cache.TryGetValue("NonStandardField-fe555308-bcec-4dad-bd9d-2c400df601e9", out nonStandardType))
            {
                // Activator picks a constructor that accepts two arguments of these runtime types;
                // a failing constructor propagates out of the surrounding list or ArrayList read.
                denormalizedObject =
                    Activator.CreateInstance(nonStandardType, nameNonStandard, this.StringToObject(typeNonStandard, valueNonStandard));
            }

            // Reads on until the reader is no deeper than this element, so the caller's loop
            // resumes after it.
            while (Reader.Depth > myDepth)
            {
                Reader.Read();
            }
            return denormalizedObject;
        }

        /// <summary>
        /// Deserializes an ArrayList
        /// </summary>
        /// <param name="list">ArrayList</param>
        private void DeserializeArrayList(ArrayList list, ref DeserializationResult info)
        {
            // Reads child elements until the reader returns to the container's depth. Each child
            // becomes one item, so the order is kept.
            int myDepth = Reader.Depth;
            do
            {
                Reader.Read();
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    // "IList" is the fixed name SerializeArrayList gives nested List<T> items; the
                    // element type comes from genericArgument and is checked by SafeGetType.
                    if (Reader.Name == "IList")
                    {
                        string genericArgument = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument"));
                        Type plist = typeof(List<>);
                        Type[] subTypes = { SafeGetType(genericArgument) };
                        IList newList = (IList)plist.MakeGenericType(subTypes).CreateInstance();
                        DeserializeList(newList, ref info);
                        list.Add(newList);
                    }
                    else if (Reader.Name == "NonStandardField")
                    {
                        // Unlike DeserializeList, a null result is not added here.
                        object nonStandardObject = DeserializeNonStandardField();
                        if (nonStandardObject != null)
                        {
                            list.Add(nonStandardObject);
                        }
                    }
                    else
                    {
                        // Any other child name is taken as the item's type, as written by
                        // SerializeObject with a null name.
                        string name = XmlConvert.DecodeName(Reader.Name);
                        list.Add(DeserializeObject(SafeGetType(name), ref info));
                    }
                }
            } while (Reader.Depth > myDepth);
        }

        /// <summary>
        /// Deserializes an IDictionary (Dictionary or SortedList)
        /// </summary>
        /// <param name="dictionary">IDictionary</param>
        private void DeserializeDictionary(IDictionary dictionary, ref DeserializationResult info)
        {
            // Collects the "keys" and "values" child lists written by SerializeIDictionary; other
            // child elements are read past and ignored.
            int myDepth = Reader.Depth;
            IList keyList = null;
            IList valuesList = null;

            do
            {
                Reader.Read();
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    if (Reader.Name == "keys")
                    {
                        string genericArgument = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument"));
                        Type plist = typeof(List<>);
                        Type[] subTypes = { SafeGetType(genericArgument) };
                        keyList = plist.MakeGenericType(subTypes).CreateInstance() as IList;
                        DeserializeList(keyList, ref info);
                    }
                    else if (Reader.Name == "values")
                    {
                        string genericArgument = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument"));
                        Type plist = typeof(List<>);
                        Type[] subTypes = { SafeGetType(genericArgument) };
                        valuesList = plist.MakeGenericType(subTypes).CreateInstance() as IList;
                        DeserializeList(valuesList, ref info);
                    }
                }
            } while (Reader.Depth > myDepth);

            // Both lists must exist and have equal counts; keys [a, b] with values [1, 2] give a=1
            // and b=2. Otherwise DictionaryError is flagged and the dictionary stays empty.
            if (keyList != null && valuesList != null && keyList.Count == valuesList.Count)
            {
                for (int i = 0; i < keyList.Count; i++)
                {
                    // The indexer overwrites, so a repeated key keeps the value of its last
                    // occurrence.
                    dictionary[keyList[i]] = valuesList[i];
                }
            }
            else
            {
                info |= DeserializationResult.DictionaryError;
                Trace.Trc("Error: Cannot deserialize dictionary {0} of type {1}", Reader.Name, dictionary.GetType().FullName);
            }
        }

        /// <summary>
        /// Deserializes a List or IList
        /// </summary>
        /// <param name="list">List</param>
        private void DeserializeList(IList list, ref DeserializationResult info)
        {
            // Mirrors SerializeList's item encoding: NonStandardField children become null or a
            // handler object, string elements give their value attribute, and any other name is
            // resolved as the item type.
            int myDepth = Reader.Depth;
            do
            {
                Reader.Read();
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    if (Reader.Name == "NonStandardField")
                    {
                        // Added even when null, so null entries written by SerializeList keep
                        // their positions.
                        list.Add(DeserializeNonStandardField());
                    }
                    else if (Reader.Name == "string")
                    {
                        var value = Reader.GetAttribute("value");
                        list.Add(value);
                    }
                    else
                    {                        
                        string name = XmlConvert.DecodeName(Reader.Name);
                        list.Add(DeserializeObject(SafeGetType(name), ref info));
                    }
                }
            } while (Reader.Depth > myDepth);
        }

        /// <summary>
        /// Deserializes a string Collection
        /// </summary>
        /// <param name="list">StringCollection</param>
        private void DeserializeStringCollection(StringCollection list)
        {
            // Only string elements are taken, each contributing its value attribute; other
            // children are read past.
            int myDepth = Reader.Depth;
            do
            {
                Reader.Read();
                if (Reader.NodeType == XmlNodeType.Element && Reader.Name == "string")
                {
                    string value = Reader.GetAttribute("value");
                    list.Add(value);
                }
            } while (Reader.Depth > myDepth);
        }

        /// <summary>
        /// Deserializes an Array
        /// </summary>
        /// <param name="type">Array type</param>
        /// <returns>Array</returns>
        private Array DeserializeArray(Type type, ref DeserializationResult info)
        {
            // The Base64 form returns a byte[] no matter which element type was requested.
            if (Reader.GetAttribute("isBase64ByteArray") == "true")
            {
                return Convert.FromBase64String(Reader.GetAttribute("objectValue"));
            }
            // The length defaults to 0 when the attribute is missing, as with an empty root array.
            int length = 0;
            int myDepth = Reader.Depth;
            while (Reader.MoveToNextAttribute())
            {
                if (Reader.Name == "length")
                {
                    length = XmlConvert.ToInt32(Reader.Value);
                }
            }
            // The array is allocated up front with the declared length, so slots without a child
            // keep the element type's default.
            Array array = Array.CreateInstance(type, length);
            int arrayPlace = 0;
            // Stops once the expected number of slots is filled or the reader leaves the array
            // element.
            do
            {
                Reader.Read();
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    int index;
                    // An index_N name moves the write position to N, and other names fill
                    // sequentially; after index_0 and index_2, slot 1 is never written.
                    if (Reader.Name.StartsWith("index_", StringComparison.Ordinal) && int.TryParse(Reader.Name.Substring(6), out index))
                    {
                        arrayPlace = index;
                    }
                    // Each child is read as the array's element type, not by its element name. For
                    // an object[] this still gives the stored type, because DeserializeObject
                    // replaces object with the child's objectType.
                    array.SetValue(DeserializeObject(type, ref info), arrayPlace);
                    arrayPlace++;
                }
            } while (Reader.Depth > myDepth && arrayPlace < length);
            return array;
        }

        /// <summary>
        /// Deserializes an object
        /// </summary>
        /// <returns>Deserialized object</returns>
        private object DeserializeObject(Type type, ref DeserializationResult info)
        {
            // Decides the layout from the element's first attribute and builds the value, then
            // reads child elements as members of it until the depth returns to where the element
            // started.
            int myDepth = Reader.Depth;
            object newObject;
            // A placeholder value is chosen first: an empty string for string, DBNull.Value for
            // DBNull, a new instance for everything else. Arrays are read completely by
            // DeserializeArray and returned at once.
            if (type == typeof(string))
            {
                newObject = "";
            }
            else if (type == typeof(DBNull))
            {
                newObject = DBNull.Value;
            }
            else if (type.IsArray)
            {
                newObject = DeserializeArray(type.GetElementType(), ref info);
                return newObject;
            }
            else
            {
                newObject = type.CreateInstance();
            }

            // Only the name of the first attribute is checked, so these branches depend on the
            // writer putting objectType or genericType first. With no attributes the reader stays
            // on the element, and its own name is compared.
            Reader.MoveToFirstAttribute();
            if (Reader.Name == "objectType")
            {
                // Only a declared type of object is replaced by the document's objectType; a field
                // declared as Base whose XML names Derived is still built as Base.
                if (type == typeof(object))
                {
                    type = SafeGetType(XmlConvert.DecodeName(Reader.Value));
                }
                if (type != null)
                {
                    TypeCode typeCode = Type.GetTypeCode(type);
                    // Scalars are rebuilt from the objectValue attribute.
                    if (type.IsPrimitive || typeCode == TypeCode.Decimal || typeCode == TypeCode.DateTime || type.IsEnum || type == typeof(DBNull))
                    {
                        newObject = this.GetGenericTypeObjectFromXMLValue(Reader.GetAttribute("objectValue"), type);
                    }
                    else if (typeCode == TypeCode.String)
                    {
                        newObject = this.GetGenericTypeObjectFromXMLValue(Reader.GetAttribute("objectValue"), type);
                        // A byte[] written by SerializeByteArray and read into an object-typed
                        // slot arrives here as a string type and is decoded back to bytes.
                        if (Reader.GetAttribute("isBase64ByteArray") == "true")
                        {
                            return Convert.FromBase64String(newObject.ToString());
                        }
                    }
                    else if (type == typeof(DBNull))
                    {
                        newObject = DBNull.Value;
                    }
                    else if (type.IsArray)
                    {
                        // Moving back to the element lets DeserializeArray read length from the
                        // start and measure depth from the element, not from an attribute.
                        Reader.MoveToElement();
                        newObject = DeserializeArray(type.GetElementType(), ref info);
                    }
                    else if (type == typeof(StringCollection))
                    {
                        // A StringCollection reached through objectType is filled through IList,
                        // using the same item rules as a List.
                        Reader.MoveToElement();
                        IList list = type.CreateInstance() as IList;
                        newObject = list;
                        DeserializeList(list, ref info);
                    }
                    else if (type == typeof(ArrayList))
                    {
                        Reader.MoveToElement();
                        ArrayList arry = type.CreateInstance() as ArrayList;
                        newObject = arry;
                        DeserializeArrayList(arry, ref info);
                    }
                    else
                    {
                        // A fresh instance of the type replaces the placeholder. Because the
                        // reader still sits on objectType, DeserializeFields continues with the
                        // attributes after it, so objectType itself is never taken for a field.
                        newObject = type.CreateInstance();
                        DeserializeFields(newObject, ref info);
                    }
                }
            }
            else if (Reader.Name == "genericType")
            {
                // GetAttribute works from the current attribute, but the reader is moved back to
                // the element before genericArgument is read.
                if (Reader.GetAttribute("genericType") == "List")
                {
                    Reader.MoveToElement();
                    string genericArgument = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument"));
                    Type plist = typeof(List<>);
                    Type[] subTypes = { SafeGetType(genericArgument) };
                    IList list = plist.MakeGenericType(subTypes).CreateInstance() as IList;
                    newObject = list;
                    DeserializeList(list, ref info);
                }
                else if (Reader.GetAttribute("genericType") == "Dictionary")
                {
                    Reader.MoveToElement();
                    string genericArgument1 = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument1"));
                    string genericArgument2 = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument2"));
                    Type pdictionary = typeof(Dictionary<,>);
                    Type[] subTypes = { SafeGetType(genericArgument1), SafeGetType(genericArgument2) };
                    IDictionary dictionary = pdictionary.MakeGenericType(subTypes).CreateInstance() as IDictionary;
                    newObject = dictionary;
                    // More than the three dictionary attributes means extra fields were written on
                    // the element. The reader is placed on genericArgument2 so DeserializeFields
                    // starts with the attributes that follow, and child elements are then handled
                    // by the member loop below. Otherwise the keys and values children are read.
                    if (Reader.AttributeCount > 3)
                    {
                        Reader.MoveToAttribute("genericArgument2");
                        DeserializeFields(newObject, ref info);
                    }
                    else
                    {
                        DeserializeDictionary(dictionary, ref info);
                    }
                }
                else if (Reader.GetAttribute("genericType") == "SortedList")
                {
                    Reader.MoveToElement();
                    string genericArgument1 = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument1"));
                    string genericArgument2 = XmlConvert.DecodeName(Reader.GetAttribute("genericArgument2"));
                    Type pdictionary = typeof(SortedList<,>);
                    Type[] subTypes = { SafeGetType(genericArgument1), SafeGetType(genericArgument2) };
                    IDictionary dictionary = pdictionary.MakeGenericType(subTypes).CreateInstance() as IDictionary;
                    newObject = dictionary;
                    if (Reader.AttributeCount > 3)
                    {
                        Reader.MoveToAttribute("genericArgument2");
                        DeserializeFields(newObject, ref info);
                    }
                    else
                    {
                        DeserializeDictionary(dictionary, ref info);
                    }
                }
            }
            else if (Reader.Name == "StringCollection")
            {
                // These two branches match only when the reader is still on an element of that
                // name, which happens when the element has no attributes.
                Reader.MoveToElement();
                IList list = typeof(StringCollection).CreateInstance() as IList;
                newObject = list;
                DeserializeList(list, ref info);
            }
            else if (Reader.Name == "ArrayList")
            {
                Reader.MoveToElement();
                ArrayList arry = typeof(ArrayList).CreateInstance() as ArrayList;
                newObject = arry;
                DeserializeArrayList(arry, ref info);
            }
            else
            {
                // Without a recognised first attribute, every attribute is treated as a field, and
                // Read then steps into the element's content.
                Reader.MoveToElement();
                DeserializeFields(newObject, ref info);
                Reader.Read();
            }
            // Each child element is a member of newObject, named by its decoded element name. How
            // it is read depends on the member's declared type.
            do
            {
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    string name = XmlConvert.DecodeName(Reader.Name);
                    // The default GetCustomMemberInfo wraps a field lookup, so only fields can be
                    // found unless a derived class overrides it.
                    CustomMemberInfos.ICustomMemberInfo memberInfo = GetCustomMemberInfo(newObject, name);
                    TypeCode typeCode = TypeCode.Empty;
                    Type objectMemberInfoType = typeof(DBNull);
                    if (memberInfo.MemberInfo != null)
                    {
                        objectMemberInfoType = memberInfo.Type;
                        typeCode = Type.GetTypeCode(objectMemberInfoType);
                    }

                    object objectMemberInfoValue = null;
                    // An unknown child name flags MissingField and is traced; reading then goes on
                    // without throwing.
                    if (memberInfo == null || memberInfo.MemberInfo == null)
                    {
                        info |= DeserializationResult.MissingField;
                        Trace.Trc("Error: Cannot deserialize field {0} of object {1}", Reader.Name, newObject.GetType().FullName);
                    }
                    else if (objectMemberInfoType.IsPrimitive || typeCode == TypeCode.Decimal || typeCode == TypeCode.DateTime || objectMemberInfoType.IsEnum || objectMemberInfoType == typeof(DBNull))
                    {
                        // Scalar members in this branch are read from the element's text content,
                        // such as 5 in <Count>5</Count>, not from attributes.
                        memberInfo.SetValue(newObject, this.GetGenericTypeObjectFromXMLValue(Reader.ReadElementContentAsString(), objectMemberInfoType));
                    }
                    else if (typeCode == TypeCode.String)
                    {
                        objectMemberInfoValue = GetGenericTypeObjectFromXMLValue(Reader.ReadElementContentAsString(), objectMemberInfoType);
                        if (Reader.GetAttribute("isBase64ByteArray") == "true")
                        {
                            objectMemberInfoValue = Convert.FromBase64String(objectMemberInfoValue.ToString());
                        }
                        memberInfo.SetValue(newObject, objectMemberInfoValue);
                    }
                    else if (objectMemberInfoType.IsArray)
                    {
                        memberInfo.SetValue(newObject, DeserializeArray(objectMemberInfoType.GetElementType(), ref info));
                    }
                    else if (objectMemberInfoType == typeof(ArrayList))
                    {
                        // An existing ArrayList is reused and appended to, and one is created only
                        // when the field is null, so items set by the constructor stay in front.
                        ArrayList list = (ArrayList)memberInfo.GetValue(newObject);
                        if (list == null)
                        {
                            list = new ArrayList();
                            memberInfo.SetValue(newObject, list);
                        }
                        DeserializeArrayList(list, ref info);
                    }
                    else if (objectMemberInfoType.IsGenericType && objectMemberInfoType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // Lists go through the full object reader because their layout is
                        // recognised by the genericType attribute.
                        memberInfo.SetValue(newObject, DeserializeObject(objectMemberInfoType, ref info));
                    }
                    else if (memberInfo.Type == typeof(StringCollection))
                    {
                        // As with ArrayList, an existing collection is appended to and a new one
                        // is created only when the field is null.
                        StringCollection list = (StringCollection)memberInfo.GetValue(newObject);
                        if (list == null)
                        {
                            list = new StringCollection();
                            memberInfo.SetValue(newObject, list);
                        }
                        DeserializeStringCollection(list);
                    }
                    else
                    {
                        // Any other member is read with its declared type. If assigning it fails,
                        // for example because the type of the stored value has changed, converters
                        // named by FieldOldTypeConverterAttribute on the member are tried next.
                        object value = DeserializeObject(memberInfo.Type, ref info);
                        try
                        {
                            memberInfo.SetValue(newObject, value);
                        }
                        catch
                        {
                            // The converters are tried in attribute order, and the first whose
                            // CanConvertFrom accepts the value's runtime type supplies the stored
                            // value. Errors inside a converter are swallowed so the next one can
                            // be tried.
                            bool converted = false;
                            foreach (FieldOldTypeConverterAttribute attribute in Attribute.GetCustomAttributes(memberInfo.MemberInfo, typeof(FieldOldTypeConverterAttribute), true))
                            {
                                try
                                {
                                    TypeConverter converter = (TypeConverter)attribute.ConverterType.CreateInstance();
                                    if (converter.CanConvertFrom(value.GetType()))
                                    {
                                        memberInfo.SetValue(newObject, converter.ConvertFrom(value));
                                        converted = true;
                                        break;
                                    }
                                }
                                catch
                                {
                                    // We cant convert
                                }
                            }

                            if (!converted) // if there was no custom converter able to convert the type, rethrow the exception
                            {
                                throw;
                            }
                        }
                    }
                }
                // Advances only while still inside the element; the loop ends on the element's
                // closing tag or after it, leaving the caller's reader just past this element.
                if (Reader.Depth > myDepth)
                {
                    Reader.Read();
                }
            } while (Reader.Depth > myDepth);
            return newObject;
        }

        /// <summary>
        /// Converts a XML value to it's equivalent generic type object (base native types)
        /// </summary>
        /// <param name="xmlValue">xmlValue value</param>
        /// <param name="fieldType">fieldType field type</param>
        /// <returns>Generic object</returns>
        protected object GetGenericTypeObjectFromXMLValue(string xmlValue, Type fieldType)
        {
            // Parses attribute or element text into the given type, undoing
            // GetXMLValueFromGenericTypeObject. Conversion errors propagate as FormatException,
            // OverflowException or ArgumentException, and DeserializeFields treats them
            // differently.
            object o = null;
            if (fieldType.IsEnum)
            {
                // Parsing ignores case and also accepts numeric text, so both "red" and "2" work
                // for an enum.
                o = Enum.Parse(fieldType, xmlValue, true);
            }
            else if (fieldType.IsGenericType && fieldType.Name.StartsWith("Nullable"))
            {
                // For nullables, the type's extreme values are read as null: an int? holding
                // "2147483647" or a DateTime? equal to DateTime.MinValue or MaxValue comes back
                // null. Unsigned types and byte use only MaxValue, because their minimum is zero.
                if (fieldType == typeof(DateTime?))
                {
                    DateTime value = SerializationHelper.StringToDate(xmlValue);
                    if (value != DateTime.MinValue && value != DateTime.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(int?))
                {
                    int value = XmlConvert.ToInt32(xmlValue);
                    if (value != int.MinValue && value != int.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(short?))
                {
                    short value = XmlConvert.ToInt16(xmlValue);
                    if (value != short.MinValue && value != short.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(ushort?))
                {
                    ushort value = XmlConvert.ToUInt16(xmlValue);
                    if (value != ushort.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(bool?))
                {
                    // A bool? has no such sentinel, so text never produces a null bool?.
                    o = XmlConvert.ToBoolean(xmlValue);
                }
                else if (fieldType == typeof(float?))
                {
                    float value = XmlConvert.ToSingle(xmlValue);
                    if (value != float.MinValue && value != float.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(double?))
                {
                    double value = XmlConvert.ToDouble(xmlValue);
                    if (value != double.MinValue && value != double.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(decimal?))
                {
                    decimal value = XmlConvert.ToDecimal(xmlValue);
                    if (value != decimal.MinValue && value != decimal.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(long?))
                {
                    long value = XmlConvert.ToInt64(xmlValue);
                    if (value != long.MinValue && value != long.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(uint?))
                {
                    uint value = XmlConvert.ToUInt32(xmlValue);
                    if (value != uint.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(ulong?))
                {
                    ulong value = XmlConvert.ToUInt64(xmlValue);
                    if (value != ulong.MaxValue)
                    {
                        o = value;
                    }
                }
                else if (fieldType == typeof(byte?))
                {
                    byte value = XmlConvert.ToByte(xmlValue);
                    if (value != byte.MaxValue)
                    {
                        o = value;
                    }
                }
                else
                {
                    // The same nullables that the writer rejects, such as char?, sbyte? and
                    // nullable enums, are rejected here too.
                    throw new ApplicationException(string.Format("Deserialization error: Invalid type of Nullable object {0}", fieldType.FullName));
                }
            }
            else
            {
                // The type code switch mirrors the writer's, and a null xmlValue stays null only
                // in the String case; the numeric conversions throw on it.
                switch (Type.GetTypeCode(fieldType))
                {
                    case TypeCode.String:
                        o = xmlValue;
                        break;
                    case TypeCode.Int16:
                        o = XmlConvert.ToInt16(xmlValue);
                        break;
                    case TypeCode.Int32:
                        o = XmlConvert.ToInt32(xmlValue);
                        break;
                    case TypeCode.Single:
                        o = XmlConvert.ToSingle(xmlValue);
                        break;
                    case TypeCode.Boolean:
                        o = XmlConvert.ToBoolean(xmlValue);
                        break;
                    case TypeCode.Double:
                        o = XmlConvert.ToDouble(xmlValue);
                        break;
                    case TypeCode.Decimal:
                        o = XmlConvert.ToDecimal(xmlValue);
                        break;
                    case TypeCode.DateTime:
                        o = SerializationHelper.StringToDate(xmlValue);
                        break;
                    case TypeCode.Int64:
                        o = XmlConvert.ToInt64(xmlValue);
                        break;
                    case TypeCode.UInt32:
                        o = XmlConvert.ToUInt32(xmlValue);
                        break;
                    case TypeCode.UInt64:
                        o = XmlConvert.ToUInt64(xmlValue);
                        break;
                    case TypeCode.UInt16:
                        o = XmlConvert.ToUInt16(xmlValue);
                        break;
                    case TypeCode.SByte:
                        o = XmlConvert.ToSByte(xmlValue);
                        break;
                    case TypeCode.Char:
                        o = XmlConvert.ToChar(xmlValue);
                        break;
                    case TypeCode.Byte:
                        o = XmlConvert.ToByte(xmlValue);
                        break;
                    case TypeCode.DBNull:
                        // The text is ignored; any DBNull value reads back as DBNull.Value.
                        o = DBNull.Value;
                        break;
                    default:
                        // Type code Object and other unlisted codes cannot be read from text.
                        throw new ApplicationException("Deserialization error: Invalid type of field " + fieldType.FullName);
                }
            }
            return o;
        }

        /// <summary>
        /// Get needed objects type informations (fields and default values)
        /// </summary>
        /// <param name="type">serialized object type</param>
        /// <param name="fields">type fields</param>
        /// <param name="defaultValues">type default values</param>
        private void GetTypeFieldsAndValues(Type type, out FieldInfo[] fields, out object[] defaultValues)
        {
            // Builds and caches the ordered field list and the matching default values for a type.
            // Reading calls it too, through GetFieldInfo, so a default instance of each type is
            // created even when it is only being deserialized.
            if (!typeFields.TryGetValue(type, out fields))
            {
                List<FieldInfo> fieldInfoList = new List<FieldInfo>();
                Type baseType = type;
                do
                {
                    // GetFields on a derived type does not return private fields of its bases, so
                    // each level of the hierarchy is queried in turn.
                    foreach (FieldInfo newField in baseType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                    {
                        if (!newField.IsNotSerialized)
                        {
                            bool exists = false;
                            // The most derived field with a given name wins; a private base field
                            // with the same name as a derived field is dropped, so it is neither
                            // written nor read.
                            foreach (FieldInfo oldField in fieldInfoList)
                            {
                                if (oldField.Name == newField.Name)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                            {
                                fieldInfoList.Add(newField);
                            }
                        }
                    }
                    // The walk stops before System.Object.
                    baseType = baseType.BaseType;
                } while (baseType != typeof(object) && baseType != null);
                // An ordinal sort fixes the attribute order independently of reflection order;
                // "Name" sorts before "count" because 'N' (78) is less than 'c' (99).
                fieldInfoList.Sort(delegate (FieldInfo f1, FieldInfo f2)
                                                               {
                                                                   return String.Compare(f1.Name, f2.Name, StringComparison.Ordinal);
                                                               });
                fields = fieldInfoList.ToArray();
                typeFields[type] = fields;
            }

            if (!typeDefaultValues.TryGetValue(type, out defaultValues))
            {
                // Defaults come from a fresh instance, so a field still holding its constructor
                // value is not written and, on reading, keeps that constructor value.
                object defaultObject = type.CreateInstance();
                defaultValues = new object[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    // DateTime fields always use MinValue as their default instead of the
                    // constructor's value, so a date the constructor sets, such as the current
                    // time, is still written.
                    if (fields[i].FieldType == typeof(DateTime))
                    {
                        defaultValues[i] = DateTime.MinValue;
                    }
                    else
                    {
                        defaultValues[i] = fields[i].GetValue(defaultObject);
                    }
                }
                typeDefaultValues[type] = defaultValues;
            }
        }

        /// <summary>
        /// Searches the cached field list by exact, case-sensitive name, including private fields
        /// of base types, and returns null when nothing matches; names are unique because of the
        /// deduplication in GetTypeFieldsAndValues.
        /// </summary>
        private FieldInfo GetFieldInfo(object o, string fieldName)
        {
            FieldInfo[] fields;
            object[] defaultValues;
            GetTypeFieldsAndValues(o.GetType(), out fields, out defaultValues);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].Name == fieldName)
                {
                    return fields[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The result may wrap a null FieldInfo; the member loop in DeserializeObject checks its
        /// MemberInfo to detect unknown names.
        /// </summary>
        protected virtual CustomMemberInfos.ICustomMemberInfo GetCustomMemberInfo(object o, string value)
        {
            return new CustomMemberInfos.FieldCustomMemberInfo(GetFieldInfo(o, value));
        }

        /// <summary>
        /// Deserializes the fields of an object
        /// </summary>
        /// <param name="o">object</param>
        protected virtual void DeserializeFields(object o, ref DeserializationResult info)
        {
            // Continues from the reader's current position: from the element, every attribute is
            // read; from an attribute, only those after it. Each one is decoded and matched to a
            // field.
            while (Reader.MoveToNextAttribute())
            {
                string name = XmlConvert.DecodeName(Reader.Name);
                FieldInfo field = GetFieldInfo(o, name);
                try
                {
                    bool overwrite = false;
                    bool ignore = false;
                    // When the name is unknown, FieldNameConversionMappingAttribute entries on the
                    // type (inherited ones included) are compared with the raw, undecoded
                    // attribute name, and the first match decides.
                    if (field == null)
                    {
                        foreach (FieldNameConversionMappingAttribute attribute in Attribute.GetCustomAttributes(o.GetType(), typeof(FieldNameConversionMappingAttribute), true))
                        {
                            if (attribute.OriginalFieldName == Reader.Name)
                            {
                                // An empty new name tells the reader to skip the attribute
                                // silently, without flagging MissingField.
                                if (string.IsNullOrEmpty(attribute.NewFieldName))
                                {
                                    ignore = true;
                                    Trace.Trc("Info: Field {0} of object {1} ignored", Reader.Name, o.GetType().FullName);
                                    break;
                                }
                                // A remapped attribute is applied to the field it was mapped to
                                // and flags RemappedField.
                                overwrite = true;
                                field = GetFieldInfo(o, attribute.NewFieldName);
                                info |= DeserializationResult.RemappedField;
                                Trace.Trc("Info: Field {0} of object {1} was remapped to {2}", Reader.Name, o.GetType().FullName, attribute.NewFieldName);
                                break;
                            }
                        }
                    }

                    if (ignore)
                    {
                        continue;
                    }

                    // A name that is still unknown flags MissingField and is skipped instead of
                    // failing the whole object.
                    if (field == null)
                    {
                        info |= DeserializationResult.MissingField;
                        Trace.Trc("Error: Cannot deserialize field {0} of object {1}", Reader.Name, o.GetType().FullName);
                        continue;
                    }
                    Type fieldType = field.FieldType;
                    string xmlValue = Reader.Value;
                    try
                    {
                        object newValue = this.GetGenericTypeObjectFromXMLValue(xmlValue, fieldType);
                        if (overwrite) // if the field was remapped, checking not to overwrite a value that was already set by serializer
                        {
                            // check if value is overwritable (ie. has default value)
                            object existingValue = field.GetValue(o);
                            // The field's current value is compared with a fresh instance of the
                            // field type, so for an int field an existing 0 is replaced while an
                            // existing 5 is kept.
                            object defaultValue = fieldType.CreateInstance();

                            if (Equals(existingValue, defaultValue))
                            {
                                field.SetValue(o, newValue);
                            }
                            else
                            {
                                Trace.Trc("Info: Value of field {0} was not overwritten because it already has a valid value: {1}", Reader.Name, existingValue);
                            }

                        }
                        else
                        {
                            field.SetValue(o, newValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        bool convertedValue = false;
                        // Only ArgumentException and FormatException are offered to the value
                        // mappings, such as an enum name that no longer exists or "abc" for an
                        // int. An OverflowException, for example, is rethrown.
                        if (ex is ArgumentException || ex is FormatException)
                        {
                            // try if we have some type and value conversion methods
                            foreach (FieldValueConversionMappingAttribute convertAttr in Attribute.GetCustomAttributes(field, typeof(FieldValueConversionMappingAttribute), true))
                            {
                                try
                                {
                                    // The raw text is converted to SourceType and compared with
                                    // SourceValue; on a match, TargetValue is formatted with the
                                    // invariant culture and parsed as TargetType. Every matching
                                    // attribute is applied, so the last match decides.
                                    if (Convert.ChangeType(xmlValue, convertAttr.SourceType).Equals(convertAttr.SourceValue))
                                    {
                                        string targetXML = Convert.ToString(convertAttr.TargetValue, CultureInfo.InvariantCulture);
                                        field.SetValue(o, GetGenericTypeObjectFromXMLValue(targetXML, convertAttr.TargetType));
                                        convertedValue = true;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // When no mapping applied, the original exception goes on to the outer
                        // handler.
                        if (!convertedValue)
                        {
                            throw;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure for this attribute, including one thrown during remapping, is
                    // wrapped with the field name (or <NoName>) and the raw value, which stops
                    // reading the rest of the object.
                    throw new InvalidOperationException(string.Format("Cannot set field {0} to value {1}", field != null ? field.Name : "<NoName>", Reader.Value), ex);
                }
            }
        }
        #endregion
    }
}
