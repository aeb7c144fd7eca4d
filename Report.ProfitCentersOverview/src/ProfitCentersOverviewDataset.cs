using System;
using System.Data;

namespace Report.ProfitCentersOverview
{
    /// <summary>
    /// Data of the profit centers overview: table profitcenters_data, one row per profit center and
    /// activity with transactions, guests and turnover; the form adds the average per guest (as
    /// text) and, on the first row of each profit center, the center's average.
    /// </summary>
    public class ProfitCentersOverviewDataset : DataSet
    {
        public ProfitCentersOverviewDataset()
        {
            DataSetName = "ProfitCentersOverviewDataset";
            profitcenters_data = new profitcenters_dataDataTable();
            Tables.Add(profitcenters_data);
        }

        public profitcenters_dataDataTable profitcenters_data { get; private set; }

        public class profitcenters_dataDataTable : DataTable, System.Collections.Generic.IEnumerable<profitcenters_dataRow>
        {
            public System.Collections.Generic.IEnumerator<profitcenters_dataRow> GetEnumerator()
            {
                foreach (profitcenters_dataRow row in Rows)
                {
                    yield return row;
                }
            }

            public profitcenters_dataDataTable() : base("profitcenters_data")
            {
                Columns.Add("profit_code", typeof(string));
                Columns.Add("profit_description", typeof(string));
                Columns.Add("profit_activity_code", typeof(string));
                Columns.Add("profit_activity_description", typeof(string));
                Columns.Add("num_trans", typeof(long));
                Columns.Add("guests", typeof(decimal));
                Columns.Add("total_amount", typeof(decimal));
                Columns.Add("average_amount", typeof(string));
                Columns.Add("grouped_average_amount", typeof(decimal));
            }

            public profitcenters_dataRow this[int index]
            {
                get { return (profitcenters_dataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(profitcenters_dataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new profitcenters_dataRow(builder);
            }
        }

        public class profitcenters_dataRow : DataRow
        {
            internal profitcenters_dataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string profit_code
            {
                get { return (string)this["profit_code"]; }
                set { this["profit_code"] = value; }
            }

            public string profit_description
            {
                get { return (string)this["profit_description"]; }
                set { this["profit_description"] = value; }
            }

            public string profit_activity_code
            {
                get { return (string)this["profit_activity_code"]; }
                set { this["profit_activity_code"] = value; }
            }

            public string profit_activity_description
            {
                get { return (string)this["profit_activity_description"]; }
                set { this["profit_activity_description"] = value; }
            }

            public long num_trans
            {
                get { return (long)this["num_trans"]; }
                set { this["num_trans"] = value; }
            }

            public decimal guests
            {
                get { return (decimal)this["guests"]; }
                set { this["guests"] = value; }
            }

            public decimal total_amount
            {
                get { return (decimal)this["total_amount"]; }
                set { this["total_amount"] = value; }
            }

            public string average_amount
            {
                get { return (string)this["average_amount"]; }
                set { this["average_amount"] = value; }
            }

            public decimal grouped_average_amount
            {
                get { return (decimal)this["grouped_average_amount"]; }
                set { this["grouped_average_amount"] = value; }
            }
        }
    }
}
