/*
 * Abstracts a database connection: SQL execution returning a scalar, an int or a DataTable,
 * SelectNextval by table name, connection and transaction control, and the provider kind.
 */
using System.Data;

namespace QUAVORIX.DbHelper
{
    public interface IDataAccess
    {
        object ExecuteScalar(string sql);

        int ExecuteSql(string sql);

        int SelectNextval(string tableName);

        DataTable SelectDataTable(string sqlStatement);

        bool IsOpenConnection();

        void OpenConnection();

        void CloseConnection();

        ProviderType DbProviderType { get; }

        bool IsOpenTransaction();

        void BeginTransaction();

        void Commit();

        void Rollback();
    }
}
