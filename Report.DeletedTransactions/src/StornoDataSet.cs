using System.Data;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// Reversal (storno) transactions: table StornoTransactions, one row per transaction that
    /// reverses another.
    /// </summary>
    public class StornoDataSet : DataSet
    {
        public StornoDataSet()
        {
            DataSetName = "StornoDataSet";
            Tables.Add("StornoTransactions");
        }
    }
}
