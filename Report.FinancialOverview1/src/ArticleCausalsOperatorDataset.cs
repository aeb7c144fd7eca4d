using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the offered and discarded articles per operator: table op_artcausals_data, one row
    /// per operator with quantities and amounts offered and discarded.
    /// </summary>
    public class ArticleCausalsOperatorDataset : DataSet
    {
        public ArticleCausalsOperatorDataset()
        {
            DataSetName = "ArticleCausalsOperatorDataset";
            DataTable op_artcausals_data = Tables.Add("op_artcausals_data");
            op_artcausals_data.Columns.Add("operator_id", typeof(long));
            foreach (string column in new[] { "operator_code", "operator_description", "shop_code" })
            {
                op_artcausals_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "offer_quantity", "offer_amount", "discard_quantity", "discard_amount" })
            {
                op_artcausals_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
