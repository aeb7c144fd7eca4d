using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the digital payments part of the financial overview: table digital_data, one row per
    /// digital payment definition with transactions and amount.
    /// </summary>
    public class DigitalDefinitionsDataset : DataSet
    {
        public DigitalDefinitionsDataset()
        {
            DataSetName = "DigitalDefinitionsDataset";
            DataTable digital_data = Tables.Add("digital_data");
            foreach (string column in new[] { "digital_code", "digital_description" })
            {
                digital_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_transactions", "sum_amounts" })
            {
                digital_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
