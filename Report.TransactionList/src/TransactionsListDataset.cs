using System;
using System.Data;

namespace Report.TransactionList
{
    /// <summary>
    /// Data of the transactions list: TransactionData, one row per transaction, with its articles
    /// (TransArticleData), payments (TransPaymentData) and VAT (TransVatsData) or tax
    /// (TransTaxesData) lines, each related to its transaction by TransactionId through
    /// TransactionData_<table>. The other columns come from the queries of the form.
    /// </summary>
    public class TransactionsListDataset : DataSet
    {
        public TransactionsListDataset()
        {
            DataSetName = "TransactionsListDataset";
            TransactionData = new TransactionDataDataTable();
            Tables.Add(TransactionData);
            TransArticleData = new TransArticleDataDataTable();
            Tables.Add(TransArticleData);
            TransPaymentData = new TransPaymentDataDataTable();
            Tables.Add(TransPaymentData);
            TransVatsData = new TransVatsDataDataTable();
            Tables.Add(TransVatsData);
            TransTaxesData = new TransTaxesDataDataTable();
            Tables.Add(TransTaxesData);
            foreach (DataTable child in new DataTable[] { TransArticleData, TransPaymentData, TransVatsData, TransTaxesData })
            {
                Relations.Add("TransactionData_" + child.TableName, TransactionData.Columns["TransactionId"], child.Columns["TransactionId"], false);
            }
        }

        public TransactionDataDataTable TransactionData { get; private set; }

        public TransArticleDataDataTable TransArticleData { get; private set; }

        public TransPaymentDataDataTable TransPaymentData { get; private set; }

        public TransVatsDataDataTable TransVatsData { get; private set; }

        public TransTaxesDataDataTable TransTaxesData { get; private set; }

        public class TransactionDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransactionDataDataTable() : base("TransactionData")
            {
                Columns.Add("TransactionId", typeof(long));
                Columns.Add("SplitNum", typeof(int));
                Columns.Add("IsDeleted", typeof(bool));
            }

            public TransactionDataRow this[int index]
            {
                get { return (TransactionDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransactionDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransactionDataRow(builder);
            }
        }

        public class TransactionDataRow : DataRow
        {
            internal TransactionDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long TransactionId
            {
                get { return (long)this["TransactionId"]; }
                set { this["TransactionId"] = value; }
            }

            public int SplitNum
            {
                get { return (int)this["SplitNum"]; }
                set { this["SplitNum"] = value; }
            }

            public bool IsDeleted
            {
                get { return (bool)this["IsDeleted"]; }
                set { this["IsDeleted"] = value; }
            }
        }

        public class TransArticleDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransArticleDataDataTable() : base("TransArticleData")
            {
                Columns.Add("TransactionId", typeof(long));
                Columns.Add("Amount", typeof(decimal));
                Columns.Add("IsDeleted", typeof(bool));
                Columns.Add("CausalType", typeof(string));
            }

            public TransArticleDataRow this[int index]
            {
                get { return (TransArticleDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransArticleDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransArticleDataRow(builder);
            }
        }

        public class TransArticleDataRow : DataRow
        {
            internal TransArticleDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The transaction of this article; null when it was not loaded.</summary>
            public TransactionDataRow TransactionDataRow
            {
                get { return (TransactionDataRow)GetParentRow("TransactionData_TransArticleData"); }
            }

            public long TransactionId
            {
                get { return (long)this["TransactionId"]; }
                set { this["TransactionId"] = value; }
            }

            public decimal Amount
            {
                get { return (decimal)this["Amount"]; }
                set { this["Amount"] = value; }
            }

            public bool IsDeleted
            {
                get { return (bool)this["IsDeleted"]; }
                set { this["IsDeleted"] = value; }
            }

            public string CausalType
            {
                get { return IsNull("CausalType") ? null : (string)this["CausalType"]; }
                set { this["CausalType"] = value; }
            }
        }

        public class TransPaymentDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransPaymentDataDataTable() : base("TransPaymentData")
            {
                Columns.Add("TransactionId", typeof(long));
            }

            public TransPaymentDataRow this[int index]
            {
                get { return (TransPaymentDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransPaymentDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransPaymentDataRow(builder);
            }
        }

        public class TransPaymentDataRow : DataRow
        {
            internal TransPaymentDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long TransactionId
            {
                get { return (long)this["TransactionId"]; }
                set { this["TransactionId"] = value; }
            }
        }

        public class TransVatsDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransVatsDataDataTable() : base("TransVatsData")
            {
                Columns.Add("TransactionId", typeof(long));
                Columns.Add("VatAmount", typeof(decimal));
                Columns.Add("NetAmount", typeof(decimal));
            }

            public TransVatsDataRow this[int index]
            {
                get { return (TransVatsDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransVatsDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransVatsDataRow(builder);
            }
        }

        public class TransVatsDataRow : DataRow
        {
            internal TransVatsDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long TransactionId
            {
                get { return (long)this["TransactionId"]; }
                set { this["TransactionId"] = value; }
            }

            public decimal VatAmount
            {
                get { return (decimal)this["VatAmount"]; }
                set { this["VatAmount"] = value; }
            }

            public decimal NetAmount
            {
                get { return (decimal)this["NetAmount"]; }
                set { this["NetAmount"] = value; }
            }
        }

        public class TransTaxesDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public TransTaxesDataDataTable() : base("TransTaxesData")
            {
                Columns.Add("TransactionId", typeof(long));
            }

            public TransTaxesDataRow this[int index]
            {
                get { return (TransTaxesDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(TransTaxesDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TransTaxesDataRow(builder);
            }
        }

        public class TransTaxesDataRow : DataRow
        {
            internal TransTaxesDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long TransactionId
            {
                get { return (long)this["TransactionId"]; }
                set { this["TransactionId"] = value; }
            }
        }
    }
}
