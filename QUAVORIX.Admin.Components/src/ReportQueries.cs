using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The queries of a report: each fills a table of the report's data set
    /// (ReportParameterForm.SelectDataTables runs them).
    /// </summary>
    public class ReportQueries : IEnumerable<ReportQueries.ReportQuery>
    {
        public class ReportQuery
        {
            public DataSet Data;
            public string TableName;
            public string Query;
        }

        private readonly List<ReportQuery> queries = new List<ReportQuery>();

        public void Add(DataSet data, string tableName, string query)
        {
            queries.Add(new ReportQuery { Data = data, TableName = tableName, Query = query });
        }

        public int Count => queries.Count;

        public IEnumerator<ReportQuery> GetEnumerator() => queries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
