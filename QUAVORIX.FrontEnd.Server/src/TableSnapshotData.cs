using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A table of the till's local database: its name there, its configurations (the first is the
    /// main one, the others fallbacks), the till types it is sent to (none: every till) and whether
    /// it is skipped when the central database lacks it.
    /// </summary>
    [Serializable]
    public class TableSnapshotData
    {
        protected readonly List<TableSnapshotConfiguration> _snapshotConfigurations = new List<TableSnapshotConfiguration>();
        private string _tableName;

        public bool SkipIfTableNotPresent;
        public List<DbTill.Types> TillTypes = new List<DbTill.Types>();

        public TableSnapshotData(string query)
        {
            _snapshotConfigurations.Add(new TableSnapshotConfiguration(query));
        }

        public TableSnapshotData(UserTableData userTableData)
        {
            _tableName = string.IsNullOrEmpty(userTableData.Name) ? null : userTableData.Name.ToLower();
            _snapshotConfigurations.Add(new TableSnapshotConfiguration(userTableData));
        }

        /// <summary>
        /// Deep copy: the configurations of the copy can be filled in for one request.
        /// </summary>
        public TableSnapshotData(TableSnapshotData source)
        {
            _tableName = source._tableName;
            SkipIfTableNotPresent = source.SkipIfTableNotPresent;
            TillTypes = new List<DbTill.Types>(source.TillTypes);
            _snapshotConfigurations.AddRange(source._snapshotConfigurations.Select(c => new TableSnapshotConfiguration(c)));
        }

        /// <summary>
        /// The name of the table in the local database; unless set, the last word of the main
        /// configuration's FROM clause (as SqlParser.TableName takes it: "FROM menus m, menu_prices"
        /// gives menu_prices, "FROM tills all_tills" all_tills), in lower case.
        /// </summary>
        public string TableName
        {
            get
            {
                if (_tableName == null)
                {
                    string[] words = new SqlParser(_snapshotConfigurations[0].SQLSelectStatement).Tables.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    string word = words[words.Length - 1];
                    _tableName = (word.LastIndexOf('.') > 0 ? word.Substring(0, word.LastIndexOf('.')) : word).ToLower();
                }
                return _tableName;
            }
            set { _tableName = value; }
        }

        /// <summary>
        /// The select statement of the main configuration.
        /// </summary>
        public string SelectSQL
        {
            get { return _snapshotConfigurations[0].SQLSelectStatement; }
        }

        /// <summary>
        /// Adds an index statement to the main configuration.
        /// </summary>
        public void AddIndex(string createIndexSql)
        {
            _snapshotConfigurations[0].Indexes.Add(createIndexSql);
        }

        /// <summary>
        /// Adds a fallback configuration, tried after the ones already present.
        /// </summary>
        public void AddConfiguration(UserTableData userTableData)
        {
            _snapshotConfigurations.Add(new TableSnapshotConfiguration(userTableData));
        }

        public List<AdditionalQueryClause> GetQueryClausesForProvider(ProviderType provider)
        {
            return GetQueryClausesForProvider(0, provider);
        }

        public List<AdditionalQueryClause> GetQueryClausesForProvider(int configurationIndex, ProviderType provider)
        {
            return _snapshotConfigurations[configurationIndex].AdditionalQueryClauses.Where(c => c.Provider == provider).ToList();
        }
    }
}
