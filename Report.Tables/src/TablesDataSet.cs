using System.Data;

namespace Report.Tables
{
    /// <summary>
    /// Data of the tables report: table tables_data, one row per hall and table (key unique_key,
    /// so the tables query and the articles query fill the same rows) with occupancy, guests and
    /// amounts; the form adds the sort key and the per-guest and per-transaction figures.
    /// </summary>
    public class TablesDataSet : DataSet
    {
        public TablesDataSet()
        {
            DataSetName = "TablesDataSet";
            DataTable tables = Tables.Add("tables_data");
            tables.PrimaryKey = new[] { tables.Columns.Add("unique_key", typeof(string)) };
            foreach (string column in new[] { "hall_code", "hall_desc", "table_code", "table_desc", "table_sort" })
            {
                tables.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "avg_occupancy", "quantity", "guests", "guests_trans", "amount_guest", "total_amount", "article_amount", "tip_amount" })
            {
                tables.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
