/*
 * Wraps two kinds of database access behind IWrapperDataAccess, so callers can run a SELECT and
 * ask for the provider type without knowing which kind they hold. DataAccessWrapper passes each
 * call straight to an IDataAccess. AdminDbAccessWrapper fixes a database alias when it is built
 * and adds that alias to every call it makes on an IAdminDbAccess.
 */
using System.Data;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;

namespace Plugin.Renranix.SharedClasses
{
    /// <summary>
    /// Adapts a plain IDataAccess to IWrapperDataAccess so RenranixSync can run the same queries
    /// against either kind of database access.
    /// </summary>
    public class DataAccessWrapper : IWrapperDataAccess
    {
        private readonly IDataAccess _dataAccess;

        public DataAccessWrapper(IDataAccess dataAccess)
        {
            _dataAccess = dataAccess;
        }

        public ProviderType GetProviderType()
        {
            return _dataAccess.DbProviderType;
        }

        public DataTable SelectDataTable(string sql)
        {
            return _dataAccess.SelectDataTable(sql);
        }
    }

    public class AdminDbAccessWrapper : IWrapperDataAccess
    {
        /// <summary>
        /// The alias chosen at construction goes with every call, so one wrapper always targets the
        /// same database.
        /// </summary>
        private readonly string _dbAlias;
        private readonly IAdminDbAccess _adminDbAccess;

        public AdminDbAccessWrapper(string dbAlias, IAdminDbAccess adminDbAccess)
        {
            _dbAlias = dbAlias;
            _adminDbAccess = adminDbAccess;
        }

        public DataTable SelectDataTable(string sql)
        {
            return _adminDbAccess.SelectDataTable(_dbAlias, sql);
        }

        public ProviderType GetProviderType()
        {
            return _adminDbAccess.GetProviderType(_dbAlias);
        }
    }
}
