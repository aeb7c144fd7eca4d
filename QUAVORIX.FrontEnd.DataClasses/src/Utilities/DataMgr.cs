using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses.Utilities
{
    #region DataMgr class
    /// <summary>
    /// Provides methods for multiple data retrieval and storing
    /// </summary>
    public class DataMgr
    {
        #region Private Implementation
        protected readonly IDataAccess dataAccess=null;
        protected static Dictionary<string, Dictionary<FldNameValue, int>> fetchedIds = new Dictionary<string, Dictionary<FldNameValue, int>>();
        private class FieldNameValue
        {
            public string Name;
            public object Value;
            public bool IsId;
            public FieldNameValue(string name, object value, bool isId)
            {
                Name = name == null ? null : name.ToLower();
                Value = value;
                IsId = isId;
            }
            public static string GetFieldNames(IEnumerable<FieldNameValue> myFields)
            {
                return myFields.Select(nameValue => nameValue.Name).Aggregate(
                    (aggregate, value) => aggregate += (string.IsNullOrEmpty(aggregate) ? "" : ",") + value) ?? "";
            }
            public static string GetFieldValues(IEnumerable<FieldNameValue> myFields)
            {
                return myFields.Select(nameValue => nameValue.Value).Aggregate("",
                    (aggregate, value) => aggregate += (string.IsNullOrEmpty(aggregate) ? "" : ",") + DataMgr.MakeSqlLiteral(value)) ?? "";
            }
            public static string GetFieldNameValuesAssignations(IEnumerable<FieldNameValue> myFields)
            {
                return myFields.
                    Select(fieldValue => fieldValue.Name + "=" + DataMgr.MakeSqlLiteral(fieldValue.Value)).
                    Aggregate((aggr, next) => aggr += (string.IsNullOrEmpty(aggr) ? "" : ",") + next);
            }
        }
        #region Static methods
        /// <summary>
        /// Returns the type of the record class derived from LocalDBClassBase, associated with the table specified in input.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static Type GetDbDataClass(string tableName)
        {
            Assembly[] asms = { Assembly.GetAssembly(typeof(DataMgr)), Assembly.GetAssembly(typeof(LocalDBClassBase)) };
            Type dbDataClass;
            foreach (Assembly asm in asms)
            {
                foreach (Type t in asm.GetTypes())
                {
                    if (!typeof(LocalDBClassBase).IsAssignableFrom(t))
                        continue;
                    if (!t.IsDefined(typeof(DbTableAttribute), true))
                        continue;
                    DbTableAttribute attr = (DbTableAttribute)t.GetCustomAttributes(typeof(DbTableAttribute), true)[0];
                    if (attr.TableName.ToUpper() != tableName.ToUpper())
                        continue;
                    dbDataClass = t;
                    return dbDataClass;
                }
            }
            return null;
        }
        /// <summary>
        /// Provides the name of the table represented by class T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string GetTableName<T>() where T : LocalDBClassBase, new()
        {
            return GetTableName(typeof(T));
        }
        /// <summary>
        /// Provides the name of the table represented by tableType parameter
        /// </summary>
        /// <param name="tableType"></param>
        /// <returns></returns>
        public static string GetTableName(Type tableType)
        {
            DbTableAttribute tableAttribute = (DbTableAttribute)Attribute.GetCustomAttribute(tableType, typeof(DbTableAttribute), true);
            if (tableAttribute == null)
                throw new ArgumentException("The attribute DbTable is not present in class " + tableType.FullName);
            return tableAttribute.TableName;
        }
        /// <summary>
        /// Provides a list of all the fields names (upper case) featured by a particular record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public static StringCollection GetFieldNames(LocalDBClassBase record)
        {
            Type recordType = record.GetType();
            StringCollection ret = new StringCollection();
            FieldInfo[] infos = recordType.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo info in infos)
            {
                if (info.IsDefined(typeof(DbFieldAttribute), true))
                {
                    object[] attributes = info.GetCustomAttributes(typeof(DbFieldAttribute), true);
                    ret.Add(((DbFieldAttribute)attributes[0]).FieldName.ToUpper());
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns true if values of type Currency are equal. Handles cases in which the arguments can be cast to different types. The object with the more precise type must be the first argument.
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        public static bool ValueEquality<T1, T2>(T1 val1, T2 val2)
        {
            bool ret = ((val1 == null && val2 == null) || (typeof(T1) == typeof(T2) && val1 != null && val1.Equals(val2)));
            if (!ret)
            {
                if (val1 is string && val1.ToString() == "" && val2 == null)
                    return true;
                if (val2 is string && val2.ToString() == "" && val1 == null)
                    return true;
                if (val1 != null && val2 is IConvertible)  // manages C#'s autoboxing
                {
                    T1 tmp = (T1)Convert.ChangeType(val2, typeof(T1));
                    return val1.Equals(tmp);
                }
            }
            return ret;
        }
        #endregion
        #endregion Private Implementation
        #region Constructors

        /// <summary>
        /// Creates a new instance of DataMgr class.
        /// </summary>
        public DataMgr(IDataAccess dataAccess)
        {
            this.dataAccess = dataAccess;
        }

        #endregion
        #region Data storing methods
        /// <summary>
        /// Provides the database connection associated with this DataMgr instance
        /// </summary>
        public IDataAccess DataAccess
        {
            get
            {
                return dataAccess;
            }
        }
        /// <summary>
        /// Creates a SQL insert statement.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="insertNonStandardFields"></param>
        /// <returns></returns>
        public virtual string GetSqlInsertStatement(LocalDBClassBase record, bool insertNonStandardFields)
        {
            return GetSqlInsertStatement(dataAccess, record, insertNonStandardFields);
        }
        /// <summary>
        /// Creates a SQL insert statement.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="record"></param>
        /// <param name="insertNonStandardFields"></param>
        /// <returns></returns>
        public static string GetSqlInsertStatement(IDataAccess dataAccess, LocalDBClassBase record, bool insertNonStandardFields)
        {
            bool openConnection = false;
            try
            {
                if (record.GetType().GetField("ID") != null)
                {
                    if (SafeConvert.ToInt32(record.GetID()) <= 0)
                    {
                        if (!dataAccess.IsOpenConnection())
                        {
                            dataAccess.OpenConnection();
                            openConnection = true;
                        }
                        record.SetID(dataAccess.SelectNextval(record.GetTableName()));
                    }
                }
                else
                {
                    object id = record.GetStandardFieldByName("ID");
                    if (id != null && SafeConvert.ToInt32(id) <= 0)
                    {
                        if (!dataAccess.IsOpenConnection())
                        {
                            dataAccess.OpenConnection();
                            openConnection = true;
                        }
                        record.UpdateStandardFieldByName("ID", dataAccess.SelectNextval(record.GetTableName()));
                    }
                }
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
            List<FieldNameValue> fieldValues = ParseFields(record, insertNonStandardFields);
            string sql = "INSERT INTO " + record.GetTableName() + "(" +
                FieldNameValue.GetFieldNames(fieldValues) + ") VALUES (" +
                FieldNameValue.GetFieldValues(fieldValues) + ")";

            return sql;
        }
        /// <summary>
        /// Inserts a record into the associated dataAccess instance.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="insertNonStandardFields"></param>
        public void InsertRecord(LocalDBClassBase record, bool insertNonStandardFields)
        {
            InsertRecord(dataAccess, record, insertNonStandardFields);
        }
        /// <summary>
        /// Inserts a record into the specified dataAccess instance.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="record"></param>
        /// <param name="insertNonStandardFields"></param>
        public static void InsertRecord(IDataAccess dataAccess, LocalDBClassBase record, bool insertNonStandardFields)
        {
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                dataAccess.ExecuteSql(GetSqlInsertStatement(dataAccess, record, insertNonStandardFields));
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
        }
        /// <summary>
        /// Creates a SQL update statement.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="updateNonStandardFields"></param>
        /// <returns></returns>
        public virtual string GetSqlUpdateStatement(LocalDBClassBase record, bool updateNonStandardFields)
        {
            return GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields);
        }

        /// <summary>
        /// Creates a SQL update statement.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="record"></param>
        /// <param name="updateNonStandardFields"></param>
        /// <returns></returns>
        public static string GetSqlUpdateStatement(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields)
        {
            List<FieldNameValue> fieldValues = ParseFields(record, updateNonStandardFields);
            string sql = "UPDATE "
                          + record.GetTableName()
                          + " SET "
                          + FieldNameValue.GetFieldNameValuesAssignations(fieldValues.Where(fieldValue => !fieldValue.IsId))
                          + " WHERE "
                          + FieldNameValue.GetFieldNameValuesAssignations(fieldValues.Where(fieldValue => fieldValue.IsId));
            return sql;
        }

        /// <summary>
        /// Creates a list of FieldValue objects starting from a record. 
        /// </summary>
        /// <param name="record"></param>
        /// <param name="updateNonStandardFields"></param>
        /// <returns></returns>
        private static List<FieldNameValue> ParseFields(LocalDBClassBase record, bool updateNonStandardFields)
        {
            List<FieldNameValue> ret = new List<FieldNameValue>();
            FieldInfo[] infos = GetFields(record);
            DbFieldAttribute[] attributes = GetDbAttributes(infos);
            for (int i = 0; i < infos.Length; ++i)
            {
                DbFieldAttribute attribute = attributes[i];
                if (attribute != null)
                {
                    ret.Add(new FieldNameValue(attribute.FieldName, SubstituteDbNullValues(infos[i].GetValue(record), attribute), 
                        IsIdFieldName(attribute.FieldName)));
                }
            }

            // adds the non-standard fields to the insert statement
            if (updateNonStandardFields)
            {
                foreach (NonStandardField field in record.OtherFields)
                {
                    if (field.DoSaveOnDb)
                    {
                        if (ret.Where(nameValue => nameValue.Name.CompareTo(field.Name.ToLower()) == 0).Count()>0)
                        {
                            Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a field",
                                field.Name, record.GetTableName());
                            continue;
                        }                            
                        ret.Add(new FieldNameValue(field.Name, SubstituteDbNullValues(field.Value, null),
                            IsIdFieldName(field.Name)));
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Tests if the field name is used by the tables as primary key according to the GetSqlUpdateStatement and GetSqlInsertStatement implementations.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private static bool IsIdFieldName(string fieldName)
        {
            return string.Compare(fieldName, "ID", true) == 0 || string.Compare(fieldName, "GUID", true) == 0;
        }
        /// <summary>
        /// Returns DBNull.Value if the value is considered null for the field, otherwise the value itself.
        /// </summary>
        /// <param name="myValue"></param>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public static object SubstituteDbNullValues(object myValue, DbFieldAttribute attribute)
        {
            if (!IsDbNullValueForField(attribute, myValue))
                return myValue;
            return DBNull.Value;
        }
        /// <summary>
        /// Updates the content of a record into the associated dataAccess instance.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="updateNonStandardFields"></param>
        public virtual bool UpdateRecord(LocalDBClassBase record, bool updateNonStandardFields)
        {
            return UpdateRecord(dataAccess, record, updateNonStandardFields);
        }

        protected static void ClearCache(string tableName)
        {
            fetchedIds.Remove(tableName.ToUpper()); // keyed as GetRecordIdByField stores them
        }
        protected static void ClearCache()
        {
            fetchedIds.Clear();
        }
        /// <summary>
        /// Updates the content of a record into the specified dataAccess instance.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="record"></param>
        /// <param name="updateNonStandardFields"></param>
        public static bool UpdateRecord(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields)
        {
            ClearCache(record.GetTableName());
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                return dataAccess.ExecuteSql(GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields)) > 0;
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
        }
        #endregion

        #region Data retreival methods
        /// <summary>
        /// Returns a record of the type specified from the first row of a DataTable
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static T GetRecord<T>(DataRow dataRow) where T : LocalDBClassBase, new()
        {
            return LocalDBClassBase.ConvertDataRow<T>(dataRow);
        }

        #region Operations on fields
        /// <summary>
        /// Sets a field of an object (target) using field information from DBField attributes of that object.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="info"></param>
        /// <param name="fldValue">The value to be stored in the field</param>
        public static void SetFieldValue(object target, FieldInfo info, object fldValue)
        {
            DbFieldAttribute attr = (info == null) ? null : (DbFieldAttribute)Attribute.GetCustomAttribute(info, typeof(DbFieldAttribute));
            if ((target != null) && (attr != null) && (fldValue != null) && (fldValue != System.DBNull.Value))
            {
                Type f_typ = info.FieldType;
                if (info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    f_typ = Nullable.GetUnderlyingType(info.FieldType);
                if (f_typ.IsSubclassOf(typeof(Enum)))
                    info.SetValue(target, Enum.ToObject(f_typ, Convert.ToInt32(fldValue)));
                else if (f_typ == typeof(decimal))
                    info.SetValue(target, Decimal.Round(SafeConvert.ToDecimal(fldValue), 5));
                else if (f_typ == typeof(int))
                {
                    if (fldValue is decimal)
                        info.SetValue(target, (int)Math.Round(SafeConvert.ToDecimal(fldValue)));
                    else info.SetValue(target, SafeConvert.ToInt32(fldValue));
                }
                else info.SetValue(target, Convert.ChangeType(fldValue, f_typ));
            }
        }
        /// <summary>
        /// Sets a field of an object (target) using a field name from DBField attributes of that object.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="dbFieldName"></param>
        /// <param name="fldValue">The value to be stored in the field</param>
        public static bool SetFieldValue(object target, string dbFieldName, object fldValue)
        {

            return SetFieldValue(target, dbFieldName, false, fldValue);
            
        }

        /// <summary>
        /// Sets a field of an object (target) using a field name from DBField attributes of that object.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="dbFieldName"></param>
        /// <param name="includeNonStandardFields"></param>
        /// <param name="fldValue"></param>
        /// <returns></returns>
        public static bool SetFieldValue(object target, string dbFieldName, bool includeNonStandardFields, object fldValue)
        {
            bool ret = false;
            FieldInfo info = GetFieldInfoByDbAttributeFieldName(target, dbFieldName);
            // first we look in standard fields: we need to be sure a field with the right name really exists
            if (info != null)
            {
                SetFieldValue(target, info, fldValue);
                ret = true;
            }
            // then we look into the OtherFields (only if the target is a LocalDBClassBase)
            if ((!ret)&&(includeNonStandardFields)&&(target is LocalDBClassBase) )
            {
                ((LocalDBClassBase)target)[dbFieldName] = fldValue;
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Gets the value of a DB field
        /// </summary>
        /// <param name="target">An object containing the field</param>
        /// <param name="dbFieldName">The field name specified inside the DBField attribute</param>
        /// <param name="fldValue">The DB field value</param>
        /// <returns></returns>
        public static bool GetFieldValue(object target, string dbFieldName, out object fldValue)
        {
            return GetFieldValue(target, dbFieldName, false, out fldValue);
        }

        /// <summary>
        /// Gets the value of a DB field
        /// </summary>
        /// <param name="target">An object containing the field</param>
        /// <param name="dbFieldName">The field name specified inside the DBField attribute</param>
        /// <param name="includeNonStandardFields"></param>
        /// <param name="fldValue">The DB field value</param>
        /// <returns></returns>
        public static bool GetFieldValue(object target, string dbFieldName, bool includeNonStandardFields, out object fldValue)
        {
            bool ret = false;
            fldValue = null;
            FieldInfo info = GetFieldInfoByDbAttributeFieldName(target, dbFieldName);
            // first we look in standard fields: we need to be sure a field with the right name really exists
            if (info != null)
            {
                fldValue = info.GetValue(target);
                ret = true;
            }
            // then we look into the OtherFields (only if the target is a LocalDBClassBase)
            if ((!ret) && (includeNonStandardFields) && (target is LocalDBClassBase))
            {
                LocalDBClassBase record = (LocalDBClassBase)target;
                if (record.GetOtherFieldByname(dbFieldName) != null)
                {
                    fldValue = record[dbFieldName];
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the FieldInfo struct for the field inside a given class that has a DBField attribute defined with the given FieldName
        /// </summary>
        /// <param name="target"></param>
        /// <param name="dbFieldName"></param>
        public static FieldInfo GetFieldInfoByDbAttributeFieldName(object target, string dbFieldName)
        {
            FieldInfo info = null;
            FieldInfo[] infos = target.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo ictrInfo in infos)
            {
                if (!ictrInfo.IsDefined(typeof(DbFieldAttribute), true))
                    continue;
                object[] attrs = ictrInfo.GetCustomAttributes(typeof(DbFieldAttribute), true);
                if (attrs == null)
                    continue;
                if (attrs.Length == 0)
                    continue;
                if (dbFieldName.ToUpper() != ((DbFieldAttribute)attrs[0]).FieldName.ToUpper())
                    continue;
                info = ictrInfo;
                break;
            }
            return info;
        }
        #endregion

        #region Converting methods for data retrieval from databases
        /// <summary>
        /// Standard null value of a field. For null database values use a custom attribute.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsStandardDbNullValue(object o)
        {
            return IsOneOfValues(o, "", DateTime.MinValue, DateTime.MaxValue, 0);
        }

        /// <summary>
        /// According to the eventual database atributes and to the value of the field it tests is a specific pair GetFieldValue/attribute is null
        /// </summary>
        /// <param name="fieldAttribute"></param>
        /// <param name="testValue"></param>
        /// <returns></returns>
        public static bool IsDbNullValueForField(DbFieldAttribute fieldAttribute, object testValue)
        {
            if (fieldAttribute == null)
                return IsStandardDbNullValue(testValue);
            if (fieldAttribute.Nullable)
            {
                float f;
                if (fieldAttribute.NullValue == testValue || (float.TryParse(SafeConvert.ToString(fieldAttribute.NullValue), out f) &&
                    IsOneOfValues(testValue, "", DateTime.MinValue, DateTime.MaxValue, f)))
                    return true;
            }
            return false;
        }


        private static bool IsOneOfValues(object testValue, string strValue, DateTime dtValue1, DateTime dtValue2, float dValue)
        {
            float f;
            return (testValue == null || testValue == DBNull.Value) || testValue.ToString() == strValue ||
                (testValue is DateTime && ((DateTime)testValue == dtValue1 || (DateTime)testValue == dtValue2)) ||
                (float.TryParse(testValue.ToString(), out f) && f == dValue);
        }

        #endregion
        #endregion

        #region Specific data retrieval methods

        /// <summary>
        /// Returns the id of the record of a table having the given code.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="code"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static int GetRecordId(IDataAccess dataAccess, string code, string tableName)
        {
            return GetRecordIdByField(dataAccess, "code", code, tableName);
        }
        public int GetRecordId(string code, string tableName)
        {
            return GetRecordId(dataAccess, code, tableName);
        }

        /// <summary>
        /// Returns the id of the record of a table having the given value in the given field (cached).
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static int GetRecordIdByField(IDataAccess dataAccess, string fieldName, string fieldValue, string tableName)
        {
            if (dataAccess == null)
                throw new ApplicationException("Invalid dataAccess object");
            tableName = tableName.ToUpper();
            int id;
            FldNameValue key = new FldNameValue { Name = fieldName, Value = fieldValue };
            if (fetchedIds.ContainsKey(tableName) && fetchedIds[tableName].ContainsKey(key))
            {
                id = fetchedIds[tableName][key];
            }
            else
            {
                string sql = string.Format("SELECT id FROM {1} WHERE {2} = {0}", SqlHelper.Quote(fieldValue), tableName, fieldName);
                bool openConnection = false;
                if (!dataAccess.IsOpenConnection())
                {
                    dataAccess.OpenConnection();
                    openConnection = true;
                }
                try
                {
                    id = SafeConvert.ToInt32(dataAccess.ExecuteScalar(sql));
                }
                finally
                {
                    if (openConnection)
                        dataAccess.CloseConnection();
                }
                if (id != 0)
                {
                    if (!fetchedIds.ContainsKey(tableName))
                        fetchedIds.Add(tableName, new Dictionary<FldNameValue, int>());
                    fetchedIds[tableName][key] = id;
                }
            }
            return id;
        }
        public int GetRecordIdByField(string fieldName, string fieldValue, string tableName)
        {
            return GetRecordIdByField(dataAccess, fieldName, fieldValue, tableName);
        }

        /// <summary>
        /// Returns the record of type T having the given id.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static T SelectRecord<T>(IDataAccess dataAccess, int id) where T : LocalDBClassBase, new()
        {
            T record = new T();
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                using (DataTableReader reader = dataAccess.SelectDataTable(string.Format("SELECT * FROM {0} WHERE id = {1}", record.GetTableName(), id)).CreateDataReader())
                {
                    record = LocalDBClassBase.SelectRecord<T>(reader);
                }
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
            return record;
        }
        public virtual T SelectRecord<T>(int id) where T : LocalDBClassBase, new()
        {
            return SelectRecord<T>(dataAccess, id);
        }

        /// <summary>
        /// Returns the records of type T satisfying the given where condition.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="sqlWhereCondition"></param>
        /// <returns></returns>
        public static T[] SelectRecords<T>(IDataAccess dataAccess, string sqlWhereCondition) where T : LocalDBClassBase, new()
        {
            T sample = new T();
            return SelectRecordsFullSQL<T>(dataAccess, string.Format("SELECT * FROM {0} {1}", sample.GetTableName(), sqlWhereCondition));
        }
        public virtual T[] SelectRecords<T>(string sqlWhereCondition) where T : LocalDBClassBase, new()
        {
            return SelectRecords<T>(dataAccess, sqlWhereCondition);
        }

        /// <summary>
        /// Returns the records of type T resulting from the given SQL statement.
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="sqlStatement"></param>
        /// <returns></returns>
        public static T[] SelectRecordsFullSQL<T>(IDataAccess dataAccess, string sqlStatement) where T : LocalDBClassBase, new()
        {
            T[] ret;
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                ret = LocalDBClassBase.ConvertDataTable<T>(dataAccess.SelectDataTable(sqlStatement));
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
            return ret;
        }
        public virtual T[] SelectRecordsFullSQL<T>(string sqlStatement) where T : LocalDBClassBase, new()
        {
            return SelectRecordsFullSQL<T>(dataAccess, sqlStatement);
        }

        /// <summary>
        /// Creates a reader returning the records resulting from the given SQL statement one at a time.
        /// </summary>
        /// <param name="SQLStatement"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public static RecordReader<T> GetRecordReader<T>(string SQLStatement, IDataAccess dataAccess) where T : class, new()
        {
            return new RecordReader<T>(SQLStatement, dataAccess);
        }
        public RecordReader<T> GetRecordReader<T>(string SQLStatement) where T : class, new()
        {
            return new RecordReader<T>(SQLStatement, dataAccess);
        }
        
        /// <summary>
        /// Converts an object into a literal for sql statements.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected static string MakeSqlLiteral(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value.GetType() == typeof(string) || value.GetType() == typeof(Char))
                return SqlHelper.Quote(Convert.ToString(value));
            if (value.GetType() == typeof(DateTime))
                return SqlHelper.TO_DATE((DateTime)value);
            if (value.GetType() == typeof(byte[]))
                return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
            return SqlHelper.TO_NUMBER(Convert.ToDecimal(value));
        }

        
        /// <summary>
        /// Extract the GetFieldValue information from DBField attributes
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        protected static DbFieldAttribute[] GetDbAttributes(FieldInfo[] fields)
        {
            DbFieldAttribute[] ret = new DbFieldAttribute[fields.Length];
            for(int i=0;i<fields.Length;++i)
            {
                ret[i] = (DbFieldAttribute)Attribute.GetCustomAttribute(fields[i], typeof(DbFieldAttribute));
            }
            return ret;
        }

        /// <summary>
        /// Returns the instance fields of a record, optionally walking up the class hierarchy to include the private fields of the ancestors.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="includeAncestorPrivateFields"></param>
        /// <returns></returns>
        public static FieldInfo[] GetFields(object record, bool includeAncestorPrivateFields = false)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (includeAncestorPrivateFields)
                flags |= BindingFlags.DeclaredOnly;
            List<FieldInfo> ret = new List<FieldInfo>();
            for (Type type = record == null ? null : record.GetType(); type != null && type.IsClass; type = type.BaseType)
            {
                ret.AddRange(type.GetFields(flags));
                if ((flags & BindingFlags.DeclaredOnly) == 0)
                    break;
            }
            return ret.ToArray();
        }
        #endregion

        
        #region cache management implementation
        protected struct FldNameValue
        {
            public string Name;
            public string Value;
        }
        #endregion

        // references, function for execution purposes / select records
        #region CopyTable 
        private static MethodInfo tmiCopyTable = typeof(DataMgr).GetMethod("CopyTable", new Type[] { typeof(IDataAccess), typeof(IDataAccess), typeof(bool) });
        
        
        public static int CopyTable<T>(IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace) where T : LocalDBClassBase, new()
        {
            string[] exceptionFields = new string[] { };
            T sample = new T();
            string tableName = sample.GetTableName ().ToLower ();
            RecordReader<T> reader = GetRecordReader<T>("SELECT * FROM " + tableName, sourceDb);
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("CREATE TABLE " + tableName + " (\n");
                DbFieldAttribute[] attrs = GetDbAttributes(GetFields(sample));
                bool[] discardedField = new bool[attrs.Length];
                for (int i = 0; i < attrs.Length; ++i)
                {
                    if ((attrs[i] == null) || string.IsNullOrEmpty(attrs[i].FieldName) || (Array.BinarySearch(exceptionFields, attrs[i].FieldName.ToLower()) >= 0))
                    {
                        discardedField[i] = true;
                        continue;
                    }
                    DbFieldAttribute attr = attrs[i];
                    string fldName = attr.FieldName.ToLower();
                    sb.Append(fldName + " ");
                    FieldInfo info = GetFieldInfoByDbAttributeFieldName(sample, fldName);
                    Type ft = (info.FieldType);
                    if ((ft == typeof(short)) || (ft == typeof(Nullable<short>)))
                        sb.Append("SMALLINT");
                    else
                        if ((ft == typeof(int)) || (ft == typeof(Nullable<int>)))
                            sb.Append("INTEGER");
                        else
                            if ((ft == typeof(long)) || (ft == typeof(Nullable<long>)))
                                sb.Append("LONGINT");
                            else
                                if ((ft == typeof(byte)) || (ft == typeof(Boolean)) || (ft == typeof(Nullable<byte>)) || (ft == typeof(Nullable<Boolean>)))
                                    sb.Append("SMALLINT");
                                else
                                    if ((ft == typeof(decimal)) || (ft == typeof(Nullable<decimal>)) || (ft == typeof(double)) || (ft == typeof(Nullable<double>)))
                                        sb.Append("DOUBLE");
                                    else
                                        if ((ft == typeof(float)) || (ft == typeof(Nullable<float>)))
                                            sb.Append("FLOAT");
                                        else
                                            if ((ft == typeof(DateTime)) || (ft == typeof(Nullable<DateTime>)))
                                                sb.Append("DATETIME");
                                            else
                                                if (ft == typeof(string))
                                                    sb.Append("TEXT");
                                                else
                                                    if (ft == typeof(byte[]))
                                                        sb.Append("BLOB");
                                                    else
                                                        if (ft.IsEnum)
                                                            sb.Append("SMALLINT");
                                                        else
                                                            throw new ApplicationException(string.Format("Unhandled type {0} during .sqlite creation:\nTable={1}, Column={2}", ft, tableName, fldName));
                    if ((attr.Nullable) || (ft == typeof(Nullable<short>)) || (ft == typeof(Nullable<int>)) || (ft == typeof(Nullable<long>)) ||
                        (ft == typeof(Nullable<decimal>)) || (ft == typeof(Nullable<double>)) || (ft == typeof(Nullable<float>)) ||
                        (ft == typeof(Nullable<DateTime>)) || (ft == typeof(Nullable<byte>)) || (ft == typeof(Nullable<Boolean>)))
                        sb.Append(",\n");
                    else
                        sb.Append(" NOT NULL,\n");
                }
                sb.Length -= 2;
                sb.Append("\n)");
                ExecuteSql(destinationDb, sb.ToString());
                destinationDb.BeginTransaction();
                int count = 0;
                T t;
                do
                {
                    t = reader.GetNext();
                    if (t != null)
                    {
                        InsertRecord(destinationDb, t, true);
                        ++count;
                    }
                }
                while (t != null);
                destinationDb.Commit();
                return count;
            }
            catch (Exception ec)
            {
                if (destinationDb.IsOpenTransaction())
                    destinationDb.Rollback();
                if (!disableTrace) Trace.LogException(ec, false);
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }
        }
        public static int CopyTable(Type t, IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace)
        {
            Trace.Assert(t != null && t.IsSubclassOf(typeof(LocalDBClassBase)), "Cannot use with type " + t);
            return (int)tmiCopyTable.MakeGenericMethod(t).Invoke(null, new object[] { sourceDb, destinationDb, disableTrace });
        }
        #endregion

        #region GetSqlExpr* methods
        public static string GetSqlExprMonthNumber(string dateFieldName, IDataAccess dataAccess)
        {
            string sqlExpr = "";
            if (dataAccess.DbProviderType == ProviderType.ORACLE || dataAccess.DbProviderType == ProviderType.SQLITE)
            {
                sqlExpr = string.Format("TO_CHAR({0},'MM')", dateFieldName);
            }
            else if (dataAccess.DbProviderType == ProviderType.MSSQL)
            {
                sqlExpr = string.Format("DATEPART(mm, {0})", dateFieldName);
            }
            else
            {
                Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
            }
            return sqlExpr;
        }
        public string GetSqlExprMonthNumber(string dateFieldName)
        {
            return GetSqlExprMonthNumber(dateFieldName, dataAccess);
        }

        public static string GetSqlExprDayNumber(string dateFieldName, IDataAccess dataAccess)
        {
            string sqlExpr = "";
            if (dataAccess.DbProviderType == ProviderType.ORACLE || dataAccess.DbProviderType == ProviderType.SQLITE)
            {
                sqlExpr = string.Format("TO_CHAR({0},'DD')", dateFieldName);
            }
            else if (dataAccess.DbProviderType == ProviderType.MSSQL)
            {
                sqlExpr = string.Format("DATEPART(dd, {0})", dateFieldName);
            }
            else
            {
                Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
            }

            return sqlExpr;
        }
        public string GetSqlExprDayNumber(string dateFieldName)
        {
            return GetSqlExprDayNumber(dateFieldName, dataAccess);
        }

        public static string GetSqlExprDayOfWeekNumber(string dateFieldName, IDataAccess dataAccess)
        {
            string sqlExpr = "";
            if (dataAccess.DbProviderType == ProviderType.ORACLE || dataAccess.DbProviderType == ProviderType.SQLITE)
            {
                sqlExpr = string.Format("TO_CHAR({0},'D')", dateFieldName);
            }
            else if (dataAccess.DbProviderType == ProviderType.MSSQL)
            {
                sqlExpr = string.Format("DATEPART(dw, {0})", dateFieldName);
            }
            else
            {
                Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
            }

            return sqlExpr;
        }
        public string GetSqlExprDayOfWeekNumber(string dateFieldName)
        {
            return GetSqlExprDayOfWeekNumber(dateFieldName, dataAccess);
        }

        public static string GetSqlExprYear(string dateFieldName, IDataAccess dataAccess)
        {
            string sqlExpr = "";
            if (dataAccess.DbProviderType == ProviderType.ORACLE || dataAccess.DbProviderType == ProviderType.SQLITE)
            {
                sqlExpr = string.Format("TO_CHAR({0},'YYYY')", dateFieldName);
            }
            else if (dataAccess.DbProviderType == ProviderType.MSSQL)
            {
                sqlExpr = string.Format("DATEPART(yyyy, {0})", dateFieldName);
            }
            else
            {
                Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
            }

            return sqlExpr;
        }
        public string GetSqlExprYear(string dateFieldName)
        {
            return GetSqlExprYear(dateFieldName, dataAccess);
        }
        #endregion


        #region multiple IDataAccess * utility functions

        /// <summary>
        /// Executes a query (through IDataAccess.ExecuteSql e opening the connection if it is close)
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public static int ExecuteSql(IDataAccess dataAccess, string sqlCommand)
        {
            ClearCache();
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                return dataAccess.ExecuteSql(sqlCommand);
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
        }
        public int ExecuteSql(string sqlCommand)
        {
            return ExecuteSql(dataAccess, sqlCommand);
        }

        /// <summary>
        /// Executes a query (through IDataAccess.ExecuteScalar e opening the connection if it is close)
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public static object ExecuteScalar(IDataAccess dataAccess, string sqlCommand)
        {
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                return dataAccess.ExecuteScalar(sqlCommand);
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
        }
        public object ExecuteScalar(string sqlCommand)
        {
            return ExecuteScalar(dataAccess, sqlCommand);
        }

        /// <summary>
        /// Queries the schema of the database and verifies if the named field is present in the resultset with a cache optimized version (optionalCache)
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="optionalCache"></param>
        /// <returns></returns>
        public static bool FieldExists(IDataAccess dataAccess, string tableName, string fieldName, ConcurrentDictionary<string,bool> optionalCache = null)
        {
            string key = string.Format("{0}.{1}", tableName, fieldName);
            bool fieldExists = false;
            if (optionalCache == null || !optionalCache.TryGetValue(key, out fieldExists))
            {
                if (dataAccess != null)
                {
                    bool openConnection = false;
                    if (!dataAccess.IsOpenConnection())
                    {
                        dataAccess.OpenConnection();
                        openConnection = true;
                    }
                    try
                    {
                        fieldExists = SelectDataTable(dataAccess, "SELECT * FROM " + tableName + " WHERE id = -1").Columns.Contains(fieldName);
                        if (optionalCache != null)
                            optionalCache.TryAdd(key, fieldExists);
                    }
                    finally
                    {
                        if (openConnection)
                            dataAccess.CloseConnection();
                    }
                }
            }
            return fieldExists;
        }
        public bool FieldExists(string tableName, string fieldName, ConcurrentDictionary<string, bool> optionalCache = null)
        {
            return FieldExists(dataAccess, tableName, fieldName, optionalCache);
        }

        /// <summary>
        /// A SelectDataTable version that handles the connection opening and closing as required (used internally in this class).
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <param name="sqlStatement"></param>
        /// <returns></returns>
        public static DataTable SelectDataTable(IDataAccess dataAccess, string sqlStatement)
        {
            bool openConnection = false;
            if (!dataAccess.IsOpenConnection())
            {
                dataAccess.OpenConnection();
                openConnection = true;
            }
            try
            {
                return dataAccess.SelectDataTable(sqlStatement);
            }
            finally
            {
                if (openConnection)
                    dataAccess.CloseConnection();
            }
        }
        public DataTable SelectDataTable(string sqlStatement)
        {
            return SelectDataTable(dataAccess, sqlStatement);
        }
        #endregion
    }
    #endregion
}
