/*
 * Puts a table-existence check in front of the shared DataMgr operations for the local database.
 * Each instance override passes its own data access to a static overload. The static overload
 * checks the record type's table first and only then delegates to DataMgr. If the table is
 * missing, it logs and returns a neutral value instead of querying: null, an empty array, false or
 * -1.
 */
using System;
using System.Reflection;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;

using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic {
  /// <summary>
  /// Data manager for the local database; every operation first checks that the record's table exists.
  /// </summary>
  public class LocalDbDataMgr : QUAVORIX.DbHelper.DataMgr {
    public LocalDbDataMgr(LocalDbDataAccess dataAccess)
      : base(dataAccess) {
    }
    public override T SelectRecord<T>(int id) {
      return SelectRecord<T>(DataAccess, id);
    }
    /// <summary>
    /// Returns null when the table for T is missing, the same value a caller would get if no record
    /// matched.
    /// </summary>
    public static T SelectRecord<T>(IDataAccess dataAccess, int id) where T : LocalDBClassBase, new() {
      if (!TableExists(dataAccess, GetTableName<T>()))
        return null;
      return DataMgr.SelectRecord<T>(dataAccess, id);
    }

    public override T[] SelectRecords<T>(string sqlWhereCondition) {
      return SelectRecords<T>(dataAccess, sqlWhereCondition);
    }
    /// <summary>
    /// The empty array lets callers loop over the result without checking for null when the table
    /// is missing.
    /// </summary>
    public static T[] SelectRecords<T>(IDataAccess dataAccess, string sqlWhereCondition) where T : LocalDBClassBase, new() {
      // Return an empty array if table is not found in the current database
      if (!TableExists<T>(dataAccess))
        return new T[0];
      return DataMgr.SelectRecords<T>(dataAccess, sqlWhereCondition);
    }
    public override T[] SelectRecordsFullSQL<T>(string sqlStatement) {
      return SelectRecordsFullSQL<T>(DataAccess, sqlStatement);
    }
    public static T[] SelectRecordsFullSQL<T>(IDataAccess dataAccess, string sqlStatement) where T : LocalDBClassBase, new() {
      // Return an empty array if table is not found in the current database
      if (!TableExists<T>(dataAccess))
        return new T[0];
      return DataMgr.SelectRecordsFullSQL<T>(dataAccess, sqlStatement);
    }
    public override bool UpdateRecord(LocalDBClassBase record, bool updateNonStandardFields) {
      return UpdateRecord(dataAccess, record, updateNonStandardFields);
    }

    /// <summary>
    /// Returns false without attempting the update when the record's table is absent.
    /// </summary>
    public static bool UpdateRecord(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields) {
      if (!TableExists(dataAccess, record?.GetTableName()))
        return false;
      return DataMgr.UpdateRecord(dataAccess, record, updateNonStandardFields);
    }

    /// <summary>
    /// Returns -1 when the source table is missing. Only the source database is checked here, not
    /// the destination.
    /// </summary>
    public static int CopyTable<T>(IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace) where T: LocalDBClassBase, new() {
      if (!TableExists<T>(sourceDb))
        return -1;
      return DataMgr.CopyTable<T>(sourceDb, destinationDb, disableTrace);
    }

    /// <summary>
    /// Looked up once when the type is initialised. The three parameter types pick the generic
    /// overload, because the non-generic CopyTable takes four parameters.
    /// </summary>
    private static MethodInfo tmiCopyTable = typeof(LocalDbDataMgr).GetMethod("CopyTable", new Type[] { typeof(IDataAccess), typeof(IDataAccess), typeof(bool) });

    /// <summary>
    /// Calls the generic method of the same name, for the given type.
    /// </summary>
    public static int CopyTable(Type t, IDataAccess sourceDb, IDataAccess destinationDb, bool disableTrace) {
      // This only checks the base class. If t fails another constraint on T, such as lacking a
      // public parameterless constructor, MakeGenericMethod throws ArgumentException.
      Trace.Assert(t != null && t.IsSubclassOf(typeof(LocalDBClassBase)), "Cannot use with type " + (t?.ToString()));
      // Invoked with a null target because the method is static. The boxed int result is unboxed,
      // so -1 passes through when the source table is missing.
      return (int)tmiCopyTable.MakeGenericMethod(t).Invoke(null, new object[] { sourceDb, destinationDb, disableTrace });
    }
    public override string GetSqlInsertStatement(LocalDBClassBase record, bool insertNonStandardFields) {
      return GetSqlInsertStatement(DataAccess, record, insertNonStandardFields);
    }
    /// <summary>
    /// Returns null rather than SQL text when the record's table is missing.
    /// </summary>
    public static string GetSqlInsertStatement(IDataAccess dataAccess, LocalDBClassBase record, bool insertNonStandardFields) {
      if (!TableExists(dataAccess, record?.GetTableName()))
        return null;
      return DataMgr.GetSqlInsertStatement(dataAccess, record, insertNonStandardFields);
    }
    public override string GetSqlUpdateStatement(LocalDBClassBase record, bool updateNonStandardFields) {
      return GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields);
    }
    /// <summary>
    /// Returns null rather than SQL text when the record's table is missing.
    /// </summary>
    public static string GetSqlUpdateStatement(IDataAccess dataAccess, LocalDBClassBase record, bool updateNonStandardFields) {
      if (!TableExists(dataAccess, record?.GetTableName()))
        return null;
      return DataMgr.GetSqlUpdateStatement(dataAccess, record, updateNonStandardFields);
    }
    public bool TableExists<T>() where T : LocalDBClassBase, new() {
      return TableExists<T>(DataAccess);
    }
    public static bool TableExists<T>(IDataAccess dataAccess) where T : LocalDBClassBase, new() {
      return TableExists(dataAccess, GetTableName<T>());
    }
    public bool TableExists(string tableName) {
      return TableExists(DataAccess, tableName);
    }
    public static bool TableExists(IDataAccess dataAccess, string tableName) {
      // The cast requires a LocalDbDataAccess and throws InvalidCastException for any other
      // IDataAccess. The name is upper-cased before the lookup, so "Orders" is checked as
      // "ORDERS".
      bool result = ((LocalDbDataAccess)dataAccess).DB.TableExists(tableName.ToUpper());
      if (!result)
        Trace.Log("Table not found in local database: " + tableName + " - missing usertables file?");
      return result;
    }
  }
}
