/*
 * Exposes operations on stored point-of-sale transactions: creating and closing them, adding and
 * changing articles, menus, payments, discounts, customers, causals and comments, each returning
 * an IResult. Apart from Create and Get, every public operation goes through
 * ExecuteWithTransaction. That method loads the transaction by GUID, appends the request's plugin
 * data to the injected TransactionInputContext and attaches that context to the transaction. It
 * rejects closed transactions, runs the operation-specific lambda and disposes the context when
 * the lambda returns. Inside the lambdas, request values are written into the context before the
 * call into ITransactionLogic or a Transaction method that does the work, so that call can read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Articles;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Comment;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Customers;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Discounts;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Menus;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;
using QUAVORIX.Translation;

using ITransactionService = QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services.ITransactionService;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions
{
    /// <summary>
    /// Acts as a thin validation and routing layer. Each operation looks up the addressed item,
    /// payment type, currency or causal first and returns an ErrorResult with a translated message
    /// when it is missing, before any logic call changes the transaction.
    /// </summary>
    public class TransactionsService : ITransactionService
    {
        /// <summary>
        /// Passed into the Transaction methods that add articles, payments, currency payments and
        /// discounts and that clear a causal; ITransactionLogic calls do not receive it.
        /// </summary>
        private readonly QUAVORIX.FrontEnd.BusinessLogic.BLogic _bl;
        private readonly ITransactionLogic _logic;
        private readonly ITransactionsRepository _repository;
        /// <summary>
        /// A single injected instance shared by every operation of this service. GetTransaction
        /// attaches it to whichever transaction is loaded and appends plugin data to it, and this
        /// class only appends to its plugin list, never clears it.
        /// </summary>
        private readonly TransactionInputContext _transactionContext;
        private readonly IPricelevelRepository _pricelevelRepository;
        private readonly ICurrencyRepository _currencyRepository;
        private readonly ICausalRepository _causalRepository;
        private readonly IPaymentRepository _paymentRepository;
        /// <summary>
        /// Used only to ask for the available EFT terminals before a manual credit card payment is
        /// accepted.
        /// </summary>
        private readonly ICoordinatorInterop _coordinatorInterop;

        public TransactionsService(BLogic bl, ITransactionLogic logic, ITransactionsRepository repository, TransactionInputContext transactionContext, IPricelevelRepository pricelevelRepository, IPaymentRepository paymentRepository, ICurrencyRepository currencyRepository, ICausalRepository causalRepository, ICoordinatorInterop coordinatorInterop)
        {
            _bl = bl;
            _logic = logic;
            _repository = repository;
            _transactionContext = transactionContext;
            _pricelevelRepository = pricelevelRepository;
            _paymentRepository = paymentRepository;
            _currencyRepository = currencyRepository;
            _causalRepository = causalRepository;
            _coordinatorInterop = coordinatorInterop;
        }

        /// <summary>
        /// Creates the transaction through the logic layer and stores it in the repository. No
        /// input context is attached and no request plugin data is collected here; the new object
        /// is returned as a success without further checks.
        /// </summary>
        public IResult<Transaction> Create()
        {
            var transaction = _logic.CreateTransaction();
            _repository.Add(transaction);

            return new SuccessResult<Transaction>(transaction);
        }

        public IResult<Transaction> Close(string transactionGuid)
        {
            // Passes a null request, so no plugin data is added to the context. A false answer
            // from CloseTransaction is reported as a bare error without a message text. Once
            // closing succeeds, the Closed check in ExecuteWithTransaction makes a second Close
            // fail with the "already closed" error.
            return ExecuteWithTransaction(transactionGuid, null, transaction =>
            {
                IResult<Transaction> result = null;
                if (_logic.CloseTransaction(transaction))
                {
                    result = new SuccessResult<Transaction>(transaction);
                }
                else
                {
                    result = new ErrorResult<Transaction>(MessageTypes.Error);
                }

                return result;
            });
        }

        /// <summary>
        /// Reads straight from the repository: it attaches no input context, checks no Closed state
        /// and returns whatever the repository yields for an unknown GUID.
        /// </summary>
        public Transaction Get(string guid)
        {
            return _repository.Get(guid);
        }

        public IResult<Transaction> SetPricelevel(string transactionGuid, SetPricelevelRequest request)
        {
            // Passing null as the item makes the price level change apply to the transaction as a
            // whole rather than to a single article or menu.
            return ExecuteWithTransaction(transactionGuid, null, transaction =>
                SetPricelevel(transaction, null, request.PricelevelCode));
        }

        public IResult<Transaction> SetArticlePricelevel(string transactionGuid, long articleId, SetPricelevelRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, null, transaction =>
            {
                // The article must be found by ID among the transaction's items as a TransArticle
                // before its own price level can be changed; otherwise a translated not-found
                // error is returned.
                var article = transaction.GetItem<TransArticle>(articleId);
                if (article == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                return SetPricelevel(transaction, article, request.PricelevelCode);
            });
        }

        public IResult<Transaction> SetMenuPricelevel(string transactionGuid, long menuId, SetPricelevelRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, null, transaction =>
            {
                // Same flow as the article variant, but the ID must resolve to a TransMenu item.
                var menu = transaction.GetItem<TransMenu>(menuId);
                if (menu == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Menu with ID '{0}' not found", menuId), true);
                }

                return SetPricelevel(transaction, menu, request.PricelevelCode);
            });
        }

        /// <summary>
        /// Shared by the transaction, article and menu price level operations. A null item means
        /// the whole transaction; a non-null item limits the change to that article or menu.
        /// </summary>
        private IResult<Transaction> SetPricelevel(Transaction transaction, TransItem item, string pricelevelCode)
        {
            var pricelevelId = _pricelevelRepository.ResolveId(pricelevelCode);
            // A resolved ID of 0 is treated as an unknown code, so the error reports the code as
            // given in the request.
            if (pricelevelId == 0)
            {
                return new ErrorResult<Transaction>(Trl.T("Pricelevel with code '{0}' not found", pricelevelCode), true);
            }

            // The logic result is re-wrapped by CopyAs so the caller always receives the
            // transaction itself as the result object.
            return _logic.ChangePricelevel(transaction, item, pricelevelId, true, false).CopyAs(transaction);
        }

        public IResult<TransArticle> AddArticle(string transactionGuid, AddArticleRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                // The quantity and manual price buffers are only overwritten when the request
                // carries a value. When they are absent, whatever the transaction already holds in
                // those buffers is used by the add call.
                if (request.Quantity != null)
                {
                    transaction.QuantityBuffer = request.Quantity.Value;
                }
                            
                if (request.ManualPrice != null)
                {
                    transaction.PriceBuffer = request.ManualPrice.Value;
                }
                            
                // NotCountedQty is copied unconditionally, unlike the two buffers above, so an
                // absent value in the request is also written to the context.
                transaction.InputContext.Article.NotCountedQty = request.NotCountedQty;

                // An article code wins over a barcode: when Code is non-empty the barcode is
                // ignored. Otherwise the barcode path is taken even if Barcode itself is empty,
                // and the add method's own result decides the outcome.
                if (!string.IsNullOrEmpty(request.Code))
                {
                    return transaction.AddArticleManualViaCode(_bl, request.Code, request.VisibilityCode);
                }

                return transaction.AddArticleManualViaBarcode(_bl, request.Barcode, request.VisibilityCode);
            });
        }

        public IResult<Transaction> SetArticleQuantity(string transactionGuid, long articleId, SetArticleQuantityRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                // Quantity and NotCountedQty are written into the context before the article
                // lookup, so ChangeQuantityItem reads the new quantity from the context rather
                // than from a parameter. If the lookup fails, nothing else reads these values and
                // the context is disposed anyway.
                transaction.InputContext.Article.Quantity = request.Quantity;
                transaction.InputContext.Article.NotCountedQty = request.NotCountedQty;

                var transItem = transaction.GetItem<TransArticle>(articleId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }
                
                return _logic.ChangeQuantityItem(transaction, transItem).CopyAs<Transaction>(transaction);
            });
        }

        /// <summary>
        /// The direction of the change comes only from isIncrement; the request carries no quantity
        /// and is used just for its plugin data.
        /// </summary>
        public IResult<Transaction> IncrementDecrementArticleQuantity(string transactionGuid, long articleId, bool isIncrement, RequestBase request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                var transItem = transaction.GetItem<TransArticle>(articleId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }
                
                return _logic.IncrementDecrementQuantityItem(transaction, transItem, isIncrement).CopyAs<Transaction>(transaction);
            });
        }

        public IResult<Transaction> SetArticlePrice(string transactionGuid, long articleId, SetArticlePriceRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                var transItem = transaction.GetItem<TransArticle>(articleId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                // The new price is placed in the context only after the article has been found,
                // and ChangePriceItem reads it from there.
                transaction.InputContext.Article.Price = request.Price;
                return _logic.ChangePriceItem(transaction, transItem).CopyAs<Transaction>(transaction);
            });
        }

        public IResult<Transaction> SetMenuPrice(string transactionGuid, long menuId, SetMenuPriceRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                var transItem = transaction.GetItem<TransMenu>(menuId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Menu with ID '{0}' not found", menuId), true);
                }

                // Uses the menu slot of the context, not the article slot, but the same
                // ChangePriceItem call as SetArticlePrice.
                transaction.InputContext.Menu.Price = request.Price;
                return _logic.ChangePriceItem(transaction, transItem).CopyAs<Transaction>(transaction);
            });
        }

        /// <summary>
        /// Articles, discounts and customers are all removed through the same DeleteTransactionItem
        /// call; only the item type used for the lookup differs.
        /// </summary>
        public IResult<Transaction> DeleteArticle(string transactionGuid, long articleId, RequestBase request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                var transItem = transaction.GetItem<TransArticle>(articleId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                return _logic.DeleteTransactionItem(transaction, transItem).CopyAs<Transaction>(transaction);
            });
        }
        public IResult<TransPayment> AddPayment(string transactionGuid, AddPaymentRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var payment = _paymentRepository.GetByCode(request.Code);
                // Only payment types Normal and StornoAllowed are accepted here. A payment of
                // another type, such as CreditCard or Card, is rejected with the same not-found
                // message as an unknown code, so callers must use the dedicated methods for those
                // types.
                if (payment == null || (payment.Type != DbPayment.PaymentType.Normal && payment.Type != DbPayment.PaymentType.StornoAllowed))
                {
                    return new ErrorResult<TransPayment>(Trl.T("Payment with code '{0}' not found", request.Code), true);
                }

                // Unlike the currency, credit card and customer card variants, the amount is
                // passed directly as an argument instead of through the input context.
                return transaction.AddPayment(_bl, request.Code, request.Amount);
            });
        }

        public IResult<TransPayment> AddCurrencyPayment(string transactionGuid, AddCurrencyPaymentRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var currency = _currencyRepository.GetByCode(request.Code);
                if (currency == null)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Currency with code '{0}' not found", request.Code), true);
                }

                // For currency payments the amount travels through the context, and 0M is passed
                // as the explicit amount argument to AddCurrencyPayment.
                transaction.InputContext.Payment.Amount = request.Amount;
                return transaction.AddCurrencyPayment(_bl, request.Code, 0M);
            });
        }

        public IResult<TransPayment> AddManualCreditCardPayment(string transactionGuid, AddManualCreditCardPaymentRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // No manual credit card payment must be created if at least one EFT payment device is present
                // (or better: if the coordinator summarizing all available payment interfaces returns EFT terminals).
                var terminals = _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.GetEFTTerminals) as string[];
                // The cast with "as" yields null when the coordinator returns anything other than
                // a string array, and in that case the check passes and the payment continues.
                // Only a non-empty array blocks the manual payment.
                if (terminals != null && terminals.Any())
                {
                    return new ErrorResult<TransPayment>(Trl.T("Unable to add a manual credit card payment when at least one EFT device is present."), true);
                }
                
                var payment = _paymentRepository.GetByCode(request.PaymentCode);
                // Only payments of type CreditCard are accepted; an unknown code and a wrong type
                // produce the same error.
                if (payment == null || payment.Type != DbPayment.PaymentType.CreditCard)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Payment with code '{0}' not found", request.PaymentCode), true);
                }

                // The amount, credit card code and card number are all handed over through the
                // context, and AddPayment is called with 0M as its amount argument.
                transaction.InputContext.Payment.Amount = request.Amount;
                transaction.InputContext.Payment.CreditCardCode = request.CreditCardCode;
                transaction.InputContext.Payment.CardNumber= request.CardNumber;
                return transaction.AddPayment(_bl, request.PaymentCode, 0M);
            });
        }

        public IResult<TransPayment> AddCustomerCardPayment(string transactionGuid, AddPaymentRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var payment = _paymentRepository.GetByCode(request.Code);
                // Accepts only payments of type Card, so a Normal payment code sent here is
                // reported as not found.
                if (payment == null || payment.Type != DbPayment.PaymentType.Card)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Customer card payment with code '{0}' not found", request.Code), true);
                }

                transaction.InputContext.Payment.Amount = request.Amount;
                return transaction.AddPayment(_bl, request.Code, 0M);
            });
        }

        /// <summary>
        /// Central wrapper for every operation that works on an existing transaction; it chooses
        /// between three outcomes. A failed load is returned re-typed to T. A loaded but closed
        /// transaction is rejected. Otherwise the lambda runs with the input context attached.
        /// Because GetTransaction runs first, plugin data from the request has already been
        /// appended to the shared context even when the transaction turns out to be closed.
        /// </summary>
        private IResult<T> ExecuteWithTransaction<T>(string transactionGuid, RequestBase request, Func<Transaction, IResult<T>> execute)
        {
            var transactionResult = GetTransaction(transactionGuid, request);
            if (transactionResult.IsSuccessful)
            {
                // The null-conditional test only rejects when Closed is exactly true.
                if (transactionResult.ResultObject?.Closed == true)
                {
                    return new ErrorResult<T>(Trl.T("Operation not possible: transaction already closed."), true);
                }
            }
            else
            {
                // Carries the failure over to the caller's result type T with a default result
                // object, so callers of AddArticle or AddPayment get an IResult of their own type.
                return transactionResult.CopyAs<T>(default, false);
            }

            var transaction = transactionResult.ResultObject;

            // The using block disposes the input context after the lambda returns, whether it
            // returns a success, an error or throws. Values written into the context during the
            // lambda must therefore be consumed within that same call.
            using (transaction.InputContext)
            {
                return execute(transaction);
            }
        }

        private IResult<Transaction> GetTransaction(string transactionGuid, RequestBase request)
        {
            // Plugin data is only collected when a request is supplied; Close, SetPricelevel and
            // RemoveTransactionCausal always pass null here.
            if (request != null)
            {
                // Values from the request's PluginData dictionary are appended, not replaced, to
                // the context's PluginContexts list.
                _transactionContext.PluginContexts.AddRange(request.PluginData.Values);
            }

            var transaction = _repository.Get(transactionGuid);
            if (transaction == null)
            {
                return new ErrorResult<Transaction>(Trl.T("Transaction with GUID '{0}' not found.", transactionGuid), true);
            }

            // The shared context is attached only after the lookup succeeds, so an unknown GUID
            // leaves no transaction pointing at it.
            transaction.InputContext = _transactionContext;
            return new SuccessResult<Transaction>(transaction);
        }

        public IResult<TransDiscount> AddDiscount(string transactionGuid, AddDiscountRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // A null item ID makes the discount apply to the whole transaction.
                return AddDiscountInTransaction(_bl, transaction, null, request);
            });
        }

        public IResult<TransDiscount> AddArticleDiscount(string transactionGuid, long articleId, AddDiscountRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // The existence check counts items of any TransItem type with the given ID, so it
                // does not require the item to be an article. The same check is used for menus.
                if (transaction.GetTransactionItems<TransItem>().Count(t => t.ID == articleId) <= 0)
                {
                    return new ErrorResult<TransDiscount>(Trl.T("Article with id = {0} not found", articleId), true);
                }

                return AddDiscountInTransaction(_bl, transaction, articleId, request);
            });
        }

        public IResult<TransDiscount> AddMenuDiscount(string transactionGuid, long menuId, AddDiscountRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // As in the article variant, any transaction item with this ID passes the check.
                if (transaction.GetTransactionItems<TransItem>().Count(t => t.ID == menuId) <= 0)
                {
                    return new ErrorResult<TransDiscount>(Trl.T("Menu with id = {0} not found", menuId), true);
                }

                return AddDiscountInTransaction(_bl, transaction, menuId, request);
            });
        }

        /// <summary>
        /// Shared by the transaction, article and menu discount operations. The manual value is
        /// placed in the context first, because AddDiscount takes only the code and item ID as
        /// arguments.
        /// </summary>
        private IResult<TransDiscount> AddDiscountInTransaction(QUAVORIX.FrontEnd.BusinessLogic.BLogic bl, Transaction transaction, long? itemId, AddDiscountRequest request)
        {
            transaction.InputContext.Discount.ManualValue = request.ManualValue;
            return transaction.AddDiscount(bl, request.Code, itemId);
        }

        public IResult<Transaction> DeleteDiscount(string transactionGuid, long discountId, RequestBase request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // Discounts are looked up as TransDiscount items and then removed through the same
                // DeleteTransactionItem call used for articles and customers.
                var transItem = transaction.GetItem<TransDiscount>(discountId);
                if (transItem == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Discount with ID '{0}' not found", discountId), true);
                }

                return _logic.DeleteTransactionItem(transaction, transItem).CopyAs<Transaction>(transaction);
            });
        }

        public IResult<TransCustomer> AddCustomer(string transactionGuid, AddCustomerRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction => 
            {
                // The customer is identified only by the card number from the request. The
                // transaction is passed by ref, so the logic call may replace the local variable,
                // and its result is returned unchanged.
                return _logic.AddCustomer(ref transaction, null, request.CardNum, true, true);
            });
        }

        public IResult<Transaction> RemoveCustomer(string transactionGuid, long customerId, RequestBase request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // The ID must resolve to a TransCustomer item; the removal then uses the generic
                // DeleteTransactionItem.
                var customer = transaction.GetItem<TransCustomer>(customerId);
                if (customer == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Customer with ID '{0}' not found", customerId), true);
                }

                return _logic.DeleteTransactionItem(transaction, customer).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> VoidArticle(string transactionGuid, long articleId, VoidArticleRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var article = transaction.GetItem<TransArticle>(articleId);
                if (article == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                // Voiding an already voided article is not an error: it returns a success that
                // carries a message, so repeating the request leaves the transaction unchanged.
                if (article.Deleted)
                {
                    return new SuccessResult<Transaction>(transaction, Trl.T("Article with ID '{0}' already voided", articleId), true);
                }

                // The quantity to void is read from the context by VoidTransactionArticle.
                transaction.InputContext.Article.Quantity = request.Quantity;
                return _logic.VoidTransactionArticle(transaction, article).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> UnvoidArticle(string transactionGuid, long articleId, VoidArticleRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var article = transaction.GetItem<TransArticle>(articleId);
                if (article == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                // The precondition is the reverse of VoidArticle: only an article that is already
                // voided may be unvoided, and otherwise an error is returned instead of a success.
                if (!article.Deleted)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' is not voided", articleId), true);
                }

                transaction.InputContext.Article.Quantity = request.Quantity;
                // Hands the voided article and the requested quantity to the same
                // VoidTransactionArticle call that VoidArticle uses.
                return _logic.VoidTransactionArticle(transaction, article).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> VoidAllArticles(string transactionGuid, RequestBase request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                // No per-article checks are made here; the logic call handles all articles of the
                // transaction at once.
                return _logic.VoidAllTransactionArticles(transaction).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> SetArticleCausal(string transactionGuid, long articleId, CausalRequest request, DbArticleCausal.Types causalType)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var article = transaction.GetItem<TransArticle>(articleId);
                if (article == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                // The causal is resolved by both its code and its type, so the same code can refer
                // to different causals for different types.
                var causal = _causalRepository.GetArticleCausalByCode(request.CausalCode, causalType);
                if (causal == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Causal not found. Provide a valid causal code in the request."), true);
                }

                // Setting the causal that the article already carries is rejected. A different
                // causal is passed on to SetTransactionItemCausal without clearing the existing
                // one first.
                if (article.ArticleCausal != null && _logic.HasTheSameCausalSet(causal.ID, causalType, article.ArticleCausal))
                {
                    return new ErrorResult<Transaction>(Trl.T("Article has already the same causal: {0}-{1}", request.CausalCode, causalType.ToString()), MessageTypes.Error, true);
                }

                return _logic.SetTransactionItemCausal(transaction, article, causal).CopyAs<Transaction>(transaction);
            });
        }
        
       public IResult<Transaction> RemoveArticleCausal(string transactionGuid, long articleId, int causalCode, RequestBase request, DbArticleCausal.Types causalType)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var article = transaction.GetItem<TransArticle>(articleId);
                if (article == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Article with ID '{0}' not found", articleId), true);
                }

                // An article without any causal fails early, before the causal repository is
                // queried.
                if (article.ArticleCausal == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Causal code not found !"), MessageTypes.Error, true);
                }

                var causal = _causalRepository.GetArticleCausalByCode(causalCode, causalType);                
                // The request fails both when the code is unknown and when it does not match the
                // causal currently set on the article; both cases share one message.
                if (causal == null || (article.ArticleCausal != null && !_logic.HasTheSameCausalSet(causal.ID, causalType, article.ArticleCausal)))
                {
                    return new ErrorResult<Transaction>(Trl.T("Causal with code '{0}' not found", causalCode), MessageTypes.Error, true);
                }

                // Only the resolved causal ID and its type reach the logic call, not the causal
                // object.
                return _logic.RemoveTransactionItemCausal(transaction, article, causal.ID, causalType).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> SetTransactionCausal(string transactionGuid, CausalRequest request, DbArticleCausal.Types causalType)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
            {
                var causal = _causalRepository.GetArticleCausalByCode(request.CausalCode, causalType);
                if (causal == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Causal not found. Provide a valid causal code in the request."), true);
                }
                
                // Unlike the article variant, a different existing transaction causal is cleared
                // first through SetArticleCausal with null, and only then is the new one set.
                // Repeating the same causal is an error.
                if (transaction.ArticleCausal != null)
                {
                    if (_logic.HasTheSameCausalSet(causal.ID, causalType, transaction.ArticleCausal))
                    {
                        return new ErrorResult<Transaction>(Trl.T("Transaction has already the same causal: {0} - {1}", causal.Code, causalType.ToString()), MessageTypes.Error, true);
                    }

                    transaction.SetArticleCausal(_bl, null);
                }

                return _logic.SetTransactionCausal(transaction, causal.ID, causalType).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> RemoveTransactionCausal(string transactionGuid, int causalCode, DbArticleCausal.Types causalType)
        {
            // No request exists for this operation, so no plugin data is collected.
            return ExecuteWithTransaction(transactionGuid, null, transaction =>
            {
                // A transaction without a causal is an error rather than a no-op success.
                if (transaction.ArticleCausal == null)
                {
                    return new ErrorResult<Transaction>(Trl.T("Nothing to remove - the transaction has no causal"), MessageTypes.Error, true);
                }
                
                var causal = _causalRepository.GetArticleCausalByCode(causalCode, causalType);
                // As with articles, the code must resolve and must match the causal currently set
                // on the transaction, or the same not-found message is returned.
                if (causal == null || (transaction.ArticleCausal != null && !_logic.HasTheSameCausalSet(causal.ID, causalType, transaction.ArticleCausal)))
                {
                    return new ErrorResult<Transaction>(Trl.T("Causal with code '{0}' not found", causalCode), MessageTypes.Error, true);
                }

                return _logic.RemoveTransactionCausal(transaction, causal.ID, causalType).CopyAs<Transaction>(transaction);
            });
        }
        
        public IResult<Transaction> SetTransactionComment(string transactionGuid, CommentRequest request)
        {
            return ExecuteWithTransaction(transactionGuid, request, transaction =>
                    {
                        // A null request is replaced inside the lambda by one with an empty
                        // comment, so calling without a request clears the comment. This happens
                        // after ExecuteWithTransaction received the null, so no plugin data is
                        // collected in that case.
                        if (request == null)
                        {
                            request = new CommentRequest();
                            request.Comment = "";
                        }
                        
                        // SetTransactionComment takes no comment argument and reads the text from
                        // the context set here.
                        transaction.InputContext.Comment = request.Comment;
                        return _logic.SetTransactionComment(transaction).CopyAs<Transaction>(transaction);
                    }
            );
        }
    }
}
