/*
 * Implements IDataAccess against the central database by forwarding each SQL call to the matching
 * CentralDb method of LocalDB. Connection state is the online state of BL.DBM. Opening runs
 * ConnectAndSend with a new empty Transaction, and closing goes offline. Transactions are not
 * supported: BeginTransaction and Commit do nothing, IsOpenTransaction returns false, and Rollback
 * throws, so each statement stands on its own.
 */
using System;
using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class RemoteDataAccess : IDataAccess
    {
        private readonly LocalDB localDatabase;

        public RemoteDataAccess(LocalDB localDatabase)
        {
            this.localDatabase = localDatabase;
        }

        public object ExecuteScalar(string sql)
        {
            return localDatabase.CentralDbExecuteScalar(sql);
        }

        public int ExecuteSql(string sql)
        {
            return localDatabase.CentralDbExecuteNonQuery(sql);
        }

        public int SelectNextval(string tableName)
        {
            return localDatabase.CentralDbGetNextVal(tableName);
        }

        public DataTable SelectDataTable(string sqlStatement)
        {
            return localDatabase.CentralDbSelectDataTable(sqlStatement);
        }

        public bool IsOpenConnection()
        {
            return localDatabase.BL.DBM.Online;
        }

        public void OpenConnection()
        {
            Transaction t = new Transaction();
            // When SystemParameters is null, a null time zone id is passed.
            localDatabase.BL.DBM.ConnectAndSend(localDatabase.BL, ref t, localDatabase.SystemParameters?.TimeZoneID, false, false);
        }

        public void CloseConnection()
        {
            localDatabase.BL.DBM.GoOffline(localDatabase.BL, null, false);
        }

        /// <summary>
        /// Asking for the provider type always throws NotSupportedException.
        /// </summary>
        public ProviderType DbProviderType => throw new NotSupportedException();

        public bool IsOpenTransaction()
        {
            return false;
        }

        public void BeginTransaction()
        {
        }

        public void Commit()
        {
        }

        public void Rollback()
        {
            throw new NotSupportedException("Could not rollback changes on db");
        }
    }
}
