using System;
using System.Data;

namespace Report.MoneyOnTheFly
{
    /// <summary>
    /// Data of the money report: saldo_on_card (balances stored on the cards), saldo_on_db
    /// (balances kept in the database), web_payments (payments made on the web per card, not yet on
    /// the card) and money_on_the_fly, the rows the report prints, merged by the form from the
    /// other three.
    /// </summary>
    public class MoneyOnTheFlyDataset : DataSet
    {
        public MoneyOnTheFlyDataset()
        {
            DataSetName = "MoneyOnTheFlyDataset";
            saldo_on_card = new saldo_on_cardDataTable();
            Tables.Add(saldo_on_card);
            saldo_on_db = new saldo_on_dbDataTable();
            Tables.Add(saldo_on_db);
            web_payments = new web_paymentsDataTable();
            Tables.Add(web_payments);
            money_on_the_fly = new money_on_the_flyDataTable();
            Tables.Add(money_on_the_fly);
        }

        public saldo_on_cardDataTable saldo_on_card { get; private set; }

        public saldo_on_dbDataTable saldo_on_db { get; private set; }

        public web_paymentsDataTable web_payments { get; private set; }

        public money_on_the_flyDataTable money_on_the_fly { get; private set; }

        public class saldo_on_cardDataTable : DataTable, System.Collections.IEnumerable
        {
            public saldo_on_cardDataTable() : base("saldo_on_card")
            {
                Columns.Add("code", typeof(string));
                Columns.Add("description", typeof(string));
                Columns.Add("cash_balance", typeof(decimal));
                Columns.Add("voucher_balance", typeof(decimal));
                Columns.Add("bonus_balance", typeof(decimal));
                Columns.Add("card_num", typeof(string));
                Columns.Add("company", typeof(string));
                Columns.Add("balance_type", typeof(string));
            }

