using System;
using System.Data;

namespace Report.OperatorControl
{
    /// <summary>
    /// Data of the operator control report: operators_transactions_data, the amounts and counts of
    /// each operator, and operators_activities_data, the cancelled transactions, cancelled articles
    /// and drawer opens of each operator from the activity log, related to the first by
    /// operator_id.
    /// </summary>
    public class OperatorControlDataset : DataSet
    {
        public OperatorControlDataset()
        {
            DataSetName = "OperatorControlDataset";
            operators_transactions_data = new operators_transactions_dataDataTable();
            Tables.Add(operators_transactions_data);
            operators_activities_data = new operators_activities_dataDataTable();
            Tables.Add(operators_activities_data);
            Relations.Add("operators_transactions_data_operators_activities_data", operators_transactions_data.Columns["operator_id"], operators_activities_data.Columns["operator_id"], false);
        }

        public operators_transactions_dataDataTable operators_transactions_data { get; private set; }

        public operators_activities_dataDataTable operators_activities_data { get; private set; }

        public class operators_transactions_dataDataTable : DataTable, System.Collections.Generic.IEnumerable<operators_transactions_dataRow>
        {
            public System.Collections.Generic.IEnumerator<operators_transactions_dataRow> GetEnumerator()
            {
                foreach (operators_transactions_dataRow row in Rows)
                {
                    yield return row;
                }
            }

            public operators_transactions_dataDataTable() : base("operators_transactions_data")
            {
                Columns.Add("operator_id", typeof(int));
                Columns.Add("operator_code", typeof(string));
                Columns.Add("operator_description", typeof(string));
                Columns.Add("brutto_amount", typeof(decimal));
                Columns.Add("discount_amount", typeof(decimal));
                Columns.Add("promotion_amount", typeof(decimal));
                // The query gives it as 0: the amount paid, brutto less the discounts (stored negative).
                Columns.Add("netto_amount", typeof(decimal), "brutto_amount + discount_amount + promotion_amount");
                Columns.Add("no_turnover_article_amount", typeof(decimal));
                Columns.Add("transactions_count", typeof(int));
                Columns.Add("deleted_transactions_count", typeof(int));
                Columns.Add("cancelled_transactions_count", typeof(int));
                Columns.Add("transactions_percent", typeof(decimal));
                Columns.Add("drawer_opens_count", typeof(int));
                Columns.Add("drawer_opens_percent", typeof(decimal));
                Columns.Add("articles_typed", typeof(int));
                Columns.Add("articles_count", typeof(int));
                Columns.Add("deleted_articles_count", typeof(int));
                Columns.Add("cancelled_articles_count", typeof(int));
                Columns.Add("articles_percent", typeof(decimal));
                Columns.Add("negative_articles_count", typeof(int));
                Columns.Add("offered_articles_count", typeof(int));
                Columns.Add("discarded_articles_count", typeof(int));
                Columns.Add("articles_sold", typeof(int));
            }

