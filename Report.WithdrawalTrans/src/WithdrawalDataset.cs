using System;
using System.Data;

namespace Report.WithdrawalTrans
{
    /// <summary>
    /// Data of the withdrawal report: Withdrawal_data, one row per withdrawal or deposit
    /// transaction, and withdrawal_trans_item, its lines by payment kind (related by the
    /// transaction id through Withdrawal_data_withdrawal_trans_item); the form fills payment_desc
    /// of each line.
    /// </summary>
    public class WithdrawalDataset : DataSet
    {
        public WithdrawalDataset()
        {
            DataSetName = "WithdrawalDataset";
            Withdrawal_data = new Withdrawal_dataDataTable();
            Tables.Add(Withdrawal_data);
            withdrawal_trans_item = new withdrawal_trans_itemDataTable();
            Tables.Add(withdrawal_trans_item);
            Relations.Add("Withdrawal_data_withdrawal_trans_item", Withdrawal_data.Columns["wdt_trans_id"], withdrawal_trans_item.Columns["withdrawal_transaction_id"], false);
        }

        public Withdrawal_dataDataTable Withdrawal_data { get; private set; }

        public withdrawal_trans_itemDataTable withdrawal_trans_item { get; private set; }

        public class Withdrawal_dataDataTable : DataTable, System.Collections.IEnumerable
        {
            public Withdrawal_dataDataTable() : base("Withdrawal_data")
            {
                Columns.Add("wdt_trans_id", typeof(long));
            }

            public Withdrawal_dataRow this[int index]
            {
                get { return (Withdrawal_dataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(Withdrawal_dataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Withdrawal_dataRow(builder);
            }
        }

        public class Withdrawal_dataRow : DataRow
        {
            internal Withdrawal_dataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long wdt_trans_id
            {
                get { return (long)this["wdt_trans_id"]; }
                set { this["wdt_trans_id"] = value; }
            }
        }

        public class withdrawal_trans_itemDataTable : DataTable, System.Collections.Generic.IEnumerable<withdrawal_trans_itemRow>
        {
            public System.Collections.Generic.IEnumerator<withdrawal_trans_itemRow> GetEnumerator()
            {
                foreach (withdrawal_trans_itemRow row in Rows)
                {
                    yield return row;
                }
            }

            public withdrawal_trans_itemDataTable() : base("withdrawal_trans_item")
            {
                Columns.Add("withdrawal_transaction_id", typeof(long));
                Columns.Add("payment_desc", typeof(string));
                Columns.Add("currency_desc", typeof(string));
                Columns.Add("voucher_desc", typeof(string));
                Columns.Add("credit_card_desc", typeof(string));
            }

            public withdrawal_trans_itemRow this[int index]
            {
                get { return (withdrawal_trans_itemRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(withdrawal_trans_itemRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new withdrawal_trans_itemRow(builder);
            }
        }

        public class withdrawal_trans_itemRow : DataRow
        {
            internal withdrawal_trans_itemRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long withdrawal_transaction_id
            {
                get { return (long)this["withdrawal_transaction_id"]; }
                set { this["withdrawal_transaction_id"] = value; }
            }

            public string payment_desc
            {
                get { return (string)this["payment_desc"]; }
                set { this["payment_desc"] = value; }
            }

            public string currency_desc
            {
                get { return (string)this["currency_desc"]; }
                set { this["currency_desc"] = value; }
            }

            public string voucher_desc
            {
                get { return (string)this["voucher_desc"]; }
                set { this["voucher_desc"] = value; }
            }

            public string credit_card_desc
            {
                get { return (string)this["credit_card_desc"]; }
                set { this["credit_card_desc"] = value; }
            }
        }
    }
}
