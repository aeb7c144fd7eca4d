/*
 * Adds an article_id column to the mapping inherited from DbDistributionGroupMap, stored in the
 * article_distributed_group table.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticleDistributionGroupMap-4f483553-0dd7-4dd9-b202-a91870e5d779")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleDistributionGroupMap")]
    [DbTable("article_distributed_group")]
    public class DbArticleDistributionGroupMap : DbDistributionGroupMap
    {
        [DbField("article_id")]
        public int ArticleId = 0;
    }
}
