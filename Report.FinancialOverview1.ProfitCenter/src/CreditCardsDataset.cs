using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Data of the credit cards part of the financial overview per profit center: table
    /// creditcard_data, one row per credit card with transactions and amount.
    /// </summary>
    public class CreditCardsDataset : DataSet
    {
        public CreditCardsDataset()
        {
            DataSetName = "CreditCardsDataset";
            DataTable creditcard_data = Tables.Add("creditcard_data");
            foreach (string column in new[] { "creditcard_code", "creditcard_description" })
            {
                creditcard_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_transactions", "sum_amounts" })
            {
                creditcard_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
