using System;
using System.Data;

namespace Report.SuspendedTransactionsByCustomer
{
    /// <summary>
    /// Data of the suspended transactions report: table SuspTransactions, one row per suspended
    /// transaction of a customer, read by the form out of the stored transactions.
    /// </summary>
    public class SuspTransDataSet : DataSet
    {
        public SuspTransDataSet()
        {
            DataSetName = "SuspTransDataSet";
            SuspTransactions = new SuspTransactionsDataTable();
            Tables.Add(SuspTransactions);
        }

        public SuspTransactionsDataTable SuspTransactions { get; private set; }

        public class SuspTransactionsDataTable : DataTable, System.Collections.IEnumerable
        {
            public SuspTransactionsDataTable() : base("SuspTransactions")
            {
                Columns.Add("customer_card_num", typeof(string));
                Columns.Add("customer_code", typeof(string));
                Columns.Add("customer_description", typeof(string));
                Columns.Add("shop_id", typeof(int));
                Columns.Add("shop_code", typeof(string));
                Columns.Add("shop_description", typeof(string));
                Columns.Add("till_id", typeof(int));
                Columns.Add("till_code", typeof(string));
                Columns.Add("till_description", typeof(string));
                Columns.Add("trans_num", typeof(int));
                Columns.Add("trans_date", typeof(DateTime));
                Columns.Add("total_amount", typeof(decimal)).DefaultValue = 0m;
            }

            public SuspTransactionsRow this[int index]
            {
                get { return (SuspTransactionsRow)Rows[index]; }
            }

            public SuspTransactionsRow NewSuspTransactionsRow()
            {
                return (SuspTransactionsRow)NewRow();
            }

            public void AddSuspTransactionsRow(SuspTransactionsRow row)
            {
                Rows.Add(row);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(SuspTransactionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SuspTransactionsRow(builder);
            }
        }

        public class SuspTransactionsRow : DataRow
        {
            internal SuspTransactionsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string customer_card_num
            {
                get { return (string)this["customer_card_num"]; }
                set { this["customer_card_num"] = value; }
            }

            public string customer_code
            {
                get { return (string)this["customer_code"]; }
                set { this["customer_code"] = value; }
            }

            public string customer_description
            {
                get { return (string)this["customer_description"]; }
                set { this["customer_description"] = value; }
            }

            public int shop_id
            {
                get { return (int)this["shop_id"]; }
                set { this["shop_id"] = value; }
            }

            public string shop_code
            {
                get { return (string)this["shop_code"]; }
                set { this["shop_code"] = value; }
            }

            public string shop_description
            {
                get { return (string)this["shop_description"]; }
                set { this["shop_description"] = value; }
            }

            public int till_id
            {
                get { return (int)this["till_id"]; }
                set { this["till_id"] = value; }
            }

            public string till_code
            {
                get { return (string)this["till_code"]; }
                set { this["till_code"] = value; }
            }

            public string till_description
            {
                get { return (string)this["till_description"]; }
                set { this["till_description"] = value; }
            }

            public int trans_num
            {
                get { return (int)this["trans_num"]; }
                set { this["trans_num"] = value; }
            }

            public DateTime trans_date
            {
                get { return (DateTime)this["trans_date"]; }
                set { this["trans_date"] = value; }
            }

            public decimal total_amount
            {
                get { return (decimal)this["total_amount"]; }
                set { this["total_amount"] = value; }
            }
        }
    }
}
