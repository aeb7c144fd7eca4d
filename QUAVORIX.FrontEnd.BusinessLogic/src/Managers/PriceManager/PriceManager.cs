/*
 * Manual price changes on transaction items. CanChangePrice checks permissions and item-type
 * rules. ChangePrice repeats those checks, prompts through the amount manager with a default taken
 * from the item, applies the value by item kind with a journal entry and a rollback against the
 * line-amount limit, then recalculates the transaction. With no item, the entered price goes into
 * the transaction's price buffer. CanSetManualPrice and SetManualPrice work on a
 * ManualPriceContext. They treat a calculated unit price of decimal.MaxValue as missing, take a
 * supplied or buffered price, and otherwise prompt with the barcode reader disabled. Afterwards
 * the owning menu's price is kept in step.
 */
using System;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using DbCustomer = QUAVORIX.Core.DataClasses.DbCustomer;
using DbMeasureUnit = QUAVORIX.Core.DataClasses.DbMeasureUnit;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PriceManager
{
    public class PriceManager : IPriceManager
    {
        private readonly IAmountManager _amountManager;
        private readonly IJournalManager _journalManager;

        public PriceManager(IAmountManager amountManager, IJournalManager journalManager)
        {
            _amountManager = amountManager;
            _journalManager = journalManager;
        }

        /// <summary>
        /// Checks run in this order: the permission (ChangeService for service supplements,
        /// ChangePrice for everything else), then frozen, another operator's item,
        /// PriceNotChangeable, and finally the rules for each type. A null item only needs
        /// ChangePrice, because ChangePrice then targets the price buffer.
        /// </summary>
        public IResult<bool> CanChangePrice(BLogic bl, Transaction transaction, TransItem item)
        {
            if (item != null)
            {
                if (item is TransServiceSupplement)
                {
                    // Permission failures return an error carrying only MessageTypes.Error and no
                    // text, unlike the translated messages below.
                    if (!bl.CheckPermission("ChangeService"))
                        return new ErrorResult<bool>(MessageTypes.Error);
                }
                else
                {
                    if (!bl.CheckPermission("ChangePrice"))
                        return new ErrorResult<bool>(MessageTypes.Error);
                }

                if (item.IsFrozen())
                    return new ErrorResult<bool>(Trl.T("Cannot change price on a frozen item"), true);

                // Another operator's item needs DeleteChangeItemsOfOtherOp; the check is skipped
                // when no operator is logged in.
                if (bl.CurrentOperator != null && item.OperatorID != bl.CurrentOperator.ID && !bl.CheckPermission("DeleteChangeItemsOfOtherOp"))
                    return new ErrorResult<bool>(MessageTypes.Error);

                if (item.PriceNotChangeable)
                    return new ErrorResult<bool>(Trl.T("This article price cannot be changed!"), MessageTypes.Warning, true);

                TransArticle articleItem = item as TransArticle;
                if (articleItem != null)
                {
                    if (articleItem.Deleted)
                        return new ErrorResult<bool>(Trl.T("Impossible change the price of a deleted item."), MessageTypes.Info, true);

                    if (articleItem.Data.NoPriceChange || articleItem.IsCoverArticle)
                        return new ErrorResult<bool>(Trl.T("You cannot change the price of this article."), true);

                    // A resume type that denies adding items also blocks price changes on articles
                    // and menus.
                    if (transaction.ResumeType.IsDenyAddItems())
                        return new ErrorResult<bool>(Trl.T("You cannot change the price of an article of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), true);
                }
                else
                {
                    TransMenu menuItem = item as TransMenu;
                    if (menuItem != null)
                    {
                        // A menu whose price comes from its articles is refused outright; the
                        // other menu checks apply only when MayModifyArticlePrices is set.
                        if (menuItem.MayModifyArticlePrices)
                        {
                            if (menuItem.Deleted)
                                return new ErrorResult<bool>(Trl.T("Impossible change the price of a deleted item."), MessageTypes.Info, true);

                            if (menuItem.GeneratedAutomatically)
                                return new ErrorResult<bool>(Trl.T("The menu was generated automatically, the price can not be changed.\nOperation aborted."), MessageTypes.Info, true);

                            if (transaction.ResumeType.IsDenyAddItems())
                                return new ErrorResult<bool>(Trl.T("You cannot change the price of a menu of a transaction in '{0}' mode.", Trl.TrlEnum(transaction.ResumeType)), true);
                        }
                        else
                        {
                            return new ErrorResult<bool>(Trl.T("It is not possible to change the price of this menu\nbecause its price comes from its articles!"), true);
                        }
                    }
                    else
                    {
                        TransPayment paymentItem = item as TransPayment;
                        if (paymentItem != null)
                        {
                            // Customer-card payments always pass; otherwise vouchers, currency and
                            // card-authorized payments are refused, and any other payment passes.
                            if (!paymentItem.IsCustomerCard && (paymentItem.IsVoucher || paymentItem.IsCurrency || paymentItem.CreditCardAuthorization != null))
                                return new ErrorResult<bool>(Trl.T("It is not possible to change the amount of this payment!"), true);
                        }
                        else
                        {
                            TransServiceSupplement serviceItem = item as TransServiceSupplement;
                            if (serviceItem != null)
                            {
                                if (serviceItem.ServiceType != DbShop.ServiceTypes.Service)
                                    return new ErrorResult<bool>(Trl.T("This type of service cannot be modified"), true);
                            }
                            else
                            {
                                // Any item that is not an article, menu, payment or service
                                // supplement is refused.
                                return new ErrorResult<bool>(Trl.T("It is not possible to change the price of this item!"), true);
                            }
                        }
                    }
                }
            }
            else
            {
                if (!bl.CheckPermission("ChangePrice"))
                    return new ErrorResult<bool>(MessageTypes.Error);
            }

            return new SuccessResult<bool>(true);
        }

        public IResult<bool> ChangePrice(BLogic bl, Transaction transaction, TransItem item)
        {
            // The same checks run here, so callers can use ChangePrice directly.
            IResult<bool> result = CanChangePrice(bl, transaction, item);
            if (!result.IsSuccessful)
                return result;

            //Ask the user for the new price. 

            var inputAmountParameters = new InputAmountParameters()
            {
                Message = Trl.T("Insert Price"),
                DefaultValue = 0,
                Prepayment = false,
                ForceOptionalDecimals = true
            };

            //Set additional parameters.
            if (item == null)
            {
                // With no item, the prompt starts from the current price buffer.
                inputAmountParameters.DefaultValue = transaction.PriceBuffer;
            }
            else
            {
                //Add default and initial values
                TransArticle articleItem = item as TransArticle;
                if (articleItem != null)
                {
                    // The default is the article's current unit price; a price in the
                    // transaction's InputContext is also passed as Value.
                    inputAmountParameters.DefaultValue = articleItem.GetUnitPrice(bl);

                    if (transaction.InputContext?.Article.Price != null)
                    {
                        inputAmountParameters.Value = transaction.InputContext.Article.Price.Value;
                    }
                }
                else
                {
                    TransMenu menuItem = item as TransMenu;
                    if (menuItem != null)
                    {
                        if (menuItem.MayModifyArticlePrices)
                            inputAmountParameters.DefaultValue = menuItem.GetMenuPrice(bl);
                        if (transaction.InputContext?.Menu.Price != null)
                        {
                            inputAmountParameters.Value = transaction.InputContext.Menu.Price.Value;
                        }
                    }
                    else
                    {
                        TransPayment paymentItem = item as TransPayment;
                        if (paymentItem != null)
                        {
                            if (paymentItem.IsCustomerCard)
                            {
                                // For a prepayment customer card, the default is capped at the
                                // balance. For example, with an amount of 50 and a balance of 30,
                                // the default is 30.
                                if (transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment && transaction.Customer.Data.PrepayBalance < paymentItem.Amount)
                                    inputAmountParameters.DefaultValue = transaction.Customer.Data.PrepayBalance;
                                else
                                    inputAmountParameters.DefaultValue = paymentItem.Amount;
                            }
                            else if (!paymentItem.IsVoucher && !paymentItem.IsCurrency && paymentItem.CreditCardAuthorization == null)
                            {
                                inputAmountParameters.DefaultValue = paymentItem.Amount;
                            }
                            if (paymentItem.IsPrepayment)
                                inputAmountParameters.Message = Trl.T("Prepayment amount");
                            else
                                inputAmountParameters.Message = Trl.T("Payment amount");
                        }
                        else
                        {
                            TransServiceSupplement serviceItem = item as TransServiceSupplement;
                            if (serviceItem != null)
                            {
                                // Only a ServiceType of Service gets its amount as the default,
                                // but the message is set for every service supplement.
                                if (serviceItem.ServiceType == DbShop.ServiceTypes.Service)
                                    inputAmountParameters.DefaultValue = serviceItem.ServiceAmount;
                                inputAmountParameters.Message = Trl.T("Service amount");
                            }
                        }
                    }
                }
            }

            InputResult<decimal> amountResult = _amountManager.ReadAmount(inputAmountParameters);

            // An abort or a failure converts the amount result to a bool result and changes
            // nothing.
            if (!amountResult.IsSuccessful || amountResult.Aborted)
            {
                return amountResult.CopyAs<bool>(false, false);
            }

            decimal price = amountResult.ResultValue;

            //Set the final result.
            if (item != null)
            {
                TransArticle articleItem = item as TransArticle;
                if (articleItem != null)
                {
                    // The old price is kept for rollback; the journal entry is written before the
                    // limit check, so it stays even if the change is undone.
                    decimal oldPrice = articleItem.GetUnitPrice(bl);
                    _journalManager.JournalTime(bl, Trl.TS("Price manually changed for article {0} {1}. From price {2:N} to price {3:N}", articleItem.Data.Code, articleItem.Data.Description, articleItem.GetUnitPrice(bl), price));
                    articleItem.SetUnitPrice(price);
                    // If CheckMaxLineAmount fails, the override is cleared back to the old price;
                    // otherwise the supervisor who granted ChangePrice is recorded, the display is
                    // updated and promotions are rechecked.
                    if (!bl.CheckMaxLineAmount(articleItem))
                    {
                        articleItem.ClearPriceOverride(oldPrice);
                    }
                    else
                    {
                        articleItem.SupervisorID = bl.PermissionGranterID("ChangePrice");
                        bl.UpdateDisplays(display => display.Article(articleItem));
                        bl.PRM.CheckPromotionsToRecalculate(transaction, articleItem);
                    }
                }
                else
                {
                    TransMenu menuItem = item as TransMenu;
                    if (menuItem != null)
                    {
                        decimal oldPrice = menuItem.GetMenuPrice(bl);
                        _journalManager.JournalTime(bl, Trl.TS("Price manually changed for menu {0} {1}. From price {2:N} to price {3:N}", menuItem.Data.Code, menuItem.Data.Description, menuItem.GetMenuPrice(bl), price));
                        menuItem.SetMenuPrice(price);
                        if (!bl.CheckMaxLineAmount(menuItem))
                        {
                            // Menus roll back by setting the old menu price again.
                            menuItem.SetMenuPrice(oldPrice);
                        }
                        else
                        {
                            menuItem.SupervisorID = bl.PermissionGranterID("ChangePrice");
                            bl.UpdateDisplays(display => display.Menu(menuItem));
                            bl.PRM.CheckPromotionsToRecalculate(transaction, menuItem);
                        }
                    }
                    else
                    {
                        TransServiceSupplement serviceItem = item as TransServiceSupplement;
                        if (serviceItem != null)
                        {
                            _journalManager.JournalTime(bl, Trl.TS("Service amount manually changed from {0:N} to {1:N}.", serviceItem.ServiceAmount, price));
                            serviceItem.ServiceAmount = price;
                        }
                        else
                        {
                            TransPayment paymentItem = item as TransPayment;
                            if (paymentItem != null)
                            {
                                // When overtendering is allowed, the cap is decimal.MaxValue, so
                                // only IsValidAmount limits the amount. Otherwise the cap is the
                                // amount still to pay, computed by AmountToPay(paymentItem).
                                decimal amountToPay = decimal.MaxValue;
                                if (!paymentItem.GetOvertenderingAllowed(bl))
                                    amountToPay = transaction.AmountToPay(paymentItem);

                                if (!paymentItem.Data.IsValidAmount(price, bl.DB.SystemParameters.SystemCurrency, null, out string message, out decimal? amountInCurrency))
                                    return new ErrorResult<bool>(message, true);

                                // For example, with 80 left to pay and 100 entered, the change is
                                // refused.
                                if (price > amountToPay)
                                {
                                    return new ErrorResult<bool>(Trl.T("The payment amount cannot be higher than the amount to pay"), true);
                                }

                                // For a cash prepayment, the prompt repeats until the cash given
                                // covers the price. For example, with a price of 20 and 15
                                // entered, it asks again; cancelling returns an error.
                                if (paymentItem.IsCash && paymentItem.IsPrepayment)
                                {
                                    decimal cashAmount;
                                    do
                                    {
                                        if (!bl.AmountInput(Trl.T("Enter cash given\namount"), out cashAmount, price, false))
                                        {
                                            price = 0;
                                            return new ErrorResult<bool>(MessageTypes.Error);
                                        }
                                    } while (cashAmount < price);
                                    paymentItem.CashAmount = cashAmount;
                                }

                                // An entered 0 leaves the payment amount unchanged, but the totals
                                // below are still recalculated.
                                if (price != 0)
                                {
                                    paymentItem.Amount = price;
                                    bl.UpdateDisplays(display => display.PaymentAndToPay(paymentItem, transaction.AmountToPay()));
                                }
                            }
                        }
                    }
                }
                // Totals, the item list and the after-change notification run for every item kind
                // that reaches this point.
                transaction.CalculateTransTotal(bl);
                bl.RefreshTransactionItems(false);
                bl.PM.AfterManualChangeItemQuantityOrPrice(item);
            }
            else
            {
                // With no item, the price is only buffered on the transaction and shown.
                transaction.PriceBuffer = price;
                bl.UpdateDisplays(display => display.Price(transaction.PriceBuffer));
            }

            return new SuccessResult<bool>(true);
        }

        public IResult<bool> CanSetManualPrice(ManualPriceContext manualPriceContext)
        {
            if (manualPriceContext.TransArticle == null)
            {
                return new ErrorResult<bool>(Trl.T("Cannot set price on this item."), MessageTypes.Error, true);
            }

            // CalculateUnitPrice returns decimal.MaxValue to mark an article with no price.
            manualPriceContext.PriceIsMissing = manualPriceContext.TransArticle.CalculateUnitPrice(manualPriceContext.BLogic) == decimal.MaxValue;

            // When missing prices may not be set, only a missing price fails, and any other
            // article passes.
            if (!manualPriceContext.CanSetMissingPrices)
            {
                if (manualPriceContext.PriceIsMissing)
                {
                    return new ErrorResult<bool>(Trl.T("Cannot set the missing price on this item."), MessageTypes.Error, true);
                }
                return new SuccessResult<bool>(true);
            }

            // decimal.MinValue in ManualPrice means no price was supplied; a supplied price is
            // accepted as it is.
            decimal price = decimal.MinValue;

            //Try to set the price using the transaction's price buffer
            if (manualPriceContext.CanSetMissingPrices && manualPriceContext.ManualPrice != decimal.MinValue)
            {
                return new SuccessResult<bool>(true);
            }

            // A null owner transaction yields null, which is not true, so this falls through;
            // otherwise the buffered price is copied into the context.
            if (manualPriceContext.TransArticle.OwnerTransaction?.GetPriceBuffer(out price) == true)
            {
                manualPriceContext.ManualPrice = price;
                return new SuccessResult<bool>(true);
            }

            // All the remaining paths succeed; a missing price is left for SetManualPrice to
            // prompt for.
            if (manualPriceContext.PriceIsMissing )
            {
                return new SuccessResult<bool>(true);
            }

            return new SuccessResult<bool>(true);
        }

        public IResult<bool> SetManualPrice(ManualPriceContext manualPriceContext)
        {
            // The precheck may also fill ManualPrice from the price buffer and sets
            // PriceIsMissing, both of which are used below.
            IResult<bool> canSetManualPriceResult = CanSetManualPrice(manualPriceContext);
            if (!canSetManualPriceResult.IsSuccessful)
            {
                return canSetManualPriceResult;
            }


            //Try to set the price using the transaction's price buffer
            if (manualPriceContext.ManualPrice != decimal.MinValue)
            {
                // PriceIsMissing is not updated on this path, and success is returned after the
                // menu price has been synced.
                manualPriceContext.TransArticle.SetUnitPrice(manualPriceContext.ManualPrice.ToDecimal());
                SetMenuArticlePrice(manualPriceContext);
                return new SuccessResult<bool>(true);
            }

            if (manualPriceContext.PriceIsMissing && manualPriceContext.Interactive)
            {
                // Ask for price (no need to trying to ask for price if the price is not missing and the screen is not interactive)
                manualPriceContext.Message = GetUserPriceMessage(manualPriceContext);

                try
                {
                    // The barcode reader is disabled while the prompt is open; the finally block
                    // re-enables it even if the input throws.
                    manualPriceContext.BLogic.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
                    InputResult<decimal> askPriceResult = manualPriceContext.BLogic.InputAmount(manualPriceContext.Message);
                    // The result decides Interactive, which also becomes the flag on the
                    // missing-price error below.
                    manualPriceContext.Interactive = askPriceResult.IsInteractive;
                    if (manualPriceContext.Interactive && !askPriceResult.Aborted && askPriceResult.IsSuccessful)
                    {
                        manualPriceContext.TransArticle.SetUnitPrice(askPriceResult.ResultValue);
                        // PriceIsMissing is recomputed from the article's ManualPrice flag after
                        // the price is set.
                        manualPriceContext.PriceIsMissing = !manualPriceContext.TransArticle.ManualPrice;
                    }
                    // The result message replaces the prompt text and becomes the error text below
                    // if the price is still missing.
                    manualPriceContext.Message = askPriceResult.ResultMessage;
                }
                finally
                {
                    manualPriceContext.BLogic.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
                }
            }

            // The menu sync runs even when no price was set.
            SetMenuArticlePrice(manualPriceContext);

            if (manualPriceContext.PriceIsMissing)
            {
                // When Message is null, a fixed mandatory-price text is used.
                return new ErrorResult<bool>(manualPriceContext.Message ?? Trl.T("Article does not have a default price so a price is mandatory. Price is missing in the request."), manualPriceContext.Interactive);
            }

            return new SuccessResult<bool>(true);
        }

        private void SetMenuArticlePrice(ManualPriceContext manualPriceContext)
        {
            TransArticle item = manualPriceContext.TransArticle;
            // Only a menu that allows article price changes, holding an article with no menu price
            // of its own, gets one derived from the recalculated unit price.
            if (item.OwnerMenu != null && item.OwnerMenu.MayModifyArticlePrices && !item.HasMenuPrice)
            {
                item.SetMenuPrice(item.CalculateUnitPrice(manualPriceContext.BLogic));
            }
        }

        private string GetUserPriceMessage(ManualPriceContext manualPriceContext)
        {
            TransArticle item = manualPriceContext.TransArticle;
            // Because && binds tighter than ||, this reads as "by weight" OR (a barcode exists AND
            // it includes weight); either case asks for a per-kilo price.
            if (item.GetMeasureUnit(manualPriceContext.BLogic).Type == DbMeasureUnit.MeasureUnitTypes.ByWeight
                || item.Barcode != null && item.Barcode.IncludesWeight)
                return Trl.T("Enter price per kilo\n{0}", item.Data.Description);

            return Trl.T("Enter price\n{0}", item.Data.Description);
        }
    }
}