            public saldo_on_cardRow this[int index]
            {
                get { return (saldo_on_cardRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(saldo_on_cardRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new saldo_on_cardRow(builder);
            }
        }

        public class saldo_on_cardRow : DataRow
        {
            internal saldo_on_cardRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string code
            {
                get { return (string)this["code"]; }
                set { this["code"] = value; }
            }

            public bool IscodeNull()
            {
                return IsNull("code");
            }

            public string description
            {
                get { return (string)this["description"]; }
                set { this["description"] = value; }
            }

            public bool IsdescriptionNull()
            {
                return IsNull("description");
            }

            public decimal cash_balance
            {
                get { return (decimal)this["cash_balance"]; }
                set { this["cash_balance"] = value; }
            }

            public bool Iscash_balanceNull()
            {
                return IsNull("cash_balance");
            }

            public decimal voucher_balance
            {
                get { return (decimal)this["voucher_balance"]; }
                set { this["voucher_balance"] = value; }
            }

            public bool Isvoucher_balanceNull()
            {
                return IsNull("voucher_balance");
            }

            public decimal bonus_balance
            {
                get { return (decimal)this["bonus_balance"]; }
                set { this["bonus_balance"] = value; }
            }

            public bool Isbonus_balanceNull()
            {
                return IsNull("bonus_balance");
            }

            public string card_num
            {
                get { return (string)this["card_num"]; }
                set { this["card_num"] = value; }
            }

            public bool Iscard_numNull()
            {
                return IsNull("card_num");
            }

            public string company
            {
                get { return (string)this["company"]; }
                set { this["company"] = value; }
            }

            public bool IscompanyNull()
            {
                return IsNull("company");
            }

            public string balance_type
            {
                get { return (string)this["balance_type"]; }
                set { this["balance_type"] = value; }
            }

            public bool Isbalance_typeNull()
            {
                return IsNull("balance_type");
            }
        }

        public class saldo_on_dbDataTable : DataTable, System.Collections.IEnumerable
        {
            public saldo_on_dbDataTable() : base("saldo_on_db")
            {
                Columns.Add("code", typeof(string));
                Columns.Add("description", typeof(string));
                Columns.Add("cash_balance", typeof(decimal));
                Columns.Add("voucher_balance", typeof(decimal));
                Columns.Add("bonus_balance", typeof(decimal));
                Columns.Add("card_num", typeof(string));
                Columns.Add("company", typeof(string));
                Columns.Add("balance_type", typeof(string));
            }

            public saldo_on_dbRow this[int index]
            {
                get { return (saldo_on_dbRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(saldo_on_dbRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new saldo_on_dbRow(builder);
            }
        }

        public class saldo_on_dbRow : DataRow
        {
            internal saldo_on_dbRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string code
            {
                get { return (string)this["code"]; }
                set { this["code"] = value; }
            }

            public bool IscodeNull()
            {
                return IsNull("code");
            }

            public string description
            {
                get { return (string)this["description"]; }
                set { this["description"] = value; }
            }

            public bool IsdescriptionNull()
            {
                return IsNull("description");
            }

            public decimal cash_balance
            {
                get { return (decimal)this["cash_balance"]; }
                set { this["cash_balance"] = value; }
            }

            public bool Iscash_balanceNull()
            {
                return IsNull("cash_balance");
            }

            public decimal voucher_balance
            {
                get { return (decimal)this["voucher_balance"]; }
                set { this["voucher_balance"] = value; }
            }

            public bool Isvoucher_balanceNull()
            {
                return IsNull("voucher_balance");
            }

            public decimal bonus_balance
            {
                get { return (decimal)this["bonus_balance"]; }
                set { this["bonus_balance"] = value; }
            }

            public bool Isbonus_balanceNull()
            {
                return IsNull("bonus_balance");
            }

            public string card_num
            {
                get { return (string)this["card_num"]; }
                set { this["card_num"] = value; }
            }

            public bool Iscard_numNull()
            {
                return IsNull("card_num");
            }

            public string company
            {
                get { return (string)this["company"]; }
                set { this["company"] = value; }
            }

            public bool IscompanyNull()
            {
                return IsNull("company");
            }

            public string balance_type
            {
                get { return (string)this["balance_type"]; }
                set { this["balance_type"] = value; }
            }

            public bool Isbalance_typeNull()
            {
                return IsNull("balance_type");
            }
        }

        public class web_paymentsDataTable : DataTable, System.Collections.IEnumerable
        {
            public web_paymentsDataTable() : base("web_payments")
            {
                Columns.Add("card_num", typeof(string));
                Columns.Add("amount", typeof(decimal));
                Columns.Add("bonus_amount", typeof(decimal));
            }

            public web_paymentsRow this[int index]
            {
                get { return (web_paymentsRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(web_paymentsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new web_paymentsRow(builder);
            }
        }

        public class web_paymentsRow : DataRow
        {
            internal web_paymentsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string card_num
            {
                get { return (string)this["card_num"]; }
                set { this["card_num"] = value; }
            }

            public decimal amount
            {
                get { return (decimal)this["amount"]; }
                set { this["amount"] = value; }
            }

            public decimal bonus_amount
            {
                get { return (decimal)this["bonus_amount"]; }
                set { this["bonus_amount"] = value; }
            }
        }

        public class money_on_the_flyDataTable : DataTable, System.Collections.IEnumerable
        {
            public money_on_the_flyDataTable() : base("money_on_the_fly")
            {
                Columns.Add("code", typeof(string));
                Columns.Add("description", typeof(string));
                Columns.Add("cash_balance", typeof(decimal)).DefaultValue = 0m;
                Columns.Add("voucher_balance", typeof(decimal)).DefaultValue = 0m;
                Columns.Add("bonus_balance", typeof(decimal)).DefaultValue = 0m;
                Columns.Add("card_num", typeof(string));
                Columns.Add("company", typeof(string));
                Columns.Add("balance_type", typeof(string));
            }

            public money_on_the_flyRow this[int index]
            {
                get { return (money_on_the_flyRow)Rows[index]; }
            }

            public money_on_the_flyRow Newmoney_on_the_flyRow()
            {
                return (money_on_the_flyRow)NewRow();
            }

            public void Addmoney_on_the_flyRow(money_on_the_flyRow row)
            {
                Rows.Add(row);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(money_on_the_flyRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new money_on_the_flyRow(builder);
            }
        }

        public class money_on_the_flyRow : DataRow
        {
            internal money_on_the_flyRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string code
            {
                get { return (string)this["code"]; }
                set { this["code"] = value; }
            }

            public string description
            {
                get { return (string)this["description"]; }
                set { this["description"] = value; }
            }

            public decimal cash_balance
            {
                get { return (decimal)this["cash_balance"]; }
                set { this["cash_balance"] = value; }
            }

            public decimal voucher_balance
            {
                get { return (decimal)this["voucher_balance"]; }
                set { this["voucher_balance"] = value; }
            }

            public decimal bonus_balance
            {
                get { return (decimal)this["bonus_balance"]; }
                set { this["bonus_balance"] = value; }
            }

            public string card_num
            {
                get { return (string)this["card_num"]; }
                set { this["card_num"] = value; }
            }

            public string company
            {
                get { return (string)this["company"]; }
                set { this["company"] = value; }
            }

            public string balance_type
            {
                get { return (string)this["balance_type"]; }
                set { this["balance_type"] = value; }
            }
        }
    }
}
