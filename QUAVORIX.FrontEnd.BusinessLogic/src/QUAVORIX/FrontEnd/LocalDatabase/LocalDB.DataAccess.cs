using System;
using System.Data;
using System.Linq;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Data access core of the local database: connections from the database manager's pool, and
    /// the queries the rest of the till runs through LocalDBAccess.
    /// </summary>
    public partial class LocalDB
    {
        /// <summary>
        /// A free pooled connection to the local database file, or a new one added to the pool.
        /// Threads that are not background threads use the foreground connections.
        /// </summary>
        public GenericDbConnection CreateConnection()
        {
            bool foreground = !Thread.CurrentThread.IsBackground;
            GenericDbConnection connection = _dbm.ConnectionPool.GetConnection(foreground);
            if (connection == null)
            {
                connection = _dbm.CreateDirectConnection(_dbm.SqliteFileName);
                _dbm.ConnectionPool.Add(connection, foreground);
            }
            return connection;
        }

        /// <summary>
        /// A command on a pooled connection; give it back with CloseCommand.
        /// </summary>
        public GenericDbCommand CreateCommand()
        {
            return CreateConnection().CreateCommand();
        }

        /// <summary>
        /// Same, with the command text set (null leaves it empty).
        /// </summary>
        public GenericDbCommand CreateCommand(string commandText)
        {
            GenericDbCommand cmd = CreateCommand();
            if (commandText != null)
                cmd.CommandText = commandText;
            return cmd;
        }

        /// <summary>
        /// Gives the command's connection back to the pool and disposes the command.
        /// </summary>
        public void CloseCommand(GenericDbCommand command)
        {
            if (command == null)
                return;
            if (command.Connection != null)
                _dbm.ConnectionPool.ReleaseConnection(command.Connection);
            command.Dispose();
        }

        /// <summary>
        /// True when the local database has a table or view of that name (case ignored).
        /// </summary>
        public bool TableExists(string tableName)
        {
            GenericDbCommand cmd = CreateCommand();
            try
            {
                string param = cmd.MakeParamName("name");
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type IN ('table', 'view') AND UPPER(name) = " + param;
                GenericDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = param;
                p.Value = (tableName ?? string.Empty).ToUpperInvariant();
                cmd.AddParameter(p);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Provider of the central database the till works with (PostgreSQL in this suite).
        /// </summary>
        public ProviderType ServerProviderType { get; set; } = ProviderType.Postgres;

        /// <summary>
        /// Trace tag of a business logic running inside a server context; null for the till's own.
        /// </summary>
        public string ContextTrace { get; set; }

        public object ExecuteScalar(string sql)
        {
            return DataMgr.ExecuteScalar(LocalDBAccess, sql);
        }

        /// <summary>
        /// Runs an INSERT, UPDATE or DELETE and returns the number of rows affected.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            return DataMgr.ExecuteSql(LocalDBAccess, sql);
        }

        public DataTable ExecuteDataTable(string sql)
        {
            return DataMgr.SelectDataTable(LocalDBAccess, sql);
        }

        /// <summary>
        /// The records the query returns, at most maxRows of them. A failing query is traced
        /// (when traceErrors is set) and gives an empty array.
        /// </summary>
        public T[] SelectObjectArray<T>(string sql, int maxRows = int.MaxValue, bool traceErrors = true) where T : LocalDBClassBase, new()
        {
            try
            {
                T[] records = LocalDBClassBase.ConvertDataTable<T>(DataMgr.SelectDataTable(LocalDBAccess, sql)) ?? new T[0];
                return records.Length > maxRows ? records.Take(maxRows).ToArray() : records;
            }
            catch (Exception ex)
            {
                if (traceErrors)
                    Trace.Trc("Local database query failed: {0} ({1})", sql, ex.Message);
                return new T[0];
            }
        }

        /// <summary>
        /// The first record the query returns, or null.
        /// </summary>
        public T SelectObject<T>(string sql, bool traceErrors = true) where T : LocalDBClassBase, new()
        {
            return SelectObjectArray<T>(sql, 1, traceErrors).FirstOrDefault();
        }
    }
}
