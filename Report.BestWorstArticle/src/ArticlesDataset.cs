using System.Data;

namespace Report.BestWorstArticle
{
    /// <summary>
    /// One best or worst article list: table articles_data, the articles in ranking order as the
    /// query of the form returns them.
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
