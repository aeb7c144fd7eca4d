/*
 * Contract for operations on a transaction and its items. These include creating and closing it,
 * changing item quantity, price and pricelevel, deleting and voiding articles, adding a customer
 * from card data, and setting or removing causals on items or on the whole transaction.
 * CreateTransaction, CloseTransaction, AddCustomer and HasTheSameCausalSet return plain values;
 * every other operation returns an IResult<bool>.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public interface ITransactionLogic
    {
        Transaction CreateTransaction();

        IResult<bool> ChangeQuantityItem(Transaction transaction, TransItem item);

        IResult<bool> IncrementDecrementQuantityItem(Transaction transaction, TransItem item, bool isIncrement);

        /// <summary>
        /// The two overloads differ only in taking the pricelevel by ID or as a DbPricelevel.
        /// </summary>
        IResult<bool> ChangePricelevel(Transaction transaction, TransItem item, int pricelevelID, bool skipConversion, bool askConfirmation);

        IResult<bool> ChangePricelevel(Transaction transaction, TransItem item, DbPricelevel pricelevel, bool skipConversion, bool askConfirmation);

        IResult<bool> ChangePriceItem(Transaction transaction, TransItem item);

        IResult<bool> DeleteTransactionItem(Transaction transaction, TransItem item);

        bool CloseTransaction(Transaction transaction);

        /// <summary>
        /// The transaction is passed by ref, so the caller's reference may be replaced;
        /// checkForEnabledDevices defaults to true.
        /// </summary>
        CustomerAddResult AddCustomer(ref Transaction transaction, CardInfo info, string cardNum, bool subsidyAndMacro, bool checkForEnabledDevices = true);

        IResult<bool> VoidTransactionArticle(Transaction transaction, TransArticle article);

        IResult<bool> VoidAllTransactionArticles(Transaction transaction);

        IResult<bool> SetTransactionItemCausal(Transaction transaction, TransItem item, DbArticleCausal causal);

        /// <summary>
        /// Causals are identified by ID together with their type, here and in the transaction-level
        /// set and remove methods.
        /// </summary>
        IResult<bool> RemoveTransactionItemCausal(Transaction transaction, TransArticle article, int causalId, DbArticleCausal.Types causalType);

        IResult<bool> SetTransactionCausal(Transaction transaction, int causalId, DbArticleCausal.Types causalType);

        IResult<bool> RemoveTransactionCausal(Transaction transaction, int causalId, DbArticleCausal.Types causalType);

        /// <summary>
        /// Compares a causal ID and type with the causal data already held by an article.
        /// </summary>
        bool HasTheSameCausalSet(int causalId, DbArticleCausal.Types causalType, ArticleCausalData articleCausal);

        IResult<bool> SetTransactionComment(Transaction transaction);
    }
}
