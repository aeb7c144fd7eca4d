/*
 * Points the group queries at article_distributed_group, keyed by article_id, with path prefix
 * Articles.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistrGroupQueryFactoryArticle : DistrGroupQueryFactory
    {
        public override string TableName { get { return "article_distributed_group"; } }
        public override string PathPrefix { get { return "Articles"; } }
        public override string ForeignKeyFieldName { get { return "article_id"; } }
    }
}
