using System;
using System.Data;

namespace Report.DailyTurnover
{
    /// <summary>
    /// Data of the daily turnover report: table Transactions, one row per shop and bookkeeping
    /// day with the number of transactions, their total and their average. The form adds
    /// zero rows for the days a shop has no sales and fills WeekDay.
    /// </summary>
    public class DailyTurnoverDataSet : DataSet
    {
        public DailyTurnoverDataSet()
        {
            DataSetName = "DailyTurnoverDataSet";
            Transactions = new TransactionsDataTable();
            Tables.Add(Transactions);
        }

        public TransactionsDataTable Transactions { get; private set; }

        public class TransactionsDataTable : DataTable
        {
            public TransactionsDataTable() : base("Transactions")
            {
                ShopCodeColumn = Columns.Add("ShopCode", typeof(string));
                Columns.Add("ShopDescription", typeof(string));
                BookkeepingDateColumn = Columns.Add("BookkeepingDate", typeof(DateTime));
                Columns.Add("WeekDay", typeof(string));
                Columns.Add("TransactionCount", typeof(long));
                Columns.Add("TotalAmount", typeof(decimal));
                Columns.Add("AverageAmount", typeof(decimal));
            }

            public DataColumn ShopCodeColumn { get; private set; }

            public DataColumn BookkeepingDateColumn { get; private set; }

            public int Count
            {
                get { return Rows.Count; }
            }

            public TransactionsRow NewTransactionsRow()
            {
                return (TransactionsRow)NewRow();
            }

            public TransactionsRow AddTransactionsRow(string shopCode, string shopDescription, DateTime bookkeepingDate, string weekDay, long transactionCount, decimal totalAmount, decimal averageAmount)
            {
                TransactionsRow row = NewTransactionsRow();
                row.ItemArray = new object[] { shopCode, shopDescription, bookkeepingDate, weekDay, transactionCount, totalAmount, averageAmount };
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(TransactionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransactionsRow(builder);
            }
        }

        public class TransactionsRow : DataRow
        {
            internal TransactionsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string ShopCode
            {
                get { return (string)this["ShopCode"]; }
                set { this["ShopCode"] = value; }
            }

            public string ShopDescription
            {
                get { return (string)this["ShopDescription"]; }
                set { this["ShopDescription"] = value; }
            }

            public DateTime BookkeepingDate
            {
                get { return (DateTime)this["BookkeepingDate"]; }
                set { this["BookkeepingDate"] = value; }
            }

            public string WeekDay
            {
                get { return (string)this["WeekDay"]; }
                set { this["WeekDay"] = value; }
            }

            public long TransactionCount
            {
                get { return (long)this["TransactionCount"]; }
                set { this["TransactionCount"] = value; }
            }

            public decimal TotalAmount
            {
                get { return (decimal)this["TotalAmount"]; }
                set { this["TotalAmount"] = value; }
            }

            public decimal AverageAmount
            {
                get { return (decimal)this["AverageAmount"]; }
                set { this["AverageAmount"] = value; }
            }
        }
    }
}
