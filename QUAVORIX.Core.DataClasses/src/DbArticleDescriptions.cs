/*
 * Bundles an article with its display texts and a price. The article is fixed at construction
 * through a readonly field, while the other properties can be set freely.
 */
namespace QUAVORIX.Core.DataClasses
{
    public class DbArticleDescriptions
    {
        private readonly DbArticle _article;
        public DbArticle Article { get { return _article; } }
        public string ArticleDescription { get; set; }
        public string VisibilityDescription { get; set; }
        public string PriceDescription { get; set; }
        public decimal Price { get; set; }
        public string FullDescription { get; set; }

        public DbArticleDescriptions(DbArticle article)
        {
            _article = article;
        }
    }
}
