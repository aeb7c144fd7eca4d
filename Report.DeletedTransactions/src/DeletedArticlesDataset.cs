using System.Data;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// Deleted or returned articles: table DeletedArticles, one row per article line (the same
    /// layout serves both lists).
    /// </summary>
    public class DeletedArticlesDataset : DataSet
    {
        public DeletedArticlesDataset()
        {
            DataSetName = "DeletedArticlesDataset";
            Tables.Add("DeletedArticles");
        }
    }
}
