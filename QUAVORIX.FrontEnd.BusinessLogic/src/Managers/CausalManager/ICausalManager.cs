using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.CausalManager
{
    /// <summary>
    /// Defines all the methods to ensure SetCausal and RemoveCausal methods can be used.
    /// </summary>
    public interface ICausalManager
    {

        /// <summary>
        /// Determines if a causal can be set to all the article or to the last one.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="item"></param>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <param name="applyOnLastArticle"></param>
        /// <returns></returns>
        IResult<bool> CanSetArticleCausal(BLogic bl, TransItem item, int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle);

        /// <summary>
        /// Sets or removes a causal code to the last article (applyOnLastArticle)
        /// or to all the articles (causalId == 0). 
        /// 
        /// When causalId is 0, all causals of the same type are removed from all the articles.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="item"></param>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <param name="applyOnLastArticle"></param>
        /// <returns></returns>
        IResult<bool> SetArticleCausal(BLogic bl, Transaction transaction, TransItem item, int causalId, DbArticleCausal.Types causalType, bool applyOnLastArticle = false);

        /// <summary>
        /// Determines if a set of causals can be unset from an article of the transaction.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="article"></param>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<bool> CanRemoveArticleCausal(BLogic bl, TransArticle article, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Unse a set of causal to an article of the transaction.
        /// </summary>
        /// <returns></returns>
        IResult<bool> RemoveArticleCausal(BLogic bl, Transaction transaction, TransArticle article, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Determines if a set of causal can be set to the transaction.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<bool> CanSetTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Sets a set of causal to the transaction.
        /// </summary>
        /// <returns></returns>
        IResult<bool> SetTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Determines if a set of causal can be removed from the transaction.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<bool> CanRemoveTransactionCausal(BLogic bl, Transaction transaction, DbArticleCausal.Types causalType);

        /// <summary>
        /// Removes a set of causal from the transaction.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<bool> RemoveTransactionCausal(BLogic bl, Transaction transaction, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Determine if a causal type is the same as in the given article.
        /// </summary>
        /// <param name="causalId"></param>
        /// <param name="causalType"></param>
        /// <param name="articleCausal"></param>
        /// <returns></returns>
        bool HasTheSameCausalSet(int causalId, DbArticleCausal.Types causalType, ArticleCausalData articleCausal);

        /// <summary>
        /// Returns the permission related with a causal type.
        /// </summary>
        /// <param name="causalType"></param>
        /// <param name="wholeTransaction"></param>
        /// <returns></returns>
        string GetCausalPermission(DbArticleCausal.Types causalType, bool wholeTransaction);

        /// <summary>
        /// Return the causal of the given ID.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="causalID"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<DbArticleCausal> GetArticleCausal(BLogic bl, int causalID, DbArticleCausal.Types causalType);
    }
}
