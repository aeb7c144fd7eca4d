using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// One configuration of a user table read from an &lt;alias&gt;UserTables*.xml file: the table
    /// name, its select statement, the index statements run on the till's local database and the
    /// provider-specific clauses.
    /// </summary>
    public class UserTableData
    {
        public readonly string Name;
        public readonly string SelectSql;
        public readonly List<string> IndexStatements;
        public readonly List<AdditionalQueryClause> AdditionalQueryClauses;

        public UserTableData(string name, string selectSql, List<string> indexStatements, List<AdditionalQueryClause> additionalQueryClauses)
        {
            Name = name;
            SelectSql = selectSql;
            IndexStatements = indexStatements ?? new List<string>();
            AdditionalQueryClauses = additionalQueryClauses ?? new List<AdditionalQueryClause>();
        }
    }
}
