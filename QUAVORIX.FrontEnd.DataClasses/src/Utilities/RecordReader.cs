/*
 * Maps the rows of an SQL query onto new instances of T, one per GetNext call, filling each field
 * that has a single DbField attribute from the column of that name. With a DbDataAccess it opens
 * its own connection and streams through a live reader, which stays open until Dispose. With any
 * other data access it loads the whole result into a DataTable first. Columns that no DbField
 * names are collected in OtherFieldNames and, when ManageOtherFields is set, copied into the
 * record's indexer. Callers construct it, call GetNext until it returns null, then dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses.Utilities
{
    /// <summary>
    /// Permette di leggere direttamente da un reader o da una query di tipo <SelectImpl>
    /// senza richiedere che tutti i campi del reader siano presenti come campi di T.
    /// I campi supplementari presenti nel recordset possono essere aggiunti al record LocalDBClassBase[]
    /// se la proprietà ManageOtherFields è true.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RecordReader<T> : IDisposable
        where T : class, new()
    {
        /// <summary>
        /// GetNext reads this for every row, so it can be set after construction; extra columns are
        /// written only when the record is a LocalDBClassBase.
        /// </summary>
        public bool ManageOtherFields;

        IDataAccess dataAccess;
        string SQLStatement;
        /// <summary>
        /// Upper-cased column names of the live reader, each recorded once; this stays empty on the
        /// DataTable path.
        /// </summary>
        SortedList<string, string> allDataReaderColumnNames = new SortedList<string, string>();
        /// <summary>
        /// Parallel arrays: targetDbFieldAttributes[i] holds the single DbField attribute of
        /// targetFieldInfos[i], or null when that field has none or several.
        /// </summary>
        private readonly FieldInfo[] targetFieldInfos;
        private readonly DbFieldAttribute[] targetDbFieldAttributes;

        //da un reader:
        GenericDataReader dataReader;
        GenericDbCommand dbCommand;
        GenericDbConnection dbConnection;
        /// <summary>
        /// Upper-cased names of the result columns that no DbField of T names.
        /// </summary>
        SortedList<string, string> OtherFieldNames;

        //da datatable:
        DataTable dtbl;
        /// <summary>
        /// Cursor over dtbl that GetNext advances on the DataTable path.
        /// </summary>
        DataTableReader tblReader;

        /// <summary>
        /// Runs the query at once; with a null dataAccess nothing runs and GetNext always returns
        /// null.
        /// </summary>
        public RecordReader(string SQLStatement, IDataAccess dataAccess)
        {
            Trace.Trc("{1} reader init:\n{0}", SQLStatement, typeof(T));
            this.dataAccess = dataAccess;
            this.SQLStatement = SQLStatement;

            targetFieldInfos = typeof(T).GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            targetDbFieldAttributes = new DbFieldAttribute[targetFieldInfos.Length];
            for (int idx = 0; idx < targetFieldInfos.Length; idx++)
            {
                targetDbFieldAttributes[idx] = GetDbFieldAttribute(targetFieldInfos[idx]);
            }

            // ManageOtherFields still holds its default false here, so this leaves it false.
            ManageOtherFields &= typeof(LocalDBClassBase).IsAssignableFrom(typeof(T));

            OtherFieldNames = new SortedList<string, string>();

            if (dataAccess != null)
            {
                if (dataAccess is DbDataAccess)
                {
                    //se il dataAccess è un database, eseguiamo la query SQL per avere un reader
                    FieldInfo fiDBCommand = typeof(DbDataAccess).GetField("dbCommand", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    // Reads the non-public dbCommand field of DbDataAccess by reflection only to
                    // learn its connection settings. A new connection is then built from the alias
                    // when there is one, or else from the provider and connection string, so the
                    // reader runs on a connection object of its own.
                    dbConnection = ((GenericDbCommand)fiDBCommand.GetValue(dataAccess)).Connection;
                    if (!string.IsNullOrEmpty(dbConnection.DbAlias))
                        dbConnection = new GenericDbConnection(((GenericDbCommand)fiDBCommand.GetValue(dataAccess)).Connection.DbAlias);
                    else
                        dbConnection = new GenericDbConnection(dbConnection.Provider, dbConnection.ConnectionString);

                    dbConnection.Open();

                    // If creating the command or reader fails, the catch releases the connection
                    // opened above and rethrows.
                    try
                    {
                    dbCommand = dbConnection.CreateCommand();
                    dbCommand.CommandText = SQLStatement;
                    dataReader = (GenericDataReader)dbCommand.ExecuteReader();
                    if (dataReader != null)
                    {
                        foreach (DataRow fldinfo in ((DataTable)dataReader.GetSchemaTable()).Rows)
                        {
                            // Column names are uppercased, so matching against DbField names is
                            // case-insensitive; a repeated name, in any case, is recorded once.
                            string fldname = SafeConvert.ToString(fldinfo[0]).ToUpper();
                            if (allDataReaderColumnNames.ContainsKey(fldname))
                                continue;
                            allDataReaderColumnNames.Add(fldname, fldname);
                            // A column counts as extra unless some DbField of T carries its name,
                            // ignoring case.
                            bool isTargetFieldInfo = true;
                            foreach (DbFieldAttribute fi in targetDbFieldAttributes)
                            {
                                if (fi != null && fi.FieldName.ToUpper() == fldname)
                                {
                                    isTargetFieldInfo = false;
                                    break;
                                }
                            }
                            if (isTargetFieldInfo)
                                OtherFieldNames.Add(fldname, fldname);
                        }
                    }
                    }
                    catch
                    {
                        ReleaseConnection();
                        throw;
                    }
                }
                else
                {
                    // This path holds no connection of its own, so Dispose has nothing to release
                    // for it.
                    dtbl = DataMgr.SelectDataTable(dataAccess, SQLStatement);
                    tblReader = dtbl.CreateDataReader();
                    // Unlike the live path, names are not de-duplicated here, and SortedList.Add
                    // throws ArgumentException if two columns upper-case to the same name.
                    foreach (DataColumn c in dtbl.Columns)
                    {
                        string fldname = c.ColumnName.ToUpper();
                        bool isTargetFieldInfo = true;
                        foreach (DbFieldAttribute fi in targetDbFieldAttributes)
                        {
                            if (fi != null && fi.FieldName.ToUpper() == fldname)
                            {
                                isTargetFieldInfo = false;
                                break;
                            }
                        }
                        if (isTargetFieldInfo)
                            OtherFieldNames.Add(fldname, fldname);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next row as a new T, or null once the rows run out or when no query ran.
        /// Fields with a DbField attribute are set through DataMgr.SetFieldValue, and all other
        /// fields keep the values new T() gave them.
        /// </summary>
        public T GetNext()
        {
            Trace.TrcFull("{0} reader.GetNext()", typeof(T));
            T record = null;
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    record = new T();
                    for (int idx = 0; idx < targetFieldInfos.Length; idx++)
                    {
                        // On this path a DbField whose column is absent still gets a SetFieldValue
                        // call, with the null that SafeGetValue returns.
                        if (targetDbFieldAttributes[idx] != null)
                            DataMgr.SetFieldValue(record, targetFieldInfos[idx], SafeGetValue(dataReader, targetDbFieldAttributes[idx].FieldName));
                    }

                    // Extra columns are stored under their upper-cased names; a column Total that
                    // no DbField names, for example, ends up in record["TOTAL"].
                    if (ManageOtherFields)
                    {
                        foreach (string fldName in allDataReaderColumnNames.Values)
                        {
                            if (OtherFieldNames.ContainsKey(fldName))
                            {
                                LocalDBClassBase lDbClassBase = record as LocalDBClassBase;
                                if (lDbClassBase != null)
                                    lDbClassBase[fldName] = SafeGetValue(dataReader, fldName);
                            }
                        }
                    }
                }
            }
            else if (tblReader != null && tblReader.Read())
            {
                record = new T();
                for (int idx = 0; idx < targetFieldInfos.Length; idx++)
                {
                    // On this path a DbField whose column is absent is skipped, so that field
                    // keeps its default value.
                    if (targetDbFieldAttributes[idx] != null && dtbl.Columns.Contains(targetDbFieldAttributes[idx].FieldName))
                        DataMgr.SetFieldValue(record, targetFieldInfos[idx], tblReader[targetDbFieldAttributes[idx].FieldName]);
                }

                if (ManageOtherFields)
                {
                    foreach (DataColumn c in dtbl.Columns)
                    {
                        string fldname = c.ColumnName.ToUpper();
                        if (OtherFieldNames.ContainsKey(fldname))
                        {
                            LocalDBClassBase lDbClassBase = record as LocalDBClassBase;
                            if (lDbClassBase != null)
                                lDbClassBase[fldname] = tblReader[fldname];
                        }
                    }
                }
            }

            return record;
        }

        /// <summary>
        /// Returns null for a column the result lacks, so the reader's indexer is never asked for
        /// it; the check ignores case, but the reader is indexed with the name as given.
        /// </summary>
        private object SafeGetValue(GenericDataReader dataReader, string fieldName)
        {
            if (!allDataReaderColumnNames.ContainsKey(fieldName.ToUpper()))
                return null;

            return dataReader[fieldName];
        }

        /// <summary>
        /// Inherited attributes are not looked at, and exactly one is required; a field with none
        /// or several gets null and is left alone by GetNext.
        /// </summary>
        private DbFieldAttribute GetDbFieldAttribute(FieldInfo fi)
        {
            object[] att = fi.GetCustomAttributes(typeof(DbFieldAttribute), false);
            if (att == null || att.Length != 1)
                return null;

            return (DbFieldAttribute)att[0];
        }

        public void Dispose()
        {
            // Releases only when a live reader exists; on the DataTable path, or with a null data
            // access, it does nothing.
            if (dataReader != null)
            {
                ReleaseConnection();
            }
        }

        /// <summary>
        /// Releases the live-reader path's reader, command and connection, whichever exist.
        /// </summary>
        private void ReleaseConnection()
        {
            if (dataReader != null)
            {
                // The reader is closed and disposed before its command and connection.
                dataReader.Close();
                dataReader.Dispose();
            }
            dbCommand?.Dispose();
            // No null check here: both callers reach this point only after the connection was
            // created.
            dbConnection.Close();
            dbConnection.Dispose();
        }
    }
}
