/*
 * Declares the remote and COM-facing database contracts. IComServer is a WCF service contract in
 * which every operation takes a database alias; most also take SQL and return an affected count, a
 * DataTable or one typed scalar, while SelectNextval takes a table name instead. The COM-visible
 * IDatabase, ISession and ITable form a chain: a database creates a Session from a connection
 * string, and the session offers the same calls without an alias. Its SelectTable returns a Table
 * with record navigation (GoFirst, GoNext and the like, Eof, Bof, RecordIndex) and field reads and
 * writes by index or name.
 */
using System;
using System.Data;
using System.ServiceModel;
namespace QUAVORIX.ComServer
{
    [ServiceContract]
    public interface IComServer
    {
        [OperationContract]
        int ExecuteNonQuery(string dbAlias, string sql);
        [OperationContract]
        DataTable SelectTable(string dbAlias, string sql);
        [OperationContract]
        int SelectNextval(string dbAlias, string tableName);
        [OperationContract]
        string SelectString(string dbAlias, string sql);
        [OperationContract]
        double SelectNumber(string dbAlias, string sql);
        [OperationContract]
        DateTime SelectDate(string dbAlias, string sql);
        [OperationContract]
        object SelectVariant(string dbAlias, string sql);
        [OperationContract]
        string GetDatabaseType(string dbAlias);
    }

    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IDatabase
    {
        Session CreateSession(string connectionString);
    }

    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ISession
    {
        void Disconnect();
        int ExecuteNonQuery(string sql);
        Table SelectTable(string sql);
        int SelectNextval(string tableName);
        string SelectString(string sql);
        double SelectNumber(string sql);
        DateTime SelectDate(string sql);
        object SelectVariant(string sql);

        string ToChar(object o);

        string DatabaseType { get; }

        string ComputeHash(string plainText, object saltObject);
    }

    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ITable
    {
        string FieldName(int index);
        int FieldCount { get; }
        int RecordCount { get; }
        bool Eof { get; }
        bool Bof { get; }
        int RecordIndex { get; set; }
        bool GoFirst();
        bool GoLast();
        bool GoNext();
        bool GoPrev();
        object FieldValue(int index);
        object FieldValueByName(string name);
        void SetFieldValue(int index, object value);
        void SetFieldValueByName(string name, object value);
    }
}
