/*
 * Reads the rows of one SQL statement one at a time as new instances of T, filling each field that
 * carries a single DbField attribute from the column of that name. With a DbDataAccess it opens
 * its own connection, built from the alias or from the provider and connection string of the
 * access object's command, and streams through a live data reader. With any other IDataAccess it
 * loads the whole result into a DataTable and walks a DataTableReader over it. Column names are
 * upper-cased at construction, and those with no matching DbField go into OtherFieldNames. Callers
 * call GetNext until it returns null, then Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using QUAVORIX.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper
{
    public class RecordReader<T> : IDisposable where T : class, new()
    {
        /// <summary>
        /// When true, GetNext copies columns with no DbField match into the record through
        /// LocalDBClassBase's string indexer.
        /// </summary>
        public readonly bool ManageOtherFields;

        /// <summary>
        /// Holds the upper-cased names of the live reader's columns, each recorded once;
        /// SafeGetValue checks names against it.
        /// </summary>
        private System.Collections.Generic.SortedList<string, string> allDataReaderColumnNames = new System.Collections.Generic.SortedList<string, string>();
        private IDataAccess dataAccess;
        private string SQLStatement;
        private readonly FieldInfo[] targetFieldInfos;
        private readonly DbFieldAttribute[] targetDbFieldAttributes;

        private readonly GenericDataReader dataReader;
        private readonly GenericDbCommand dbCommand;
        private readonly GenericDbConnection dbConnection;
        /// <summary>
        /// Holds the upper-cased result columns that match no DbField attribute of T.
        /// </summary>
        private readonly SortedList<string, string> OtherFieldNames;

        /// <summary>
        /// Used only when the access object is not a DbDataAccess; in that case the live reader,
        /// command and connection stay null.
        /// </summary>
        private readonly DataTable dtbl;
        private readonly DataTableReader tblReader;



        /// <summary>
        /// With a null dataAccess nothing is opened or queried, and GetNext returns null at once.
        /// </summary>
        public RecordReader(string SQLStatement, IDataAccess dataAccess)
        {
            Trace.Trc("{1} reader init:\n{0}", SQLStatement, typeof(T));
            this.dataAccess = dataAccess;
            this.SQLStatement = SQLStatement;
            targetFieldInfos = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            targetDbFieldAttributes = new DbFieldAttribute[targetFieldInfos.Length];

            for (int i = 0; i < targetFieldInfos.Length; i++)
            {
                targetDbFieldAttributes[i] = GetDbFieldAttribute(targetFieldInfos[i]);
            }

            // The other-field handling needs LocalDBClassBase's string indexer, so it is turned
            // off for any T not derived from it.
            ManageOtherFields &= typeof(LocalDBClassBase).IsAssignableFrom(typeof(T));
            OtherFieldNames = new SortedList<string, string>();
            if (dataAccess != null)
            {
                if (dataAccess is DbDataAccess)
                {
                    // The command is read by reflection from a property named dbCommand; if that
                    // property is missing, MissingFieldException is raised before any connection
                    // is opened.
                    PropertyInfo dbCommandPI = typeof(DbDataAccess).GetProperty("dbCommand", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (dbCommandPI == null)
                    {
                        throw new MissingFieldException("DbDataAccess", "dbCommand");
                    }
                    this.dbConnection = ((GenericDbCommand)dbCommandPI.GetValue(dataAccess)).Connection;
                    // A fresh connection is made from the alias when one is set, otherwise from
                    // the provider and connection string, so the open reader does not hold the
                    // access object's own connection.
                    this.dbConnection = !string.IsNullOrEmpty(this.dbConnection.DbAlias) ? new GenericDbConnection(this.dbConnection.DbAlias) : new GenericDbConnection(this.dbConnection.Provider, this.dbConnection.ConnectionString);
                    this.dbConnection.Open();
                    // If the command or the schema read fails, the connection just opened is
                    // released before the exception is passed on.
                    try
                    {
                    this.dbCommand = this.dbConnection.CreateCommand();
                    this.dbCommand.CommandText = this.SQLStatement;
                    this.dataReader = dbCommand.ExecuteReader();
                    if (this.dataReader != null)
                    {
                        foreach (DataRow dRow in dataReader.GetSchemaTable().Rows)
                        {
                            // The first schema column holds the column name. Repeated names, in
                            // any case, are recorded once.
                            string fieldName = SafeConvert.ToString(dRow[0]).ToUpper();
                            if (allDataReaderColumnNames.ContainsKey(fieldName))
                                continue;
                            allDataReaderColumnNames.Add(fieldName, fieldName);
                            bool isNonTargetField = true;
                            foreach (var dbFieldAttribute in targetDbFieldAttributes)
                            {
                                if (dbFieldAttribute != null && dbFieldAttribute.FieldName.ToUpper() == fieldName)
                                {
                                    isNonTargetField = false;
                                    break;
                                }
                            }
                            if (isNonTargetField)
                            {
                                OtherFieldNames.Add(fieldName, fieldName);
                            }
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
                { // for other types of DataAccess
                    // This path keeps no reader, command or connection of its own, so Dispose has
                    // nothing to release for it.
                    dtbl = DataMgr.SelectDataTable(dataAccess, SQLStatement);
                    tblReader = dtbl.CreateDataReader();
                    foreach (DataColumn dataColumn in dtbl.Columns)
                    {
                        string fieldName = dataColumn.ColumnName.ToUpper();
                        bool isNonTargetField = true;
                        foreach (var dbFieldAttribute in targetDbFieldAttributes)
                        {
                            if (dbFieldAttribute != null && dbFieldAttribute.FieldName.ToUpper() == fieldName)
                            {
                                isNonTargetField = false;
                                break;
                            }
                        }
                        if (isNonTargetField)
                        {
                            OtherFieldNames.Add(fieldName, fieldName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next row as a new T, or null when the rows are exhausted or no reader
        /// exists. On the live path, an attributed field whose column is missing from the result is
        /// still set, with the null that SafeGetValue returns. On the table path such fields are
        /// skipped and keep the values new T() gave them.
        /// </summary>
        public T GetNext()
        {
            Trace.TrcFull("{0} reader.GetNext()", typeof(T));
            T retObj = null;
            if (dataReader != null)
            {
                if (dataReader.Read())
                {
                    retObj = new T();
                    for (int i = 0; i < targetFieldInfos.Length; i++)
                    {
                        if (targetDbFieldAttributes[i] != null)
                            DataMgr.SetFieldValue(retObj, targetFieldInfos[i], this.SafeGetValue(dataReader, targetDbFieldAttributes[i].FieldName));
                    }
                    if (ManageOtherFields)
                    {
                        // Walks the recorded columns in sorted order and copies only those listed
                        // as other fields.
                        foreach (string fieldName in allDataReaderColumnNames.Values)
                        {
                            if (OtherFieldNames.ContainsKey(fieldName))
                            {
                                LocalDBClassBase lbase = retObj as LocalDBClassBase;
                                if (lbase != null)
                                {
                                    lbase[fieldName] = this.SafeGetValue(dataReader, fieldName);
                                }
                            }
                        }
                    }
                }
            }
            else if (this.tblReader != null)
            {
                if (tblReader.Read())
                {
                    retObj = new T();
                    for (int i = 0; i < targetFieldInfos.Length; i++)
                    {
                        if (targetDbFieldAttributes[i] != null && dtbl.Columns.Contains(targetDbFieldAttributes[i].FieldName))
                            DataMgr.SetFieldValue(retObj, targetFieldInfos[i], tblReader[targetDbFieldAttributes[i].FieldName]);
                    }
                    if (ManageOtherFields)
                    {
                        foreach (DataColumn dataColumn in dtbl.Columns)
                        {
                            string fieldName = dataColumn.ColumnName.ToUpper();
                            if (OtherFieldNames.ContainsKey(fieldName))
                            {
                                LocalDBClassBase lbase = retObj as LocalDBClassBase;
                                if (lbase != null)
                                {
                                    lbase[fieldName] = tblReader[fieldName];
                                }
                            }
                        }
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// Returns null for a column not in the result, so the reader is only indexed by names it
        /// returned. The check ignores case through upper-casing, while the reader itself is
        /// indexed with the name as given.
        /// </summary>
        private object SafeGetValue(GenericDataReader dataReader, string fieldName)
        {
            if (!this.allDataReaderColumnNames.ContainsKey(fieldName.ToUpper()))
                return null;
            return dataReader[fieldName];
        }
        /// <summary>
        /// A field counts as mapped only when exactly one DbField attribute is declared on it; zero
        /// or several leave it unmapped with null.
        /// </summary>
        private DbFieldAttribute GetDbFieldAttribute(FieldInfo fi)
        {
            object[] attribs = fi.GetCustomAttributes(typeof(DbFieldAttribute), false);
            if (attribs == null || attribs.Length != 1)
                return null;
            return (DbFieldAttribute)attribs[0];
        }

        /// <summary>
        /// Only the live-reader path holds resources, so nothing is released when no data reader
        /// was created.
        /// </summary>
        public void Dispose()
        {
            if (this.dataReader != null)
            {
                ReleaseConnection();
            }
        }

        /// <summary>
        /// Releases the live-reader path's reader, command and connection, whichever exist.
        /// </summary>
        private void ReleaseConnection()
        {
            if (this.dataReader != null)
            {
                this.dataReader.Close();
                this.dataReader.Dispose();
            }
            this.dbCommand?.Dispose();
            // dbConnection is assigned before the constructor's try, so it is set whenever this
            // runs, whether from that catch or from Dispose.
            this.dbConnection.Close();
            this.dbConnection.Dispose();
        }
    }
}
