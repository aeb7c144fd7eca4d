using System.Collections.Generic;
using System.Data;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Runs the report queries of the data source builder: as a table, or as objects filled from
    /// the rows.
    /// </summary>
    public interface IDomainLogic
    {
        DataTable ExecuteQuery(string sql);
        IEnumerable<T> ExecuteQuery<T>(string sql) where T : new();
    }
}
