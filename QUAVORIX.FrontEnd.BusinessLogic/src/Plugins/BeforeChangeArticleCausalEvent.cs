/*
 * The handler gets the article and causal data and may set ref abortOperation.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChangeArticleCausalEvent(TransArticle article, ArticleCausalData causal, ref bool abortOperation);
}
