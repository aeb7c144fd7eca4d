using System.Data;

namespace Report.CreditCards
{
    /// <summary>
    /// Data of the credit card report: dummy (always one row, so the report prints even without
    /// card payments), credit_card_totals (amount and count per card type) and credit_card_details
    /// (one row per card payment).
    /// </summary>
    public class ReportDataSet : DataSet
    {
        public ReportDataSet()
        {
            DataSetName = "ReportDataSet";
            Tables.Add("dummy");
            Tables.Add("credit_card_totals");
            Tables.Add("credit_card_details");
        }
    }
}
