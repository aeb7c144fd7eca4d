using System;
using System.Data;

namespace Report.SimpleList
{
    /// <summary>
    /// Data of the articles list: articles_data, one row per article with its groups, VATs, unit
    /// and price, and barcodes_data, the barcodes of the articles; the form joins each article's
    /// barcodes into its barcode column.
    /// </summary>
    public class ArticlesDataSet : DataSet
    {
        public ArticlesDataSet()
        {
            DataSetName = "ArticlesDataSet";
            Articles_Data = new Articles_DataDataTable();
            Tables.Add(Articles_Data);
            Barcodes_Data = new Barcodes_DataDataTable();
            Tables.Add(Barcodes_Data);
        }

        public Articles_DataDataTable Articles_Data { get; private set; }

        public Barcodes_DataDataTable Barcodes_Data { get; private set; }

        public class Articles_DataDataTable : DataTable, System.Collections.Generic.IEnumerable<Articles_DataRow>
        {
            public System.Collections.Generic.IEnumerator<Articles_DataRow> GetEnumerator()
            {
                foreach (Articles_DataRow row in Rows)
                {
                    yield return row;
                }
            }

            public Articles_DataDataTable() : base("articles_data")
            {
                Columns.Add("barcode", typeof(string));
            }

            public Articles_DataRow this[int index]
            {
                get { return (Articles_DataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(Articles_DataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Articles_DataRow(builder);
            }
        }

        public class Articles_DataRow : DataRow
        {
            internal Articles_DataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string barcode
            {
                get { return (string)this["barcode"]; }
                set { this["barcode"] = value; }
            }
        }

        public class Barcodes_DataDataTable : DataTable, System.Collections.Generic.IEnumerable<Barcodes_DataRow>
        {
            public System.Collections.Generic.IEnumerator<Barcodes_DataRow> GetEnumerator()
            {
                foreach (Barcodes_DataRow row in Rows)
                {
                    yield return row;
                }
            }

            public Barcodes_DataDataTable() : base("barcodes_data")
            {
            }

            public Barcodes_DataRow this[int index]
            {
                get { return (Barcodes_DataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(Barcodes_DataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new Barcodes_DataRow(builder);
            }
        }

        public class Barcodes_DataRow : DataRow
        {
            internal Barcodes_DataRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }
}
