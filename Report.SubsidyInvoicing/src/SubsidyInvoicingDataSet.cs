using System;
using System.Data;

namespace Report.SubsidyInvoicing
{
    /// <summary>
    /// Data of the subsidy invoicing report: SubsidyDataTable, one row per customer card, shop and
    /// subsidy with passages and amounts, and DetailsDataTable, the transactions behind each row
    /// (same datakey), from which the form takes the scalable figures.
    /// </summary>
    public class SubsidyInvoicingDataSet : DataSet
    {
        public SubsidyInvoicingDataSet()
        {
            DataSetName = "SubsidyInvoicingDataSet";
            SubsidyDataTable = new SubsidyDataTableDataTable();
            Tables.Add(SubsidyDataTable);
            DetailsDataTable = new DetailsDataTableDataTable();
            Tables.Add(DetailsDataTable);
            // The transactions of a card, shop and subsidy row share its datakey; no constraint,
            // a datakey may repeat in the summary and details may have no summary row.
            Relations.Add(DetailsRelation, SubsidyDataTable.Columns["datakey"], DetailsDataTable.Columns["datakey"], false);
        }

        /// <summary>Relation from SubsidyDataTable to DetailsDataTable on datakey, the member of the report's detail band.</summary>
        public const string DetailsRelation = "SubsidyDataTable_DetailsDataTable";

        public SubsidyDataTableDataTable SubsidyDataTable { get; private set; }

        public DetailsDataTableDataTable DetailsDataTable { get; private set; }

        public class SubsidyDataTableDataTable : DataTable, System.Collections.IEnumerable
        {
            public SubsidyDataTableDataTable() : base("SubsidyDataTable")
            {
                Columns.Add("card_num", typeof(string));
                Columns.Add("company", typeof(string));
                Columns.Add("cc", typeof(string));
                Columns.Add("shop", typeof(string));
                Columns.Add("passages", typeof(decimal));
                Columns.Add("amount", typeof(decimal));
                Columns.Add("subsidy_discount", typeof(decimal));
                Columns.Add("subsidy", typeof(string));
                Columns.Add("scaling_period", typeof(string));
                Columns.Add("datakey", typeof(string));
                Columns.Add("scalable_passages", typeof(decimal));
                Columns.Add("scalable_amount", typeof(decimal));
            }

