using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the operators part of the financial overview: table operators_data, one row per
    /// operator (key operator_id, so the base, payments, articles and withdrawal queries fill the
    /// same row) with its amounts by kind.
    /// </summary>
    public class OperatorsDataset : DataSet
    {
        public OperatorsDataset()
        {
            DataSetName = "OperatorsDataset";
            DataTable operators_data = Tables.Add("operators_data");
            operators_data.Columns.Add("operator_id", typeof(long));
            foreach (string column in new[] { "operator_code", "operator_description", "depwith_included_sign" })
            {
                operators_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "gross_amount", "tip_amount", "discount_amount", "net_amount", "cash_to_give", "cash_amount", "card_amount", "credit_card_amount", "voucher_amount", "debitor_amount", "digital_amount", "cheque", "cash_prepayment_amount", "other_prepayment_amount", "withdrawal_amount", "deposit_amount", "credit_card_withdrawal", "voucher_withdrawal", "debitor_withdrawal" })
            {
                operators_data.Columns.Add(column, typeof(decimal));
            }
            operators_data.PrimaryKey = new[] { operators_data.Columns["operator_id"] };
        }
    }
}
