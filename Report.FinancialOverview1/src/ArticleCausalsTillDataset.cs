using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the offered and discarded articles per till: table till_artcausals_data, one row per
    /// till with quantities and amounts offered and discarded.
    /// </summary>
    public class ArticleCausalsTillDataset : DataSet
    {
        public ArticleCausalsTillDataset()
        {
            DataSetName = "ArticleCausalsTillDataset";
            DataTable till_artcausals_data = Tables.Add("till_artcausals_data");
            till_artcausals_data.Columns.Add("till_id", typeof(long));
            foreach (string column in new[] { "till_code", "till_description", "shop_code" })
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
