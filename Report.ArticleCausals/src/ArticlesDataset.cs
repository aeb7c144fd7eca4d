using System.Data;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Articles sold with a causal (offered or discarded): table articles_data, filled by the
    /// articles query of the form.
    /// </summary>
    public class ArticlesDataset : DataSet
    {
        public ArticlesDataset()
        {
            DataSetName = "ArticlesDataset";
            Tables.Add("articles_data");
        }
    }
}
