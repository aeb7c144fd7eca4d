using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Offered and discarded articles per till: table till_artcausals_data.
    /// </summary>
    public class ArticleCausalsTillDataset : DataSet
    {
        public ArticleCausalsTillDataset()
        {
            DataSetName = "ArticleCausalsTillDataset";
            DataTable till_artcausals_data = Tables.Add("till_artcausals_data");
            till_artcausals_data.Columns.Add("till_id", typeof(long));
            foreach (string column in new[] { "shop_code", "till_code", "till_description" })
            {
                till_artcausals_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "offer_quantity", "offer_amount", "discard_quantity", "discard_amount" })
            {
                till_artcausals_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
