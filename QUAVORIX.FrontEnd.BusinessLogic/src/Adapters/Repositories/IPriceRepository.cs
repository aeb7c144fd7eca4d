/*
 * Returns an article's prices, given the owning transaction item and the transaction.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IPriceRepository
    {
        DbPrice[] GetPricesByArticleId(DbArticle article, TransItem owner, Transaction transaction);
    }
}
