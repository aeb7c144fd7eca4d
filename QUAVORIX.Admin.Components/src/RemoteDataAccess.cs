using System;
using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug; // Trace
using QUAVORIX.Utilities; // ConnectionParameters

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// IDataAccess Implementation through remote AdminServer
    /// </summary>
    public class RemoteDataAccess : IDataAccess
    {
        private readonly string dbAlias;

        /// <summary>
        /// constructor
        /// </summary>
        [Obsolete("Please use other constructor [it seems that from version 4.5.13 connectionString became mandatory to properly initialize Globals.Server]")]
        public RemoteDataAccess(string alias)
        {
            dbAlias = alias;
            // This constructor leaves Globals untouched, so Globals.Server may not yet be set.
            Trace.Log("Connection to " + alias + " might not have been initialized yet");
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="connectionParameters"></param>
        public RemoteDataAccess(ConnectionParameters connectionParameters)
        {
            // Sets process-wide state: the last constructed instance decides the connection every
            // instance uses.
            Globals.ConnectionParameter = connectionParameters;
            dbAlias = Globals.DbAlias;
        }

        /// <summary>
        /// ExecuteScalar
        /// </summary>
        /// <param name="sql"></param>
        public object ExecuteScalar(string sql)
        {
            var rec = Globals.Server.SelectRecord(dbAlias, sql);
            // Null means no row or no columns; otherwise only the first field of the record is
            // returned.
            if (rec == null || rec.FieldCount == 0) return null;
            return rec[rec.GetField(0).DbFieldName];
        }

        /// <summary>
        /// The country of a shop (its location's region, else the system's).
        /// </summary>
        public QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes GetCountryByShopID(int shopID)
        {
            return DbExtensions.GetCountryByShopID(this, shopID);
        }

        /// <summary>
        /// The country of a region (walking up its owner regions, else the system's).
        /// </summary>
        public QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes GetCountryByRegionId(int regionId)
        {
            return DbExtensions.GetCountryByRegionId(this, regionId);
        }

        /// <summary>
        /// ExecuteSql
        /// </summary>
        /// <param name="sql"></param>
        public int ExecuteSql(string sql)
        {
            return Globals.Server.ExecuteSql(dbAlias, sql);
        }

        /// <summary>
        /// SelectNextval
        /// </summary>
        public int SelectNextval(string tableName)
        {
            return Globals.Server.SelectNextval(dbAlias, tableName);
        }

        /// <summary>
        /// SelectDataTable
        /// </summary>
        /// <param name="sqlStatement"></param>
        public DataTable SelectDataTable(string sqlStatement)
        {
            return Globals.Server.SelectDataTable(dbAlias, sqlStatement);
        }

        /// <summary>
        /// select current alias dbprovidertype
        /// </summary>
        public ProviderType DbProviderType { get { return Globals.DbProviderType; } }

        /// <summary>
        /// IsOpenConnection
        /// </summary>
        public bool IsOpenConnection() { return true; }

        /// <summary>
        /// OpenConnection
        /// </summary>
        public void OpenConnection() { /*nop*/ }

        /// <summary>
        /// CloseConnection
        /// </summary>
        public void CloseConnection() { /*nop*/ }

        /// <summary>
        /// IsOpenTransaction
        /// </summary>
        /// <returns></returns>
        public bool IsOpenTransaction()
        {
            // Transactions are not supported here: each statement is applied on its own, commit
            // does nothing and rollback only logs.
            return false;
        }

        /// <summary>
        /// BeginTransaction
        /// </summary>
        public void BeginTransaction()
        {
            // nop
        }

        /// <summary>
        /// Commit
        /// </summary>
        public void Commit()
        {
            // nop
        }

        /// <summary>
        /// Rollback
        /// </summary>
        public void Rollback()
        {
            Trace.Trc("Could not rollback changes on db");
        }
    }
}