            public operators_transactions_dataRow this[int index]
            {
                get { return (operators_transactions_dataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(operators_transactions_dataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new operators_transactions_dataRow(builder);
            }
        }

        public class operators_transactions_dataRow : DataRow
        {
            internal operators_transactions_dataRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The activity rows of this row's operator.</summary>
            public operators_activities_dataRow[] Getoperators_activities_dataRows()
            {
                return (operators_activities_dataRow[])GetChildRows("operators_transactions_data_operators_activities_data");
            }

            public int operator_id
            {
                get { return (int)this["operator_id"]; }
                set { this["operator_id"] = value; }
            }

            public string operator_code
            {
                get { return (string)this["operator_code"]; }
                set { this["operator_code"] = value; }
            }

            public string operator_description
            {
                get { return (string)this["operator_description"]; }
                set { this["operator_description"] = value; }
            }

            public decimal brutto_amount
            {
                get { return (decimal)this["brutto_amount"]; }
                set { this["brutto_amount"] = value; }
            }

            public decimal discount_amount
            {
                get { return (decimal)this["discount_amount"]; }
                set { this["discount_amount"] = value; }
            }

            public decimal promotion_amount
            {
                get { return (decimal)this["promotion_amount"]; }
                set { this["promotion_amount"] = value; }
            }

            public decimal netto_amount
            {
                get { return (decimal)this["netto_amount"]; }
                set { this["netto_amount"] = value; }
            }

            public decimal no_turnover_article_amount
            {
                get { return (decimal)this["no_turnover_article_amount"]; }
                set { this["no_turnover_article_amount"] = value; }
            }

            public int transactions_count
            {
                get { return (int)this["transactions_count"]; }
                set { this["transactions_count"] = value; }
            }

            public int deleted_transactions_count
            {
                get { return (int)this["deleted_transactions_count"]; }
                set { this["deleted_transactions_count"] = value; }
            }

            public int cancelled_transactions_count
            {
                get { return (int)this["cancelled_transactions_count"]; }
                set { this["cancelled_transactions_count"] = value; }
            }

            public decimal transactions_percent
            {
                get { return (decimal)this["transactions_percent"]; }
                set { this["transactions_percent"] = value; }
            }

            public int drawer_opens_count
            {
                get { return (int)this["drawer_opens_count"]; }
                set { this["drawer_opens_count"] = value; }
            }

            public decimal drawer_opens_percent
            {
                get { return (decimal)this["drawer_opens_percent"]; }
                set { this["drawer_opens_percent"] = value; }
            }

            public int articles_typed
            {
                get { return (int)this["articles_typed"]; }
                set { this["articles_typed"] = value; }
            }

            public int articles_count
            {
                get { return (int)this["articles_count"]; }
                set { this["articles_count"] = value; }
            }

            public int deleted_articles_count
            {
                get { return (int)this["deleted_articles_count"]; }
                set { this["deleted_articles_count"] = value; }
            }

            public int cancelled_articles_count
            {
                get { return (int)this["cancelled_articles_count"]; }
                set { this["cancelled_articles_count"] = value; }
            }

            public decimal articles_percent
            {
                get { return (decimal)this["articles_percent"]; }
                set { this["articles_percent"] = value; }
            }

            public int negative_articles_count
            {
                get { return (int)this["negative_articles_count"]; }
                set { this["negative_articles_count"] = value; }
            }

            public int offered_articles_count
            {
                get { return (int)this["offered_articles_count"]; }
                set { this["offered_articles_count"] = value; }
            }

            public int discarded_articles_count
            {
                get { return (int)this["discarded_articles_count"]; }
                set { this["discarded_articles_count"] = value; }
            }

            public int articles_sold
            {
                get { return (int)this["articles_sold"]; }
                set { this["articles_sold"] = value; }
            }
        }

        public class operators_activities_dataDataTable : DataTable, System.Collections.IEnumerable
        {
            public operators_activities_dataDataTable() : base("operators_activities_data")
            {
                Columns.Add("operator_id", typeof(int));
                Columns.Add("cancelled_transactions_count", typeof(int));
                Columns.Add("cancelled_articles_count", typeof(int));
                Columns.Add("drawer_opens_count", typeof(int));
            }

            public operators_activities_dataRow this[int index]
            {
                get { return (operators_activities_dataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(operators_activities_dataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new operators_activities_dataRow(builder);
            }
        }

        public class operators_activities_dataRow : DataRow
        {
            internal operators_activities_dataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int operator_id
            {
                get { return (int)this["operator_id"]; }
                set { this["operator_id"] = value; }
            }

            public int cancelled_transactions_count
            {
                get { return (int)this["cancelled_transactions_count"]; }
                set { this["cancelled_transactions_count"] = value; }
            }

            public int cancelled_articles_count
            {
                get { return (int)this["cancelled_articles_count"]; }
                set { this["cancelled_articles_count"] = value; }
            }

            public int drawer_opens_count
            {
                get { return (int)this["drawer_opens_count"]; }
                set { this["drawer_opens_count"] = value; }
            }
        }
    }
}
