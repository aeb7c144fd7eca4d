using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the groups part of the financial overview: table groups_data, one row per article
    /// group and VAT with quantity, gross, discount, taxable and VAT amounts and the percentages
    /// the form works out.
    /// </summary>
    public class GroupsDataset : DataSet
    {
        public GroupsDataset()
        {
            DataSetName = "GroupsDataset";
            DataTable groups_data = Tables.Add("groups_data");
            foreach (string column in new[] { "group_code", "group_description", "vat_code", "vat_table" })
            {
                groups_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "sum_quantity", "gross_amount", "discount", "discount_percent", "gross_discount_percent", "group_percent", "taxable_amount", "vat_amount", "vat_percent", "decimals" })
            {
                groups_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
