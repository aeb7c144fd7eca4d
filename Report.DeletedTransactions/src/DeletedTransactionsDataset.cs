using System.Data;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// The deleted transactions: table DeletedTransactions, one row per deleted transaction with
    /// who deleted it, when and how.
    /// </summary>
    public class DeletedTransactionsDataset : DataSet
    {
        public DeletedTransactionsDataset()
        {
            DataSetName = "DeletedTransactionsDataset";
            Tables.Add("DeletedTransactions");
        }
    }
}
