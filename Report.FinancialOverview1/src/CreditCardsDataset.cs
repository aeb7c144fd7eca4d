using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the credit cards part of the financial overview: table creditcard_data, one row per
    /// credit card with transactions, amount, commission percent, commission and net amount.
    /// </summary>
    public class CreditCardsDataset : DataSet
    {
        public CreditCardsDataset()
        {
            DataSetName = "CreditCardsDataset";
            DataTable creditcard_data = Tables.Add("creditcard_data");
            foreach (string column in new[] { "creditcard_code", "creditcard_description", "placeholders" })
            {
                creditcard_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_transactions", "sum_amounts", "creditcard_commission_percent", "creditcard_commission", "creditcard_net_amount" })
            {
                creditcard_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
