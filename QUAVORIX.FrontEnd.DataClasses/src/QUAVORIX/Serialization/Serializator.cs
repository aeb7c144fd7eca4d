/*
 * Turns object graphs into XML and back by reflecting over instance fields, with strings, byte
 * arrays and files as the source or target. Writing starts at SerializeObject, which picks a shape
 * from the runtime type: a scalar, a list, dictionary, ArrayList, StringCollection or array
 * wrapper, or an element whose value-type and string fields are attributes and whose reference
 * fields are child elements. Reading resolves the root element name to a type with SafeGetType,
 * then DeserializeObject walks the reader by depth and matches attributes and children to fields
 * by name. Both directions use the field lists and defaults cached by GetTypeFieldsAndValues.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Collections.Specialized;
using System.Globalization;
using System.ComponentModel;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Debug;

using TraceLib = QUAVORIX.Debug.Trace;
using System.Linq;

namespace QUAVORIX.Serialization
{
	/// <summary>
	/// Summary description for Serializator.
	/// </summary>
	public class Serializator
	{
        /// <summary>
        /// Shared by all the recursive write and read helpers rather than passed along. Each public
        /// entry point assigns a new writer or reader here first, so one instance can work on only
        /// one document at a time.
        /// </summary>
        private XmlTextWriter writer;
        private XmlTextReader reader;

        // storage of recently tried out types types "not seen" in common assemblies
        private readonly ConcurrentDictionary<string, Type> typesCache = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Extra assemblies that SafeGetType searches, in the order they were added, only after
        /// both Type.GetType attempts have failed. The list is static, so every instance sees
        /// assemblies added through AddSearchAssembly.
        /// </summary>
        private static readonly List<Assembly> pluginAssemblies = new List<Assembly>();
        
        /// <summary>
        /// Per-type field list built by GetTypeFieldsAndValues and shared by all instances. The
        /// order of this array is the index used into the matching array in typeDefaultValues.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> typeFields = new ConcurrentDictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Per-type values that each field holds on a freshly constructed instance, indexed like
        /// the typeFields array for the same type. Writers compare against these to leave out
        /// fields that still hold their default.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Object[]> typeDefaultValues = new ConcurrentDictionary<Type, Object[]>();
        
        /// <summary>
        /// Registers an assembly for type lookup during deserialization. Adding the same assembly
        /// twice puts it in the list twice.
        /// </summary>
        public static void AddSearchAssembly(Assembly assembly)
        {
            pluginAssemblies.Add(assembly);
        }

		#region Serialization Wrapper
		/// <summary>
		/// De-serializes a string into an object
		/// </summary>
		public static Object DeserializeString(string data)
		{
            DeserializationResult dummyResult;
            return DeserializeString(data, out dummyResult);
		}

		/// <summary>
		/// Builds a new Serializator for each call, so the instance type cache starts empty and no
		/// reader or writer is shared between calls.
		/// </summary>
		public static object DeserializeString(string data, out DeserializationResult info)
		{
            Serializator serializer = new Serializator();
            return serializer.DeserializeFromString(data, out info);
		}

		/// <summary>
		/// Serializes an object
		/// </summary>
		/// <param name="o">object to be serialized</param>
		/// <returns>string containing serialized object</returns>
		public static string SerializeString(Object o)
		{
            Serializator serializer = new Serializator();
            return serializer.SerializeToString(o);
		}
		#endregion

        /// <summary>
        /// Picks the shortest of three invariant formats that keeps the value: a value at midnight
        /// gives the 8-character date form, a value with whole seconds gives the 15-character form
        /// with a T separator, and anything with milliseconds gives the 19-character form ending in
        /// three fraction digits. DateTime.MinValue and DateTime.MaxValue give null, which the
        /// field writer skips. The Kind is not written.
        /// </summary>
        public static string DateToString(DateTime date)
        {
            string str = null;
            if (date > DateTime.MinValue && date < DateTime.MaxValue)
            {
                if (date == date.Date)
                {
                    str = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
                else if (date.Millisecond == 0)
                {
                    str = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }
                else
                {
                    str = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
            }
            return str;
        }

        /// <summary>
        /// Drops trailing fraction zeros from a decimal string, and the point too when nothing
        /// remains after it. For example "1.500" becomes "1.5" and "2.000" becomes "2". A string
        /// without a point, or with the point as its first character, is returned unchanged, so
        /// "100" keeps its zeros.
        /// </summary>
        static private string TrimEndZero(string str)
        {
            if (str.IndexOf('.') > 0)
            {
                str = str.TrimEnd('0');
                if (str.EndsWith("."))
                {
                    str = str.Substring(0, str.Length - 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Reverses DateToString by choosing the format from the string length alone: 19, 15 or 8
        /// characters. Null, empty or any other length gives DateTime.MinValue instead of throwing,
        /// while a string of a matching length that does not fit its format makes ParseExact throw.
        /// </summary>
        static public DateTime StringToDate(string dateString)
        {
            if (!string.IsNullOrEmpty(dateString))
            {
                if (dateString.Length == 19)
                {
                    return DateTime.ParseExact(dateString, "yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
                if (dateString.Length == 15)
                {
                    return DateTime.ParseExact(dateString, "yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }
                if (dateString.Length == 8)
                {
                    return DateTime.ParseExact(dateString, "yyyyMMdd", CultureInfo.InvariantCulture);
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Turns the type and value attributes of a NonStandardField element into a value. The type
        /// is matched against six short names, such as "Int32" rather than a full type name; any
        /// other name gives null.
        /// </summary>
        private object StringToObject(string fieldType, string fieldValue)
        {
            object o;
            switch (fieldType)
            {
                case "String":
                    o = fieldValue;
                    break;
                case "Int32":
                    o = XmlConvert.ToInt32(fieldValue);
                    break;
                case "Int64":
                    o = XmlConvert.ToInt64(fieldValue);
                    break;
                case "Decimal":
                    o = XmlConvert.ToDecimal(fieldValue);
                    break;
                case "DateTime":
                    o = StringToDate(fieldValue);
                    break;
                case "Boolean":
                    o = XmlConvert.ToBoolean(fieldValue);
                    break;
                default:
                    o = null;
                    break;
            }
            return o;
        }

        /// <summary>
        /// Resolves a type name read from XML. It tries the per-instance cache, then Type.GetType,
        /// then a guessed assembly name, then the plugin assemblies. The names "Dictionary" and
        /// "List" always map to object, so DeserializeObject can rebuild the collection from its
        /// genericType attribute. A name that still cannot be found makes Type.GetType throw. Every
        /// result is cached under the name it was requested by.
        /// </summary>
        private Type SafeGetType(string typeName)
        {
            Type t;
            if (typesCache.TryGetValue(typeName, out t))
            {
                return t;
            }
            t = Type.GetType(typeName);
            if (t == null)
            {
                // Path.GetFileNameWithoutExtension removes the last dotted segment, so a name such
                // as "Ns.Sub.Cls" gives "Ns.Sub". After the two substring replacements,
                // "Ns.Sub.Cls, Ns.Sub" is tried as an assembly-qualified name.
                string assemblyName = Path.GetFileNameWithoutExtension(typeName);
                if (assemblyName != null)
                {
                    assemblyName = assemblyName.Replace(".LocalDatabase", ".BusinessLogic");
                    assemblyName = assemblyName.Replace(".Devices.SharedInterfaces", ".SharedClasses");
                    t = Type.GetType(typeName + ", " + assemblyName);
                    if (t == null)
                    {
                        // The first plugin assembly that knows the full name wins.
                        foreach (var assembly in pluginAssemblies)
                        {
                            t = assembly.GetType(typeName);
                            if (t != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // hack : let anonymous object be broadcast if a class is missing
            if (typeName == "Dictionary" || typeName == "List")
            {
                t = typeof(object);
            } 
            // makes sense to break down in the case that it remains missing
            if (t == null)
            {
                // This call throws a TypeLoadException for the unknown name, so callers get an
                // exception rather than a null type. DeserializeObject relies on this when it
                // catches TypeLoadException around a lookup for a written subtype.
                t = Type.GetType(typeName, true);
            }
            // TryAdd keeps the first entry stored for a name, so a later lookup cannot replace it.
            typesCache.TryAdd(typeName, t);
            return t;
        }

        /// <summary>
        /// Formats one value for an attribute. Enums come first because Type.GetTypeCode reports
        /// their underlying integer code; they use ToString, which gives member names. Nullable
        /// types are told apart by generic type name and cast to their underlying type, which works
        /// because a boxed non-null Nullable is the plain value. Any type code not listed, such as
        /// a struct other than DateTime or decimal, raises ApplicationException with the field
        /// name.
        /// </summary>
        private string GetXMLValueFromGenericTypeObject(object o, Type fieldType, TypeCode typeCode, string name)
        {
            string stringValue;
            if (fieldType.IsEnum)
            {
                stringValue = o.ToString();
            }
            else if (fieldType.IsGenericType && fieldType.Name.StartsWith("Nullable"))
            {
                // A null Nullable gives a null string, which SerializeFields does not write, so
                // the field keeps its default on reading.
                if (o == null)
                {
                    stringValue = null;
                }
                else if (fieldType == typeof(DateTime?))
                {
                    stringValue = DateToString((DateTime)o);
                }
                else if (fieldType == typeof(int?))
                {
                    stringValue = XmlConvert.ToString((int)o);
                }
                else if (fieldType == typeof(byte?))
                {
                    stringValue = XmlConvert.ToString((byte)o);
                }
                else if (fieldType == typeof(bool?))
                {
                    stringValue = XmlConvert.ToString((bool)o);
                }
                else if (fieldType == typeof(double?))
                {
                    stringValue = XmlConvert.ToString((double)o);
                }
                else if (fieldType == typeof(decimal?))
                {
                    stringValue = TrimEndZero(XmlConvert.ToString((decimal)o));
                }
                else if (fieldType == typeof(long?))
                {
                    stringValue = XmlConvert.ToString((long)o);
                }
                else
                {
                    throw new ApplicationException(String.Format("Serialization error: Invalid type of Nullable object {0}.{1}", fieldType.FullName, name));
                }
            }
            else switch (typeCode)
                {
                    case TypeCode.String:
                        stringValue = (string)o;
                        break;
                    case TypeCode.Int32:
                        stringValue = XmlConvert.ToString((int)o);
                        break;
                    case TypeCode.Byte:
                        stringValue = XmlConvert.ToString((byte)o);
                        break;
                    case TypeCode.Boolean:
                        stringValue = XmlConvert.ToString((bool)o);
                        break;
                    case TypeCode.Double:
                        stringValue = XmlConvert.ToString((double)o);
                        break;
                    case TypeCode.Decimal:
                        stringValue = TrimEndZero(XmlConvert.ToString((decimal)o));
                        break;
                    case TypeCode.DateTime:
                        stringValue = DateToString((DateTime)o);
                        break;
                    case TypeCode.Int64:
                        stringValue = XmlConvert.ToString((long)o);
                        break;
                    default:
                        // Reached for type codes such as Int16, Single or Object. Because
                        // SerializeFields sends every non-class field here, a field of such a type
                        // stops the whole serialization with this exception.
                        throw new ApplicationException(String.Format("Serialization error: Invalid type of field {0}.{1}", fieldType.FullName, name));
                }
            return stringValue;
        }

		/// <summary>
		/// serializes a basic data type
		/// </summary>
		private void SerializeFields(FieldInfo[] fields, object[] defaultValues, Object o)
		{
			// The runtime type of an instance has no base type only when it is System.Object
			// itself, which has no fields to write.
			if(o.GetType().BaseType ==null){ // no base type for strings
				return;
            }

            for (int i = 0; i < fields.Length; i++ ) {
                FieldInfo fieldInfo = fields[i];
                Type fieldType = fieldInfo.FieldType;
                TypeCode typeCode = Type.GetTypeCode(fieldType);
                // Reference-type fields other than string are left to SerializeClasses, which
                // writes them as child elements. Only value types, including Nullable and enums,
                // and strings become attributes.
                if (fieldType.IsClass || fieldType.IsInterface) {
                    if (typeCode != TypeCode.String && !fieldType.IsEnum) {
                        continue;
                    }
                }

                object val = fieldInfo.GetValue(o);
                object defaultValue = defaultValues[i];
                // A value equal to the field's default on a fresh instance is omitted. For
                // example, a bool field that the constructor leaves false is written only when it
                // is true. Null values and empty strings are never written, so reading leaves the
                // constructor's value in place.
                if(val != null && !val.Equals(defaultValue)) {
                    string stringValue = GetXMLValueFromGenericTypeObject(val, fieldType, typeCode, fieldInfo.Name);
                    if (!string.IsNullOrEmpty(stringValue))
                    {
                        // Encoding keeps names that are not valid XML tokens, such as
                        // compiler-generated backing field names, usable as attribute names.
                        // DeserializeFields decodes them back to the field name.
                        string encodedFieldName = XmlConvert.EncodeNmToken(fieldInfo.Name);
                        writer.WriteAttributeString(encodedFieldName, stringValue);
                    }
                }
			}
		}

		
		/// <summary>
		/// serializes a class data type
		/// </summary>
		private void SerializeClasses(FieldInfo[] fields, object[] defaultValues, Object o)
		{
            // Writes each non-string reference field as a child element named after the field,
            // recursing through SerializeObject. Because this runs after SerializeFields, all
            // attributes of the element are written before any child content, as XmlWriter
            // requires. Null fields produce no element.
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo v = fields[i];

                //@v.1.10 std. string serialized in attributes
                if ((!v.IsNotSerialized && v.FieldType.IsClass && v.FieldType != typeof(string))
                    || (o.GetType().BaseType == null))
				{
                    object value = v.GetValue(o);
					if(value != null)
					{
                        // The field's constructor default goes along so SerializeList and
                        // SerializeDictionary can skip an empty collection when the constructor
                        // also creates an empty one.
                        SerializeObject(value, defaultValues[i], v.Name);
					}
				}
			}
		}

	
		/// <summary>
		/// Serializes ArrayList objects
		/// </summary>
		private void SerializeArrayList(ArrayList list, string name)
		{
            // A null or empty ArrayList writes nothing at all. Null items are dropped, so the list
            // read back is shorter and later items move to lower indexes.
            if (list == null || list.Count == 0)
            {
                return;
            }
			writer.WriteStartElement(name);
			foreach(object f in list)
			{
                if (f == null) {
                    continue;
                }
                // A List<> inside an ArrayList is written under the element name "IList", which
                // DeserializeArrayList recognises and rebuilds from the genericArgument attribute.
                // Any other item uses its full type name as the element name.
                if (f.GetType().IsGenericType && f.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
                    SerializeList(f, null, "IList");
                }
                else
                { 
				    SerializeObject(f, null, f.GetType().FullName);
                }
			}
			writer.WriteEndElement();
		}


        /// <summary>
        /// Writes a List&lt;T&gt; as an element carrying genericType="List" and the encoded full
        /// name of T, followed by one child per non-null item. An empty list is left out only when
        /// the default is also an empty list. With a null default, as for nested or top-level
        /// lists, an empty element is still written, so the list reads back as empty rather than as
        /// the constructor's value.
        /// </summary>
        private void SerializeList(object obj, object defaultValue, string name)
        {
            if (obj == null)
            {
                return;
            }
            Type t = obj.GetType();
            if (!t.IsGenericType)
            {
                return;
            }

            Type[] arguments = t.GetGenericArguments(); 

            if (arguments.Length != 1)
            {
                TraceLib.Trc("Invalid number of generic arguments ({0}) for element {1}", arguments.Length, name);
                return;
            }

            IList list = obj as IList;
            if (list == null)
            {
                return;
            }
            IList defaultList = defaultValue as IList;
            if (defaultList != null && defaultList.Count == 0 && list.Count == 0) {
                return;
            }

            writer.WriteStartElement(XmlConvert.EncodeName(name));
            writer.WriteAttributeString("genericType", "List");
            writer.WriteAttributeString("genericArgument", XmlConvert.EncodeName(arguments[0].FullName));
            
            foreach (object o in list) {
                // Strings get a fixed "string" element with a value attribute, which
                // DeserializeList reads back directly without resolving any type.
                if (o is string)
                {
                    writer.WriteStartElement("string");
                    writer.WriteAttributeString("value", (string)o);
                    writer.WriteEndElement();
                }
                else if (o != null)
                {
                    string valTypeName = o.GetType().FullName;
                    if (o.GetType().IsGenericType && o.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // Nested lists use the name "List", which SafeGetType turns into object.
                        // DeserializeObject then sees the genericType attribute and builds the
                        // correct List<T>.
                        valTypeName = "List";
                    }
                    SerializeObject(o, null, valTypeName);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a Dictionary&lt;K,V&gt; as an element with genericType="Dictionary" and both type
        /// arguments, holding two child lists named "keys" and "values". Both lists are filled by
        /// enumerating Keys and then Values, so position i in one matches position i in the other.
        /// DeserializeDictionary depends on that pairing.
        /// </summary>
        private void SerializeDictionary(object obj, object defaultValue, string name)
        {
            if (obj == null) {
                return;
            }
            Type t = obj.GetType();
            if (!t.IsGenericType) {
                return;
            }

            Type[] arguments = t.GetGenericArguments();

            if (arguments.Length != 2) {
                TraceLib.Trc("Invalid number of generic arguments ({0}) for element {1}", arguments.Length, name);
                return;
            }

            IDictionary dictionary = obj as IDictionary;
            if (dictionary == null) {
                return;
            }
            IDictionary defaultDictionary = defaultValue as IDictionary;
            if (defaultDictionary != null && defaultDictionary.Count == 0 && dictionary.Count == 0) {
                return;
            }

            writer.WriteStartElement(XmlConvert.EncodeName(name));
            writer.WriteAttributeString("genericType", "Dictionary");
            writer.WriteAttributeString("genericArgument1", XmlConvert.EncodeName(arguments[0].FullName));
            writer.WriteAttributeString("genericArgument2", XmlConvert.EncodeName(arguments[1].FullName));

            // The list element types come from SafeGetType on the argument's full name rather than
            // from the argument itself, so a key or value type that only its assembly-qualified
            // name can locate has to be reachable through the plugin search or the assembly-name
            // guess.
            Type closedListKeys = typeof(List<>);
            List<Type> pamLKeys = new List<Type> { SafeGetType(arguments[0].FullName) };
            IList keysList = Activator.CreateInstance(closedListKeys.MakeGenericType(pamLKeys.ToArray())) as IList;
            if (keysList == null) {
                return;
            }
            foreach (object key in dictionary.Keys) {
                keysList.Add(key);
            }
            SerializeList(keysList, null, "keys");

            Type closedListValues = typeof(List<>);
            List<Type> pamLValues = new List<Type> { SafeGetType(arguments[1].FullName) };
            IList valuesList = Activator.CreateInstance(closedListValues.MakeGenericType(pamLValues.ToArray())) as IList;
            if (valuesList == null) {
                return;
            }
            foreach (object value in dictionary.Values) {
                valuesList.Add(value);
            }
            SerializeList(valuesList, null, "values");
            
            writer.WriteEndElement();
        }
		
		/// <summary>
		/// Serializes StringCollection objects
		/// </summary>
		private void SerializeStringCollection(StringCollection list, string name)
		{
			// Empty or null collections write nothing; each string becomes a "string" element with
			// a value attribute.
			if(list==null || list.Count==0)
				return;

			writer.WriteStartElement(name);
			for(int i=0; i<list.Count; i++)
			{
				writer.WriteStartElement("string");
				writer.WriteAttributeString("value", list[i]);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Serializes an array
		/// </summary>
		private void SerializeArray(Array array, string name)
		{
			// Records the length, then writes each non-null item under the name index_N. Null
			// slots are skipped but positions are kept: with 3 items and a null in the middle,
			// only index_0 and index_2 are written, and DeserializeArray still creates three
			// slots.
			if(array==null || array.Length==0)
				return;

			writer.WriteStartElement(name);
			writer.WriteAttributeString("length", array.Length.ToString());
			for(int i=0; i<array.Length; i++)
			{
				object o = array.GetValue(i);
				if(o!=null)
				{
					SerializeObject(o, null, String.Format("index_{0}", i));
				}
			}
			writer.WriteEndElement();
		}


        /// <summary>
        /// Serializes an object
        /// </summary>
        private void SerializeObject(Object o, object defaultValue, string name)
        {
            if (o == null)
                return;

            // Dispatches on the runtime type in a fixed order: scalars, ArrayList, List<>,
            // StringCollection, dictionary key or value collections, Dictionary<,>, arrays, and
            // then any other object. An empty name falls back to a name based on the type, which
            // is how the root element gets the type name that the reading side looks up.
            Type t = o.GetType();

            TypeCode objTypeCode = Type.GetTypeCode(t);

            //@v.1.10 test, serialize std in fields
            if (t.IsPrimitive
            || objTypeCode == TypeCode.String
            || objTypeCode == TypeCode.Decimal
            || objTypeCode == TypeCode.DateTime
            || t.IsEnum)
            {
                // Scalars are written as an element with objectType and objectValue attributes.
                // This shape appears for list items, array slots and top-level values; fields of
                // these types are written as attributes by SerializeFields instead.
                if (String.IsNullOrEmpty(name)) {
                    name = t.FullName;
                }
                string encodedName = XmlConvert.EncodeNmToken(name);
                writer.WriteStartElement(encodedName);
                string objType = XmlConvert.EncodeNmToken(t.ToString());
                writer.WriteAttributeString("objectType", objType);

                string stringValue = GetXMLValueFromGenericTypeObject(o, t, objTypeCode, name);
                writer.WriteAttributeString("objectValue", stringValue);
                
                writer.WriteEndElement();
                DebugFlushStream();
            }
            else if (t == typeof(ArrayList))
            {
                if (String.IsNullOrEmpty(name))
                    name = "ArrayList";
                SerializeArrayList((ArrayList)o, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (String.IsNullOrEmpty(name))
                    name = "List";
                SerializeList(o, defaultValue, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (t == typeof(StringCollection))
            {
                if (String.IsNullOrEmpty(name))
                    name = "StringCollection";
                SerializeStringCollection((StringCollection)o, XmlConvert.EncodeNmToken(name));
                DebugFlushStream();
            }
            else if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>.KeyCollection) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>.ValueCollection)))
            {
                //ignore serialization of keys and values, we will do a complete serialization on Dictionary
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                if (String.IsNullOrEmpty(name)) {
                    name = "Dictionary";
                }
                SerializeDictionary(o, defaultValue, name);
            }
            else
            {
                if (t.IsArray) {
                    Array oArray = (Array)o;
                    if (String.IsNullOrEmpty(name)) {
                        name = XmlConvert.EncodeNmToken(t.FullName);
                    }
                    //@v.1.9 bugfix resolve UnknownType exception on DataValue (empty arrays)
                    else {
                        name = XmlConvert.EncodeNmToken(name);
                    }
                    // Prolog state means nothing has been written yet, so this is an empty
                    // top-level array. Only a start element is written, closed later by
                    // WriteEndDocument, so the document still has a root that Deserialize can
                    // read. Elsewhere SerializeArray writes nothing for an empty array.
                    if (this.writer.WriteState == WriteState.Prolog && oArray.Length == 0) {
                        writer.WriteStartElement(name);
                    }
                    else {
                        SerializeArray(oArray, name);
                    }
                    DebugFlushStream();
                }
                else {
                    if (String.IsNullOrEmpty(name)) {
                        name = t.FullName;
                    }
                    string encodedName = XmlConvert.EncodeNmToken(name);
                    writer.WriteStartElement(encodedName);
                    string objType = XmlConvert.EncodeNmToken(t.ToString());
                    writer.WriteAttributeString("objectType", objType);
                    FieldInfo[] fields;
                    object[] defaultValues;
                    // The cached field order is alphabetical by ordinal comparison, so attributes
                    // and child elements always appear in the same order for a given type.
                    GetTypeFieldsAndValues(t, out fields, out defaultValues);
                    SerializeFields(fields, defaultValues, o);
                    DebugFlushStream();
                    SerializeClasses(fields, defaultValues, o);
                    DebugFlushStream();
                    writer.WriteEndElement();
                    DebugFlushStream();
                }
            }
            DebugFlushStream();
        }

        /// <summary>
        /// Builds, caches and returns a type's serializable fields together with their default
        /// values. The walk goes from the type up to, but not including, System.Object and takes
        /// public and non-public instance fields not marked NonSerialized. Defaults come from one
        /// instance made with the parameterless constructor, so a type without one makes
        /// Activator.CreateInstance throw the first time that type is written or looked up.
        /// </summary>
        private void GetTypeFieldsAndValues(Type type, out FieldInfo[] fields, out object[] defaultValues)
        {
            if (!typeFields.TryGetValue(type, out fields)) {
                var res = new List<FieldInfo>();
                Type current = type;
                do {
                    foreach (FieldInfo fieldInfo in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                        if (!fieldInfo.IsNotSerialized) {
                            bool exists = false;
                            foreach (FieldInfo existingField in res) {
                                // When a base class declares a field with the same name as a
                                // derived class field, only the derived class field is kept,
                                // because derived types are walked first.
                                if (existingField.Name == fieldInfo.Name) {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists) {
                                res.Add(fieldInfo);
                            }
                        }
                    }
                    current = current.BaseType;
                }
                while (current != typeof(object) && current != null);
                // Ordinal sorting makes the order independent of culture and of the reflection
                // order.
                res.Sort((f1, f2) => String.Compare(f1.Name, f2.Name, StringComparison.Ordinal));
                fields = res.ToArray();
                typeFields[type] = fields;
            }

            if (!typeDefaultValues.TryGetValue(type, out defaultValues)) {
                // The defaults cache is filled separately from the fields cache, so both must
                // exist before either array is used by index.
                object objDefault = Activator.CreateInstance(type);
                defaultValues = new Object[fields.Length];
                for (int i = 0; i < fields.Length; i++) {
                    // DateTime fields always use MinValue as their default, whatever the
                    // constructor sets. A DateTime field is therefore written whenever it is not
                    // MinValue, and DateToString gives null for MinValue anyway.
                    if(fields[i].FieldType == typeof(DateTime)) {
                        defaultValues[i] = DateTime.MinValue;
                    } else {
                        defaultValues[i] = fields[i].GetValue(objDefault);
                    }
                }
                typeDefaultValues[type] = defaultValues;
            }
        }

	
		/// <summary>
		/// Debug flush stream
		/// </summary>
        private void DebugFlushStream()
        {
        }
	
		/// <summary>
		/// Serializes an object to an XmlWriter
		/// </summary>
		/// <param name="xmlWriter">XmlWriter to serialize object to</param>
		/// <param name="o">object to be serialized</param>
		private void Serialize(XmlTextWriter xmlWriter, Object o)
		{
			// Stores the given writer for the recursive helpers, indents each level by one space,
			// and writes a standalone declaration. The root object is written with no name, so its
			// element name comes from its type.
			writer = xmlWriter;
			writer.Indentation = 1;
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument(true);
            SerializeObject(o, null, null);
			writer.WriteEndDocument();
			writer.Flush();			
		}

		/// <summary>
		/// Serializes an object to a byte array
		/// </summary>
		/// <param name="o">object to be serialized</param>
		/// <returns>byte[]</returns>
		public byte[] Serialize(Object o)
		{
			// The bytes carry UTF-8 text with a declaration that names that encoding.
			MemoryStream ser = new MemoryStream();
			Serialize(new XmlTextWriter(ser, Encoding.UTF8), o);

			return ser.ToArray();
		}

		/// <summary>
		/// Serializes an object to a file
		/// </summary>
		/// <param name="fileName">filename of file to save to</param>
		/// <param name="o">object to be serialized</param>
		public void Serialize(string fileName, Object o)
        {
            // An IOException such as a file locked by another process is retried every 100 ms. The
            // counter is checked before it is raised, so the call makes 22 attempts in all, about
            // 2.1 seconds of waiting, before the last exception is rethrown. Other exceptions go
            // to the caller at once.
            int retry = 0;
            while (true)
            {
                try
                {
                    // Serialize to xml 
                    using (XmlTextWriter fileWriter = new XmlTextWriter(fileName, Encoding.UTF8))
                    {
                        Serialize(fileWriter, o);
                    }
                    return;
                }
                catch (IOException)
                {
                    if (retry > 20) {
                        throw;
                    }
                    retry++;
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
            }
		}
		
		/// <summary>
		/// Serializes an object to a string
		/// </summary>
		/// <param name="o">object to be serialized</param>
		/// <returns></returns>
		public string SerializeToString(Object o)
		{
			// StringWriter reports UTF-16, so the declaration in the returned string names UTF-16
			// even though the result is a .NET string.
			StringWriter ser = new StringWriter();
			Serialize(new XmlTextWriter(ser), o);
			ser.Flush();
			return ser.ToString();
		}

        #region deserialization

		/// <summary>
		/// De-serializes a byte array into an object
		/// </summary>
		public object Deserialize(byte[] transData)
        {
            DeserializationResult dummyResult;
            return Deserialize(transData, out dummyResult);
        }

        public object Deserialize(byte[] transData, out DeserializationResult info)
        {
            // info starts as OK, and DeserializeObject and its helpers OR warning flags into it,
            // such as MissingField, RemappedField or DictionaryError, while the object is still
            // returned.
            info = DeserializationResult.OK;
            using (MemoryStream data = new MemoryStream(transData)) {
                reader = new XmlTextReader(data);
                // With no resolver set, the reader does not fetch external resources that a
                // document refers to.
                reader.XmlResolver = null;
                try {
                    return DeserializeObject(SafeGetType(GetNextElement()), ref info);
                }
                catch (Exception) {
                    // Failures are traced together with the whole payload decoded as UTF-8 and
                    // then rethrown unchanged, unlike the file overload, which returns null.
                    TraceLib.TrcFull("***** Cannot deserialize object from byte array :\n-------->\n{0}\n<--------", Encoding.UTF8.GetString(transData));
                    throw;
                }
            }
		}

		/// <summary>
		/// De-serializes a file into an object
		/// </summary>
		public object Deserialize(string fileName)
        {
            DeserializationResult dummyResult;
            return Deserialize(fileName, out dummyResult);
        }

        /// <summary>
        /// De-serializes a file into an object
        /// </summary>
        public object Deserialize(string fileName, out DeserializationResult info)
        {
            info = DeserializationResult.OK;
            // A missing file or any failure while reading gives null with Failed instead of an
            // exception. The StreamReader is closed in every case.
            if (!File.Exists(fileName)) {
                info = DeserializationResult.Failed;
                return null;
            }
            StreamReader data = null;
            try
            {
                data = new StreamReader(fileName, Encoding.UTF8);
                reader = new XmlTextReader(data);
                reader.XmlResolver = null;
                return DeserializeObject(SafeGetType(GetNextElement()), ref info);
            } catch(Exception ex) {
                TraceLib.LogException(ex, false);
                TraceLib.TrcFull("***** Cannot deserialize object from file :\n-------->\n{0}\n<--------", fileName);
                info = DeserializationResult.Failed;
                return null;
            } finally {
                if (data != null) {
                    data.Close();
                }
            }
        }

        public object DeserializeFromString(string str)
        {
            DeserializationResult dummyResult;
            return DeserializeFromString(str, out dummyResult);
        }

        public object DeserializeFromString(string str, out DeserializationResult info)
        {
            info = DeserializationResult.OK;
            StringReader str_reader = new StringReader(str);
            reader = new XmlTextReader(str_reader);
            reader.XmlResolver = null;
            try {
                return DeserializeObject(SafeGetType(GetNextElement()), ref info);
            }
            catch (Exception) {
                TraceLib.TrcFull("***** Cannot deserialize object from string:\n-------->\n{0}\n<--------", str);
                throw;
            }
		}
        
		/// <summary>
		/// Skips the declaration, whitespace and any other non-element nodes, then returns the
		/// decoded name of the first element, which the callers use as the root type name.
		/// </summary>
		private string GetNextElement() {
			while (reader.NodeType!= XmlNodeType.Element)
				reader.Read();
			return XmlConvert.DecodeName(reader.Name);
		}

        private NonStandardField DeserializeNonStandardField()
        {
            string objName = null;
            string objType = "";
            string objValue = "";

            // Reads the name, type and value attributes of a NonStandardField element, then reads
            // forward until the reader is no longer deeper than the element, so any child content
            // is passed over. Without a name attribute null is returned; an unknown type attribute
            // gives a field with a null value.
            int thisLevel = reader.Depth;
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
                {
                    case "name":
                        objName = reader.Value;
                        break;
                    case "type":
                        objType = reader.Value;
                        break;
                    case "value":
                        objValue = reader.Value;
                        break;
                }
            }

            NonStandardField nsf = null;
            if (objName != null) {
                nsf = new NonStandardField(objName, StringToObject(objType, objValue));
            }
        
            while(reader.Depth>thisLevel) {
               reader.Read();
            }
            return nsf;
        }

        private void DeserializeArrayList(ArrayList list, ref DeserializationResult info)
        {
            // Reads child elements and appends them to the given list, which may already hold
            // items. The loop ends when the reader is back at the list element's depth or above;
            // an empty element ends it at once with nothing added.
            int thisLevel = reader.Depth;
            do
            {
                reader.Read();

                if (reader.NodeType == XmlNodeType.Element)
                {
                    // The element name "IList" is the marker written by SerializeArrayList for a
                    // List<> item. A new List<T> is built from the genericArgument attribute and
                    // filled by DeserializeList.
                    if (reader.Name == "IList")
                    { // a List directly inside an ArrayList
                        string genericArgument = XmlConvert.DecodeName(reader.GetAttribute("genericArgument"));

                        Type closedList = typeof(List<>);
                        List<Type> pam = new List<Type> { SafeGetType(genericArgument) };
                        IList objFromSerializing = (IList)Activator.CreateInstance(closedList.MakeGenericType(pam.ToArray()));
                        DeserializeList(objFromSerializing, ref info);
                        list.Add(objFromSerializing);
                    }
                    else if (reader.Name == "NonStandardField")
                    {
                        NonStandardField nsf = DeserializeNonStandardField();
                        if (nsf != null) {
                            list.Add(nsf);
                        }
                    }
                    else
                    {
                        string objectType = XmlConvert.DecodeName(reader.Name);
                        list.Add(DeserializeObject(SafeGetType(objectType), ref info));
                    }
                }
            }
            while (reader.Depth > thisLevel);
        }

        /// <summary>
        /// Deserializes IDictionary objects.
        /// </summary>
        private void DeserializeDictionary(IDictionary dictionary, ref DeserializationResult info)
        {
            // Collects the "keys" and "values" child lists, then pairs them by position. Any other
            // child element is ignored.
            int thisLevel = reader.Depth;
            IList keysList = null;
            IList valuesList = null;
            do
            {
                reader.Read();

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "keys")
                    {
                        string genericArgument = reader.GetAttribute("genericArgument");
                        Type closedListKeys = typeof(List<>);
                        List<Type> pamLKeys = new List<Type> { SafeGetType(XmlConvert.DecodeName(genericArgument)) };
                        keysList = Activator.CreateInstance(closedListKeys.MakeGenericType(pamLKeys.ToArray())) as IList;
                        DeserializeList(keysList, ref info);
                    }
                    else if (reader.Name == "values")
                    {
                        string genericArgument = reader.GetAttribute("genericArgument");
                        Type closedListValues = typeof(List<>);
                        List<Type> pamLValues = new List<Type> { SafeGetType(XmlConvert.DecodeName(genericArgument)) };
                        valuesList = Activator.CreateInstance(closedListValues.MakeGenericType(pamLValues.ToArray())) as IList;
                        DeserializeList(valuesList, ref info);
                    }
                }
            }
            while (reader.Depth > thisLevel);

            // Pairs are set through the indexer, so a key that appears twice keeps the last value.
            // If either list is missing or the counts differ, nothing is added, the dictionary
            // stays empty, and DictionaryError is raised in info. Two empty lists add nothing and
            // raise no flag.
            if (keysList != null && valuesList != null && keysList.Count == valuesList.Count)
            {
                for (int i = 0; i < keysList.Count; i++)
                {
                    dictionary[keysList[i]] = valuesList[i];
                }
            }
            else
            {
                info |= DeserializationResult.DictionaryError;
                TraceLib.Trc("Error: Cannot deserialize dictionary {0} of type {1}", reader.Name, dictionary.GetType().FullName);
            }
        }
		
		/// <summary>
		/// Deserializes IList objects.
		/// </summary>
		private void DeserializeList(IList list, ref DeserializationResult info)
		{
			// Each child element becomes one item: a NonStandardField, which may add a null item
			// when it has no name, a plain string from a "string" element, or an object whose type
			// is resolved from the element name. Text and other non-element nodes are skipped.
			int thisLevel = reader.Depth;
			do
			{
				reader.Read();
				
                if(reader.NodeType == XmlNodeType.Element)
				{
                    if (reader.Name == "NonStandardField")
                    {
                        list.Add(DeserializeNonStandardField());
                    }
                    else if (reader.Name == "string")
                    {
                        string objValue = reader.GetAttribute("value");
                        list.Add(objValue);
                    }
                    else
                    {
                        string objectType = XmlConvert.DecodeName(reader.Name);
                        list.Add(DeserializeObject(SafeGetType(objectType), ref info));
                    }
				}
			} while(reader.Depth > thisLevel);
		}
		
		/// <summary>
		/// Deserializes StringCollection objects.
		/// </summary>
		private void DeserializeStringCollection(StringCollection list)
		{
			// Only "string" elements are read; anything else in the collection element is skipped.
			int thisLevel = reader.Depth;
			do
			{
				reader.Read();
				
				if(reader.NodeType==XmlNodeType.Element && reader.Name=="string")
				{
					string val = reader.GetAttribute("value");
					list.Add(val);
				}
			} while(reader.Depth>thisLevel);
		}
		
		/// <summary>
		/// Deserializes Array objects
		/// </summary>
        private Array DeserializeArray(Type type, ref DeserializationResult info)
		{
			// Creates an array of the declared length, then fills it from child elements until
			// that many slots are counted or the reader leaves the array element. An index_N name
			// sets the position directly, so skipped null slots keep their default. Children with
			// other names go to the next position in order. Every item is read with the element
			// type, so an objectType attribute can supply a subtype.
			int length=0;
			int thisLevel = reader.Depth;
			// Get the Length and the Type attributes off the retrieved node
			while(reader.MoveToNextAttribute())
			{
				if(reader.Name == "length")
				{
					length = XmlConvert.ToInt32(reader.Value);
				}
			}
			Array array = Array.CreateInstance(type, length);
            
			// read through nodes until we have as many fields as we indicated in the length attribute
			int i=0;
			do
			{
				reader.Read();
				if(reader.NodeType == XmlNodeType.Element)
				{
					int index;
					// Example: length 3 with children index_0 and index_2 sets slots 0 and 2.
					// After index_2 the counter reaches 3 and the loop stops.
					if(reader.Name.StartsWith("index_", StringComparison.Ordinal) && int.TryParse(reader.Name.Substring(6), out index))
					{
						i = index;
					}
					array.SetValue(DeserializeObject(type, ref info), i);
					i++;
				}
			} while(reader.Depth>thisLevel && i<length);
			return array;
		}
		
		/// <summary>
		/// Deserializes any object
		/// </summary>
        private object DeserializeObject(Type type, ref DeserializationResult info)
        {
            // Reads the element at the reader's position into an instance of the given type, which
            // may be replaced by a type named in the XML. The first attribute decides the shape:
            // objectType for scalars and plain objects, genericType for List or Dictionary,
            // anything else for an element whose attributes are all fields. Child elements at the
            // next level are then matched to fields by name until the reader returns to this
            // element's depth.
            int thisLevel = reader.Depth;
            object o;
            if (type == typeof(string)) {
                o = "";
            }
            else {
                // Arrays return straight away, because DeserializeArray reads the whole array
                // element itself.
                if (type.IsArray) {
                    o = DeserializeArray(type.GetElementType(), ref info);
                    return o;
                }
                // Abstract types get no placeholder instance; the objectType attribute has to
                // supply a concrete type.
                o = type.IsAbstract ? null : Activator.CreateInstance(type);
            }

            // Only the first attribute is checked. The serializer always writes objectType or
            // genericType first, so an element whose first attribute is something else is read as
            // a plain object with field attributes.
            reader.MoveToFirstAttribute();
            if (reader.Name == "objectType") {
                string objectTypeName = XmlConvert.DecodeName(reader.Value);
                // A declared type of object takes the written type as is. Any other declared type
                // is replaced only by a written type that can be assigned to it, so a derived
                // object written into a base-typed field comes back as the derived type. A written
                // type that cannot be loaded is ignored and the declared type is kept.
                if (type == typeof(object)) {
                    type = SafeGetType(objectTypeName);
                }
                else if (objectTypeName != type.ToString()) {
                    try {
                        Type writtenType = SafeGetType(objectTypeName);
                        if (type.IsAssignableFrom(writtenType)) {
                            type = writtenType;
                        }
                    }
                    catch (TypeLoadException) { }
                }
                if (type != null) {
                    TypeCode typeCode = Type.GetTypeCode(type);
                    if (type.IsPrimitive 
                        || typeCode == TypeCode.String 
                        || typeCode == TypeCode.Decimal
                        || typeCode == TypeCode.DateTime
                        || type.IsEnum) {
                        o = GetGenericTypeObjectFromXMLValue(reader.GetAttribute("objectValue"), type);
                    }
                    else {
                        // The reader is still on the objectType attribute, so DeserializeFields'
                        // MoveToNextAttribute continues with the attributes after it and does not
                        // treat objectType as a field.
                        o = Activator.CreateInstance(type);
                        DeserializeFields(o, ref info);
                    }
                }
            }
            else if (reader.Name == "genericType") {
                // The instance created above is replaced: the element type is taken from the
                // genericArgument attribute, so a declared type of object still becomes the right
                // List<T>.
                if (reader.GetAttribute("genericType") == "List") {
                    reader.MoveToElement();
                    string genericArgument = XmlConvert.DecodeName(reader.GetAttribute("genericArgument"));
                    Type closedList = typeof(List<>);
                    List<Type> pam = new List<Type> { SafeGetType(genericArgument) };
                    IList objFromSerializing = Activator.CreateInstance(closedList.MakeGenericType(pam.ToArray())) as IList;
                    o = objFromSerializing;
                    DeserializeList(objFromSerializing, ref info);

                }
                else if (reader.GetAttribute("genericType") == "Dictionary") {
                    reader.MoveToElement();
                    string genericArgument1 = XmlConvert.DecodeName(reader.GetAttribute("genericArgument1"));
                    string genericArgument2 = XmlConvert.DecodeName(reader.GetAttribute("genericArgument2"));
                    Type closedList = typeof(Dictionary<,>);
                    List<Type> pam = new List<Type> { SafeGetType(genericArgument1), SafeGetType(genericArgument2) };
                    IDictionary objFromSerializing = Activator.CreateInstance(closedList.MakeGenericType(pam.ToArray())) as IDictionary;
                    o = objFromSerializing;
                    // A written dictionary has exactly three attributes. With more, the reader is
                    // placed on the last known one so that DeserializeFields takes the rest as
                    // fields of the dictionary instance, and DeserializeDictionary is not called
                    // to read the keys and values children.
                    if (reader.AttributeCount > 3) {
                        reader.MoveToAttribute("genericArgument2");
                        DeserializeFields(o, ref info);
                    }
                    else {
                        DeserializeDictionary(objFromSerializing, ref info);
                    }
                }
            }
            else {
                // Back on the element, MoveToNextAttribute in DeserializeFields begins with the
                // first attribute, so every attribute is treated as a field. The Read that follows
                // moves the reader past the element's attributes to its first child or the next
                // node.
                reader.MoveToElement();
                DeserializeFields(o, ref info);
                reader.Read();
            }

            // Each element met here at the next level is taken as a field of o, named by its
            // decoded element name. After each field the reader moves on while it is deeper than
            // this element, so the loop ends at the end element or at the next sibling.
            do
            {
                if (reader.NodeType == XmlNodeType.Element) {
                    string fieldName = XmlConvert.DecodeName(reader.Name);
                    FieldInfo fieldInfo = GetFieldInfo(o, fieldName);

                    // An unknown child element raises MissingField in info and is traced; reading
                    // continues with the next node.
                    if (fieldInfo == null) {
                        info |= DeserializationResult.MissingField;
                        TraceLib.Trc("Error: Cannot deserialize field {0} of object {1}", reader.Name, o.GetType().FullName);
                    }
                    else if (fieldInfo.FieldType.IsArray) {
                        fieldInfo.SetValue(o, DeserializeArray(fieldInfo.FieldType.GetElementType(), ref info));
                    }
                    else if (fieldInfo.FieldType == typeof(ArrayList)) {
                        // The existing list is kept and the items read are appended to it, so
                        // items added by the constructor stay in place. A null field gets a new
                        // ArrayList first; the StringCollection branch below works the same way.
                        ArrayList additemsToThisList = (ArrayList)fieldInfo.GetValue(o);
                        //@v.1.8 Hack "constructeur par défaut des ReadOnly"
                        if (additemsToThisList == null) {
                            additemsToThisList = new ArrayList();
                            fieldInfo.SetValue(o, additemsToThisList);
                        }
                        DeserializeArrayList(additemsToThisList, ref info);
                    }
                    else if (fieldInfo.FieldType.IsGenericType && fieldInfo.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
                        fieldInfo.SetValue(o, DeserializeObject(fieldInfo.FieldType, ref info));
                    }
                    else if (fieldInfo.FieldType == typeof(StringCollection)) {
                        StringCollection additemsToThisCollection = (StringCollection)fieldInfo.GetValue(o);
                        if (additemsToThisCollection == null) {
                            additemsToThisCollection = new StringCollection();
                            fieldInfo.SetValue(o, additemsToThisCollection);
                        }
                        DeserializeStringCollection(additemsToThisCollection);
                    }
                    else {
                        // Every other field type is read through a recursive call with the field's
                        // type. If SetValue rejects the value, each FieldOldTypeConverterAttribute
                        // on the field is tried in turn, and the first converter that accepts the
                        // value's type supplies the stored value. If none does, the original
                        // SetValue exception is rethrown.
                        object value = DeserializeObject(fieldInfo.FieldType, ref info);
                        try {
                            fieldInfo.SetValue(o, value);
                        }
		                catch
		                {
                            bool wasConverted = false;
			                //@v.1.13 : for 'old' fields that 'exploded'$
			                foreach (FieldOldTypeConverterAttribute converterAttr in Attribute.GetCustomAttributes(fieldInfo, typeof(FieldOldTypeConverterAttribute), true)) {
                                try
                                {
                                    // A converter that fails, or a null value whose GetType
                                    // throws, is passed over by the empty catch and the next
                                    // attribute is tried.
                                    TypeConverter converter = (TypeConverter)Activator.CreateInstance(converterAttr.ConverterType);
                                    if (converter.CanConvertFrom(value.GetType())) {
                                        fieldInfo.SetValue(o, converter.ConvertFrom(value));
                                        wasConverted = true;
                                        break;
                                    }
                                }
                                catch { }
			                }
                            if (!wasConverted) {
				                throw;
                            }
                        }
                    }
                }
                // The reader only moves while it is still inside this element, so on return it
                // rests on this element's end element or on the node after an empty element.
                if(reader.Depth>thisLevel) {
                   reader.Read();
                }
            } while(reader.Depth>thisLevel);

			return o;
		}

        /// <summary>
        /// Matches fields by exact, case-sensitive name against the cached list, so it needs a
        /// non-null object and goes through GetTypeFieldsAndValues, which also builds the defaults.
        /// </summary>
        private FieldInfo GetFieldInfo(object o, string fieldName)
        {
            FieldInfo[] fields;
            object[] defaultValues;
            GetTypeFieldsAndValues(o.GetType(), out fields, out defaultValues);
            for (int i = 0; i < fields.Length; i++) {
                if (fields[i].Name == fieldName) {
                    return fields[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Parses an attribute value into the given type, mirroring
        /// GetXMLValueFromGenericTypeObject. Enums are parsed ignoring case, and the
        /// comma-separated member names that ToString gives for combined flags parse back. A null
        /// result is returned for Nullable types not listed and for type codes the switch does not
        /// list.
        /// </summary>
        private object GetGenericTypeObjectFromXMLValue(string xmlValue, Type fieldType)
        {
            object toRet = null;

            if (fieldType.IsEnum) {
                toRet = Enum.Parse(fieldType, xmlValue, true);
            }
            else if (fieldType.IsGenericType && fieldType.Name.StartsWith("Nullable")) {
                // For these Nullable types the extreme values read back as null. An int? written
                // as int.MaxValue comes back null, and so does a date string whose length
                // StringToDate does not accept, because it gives MinValue. bool? and double? have
                // no such values.
                if (fieldType == typeof(DateTime?)) {
                    DateTime? value = StringToDate(xmlValue);
                    if (value != DateTime.MinValue && value != DateTime.MaxValue) {
                        toRet = value;
                    }
                }
                else if (fieldType == typeof(int?)) {
                    int? value = XmlConvert.ToInt32(xmlValue);
                    if (value != int.MinValue && value != int.MaxValue) {
                        toRet = value;
                    }
                }
                else if (fieldType == typeof(bool?)) {
                    toRet = XmlConvert.ToBoolean(xmlValue);
                }
                else if (fieldType == typeof(double?)) {
                    toRet = XmlConvert.ToDouble(xmlValue);
                }
                else if (fieldType == typeof(decimal?)) {
                    decimal? value = XmlConvert.ToDecimal(xmlValue);
                    if (value != decimal.MinValue && value != decimal.MaxValue) {
                        toRet = value;
                    }
                }
                else if (fieldType == typeof(long?)) {
                    long? value = XmlConvert.ToInt64(xmlValue);
                    if (value != long.MinValue && value != long.MaxValue) {
                        toRet = value;
                    }
                }
                else if (fieldType == typeof(byte?)) {
                    // For byte? only 255 is treated this way; 0 is kept.
                    byte? value = XmlConvert.ToByte(xmlValue);
                    if (value != byte.MaxValue) {
                        toRet = value;
                    }
                }
            }
            else switch (Type.GetTypeCode(fieldType))
                {
                    // Parse failures surface as FormatException or OverflowException from
                    // XmlConvert. DeserializeFields treats FormatException, like
                    // ArgumentException, as a case for value mapping.
                    case TypeCode.String:
                        toRet = xmlValue;
                        break;
                    case TypeCode.Int32:
                        toRet = XmlConvert.ToInt32(xmlValue);
                        break;
                    case TypeCode.Boolean:
                        toRet = XmlConvert.ToBoolean(xmlValue);
                        break;
                    case TypeCode.Double:
                        toRet = XmlConvert.ToDouble(xmlValue);
                        break;
                    case TypeCode.Decimal:
                        toRet = XmlConvert.ToDecimal(xmlValue);
                        break;
                    case TypeCode.DateTime:
                        toRet = StringToDate(xmlValue);
                        break;
                    case TypeCode.Int64:
                        toRet = XmlConvert.ToInt64(xmlValue);
                        break;
                    case TypeCode.Byte:
                        toRet = XmlConvert.ToByte(xmlValue);
                        break;
                }

            return toRet;
        }
		
		/// <summary>
		/// Deserializes a basic data type
		/// </summary>
		private void DeserializeFields(object o, ref DeserializationResult info)
		{
			// get basic fields (strings etc..) that are stored as attributes
			while(reader.MoveToNextAttribute())
			{
				// iterate the .Net free attributes, filling the object
				// find an object property or field for each attribute				
				
				string fieldName = XmlConvert.DecodeName(reader.Name);

                // Walks the remaining attributes from the reader's current position, so what is
                // read depends on where the caller left the reader. Each attribute is matched to a
                // field by its decoded name, falling back to a class-level name mapping. Any
                // failure is wrapped in an InvalidOperationException that gives the field name, or
                // <NoName>, and the raw attribute value.
                FieldInfo fieldInfo = GetFieldInfo(o, fieldName);
                try {
                    bool isFieldRemaped = false;
                    if (fieldInfo == null) {
                        // The mapping's old name is compared with the raw attribute name, not the
                        // decoded one. The first matching mapping redirects to its new field name
                        // and raises RemappedField in info.
                        foreach (FieldNameConversionMappingAttribute fieldAttribute in Attribute.GetCustomAttributes(o.GetType(), typeof(FieldNameConversionMappingAttribute), true)) {
                            if (fieldAttribute.OriginalFieldName == reader.Name) {
                                isFieldRemaped = true;
                                fieldInfo = GetFieldInfo(o, fieldAttribute.NewFieldName);
                                info |= DeserializationResult.RemappedField;
                                TraceLib.Trc("Info: Field {0} of object {1} was remapped to {2}", reader.Name, o.GetType().FullName, fieldAttribute.NewFieldName);
                                break;
                            }
                        }
                    }

                    if (fieldInfo == null) {
                        info |= DeserializationResult.MissingField;
                        TraceLib.Trc("Error: Cannot deserialize field {0} of object {1}", reader.Name, o.GetType().FullName);
                    }
                    else {
                        Type fieldType = fieldInfo.FieldType;
                        string attributeValue = reader.Value;
                        try {
                            object value = GetGenericTypeObjectFromXMLValue(attributeValue, fieldType);
                            // for renamed fields we will not overwrite the valid 'already deserialized' field and just ignore the current one.
                            // by this we keep backward compatibility with changing the name of the field in the middle of the development circle.
                            if (isFieldRemaped) {
                                // A value read under an old name is stored only while the target
                                // field still equals a new default instance of its type. Since the
                                // new name wins in either order, old name first is overwritten by
                                // the new name, and new name first blocks the old one.
                                object currentFieldValue = fieldInfo.GetValue(o);
                                object emptyFieldValue = Activator.CreateInstance(fieldType);

                                if (object.Equals(currentFieldValue, emptyFieldValue)) {
                                    fieldInfo.SetValue(o, value);
                                }
                                else {
                                    TraceLib.Trc("Info: Value of field {0} was not overwritten because it already has a valid value: {1}", reader.Name, currentFieldValue);
                                }
                            }
                            else {
                                fieldInfo.SetValue(o, value);
                            }
                        }
                        catch (Exception e) {
                            bool wasConverted = false;
                            // A value that does not parse, for example an enum name that
                            // Enum.Parse rejects with ArgumentException, can be mapped by
                            // FieldValueConversionMappingAttribute entries on the field. When the
                            // raw text converted to SourceType equals SourceValue, TargetValue is
                            // formatted with the invariant culture and parsed as TargetType. Every
                            // matching attribute is applied, so the last one wins.
                            if (e is ArgumentException || e is FormatException) {
                                foreach (FieldValueConversionMappingAttribute fieldAttribute in Attribute.GetCustomAttributes(fieldInfo, typeof(FieldValueConversionMappingAttribute), true)) {
                                    try {
                                        if (Convert.ChangeType(attributeValue, fieldAttribute.SourceType).Equals(fieldAttribute.SourceValue)) {
                                            string converterValue = Convert.ToString(fieldAttribute.TargetValue, CultureInfo.InvariantCulture);
                                            fieldInfo.SetValue(o, GetGenericTypeObjectFromXMLValue(converterValue, fieldAttribute.TargetType));
                                            wasConverted = true;
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }
                            if (!wasConverted) {
                                throw;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The wrapped exception keeps the original failure as its inner exception.
                    throw new InvalidOperationException(string.Format("Cannot set field {0} to value {1}",
                                                fieldInfo != null ? fieldInfo.Name : "<NoName>",
                                                reader.Value), 
                                                ex);
                }
			}
		}
		#endregion deserialization
        
		/// <summary>
		/// Holds an exception chain as plain public fields so it can be written as XML and read
		/// back. DeserializeException rebuilds an exception of the recorded type where a usable
		/// public constructor exists.
		/// </summary>
		public class ExceptionSerializer
		{
            public string ExceptionTypeName;
            public string Message;
            public string Source;
            public string StackTrace;
            public ExceptionSerializer InnerException;

            public ExceptionSerializer(){}
            /// <summary>
            /// Copies the type name, message, source and stack trace, and recursively builds one
            /// instance for each inner exception, so the whole chain is kept.
            /// </summary>
            private ExceptionSerializer(Exception ex)
			{
                ExceptionTypeName = ex.GetType().ToString();
                Message = ex.Message;
                Source = ex.Source;
                StackTrace = ex.StackTrace;
                InnerException = ex.InnerException != null ? new ExceptionSerializer(ex.InnerException) : null;
			}

			/// <summary>
			/// Returns the XML string that ToStringXML produces for the captured chain.
			/// </summary>
			public static string SerializeException(Exception ex)
			{
                return new ExceptionSerializer(ex).ToStringXML();
			}

			/// <summary>
			/// A null entry gives no exception, which ends the recursion at the bottom of the inner
			/// chain.
			/// </summary>
			private static Exception ConvertSerialized(ExceptionSerializer es)
			{
                if (es == null) {
                    return null;
                }
                return ConvertSerialized(es, null);
			}

            private static Exception ConvertSerialized(ExceptionSerializer es, Exception innerException)
			{
                Exception e = null;
                if (es != null) {
                    // Looks up the type name as is, then with the recorded Source appended as an
                    // assembly name, and falls back to System.Exception when neither lookup works.
                    Type t = Type.GetType(es.ExceptionTypeName) ?? Type.GetType(es.ExceptionTypeName + "," + es.Source) ?? typeof (Exception);
                    string message = es.Message;
                    Exception ie = innerException ?? ConvertSerialized(es.InnerException);
                    // Maps a constructor signature, written as its parameter type names joined by
                    // "-", to the arguments to pass. The empty key matches a parameterless
                    // constructor, because joining no names gives an empty string.
                    Dictionary<string, object[]> dss = new Dictionary<string, object[]> {
                        { typeof (String) + "-" + typeof (Exception), new object[] {message, ie} },
                        { typeof (Exception) + "-" + typeof (String), new object[] {ie, message} },
                        { typeof (Exception).ToString(), new object[] {ie} },
                        { typeof (String).ToString(), new object[] { message} },
                        { "", new object[] { } }
                    };

                    // Only public constructors with at most two parameters are tried, longest
                    // first. For a type with both (string, Exception) and (string), the
                    // two-parameter one is found first, so message and inner exception are both
                    // kept. A parameter type must match exactly; a parameter of a derived
                    // exception type does not match.
                    List<ConstructorInfo> constructorList = t.GetConstructors().Cast<ConstructorInfo>().Where(ci => ci.GetParameters().Length <= 2).OrderByDescending(ci => ci.GetParameters().Length).ToList<ConstructorInfo>();

                    object[] parametersForCreate = null;
                    foreach (ConstructorInfo ci in constructorList) {
                        string ctorParameters = string.Join("-", ci.GetParameters().Cast<ParameterInfo>().Select<ParameterInfo, string>(pi => pi.ParameterType.ToString()).ToArray());
                        if (dss.ContainsKey(ctorParameters)) {
                            parametersForCreate = dss[ctorParameters];
                            break;
                        }
                    }

                    if (parametersForCreate != null) {
                        e = (Exception)Activator.CreateInstance(t, parametersForCreate);
                    }
                    else {
                        // With no matching constructor the recorded type is lost and a plain
                        // Exception carries the message and inner exception. Source is then
                        // restored in both cases.
                        e = new Exception(message, ie);
                    }
                    e.Source = es.Source;
                }
                return e;
			}

			/// <summary>
			/// Null or empty input gives null. Otherwise the rebuilt exception has the recorded
			/// type and message, and its inner exception is a JsonException holding the recorded
			/// stack trace and the converted inner chain. Passing that JsonException as the inner
			/// exception means the recorded inner chain is not converted a second time at the top
			/// level.
			/// </summary>
			public static Exception DeserializeException(string xml)
			{
                if (!String.IsNullOrEmpty(xml)) {
                    ExceptionSerializer es = QUAVORIX.Serialization.XMLs.XmlExtensions.FromStringXMLToObject<ExceptionSerializer>(xml);
                    // The JsonException constructor converts baseException.InnerException itself,
                    // so the recorded inner chain ends up below it.
                    JsonException je = new JsonException(es);
                    Exception e = ConvertSerialized(es, je);
				    return e;
				}
				return null;
			}

            /// <summary>
            /// Carries a recorded stack trace; an exception built with new has no stack trace of
            /// its own until it is thrown.
            /// </summary>
            public class JsonException : Exception
            {
                readonly string stackTrace;

                public JsonException(ExceptionSerializer baseException)
                    : base(baseException.Message, ConvertSerialized(baseException.InnerException))
                {
                    this.stackTrace = baseException.StackTrace;
                    Source = baseException.Source;
                }

                /// <summary>
                /// Always returns the recorded stack trace, including after the exception is
                /// thrown, because this getter ignores the runtime's own trace.
                /// </summary>
                public override string StackTrace
                {
                    get { return this.stackTrace; }
                }
            }
		}
	}
}
