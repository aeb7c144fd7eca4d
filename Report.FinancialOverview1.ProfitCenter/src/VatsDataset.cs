using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Data of the VAT part of the financial overview per profit center: table vats_data, one row
    /// per VAT rate with gross, net and VAT amounts.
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
            foreach (string column in new[] { "vat_percent", "gross_amount", "net_amount", "vat_amount" })
            {
                vats_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
