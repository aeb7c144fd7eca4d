/*
 * Runs a fixed, ordered list of checks on a transaction before it is closed, then the MC module's
 * own close checks. ExecuteChecks stops at the first check that returns false, so a later check
 * runs only when every earlier one passed, and the MC checks run only if the whole list passed.
 * Several checks do more than test: they show messages, reset payments, remove cash-back payments
 * or call DDM.SendCredits. Their order therefore decides which side effects have already happened
 * when a failure stops the sequence. A null BLogic or transaction skips every check and returns
 * true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public static class CloseTransactionChecks
    {
        public static bool ExecuteChecks(BLogic bl, Transaction transaction)
        {
            bool allOk = true;
            if (bl != null && transaction != null)
            {
                foreach (var check in _checksBeforeCloseTransactionEvent)
                {
                    Trace.TrcFull("Exectuting CloseTransaction check: " + check.GetMethodInfo()?.Name);
                    allOk &= check(bl, transaction);
                    if (!allOk)
                    {
                        Trace.Trc("CloseTransaction check '" + check.GetMethodInfo()?.Name + "' failed");
                        break;
                    }
                }

                if(allOk)
                {
                    allOk &= bl.MC.ExecuteChecksOnCloseTransaction(bl, transaction);
                    if (!allOk)
                        Trace.Trc("CloseTransaction check MC.ExecuteChecksOnCloseTransaction failed");
                }
            }
            return allOk;
        }

        /// <summary>
        /// Order matters: the total and partial storno checks run first, the VAT and fiscal data
        /// checks run before CheckSendCredits, and CheckAmountPaid, which resets payments, runs
        /// last.
        /// </summary>
        private static readonly List<System.Func<BLogic, Transaction, bool>> _checksBeforeCloseTransactionEvent = new List<System.Func<BLogic, Transaction, bool>>() {
            CheckTransactionTotalOverflow,
            CheckPartialStornoReturnItem,
            CheckNoPrepayRechargeVatPresent,
            CheckNoArticlePrepayVatIdDefinedForShop,
            CheckPaymentsAmountAgainstAmountToPay,
            CheckCustomerFiscalData,
            CheckFiscalRequirements,
            CheckSendCredits,
            CheckFiscalPrinterRelated,
            CheckSlaveTill,
            CheckVoucherPaymentsVsRemovedArticles,
            CheckAmountPaid
        };

        /// <summary>
        /// Rejects totals of ten billion or more: 9,999,999,999.99 passes and 10,000,000,000 fails.
        /// </summary>
        private static bool CheckTransactionTotalOverflow(BLogic bl, Transaction transaction)
        {
            if (transaction.Total >= 10000000000m)
            {
                bl.MsgError(Trl.T("The total amount of the transaction is too high!"), int.MaxValue);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only when a partial storno is resumed, and fails when every article and menu has
        /// quantity 0. Counted articles are tested with GetQuantity and the others with
        /// GetNotCountedQty; other item kinds are ignored.
        /// </summary>
        private static bool CheckPartialStornoReturnItem(BLogic bl, Transaction transaction)
        {
            bool someItemIsNotStorno = false;
            if (transaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
            {
                foreach (var item in transaction.GetTransactionItems<TransItem>(true))
                {
                    if (item is TransArticle article)
                    {
                        bool countedArticleNotStorno = article.GetIsCountedArticle(bl) && article.GetQuantity(bl) != 0;
                        bool notCountedArticleNotStorno = !article.GetIsCountedArticle(bl) && article.GetNotCountedQty(bl) != 0;
                        if (countedArticleNotStorno || notCountedArticleNotStorno)
                        {
                            someItemIsNotStorno = true;
                        }
                    }
                    else if (item is TransMenu menu)
                    {
                        if (menu.GetQuantity(bl) != 0)
                        {
                            someItemIsNotStorno = true;
                        }
                    }
                }
                if (!someItemIsNotStorno)
                {
                    bl.MsgError(Trl.T("Change the quantity of at least 1 item to save the transaction.\r\nClose operation aborted.\r\nTo abort the partial storno function, use the function cancel."), int.MaxValue);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Any remaining amount, positive or negative, fails. Payments are reset before the message
        /// is built, so the message shows the amount due after the reset.
        /// </summary>
        private static bool CheckAmountPaid(BLogic bl, Transaction transaction)
        {
            if (transaction.AmountToPay() != 0m)
            {
                bl.ProcessResetPayments(transaction, false);
                bl.MsgError(Trl.T("The amount {0:N} is not yet paid!\nChoose a payment.", transaction.AmountToPay()), int.MaxValue);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails only for a prepayment customer under the prepay country rules when the shop's
        /// recharge VAT id is 0.
        /// </summary>
        private static bool CheckNoPrepayRechargeVatPresent(BLogic bl, Transaction transaction)
        {
            if (transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment && bl.PPM.UsePrepayCountrySpecialRules && bl.DB.Shop.PrepayRechargeVatID == 0L)
            {
                bl.MsgError(Trl.T("No vat found for shop prepay Recharge Vat.\nTransaction cannot be closed."), int.MaxValue);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when the transaction is VAT-exempt and the shop's exemption VAT id is 0.
        /// </summary>
        private static bool CheckNoArticlePrepayVatIdDefinedForShop(BLogic bl, Transaction transaction)
        {
            if (bl.PPM.IsVatExemptedTransaction(transaction) && bl.DB.Shop.VATExemptionID == 0L)
            {
                bl.MsgError(Trl.T("No exempt vat defined for this shop.\nTransaction cannot be closed."), int.MaxValue);
                return false;
            }
            return true;
        }

        /// <summary>
        /// On failure it warns, removes every cash-back payment and refreshes the item list after
        /// each removal.
        /// </summary>
        private static bool CheckPaymentsAmountAgainstAmountToPay(BLogic bl, Transaction transaction)
        {
            if (!bl.CheckPaymentsAmountVsAmountToPay(transaction))
            {
                bl.MsgWarning(Trl.T("It is not possible to close the transaction (payments exceed due amount)"), int.MaxValue);
                IEnumerable<TransPayment> cashBackPayments = transaction.GetPayments(bl).Where((TransPayment p) => p.IsCashBack);
                foreach (TransPayment item in cashBackPayments)
                {
                    transaction.RemoveItem(item);
                    bl.RefreshTransactionItems();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// A fiscal data failure resets payments with the flag set to true, while CheckAmountPaid
        /// passes false.
        /// </summary>
        private static bool CheckCustomerFiscalData(BLogic bl, Transaction transaction)
        {
            if (!bl.CheckFiscalData(transaction))
            {
                bl.ProcessResetPayments(transaction, true);
                return false;
            }
            return true;
        }

        private static bool CheckFiscalRequirements(BLogic bl, Transaction transaction)
        {
            if (!bl.MC.CheckFiscalRequirements(bl, transaction))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whatever DDM.SendCredits does happens here, before the printer, slave till, voucher and
        /// amount-paid checks can still stop the close.
        /// </summary>
        private static bool CheckSendCredits(BLogic bl, Transaction transaction)
        {
            if (!bl.DDM.SendCredits(transaction))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only with a fiscal printer. It first applies the MC negative-transaction rule.
        /// Then, unless the FiscalPrinterManageNotCollectedPayHigherTotal event returns true, it
        /// checks that not-collected payments do not exceed the printed part of the total.
        /// </summary>
        private static bool CheckFiscalPrinterRelated(BLogic bl, Transaction transaction)
        {
            if (bl.IsFiscalPrinterPresent())
            {
                if (!bl.MC.IsAllowedNegativeTransaction(bl, transaction))
                {
                    return false;
                }
                if (!(bool)bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterManageNotCollectedPayHigherTotal, null, null))
                {
                    decimal notPrintedTotal = 0m;
                    decimal notCollectedAmount = 0m;
                    string notPrintedArticles = "";
                    foreach (TransArticle item in transaction.GetItems(TransItem.ItemTypes.TransArticle))
                    {
                        if (item.GetDoNotPrint(bl))
                        {
                            notPrintedTotal += item.GetTotalPrice(bl);
                            notPrintedArticles += "\n" + item.GetSafeQuantity(bl) + " x " + item.GetDescription(bl);
                        }
                    }
                    if (notPrintedTotal != 0m)
                    {
                        foreach (TransPayment payment in transaction.GetPayments(bl))
                        {
                            if (!payment.IsCollected && !payment.IsPrepayment)
                            {
                                notCollectedAmount += payment.Amount;
                            }
                        }
                        // Example: a total of 100 with 30 in not-printed articles leaves 70
                        // printed; not-collected, non-prepayment payments of 80 fail and 70
                        // passes.
                        if (notCollectedAmount > transaction.Total - notPrintedTotal)
                        {
                            string message = Trl.T("The transaction contains printed and not printed articles\ncan not be paid with not collected payment.\nPlease make two separate bill for the two different article types\nor change payment type.\nNot printed articles are:\n") + notPrintedArticles;
                            bl.MsgError(message, int.MaxValue);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only a mobile device serving a table needs a reachable server till to close.
        /// </summary>
        private static bool CheckSlaveTill(BLogic bl, Transaction transaction)
        {
            if (bl.NodeType == MSPNodeType.MobileDevice && transaction.Table != null && !bl.TMS.Ping(MSPNodeType.Server, false, true))
            {
                bl.MsgError(Trl.T("It's not possible to close the transaction\nbecause no Server till is reachable"), int.MaxValue);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Voucher difference lines and deleted articles are not counted as active articles.
        /// </summary>
        private static bool CheckVoucherPaymentsVsRemovedArticles(BLogic bl, Transaction transaction)
        {
            List<TransArticle> transactionItems = transaction.GetTransactionItems<TransArticle>();
            int activeArticles = transactionItems.Count((TransArticle a) => a.Entered != TransItem.EnterMode.VoucherDifference && !a.Deleted);
            int deletedArticles = transactionItems.Count((TransArticle a) => a.Deleted);
            bool hasVoucherPayments = transaction.GetPayments(bl).Where((TransPayment p) => p.IsVoucher).Select((TransPayment tp) => tp.Amount)
                .Sum() > 0m;
            bool hasActiveArticles = activeArticles > 0;
            bool hasDeletedArticles = deletedArticles > 0;
            // Example: one deleted article and a voucher of 10 with nothing else fails; adding one
            // article that is not deleted passes.
            if (hasVoucherPayments && hasDeletedArticles && !hasActiveArticles)
            {
                bl.MsgWarning(Trl.T("It is not possible to close the transaction (voucher payment without articles)"), int.MaxValue);
                return false;
            }

            return true;
        }
    }
}
