/*
 * Maps database rows onto subclasses through reflection over fields marked with DbFieldAttribute,
 * and writes those records back as INSERT, UPDATE and DELETE statements or as XML. Reads go
 * through AssignFieldValue, which matches each column to a field, converts the value and keeps
 * unmatched columns as sorted custom fields. Writes turn each field value into a parameter through
 * GetFieldValueOrNull, append custom fields whose names don't clash with a standard column, and
 * clear the command's parameters after the statements that bind them. GetFieldValueOrNull and the
 * attribute's NullValue map between in-memory sentinels and database NULL in both directions. Two
 * static collections record reported missing and extra columns, so each is traced only once per
 * process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.IO;

using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd.DataClasses
{
	/// <summary>
	/// Base for table-mapped records: a subclass supplies DbTable and DbField attributes and a
	/// public parameterless constructor for the generic readers. It carries a sorted list of extra
	/// columns and optional per-language descriptions.
	/// </summary>
	[Serializable]
  [KnownType("GetKnownTypes")]
  public abstract class LocalDBClassBase {
		/// <summary>
		/// Sorted messages about mapped fields whose column was absent from a reader; shared by all
		/// subclasses so each message is traced only once.
		/// </summary>
		private static readonly List<string> missingFields = new List<string>();

  	/// <summary>
  	/// Columns with no matching mapped field, kept sorted so the indexer and DeleteCustomField can
  	/// binary-search it; the indexer setter re-sorts after every add.
  	/// </summary>
  	private List<NonStandardField> otherFields;

		/// <summary>
		/// Translated descriptions; excluded from binary serialization, so a deserialized object
		/// has none until they are assigned again.
		/// </summary>
		[NonSerialized]
		private DbLanItem[] translations;
		/// <summary>
		/// Table name set through SetTableName; when set it takes precedence over the DbTable
		/// attribute.
		/// </summary>
		private string tableName;
		/// <summary>
		/// Extra SQL that InsertRecord runs after its INSERT, or on its own when the record needs
		/// no INSERT.
		/// </summary>
		public string ExecuteSql;
		/// <summary>
		/// Lazily created set of "type,COLUMN" keys, so each unmapped column is traced once per
		/// type.
		/// </summary>
		private static StringCollection nonStandardFields;

    /// <summary>
    /// Lists every type in this assembly assignable to this class, including the class itself, for
    /// the KnownType attribute used by data-contract serialization.
    /// </summary>
    private static Type[] GetKnownTypes(){
      var knownTypes = new List<Type>();
      foreach(var knownType in System.Reflection.Assembly.GetExecutingAssembly().GetTypes()){
        if (typeof (LocalDBClassBase).IsAssignableFrom(knownType))
        {
          knownTypes.Add(knownType);
        }
      }

      return knownTypes.ToArray();
    }

		/// <summary>
		/// MemberwiseClone gives a shallow copy; the custom field list and translations are then
		/// rebuilt from per-item copies so edits on the copy don't reach the source. Any other
		/// reference fields stay shared.
		/// </summary>
		public virtual LocalDBClassBase GetACopy() {
			LocalDBClassBase copy = (LocalDBClassBase) MemberwiseClone();
			copy.otherFields = new List<NonStandardField>();
			foreach (var f in otherFields)
				copy.otherFields.Add(f.GetACopy());
			if (translations != null) {
				copy.translations = new DbLanItem[translations.Length];
				for (int i = 0; i < translations.Length; i++)
					copy.translations[i] = (DbLanItem)translations[i].GetACopy();
			}
			return copy;
		}

		public List<NonStandardField> OtherFields {
			get { return otherFields; }
		}

		/// <summary>
		/// Returns the first custom field whose name matches ignoring case by upper-casing both
		/// sides, or null when there are none; this is a linear scan, not the binary search the
		/// indexer uses.
		/// </summary>
		public NonStandardField GetOtherFieldByname(string name) {
			NonStandardField ret = null;
			if (otherFields != null && otherFields.Count > 0)
				ret = otherFields.Where(f => f.Name.ToUpper() == name.ToUpper()).FirstOrDefault();
			return ret;
		}

		public DbLanItem[] Translations { get { return translations; } set { translations = value; } }

		/// <summary>
		/// Every instance starts with an empty custom field list, which GetACopy, the indexer and
		/// the write paths depend on.
		/// </summary>
		protected LocalDBClassBase() {
			this.otherFields = new List<NonStandardField>(); }
		/// <summary>
		/// Reads and writes custom fields by binary search with a probe that carries only the name,
		/// so ordering comes from NonStandardField's own comparison. Reading an absent name returns
		/// null; writing one adds it and re-sorts.
		/// </summary>
		public object this[string fieldName] {
			get {
				NonStandardField f = new NonStandardField(fieldName, 0);
				int pos = otherFields.BinarySearch(0, otherFields.Count, f, null);
				if (pos >= 0)
					return otherFields[pos].Value;
				else
					return null;
			}
			set {
				NonStandardField f = new NonStandardField(fieldName, 0);
				int pos = otherFields.BinarySearch(0, otherFields.Count, f, null);
				if (pos >= 0) {
					otherFields[pos].Value = value;
				}
				else {
					otherFields.Add(new NonStandardField(fieldName, value));
					otherFields.Sort();
				}
			}
		}

		/// <summary>
		/// Reads the public field named ID by reflection and casts it to int. A type that has no ID
		/// field but has a public GUID field yields 0; a type with neither throws.
		/// </summary>
		public int GetID() {
			FieldInfo fi = this.GetType().GetField("ID");
			if (fi == null) {
				// GUID table
				if (GetType().GetField("GUID") == null)
		    	throw new ArgumentException("The field ID is not present in class " + GetType().FullName);
				return 0;
			}
			return (int)fi.GetValue(this);
		}

		/// <summary>
		/// Needs a public field named ID that accepts an int; InsertRecord and SetIdFromUniqueKey
		/// call this.
		/// </summary>
		public void SetID(int id) {
			FieldInfo fi = this.GetType().GetField("ID");
			if (fi == null)
	    	throw new ArgumentException("The field ID is not present in class " + GetType().FullName);
			fi.SetValue(this, id);
		}

		/// <summary>
		/// The attribute lookup also searches base classes, so a subclass can inherit its table
		/// from an ancestor.
		/// </summary>
		public string GetTableName() {
			if (tableName != null)
				return tableName;
			DbTableAttribute dta = (DbTableAttribute) Attribute.GetCustomAttribute(GetType(), typeof(DbTableAttribute), true);
			if (dta == null)
	    	throw new ArgumentException("The attribute DbTable is not present in class " + GetType().FullName);
			return dta.TableName;
		}

		public void SetTableName(string tablename) {
			this.tableName = tablename;
		}

		/// <summary>
		/// Returns the column name of the first public field flagged IsReferenceField, or an empty
		/// string, which Serialize uses to mean no reference field.
		/// </summary>
		public string GetReferenceField() {
			FieldInfo[] fields = this.GetType().GetFields();
			foreach (FieldInfo fi in fields)
				if (fi.IsDefined(typeof(DbFieldAttribute), true)) {
					object[] attrs = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
					DbFieldAttribute dbfa = (attrs.Length > 0) ? (DbFieldAttribute)attrs[0] : null;
					if (dbfa != null && dbfa.IsReferenceField)
						return dbfa.FieldName;
				}
			return "";
		}

		/// <summary>
		/// For each translation in the given language, overwrites the mapped field whose column
		/// matches its FieldName with its description. A negative language, no translations, or a
		/// name with no matching field changes nothing.
		/// </summary>
		public void TranslateDescriptions(int languageID) {
			if (languageID < 0 || translations == null)
				return;
			for (int i = 0; i < translations.Length; i++) {
				DbLanItem distr = translations[i];
				if (distr.LanguageID == languageID)
					UpdateStandardFieldByName(distr.FieldName, distr.Description);
			}
		}

		/// <summary>
		/// Searches public and non-public instance fields for the first DbField whose column name
		/// matches ignoring case and assigns the value through reflection. Returns false when none
		/// matches; a value that the field's type can't take makes SetValue throw.
		/// </summary>
		public bool UpdateStandardFieldByName(string fieldName, object newValue) {
			bool res = false;
			FieldInfo[] fields = this.GetType().GetFields(
					BindingFlags.NonPublic | BindingFlags.Public |  // limit it to instance fields only
					BindingFlags.Instance);
			foreach (FieldInfo fi in fields)
				if (fi.IsDefined(typeof(DbFieldAttribute), true)) {
					object[] attrs = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
					DbFieldAttribute dbfa = (attrs.Length > 0) ? (DbFieldAttribute)attrs[0] : null;
					if (dbfa != null && string.Compare(dbfa.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) == 0) {
						fi.SetValue(this, newValue);
						res = true;
						break;
					}
				}
			return res;
		}


		/// <summary>
		/// Same case-insensitive search as UpdateStandardFieldByName, comparing lower-cased names;
		/// null is returned both when no field matches and when the matching field holds null.
		/// </summary>
		public object GetStandardFieldByName(string fieldName) {
			FieldInfo[] fields = this.GetType().GetFields(
					BindingFlags.NonPublic | BindingFlags.Public |  // limit it to instance fields only
					BindingFlags.Instance);
			foreach (FieldInfo fi in fields)
				if (fi.IsDefined(typeof(DbFieldAttribute), true)) {
					object[] attrs = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
					DbFieldAttribute dbfa = (attrs.Length > 0) ? (DbFieldAttribute)attrs[0] : null;
					if (dbfa != null && dbfa.FieldName.ToLower() == fieldName.ToLower()) {
						return fi.GetValue(this);
					}
				}

			return null;
		}

		public void ClearCustomFields() {
			otherFields.Clear();
		}

		/// <summary>
		/// Uses the same sorted binary search as the indexer; an absent name is ignored.
		/// </summary>
		public void DeleteCustomField(string fieldName) {
			NonStandardField f = new NonStandardField(fieldName, 0);
			int pos = otherFields.BinarySearch(0, otherFields.Count, f, null);
			if (pos >= 0)
				otherFields.RemoveAt(pos);
		}

		/// <summary>
		/// Writes only the mapped fields; custom fields are left out.
		/// </summary>
		public void Serialize(XmlWriter writer) {
      Serialize(writer, false);
		}

    /// <summary>
    /// Writes one element named after the lower-cased table name. A reference_field attribute is
    /// added when a reference field exists, and unique_key lists the lower-cased key members joined
    /// by ", ", for example "code, branch".
    /// </summary>
    public void Serialize(XmlWriter writer, bool includeCustomFields) {
			writer.WriteStartElement(GetTableName().ToLower());

      string referenceField = GetReferenceField();
			if (referenceField != "")
				writer.WriteAttributeString("reference_field", referenceField);

			FieldInfo[] fields = this.GetType().GetFields();
			string uniqueKey = "";
			// attrs lines up with fields by index; fields without DbField get a null entry.
			DbFieldAttribute[] attrs = GetDbAttributes(fields);
			for (int i=0; i<attrs.Length; i++)
				if (attrs[i] != null && attrs[i].IsUniqueKeyMember)
					uniqueKey = uniqueKey + attrs[i].FieldName.ToLower() + ", ";
			// The last two characters are the trailing ", " left by the loop above.
			if (uniqueKey != "")
				writer.WriteAttributeString("unique_key", uniqueKey.Substring(0, uniqueKey.Length-2));

      // Skips the id column, the reference field, and nullable fields that hold null or their
      // NullValue, so only real values become child elements.
      foreach (FieldInfo fi in fields) {
				if (fi.IsDefined(typeof(DbFieldAttribute), true)) {
					object[] attri = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
					DbFieldAttribute dbfa = (attri.Length > 0) ? (DbFieldAttribute)attri[0] : null;
					if (dbfa != null) {
						string fieldName = dbfa.FieldName;
						if (fieldName.ToLower() == "id")
							continue;
						if (referenceField != "" && referenceField.ToLower() == fieldName.ToLower())
							continue;
						if (dbfa.Nullable && (fi.GetValue(this) == null || (dbfa.NullValue != null && dbfa.NullValue.Equals(fi.GetValue(this)))))
							continue;

						object fo = fi.GetValue(this);
						Type ft = fi.FieldType;
						SerializeField(writer, fieldName, ft, fo);
					}
				}
			}

      if (includeCustomFields) {
        foreach (NonStandardField f in OtherFields) {
          // The type comes from the runtime value, so a boxed nullable arrives as its underlying
          // type; a null value is not written.
          if (f.DoSaveOnDb && f.Value != null)
            SerializeField(writer, f.Name, f.Value.GetType(), f.Value);
        }
      }

      // closing element
			writer.WriteEndElement();
		}

    // isparent: serialize in separated structures, to allow robust deserialization, ignoring unknown tables
    public void Serialize(XmlWriter writer, bool includeCustomFields, bool isParent) {
      // Only the outermost call opens a wrapper named table_structure_ plus the table name, which
      // is not lower-cased here; children are called with isParent false, so every record of the
      // tree sits in that single wrapper.
      if(isParent)
        writer.WriteStartElement("table_structure_" + GetTableName());
      Serialize(writer, includeCustomFields);
      // Children are written after this record's element has been closed, as siblings, and their
      // own children follow recursively.
      if (this is IChildBearer && ((IChildBearer) this).Children != null) {
        foreach (LocalDBClassBase row in ((IChildBearer) this).Children)
          row.Serialize(writer, includeCustomFields, false);
      }
      if (isParent)
        writer.WriteEndElement();
    }

		/// <summary>
		/// Builds an XML string for this record with custom fields included, inside a
		/// table_structure root.
		/// </summary>
		public string SerializeToXml() {
			return SerializeToXml(true);
		}

    /// <summary>
    /// Each child serializes itself into its own string, without the root, and is inserted
    /// unchanged with WriteRaw, so the whole tree nests under the one root opened by the top call.
    /// </summary>
    private string SerializeToXml(bool isParent) {
			StringWriter sw = new StringWriter();
			using (XmlTextWriter writer = new XmlTextWriter(sw)) {
        if(isParent)
					writer.WriteStartElement("table_structure");
        Serialize(writer, true);
        if (this is IChildBearer && ((IChildBearer) this).Children != null) {
          foreach (LocalDBClassBase row in ((IChildBearer)this).Children)
          {
            var childXML = row.SerializeToXml(false);
            writer.WriteRaw(childXML);
          }
        }
        if(isParent)
					writer.WriteEndElement();
			}
			return sw.ToString();
		}

    /// <summary>
    /// Maps the declared type to a type attribute: int, enum and bool become "int", decimal and
    /// decimal? become "decimal", DateTime and DateTime? become "date". Any other type throws. No
    /// element is written when the value is null, which covers nullable fields with no value.
    /// </summary>
    public void SerializeField(XmlWriter writer, string fieldName, Type t, object fieldValue) {
      string dataType = "";
      string value = "";

      if (t == typeof(int)) {
        dataType = "int";
        value = XmlConvert.ToString((int)fieldValue);
      }
      else if (t == typeof(decimal)) {
        dataType = "decimal";
        value = XmlConvert.ToString((decimal)fieldValue);
      }
      else if (t == typeof(DateTime)) {
        dataType = "date";
        DateTime val = Convert.ToDateTime(fieldValue);
        // A value with no time part is written as yyyyMMdd; otherwise the time is appended after a
        // T in invariant culture.
        if (val == val.Date)
          value = val.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        else if (val.Date.Millisecond == 0)
          value = val.ToString("yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        else
          value = val.ToString("yyyyMMddTHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
      }
      else if (t == typeof(string)) {
        dataType = "string";
        value = Convert.ToString(fieldValue);
      }
      else if (t.BaseType == typeof(Enum)) {
        dataType = "int";
        value = Convert.ToInt32(fieldValue).ToString();
      }
      else if (t == typeof(bool)) {
        dataType = "int";
        value = Convert.ToInt32(fieldValue).ToString();
      }
      else if (t == typeof(decimal?)) {
        dataType = "decimal";
        decimal? val = (decimal?) fieldValue;
        if (val.HasValue)
          value = XmlConvert.ToString(val.Value);
      }
      else if (t == typeof(int?)) {
        dataType = "int";
        int? val = (int?) fieldValue;
        if (val.HasValue)
          value = XmlConvert.ToString(val.Value);
      }
      else if (t == typeof(DateTime?)) {
        dataType = "date";
        DateTime? val = (DateTime?) fieldValue;
        if (val.HasValue) {
          // Unlike the DateTime branch, a nullable date with a time of day never gets
          // milliseconds.
          if (val.Value == val.Value.Date)
            value = val.Value.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
          else
            value = val.Value.ToString("yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
      }
      else if (dataType == "")
        throw new ApplicationException("Cannot serialize type " + t);

      if (fieldValue != null) {
        writer.WriteStartElement(fieldName.ToLower());
        writer.WriteAttributeString("type", dataType);
        writer.WriteString(value);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Returns an array parallel to fields, with null where a field has no DbField attribute; every
    /// reader and writer here relies on that index alignment.
    /// </summary>
    public static DbFieldAttribute[] GetDbAttributes(FieldInfo[] fields) {
			DbFieldAttribute[] attributes = new DbFieldAttribute[fields.Length];
			for (int i=0; i<fields.Length; i++)
				attributes[i] = (DbFieldAttribute)Attribute.GetCustomAttribute(fields[i], typeof(DbFieldAttribute));
			return attributes;
		}

		/// <summary>
		/// Checks that every mapped column exists in the reader. GetOrdinal can throw for an
		/// unknown name; the empty catch leaves found false, so the finally block reports the
		/// field. An empty FieldName counts as present.
		/// </summary>
		private static void CheckFieldNames(Type type, FieldInfo[] fields, DbFieldAttribute[] attributes, IDataReader reader) {
			for (int i=0; i<attributes.Length; i++) {
				if (attributes[i] != null) {
					string fieldName = attributes[i].FieldName;
					bool found = false;
					try {
						found = (string.IsNullOrEmpty(fieldName) || reader.GetOrdinal(fieldName) >= 0);
					} catch {
					}
					finally {
						if (!found) {
							string msg = String.Format("Database field {0} of {1}.{2} not present in related table", fieldName, type.Name, fields[i].Name);
		        	// The list is sorted after every add so this binary search stays valid.
		        	int pos = missingFields.BinarySearch(msg);
							if (pos < 0) {
								Trace.Trc(msg);
								missingFields.Add(msg);
								missingFields.Sort();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The column name is upper-cased and compared exactly with each attribute's FieldName. The
		/// first field that matches receives the converted value; when none matches, the value
		/// becomes a custom field.
		/// </summary>
		private static void AssignFieldValue(LocalDBClassBase o, FieldInfo[] fields, DbFieldAttribute[] attributes, string fieldName, object data) {
			fieldName = fieldName.ToUpper();
			int fsi;
			for (fsi = 0; fsi < fields.Length; fsi++) {
				FieldInfo fi = fields[fsi];
				DbFieldAttribute attr = attributes[fsi];
				if (attr != null && attr.FieldName == fieldName) {
					// For null or DBNull the field is set only when the NullValue has exactly the
					// field's type, or when the attribute is Nullable, NullValue is null and the
					// field is a Nullable<T>. Example: an int field with NullValue -1 becomes -1;
					// an int? field with Nullable and no NullValue becomes null. In every other
					// case the field keeps its current value.
					if (data == null || data is DBNull) {
						if ((attr.NullValue == null || fi.FieldType != attr.NullValue.GetType())
							&& (!attr.Nullable || attr.NullValue != null || Nullable.GetUnderlyingType(fi.FieldType) == null))
							break;
						fi.SetValue(o, attr.NullValue);
						break;
					}
					else {
						try {
							Type t = fi.FieldType;
							// Enums and bools are read as integers, so a stored 0 becomes false
							// and any other number true.
							if (t.IsSubclassOf(typeof(Enum)))
								fi.SetValue(o, Enum.ToObject(t, Convert.ToInt32(data)));
							else if (t == typeof(bool))
								fi.SetValue(o, Convert.ToBoolean(Convert.ToInt32(data)));
							else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>)) {
								Type[] genArgTypes = t.GetGenericArguments();
								if (genArgTypes.Length == 1 && genArgTypes[0].IsSubclassOf(typeof(Enum)))
									fi.SetValue(o, Enum.ToObject(genArgTypes[0], Convert.ToInt32(data)));
								else if (t == typeof(Nullable<decimal>))
									fi.SetValue(o, Decimal.Round(SafeConvertToDecimal(data), 5));
								else if (genArgTypes.Length == 1 && data.GetType() != genArgTypes[0])
									fi.SetValue(o, Convert.ChangeType(data, genArgTypes[0], CultureInfo.CurrentCulture));
								else
									fi.SetValue(o, data);
							}
							else if (t == typeof(decimal))
								fi.SetValue(o, Decimal.Round(SafeConvertToDecimal(data), 5));
							else
								fi.SetValue(o, Convert.ChangeType(data, fi.FieldType, null));
						}
						catch (Exception ex) {
							// Wraps any conversion failure with the class, field and both types so
							// the column at fault can be found.
							throw(
								new ApplicationException(string.Format("Invalid type of field {0}.{1}\nClass type={2}, Data type={3}",
								  o.GetType(), fi.Name, fi.FieldType, data.GetType()), ex));
						}
					}
					break;
				}
			}
			// Reached only when the loop ran to the end without a match; each type and column pair
			// is traced once.
			if (fsi == fields.Length) {
				if (nonStandardFields == null)
					nonStandardFields = new StringCollection();
				string os = o.GetType().ToString() + "," + fieldName;
				if (nonStandardFields.IndexOf(os) < 0) {
					Trace.TrcFull("{0}, Non standard field {1} added", o.GetType().Name, fieldName);
					nonStandardFields.Add(os);
				}
			}
			// A DBNull in an unmapped column does not create a custom field, but a plain null
			// does.
			if (fsi == fields.Length && !(data is DBNull))
				o[fieldName] = data;
		}

		/// <summary>
		/// The comparison is done as double, so a value exactly equal to either constant maps to
		/// Decimal.MaxValue or Decimal.MinValue instead of failing in Convert.ToDecimal.
		/// </summary>
		private static decimal SafeConvertToDecimal(object data) {
      // dirty hack to convert value "7.9228162514264337593543950335E+28" which is the boxit from a null value to decimal value
			if (Convert.ToDouble(data) == 7.922816251426434E+28) {
        return Decimal.MaxValue;
      }
      if (Convert.ToDouble(data) == -7.922816251426434E+28) {
        return Decimal.MinValue;
      }

			return Convert.ToDecimal(data);
		}

		[Obsolete("Use the generic version instead")]
    public static Array SelectRecordArray(IDataReader reader, Type type) {
			// int.MaxValue as the limit means every row is read.
			return SelectRecordArray(reader, type, int.MaxValue);
		}

		[Obsolete("Use the generic version instead")]
    public static Array SelectRecordArray(IDataReader reader, Type type, int maxRecords) {
      // Reflects over public and non-public instance fields, checks the reader's columns once,
      // then builds one instance per row through Activator.CreateInstance.
      FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
      DbFieldAttribute[] attributes = GetDbAttributes(fields);
      CheckFieldNames(type, fields, attributes, reader);
			ArrayList lst = new ArrayList();
      while (reader.Read()) {
        LocalDBClassBase o = (LocalDBClassBase)Activator.CreateInstance(type);
        for (int i = 0; i < reader.FieldCount; i++)
          AssignFieldValue(o, fields, attributes, reader.GetName(i), reader.GetValue(i));
        lst.Add(o);
				// The limit is checked after adding, so at most maxRecords rows are read and the
				// reader stays open on the rest.
				if (lst.Count >= maxRecords)
					break;
      }
      return lst.ToArray(type);
    }

		public static T[] SelectRecordArray<T>(GenericDbCommand cmd) where T : LocalDBClassBase, new() {
			return SelectRecordArray<T>(cmd, null, int.MaxValue);
		}

		public static T[] SelectRecordArray<T>(GenericDbCommand cmd, string sql) where T : LocalDBClassBase, new() {
			return SelectRecordArray<T>(cmd, sql, int.MaxValue);
		}

		/// <summary>
		/// A null sql keeps the CommandText already on the command. The reader is disposed when the
		/// method returns.
		/// </summary>
		public static T[] SelectRecordArray<T>(GenericDbCommand cmd, string sql, int maxRecords) where T : LocalDBClassBase, new() {
			if (sql != null)
				cmd.CommandText = sql;
			using (GenericDataReader reader = cmd.ExecuteReader()) {
				Type type = typeof(T);
				FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
				DbFieldAttribute[] attributes = GetDbAttributes(fields);
				CheckFieldNames(type, fields, attributes, reader);
				List<T> lst = new List<T>();
				while (reader.Read()) {
					T o = new T();
					for (int i = 0; i < reader.FieldCount; i++) {
						// On PostgreSql, columns whose data type name is timestamp are not
						// assigned at all, so those fields keep their defaults and no custom field
						// is made for them.
						if(!(cmd.Connection != null && cmd.Connection.Provider == ProviderType.PostgreSql && reader.GetDataTypeName(i) == "timestamp"))
							AssignFieldValue(o, fields, attributes, reader.GetName(i), reader.GetValue(i));
					}
					lst.Add(o);
					if (lst.Count >= maxRecords)
						break;
				}
				return lst.ToArray();
			}
		}

		[Obsolete("Use the generic version instead")]
    public static LocalDBClassBase SelectRecord(IDataReader reader, Type type) {
			LocalDBClassBase o = null;
      if (reader.Read()) {
        o = (LocalDBClassBase)Activator.CreateInstance(type);
				FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
				DbFieldAttribute[] attributes = GetDbAttributes(fields);
				CheckFieldNames(type, fields, attributes, reader);
        for (int i = 0; i < reader.FieldCount; i++)
          AssignFieldValue(o, fields, attributes, reader.GetName(i), reader.GetValue(i));
      }
      return o;
    }

    /// <summary>
    /// Generic form of the single-row read: the first row is mapped onto a new T, and null comes
    /// back when the reader has no rows.
    /// </summary>
    public static T SelectRecord<T>(IDataReader reader) where T : LocalDBClassBase, new() {
			T o = null;
			Type type = typeof(T);
      if (reader.Read()) {
        o = new T();
				FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
				DbFieldAttribute[] attributes = GetDbAttributes(fields);
				CheckFieldNames(type, fields, attributes, reader);
        for (int i = 0; i < reader.FieldCount; i++)
          AssignFieldValue(o, fields, attributes, reader.GetName(i), reader.GetValue(i));
      }
      return o;
    }

    public static T SelectRecord<T>(GenericDbCommand cmd) where T : LocalDBClassBase, new() {
			return SelectRecord<T>(cmd, null);
		}

    /// <summary>
    /// Executes the command and maps its first row, disposing the reader afterwards.
    /// </summary>
    public static T SelectRecord<T>(GenericDbCommand cmd, string sql) where T : LocalDBClassBase, new() {
			if (sql != null)
				cmd.CommandText = sql;
			using (GenericDataReader reader = cmd.ExecuteReader())
				return SelectRecord<T>(reader);
		}

		/// <summary>
		/// Maps a DataRow by column name with the same rules as the readers, but without the
		/// missing-column check; null in gives null out.
		/// </summary>
		public static T ConvertDataRow<T>(DataRow row) where T : LocalDBClassBase, new() {
			if (row == null)
				return null;
			FieldInfo[] fields = typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
			DbFieldAttribute[] attributes = GetDbAttributes(fields);
			DataColumnCollection columns = row.Table.Columns;
			T o = new T();
			for (int i = 0; i < columns.Count; i++)
				AssignFieldValue(o, fields, attributes, columns[i].ColumnName, row[i]);
			return o;
		}

		/// <summary>
		/// Builds one T per row, reusing the reflection data for every row; a null table yields
		/// null.
		/// </summary>
		public static T[] ConvertDataTable<T>(DataTable table) where T : LocalDBClassBase, new() {
			if (table == null)
				return null;
			FieldInfo[] fields = typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
			DbFieldAttribute[] attributes = GetDbAttributes(fields);
			DataColumnCollection columns = table.Columns;
			T[] arr = new T[table.Rows.Count];
			for (int r = 0; r < arr.Length; r++) {
				T o = new T();
				DataRow row = table.Rows[r];
				for (int i = 0; i < columns.Count; i++)
					AssignFieldValue(o, fields, attributes, columns[i].ColumnName, row[i]);
				arr[r] = o;
			}
			return arr;
		}

		public static void InsertRecord(GenericDbCommand cmd, LocalDBClassBase record) {
			InsertRecord(cmd, record, false);
		}

		/// <summary>
		/// By default the ID is taken from the sequence before inserting.
		/// </summary>
		public static void InsertRecord(GenericDbCommand cmd, LocalDBClassBase record, bool insertNonStandardFields) {
			InsertRecord(cmd, record, insertNonStandardFields, true);
		}

		public static void InsertRecord(GenericDbCommand cmd, LocalDBClassBase record, bool insertNonStandardFields, bool getID) {
			FieldInfo[] fields = record.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
			DbFieldAttribute[] attributes = GetDbAttributes(fields);
			// When reflection finds exactly two fields and the record has no custom fields, no
			// INSERT is built; only ExecuteSql runs, if set.
			if (fields.Length == 2 && record.otherFields.Count == 0) {
				if (!string.IsNullOrEmpty(record.ExecuteSql)) {
					cmd.CommandText = record.ExecuteSql;
					cmd.ExecuteNonQuery();
				}
				return;
			}
			Stopwatch watch = Stopwatch.StartNew();
			// The new ID is fetched from SelectNextval for the table, inside the command's
			// transaction, and stored on the record before the INSERT, so the caller can read it
			// afterwards.
			if (getID && record.GetType().GetField("ID") != null) {
				record.SetID(cmd.Connection.SelectNextval(cmd.Transaction, record.GetTableName()));
				Trace.TrcFull("Select next val {0} ms", watch.ElapsedMilliseconds);
			}
			StringBuilder fieldList = new StringBuilder();
			StringBuilder valueList = new StringBuilder();
			Dictionary<string, bool> nameMap = new Dictionary<string, bool>();
			fieldList.AppendFormat("INSERT INTO {0}(", record.GetTableName());
			for (int i = 0; i < fields.Length; i++) {
				DbFieldAttribute attr = attributes[i];
				// Temporary fields are never written. Values that GetFieldValueOrNull turns into
				// DBNull are left out of the column list, so the database default applies.
				// nameMap.Add throws if two mapped fields share a lower-cased name.
				if (attr != null && !attr.IsTemporary) {
					object o = GetFieldValueOrNull(fields[i].GetValue(record), attr);
					if (o != DBNull.Value) {
            nameMap.Add(attr.FieldName.ToLower(), true);
						fieldList.AppendFormat("{0},", attr.FieldName);
						valueList.AppendFormat("{0},", cmd.MakeParamName(attr.FieldName));
						GenericDbDataParameter par = cmd.CreateParameter();
						// XML fields are bound through SetXmlTypeParameter with the value's string
						// form.
						if (attr.IsXML) {
							par.SetXmlTypeParameter(attr.FieldName, o.ToString());
						}
						else {
							par.ParameterName = cmd.MakeParamName(attr.FieldName);
							par.Value = o;
						}
						cmd.AddParameter(par);
					}
				}
			}
			// Custom fields are added only when they are set to be saved and are not null or
			// empty, and only if no standard column already uses the name.
			if (insertNonStandardFields) {
				foreach (NonStandardField f in record.otherFields)
					if (f.DoSaveOnDb && f.Value != null && f.Value.ToString() != "") {
            if (nameMap.ContainsKey(f.Name.ToLower())) {
              Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a standard field", f.Name, record.GetTableName());
              continue;
            }
            fieldList.AppendFormat("{0},", f.Name);
						valueList.AppendFormat("{0},", cmd.MakeParamName(f.Name));
						GenericDbDataParameter par = cmd.CreateParameter();
						par.ParameterName = cmd.MakeParamName(f.Name);
						par.Value = f.Value;
						cmd.AddParameter(par);
					}
			}
			// Every name and placeholder was appended with a trailing comma; dropping the last one
			// gives, for example, "INSERT INTO T(A,B) VALUES (pA,pB)", with the placeholder form
			// coming from MakeParamName.
			fieldList.Length--;
			valueList.Length--;
			fieldList.Append(") VALUES (");
			fieldList.Append(valueList);
			fieldList.Append(")");
			cmd.CommandText = fieldList.ToString();
			cmd.ExecuteNonQuery();
			// Parameters are cleared before ExecuteSql runs so the follow-up statement doesn't
			// inherit them; if the INSERT throws, they stay on the command.
			cmd.ClearParameters();
			// Execute an additional sql after the insert
			if (!string.IsNullOrEmpty(record.ExecuteSql)) {
				cmd.CommandText = record.ExecuteSql;
				cmd.ExecuteNonQuery();
			}
			Trace.TrcFull("Insert record {0} ms", watch.ElapsedMilliseconds);
		}

    /// <summary>
    /// Builds "SELECT id FROM table WHERE ..." from every IsUniqueKeyMember field, binding non-null
    /// values and writing IS NULL for the rest. It throws when no field is a key member, treats a
    /// result that converts to 0 as no match, and otherwise stores the ID found on the record.
    /// </summary>
    private static bool SetIdFromUniqueKey(LocalDBClassBase record, FieldInfo[] fields,
      DbFieldAttribute[] attributes, GenericDbCommand cmd) {
      string condition = "SELECT id FROM " + record.GetTableName();
      int attrCount = 0;
      for (int i = 0; i < fields.Length; i++) {
        FieldInfo fi = fields[i];
        DbFieldAttribute attr = attributes[i];
        if (attr != null && attr.IsUniqueKeyMember) {
          condition += attrCount == 0 ? " WHERE " : " AND ";
          condition += attr.FieldName;
          object o = GetFieldValueOrNull(fi.GetValue(record), attr);
          if (o == DBNull.Value)
            condition += " IS NULL";
          else {
            condition += "=" + cmd.MakeParamName(attr.FieldName);
            GenericDbDataParameter par = cmd.CreateParameter();
            par.ParameterName = cmd.MakeParamName(attr.FieldName);
            par.Value = o;
            cmd.AddParameter(par);
          }
          attrCount++;
        }
      }
      if (attrCount == 0)
        throw new System.ArgumentException("The class " + record.GetType().Name + " has no fields with IsPrimaryKeyMember flags");
      cmd.CommandText = condition;
      int id;
      try {
        id = SafeConvert.ToInt32(cmd.ExecuteScalar());
      }
      finally {
        // Parameters are cleared even when the query fails, so the UPDATE or DELETE that follows
        // starts with none.
        cmd.ClearParameters();
      }
      if (id == 0)
        return false;
      else
        record.SetID(id);
			return true;
		}

		public static bool UpdateRecord(GenericDbCommand cmd, LocalDBClassBase record, bool updateNonStandardFields) {
			return UpdateRecord(cmd, record, updateNonStandardFields, true);
		}

		/// <summary>
		/// With usePrimaryKey false, the ID is looked up from the unique key first, and false is
		/// returned when no row matches. Every non-temporary mapped field except ID or GUID is set,
		/// nulls included; the ID or GUID field, compared case-sensitively, supplies the WHERE
		/// clause.
		/// </summary>
		public static bool UpdateRecord(GenericDbCommand cmd, LocalDBClassBase record, bool updateNonStandardFields, bool usePrimaryKey) {
			FieldInfo[] fields = record.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
			DbFieldAttribute[] attributes = GetDbAttributes(fields);
      if (!usePrimaryKey && !SetIdFromUniqueKey(record, fields, attributes, cmd))
        return false;
			StringBuilder query = new StringBuilder();
			Dictionary<string, bool> nameMap = new Dictionary<string, bool>();
			Stopwatch watch = Stopwatch.StartNew();
			object refValue = 0;
			string refName = "";
			query.AppendFormat("UPDATE {0} SET ", record.GetTableName());
			for (int i = 0; i < fields.Length; i++) {
				DbFieldAttribute attr = attributes[i];
				if (attr != null && !attr.IsTemporary) {
					object o = GetFieldValueOrNull(fields[i].GetValue(record), attr);
					if (attr.FieldName == "ID" || attr.FieldName == "GUID") {
						refValue = o;
						refName = attr.FieldName;
					} else {
						nameMap.Add(attr.FieldName.ToLower(), true);
						query.AppendFormat("{0}={1},", attr.FieldName, cmd.MakeParamName(attr.FieldName));
						GenericDbDataParameter par = cmd.CreateParameter();
						if (attr.IsXML) {
							par.SetXmlTypeParameter(attr.FieldName, o.ToString());
						} else {
							par.ParameterName = cmd.MakeParamName(attr.FieldName);
							par.Value = o;
						}
						cmd.AddParameter(par);
					}
				}
			}
			// Unlike insert, custom fields that are null or empty are written as NULL, which
			// clears the column.
			if (updateNonStandardFields) {
				foreach (NonStandardField f in record.otherFields)
					if (f.DoSaveOnDb) {
            if (nameMap.ContainsKey(f.Name.ToLower())) {
              Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a standard field", f.Name, record.GetTableName());
              continue;
            }
            query.AppendFormat("{0}={1},", f.Name, cmd.MakeParamName(f.Name));
						object o = f.Value;
						if (o == null || o.ToString() == "")
							o = DBNull.Value;
						GenericDbDataParameter par = cmd.CreateParameter();
						par.ParameterName = cmd.MakeParamName(f.Name);
						par.Value = o;
						cmd.AddParameter(par);
					}
			}
			// Drops the trailing comma of the SET list before the WHERE clause is added.
			query.Length--;
			query.AppendFormat(" WHERE {0}={1}", refName, cmd.MakeParamName(refName));
			GenericDbDataParameter refPar = cmd.CreateParameter();
			refPar.ParameterName = cmd.MakeParamName(refName);
			refPar.Value = refValue;
			cmd.AddParameter(refPar);
			cmd.CommandText = query.ToString();
			try {
				// Returns true only when at least one row changed; parameters are cleared whether
				// or not it throws.
				return cmd.ExecuteNonQuery() > 0;
			}
			finally {
				cmd.ClearParameters();
				Trace.TrcFull("Update record {0} ms", watch.ElapsedMilliseconds);
			}
		}

		/// <summary>
		/// Converts a value into what should be stored: null, an empty string, DateTime.MinValue
		/// and DateTime.MaxValue become DBNull. For Nullable attributes a value equal to NullValue
		/// also becomes DBNull; decimals and enums are compared numerically with an int NullValue,
		/// because a boxed -1m never Equals a boxed -1.
		/// </summary>
		public static object GetFieldValueOrNull(object o, DbFieldAttribute attribute) {
			if (o == null || o.ToString() == "")
				o = DBNull.Value;
			else if (o is DateTime) {
				DateTime val = (DateTime)o;
				if (val == DateTime.MinValue || val == DateTime.MaxValue)
					o = DBNull.Value;
			}
			else if (attribute.Nullable) {
				if (o is decimal && attribute.NullValue is int) {
					decimal dVal = Convert.ToDecimal(o);
					decimal dNullVal = Convert.ToDecimal(attribute.NullValue);
					if (dVal == dNullVal)
						o = DBNull.Value;
				}
				else if (o is Enum && attribute.NullValue is int) {
					int iVal = Convert.ToInt32(o);
					int iNullVal = Convert.ToInt32(attribute.NullValue);
					if (iVal == iNullVal)
						o = DBNull.Value;
				}
				else if (o.Equals(attribute.NullValue))
					o = DBNull.Value;
			}
			return o;
		}

		/// <summary>
		/// Locates the row by its unique key and updates it, returning true. If no row matches, the
		/// record is inserted with a new ID and custom fields, and false is returned. A type with
		/// no unique key members throws here.
		/// </summary>
		public static bool UpdateInsertRecord(GenericDbCommand cmd, LocalDBClassBase record) {
			if (UpdateRecord(cmd, record, true, false)) {
				return true;
			}
			InsertRecord(cmd, record, true, true);
			return false;
		}

		public static bool DeleteRecord(GenericDbCommand cmd, LocalDBClassBase record) {
			return DeleteRecord(cmd, record, true);
		}

		/// <summary>
		/// The first mapped field whose column is exactly ID or GUID supplies the WHERE value as it
		/// is, without null mapping. The method returns false when that value is null or no such
		/// field exists.
		/// </summary>
		public static bool DeleteRecord(GenericDbCommand cmd, LocalDBClassBase record, bool usePrimaryKey) {
			FieldInfo[] fields = record.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | BindingFlags.NonPublic);
			DbFieldAttribute[] attributes = GetDbAttributes(fields);
      if (!usePrimaryKey && !SetIdFromUniqueKey(record, fields, attributes, cmd))
        return false;
			StringBuilder query = new StringBuilder();
			object refValue = null;
			string refName = "";
			query.AppendFormat("DELETE FROM {0} ", record.GetTableName());
			for (int i = 0; i < fields.Length; i++) {
				DbFieldAttribute attr = attributes[i];
				object o = fields[i].GetValue(record);
				if (attr != null) {
					if (attr.FieldName == "ID" || attr.FieldName == "GUID") {
						refValue = o;
						refName = attr.FieldName;
						break;
					}
				}
			}
			if (refValue == null)
				return false;
			query.AppendFormat(" WHERE {0}={1}", refName, cmd.MakeParamName(refName));
			GenericDbDataParameter refPar = cmd.CreateParameter();
			refPar.ParameterName = cmd.MakeParamName(refName);
			refPar.Value = refValue;
			cmd.AddParameter(refPar);
			cmd.CommandText = query.ToString();
			// Parameters are cleared only after a successful execute.
			bool res = cmd.ExecuteNonQuery() > 0;
			cmd.ClearParameters();
			return res;
		}
  }
}
