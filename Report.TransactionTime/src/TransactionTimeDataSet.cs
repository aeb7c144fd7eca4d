using System;
using System.Data;

namespace Report.TransactionTime
{
    /// <summary>
    /// Data of the transaction time report: Transaction, one row per time slot with transactions,
    /// articles and turnover (the form adds the slot description and the share of the turnover),
    /// and TransGuests, the guests per time slot, which each Transaction row shows through
    /// TransGuests_Transaction.
    /// </summary>
    public class TransactionTimeDataSet : DataSet
    {
        public TransactionTimeDataSet()
        {
            DataSetName = "TransactionTimeDataSet";
            Transaction = new TransactionDataTable();
            Tables.Add(Transaction);
            TransGuests = new TransGuestsDataTable();
            Tables.Add(TransGuests);
            Relations.Add("TransGuests_Transaction", TransGuests.Columns["TimeSlot"], Transaction.Columns["TimeSlot"], false);
            Transaction.Columns.Add("Guests", typeof(decimal), "Parent(TransGuests_Transaction).Guests");
        }

        public TransactionDataTable Transaction { get; private set; }

        public TransGuestsDataTable TransGuests { get; private set; }

        public class TransactionDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransactionDataTable() : base("Transaction")
            {
                Columns.Add("TimeSlot", typeof(int));
                Columns.Add("NumTrans", typeof(long));
                Columns.Add("SoldArticles", typeof(decimal));
                Columns.Add("TotalAmount", typeof(decimal));
                Columns.Add("SlotDescription", typeof(string));
                Columns.Add("WeightPercent", typeof(decimal));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public TransactionRow this[int index]
            {
                get { return (TransactionRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransactionRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransactionRow(builder);
            }
        }

        public class TransactionRow : DataRow
        {
            internal TransactionRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int TimeSlot
            {
                get { return (int)this["TimeSlot"]; }
                set { this["TimeSlot"] = value; }
            }

            public long NumTrans
            {
                get { return (long)this["NumTrans"]; }
                set { this["NumTrans"] = value; }
            }

            public decimal SoldArticles
            {
                get { return (decimal)this["SoldArticles"]; }
                set { this["SoldArticles"] = value; }
            }

            public decimal TotalAmount
            {
                get { return (decimal)this["TotalAmount"]; }
                set { this["TotalAmount"] = value; }
            }

            public string SlotDescription
            {
                get { return (string)this["SlotDescription"]; }
                set { this["SlotDescription"] = value; }
            }

            public decimal WeightPercent
            {
                get { return (decimal)this["WeightPercent"]; }
                set { this["WeightPercent"] = value; }
            }
        }

        public class TransGuestsDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransGuestsDataTable() : base("TransGuests")
            {
                Columns.Add("TimeSlot", typeof(int));
                Columns.Add("Guests", typeof(decimal));
            }

            public TransGuestsRow this[int index]
            {
                get { return (TransGuestsRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransGuestsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransGuestsRow(builder);
            }
        }

        public class TransGuestsRow : DataRow
        {
            internal TransGuestsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int TimeSlot
            {
                get { return (int)this["TimeSlot"]; }
                set { this["TimeSlot"] = value; }
            }

            public decimal Guests
            {
                get { return (decimal)this["Guests"]; }
                set { this["Guests"] = value; }
            }
        }
    }
}
