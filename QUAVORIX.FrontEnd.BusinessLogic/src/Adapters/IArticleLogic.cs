/*
 * Builds an article's extended descriptions, optionally for a given pricelevel and with its price
 * calculated.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public interface IArticleLogic
    {
        DbArticleDescriptions GetArticleExtendedDescriptions(DbArticle article, int? pricelevelId, bool calculatePrice);
    }
}
