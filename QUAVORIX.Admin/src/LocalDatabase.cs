using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The Admin's local SQLite copy of the central tables it needs offline, and the conversions
	/// between database records and the data classes (their DbField fields).
	/// </summary>
	public class LocalDatabase : IDisposable
	{
		private readonly GenericDbConnection connection;

		/// <summary>
		/// Opens the SQLite database file (created when missing). The path's Windows separators (the
		/// Admin's base directory ends with one) are the system's own for SQLite, which opens the path
		/// as it is given.
		/// </summary>
		public LocalDatabase(string fileName)
		{
			this.connection = new GenericDbConnection(ProviderType.SQLite, "Data Source=" + fileName.Replace('\\', Path.DirectorySeparatorChar));
			this.connection.Open();
		}

		public void Dispose()
		{
			this.connection.Dispose();
		}

		#region Queries

		public DbDataTable SelectTable(string sql)
		{
			return this.Read(sql, int.MaxValue);
		}

		public DbDataTable SelectTableByName(string tableName)
		{
			return this.SelectTable("SELECT * FROM " + tableName);
		}

		/// <summary>
		/// The first record of the query, or null.
		/// </summary>
		public DbDataRecord SelectRecord(string sql)
		{
			DbDataTable table = this.Read(sql, 1);
			return table.RecordCount > 0 ? table.GetRecord(0) : null;
		}

		public DbDataRecord SelectRecord(string tableName, int id)
		{
			return this.SelectRecord(string.Format("SELECT * FROM {0} WHERE id = {1}", tableName, id));
		}

		public T SelectObject<T>(int id) where T : LocalDBClassBase, new()
		{
			return GetRecord<T>(this.SelectRecord(DataMgr.GetTableName<T>(), id));
		}

		public T SelectObject<T>(string sql) where T : LocalDBClassBase, new()
		{
			return GetRecord<T>(this.SelectRecord(sql));
		}

		/// <summary>
		/// The records of the query (all the records of the class's table without one).
		/// </summary>
		public T[] SelectObjectArray<T>(string sql = null) where T : LocalDBClassBase, new()
		{
			return GetRecords<T>(this.SelectTable(sql ?? "SELECT * FROM " + DataMgr.GetTableName<T>()));
		}

		public int ExecuteSql(string sql)
		{
			using (GenericDbCommand cmd = this.connection.CreateCommand())
			{
				cmd.CommandText = sql;
				return cmd.ExecuteNonQuery();
			}
		}

		public bool TableExistsInDB(string tableName)
		{
			using (GenericDbCommand cmd = this.connection.CreateCommand())
			{
				GenericDbDataParameter name = cmd.CreateParameter();
				name.ParameterName = cmd.MakeParamName("name");
				name.Value = tableName.ToLower();
				cmd.AddParameter(name);
				cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND LOWER(name) = " + name.ParameterName;
				return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
			}
		}

		/// <summary>
		/// The table's fields and types as SQLite declares them; null when the table is missing.
		/// </summary>
		public TableStructure GetTableStucture(string tableName)
		{
			if (!this.TableExistsInDB(tableName))
				return null;
			var structure = new TableStructure { TableName = tableName.ToUpper() };
			foreach (DbDataRecord column in this.SelectTable("PRAGMA table_info(" + tableName + ")"))
			{
				string type = Convert.ToString(column["type"]).ToUpper();
				FieldTypes fieldType = type.Contains("INT") ? FieldTypes.Int
					: type.Contains("CHAR") || type.Contains("TEXT") || type.Contains("CLOB") ? FieldTypes.String
					: type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB") ? FieldTypes.Float
					: type.Contains("DATE") || type.Contains("TIME") ? FieldTypes.DateTime
					: type.Contains("BLOB") ? FieldTypes.Image
					: FieldTypes.Currency;
				structure.AddField(new FieldStructure { Name = Convert.ToString(column["name"]).ToUpper(), Type = fieldType, Nullable = Convert.ToInt32(column["notnull"]) == 0 });
			}
			return structure;
		}

		private DbDataTable Read(string sql, int maxRecords)
		{
			var table = new DbDataTable(TableName(sql));
			using (GenericDbCommand cmd = this.connection.CreateCommand())
			{
				cmd.CommandText = sql;
				using (GenericDataReader reader = cmd.ExecuteReader())
				{
					var names = new string[reader.FieldCount];
					for (int i = 0; i < names.Length; i++)
					{
						names[i] = reader.GetName(i).ToUpper();
						table.AddFieldType(names[i], reader.GetFieldType(i));
					}
					for (int count = 0; count < maxRecords && reader.Read(); count++)
					{
						var values = new object[names.Length];
						reader.GetValues(values);
						var record = new DbDataRecord(table.DbTableName);
						for (int i = 0; i < names.Length; i++)
							record[names[i]] = values[i];
						table.AddRecord(record);
					}
				}
			}
			return table;
		}

		/// <summary>
		/// The table a query reads: the word after its first FROM.
		/// </summary>
		private static string TableName(string sql)
		{
			string[] words = sql.Split(new[] { ' ', '\t', '\r', '\n', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
			int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
			return from >= 0 && from + 1 < words.Length ? words[from + 1].ToUpper() : "";
		}

		#endregion

		#region Records and data classes

		/// <summary>
		/// A data class filled from the record's fields (its DbField fields; a LocalDBClassBase
		/// keeps the other fields too). Null for a null record.
		/// </summary>
		public static T GetRecord<T>(DbDataRecord record) where T : new()
		{
			if (record == null)
				return default(T);
			T result = new T();
			for (int i = 0; i < record.FieldCount; i++)
			{
				DbDataField field = record.GetField(i);
				DataMgr.SetFieldValue(result, field.DbFieldName, true, field.NewValue);
			}
			return result;
		}

		public static T[] GetRecords<T>(DbDataTable table) where T : new()
		{
			var records = new List<T>();
			if (table != null)
			{
				foreach (DbDataRecord record in table)
					records.Add(GetRecord<T>(record));
			}
			return records.ToArray();
		}

		/// <summary>
		/// A new record of the table holding the data class's DbField values.
		/// </summary>
		public static DbDataRecord SetRecord(object source, string tableName)
		{
			var record = new DbDataRecord(tableName);
			foreach (var info in source.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			{
				var attribute = (DbFieldAttribute)Attribute.GetCustomAttribute(info, typeof(DbFieldAttribute));
				if (attribute != null)
					record[attribute.FieldName] = ToFieldValue(info.GetValue(source));
			}
			return record;
		}

		/// <summary>
		/// Writes the data class's DbField values into the record; with onlyPresentFields the fields
		/// the record does not have are left out.
		/// </summary>
		public static void SetRecord(object source, DbDataRecord target, bool onlyPresentFields)
		{
			DbDataRecord values = SetRecord(source, target.DbTableName);
			for (int i = 0; i < values.FieldCount; i++)
			{
				DbDataField field = values.GetField(i);
				if (!onlyPresentFields || target.FieldPresent(field.DbFieldName))
					target[field.DbFieldName] = field.NewValue;
			}
		}

		private static object ToFieldValue(object value)
		{
			if (value == null)
				return DBNull.Value;
			if (value is Enum)
				return Convert.ToInt32(value);
			if (value is bool)
				return (bool)value ? 1 : 0;
			if (value is DateTime && (DateTime)value == DateTime.MinValue)
				return DBNull.Value;
			return value;
		}

		#endregion
	}
}
