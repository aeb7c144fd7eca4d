using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Data of the operators part of the financial overview per profit center: table
    /// operators_data, one row per operator, or per operator and profit activity (key unique_id),
    /// with its amounts by kind.
    /// </summary>
    public class OperatorsDataset : DataSet
    {
        public OperatorsDataset()
        {
            DataSetName = "OperatorsDataset";
            DataTable operators_data = Tables.Add("operators_data");
            operators_data.Columns.Add("operator_id", typeof(long));
            operators_data.Columns.Add("till_id", typeof(long));
            foreach (string column in new[] { "unique_id", "activity_code", "activity_descr", "operator_code", "operator_description", "till_code", "till_description", "shop_code", "depwith_included_sign" })
            {
                operators_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "gross_amount", "tip_amount", "discount_amount", "net_amount", "cash_to_give", "cash_amount", "card_amount", "credit_card_amount", "voucher_amount", "debitor_amount", "digital_amount", "cheque", "cash_prepayment_amount", "other_prepayment_amount", "withdrawal_amount", "deposit_amount", "credit_card_withdrawal", "voucher_withdrawal", "debitor_withdrawal" })
            {
                operators_data.Columns.Add(column, typeof(decimal));
            }
            operators_data.PrimaryKey = new[] { operators_data.Columns["unique_id"] };
        }
    }
}
