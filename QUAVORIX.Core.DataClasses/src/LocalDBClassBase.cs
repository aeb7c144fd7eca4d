/*
 * Maps database rows to objects and back. ConvertDataRow and ConvertDataTable pass each column
 * through AssignFieldValue, which writes into the field whose DbField attribute names that column,
 * or else stores the value as an uppercased NonStandardField in the sorted OtherFields list.
 * Serialize and SerializeToXml walk the same attributed fields to write XML with a type attribute
 * on each element, optionally adding custom fields and recursing into IChildBearer children. A
 * static assembly set feeds the known-types list for data-contract serialization, and two static
 * collections make traces about missing and extra columns appear only once. GetACopy and Clone
 * rebuild the custom-field list so that copies don't share its entries.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using QUAVORIX.Core;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;


#endregion

namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// Base of the row classes: public or private fields marked with DbField are the standard
  /// columns, and any other column lands in OtherFields through the string indexer.
  /// </summary>
  [Serializable]
  [KnownType("GetKnownTypes")]
  public abstract class LocalDBClassBase : ICloneable
  {
    #region KnownTypes management
    /// <summary>
    /// Assemblies scanned by GetKnownTypes; it starts with this assembly, and AddKnowTypes adds
    /// more.
    /// </summary>
    private static readonly HashSet<Assembly> _assembliesToCheck;

    static LocalDBClassBase()
    {
      _assembliesToCheck = new HashSet<Assembly>();
      _assembliesToCheck.Add(Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Does nothing for null, or for an assembly whose FullName is already in the set, so a second
    /// registration of the same assembly doesn't duplicate its types.
    /// </summary>
    public static void AddKnowTypes(Assembly assembly)
    {
      if (assembly == null) return;
      var name = assembly.FullName;
      if (_assembliesToCheck.Any(a => a.FullName == name)) return;
      _assembliesToCheck.Add(assembly);
    }

    /// <summary>
    /// The KnownType attribute names this parameterless overload; it returns the same list as the
    /// provider overload, as an array.
    /// </summary>
    public static Type[] GetKnownTypes()
    {
      return GetKnownTypes(null).ToArray();
    }

    /// <summary>
    /// The provider is ignored. The list is DBNull followed by every type in the registered
    /// assemblies that is assignable to LocalDBClassBase, including this abstract base itself.
    /// </summary>
    public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
    {
      var knownTypes = new List<Type>();
      knownTypes.Add(typeof(DBNull));
      foreach (var asm in _assembliesToCheck)
      {
        foreach (var type in asm.GetTypes())
        {
          if (typeof(LocalDBClassBase).IsAssignableFrom(type))
          {
            knownTypes.Add(type);
          }
        }
      }
      return knownTypes;
    }
    #endregion

    /// <summary>
    /// Returns a (shallow) copy of the object
    /// Must be overridden in case of custom field lists
    /// </summary>
    public virtual LocalDBClassBase GetACopy()
    {
      // MemberwiseClone alone would leave the copy pointing at this object's OtherFields list, so
      // the list and each translation are rebuilt from per-item copies. Other reference fields
      // stay shared.
      LocalDBClassBase copy = (LocalDBClassBase)MemberwiseClone();
      copy.otherFields = new List<NonStandardField>();
      foreach (NonStandardField otherField in this.OtherFields)
      {
        copy.OtherFields.Add(otherField.GetACopy());
      }

      if (this.translations != null)
      {
        copy.translations = new DbLanItem[this.translations.Length];
        for (int i = 0; i < this.translations.Length; i++)
        {
          copy.translations[i] = (DbLanItem)this.translations[i].GetACopy();
        }
      }
      return copy;
    }



    /// <summary>
    /// Non-null from the constructor onward. The indexer and DeleteCustomField find entries by
    /// BinarySearch, so the list must stay sorted by ordinal Name order; the indexer setter
    /// re-sorts after every add.
    /// </summary>
    private List<NonStandardField> otherFields;
    public List<NonStandardField> OtherFields
    {
      get { return otherFields; }
    }

    /// <summary>
    /// Linear, case-insensitive search, so unlike the indexer it doesn't rely on the list being
    /// sorted. It returns null when nothing matches.
    /// </summary>
    public NonStandardField GetOtherFieldByname(string name)
    {
      NonStandardField ret = null;
      if ((this.OtherFields != null) && (this.OtherFields.Count > 0))
      {
        ret = this.OtherFields.FirstOrDefault(f => f.Name.ToUpper() == name.ToUpper());
      }
      return ret;
    }
     

    /// <summary>
    /// Excluded from binary serialization. GetACopy copies it item by item, but Clone leaves the
    /// same array shared between the copy and the source.
    /// </summary>
    [NonSerialized]
    private DbLanItem[] translations;
    public DbLanItem[] Translations
    {
      get { return translations; }
      set { translations = value; }
    }

    protected LocalDBClassBase()
    {
      otherFields = new List<NonStandardField>();
    }
    /// <summary>
    /// The probe field uppercases the name, and NonStandardField compares names ordinally, so
    /// "price" and "PRICE" reach the same entry. The getter returns null when no entry matches.
    /// </summary>
    public object this[string fieldName]
    {
      get
      {
        NonStandardField field = new NonStandardField(fieldName, 0);
        int index = OtherFields.BinarySearch(0, OtherFields.Count, field, null);
        if (index >= 0)
        {
          return OtherFields[index].Value;
        }
        return null;
      }
      set
      {
        NonStandardField field = new NonStandardField(fieldName, 0);
        int index = OtherFields.BinarySearch(0, OtherFields.Count, field, null);
        if (index >= 0)
        {
          OtherFields[index].Value = value;
        }
        else
        {
          OtherFields.Add(new NonStandardField(fieldName, value));
          // Sorting after each add keeps later BinarySearch calls valid; if a name is added
          // without the sort, lookups can miss it.
          OtherFields.Sort();
        }
      }
    }

    #region Reflection
    /// <summary>
    /// Warning texts already traced by CheckFieldNames, kept sorted so that BinarySearch can detect
    /// repeats.
    /// </summary>
    private static readonly List<string> missingFields = new List<string>();
    private string tableName;
    public string ExecuteSql;

    /// <summary>
    /// Looks only at a public field named ID. A class that has a public GUID field but no ID field
    /// gets 0 instead of an exception.
    /// </summary>
    public int GetID()
    {
      FieldInfo fi = GetType().GetField("ID");
      if (fi == null)
      {
        if (GetType().GetField("GUID") == null)
        {
          throw new ArgumentException("The field ID is not present in class " + GetType().FullName);
        }
        return 0;
      }
      // The cast needs ID to be declared as int; any other type throws InvalidCastException.
      return (int)fi.GetValue(this);
    }

    public void SetID(int id)
    {
      FieldInfo fi = GetType().GetField("ID");
      if (fi == null)
      {
        throw new ArgumentException("The field ID is not present in class " + GetType().FullName);
      }
      fi.SetValue(this, id);
    }

    /// <summary>
    /// A name set through SetTableName takes precedence over the DbTable attribute, which is
    /// searched on base classes as well.
    /// </summary>
    public string GetTableName()
    {
      if (this.tableName != null)
      {
        return this.tableName;
      }
      DbTableAttribute attribute = (DbTableAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DbTableAttribute), true);
      if (attribute == null)
      {
        throw new ArgumentException("The attribute DbTable is not present in class " + GetType().FullName);
      }
      return attribute.TableName;
    }

    public void SetTableName(string tableName)
    {
      this.tableName = tableName;
    }

    /// <summary>
    /// Returns the column name of the first public field flagged IsReferenceField, or "" when there
    /// is none; Serialize tests for that "".
    /// </summary>
    public string GetReferenceField()
    {
      foreach (FieldInfo field in GetType().GetFields())
      {
        if (field.IsDefined(typeof(DbFieldAttribute), true))
        {
          object[] attributes = field.GetCustomAttributes(typeof(DbFieldAttribute), true);
          DbFieldAttribute dbField = attributes.Length > 0 ? (DbFieldAttribute)attributes[0] : null;
          if (dbField != null && dbField.IsReferenceField)
          {
            return dbField.FieldName;
          }
        }
      }
      return "";
    }

    /// <summary>
    /// Does nothing for a negative language or when there are no translations. Each translation in
    /// the requested language overwrites the standard field it names, and translations whose name
    /// matches no field are ignored.
    /// </summary>
    public void TranslateDescriptions(int languageID)
    {
      if (languageID < 0 || this.translations == null) return;
      for (int i = 0; i < translations.Length; i++)
      {
        DbLanItem translation = translations[i];
        if (translation.LanguageID == languageID)
          UpdateStandardFieldByName(translation.FieldName, translation.Description);
      }
    }

    public bool UpdateStandardFieldByName(string fieldName, object newValue)
    {
      bool retVal = false;
      // Unlike GetReferenceField and Serialize, this also searches private fields. The first field
      // whose column name matches ignoring case is set, and the result is false when there is no
      // such field.
      FieldInfo[] fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
      foreach (FieldInfo fi in fields)
      {
        if (fi.IsDefined(typeof(DbFieldAttribute), true))
        {
          object[] attributes = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
          DbFieldAttribute dbField = attributes.Length > 0 ? (DbFieldAttribute)attributes[0] : null;
          if (dbField != null)
          {
            if (string.Compare(dbField.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
            {
              fi.SetValue(this, newValue);
              retVal = true;
              break;
            }
          }
        }
      }
      return retVal;
    }
    /// <summary>
    /// Same lookup as UpdateStandardFieldByName, but read-only; it returns null when no column
    /// matches.
    /// </summary>
    public object GetStandardFieldByName(string fieldName)
    {
      FieldInfo[] fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
      foreach (FieldInfo fi in fields)
      {
        if (fi.IsDefined(typeof(DbFieldAttribute), true))
        {
          object[] attributes = fi.GetCustomAttributes(typeof(DbFieldAttribute), true);
          DbFieldAttribute dbField = attributes.Length > 0 ? (DbFieldAttribute)attributes[0] : null;
          if (dbField != null)
          {
            if (dbField.FieldName.ToLower() == fieldName.ToLower())
            {
              return fi.GetValue(this);
            }
          }
        }
      }
      return null;
    }

    public void ClearCustomFields()
    {
      OtherFields.Clear();
    }

    /// <summary>
    /// Uses the same uppercase BinarySearch as the indexer; an unknown name leaves the list
    /// unchanged.
    /// </summary>
    public void DeleteCustomField(string fieldName)
    {
      NonStandardField field = new NonStandardField(fieldName, 0);
      int index = OtherFields.BinarySearch(0, OtherFields.Count, field, null);
      if (index >= 0)
      {
        OtherFields.RemoveAt(index);
      }
    }

    public void Serialize(XmlWriter writer, bool includeCustomFields = false)
    {
      // The element is the lowercased table name, so GetTableName throws here when a class has
      // neither a DbTable attribute nor a name set through SetTableName.
      writer.WriteStartElement(GetTableName().ToLower());
      string refField = GetReferenceField();
      if (refField != "")
      {
        writer.WriteAttributeString("reference_field", refField);
      }
      FieldInfo[] fields = GetType().GetFields();
      string key = "";
      // The attribute array runs parallel to the public fields. Attributes marked
      // IsUniqueKeyMember build the unique_key text, e.g. Code and Store give "code, store" once
      // the trailing ", " is cut off.
      var attributes = GetDbAttributes(fields);
      for (int j = 0; j < attributes.Length; j++)
      {
        if ((attributes[j] != null) && attributes[j].IsUniqueKeyMember)
        {
          key = key + attributes[j].FieldName.ToLower() + ", ";
        }
      }
      if (key != "")
      {
        writer.WriteAttributeString("unique_key", key.Substring(0, key.Length - 2));
      }
      foreach (FieldInfo field in fields)
      {
        if (field.IsDefined(typeof(DbFieldAttribute), true))
        {
          object[] fieldAttributes = field.GetCustomAttributes(typeof(DbFieldAttribute), true);
          DbFieldAttribute dbField = fieldAttributes.Length > 0 ? (DbFieldAttribute)fieldAttributes[0] : null;
          if (dbField != null)
          {
            string fieldName = dbField.FieldName;
            // The ID column and the reference column are not written as elements; the reference
            // column appears only as the reference_field attribute.
            if (fieldName.ToLower() == "id")
            {
              continue;
            }
            if ((refField != "") && (refField.ToLower() == fieldName.ToLower()))
            {
              continue;
            }
            // A nullable column whose value is null or equals its NullValue is left out entirely,
            // e.g. a field with NullValue 0 that holds 0.
            if (dbField.Nullable && (field.GetValue(this) == null || (dbField.NullValue != null && dbField.NullValue.Equals(field.GetValue(this)))))
            {
              continue;
            }
            object value = field.GetValue(this);
            Type t = field.FieldType;
            SerializeField(writer, fieldName, t, value);
          }
        }
      }
      if (includeCustomFields)
      {
        foreach (NonStandardField field in this.OtherFields)
        {
          if (field.DoSaveOnDb)
          {
            // A custom field with a null value is skipped, as SerializeField would write nothing
            // for it.
            if (field.Value != null)
              SerializeField(writer, field.Name, field.Value.GetType(), field.Value); 
          }
        }
      }

      writer.WriteEndElement();
    }

    /// <summary>
    /// With isParent true, this object and all its IChildBearer descendants are wrapped in one
    /// table_structure_&lt;TableName&gt; element. Children are always written with isParent false,
    /// so they get no wrapper of their own.
    /// </summary>
    public void Serialize(XmlWriter writer, bool includeCustomFields, bool isParent)
    {
      if (isParent)
        writer.WriteStartElement("table_structure_" + GetTableName());
      Serialize(writer, includeCustomFields);

      var childOwner = this as IChildBearer;
      if (childOwner != null && childOwner.Children != null)
      {
        foreach (LocalDBClassBase child in childOwner.Children)
          child.Serialize(writer, includeCustomFields, false);
      }

      if (isParent)
        writer.WriteEndElement();
    }

    public string SerializeToXml()
    {
      return SerializeToXml(true);
    }

    /// <summary>
    /// Each child is rendered into its own string and injected with WriteRaw inside the single
    /// table_structure root, which only the outermost call writes. Custom fields are always
    /// included.
    /// </summary>
    private string SerializeToXml(bool isParent)
    {
      using (StringWriter sw = new StringWriter())
      {
        using (XmlTextWriter writer = new XmlTextWriter(sw))
        {
          if (isParent)
            writer.WriteStartElement("table_structure");
          this.Serialize(writer, true);

          var childOwner = this as IChildBearer;
          if (childOwner != null && childOwner.Children != null)
          {
            foreach (LocalDBClassBase child in childOwner.Children)
            {
              string childXml = child.SerializeToXml(false);
              writer.WriteRaw(childXml);
            }
          }

          if (isParent)
            writer.WriteEndElement();
        }
        return sw.ToString();
      }
    }

    /// <summary>
    /// Picks the XML type tag and invariant text from the declared type. Enums and bools are
    /// written as "int" (true becomes "1"), and any type not listed throws ApplicationException.
    /// </summary>
    public void SerializeField(XmlWriter writer, string fieldName, Type t, object fieldValue)
    {
      string type = "";
      string fieldValueString = "";
      if (t == typeof(int))
      {
        type = "int";
        fieldValueString = XmlConvert.ToString((int)fieldValue);
      }
      else if (t == typeof(decimal))
      {
        type = "decimal";
        fieldValueString = XmlConvert.ToString((decimal)fieldValue);
      }
      else if (t == typeof(DateTime))
      {
        type = "date";
        DateTime aux = Convert.ToDateTime(fieldValue);
        // A DateTime with no time part is written as yyyyMMdd; otherwise it normally gets the
        // yyyyMMddTHHmmss form.
        if (aux == aux.Date)
        {
          fieldValueString = aux.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (aux.Date.Millisecond == 0)
        {
          fieldValueString = aux.ToString("yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
          fieldValueString = aux.ToString("yyyyMMddTHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
        }
      }
      else if (t == typeof(string))
      {
        type = "string";
        fieldValueString = Convert.ToString(fieldValue);
      }
      else if (t.BaseType == typeof(Enum))
      {
        type = "int";
        fieldValueString = Convert.ToInt32(fieldValue).ToString();
      }
      else if (t == typeof(Boolean))
      {
        type = "int";
        fieldValueString = Convert.ToInt32(fieldValue).ToString();
      }
      else if (t == typeof(decimal?))
      {
        type = "decimal";
        decimal? val = (decimal?)fieldValue;
        if (val.HasValue)
          fieldValueString = XmlConvert.ToString(val.Value);
      }
      else if (t == typeof(int?))
      {
        type = "int";
        int? val = (int?)fieldValue;
        if (val.HasValue)
          fieldValueString = XmlConvert.ToString(val.Value);
      }
      else if (t == typeof(DateTime?))
      {
        type = "date";
        DateTime? val = (DateTime?)fieldValue;
        if (val.HasValue)
        {
          if (val.Value == val.Value.Date)
          {
            fieldValueString = val.Value.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
          }
          else
          {
            fieldValueString = val.Value.ToString("yyyyMMddTHHmmss", System.Globalization.CultureInfo.InvariantCulture);
          }
        }
      }
      else if (type == "")
      {
        throw new ApplicationException("Cannot serialize type " + t);
      }
      // A null value writes no element at all, so a nullable field holding no value is omitted
      // rather than written empty.
      if (fieldValue != null)
      {
        writer.WriteStartElement(fieldName.ToLower());
        writer.WriteAttributeString("type", type);
        writer.WriteString(fieldValueString);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Entry i is the DbField attribute of fields[i], or null when that field has none. Callers
    /// index both arrays with the same i.
    /// </summary>
    public static DbFieldAttribute[] GetDbAttributes(FieldInfo[] fields)
    {
      DbFieldAttribute[] attributes = new DbFieldAttribute[fields.Length];
      for (int i = 0; i < fields.Length; i++)
      {
        attributes[i] = (DbFieldAttribute)Attribute.GetCustomAttribute(fields[i], typeof(DbFieldAttribute));
      }
      return attributes;
    }

    /// <summary>
    /// GetOrdinal throws when a column is missing, and the empty catch leaves valid false. An empty
    /// attribute name counts as present. Each distinct warning is traced only once.
    /// </summary>
    public static void CheckFieldNames(Type type, FieldInfo[] fields, DbFieldAttribute[] attributes, IDataReader reader)
    {
      for (int i = 0; i < attributes.Length; i++)
      {
        if (attributes[i] != null)
        {
          string fieldName = attributes[i].FieldName;
          bool valid = false;
          try
          {
            valid = string.IsNullOrEmpty(fieldName) || reader.GetOrdinal(fieldName) >= 0;
          }
          catch
          { }
          finally
          {
            if (!valid)
            {
              string warningKey = "Database field " + fieldName
                  + " of " + type.Name + "." + fields[i].Name + " not present in related table";
              if (missingFields.BinarySearch(warningKey) < 0)
              {
                QUAVORIX.Core.Debug.Trace.Trc(warningKey);
                missingFields.Add(warningKey);
                missingFields.Sort();
              }
            }
          }
        }
      }
    }

    public static void AssignFieldValue(LocalDBClassBase o, FieldInfo[] fields, DbFieldAttribute[] attributes
        , string fieldName, object data)
    {
      // The column name is uppercased and then compared exactly with the attribute's FieldName, so
      // only attributes that declare their name in uppercase can match.
      fieldName = fieldName.ToUpper();
      int i = 0;
      for (; i < fields.Length; i++)
      {
        FieldInfo f = fields[i];
        DbFieldAttribute attr = attributes[i];
        if ((attr != null) && (attr.FieldName == fieldName))
        {
          if ((data == null) || (data is DBNull))
          {
            // A null or DBNull value writes NullValue only when NullValue has exactly the field's
            // type, or when the column is nullable, NullValue is null and the field is a
            // Nullable<T>. Otherwise the field keeps its default.
            if ((attr.NullValue != null && f.FieldType == attr.NullValue.GetType()) || (attr.Nullable && attr.NullValue == null && (Nullable.GetUnderlyingType(f.FieldType) != null)))
            {
              f.SetValue(o, attr.NullValue);
            }
          }
          else
          {
            Type fieldType = f.FieldType;
            try
            {
              if (fieldType.IsSubclassOf(typeof(Enum)))
              {
                f.SetValue(o, Enum.ToObject(fieldType, Convert.ToInt32(data)));
              }
              else if (fieldType == typeof(Boolean))
              {
                // Booleans arrive as numbers: 0 becomes false and any other integer becomes true.
                f.SetValue(o, Convert.ToBoolean(Convert.ToInt32(data)));
              }
              else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(Nullable<>))
              {
                Type[] subType = fieldType.GetGenericArguments();
                if (subType.Length == 1 && subType[0].IsSubclassOf(typeof(Enum)))
                {
                  f.SetValue(o, Enum.ToObject(subType[0], Convert.ToInt32(data)));
                }
                else if (fieldType == typeof(Nullable<decimal>)) //evita arrotondamenti del convert.changetype
                {
                  f.SetValue(o, Math.Round(SafeConvertToDecimal(data), 5));
                }
                else if (subType.Length == 1 && data.GetType() != subType[0])
                {
                  f.SetValue(o, Convert.ChangeType(data, subType[0], System.Globalization.CultureInfo.CurrentCulture));
                }
                else
                {
                  f.SetValue(o, data);
                }
              }
              else if (fieldType == typeof(decimal)) //evita arrotondamenti del convert.changetype
              {
                f.SetValue(o, Math.Round(SafeConvertToDecimal(data), 5));
              }
              else
              {
                f.SetValue(o, Convert.ChangeType(data, f.FieldType, null));
              }
            }
            catch (Exception e)
            {
              throw new ApplicationException(String.Format("Invalid type of field {0}.{1}\nClass type={2}, Data type={3}", o.GetType(), f.Name, f.FieldType, data.GetType()), e);
            }
          }
          // The break leaves i below fields.Length, which is how the code after the loop knows
          // that a standard field took the value.
          break;
        }
      }
      // aggiunta del campo non standard se non riconosciuto
      if (i == fields.Length)
      {
        // Tracing is keyed by runtime type plus column name in a static collection, so each
        // unknown column is reported once per class.
        if (nonStandardFields == null)
          nonStandardFields = new System.Collections.Specialized.StringCollection();

        string key = o.GetType().ToString() + "," + fieldName;
        if (nonStandardFields.IndexOf(key) < 0)
        {
          QUAVORIX.Core.Debug.Trace.TrcFull("{0}, Non standard field {1} added", o.GetType().Name, fieldName);
          nonStandardFields.Add(key);
        }
      }
      if (i == fields.Length && !(data is System.DBNull))
      {
        o[fieldName] = data; //se non è vuoto aggiunge il campo
      }
    }

    /// <summary>
    /// A double equal to either constant is mapped straight to decimal.MaxValue or
    /// decimal.MinValue; any other value goes through Convert.ToDecimal.
    /// </summary>
    private static decimal SafeConvertToDecimal(object data)
    {
      if (Convert.ToDouble(data) == 7.922816251426434E+28)
      {
        return decimal.MaxValue;
      }
      if (Convert.ToDouble(data) == -7.922816251426434E+28)
      {
        return decimal.MinValue;
      }
      return Convert.ToDecimal(data);
    }
    /// <summary>
    /// Created lazily by AssignFieldValue and shared by all instances and types.
    /// </summary>
    static System.Collections.Specialized.StringCollection nonStandardFields = null;

    /// <summary>
    /// Field lookup includes private fields and runs once per call. Every column of the row's table
    /// is passed to AssignFieldValue by name, and a null row gives null.
    /// </summary>
    public static T ConvertDataRow<T>(DataRow row) where T : LocalDBClassBase, new()
    {
      if (row == null)
        return null;
      FieldInfo[] fields = typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
      DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
      DataColumnCollection columns = row.Table.Columns;
      T retVal = new T();

      for (int j = 0; j < columns.Count; j++)
      {
        LocalDBClassBase.AssignFieldValue(retVal, fields, attributes
                              , columns[j].ColumnName
                              , row[j]);
      }

      return retVal;
    }

    /// <summary>
    /// Reads the fields and attributes once for the whole table, then builds one new T per row. A
    /// null table gives null, and an empty one gives an empty array.
    /// </summary>
    public static T[] ConvertDataTable<T>(DataTable table) where T : LocalDBClassBase, new()
    {
      if (table == null)
        return null;
      FieldInfo[] fields = typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
      DbFieldAttribute[] attributes = LocalDBClassBase.GetDbAttributes(fields);
      DataColumnCollection columns = table.Columns;

      T[] retVal = new T[table.Rows.Count];
      for (int i = 0; i < retVal.Length; i++)
      {
        retVal[i] = new T();
        DataRow row = table.Rows[i];
        for (int j = 0; j < columns.Count; j++)
        {
          LocalDBClassBase.AssignFieldValue(retVal[i], fields, attributes
                                , columns[j].ColumnName
                                , row[j]);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Turns a value into DBNull when it is null, prints as "", is DateTime.MinValue or MaxValue,
    /// or, for a nullable attribute, equals NullValue. Any other value is returned unchanged.
    /// </summary>
    public static object GetFieldValueOrNull(object o, DbFieldAttribute attribute)
    {
      if ((o == null) || o.ToString() == "")
      {
        o = System.DBNull.Value;
      }
      else
      {
        if (o is System.DateTime)
        {
          DateTime d = (DateTime)o;
          if (d == DateTime.MinValue || d == DateTime.MaxValue)
          {
            o = System.DBNull.Value;
          }
        }
        else
        {
          if (attribute.Nullable)
          {
            // Boxed decimal 0m.Equals(int 0) is false, so decimal and enum values are converted
            // before they are compared with an int NullValue; a decimal 0 then matches NullValue 0
            // and becomes DBNull.
            if (o is decimal && attribute.NullValue is int)
            {
              decimal d = Convert.ToDecimal(o);
              decimal d2 = Convert.ToDecimal(attribute.NullValue);
              if (d == d2)
              {
                o = DBNull.Value;
              }
            }
            else
            {
              if (o is Enum && attribute.NullValue is int)
              {
                int temp1 = Convert.ToInt32(o);
                int temp2 = Convert.ToInt32(attribute.NullValue);
                if (temp1 == temp2)
                {
                  o = DBNull.Value;
                }
              }
              else
              {
                if (o.Equals(attribute.NullValue))
                {
                  o = DBNull.Value;
                }
              }
            }
          }
        }
      }

      return o;
    }

    #endregion
    #region Clone

    public virtual object Clone()
    {
      return ((LocalDBClassBase)MemberwiseClone()).DeepCopyFrom(this);
    }

    /// <summary>
    /// Only the custom-field list is rebuilt here; overrides can deep-copy more members. It returns
    /// the clone itself so that Clone can return it directly.
    /// </summary>
    protected virtual object DeepCopyFrom(LocalDBClassBase source)
    {
      this.otherFields = new List<NonStandardField>();

      foreach (NonStandardField field in source.otherFields)
      {
        this.otherFields.Add(field.GetACopy());
      }

      return this;
    }

    #endregion
  }

}
namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// A named custom column value, ordered by its uppercased Name so that sorted lists of these
  /// support BinarySearch.
  /// </summary>
  [Serializable]
  [SerializationMap("NonStandardField-fe555308-bcec-4dad-bd9d-2c400df601e9"), SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.NonStandardField")]
  public class NonStandardField : System.IComparable<NonStandardField>
  {
    public string Name;
    private object fieldValue;
    public object Value
    {
      get { return fieldValue; }
      set
      {
        if (value == null)
        {
          fieldValue = null;
          return;
        }
        // Normalizes numeric types: Byte and Int16 become int, Single and Double become decimal,
        // DBNull becomes null. Long and the listed types are kept as they are, e.g. (short)5 is
        // stored as 5 and 1.5f as 1.5m.
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Boolean:
          case TypeCode.Int32:
          case TypeCode.Decimal:
          case TypeCode.DateTime:
          case TypeCode.String:
            fieldValue = value;
            break;
          case TypeCode.DBNull:
            fieldValue = null;
            break;
          case TypeCode.Byte:
          case TypeCode.Int16:
            fieldValue = Convert.ToInt32(value);
            break;
          case TypeCode.Int64:
            fieldValue = Convert.ToInt64(value);
            break;
          case TypeCode.Single:
          case TypeCode.Double:
            fieldValue = Convert.ToDecimal(value);
            break;
          default:
            fieldValue = value;
            break;
        }
      }
    }

    /// <summary>
    /// Specifica se il custom field sarà salvato su db oppure no, utile per i campi calcolati
    /// </summary>
    public bool DoSaveOnDb
    {
      get;
      set;
    }

    public NonStandardField()
    {
      // A new field is saved by default; Serialize leaves out fields where this is false.
      DoSaveOnDb = true;
    }

    public NonStandardField(string name, object data)
      : this()
    {
      // Uppercasing here is what lets the case-insensitive lookups in LocalDBClassBase find the
      // field; the parameterless constructor leaves Name null.
      Name = name.ToUpper();
      Value = data;
    }

    /// <summary>
    /// Returns a (shallow) copy of the object
    /// </summary>
    public virtual NonStandardField GetACopy()
    {
      return (NonStandardField)this.MemberwiseClone();
    }

    #region IComparable<NonStandardField> Members

    public int CompareTo(NonStandardField o)
    {
      // Ordinal, case-sensitive comparison, which matches the uppercased names used for searching.
      return string.Compare(this.Name, o.Name, StringComparison.Ordinal);
    }

    #endregion

    public bool ContainsSensitiveData { get; set; }

    public override string ToString()
    {
      // Renders as "NAME - value", with an empty value part when Value is null.
      return Name + " - " + (this.fieldValue ?? "").ToString();
    }
  }
}
