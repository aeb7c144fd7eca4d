using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper
{
	/// <summary>
	/// Class for data management (read/update/delete/insert) 
	/// when using QUAVORIX data classes
	/// </summary>
	public class DataMgr
	{
		#region Internal Classes   
		protected struct FldNameValue
		{
			public string Name;
			public string Value;
		}

		private class FieldNameValue
		{
			public readonly string Name;
			public readonly object Value;
			public readonly bool IsId;

			public FieldNameValue(string name, object value, bool isId)
			{
				Name = name == null ? null : name.ToLower();
				Value = value;
				IsId = isId;
			}

			public override string ToString()
			{
				return string.Format("[{0}: {1}]", Name ?? "<No name>", Value);
			}


			public static string GetFieldNames(IEnumerable<FieldNameValue> myFields)
			{
				return myFields.Select(nameValue => nameValue.Name).Aggregate((aggregate, value) => aggregate += (string.IsNullOrEmpty(aggregate) ? "" : ",") + value) ?? "";
			}


			public static string GetFieldValues(IEnumerable<FieldNameValue> myFields)
			{
				return myFields.Select(nameValue => nameValue.Value).Aggregate("", (aggregate, value) => aggregate += (string.IsNullOrEmpty(aggregate) ? "" : ",") + DataMgr.MakeSqlLiteral(value)) ?? "";
			}


			public static string GetFieldNameValuesAssignations(IEnumerable<FieldNameValue> myFields, string separator = ",")
			{
				return myFields.Select(fieldValue => fieldValue.Name + "=" + DataMgr.MakeSqlLiteral(fieldValue.Value)).Aggregate((aggr, next) => aggr += (string.IsNullOrEmpty(aggr) ? "" : separator) + next);
			}
		}

		#endregion

		protected readonly IDataAccess dataAccess;

		/// <summary>
		/// DataMgr constructor.
		/// </summary>
		/// <param name="dataAccess">Standard database access object</param>
		public DataMgr(IDataAccess dataAccess)
		{
			this.dataAccess = dataAccess;
		}
		

		/// <summary>
		/// Use reflection to find out, among all defined data classes, which one corresponds to the passed table name.
		/// </summary>
		/// <returns>Type of data class matching the passed table name (or null if not found).</returns>
		public static Type GetDbDataClass(string tableName)
		{
			foreach (System.Reflection.Assembly asm in new System.Reflection.Assembly[] { Assembly.GetAssembly(typeof(DataMgr)), Assembly.GetAssembly(typeof(LocalDBClassBase)) })
			{
				Type[] typeList = asm.GetTypes();
				foreach (Type obj in typeList)
				{
					if (typeof(LocalDBClassBase).IsAssignableFrom(obj))
					{
						if (obj.IsDefined(typeof(DbTableAttribute), true))
						{
							var att = (DbTableAttribute)obj.GetCustomAttributes(typeof(DbTableAttribute), true)[0];
							if (att.TableName.ToUpper() == tableName.ToUpper())
							{
								return obj;
							}
						}
					}
				}
			}

			return null;
		}
		

		/// <summary>
		/// Returns the name of the physical TABLE of the passed entity
		/// </summary>
		/// <returns>The table name</returns>
		public static string GetTableName<T>() where T : LocalDBClassBase, new()
		{
			return GetTableName(typeof(T));
		}
		

		/// <summary>
		/// Returns the name of the physical TABLE of the passed entity
		/// </summary>
		/// <param name="tableType">Type to read the Table name from</param>
		/// <returns>The table name</returns>
		public static string GetTableName(Type tableType)
		{
			var att = (DbTableAttribute)Attribute.GetCustomAttribute(tableType,
																	 typeof(DbTableAttribute),
																	 true);
			if (att == null)
			{
				throw new ArgumentException("The attribute DbTable is not present in class " + tableType.FullName);
			}

			return att.TableName;
		}


		/// <summary>
		/// Returns the list of the physical FIELDS of the passed entity
		/// </summary>
		/// <returns>Table's field list</returns>
		public static StringCollection GetFieldNames(LocalDBClassBase record)
		{
			var fieldcollection = new StringCollection();
			System.Reflection.FieldInfo[] info = record.GetType().
				GetFields(BindingFlags.Instance |
						  BindingFlags.NonPublic |
						  BindingFlags.Public);

			foreach (System.Reflection.FieldInfo field in info)
			{

				if (field.IsDefined(typeof(DbFieldAttribute), true))
				{
					object[] attrs = field.GetCustomAttributes(typeof(DbFieldAttribute), true);
					fieldcollection.Add(((DbFieldAttribute)attrs[0]).FieldName.ToUpper());
				}


			}
			return fieldcollection;
		}
		

		public static bool ValueEquality<T1, T2>(T1 val1, T2 val2)
		{
			bool areEqual = val1==null && val2==null || typeof(T1)==typeof(T2) && val1 != null && val1.Equals(val2);
			if (!areEqual)
			{
				if (val1 is string && val1.ToString() == "" && val2 == null)
				{
					areEqual = true;
				}
				else if (val2 is string && val2.ToString() == "" && val1 == null)
				{
					areEqual = true;
				}
				else if (val1 != null && val2 is IConvertible)
				{
					T1 check2As1 = (T1)Convert.ChangeType(val2, typeof(T1));
					areEqual = val1.Equals(check2As1);
				}
			}

			return areEqual;
		}


		/// <summary>
		/// Data access object used by this instance.
		/// </summary>
		public IDataAccess DataAccess
		{
			get
			{
				return dataAccess;
			}
		}

		/// <summary>
		/// Returns an insert statement for the supplied data object .
		/// </summary>
		public static string GetSqlInsertStatement(IDataAccess dataAccess, LocalDBClassBase record, bool insertNonStandardFields)
		{
			//generate a new ID BEFORE preparing the sql statement
			bool closeConn = false;
			try
			{
				if (record.GetType().GetField("ID") != null)
				{
					if (QUAVORIX.Utilities.SafeConvert.ToInt32(record.GetID()) <= 0)
					{
						if (!dataAccess.IsOpenConnection())
						{
							dataAccess.OpenConnection();
							closeConn = true;
						}
						record.SetID(dataAccess.SelectNextval(record.GetTableName())); 
					}
				}
				else
				{
					object id = record.GetStandardFieldByName("ID");
					if (id != null && QUAVORIX.Utilities.SafeConvert.ToInt32(id) <= 0)
					{
						if (!dataAccess.IsOpenConnection())
						{
							dataAccess.OpenConnection();
							closeConn = true;
						}
						record.UpdateStandardFieldByName("ID", dataAccess.SelectNextval(record.GetTableName()));
					}
				}
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}


			var myFields = ParseFields(record, insertNonStandardFields, dataAccess);
			return string.Format("INSERT INTO {0}({1}) VALUES ({2})", record.GetTableName(), FieldNameValue.GetFieldNames(myFields), FieldNameValue.GetFieldValues(myFields));
		}
		public virtual string GetSqlInsertStatement(LocalDBClassBase record, bool insertNonStandardFields)
		{
			return GetSqlInsertStatement(dataAccess, record, insertNonStandardFields);
		}


		/// <summary>
		/// Execute the insert of the passed LocalDBClassBase object on provided data access layer.
		/// </summary>
		public static void InsertRecord(IDataAccess dataAccess, LocalDBClassBase record, bool insertNonStandardFields)
		{
			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				dataAccess.ExecuteSql(GetSqlInsertStatement(dataAccess, record, insertNonStandardFields));
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}
		}
		public void InsertRecord(LocalDBClassBase record, bool insertNonStandardFields)
		{
			InsertRecord(dataAccess, record, insertNonStandardFields);
		}


		/// <summary>
		/// Returns ab update statement for the supplied data object .
		/// </summary>
		public static string GetSqlUpdateStatement(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields)
		{
			var myFields = ParseFields(record, updateNonStandardFields, dataAccess);
			return string.Format("UPDATE {0} SET {1} WHERE {2}", record.GetTableName(), FieldNameValue.GetFieldNameValuesAssignations(myFields.Where(fieldValue => !fieldValue.IsId)), FieldNameValue.GetFieldNameValuesAssignations(myFields.Where(fieldValue => fieldValue.IsId), " AND "));
		}
		private static List<FieldNameValue> ParseFields(LocalDBClassBase record, bool updateNonStandardFields, IDataAccess dataAccess)
		{
			var myFields = new List<FieldNameValue>();
			FieldInfo[] fields = GetFields(record);
			DbFieldAttribute[] atts = LocalDBClassBase.GetDbAttributes(fields);

			for (int idx = 0; idx < fields.Length; idx++)
			{
				DbFieldAttribute att = atts[idx];
				if (att != null)
				{
					myFields.Add(new FieldNameValue(att.FieldName, SubstituteDbNullValues(fields[idx].GetValue(record), att),
													IsIdFieldName(att.FieldName)));
				}
			}

			if (updateNonStandardFields)
			{
				foreach (var field in record.OtherFields)
				{
					if (field.DoSaveOnDb)
					{
						if (myFields.Count( nameValue => nameValue.Name.Equals(field.Name.ToLower(), StringComparison.OrdinalIgnoreCase)) > 0)
						{
							Trace.Trc("Skipping custom field {0} in table {1} because this name was already used for a field", field.Name, record.GetTableName());
						}
						else
						{
							DbFieldAttribute attribute = TryGetFieldAttribute(record.GetTableName(), field.Name.ToUpper(), dataAccess);
							myFields.Add(new FieldNameValue(field.Name, SubstituteDbNullValues(field.Value, attribute),
															IsIdFieldName(field.Name)));
						}
					}
				}
			}

			return myFields;
		}
		private static DbFieldAttribute TryGetFieldAttribute(string tableName, string fieldName, IDataAccess dataAccess)
		{
			if (dataAccess.DbProviderType == ProviderType.SQLite)
			{
				try
				{
					foreach (DataRow row in dataAccess.SelectDataTable("PRAGMA TABLE_INFO('" + tableName + "')").Rows)
					{
						if (row["name"].ToString() == fieldName)
						{
							var attribute = new DbFieldAttribute(fieldName) { IsReferenceField = false, IsTemporary = false, Nullable = Convert.ToInt32(row["notnull"]) == 0};
							if (!attribute.Nullable)
							{
								attribute.NullValue = row["dflt_value"];
							}

							return attribute;
						}
					}
				}
				catch
				{
					Trace.TrcFull("Could not get metadata on column " + fieldName + " of table " + tableName);
				}
			}

			return null;
		}
		private static bool IsIdFieldName(string fieldName)
		{
			return string.Compare(fieldName, "ID", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(fieldName, "GUID", StringComparison.OrdinalIgnoreCase) == 0;
		}
		public static object SubstituteDbNullValues(object myValue, DbFieldAttribute attribute)
		{
			if (IsDbNullValueForField(attribute, myValue))
			{
				return DBNull.Value;
			}

			return myValue;
		}

		public virtual string GetSqlUpdateStatement(LocalDBClassBase record, bool updateNonStandardFields)
		{
			return GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields);
		}

		/// <summary>
		/// Executes the udpate of the passed LocalDBClassBase object on the database.
		/// </summary>
		/// <param name="dataAccess">IDataAccess object used to execute the update of the record</param>
		/// <param name="record">LocalDBClassBase data object containing values to update</param>
		/// <param name="updateNonStandardFields">True to update non-standard fields (within the record.OtherFields collection)</param>
		/// <returns>True if the operation succeded</returns>
		public static bool UpdateRecord(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields)
		{
			ClearCache(record.GetTableName());

			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				return dataAccess.ExecuteSql(GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields)) > 0;
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}
		}
		public virtual bool UpdateRecord(LocalDBClassBase record, bool updateNonStandardFields)
		{
			return UpdateRecord(dataAccess, record, updateNonStandardFields);
		}


		/// <summary>
		/// Gets a C# object (based on the LocalDBClassBase abstract class) from a database row. Some standard .NET 
		/// objects (DataRow, DataTable, etc) can be constructed from databse results, but this is the equivalent method
		/// for reading an entire row as if it were a C# object (as if we were using an ORM, making dataclasses persistent...).
		/// </summary>
		/// <param name="dataRow">Row to construct the object from</param>
		public static T GetRecord<T>(DataRow dataRow)
			 where T : LocalDBClassBase, new()
		{
			return LocalDBClassBase.ConvertDataRow<T>(dataRow);
		}


		/// <summary>
		/// Performs a type-conversion of a value before assigning it to a field.
		/// </summary>
		public static void SetFieldValue(object target, FieldInfo info, object fldValue)
		{
			var dbAtt = info == null ? null : (DbFieldAttribute)Attribute.GetCustomAttribute(info, typeof(DbFieldAttribute));
			if (target != null && dbAtt != null && fldValue != null && fldValue != DBNull.Value)
			{
				Type fieldType = info.FieldType;
				if (info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					fieldType = System.Nullable.GetUnderlyingType(info.FieldType);
				}

				if (fieldType.IsSubclassOf(typeof(Enum)))
				{
					info.SetValue(target, Enum.ToObject(fieldType, Convert.ToInt32(fldValue)));
				}
				else if (fieldType == typeof(decimal))
				{
					info.SetValue(target, Math.Round(SafeConvert.ToDecimal(fldValue), 5));
				}
				else if (fieldType == typeof(int))
				{
					if (fldValue is decimal)
					{
						info.SetValue(target, (int)Math.Round(SafeConvert.ToDecimal(fldValue)));
					}
					else
					{
						info.SetValue(target, SafeConvert.ToInt32(fldValue));
					}
				}
				else
				{
					info.SetValue(target, Convert.ChangeType(fldValue, fieldType));
				}
			}
		}
		public static bool SetFieldValue(object target, string dbFieldName, object fldValue)
		{
			return SetFieldValue(target, dbFieldName, false, fldValue);
		}
		public static bool SetFieldValue(object target, string dbFieldName, bool includeNonStandardFields, object fldValue)
		{
			bool res = false;
			var info = GetFieldInfoByDbAttributeFieldName(target, dbFieldName);
			if (info != null)
			{
				SetFieldValue(target, info, fldValue);
				res = true;
			}

			if (!res & includeNonStandardFields)
			{
				var record = target as LocalDBClassBase;
				if (record != null)
				{
					record[dbFieldName] = fldValue;
					res = true;
				}
			}

			return res;
		}
		public static bool GetFieldValue(object target, string dbFieldName, out object fldValue)
		{
			return GetFieldValue(target, dbFieldName, false, out fldValue);
		}
		public static bool GetFieldValue(object target, string dbFieldName, bool includeNonStandardFields, out object fldValue)
		{
			bool res = false;
			fldValue = null;
			var info = GetFieldInfoByDbAttributeFieldName(target, dbFieldName);
			if (info != null)
			{
				fldValue = info.GetValue(target);
				res = true;
			}

			if (!res & includeNonStandardFields)
			{
				var record = target as LocalDBClassBase;
				if (record != null && record.GetOtherFieldByname(dbFieldName) != null)
				{
					fldValue = record[dbFieldName];
					res = true;
				}
			}

			return res;
		}
		public static FieldInfo GetFieldInfoByDbAttributeFieldName(object target, string dbFieldName)
		{
			FieldInfo res = null;
			FieldInfo[] info = target.GetType().
				GetFields(BindingFlags.Instance |
						  BindingFlags.NonPublic |
						  BindingFlags.Public);

			foreach (FieldInfo field in info)
			{
				if (field.IsDefined(typeof(DbFieldAttribute), true))
				{
					object[] attrs = field.GetCustomAttributes(typeof(DbFieldAttribute), true);
					if (attrs.Length > 0 && dbFieldName.ToUpper() == ((DbFieldAttribute)attrs[0]).FieldName.ToUpper())
					{
						res = field;
						break;
					}
				}
			}
			return res;
		}


		/// <summary>
		/// Returns description defined in an enum defined with DescriptionAttribute attributes.
		/// </summary>
		/// <param name="value">Enum element used to extract the description defined.</param>
		/// <returns></returns>
		public static string DescriptionValueOfEnum(Enum value)
		{
			var descriptionAttributes = (DescriptionAttribute[])value.GetType().
			GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
			return descriptionAttributes.Length > 0 ? descriptionAttributes[0].Description : value.ToString();
		}
		public static T GetEnumValueFromDescription<T>(string description)
		{
			var type = typeof(T);
			if (!type.IsEnum) throw new ArgumentException();
			FieldInfo[] fields = type.GetFields();
			var field = fields
									   .SelectMany(f => f.GetCustomAttributes(
										typeof(DescriptionAttribute), false), (f, a) => new { Field = f, Att = a })
									   .SingleOrDefault(a => ((DescriptionAttribute)a.Att).Description == description);
			return field == null ? default(T) : (T)field.Field.GetRawConstantValue();
		}


		private static MethodInfo tmiCopyTable = typeof(DataMgr).GetMethod("CopyTable", new Type[] { typeof(IDataAccess), typeof(IDataAccess), typeof(bool) });

		protected static readonly Dictionary<string, Dictionary<FldNameValue, int>> fetchedIds = new Dictionary<string, Dictionary<FldNameValue, int>>();

		/// <summary>
		/// Returns whether the passed value is "considered" a null value or not for a database column.
		/// </summary>
		/// <param name="o">Value to test</param>
		public static bool IsStandardDbNullValue(object o)
		{
			return IsOneOfValues(o, "", DateTime.MinValue, DateTime.MaxValue, 0f);
		}
		/// <summary>
		/// Returns whether the passed value is considered a null value (or default value) regarding the current column definition (nullable or not)
		/// </summary>
		public static bool IsDbNullValueForField(DbFieldAttribute fieldAttribute, object testValue)
		{
			return (fieldAttribute == null && IsStandardDbNullValue(testValue)) || (fieldAttribute != null && fieldAttribute.Nullable && (fieldAttribute.NullValue == testValue || float.TryParse(SafeConvert.ToString(fieldAttribute.NullValue), out var dVal) && IsOneOfValues(testValue, "", DateTime.MinValue, DateTime.MaxValue, dVal)));
		}
		private static bool IsOneOfValues(object testValue, string strValue, DateTime dtValue1, DateTime dtValue2, float dValue)
		{
			return testValue == null || testValue == DBNull.Value || testValue.ToString() == strValue || (testValue is DateTime && ((DateTime)testValue == dtValue1 || (DateTime)testValue == dtValue2)) || (float.TryParse(testValue.ToString(), out var dVal) && dVal == dValue);
		}


		/// <summary>
		/// Returns ID of record based on specified code.
		/// </summary>
		public static int GetRecordId(IDataAccess dataAccess, string code, string tableName)
		{
			return GetRecordIdByField(dataAccess, "code", code, tableName);
		}
		public int GetRecordId(string code, string tableName)
		{
			return GetRecordId(dataAccess, code, tableName);
		}


		/// <summary>
		/// Returns ID of record based on specified field name and value.
		/// </summary>
		public static int GetRecordIdByField(IDataAccess dataAccess, string fieldName, string fieldValue, string tableName)
		{
			if (dataAccess == null)
			{
				throw new ApplicationException("Invalid dataAccess object");
			}

			tableName = tableName.ToUpper();

			int resultId;
			var nameValueKey = new FldNameValue() { Name = fieldName, Value = fieldValue };
			if (fetchedIds.ContainsKey(tableName) && fetchedIds[tableName].ContainsKey(nameValueKey))
			{
				resultId = fetchedIds[tableName][nameValueKey];
			}
			else
			{
				string sql = string.Format("SELECT id FROM {1} WHERE {2} = {0}", SqlHelper.Quote(fieldValue), tableName, fieldName);

				bool closeConn = false;
				try
				{
					if (!dataAccess.IsOpenConnection())
					{
						dataAccess.OpenConnection();
						closeConn = true;
					}

					resultId = SafeConvert.ToInt32(dataAccess.ExecuteScalar(sql));
				}
				finally
				{
					if (closeConn)
					{
						dataAccess.CloseConnection();
					}
				}

				if (resultId != 0)
				{
					if (!fetchedIds.ContainsKey(tableName))
					{
						fetchedIds.Add(tableName, new Dictionary<FldNameValue, int>());
					}
					fetchedIds[tableName][nameValueKey] = resultId;
				}
			}

			return resultId;
		}
		public int GetRecordIdByField(string fieldName, string fieldValue, string tableName)
		{
			return GetRecordIdByField(dataAccess, fieldName, fieldValue, tableName);
		}


		/// <summary>
		/// Executes a "SELECT * FROM TableRelatedToObject WHERE id=ObjectIdPassed" and returns the result as if was an object of the class
		/// used as parameter.
		/// </summary>
		/// <param name="dataAccess">IDataAccess object to use to execute the select.</param>
		/// <param name="id">ID of record to select from the database table</param>
		/// <returns>T object (from QUAVORIX.Core.DataClasses) containing selected database values</returns>
		public static T SelectRecord<T>(IDataAccess dataAccess, int id)
			where T : LocalDBClassBase, new()
		{
			var record = new T();

			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				using (DataTableReader reader = dataAccess.SelectDataTable("SELECT * FROM " + record.GetTableName() + " WHERE id = " + id).CreateDataReader())
				{
					record = reader.SelectRecord<T>();
				}
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}

			return record;
		}
		public virtual T SelectRecord<T>(int id)
			where T : LocalDBClassBase, new()
		{
			return SelectRecord<T>(dataAccess, id);
		}


		/// <summary>
		/// Executes a "SELECT * FROM T_TableRelatedToObject sqlWhereCondition" and returns the result as 
		/// an array of QUAVORIX.Core.DataClasses.T records (where T is the class used as template for building
		/// the SQL statement).
		/// </summary>
		/// <param name="dataAccess">IDataAccess object to use to execute the select.</param>
		/// <param name="sqlWhereCondition">WHERE SQL query containing the search conditions. Can also contain
		///			SQL clauses useful to modifiy the resulting set (ORDER BY, etc.).
		/// </param>
		/// <returns>Returns an QUAVORIX.Core.DataClasses.T[] array containing the selected records.</returns>
		public static T[] SelectRecords<T>(IDataAccess dataAccess, string sqlWhereCondition)
			where T : LocalDBClassBase, new()
		{
			var tmpObj = new T();
			string sqlStatement = "SELECT * FROM " + tmpObj.GetTableName() + " " + sqlWhereCondition;
			return SelectRecordsFullSQL<T>(dataAccess, sqlStatement);
		}
		public virtual T[] SelectRecords<T>(string sqlWhereCondition)
			where T : LocalDBClassBase, new()
		{
			return SelectRecords<T>(dataAccess, sqlWhereCondition);
		}

		/// <summary>
		/// Performs a select directly on the table using the standard Microsoft datatable type.
		/// </summary>
		public static T[] SelectRecordsFullSQL<T>(IDataAccess dataAccess, string sqlStatement)
			where T : LocalDBClassBase, new()
		{
			T[] records;
			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				records = LocalDBClassBase.ConvertDataTable<T>(dataAccess.SelectDataTable(sqlStatement));
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}

			return records;

		}
		public virtual T[] SelectRecordsFullSQL<T>(string sqlStatement)
			where T : LocalDBClassBase, new()
		{
			return SelectRecordsFullSQL<T>(dataAccess, sqlStatement);
		}
		//-------------------------------------------------------

		/// <summary>
		/// Creates a new database record reader object, which can be used to traverse the specified data access iteratively.
		/// </summary>
		public static RecordReader<T> GetRecordReader<T>(string SQLStatement, IDataAccess dataAccess)
			where T : class, new()
		{
			return new RecordReader<T>(SQLStatement, dataAccess);
		}
		public RecordReader<T> GetRecordReader<T>(string SQLStatement)
			where T : class, new()
		{
			return new RecordReader<T>(SQLStatement, dataAccess);
		}

		/// <summary>
		/// Performs the copy of a table between databases.
		/// </summary>
		public static int CopyTable<T>(IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace)
					where T : LocalDBClassBase, new()
		{
			//standard exclusions for copy (guid is kept to preserve references across dbs)
			string[] fieldsToExclude = new string[] { };

			var instance = new T();
			string tableName = instance.GetTableName().ToLower();
			RecordReader<T> recReader = GetRecordReader<T>("SELECT * FROM " + tableName, sourceDb);
			try
			{

				var createSql = new StringBuilder();
				createSql.Append("CREATE TABLE " + tableName + " (\n");
				var attributes = LocalDBClassBase.GetDbAttributes(GetFields(instance));
				var skip = new bool[attributes.Length]; // false

				for (int i = 0; i < attributes.Length; i++)
				{
					if (attributes[i] == null || String.IsNullOrEmpty(attributes[i].FieldName) || Array.BinarySearch(fieldsToExclude, attributes[i].FieldName.ToLower()) >= 0)
					{
						skip[i] = true;
					}
					else
					{
						var att = attributes[i];
						var fieldName = att.FieldName.ToLower();
						createSql.Append(fieldName + " ");
						var type = GetFieldInfoByDbAttributeFieldName(instance, fieldName).FieldType;
						if (type == typeof(short) || type == typeof(short?))
						{
							createSql.Append("SMALLINT");
						}
						else if (type == typeof(int) || type == typeof(int?))
						{
							createSql.Append("INTEGER");
						}
						else if (type == typeof(long) || type == typeof(long?))
						{
							createSql.Append("LONGINT");
						}
						else if (type == typeof(byte) || type == typeof(bool) || type == typeof(byte?) || type == typeof(bool?))
						{
							createSql.Append("SMALLINT");
						}

						else if (type == typeof(decimal) || type == typeof(decimal?) || type == typeof(double) || type == typeof(double?))
						{
							createSql.Append("DOUBLE");
						}
						else if (type == typeof(float) || type == typeof(float?))
						{
							createSql.Append("FLOAT");
						}
						else if (type == typeof(DateTime) || type == typeof(DateTime?))
						{
							createSql.Append("DATETIME");
						}
						else if (type == typeof(String))
						{
							createSql.Append("TEXT");
						}
						else if (type == typeof(byte[]))
						{
							createSql.Append("BLOB");
						}
						else if (type.IsEnum || (Nullable.GetUnderlyingType(type)?.IsEnum ?? false))
						{
							createSql.Append("SMALLINT");
						}
						else
						{
							throw new ApplicationException(String.Format("Unhandled type {0} during .sqlite creation:\nTable={1}, Column={2}", type, tableName, fieldName));
						}

						if (att.Nullable || type == typeof(short?) || type == typeof(int?) || type == typeof(long?) || type == typeof(decimal?) || type == typeof(double?) || type == typeof(float?) || type == typeof(DateTime?) || type == typeof(byte?) || type == typeof(bool?))
						{
							createSql.Append(",\n");
						}
						else
						{
							createSql.Append(" NOT NULL,\n");
						}
					}
				}
				createSql.Length -= 2;
				createSql.Append("\n)");

				ExecuteSql(destinationDb, createSql.ToString());


				destinationDb.BeginTransaction();

				int copiedRows = 0;
				T rec;
				do
				{
					rec = recReader.GetNext();
					if (rec != null)
					{
						InsertRecord(destinationDb, rec, true);
						copiedRows++;
					}

				} while (rec != null);
				destinationDb.Commit();
				return copiedRows;

			}
			catch (Exception ex)
			{
				if (destinationDb.IsOpenTransaction())
				{
					destinationDb.Rollback();
				}
				if (!disableTrace)
				{
					Trace.LogException(ex, false);
				}
				throw;
			}
			finally
			{
				if (recReader != null)
				{
					recReader.Dispose();
				}
			}
		}
		public static int CopyTable(Type t, IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace)
		{
			Trace.Assert(t != null && t.IsSubclassOf(typeof(LocalDBClassBase)), "Cannot use with type " + t);
			return (int)tmiCopyTable.MakeGenericMethod(t).Invoke(null, new object[] { sourceDb, destinationDb, disableTrace });
		}

		/// <summary>
		/// Returns the expression to extract the month number from a date field.
		/// </summary>
		public static string GetSqlExprMonthNumber(string dateFieldName, IDataAccess dataAccess)
		{
			string res = "";
			if (dataAccess.DbProviderType == ProviderType.Oracle)
			{
				res = "TO_CHAR(" + dateFieldName + ",'MM')";
			}
			else if (dataAccess.DbProviderType == ProviderType.SqlServer)
			{
				res = "DATEPART(mm, " + dateFieldName + ")";
			}
			else
			{
				Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
			}

			return res;
		}
		public string GetSqlExprMonthNumber(string dateFieldName)
		{
			return GetSqlExprMonthNumber(dateFieldName, dataAccess);
		}


		/// <summary>
		/// Returns the expression to extract the day number from a date field.
		/// </summary>
		public static string GetSqlExprDayNumber(string dateFieldName, IDataAccess dataAccess)
		{
			string res = "";
			if (dataAccess.DbProviderType == ProviderType.Oracle)
			{
				res = "TO_CHAR(" + dateFieldName + ",'DD')";
			}
			else if (dataAccess.DbProviderType == ProviderType.SqlServer)
			{
				res = "DATEPART(dd, " + dateFieldName + ")";
			}
			else
			{
				Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
			}

			return res;
		}
		public string GetSqlExprDayNumber(string dateFieldName)
		{
			return GetSqlExprDayNumber(dateFieldName, dataAccess);
		}


		/// <summary>
		/// Returns the expression to extract the day number of the week from a date field
		/// </summary>
		public static string GetSqlExprDayOfWeekNumber(string dateFieldName, IDataAccess dataAccess)
		{
			string res = "";
			if (dataAccess.DbProviderType == ProviderType.Oracle)
			{
				res = "TO_CHAR(" + dateFieldName + ",'D')";
			}
			else if (dataAccess.DbProviderType == ProviderType.SqlServer)
			{
				res = "DATEPART(dw, " + dateFieldName + ")";
			}
			else
			{
				Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
			}

			return res;
		}
		public string GetSqlExprDayOfWeekNumber(string dateFieldName)
		{
			return GetSqlExprDayOfWeekNumber(dateFieldName, dataAccess);
		}


		/// <summary>
		/// Returns the expression to extract the year number from a date field.
		/// </summary>
		public static string GetSqlExprYear(string dateFieldName, IDataAccess dataAccess)
		{
			string res = "";
			if (dataAccess.DbProviderType == ProviderType.Oracle)
			{
				res = "TO_CHAR(" + dateFieldName + ",'YYYY')";
			}
			else if (dataAccess.DbProviderType == ProviderType.SqlServer)
			{
				res = "DATEPART(yyyy, " + dateFieldName + ")";
			}
			else
			{
				Trace.Log("Provider {0} not supported", dataAccess.DbProviderType.ToString());
			}

			return res;
		}
		public string GetSqlExprYear(string dateFieldName)
		{
			return GetSqlExprYear(dateFieldName, dataAccess);
		}


		/// <summary>
		/// Executes an SQL statement (INSERT, update, delete...) without returning any value.
		/// </summary>
		/// <returns>Number of rows modified</returns>
		public static int ExecuteSql(IDataAccess dataAccess, string sqlCommand)
		{
			ClearCache();

			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				return dataAccess.ExecuteSql(sqlCommand);
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}
		}
		public int ExecuteSql(string sqlCommand)
		{
			return ExecuteSql(dataAccess, sqlCommand);
		}


		/// <summary>
		/// Executes an SQL statement (INSERT, update, delete...) without returning a DataTable.
		/// </summary>
		/// <returns>A single value, usually the result of an aggregate function.</returns>
		public static object ExecuteScalar(IDataAccess dataAccess, string sqlCommand)
		{
			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				return dataAccess.ExecuteScalar(sqlCommand);
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}
		}
		public object ExecuteScalar(string sqlCommand)
		{
			return ExecuteScalar(dataAccess, sqlCommand);
		}


		/// <summary>
		/// Returns true if field with specified name is found in specified table.
		/// </summary>
		public static bool FieldExists(IDataAccess dataAccess, string tableName, string fieldName, ConcurrentDictionary<string, bool> optionalCache = null)
		{
			string cacheKey = $"{tableName}.{fieldName}";
			bool res = false;
			if (optionalCache == null || !optionalCache.TryGetValue(cacheKey, out res))
			{
				if (dataAccess != null)
				{
					bool closeConn = false;
					try
					{
						if (!dataAccess.IsOpenConnection())
						{
							dataAccess.OpenConnection();
							closeConn = true;
						}

						res = SelectDataTable(dataAccess, "SELECT * FROM " + tableName + " WHERE id = -1").Columns.Contains(fieldName);
						optionalCache?.TryAdd(cacheKey, res);
					}
					finally
					{
						if (closeConn)
						{
							dataAccess.CloseConnection();
						}
					}
				}
			}

			return res;
		}
		public bool FieldExists(string tableName, string fieldName, ConcurrentDictionary<string, bool> optionalCache = null)
		{
			return FieldExists(dataAccess, tableName, fieldName, optionalCache);
		}


		/// <summary>
		/// Searches records in DB according to the specified SQL statement.
		/// </summary>
		/// <param name="dataAccess">IDataAccess object used to execute the query</param>
		/// <param name="sqlStatement">SQL statement to execute</param>
		/// <returns>Table containing records found by specified query.</returns>
		public static DataTable SelectDataTable(IDataAccess dataAccess, string sqlStatement)
		{
			bool closeConn = false;
			try
			{
				if (!dataAccess.IsOpenConnection())
				{
					dataAccess.OpenConnection();
					closeConn = true;
				}

				return dataAccess.SelectDataTable(sqlStatement);
			}
			finally
			{
				if (closeConn)
				{
					dataAccess.CloseConnection();
				}
			}
		}
		public DataTable SelectDataTable(string sqlStatement)
		{
			return SelectDataTable(dataAccess, sqlStatement);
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
		/// Returns a string formatted to be used as a literal value inside an SQL statement.
		/// </summary>
		protected static string MakeSqlLiteral(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "NULL";
			}
			else if (value is string || value is Char)
			{
				return SqlHelper.Quote(Convert.ToString(value));
			}
			else if (value is DateTime)
			{
				var val = (DateTime)value;
				return SqlHelper.TO_DATE(val, false);
			}
			else if (value is byte[])
			{
				return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
			}
			else
			{
				return SqlHelper.TO_NUMBER(Convert.ToDecimal(value));
			}
		}



		/// <summary>
		/// Returns the list of the physical FIELDS of the passed object.
		/// </summary>
		public static FieldInfo[] GetFields(object record, bool includeAncestorPrivateFields = false)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			if (includeAncestorPrivateFields)
			{
				flags |= BindingFlags.DeclaredOnly;
			}

			var fieldList = new List<FieldInfo>();
			for (var currType = record?.GetType(); (currType != null) && currType.IsClass; currType = currType.BaseType)
			{
				fieldList.AddRange(currType.GetFields(flags));
				if ((flags & BindingFlags.DeclaredOnly) == 0)
				{
					break;
				}
			}

			return fieldList.ToArray();
		}
	}
}
