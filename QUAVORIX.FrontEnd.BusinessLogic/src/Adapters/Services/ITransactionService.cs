using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Comment;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Customers;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Discounts;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Menus;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    /// <summary>
    /// Service which handles the creation, editing and closing of transactions.
    /// </summary>
    public interface ITransactionService
    {

        /// <summary>
        /// Create a new empty transaction.
        /// </summary>
        /// <returns></returns>
        IResult<Transaction> Create();

        /// <summary>
        /// Get the transaction with the provided guid.
        /// </summary>
        /// <param name="guid">the transaction <see cref="Transaction.Guid"/></param>
        /// <returns>the <see cref="Transaction"/> with the provided <see cref="Transaction.Guid"/></returns>
        Transaction Get(string guid);

        /// <summary>
        /// Close the provided transaction.
        /// </summary>
        /// <param name="transactionGuid">the transaction <see cref="Transaction.Guid"/></param>
        /// <returns></returns>
        IResult<Transaction> Close(string transactionGuid);

        /// <summary>
        /// Set the pricelevel of the transaction.
        /// </summary>
        /// <param name="transactionGuid">the transaction <see cref="Transaction.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetPricelevel(string transactionGuid, SetPricelevelRequest request);

        /// <summary>
        /// Set the pricelevel of the specified article in the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetArticlePricelevel(string transactionGuid, long articleId, SetPricelevelRequest request);

        /// <summary>
        /// Set the pricelevel of the specified menu in the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="menuId">the <see cref="DbMenu.IdMenu"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetMenuPricelevel(string transactionGuid, long menuId, SetPricelevelRequest request);

        /// <summary>
        /// Add an article to the transaction use <see cref="DbArticle.IdArticle"/>.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the add article request</param>
        /// <returns></returns>
        IResult<TransArticle> AddArticle(string transactionGuid, AddArticleRequest request);

        /// <summary>
        /// Sets the quantity of an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="TransItem.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetArticleQuantity(string transactionGuid, long articleId, SetArticleQuantityRequest request);

        /// <summary>
        /// Increment or decrement the quantity of an article not in a kit.
        /// If the article has an open quantity the quantity is changed, otherwise a new article with a quantity of 1 or -1 is added to list.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="TransItem.Guid"/></param>
        /// <param name="isIncrement"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> IncrementDecrementArticleQuantity(string transactionGuid, long articleId, bool isIncrement, RequestBase request);

        /// <summary>
        /// Set the price of an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="TransItem.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetArticlePrice(string transactionGuid, long articleId, SetArticlePriceRequest request);

        /// <summary>
        /// Set the price of a menu.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="menuId">the <see cref="TransItem.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> SetMenuPrice(string transactionGuid, long menuId, SetMenuPriceRequest request);

        /// <summary>
        /// Delete an item.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="TransItem.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> DeleteArticle(string transactionGuid, long articleId, RequestBase request);

        /// <summary>
        /// Add a payment.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the add payment request</param>
        /// <returns></returns>
        IResult<TransPayment> AddPayment(string transactionGuid, AddPaymentRequest request);

        /// <summary>
        /// Add a currency payment.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the add currency payment request</param>
        /// <returns></returns>
        IResult<TransPayment> AddCurrencyPayment(string transactionGuid, AddCurrencyPaymentRequest request);

        /// <summary>
        /// Add a credit-card payment.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the add credit-card payment request</param>
        /// <returns></returns>
        IResult<TransPayment> AddManualCreditCardPayment(string transactionGuid, AddManualCreditCardPaymentRequest request);

        /// <summary>
        /// Add a customer card payment.
        /// </summary>
        /// <param name="transactionGuid"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<TransPayment> AddCustomerCardPayment(string transactionGuid, AddPaymentRequest request);

        /// <summary>
        /// Add a discount on the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the discount request</param>
        /// <returns></returns>
        IResult<TransDiscount> AddDiscount(string transactionGuid, AddDiscountRequest request);

        /// <summary>
        /// Add a discount on the specified article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="request">the discount request</param>
        /// <returns></returns>
        IResult<TransDiscount> AddArticleDiscount(string transactionGuid, long articleId, AddDiscountRequest request);

        /// <summary>
        /// Add a discount on the specified menu.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="menuId">the <see cref="DbMenu.IdMenu"/></param>
        /// <param name="request">the discount request</param>
        /// <returns></returns>
        IResult<TransDiscount> AddMenuDiscount(string transactionGuid, long menuId, AddDiscountRequest request);

        /// <summary>
        /// Delete a discount.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="discountId">the <see cref="TransDiscount.IdDiscount"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> DeleteDiscount(string transactionGuid, long discountId, RequestBase request);

        /// <summary>
        /// Add a customer.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the add customer request</param>
        /// <returns></returns>
        IResult<TransCustomer> AddCustomer(string transactionGuid, AddCustomerRequest request);

        /// <summary>
        /// Remove a customer.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="discountId">the <see cref="TransCustomer.IdCustomer"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> RemoveCustomer(string transactionGuid, long discountId, RequestBase request);

        /// <summary>
        /// Void an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> VoidArticle(string transactionGuid, long articleId, VoidArticleRequest request);

        /// <summary>
        /// Remove the void from an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> UnvoidArticle(string transactionGuid, long articleId, VoidArticleRequest request);

        /// <summary>
        /// Sets the void flag on all the articles of the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request"></param>
        /// <returns></returns>
        IResult<Transaction> VoidAllArticles(string transactionGuid, RequestBase request);

        /// <summary>
        /// Set the causal on an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="request"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<Transaction> SetArticleCausal(string transactionGuid, long articleId, CausalRequest request, DbArticleCausal.Types causalType);

        /// <summary>
        /// Remove a causal from an article.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="articleId">the <see cref="DbArticle.IdArticle"/></param>
        /// <param name="causalCode"></param>
        /// <param name="request"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<Transaction> RemoveArticleCausal(string transactionGuid, long articleId, int causalCode, RequestBase request, DbArticleCausal.Types causalType);

        /// <summary>
        /// Set the transaction causal.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<Transaction> SetTransactionCausal(string transactionGuid, CausalRequest request, DbArticleCausal.Types causalType);

        /// <summary>
        /// Remove a causal from the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="causalCode"></param>
        /// <param name="causalType"></param>
        /// <returns></returns>
        IResult<Transaction> RemoveTransactionCausal(string transactionGuid, int causalCode, DbArticleCausal.Types causalType);

        /// <summary>
        /// Sets the comment in the transaction.
        /// </summary>
        /// <param name="transactionGuid">the <see cref="Transaction.Guid"/></param>
        /// <param name="request">the <see cref="CommentRequest"/></param>
        /// <returns></returns>
        IResult<Transaction> SetTransactionComment(string transactionGuid, CommentRequest request);
    }
}