            public SubsidyDataTableRow this[int index]
            {
                get { return (SubsidyDataTableRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(SubsidyDataTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SubsidyDataTableRow(builder);
            }
        }

        public class SubsidyDataTableRow : DataRow
        {
            internal SubsidyDataTableRow(DataRowBuilder builder) : base(builder)
            {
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

            public string cc
            {
                get { return (string)this["cc"]; }
                set { this["cc"] = value; }
            }

            public bool IsccNull()
            {
                return IsNull("cc");
            }

            public string shop
            {
                get { return (string)this["shop"]; }
                set { this["shop"] = value; }
            }

            public bool IsshopNull()
            {
                return IsNull("shop");
            }

            public decimal passages
            {
                get { return (decimal)this["passages"]; }
                set { this["passages"] = value; }
            }

            public bool IspassagesNull()
            {
                return IsNull("passages");
            }

            public decimal amount
            {
                get { return (decimal)this["amount"]; }
                set { this["amount"] = value; }
            }

            public bool IsamountNull()
            {
                return IsNull("amount");
            }

            public decimal subsidy_discount
            {
                get { return (decimal)this["subsidy_discount"]; }
                set { this["subsidy_discount"] = value; }
            }

            public bool Issubsidy_discountNull()
            {
                return IsNull("subsidy_discount");
            }

            public string subsidy
            {
                get { return (string)this["subsidy"]; }
                set { this["subsidy"] = value; }
            }

            public bool IssubsidyNull()
            {
                return IsNull("subsidy");
            }

            public string scaling_period
            {
                get { return (string)this["scaling_period"]; }
                set { this["scaling_period"] = value; }
            }

            public bool Isscaling_periodNull()
            {
                return IsNull("scaling_period");
            }

            public string datakey
            {
                get { return (string)this["datakey"]; }
                set { this["datakey"] = value; }
            }

            public bool IsdatakeyNull()
            {
                return IsNull("datakey");
            }

            public decimal scalable_passages
            {
                get { return (decimal)this["scalable_passages"]; }
                set { this["scalable_passages"] = value; }
            }

            public bool Isscalable_passagesNull()
            {
                return IsNull("scalable_passages");
            }

            public decimal scalable_amount
            {
                get { return (decimal)this["scalable_amount"]; }
                set { this["scalable_amount"] = value; }
            }

            public bool Isscalable_amountNull()
            {
                return IsNull("scalable_amount");
            }
        }

        public class DetailsDataTableDataTable : DataTable, System.Collections.IEnumerable
        {
            public DetailsDataTableDataTable() : base("DetailsDataTable")
            {
                Columns.Add("datakey", typeof(string));
                Columns.Add("transaction_date", typeof(DateTime));
                Columns.Add("passages", typeof(string));
                Columns.Add("till", typeof(string));
                Columns.Add("amount", typeof(decimal));
                Columns.Add("subsidy_discount", typeof(decimal));
                Columns.Add("trans_num", typeof(long));
                Columns.Add("scaled_amount", typeof(decimal));
                Columns.Add("scalable_amount", typeof(decimal));
                Columns.Add("scaled_passages", typeof(decimal));
                Columns.Add("scalable_passages", typeof(decimal));
            }

            public DetailsDataTableRow this[int index]
            {
                get { return (DetailsDataTableRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(DetailsDataTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DetailsDataTableRow(builder);
            }
        }

        public class DetailsDataTableRow : DataRow
        {
            internal DetailsDataTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string datakey
            {
                get { return (string)this["datakey"]; }
                set { this["datakey"] = value; }
            }

            public bool IsdatakeyNull()
            {
                return IsNull("datakey");
            }

            public DateTime transaction_date
            {
                get { return (DateTime)this["transaction_date"]; }
                set { this["transaction_date"] = value; }
            }

            public bool Istransaction_dateNull()
            {
                return IsNull("transaction_date");
            }

            public string passages
            {
                get { return (string)this["passages"]; }
                set { this["passages"] = value; }
            }

            public bool IspassagesNull()
            {
                return IsNull("passages");
            }

            public string till
            {
                get { return (string)this["till"]; }
                set { this["till"] = value; }
            }

            public bool IstillNull()
            {
                return IsNull("till");
            }

            public decimal amount
            {
                get { return (decimal)this["amount"]; }
                set { this["amount"] = value; }
            }

            public bool IsamountNull()
            {
                return IsNull("amount");
            }

            public decimal subsidy_discount
            {
                get { return (decimal)this["subsidy_discount"]; }
                set { this["subsidy_discount"] = value; }
            }

            public bool Issubsidy_discountNull()
            {
                return IsNull("subsidy_discount");
            }

            public long trans_num
            {
                get { return (long)this["trans_num"]; }
                set { this["trans_num"] = value; }
            }

            public bool Istrans_numNull()
            {
                return IsNull("trans_num");
            }

            public decimal scaled_amount
            {
                get { return (decimal)this["scaled_amount"]; }
                set { this["scaled_amount"] = value; }
            }

            public bool Isscaled_amountNull()
            {
                return IsNull("scaled_amount");
            }

            public decimal scalable_amount
            {
                get { return (decimal)this["scalable_amount"]; }
                set { this["scalable_amount"] = value; }
            }

            public bool Isscalable_amountNull()
            {
                return IsNull("scalable_amount");
            }

            public decimal scaled_passages
            {
                get { return (decimal)this["scaled_passages"]; }
                set { this["scaled_passages"] = value; }
            }

            public bool Isscaled_passagesNull()
            {
                return IsNull("scaled_passages");
            }

            public decimal scalable_passages
            {
                get { return (decimal)this["scalable_passages"]; }
                set { this["scalable_passages"] = value; }
            }

            public bool Isscalable_passagesNull()
            {
                return IsNull("scalable_passages");
            }
        }
    }
}
