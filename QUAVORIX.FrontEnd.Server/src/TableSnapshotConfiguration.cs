using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// One way of copying a table into the till's local database: the select run on the central
    /// database, the index statements run on the local one and the provider-specific clauses. A
    /// table may have fallback configurations, tried in order when the previous one fails.
    /// </summary>
    [Serializable]
    public class TableSnapshotConfiguration
    {
        public string SQLSelectStatement;
        public List<string> Indexes = new List<string>();
        public List<AdditionalQueryClause> AdditionalQueryClauses = new List<AdditionalQueryClause>();

        public TableSnapshotConfiguration(string selectStatement)
        {
            SQLSelectStatement = selectStatement;
        }

        public TableSnapshotConfiguration(UserTableData userTableData)
            : this(userTableData.SelectSql)
        {
            Indexes.AddRange(userTableData.IndexStatements);
            AdditionalQueryClauses.AddRange(userTableData.AdditionalQueryClauses);
        }

        /// <summary>
        /// Copy whose statement and lists can be changed without touching the original.
        /// </summary>
        public TableSnapshotConfiguration(TableSnapshotConfiguration source)
            : this(source.SQLSelectStatement)
        {
            Indexes.AddRange(source.Indexes);
            AdditionalQueryClauses.AddRange(source.AdditionalQueryClauses);
        }
    }
}
