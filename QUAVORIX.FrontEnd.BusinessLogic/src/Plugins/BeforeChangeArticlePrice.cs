/*
 * The handler gets the article and a DbPrice array and may set ref abort.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChangeArticlePrice(DbArticle article, DbPrice[] prices, ref bool abort);
}
