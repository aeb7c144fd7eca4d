using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;
using QUAVORIX.Compression;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbHelper.DataExport;
using QUAVORIX.SharedData.DbData;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.Admin.Server
{
    /// <summary>
    /// The Admin's data server in the Admin's own process, used when the connection string names no
    /// server: every operation opens a connection to the database alias (dbaliases.config) and does
    /// its work there. Records are written with parameters; values are converted to the column types
    /// the database reports. Inserts, updates and deletes are logged in admin_modification_log
    /// (operation 1, 2, 3) with the fields in admin_modification_fields.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class DbAccess : MarshalByRefObject, IAdminDbAccess
    {
        private const char FieldEnd = (char)3;
        private const char RecordEnd = (char)4;
        private const string ExportParameterFileName = "ExportParameters.xml";
        private static readonly ConcurrentDictionary<string, Dictionary<string, Type>> columnsCache = new ConcurrentDictionary<string, Dictionary<string, Type>>();

        #region connection
        private static GenericDbConnection Open(string dbAlias)
        {
            var connection = new GenericDbConnection(dbAlias);
            connection.Open();
            return connection;
        }

        private static T Run<T>(string dbAlias, Func<GenericDbConnection, T> work)
        {
            using (var connection = Open(dbAlias))
                return work(connection);
        }

        /// <summary>
        /// Runs the work in one transaction, committed when it returns, rolled back when it throws
        /// (the transaction ends with the connection).
        /// </summary>
        private static T RunInTransaction<T>(string dbAlias, Func<GenericDbConnection, GenericDbTransaction, T> work)
        {
            using (var connection = Open(dbAlias))
            {
                GenericDbTransaction transaction = connection.BeginTransaction();
                try
                {
                    T result = work(connection, transaction);
                    transaction.Commit();
                    return result;
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// A command with the values as parameters p0, p1 ... written in the SQL as {0}, {1} ...;
        /// without values the SQL is taken as it is.
        /// </summary>
        private static GenericDbCommand Command(GenericDbConnection connection, GenericDbTransaction transaction, string sql, params object[] values)
        {
            var cmd = connection.CreateCommand();
            cmd.Transaction = transaction;
            var names = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                GenericDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = cmd.MakeParamName("p" + i);
                // A null goes without a type: the server takes the column's.
                p.Value = values[i];
                cmd.AddParameter(p);
                names[i] = p.ParameterName;
            }
            cmd.CommandText = values.Length == 0 ? sql : string.Format(sql, names);
            return cmd;
        }

        private static int Execute(GenericDbConnection connection, GenericDbTransaction transaction, string sql, params object[] values)
        {
            using (var cmd = Command(connection, transaction, sql, values))
                return cmd.ExecuteNonQuery();
        }

        private static object Scalar(GenericDbConnection connection, GenericDbTransaction transaction, string sql, params object[] values)
        {
            using (var cmd = Command(connection, transaction, sql, values))
                return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Reads a query: header gets the column names (upper case, a repeated name gets _2, _3 ...)
        /// and types, row gets each row's values until maxRows rows were read. Returns true when
        /// more rows were left.
        /// </summary>
        private static bool Read(GenericDbConnection connection, GenericDbTransaction transaction, int maxRows, Action<string[], Type[]> header, Action<object[]> row, string sql, params object[] values)
        {
            using (var cmd = Command(connection, transaction, sql, values))
            using (GenericDataReader reader = cmd.ExecuteReader())
            {
                var names = new string[reader.FieldCount];
                var types = new Type[reader.FieldCount];
                for (int i = 0; i < names.Length; i++)
                {
                    string name = reader.GetName(i).ToUpper();
                    for (int n = 2; names.Take(i).Contains(name); n++)
                        name = reader.GetName(i).ToUpper() + "_" + n;
                    names[i] = name;
                    types[i] = reader.GetFieldType(i);
                }
                header(names, types);
                for (int count = 0; reader.Read(); count++)
                {
                    if (count >= maxRows)
                        return true;
                    var rowValues = new object[names.Length];
                    reader.GetValues(rowValues);
                    row(rowValues);
                }
            }
            return false;
        }

        private static DbDataTable ReadTable(GenericDbConnection connection, GenericDbTransaction transaction, string tableName, bool clearOriginalValues, string sql, params object[] parameters)
        {
            DbDataTable table = new DbDataTable(tableName);
            string[] fields = null;
            Read(connection, transaction, int.MaxValue, (names, types) =>
            {
                fields = names;
                for (int i = 0; i < names.Length; i++)
                    table.AddFieldType(names[i], types[i]);
            }, values =>
            {
                var record = new DbDataRecord(table.DbTableName);
                for (int i = 0; i < fields.Length; i++)
                {
                    record[fields[i]] = values[i];
                    if (clearOriginalValues)
                        record.GetField(i).OriginalValue = DBNull.Value;
                }
                table.AddRecord(record);
            }, sql, parameters);
            return table;
        }

        /// <summary>
        /// The columns of a table with their .NET types, keyed by upper-case name.
        /// </summary>
        private static Dictionary<string, Type> Columns(GenericDbConnection connection, GenericDbTransaction transaction, string tableName)
        {
            return columnsCache.GetOrAdd(connection.DbAlias + "|" + tableName.ToUpper(), key =>
            {
                var columns = new Dictionary<string, Type>();
                Read(connection, transaction, 0, (names, types) =>
                {
                    for (int i = 0; i < names.Length; i++)
                        columns[names[i]] = types[i];
                }, values => { }, "SELECT * FROM " + tableName + " WHERE 1=0");
                return columns;
            });
        }

        /// <summary>
        /// Converts a value sent by the Admin to the type of its column: booleans to 1/0, text to
        /// numbers and dates (invariant culture), an empty text in a non-text column to NULL.
        /// </summary>
        private static object ToColumnValue(object value, Type type)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (type == null || type == typeof(byte[]) || type.IsInstanceOfType(value) && !(value is bool && type != typeof(bool)))
                return value is bool && type != typeof(bool) && type != null ? (bool)value ? 1 : 0 : value;
            if (value is Enum || value is bool)
                value = Convert.ToInt32(value);
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is string text)
            {
                if (text.Trim() == "")
                    return DBNull.Value;
                if (type == typeof(DateTime))
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(bool))
                    return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                value = decimal.Parse(text, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        #endregion

        #region records
        private class LogEntry
        {
            public string TableName;
            public int Operation;
            public List<string[]> Fields = new List<string[]>();
        }

        private static string LogValue(object value) => value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The field the child table's records point to their parent with: the table's
        /// ForeignKeyField, else PARENT_ID, else &lt;parent table&gt;_ID, when the child has it.
        /// </summary>
        private static string ForeignKeyField(Dictionary<string, Type> columns, DbDataTable child, string parentTable)
        {
            if (!string.IsNullOrEmpty(child.ForeignKeyField))
                return child.ForeignKeyField.ToUpper();
            if (columns.ContainsKey("PARENT_ID"))
                return "PARENT_ID";
            string name = parentTable.ToUpper() + "_ID";
            if (columns.ContainsKey(name))
                return name;
            return parentTable.ToUpper().EndsWith("S") && columns.ContainsKey(parentTable.ToUpper().TrimEnd('S') + "_ID") ? parentTable.ToUpper().TrimEnd('S') + "_ID" : null;
        }

        /// <summary>
        /// The key a record is found by: its primary key field when the table has it, else the
        /// table's own primary key columns.
        /// </summary>
        private static string[] KeyFields(GenericDbConnection connection, GenericDbTransaction transaction, string tableName, string primaryKeyFieldName)
        {
            var columns = Columns(connection, transaction, tableName);
            if (!string.IsNullOrEmpty(primaryKeyFieldName) && columns.ContainsKey(primaryKeyFieldName.ToUpper()))
                return new[] { primaryKeyFieldName.ToUpper() };
            UniqueKey key = UniqueKeys(connection, transaction, tableName).FirstOrDefault();
            return key != null && key.Count > 0 ? key.Select(k => k.ToUpper()).ToArray() : columns.Keys.ToArray();
        }

        private static string KeyCondition(string[] keyFields, DbDataRecord record, List<object> values, bool original)
        {
            var conditions = new List<string>();
            foreach (string field in keyFields)
            {
                object value = record.FieldPresent(field) ? (original ? record.GetField(field).OriginalValue : record[field]) : DBNull.Value;
                if (value == null || value is DBNull)
                {
                    conditions.Add(field + " IS NULL");
                    continue;
                }
                conditions.Add(field + " = {" + values.Count + "}");
                values.Add(value);
            }
            return string.Join(" AND ", conditions);
        }

        private static void InsertRow(GenericDbConnection connection, GenericDbTransaction transaction, DbDataRecord record, bool getID, LogEntry log)
        {
            string tableName = record.DbTableName;
            var columns = Columns(connection, transaction, tableName);
            string key = record.CurrentPrimaryKeyFieldName.ToUpper();
            if (getID && columns.ContainsKey(key) && (!record.FieldPresent(key) || SafeInt(record[key]) <= 0))
                record.SetPrimaryKey(key, connection.SelectNextval(transaction, tableName));
            var names = new List<string>();
            var values = new List<object>();
            for (int i = 0; i < record.FieldCount; i++)
            {
                DbDataField field = record.GetField(i);
                // An empty field is left out, so the column takes its default (as DataMgr inserts).
                if (field.Temporary || !columns.TryGetValue(field.DbFieldName, out Type type) || field.NewValue == null || field.NewValue is DBNull)
                    continue;
                names.Add(field.DbFieldName);
                values.Add(ToColumnValue(field.NewValue, type));
                if (log != null && LogValue(field.NewValue) != null)
                    log.Fields.Add(new[] { field.DbFieldName, null, LogValue(field.NewValue) });
            }
            Execute(connection, transaction, "INSERT INTO " + tableName + " (" + string.Join(",", names) + ") VALUES (" +
                string.Join(",", names.Select((n, i) => "{" + i + "}")) + ")", values.ToArray());
            // The fields left out take what the database gave them (the columns' defaults).
            if (names.Count < record.FieldCount && columns.ContainsKey(key) && record.FieldPresent(key))
            {
                DbDataTable stored = ReadTable(connection, transaction, tableName, false, "SELECT * FROM " + tableName + " WHERE " + key + " = {0}", record[key]);
                for (int i = 0; stored.RecordCount == 1 && i < record.FieldCount; i++)
                    if (!record.GetField(i).Temporary && !names.Contains(record.GetField(i).DbFieldName) && stored.GetRecord(0).FieldPresent(record.GetField(i).DbFieldName))
                        record.GetField(i).NewValue = stored.GetRecord(0)[record.GetField(i).DbFieldName];
            }
            for (int t = 0; t < record.TablesCount; t++)
                SaveChildTable(connection, transaction, record.GetTable(t), record, true);
        }

        /// <summary>
        /// Writes the modified fields of a record found by its key. With checkLock the fields are
        /// first compared with the database: a record gone or changed since it was read throws
        /// DbRecordLockException.
        /// </summary>
        private static int UpdateRow(GenericDbConnection connection, GenericDbTransaction transaction, DbDataRecord record, string[] keyFields, bool checkLock, LogEntry log)
        {
            string tableName = record.DbTableName;
            var columns = Columns(connection, transaction, tableName);
            var modified = Enumerable.Range(0, record.FieldCount).Select(record.GetField)
                .Where(f => f.Modified && columns.ContainsKey(f.DbFieldName) && !keyFields.Contains(f.DbFieldName)).ToList();
            if (checkLock)
            {
                var keyValues = new List<object>();
                string condition = KeyCondition(keyFields, record, keyValues, true);
                DbDataTable current = ReadTable(connection, transaction, tableName, false, "SELECT * FROM " + tableName + " WHERE " + condition, keyValues.ToArray());
                if (current.RecordCount == 0)
                    throw new DbRecordLockException("Record of " + tableName + " was deleted by somebody else");
                foreach (DbDataField field in modified)
                    if (!DbDataField.EqualValues(ToColumnValue(field.OriginalValue, columns[field.DbFieldName]), current.GetRecord(0)[field.DbFieldName]))
                        throw new DbRecordLockException("Record of " + tableName + " was modified by somebody else");
            }
            int count = 1;
            if (modified.Count > 0)
            {
                var values = modified.Select(f => ToColumnValue(f.NewValue, columns[f.DbFieldName])).ToList();
                string set = string.Join(",", modified.Select((f, i) => f.DbFieldName + " = {" + i + "}"));
                count = Execute(connection, transaction, "UPDATE " + tableName + " SET " + set + " WHERE " + KeyCondition(keyFields, record, values, true), values.ToArray());
                if (log != null)
                    log.Fields.AddRange(modified.Select(f => new[] { f.DbFieldName, LogValue(f.OriginalValue), LogValue(f.NewValue) }));
            }
            for (int t = 0; t < record.TablesCount; t++)
                SaveChildTable(connection, transaction, record.GetTable(t), record, false);
            return count;
        }

        private static int DeleteRow(GenericDbConnection connection, GenericDbTransaction transaction, DbDataRecord record, string[] keyFields)
        {
            for (int t = 0; t < record.TablesCount; t++)
            {
                DbDataTable child = record.GetTable(t);
                string foreignKey = ForeignKeyField(Columns(connection, transaction, child.DbTableName), child, record.DbTableName);
                if (foreignKey != null)
                    Execute(connection, transaction, "DELETE FROM " + child.DbTableName + " WHERE " + foreignKey + " = {0}", record.GetPrimaryKey(keyFields[0]));
            }
            var values = new List<object>();
            return Execute(connection, transaction, "DELETE FROM " + record.DbTableName + " WHERE " + KeyCondition(keyFields, record, values, true), values.ToArray());
        }

        /// <summary>
        /// Saves a child table of a record: its records point to the parent through the foreign
        /// key. A child table without an ID column (e.g. the lan_ texts) is written anew: its rows
        /// of the parent are deleted and inserted again; otherwise deleted records are deleted, new
        /// ones inserted with a new ID and modified ones updated.
        /// </summary>
        private static void SaveChildTable(GenericDbConnection connection, GenericDbTransaction transaction, DbDataTable child, DbDataRecord parent, bool parentIsNew)
        {
            var columns = Columns(connection, transaction, child.DbTableName);
            string foreignKey = ForeignKeyField(columns, child, parent.DbTableName);
            object parentKey = parent[parent.CurrentPrimaryKeyFieldName];
            bool hasID = columns.ContainsKey(child.PrimaryKeyFieldName);
            if (!hasID)
            {
                if (foreignKey == null || !parentIsNew && child.DeletedRecordCount == 0 && !Enumerable.Range(0, child.RecordCount).Any(i => child.GetRecord(i).IsDataModified(null)))
                    return;
                Execute(connection, transaction, "DELETE FROM " + child.DbTableName + " WHERE " + foreignKey + " = {0}", parentKey);
                foreach (DbDataRecord record in child)
                {
                    record[foreignKey] = parentKey;
                    InsertRow(connection, transaction, record, false, null);
                }
                return;
            }
            string[] keyFields = { child.PrimaryKeyFieldName };
            for (int i = 0; i < child.DeletedRecordCount; i++)
                if (child.GetDeletedRecord(i).FieldPresent(keyFields[0]) && SafeInt(child.GetDeletedRecord(i)[keyFields[0]]) > 0)
                    DeleteRow(connection, transaction, child.GetDeletedRecord(i), keyFields);
            for (int r = 0; r < child.RecordCount; r++)
            {
                DbDataRecord record = child.GetRecord(r);
                if (foreignKey != null && !DbDataField.EqualValues(record.FieldPresent(foreignKey) ? record[foreignKey] : DBNull.Value, parentKey))
                    record[foreignKey] = parentKey;
                // A row already stored (Globals.InsertRecord before its parent was) is updated, not inserted again.
                if (parentIsNew && !Stored(connection, transaction, record, keyFields[0]) || !record.FieldPresent(keyFields[0]) || SafeInt(record[keyFields[0]]) <= 0)
                {
                    int temporaryID = SafeInt(record.FieldPresent(keyFields[0]) ? record[keyFields[0]] : null);
                    InsertRow(connection, transaction, record, true, null);
                    child.SetRecord(r, record); // the table finds the row by its new ID (an edit right after the save)
                    // Rows of a sibling table that point to a new row by its temporary ID (negative, never repeated
                    // within the process) take its new ID, e.g. the custom_attr_images of a new custom_attributes row.
                    for (int t = 0; temporaryID < 0 && t < parent.TablesCount; t++)
                    {
                        string reference = ForeignKeyField(Columns(connection, transaction, parent.GetTable(t).DbTableName), parent.GetTable(t), child.DbTableName);
                        foreach (DbDataRecord sibling in parent.GetTable(t))
                            if (reference != null && sibling.FieldPresent(reference) && SafeInt(sibling[reference]) == temporaryID)
                                sibling[reference] = record[keyFields[0]];
                    }
                }
                else if (record.IsDataModified(null, true))
                    UpdateRow(connection, transaction, record, keyFields, false, null);
            }
        }

        private static bool Stored(GenericDbConnection connection, GenericDbTransaction transaction, DbDataRecord record, string key)
        {
            return record.FieldPresent(key) && SafeInt(record[key]) > 0 && ReadTable(connection, transaction, record.DbTableName, false, "SELECT " + key + " FROM " + record.DbTableName + " WHERE " + key + " = {0}", record[key]).RecordCount > 0;
        }

        private static int SafeInt(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// After a save the record holds what the database holds: its values become the original
        /// values, deleted child records are dropped and the child tables are its new undo copy.
        /// </summary>
        private static void AcceptChanges(DbDataRecord record)
        {
            for (int i = 0; i < record.FieldCount; i++)
                record.GetField(i).OriginalValue = record.GetField(i).NewValue;
            var originals = new List<DbDataTable>();
            for (int t = 0; t < record.TablesCount; t++)
            {
                DbDataTable child = record.GetTable(t);
                child.ClearDeleted();
                foreach (DbDataRecord childRecord in child)
                    AcceptChanges(childRecord);
                originals.Add(child.Copy(true));
            }
            record.AttachOriginalChildTables(originals);
        }

        /// <summary>
        /// Writes admin_modification_log and its fields after the change was committed; a failure
        /// here is traced and leaves the change in place.
        /// </summary>
        private static void WriteLog(string dbAlias, int operatorID, string terminalName, string authenticatedUser, IEnumerable<LogEntry> entries)
        {
            try
            {
                using (var connection = Open(dbAlias))
                {
                    foreach (LogEntry entry in entries)
                    {
                        int id = connection.SelectNextval("admin_modification_log");
                        Execute(connection, null, "INSERT INTO admin_modification_log (id, table_name, operation, operator_id, terminal_name, authenticated_user, operation_timestamp) VALUES ({0},{1},{2},{3},{4},{5},{6})",
                            id, entry.TableName, entry.Operation, operatorID == 0 ? DBNull.Value : operatorID, terminalName, authenticatedUser, DateTime.Now);
                        var fieldColumns = Columns(connection, null, "admin_modification_fields");
                        foreach (string[] field in entry.Fields)
                            Execute(connection, null, "INSERT INTO admin_modification_fields (admin_modification_log_id, field_name, old_value, new_value) VALUES ({0},{1},{2},{3})",
                                id, field[0], ToColumnValue(field[1], fieldColumns["OLD_VALUE"]), ToColumnValue(field[2], fieldColumns["NEW_VALUE"]));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("DbAccess: modification log not written: {0}", ex.Message);
            }
        }

        private static LogEntry NewLog(DbDataRecord record, int operation)
        {
            var log = new LogEntry { TableName = record.DbTableName, Operation = operation };
            if (record.FieldPresent(record.CurrentPrimaryKeyFieldName))
                log.Fields.Add(new[] { record.CurrentPrimaryKeyFieldName.ToUpper(), LogValue(record.GetField(record.CurrentPrimaryKeyFieldName).OriginalValue), LogValue(record[record.CurrentPrimaryKeyFieldName]) });
            return log;
        }

        public void InsertRecord(string dbAlias, int operatorID, string terminalName, ref DbDataRecord record, bool getID, string authenticatedUser = null)
        {
            DbDataRecord saved = record;
            var log = new LogEntry { TableName = saved.DbTableName, Operation = 1 };
            RunInTransaction(dbAlias, (c, t) => { InsertRow(c, t, saved, getID, log); return 0; });
            AcceptChanges(saved);
            WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, new[] { log });
        }

        public void UpdateRecord(string dbAlias, int operatorID, string terminalName, ref DbDataRecord record, string authenticatedUser = null)
        {
            DbDataRecord saved = record;
            LogEntry log = NewLog(saved, 2);
            RunInTransaction(dbAlias, (c, t) => UpdateRow(c, t, saved, KeyFields(c, t, saved.DbTableName, saved.CurrentPrimaryKeyFieldName), true, log));
            AcceptChanges(saved);
            WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, new[] { log });
        }

        public int DeleteRecord(string dbAlias, int operatorID, string terminalName, DbDataRecord record, string authenticatedUser = null)
        {
            int count = RunInTransaction(dbAlias, (c, t) => DeleteRow(c, t, record, KeyFields(c, t, record.DbTableName, record.CurrentPrimaryKeyFieldName)));
            if (count > 0)
                WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, new[] { NewLog(record, 3) });
            return count;
        }

        /// <summary>
        /// Saves a whole table: deleted records are deleted; a record whose key is not in the
        /// database is inserted (a new ID when it has none), the others get their modified fields.
        /// </summary>
        public void UpdateTable(string dbAlias, int operatorID, string terminalName, DbDataTable table, string authenticatedUser = null)
        {
            var logs = new List<LogEntry>();
            RunInTransaction(dbAlias, (c, t) =>
            {
                string[] keyFields = KeyFields(c, t, table.DbTableName, table.PrimaryKeyFieldName);
                for (int i = 0; i < table.DeletedRecordCount; i++)
                    if (DeleteRow(c, t, table.GetDeletedRecord(i), keyFields) > 0)
                        logs.Add(NewLog(table.GetDeletedRecord(i), 3));
                foreach (DbDataRecord record in table)
                {
                    var values = new List<object>();
                    bool isNew = keyFields.Length == 1 && keyFields[0] == table.PrimaryKeyFieldName && (!record.FieldPresent(keyFields[0]) || SafeInt(record[keyFields[0]]) <= 0);
                    if (!isNew)
                    {
                        string condition = KeyCondition(keyFields, record, values, false);
                        isNew = Convert.ToInt32(Scalar(c, t, "SELECT COUNT(*) FROM " + table.DbTableName + " WHERE " + condition, values.ToArray())) == 0;
                    }
                    if (isNew)
                    {
                        var log = new LogEntry { TableName = table.DbTableName, Operation = 1 };
                        InsertRow(c, t, record, true, log);
                        logs.Add(log);
                    }
                    else if (record.IsDataModified(null, true))
                    {
                        LogEntry log = NewLog(record, 2);
                        for (int f = 0; f < record.FieldCount; f++)
                            if (keyFields.Contains(record.GetField(f).DbFieldName))
                                record.GetField(f).OriginalValue = record.GetField(f).NewValue;
                        UpdateRow(c, t, record, keyFields, false, log);
                        logs.Add(log);
                    }
                }
                return 0;
            });
            // The caller's table is left as it was sent, as a server gets a copy of it (forms
            // compare its records' original and new values after the save).
            WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, logs);
        }

        /// <summary>
        /// The table comes as a DbDataTable compressed with CompressionHelper.CompressObject.
        /// </summary>
        public void UpdateCompressedTable(string dbAlias, int operatorID, string terminalName, byte[] table, string authenticatedUser = null)
        {
            UpdateTable(dbAlias, operatorID, terminalName, (DbDataTable)CompressionHelper.DecompressObject(table), authenticatedUser);
        }
        #endregion

        #region database
        public ProviderType GetProviderType(string dbAlias)
        {
            return Alias(dbAlias).Provider;
        }

        public bool IsDatabaseReadonly(string dbAlias)
        {
            return Alias(dbAlias).ReadOnly;
        }

        private static AliasManager.AliasData Alias(string dbAlias)
        {
            return AliasManager.AliasResolution(dbAlias) ?? throw new DbException("Invalid database alias " + dbAlias);
        }

        /// <summary>
        /// In the Admin's own process the server is the Admin: its version is the program's
        /// product version and there are no other servers.
        /// </summary>
        public void GetRunningServerVersions(out string mainVersion, out GenericAdditionalServerVersion[] additionalVersions)
        {
            Assembly program = Assembly.GetEntryAssembly() ?? typeof(DbAccess).Assembly;
            mainVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(program.Location).ProductVersion ?? "0.0.0.0";
            additionalVersions = new GenericAdditionalServerVersion[0];
        }

        public void SyncSequences(string dbAlias)
        {
            Run(dbAlias, c =>
            {
                switch (c.Provider)
                {
                    case ProviderType.Postgres: return Scalar(c, null, "SELECT sync_sequences()");
                    case ProviderType.SQLite: return null;
                    case ProviderType.SqlServer: return Execute(c, null, "EXEC sync_sequences");
                    default: return Execute(c, null, "BEGIN sync_sequences; END;");
                }
            });
        }

        public int SelectNextval(string dbAlias, string tableName)
        {
            return Run(dbAlias, c => c.SelectNextval(tableName));
        }

        public int[] SelectNextvalGivenSeqNum(string dbAlias, string tableName, int sequenceNum)
        {
            return Run(dbAlias, c => Enumerable.Range(0, sequenceNum).Select(i => c.SelectNextval(tableName)).ToArray());
        }

        public TableStructure GetTableStructure(string dbAlias, string tableName)
        {
            return Run(dbAlias, c =>
            {
                var structure = new TableStructure { TableName = tableName.ToUpper(), ForeignKeyField = "" };
                using (var cmd = Command(c, null, "SELECT * FROM " + tableName + " WHERE 1=0"))
                using (GenericDataReader reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                using (DataTable schema = reader.GetSchemaTable())
                {
                    foreach (DataRow row in schema.Rows)
                    {
                        Type type = (Type)row["DataType"];
                        int precision = row.Table.Columns.Contains("NumericPrecision") ? SafeInt(row["NumericPrecision"]) : 0;
                        int scale = row.Table.Columns.Contains("NumericScale") ? SafeInt(row["NumericScale"]) : 0;
                        string typeName = row.Table.Columns.Contains("DataTypeName") ? Convert.ToString(row["DataTypeName"]).ToLower() : "";
                        FieldTypes fieldType =
                            type == typeof(bool) || type == typeof(decimal) && precision == 1 && scale == 0 ? FieldTypes.Bool :
                            type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(decimal) && scale == 0 && precision > 0 ? FieldTypes.Int :
                            type == typeof(decimal) ? FieldTypes.Currency :
                            type == typeof(double) || type == typeof(float) ? FieldTypes.Float :
                            type == typeof(DateTime) ? (typeName == "date" ? FieldTypes.Date : FieldTypes.DateTime) :
                            type == typeof(byte[]) ? FieldTypes.Image : FieldTypes.String;
                        structure.AddField(new FieldStructure
                        {
                            Name = Convert.ToString(row["ColumnName"]).ToUpper(),
                            Type = fieldType,
                            Nullable = !(row["AllowDBNull"] is bool allowNull) || allowNull,
                            StringSize = type == typeof(string) ? Math.Max(SafeInt(row["ColumnSize"]), 0) : 0,
                            NumericPrecision = precision,
                            NumericScale = scale
                        });
                    }
                }
                structure.UniqueKeys.AddRange(UniqueKeys(c, null, tableName));
                return structure;
            });
        }

        /// <summary>
        /// The primary key first, then the unique constraints (PostgreSQL's information schema).
        /// </summary>
        private static List<UniqueKey> UniqueKeys(GenericDbConnection connection, GenericDbTransaction transaction, string tableName)
        {
            var keys = new List<UniqueKey>();
            if (connection.Provider != ProviderType.Postgres)
                return keys;
            string sql = "SELECT tc.constraint_name, kcu.column_name FROM information_schema.table_constraints tc " +
                "JOIN information_schema.key_column_usage kcu ON kcu.constraint_name = tc.constraint_name AND kcu.table_schema = tc.table_schema AND kcu.table_name = tc.table_name " +
                "WHERE tc.table_schema = current_schema() AND tc.table_name = {0} AND tc.constraint_type IN ('PRIMARY KEY','UNIQUE') " +
                "ORDER BY CASE tc.constraint_type WHEN 'PRIMARY KEY' THEN 0 ELSE 1 END, tc.constraint_name, kcu.ordinal_position";
            using (var cmd = Command(connection, transaction, sql, tableName.ToLower()))
            using (GenericDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    if (keys.Count == 0 || keys[keys.Count - 1].ConstraintName != name)
                        keys.Add(new UniqueKey(name));
                    keys[keys.Count - 1].Add(reader.GetString(1).ToUpper());
                }
            }
            return keys;
        }

        public bool TableExists(string dbAlias, string tableName)
        {
            return Run(dbAlias, c => Convert.ToInt32(Scalar(c, null, c.Provider == ProviderType.SQLite
                ? "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND UPPER(name) = {0}"
                : "SELECT COUNT(*) FROM user_tables WHERE table_name = {0}", tableName.ToUpper())) > 0);
        }

        public int ExecuteSql(string dbAlias, string sql)
        {
            return Run(dbAlias, c => Execute(c, null, sql));
        }

        public object ExecuteScalar(string dbAlias, string sql)
        {
            return Run(dbAlias, c => Scalar(c, null, sql));
        }

        public bool HasDataDefined(string dbAlias, string sql)
        {
            return Run(dbAlias, c => Read(c, null, 0, (n, t) => { }, v => { }, sql));
        }

        public (bool canAccessDatadase, string dbAlias) Ping(string dbAlias)
        {
            try
            {
                using (Open(dbAlias))
                    return (true, dbAlias);
            }
            catch (Exception ex)
            {
                Trace.Trc("DbAccess.Ping {0}: {1}", dbAlias, ex.Message);
                return (false, dbAlias);
            }
        }
        #endregion

        #region queries
        public DbDataTable SelectTable(string dbAlias, string sql, string tableName, bool clearOriginalValues)
        {
            return Run(dbAlias, c => ReadTable(c, null, tableName, clearOriginalValues, sql));
        }

        public DbDataRecord SelectRecord(string dbAlias, string sql)
        {
            DbDataTable table = SelectTable(dbAlias, sql, new SqlParser(sql).TableName, false);
            return table.RecordCount > 0 ? table.GetRecord(0) : null;
        }

        public DataTable SelectDataTable(string dbAlias, string sqlStatement)
        {
            return Run(dbAlias, c =>
            {
                using (var cmd = Command(c, null, sqlStatement))
                    return cmd.ExecuteDataTable();
            });
        }

        /// <summary>
        /// The lookup values of a query as gzip text: a "NAME,Type\n" line per column and char 4,
        /// then each row's values each closed by char 3 and the row by char 4. Numbers are written
        /// in invariant culture, dates as yyyy-MM-dd HH:mm:ss.fff, booleans as 1/0, NULL as empty.
        /// maxRecords 0 gives the columns only.
        /// </summary>
        public byte[] GetCompressedLookupValues(string dbAlias, string sql, int maxRecords, out bool partialData, out int numRecords)
        {
            var text = new StringBuilder();
            int count = 0;
            partialData = Run(dbAlias, c => Read(c, null, maxRecords, (names, types) =>
            {
                for (int i = 0; i < names.Length; i++)
                    text.Append(names[i]).Append(',').Append(types[i].FullName).Append('\n');
                text.Append(RecordEnd);
            }, values =>
            {
                foreach (object value in values)
                    text.Append(ToText(value, "yyyy-MM-dd HH:mm:ss.fff")).Append(FieldEnd);
                text.Append(RecordEnd);
                count++;
            }, sql));
            numRecords = count;
            return CompressionHelper.GZipStringToArray(text.ToString());
        }

        private static string ToText(object value, string dateFormat)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "";
                case bool b:
                    return b ? "1" : "0";
                case DateTime d:
                    return d.ToString(dateFormat, CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return Convert.ToBase64String(bytes);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Runs the queries of a QueryCollection (&lt;sql&gt;&lt;table name query/&gt;&lt;data-defined
        /// name query/&gt;&lt;/sql&gt;) and answers in the CompactDataset form: per table
        /// &lt;table name fields types&gt; with a &lt;r d&gt; per row, values separated by
        /// CompactDataset.CompactDatasetDelimiter, and &lt;data-defined name/&gt; for each
        /// data-defined query that returns a row.
        /// </summary>
        public byte[] SelectCompactDataset(string dbAlias, string queries)
        {
            var request = new XmlDocument();
            request.LoadXml(queries);
            var output = new MemoryStream();
            Run(dbAlias, c =>
            {
                using (XmlWriter xml = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), CheckCharacters = false }))
                {
                    xml.WriteStartElement("dataset");
                    foreach (XmlElement query in request.DocumentElement.ChildNodes.OfType<XmlElement>())
                        WriteCompactQuery(c, xml, query);
                    xml.WriteEndElement();
                }
                return 0;
            });
            return output.ToArray();
        }

        private static void WriteCompactQuery(GenericDbConnection connection, XmlWriter xml, XmlElement query)
        {
            string name = query.GetAttribute("name").ToUpper();
            string sql = query.GetAttribute("query");
            if (query.Name == "data-defined")
            {
                if (Read(connection, null, 0, (n, t) => { }, v => { }, sql))
                {
                    xml.WriteStartElement("data-defined");
                    xml.WriteAttributeString("name", name);
                    xml.WriteEndElement();
                }
                return;
            }
            xml.WriteStartElement("table");
            xml.WriteAttributeString("name", name);
            Read(connection, null, int.MaxValue, (names, types) =>
            {
                xml.WriteAttributeString("fields", string.Join(",", names));
                xml.WriteAttributeString("types", string.Join(",", types.Select(t => t.Name)));
            }, values =>
            {
                xml.WriteStartElement("r");
                xml.WriteAttributeString("d", string.Join(CompactDataset.CompactDatasetDelimiter.ToString(), values.Select(v => ToText(v, "yyyyMMddHHmmssfff"))));
                xml.WriteEndElement();
            }, sql);
            foreach (XmlElement subQuery in query.ChildNodes.OfType<XmlElement>())
                WriteCompactQuery(connection, xml, subQuery);
            xml.WriteEndElement();
        }

        /// <summary>
        /// The first free code of the pattern in the table's CODE column: each '_' of the pattern
        /// is a digit, e.g. "007-____" gives "007-0001" when that code is not used yet; "" when all
        /// are used.
        /// </summary>
        public string GetFirstAvailableCode(string dbAlias, string tableName, string pattern)
        {
            int first = pattern.IndexOf('_');
            if (first < 0)
                return Run(dbAlias, c => Convert.ToInt32(Scalar(c, null, "SELECT COUNT(*) FROM " + tableName + " WHERE CAST(code AS VARCHAR(50)) = {0}", pattern))) == 0 ? pattern : "";
            int digits = pattern.Substring(first).TakeWhile(ch => ch == '_').Count();
            return FirstFree(dbAlias, tableName, "code", pattern.Substring(0, first), pattern.Substring(first + digits), 1, digits, null);
        }

        /// <summary>
        /// The first value of the field, from pattern followed by startCode, startCode + 1 ...
        /// (zero-padded to suffixLength digits), that is neither in the table nor in the exclusion
        /// list.
        /// </summary>
        public string GetFirstAvailableValue(string dbAlias, string tableName, string fieldName, string pattern, int startCode, int suffixLength, List<string> exclusionList)
        {
            return FirstFree(dbAlias, tableName, fieldName, pattern ?? "", "", startCode, suffixLength, exclusionList);
        }

        private static string FirstFree(string dbAlias, string tableName, string fieldName, string prefix, string suffix, int start, int digits, List<string> exclusionList)
        {
            var used = new HashSet<string>(exclusionList ?? new List<string>(), StringComparer.OrdinalIgnoreCase);
            Run(dbAlias, c => Read(c, null, int.MaxValue, (n, t) => { }, v => used.Add(Convert.ToString(v[0])),
                "SELECT CAST(" + fieldName + " AS VARCHAR(255)) FROM " + tableName + " WHERE CAST(" + fieldName + " AS VARCHAR(255)) LIKE {0}", prefix + "%" + suffix));
            long last = digits > 0 && digits < 10 ? (long)Math.Pow(10, digits) - 1 : int.MaxValue;
            for (long code = start; code <= last; code++)
            {
                string candidate = prefix + code.ToString(new string('0', Math.Max(digits, 1))) + suffix;
                if (!used.Contains(candidate))
                    return candidate;
            }
            return "";
        }
        #endregion

        #region scheduled changes
        /// <summary>
        /// The price modifications due by toDate become the article and menu prices (the price row
        /// of the article, price level and unit, inserted when missing) and are removed.
        /// </summary>
        public void ApplyPriceModifications(string dbAlias, DateTime toDate, int operatorId, string terminalName, string authenticatedUser = null)
        {
            var logs = new List<LogEntry>();
            RunInTransaction(dbAlias, (c, t) =>
            {
                foreach (DbDataRecord mod in ReadTable(c, t, "price_modifications", false, "SELECT * FROM price_modifications WHERE modification_date <= {0}", toDate))
                    logs.Add(SetPrice(c, t, "prices", "article_id", mod["article_id"], mod["pricelevel_id"], mod["new_price"], mod["uom_unit_id"]));
                foreach (DbDataRecord mod in ReadTable(c, t, "menu_price_modifications", false, "SELECT * FROM menu_price_modifications WHERE modification_date <= {0}", toDate))
                    logs.Add(SetPrice(c, t, "menu_prices", "menu_id", mod["menu_id"], mod["pricelevel_id"], mod["new_price"], null));
                Execute(c, t, "DELETE FROM price_modifications WHERE modification_date <= {0}", toDate);
                Execute(c, t, "DELETE FROM menu_price_modifications WHERE modification_date <= {0}", toDate);
                return 0;
            });
            WriteLog(dbAlias, operatorId, terminalName, authenticatedUser, logs);
        }

        private static LogEntry SetPrice(GenericDbConnection c, GenericDbTransaction t, string table, string itemField, object itemId, object pricelevelId, object price, object unitId)
        {
            var log = new LogEntry { TableName = table.ToUpper(), Operation = 2 };
            string unitCondition = unitId == null ? "" : unitId is DBNull ? " AND uom_unit_id IS NULL" : " AND uom_unit_id = {3}";
            object[] values = { price, itemId, pricelevelId, unitId ?? DBNull.Value };
            object id = Scalar(c, t, "SELECT id FROM " + table + " WHERE " + itemField + " = {1} AND pricelevel_id = {2}" + unitCondition, values);
            if (id == null || id is DBNull)
            {
                id = c.SelectNextval(t, table);
                log.Operation = 1;
                Execute(c, t, "INSERT INTO " + table + " (id, " + itemField + ", pricelevel_id, price" + (unitId == null ? "" : ", uom_unit_id") + ") VALUES ({4}, {1}, {2}, {0}" + (unitId == null ? "" : ", {3}") + ")",
                    values.Concat(new[] { id }).ToArray());
            }
            else
                Execute(c, t, "UPDATE " + table + " SET price = {0} WHERE id = {1}", price, id);
            log.Fields.Add(new[] { "ID", null, LogValue(id) });
            log.Fields.Add(new[] { "PRICE", null, LogValue(price) });
            return log;
        }

        /// <summary>
        /// Each region takes the currency ratio of its last rate due by toDate (change as
        /// denominator, local value as numerator); the rates due are removed.
        /// </summary>
        public void ApplyRegionCurrencies(string dbAlias, DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null)
        {
            var logs = new List<LogEntry>();
            RunInTransaction(dbAlias, (c, t) =>
            {
                var last = new Dictionary<int, DbDataRecord>();
                foreach (DbDataRecord rate in ReadTable(c, t, "region_currency_rates", false, "SELECT * FROM region_currency_rates WHERE valid_from <= {0} ORDER BY region_id, valid_from", toDate))
                    last[SafeInt(rate["region_id"])] = rate;
                foreach (var rate in last)
                {
                    Execute(c, t, "UPDATE regions SET currency_ratio_denumerator = {0}, currency_ratio_numerator = {1} WHERE id = {2}", rate.Value["change"], rate.Value["local_value"], rate.Key);
                    var log = new LogEntry { TableName = "REGIONS", Operation = 2 };
                    log.Fields.Add(new[] { "ID", null, rate.Key.ToString() });
                    logs.Add(log);
                }
                Execute(c, t, "DELETE FROM region_currency_rates WHERE valid_from <= {0}", toDate);
                return 0;
            });
            WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, logs);
        }

        /// <summary>
        /// The key changes scheduled by toDate (popup and till template enhanced keys) are written
        /// into the keys with their texts per language, in date order, and removed.
        /// </summary>
        public void ApplyKeySchedulings(string dbAlias, DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null)
        {
            var logs = new List<LogEntry>();
            RunInTransaction(dbAlias, (c, t) =>
            {
                foreach (string[] names in new[] {
                    new[] { "enhanced_popup_keys", "popenh_keys_scheduling", "lan_enhanced_popup_keys", "lan_popenh_keys_sched" },
                    new[] { "tilltpl_enhanced_keys", "tilltplenh_keys_scheduling", "lan_tilltpl_enhanced_keys", "lan_tilltplenh_keys_sched" } })
                {
                    if (Convert.ToInt32(Scalar(c, t, "SELECT COUNT(*) FROM user_tables WHERE table_name = {0}", names[1].ToUpper())) == 0)
                        continue;
                    foreach (DbDataRecord sched in ReadTable(c, t, names[1], false, "SELECT * FROM " + names[1] + " WHERE from_date <= {0} ORDER BY from_date, id", toDate))
                    {
                        Execute(c, t, "UPDATE " + names[0] + " SET function_num = {0}, data_id = {1}, secondary_data_id = {2}, key_text = {3} WHERE id = {4}",
                            sched["function_num"], sched["data_id"], sched["secondary_data_id"], sched["key_text"], sched["key_id"]);
                        Execute(c, t, "DELETE FROM " + names[2] + " WHERE key_id = {0}", sched["key_id"]);
                        Execute(c, t, "INSERT INTO " + names[2] + " (key_id, language_id, key_text) SELECT {0}, language_id, key_text FROM " + names[3] + " WHERE scheduling_id = {1}", sched["key_id"], sched.ID);
                        Execute(c, t, "DELETE FROM " + names[3] + " WHERE scheduling_id = {0}", sched.ID);
                        var log = new LogEntry { TableName = names[0].ToUpper(), Operation = 2 };
                        log.Fields.Add(new[] { "ID", null, LogValue(sched["key_id"]) });
                        logs.Add(log);
                    }
                    Execute(c, t, "DELETE FROM " + names[1] + " WHERE from_date <= {0}", toDate);
                }
                return 0;
            });
            WriteLog(dbAlias, operatorID, terminalName, authenticatedUser, logs);
        }
        #endregion

        #region logs, exports, support, identity
        /// <summary>
        /// Keeps one configuration log per terminal (base64 of the data) with its timestamp.
        /// </summary>
        public void SaveConfigurationLog(string dbAlias, string terminalName, byte[] logData, DateTime timestamp)
        {
            RunInTransaction(dbAlias, (c, t) =>
            {
                string data = Convert.ToBase64String(logData ?? new byte[0]);
                if (Execute(c, t, "UPDATE admin_configuration_log SET configuration_data = {0}, last_update_timestamp = {1} WHERE terminal_name = {2}", data, timestamp, terminalName) == 0)
                    Execute(c, t, "INSERT INTO admin_configuration_log (id, terminal_name, configuration_data, last_update_timestamp) VALUES ({0},{1},{2},{3})",
                        c.SelectNextval(t, "admin_configuration_log"), terminalName, data, timestamp);
                return 0;
            });
        }

        private static string ExportParameterFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExportParameterFileName);

        public bool ExportDatabase(string dbAlias, bool sendSupportEmails, out byte[] zippedOutputData, out string returnMessage, out int tablesExported)
        {
            return Export(dbAlias, sendSupportEmails, null, out zippedOutputData, out returnMessage, out tablesExported);
        }

        public bool ExportDatabaseFilterDate(string dbAlias, bool sendSupportEmails, DateTime filterDateFrom, DateTime filterDateTo, string shopIDList, out byte[] zippedOutputData, out string returnMessage, out int tablesExported)
        {
            return Export(dbAlias, sendSupportEmails, new object[] { filterDateFrom, filterDateTo, shopIDList }, out zippedOutputData, out returnMessage, out tablesExported);
        }

        /// <summary>
        /// Exports the tables of the export rules (ExportParameters.xml beside the program; every
        /// table when it has none) as one XML file per table in a zip. With a date filter, tables
        /// with a bookkeeping_date keep the rows of the period, and of the listed shops when they
        /// have a shop_id.
        /// </summary>
        private static bool Export(string dbAlias, bool sendSupportEmails, object[] filter, out byte[] zippedOutputData, out string returnMessage, out int tablesExported)
        {
            zippedOutputData = new byte[0];
            tablesExported = 0;
            try
            {
                var rules = new ExportRules(ExportParameterFile);
                using (var connection = Open(dbAlias))
                {
                    if (rules.Rules.Count == 0)
                        Read(connection, null, int.MaxValue, (n, t) => { }, v => rules.Add(new TableRule(Convert.ToString(v[0]).ToLower())), "SELECT table_name FROM user_tables ORDER BY table_name");
                    if (filter != null)
                    {
                        foreach (TableRule rule in rules.Rules.Where(r => r.TableName != null && r.CustomSql == null))
                        {
                            var columns = Columns(connection, null, rule.TableName);
                            if (!columns.ContainsKey("BOOKKEEPING_DATE"))
                                continue;
                            string where = "bookkeeping_date >= " + SqlHelper.TO_DATE((DateTime)filter[0]) + " AND bookkeeping_date <= " + SqlHelper.TO_DATE((DateTime)filter[1]);
                            if (columns.ContainsKey("SHOP_ID") && !string.IsNullOrWhiteSpace((string)filter[2]))
                                where += " AND shop_id IN (" + string.Join(",", ((string)filter[2]).Split(',').Select(s => int.Parse(s.Trim()))) + ")";
                            rule.WhereClause = string.IsNullOrEmpty(rule.WhereClause) ? where : "(" + rule.WhereClause + ") AND " + where;
                        }
                    }
                    DataSet data = new DatabaseDataExporter(connection).ReadSourceDatabase(rules, dbAlias);
                    var zip = new MemoryStream();
                    using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                    {
                        foreach (DataTable table in data.Tables)
                        {
                            using (Stream entry = archive.CreateEntry(table.TableName + ".xml").Open())
                                table.WriteXml(entry, XmlWriteMode.WriteSchema);
                            tablesExported++;
                        }
                    }
                    zippedOutputData = zip.ToArray();
                }
                returnMessage = sendSupportEmails ? "Export done. No support mail server is reachable from the Admin; the export was not mailed.\n" : "";
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                returnMessage = ex.Message + "\n";
                return false;
            }
        }

        public bool GetExportParameterFile(out string exportParameters, out string returnMessage)
        {
            try
            {
                exportParameters = File.Exists(ExportParameterFile) ? File.ReadAllText(ExportParameterFile) : "";
                returnMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                exportParameters = "";
                returnMessage = ex.Message + "\n";
                return false;
            }
        }

        public bool SetExportParameterFile(string exportParameters, out string returnMessage)
        {
            try
            {
                File.WriteAllText(ExportParameterFile, exportParameters ?? "");
                returnMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                returnMessage = ex.Message + "\n";
                return false;
            }
        }

        /// <summary>
        /// The end of the remote support access of a database, kept beside the program
        /// (remotesupport-&lt;alias&gt;.txt holds its ticks).
        /// </summary>
        private static string RemoteSupportFile(string dbAlias) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "remotesupport-" + dbAlias + ".txt");

        public void EnableRemoteSupportAccess(string dbAlias, int numHours, out DateTime? remoteSupportExpiration)
        {
            remoteSupportExpiration = DateTime.Now.AddHours(numHours);
            File.WriteAllText(RemoteSupportFile(dbAlias), remoteSupportExpiration.Value.Ticks.ToString(CultureInfo.InvariantCulture));
        }

        public void DisableRemoteSupportAccess(string dbAlias)
        {
            File.Delete(RemoteSupportFile(dbAlias));
        }

        public bool IsRemoteSupportEnabled(string dbAlias, out DateTime? remoteSupportExpiration)
        {
            remoteSupportExpiration = null;
            string file = RemoteSupportFile(dbAlias);
            if (File.Exists(file) && long.TryParse(File.ReadAllText(file).Trim(), out long ticks) && ticks > DateTime.Now.Ticks)
                remoteSupportExpiration = new DateTime(ticks);
            return remoteSupportExpiration.HasValue;
        }

        /// <summary>
        /// Records the Admin's machine badge in ad_admins (by its soft id) and answers with the
        /// registration status kept there: {"SoftId": ..., "Status": number or null}.
        /// </summary>
        public (bool ok, Guid handShake, string terminalName) IntroduceMyself(string dbAlias, string jsonBadgeId)
        {
            JObject badge = JObject.Parse(jsonBadgeId);
            string softId = ((string)badge["identitySoftId"] ?? "").ToUpper();
            object status = RunInTransaction(dbAlias, (c, t) =>
            {
                object[] values = { softId, (string)badge["identityHostName"], (string)badge["identityBiosSerialNo"], (string)badge["identityCpuId"], (string)badge["identityBoardId"],
                    (string)badge["identityUUId"], (string)badge["identityDomainId"], (string)badge["identityLocation"], (string)badge["identityPublicKey"], (string)badge["identityAppInfo"],
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) };
                if (Execute(c, t, "UPDATE ad_admins SET hostname = {1}, bios_sn = {2}, cpu_sn = {3}, baseboard = {4}, uuid = {5}, domain = {6}, location = {7}, fingerprint = {8}, description = {9}, date_update = {10} WHERE soft_id = {0}", values) == 0)
                    Execute(c, t, "INSERT INTO ad_admins (id, soft_id, hostname, bios_sn, cpu_sn, baseboard, uuid, domain, location, fingerprint, description, date_submission) VALUES ({0},{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10})", values);
                return Scalar(c, t, "SELECT status FROM ad_admins WHERE soft_id = {0}", softId);
            });
            var answer = new JObject { ["SoftId"] = softId, ["Status"] = int.TryParse(Convert.ToString(status), out int code) ? (JToken)code : JValue.CreateNull() };
            return (true, Guid.NewGuid(), answer.ToString(Newtonsoft.Json.Formatting.None));
        }
        #endregion

        /// <summary>
        /// Lives as long as the process when the object is served by remoting.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
