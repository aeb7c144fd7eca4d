using System;
using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the VAT part of the financial overview: vats_data, one row per VAT rate, and
    /// vats_data_bydate, the same per bookkeeping day (the detailed VAT report), with the gross,
    /// net and VAT amounts sold, offered and discarded.
    /// </summary>
    public class VatsDataset : DataSet
    {
        public VatsDataset()
        {
            DataSetName = "VatsDataset";
            DataTable vats_data = Tables.Add("vats_data");
            foreach (string column in new[] { "vat_code", "vat_description", "vat_table" })
            {
                vats_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "vat_percent", "gross_amount", "net_amount", "vat_amount", "gross_amount_offered", "net_amount_offered", "vat_amount_offered", "gross_amount_discarded", "net_amount_discarded", "vat_amount_discarded" })
            {
                vats_data.Columns.Add(column, typeof(decimal));
            }
            DataTable vats_data_bydate = Tables.Add("vats_data_bydate");
            vats_data_bydate.Columns.Add("bookkeeping_date", typeof(DateTime));
            foreach (string column in new[] { "vat_code", "vat_description", "vat_table" })
            {
                vats_data_bydate.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "vat_percent", "gross_amount", "net_amount", "vat_amount", "gross_amount_offered", "net_amount_offered", "vat_amount_offered", "gross_amount_discarded", "net_amount_discarded", "vat_amount_discarded" })
            {
                vats_data_bydate.Columns.Add(column, typeof(decimal));
            }
        }

        public DataTable vats_data
        {
            get { return Tables["vats_data"]; }
        }

        public DataTable vats_data_bydate
        {
            get { return Tables["vats_data_bydate"]; }
        }
    }
}
