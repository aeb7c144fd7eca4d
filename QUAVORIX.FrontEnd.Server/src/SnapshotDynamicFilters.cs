using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// The filters a till sends with its snapshot request, by table: each is a condition added to
    /// that table's query. Several filters for one table are all applied.
    /// </summary>
    public class SnapshotDynamicFilters
    {
        private readonly Dictionary<string, List<string>> _filters = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public SnapshotDynamicFilters(IEnumerable<TableSnapshotFilter> filters)
        {
            foreach (TableSnapshotFilter filter in filters ?? Enumerable.Empty<TableSnapshotFilter>())
            {
                if (string.IsNullOrEmpty(filter?.TableName) || string.IsNullOrWhiteSpace(filter.FilterCondition))
                    continue;
                if (!_filters.TryGetValue(filter.TableName, out var conditions))
                    _filters[filter.TableName] = conditions = new List<string>();
                conditions.Add(filter.FilterCondition);
            }
        }

        /// <summary>
        /// The conditions for the table joined with AND, each in brackets; empty when there are none.
        /// </summary>
        public string GetDynamicFilter(string tableName)
        {
            if (tableName == null || !_filters.TryGetValue(tableName, out var conditions))
                return "";
            return string.Join(" AND ", conditions.Select(c => "(" + c + ")"));
        }
    }
}
