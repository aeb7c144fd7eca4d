/*
 * Handles prepayment cards: it decides which articles a card may pay and which are VAT-exempt
 * under precollected VAT, proposes recharge amounts, and adds recharges to a transaction. It also
 * refunds or moves card balances and removes recharge lines that a print template added to
 * fiscal-bill XML. Refunds and transfers each build a prepayment holding a cashback payment and
 * close it with the total key, and a transfer does this twice, first emptying the source card and
 * then crediting a destination card. A recharge under precollected VAT needs a technical
 * collection article, which is loaded once from the shop configuration into a cached field,
 * cleared by ClearInnerCaches. AddPrepaymentWithResult first adds the prepayment, then records the
 * VAT mode, then checks the recharge VAT, and only then adds the collection article, removing the
 * prepayment again if that last step throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using QUAVORIX.Core.DataClasses;
using static QUAVORIX.Core.DataClasses.KeyData;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager
{
    /// <summary>
    /// Refines the default prepayment rules by tying payability and VAT exemption to the card's
    /// precollected state and its recharge VAT percent.
    /// </summary>
    public class ItalyPrepaymentManager : DefaultPrepaymentManager, IPrepaymentManager
    {
        /// <summary>
        /// Cache behind PrecollectedPrepaymentVATCollectionArticle; null means the article has not
        /// been loaded yet, and the getter then reloads it from the shop's configured article id.
        /// </summary>
        private DbArticle valueOfPrecollectedPrepaymentVATCollectionArticle;

        public ItalyPrepaymentManager(BLogic bl) : base(bl)
        {
        }

        public ItalyPrepaymentManager()
        {
        }

        /// <summary>
        /// Drops the cached collection article, the cached prepayment VAT percent and the VATs
        /// indexed by percent, so later calls read fresh shop data.
        /// </summary>
        public override void ClearInnerCaches()
        {
            valueOfPrecollectedPrepaymentVATCollectionArticle = null;
            valueOfVatPercentPrepayment = null;
            allVATsByVatPercent.Clear();
        }
        /// <summary>
        /// An article counts as exempt when either the voucher rule or the prepaid-card rule
        /// applies; the voucher test runs first and short-circuits the card test.
        /// </summary>
        public override bool IsVatExemption(TransArticle article, TransCustomer customer)
        {
            return IsVoucherVatExemption(article) || IsPrepaidVatExemption(article, customer);
        }

        /// <summary>
        /// Only the out flag of IsPrepaidAllowed is used and its return value is ignored, so the
        /// flag can be true only for a precollected card whose article VAT qualifies for exemption.
        /// </summary>
        public bool IsPrepaidVatExemption(TransArticle article, TransCustomer customer)
        {
            bool isVatExempted;
            IsPrepaidAllowed(article, customer, out isVatExempted);
            return isVatExempted;
        }

        /// <summary>
        /// Any non-zero precollected VAT payment amount, negative as well as positive, marks the
        /// whole transaction as VAT-exempted.
        /// </summary>
        public override bool IsVatExemptedTransaction(Transaction transaction)
        {
            return CalculatePreCollectedVatPaymentAmount(transaction) != 0M;
        }

        /// <summary>
        /// Only bonus discounts on prepayment cards are restricted: every other discount, or a
        /// missing customer, returns true. A bonus discount on a prepayment card is then allowed
        /// only for articles the transaction's own customer may pay.
        /// </summary>
        public override bool IsItemDiscountable(TransArticle article, TransCustomer customer, bool isBonusDiscount)
        {
            bool isVatExempted;
            return !isBonusDiscount || customer == null || customer.CardType != DbCustomer.Types.Prepayment || IsPrepaidAllowed(article, article.OwnerTransaction.Customer, out isVatExempted);
        }
        /// <summary>
        /// Uses the customer's current PrepayMode; customer must not be null because PrepayMode is
        /// read before any check.
        /// </summary>
        public bool IsPaymentAllowedToChargeCard(TransCustomer customer, DbPayment payment, out string errorMessage)
        {
            return IsPaymentAllowedToChargeCard(customer, customer.PrepayMode, payment, out errorMessage);
        }
        /// <summary>
        /// Sums the discounted price plus service amount of food articles that can be checked for
        /// exemption and are not voucher-exempt, including nested items, visited in the shop's VAT
        /// exemption priority order.
        /// </summary>
        public override decimal CalculateNonVoucherFoodAmount(Transaction transaction)
        {
            decimal result = 0;
            // Called for its effect on the exemption state before the voucher exemption is added;
            // its return value is not used here.
            IsSpecialVatExemption(transaction);
            AddExemption(VatExemptionType.Voucher);
            var items = transaction.GetTransactionItems<TransArticle>(true, null);
            if (items != null)
            {
                // Sorting does not change the sum, but it fixes the order in which exemption
                // checks run over the items.
                items = items.Cast<TransArticle>().Sort(BL, BL.DB.Shop.VATExemptionPriority).ToList();
                foreach (TransArticle myArticle in items)
                {
                    if (!myArticle.Data.NotFood && CanCheckForVatExemption(myArticle) && !IsVoucherVatExemption(myArticle))
                    {
                        result += myArticle.GetTotalDiscountedPrice(BL) + GetServiceAmount(myArticle);
                    }
                }
            }
            return result;
        }


        public override bool IsPayableWithVoucherBalance(Transaction transaction, TransArticle article)
        {
            bool result = false;
            // The customer's own voucher-balance VAT id is used, with the shop value as its
            // fallback; without a customer the shop value is taken directly.
            int VoucherBalancePrepayVatId = transaction.Customer != null ? transaction.Customer.GetVoucherBalancePrepayVatId(BL.DB.Shop.VoucherBalancePrepayVatId) : BL.DB.Shop.VoucherBalancePrepayVatId;
            DbVat bonusBalanceVat = BL.DB.GetVatByID(VoucherBalancePrepayVatId, transaction == null ? BL.BookkeepingDate : transaction.BookkeepingDate);
            // With no VAT found for that id, no article is payable with the voucher balance.
            if (bonusBalanceVat != null)
            {
                bool isVatExempted = false;
                // All four tests must pass. For example, with a bonus-balance VAT of 10% an
                // article at 22% is rejected, while a food article at 4% goes on to the exemption
                // and prepaid checks.
                if (!article.Data.NotFood && article.GetVatPercent(BL) <= bonusBalanceVat.Percent && CanCheckForVatExemption(article) && IsPrepaidAllowed(article, transaction.Customer, out isVatExempted))
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Non-prepayment cards and deleted transactions return false. Otherwise the card is not
        /// added only when both the prepaid partition and the voucher-payable non-food amount are
        /// zero, i.e. nothing in the transaction can be paid by the card.
        /// </summary>
        public override bool IsPaymentCardNotToBeAdded(decimal amountToPay, TransCustomer customer)
        {
            if (customer.CardType != DbCustomer.Types.Prepayment || customer.OwnerTransaction.Deleted)
            {
                return false;
            }
            decimal amountNotFood, amountFood, prepaidAmount;
            CalculateItemsAmountPartitions(customer.OwnerTransaction, out amountNotFood, out amountFood, out prepaidAmount);
            decimal voucherNotFoodAmount;
            CalculatePrepaidVoucherPayableAmount(customer.OwnerTransaction, out voucherNotFoodAmount);
            return prepaidAmount == 0 && voucherNotFoodAmount == 0;
        }
        /// <summary>
        /// A null customer or article gives false with no exemption. A precollected card whose
        /// recharge VAT is null is also refused. In every other case the article must be payable in
        /// the card's current mode, and on a precollected card it must also be VAT-exempt.
        /// </summary>
        public override bool IsPrepaidAllowed(TransArticle article, TransCustomer customer, out bool isVatExempted)
        {
            bool result = false;
            isVatExempted = false;
            if (!result)
            {
                if (customer != null && article != null)
                {
                    // The VAT is looked up at the owning transaction's bookkeeping date, or at the
                    // system bookkeeping date for an article not yet in a transaction, and
                    // compared against the card's recharge VAT percent under the shop's exemption
                    // mode.
                    isVatExempted = customer.IsPreCollected && IsVatExemption(BL.DB.GetVatByID(article.GetVatID(BL), article.OwnerTransaction == null ? BL.BookkeepingDate : article.OwnerTransaction.BookkeepingDate), SafeConvert.ToDecimal(customer.Data.PrepayRechargeVat), this.BL.DB.Shop.VATExemptionMode);
                    if (customer.Data.PrepayRechargeVat != null || !customer.IsPreCollected)
                        result = article.Data.IsPayable(customer.Data.CurrentPrepayMode) && (!customer.IsPreCollected | isVatExempted);
                }
            }
            return result;
        }
        /// <summary>
        /// Proposes how much to load so that the card covers what is still due, plus its low limit.
        /// When no positive load is needed, the starting sentinel value is returned.
        /// </summary>
        public override decimal ProposeCardLoadAmount(TransPrepayment transPrepayment)
        {
            // All 96 mantissa bits set with scale 0 gives decimal.MaxValue, the value returned
            // when nothing positive is proposed or when the transaction or customer is missing.
            decimal result = new decimal(-1, -1, -1, false, 0);
            Transaction myTransaction = transPrepayment.OwnerTransaction;
            TransCustomer customer = transPrepayment.Owner as TransCustomer;
            if (myTransaction != null && customer != null)
            {
                // Imponibile da pagare
                decimal paymentAmount = myTransaction.AmountToPay(DbPayment.PaymentType.Cash) -
                    ((customer.CardType == DbCustomer.Types.Prepayment && customer.IsPreCollected) ? this.CalculatePostCollectedVatItemsAmount(myTransaction) : 0);

                // Attuale saldo sulla carta
                decimal balances = customer.Data.PrepayBalanceCash +
                    customer.Data.PrepayBalanceVoucher +
                    customer.Data.PrepayBalanceBonus;
                // Calcolo valore massimo per il Low Limit
                decimal lowerLimit = customer.Data.PrepayLimitLow == DbCustomer.DefaultLimitLow ? decimal.Zero :
                    (customer.Data.PrepayLimitLow < decimal.Zero || balances < decimal.Zero ? decimal.Zero : customer.Data.PrepayLimitLow);

                // Calcolo già fatto in passato su tentativi di caricamento carta andati a buon fine
                decimal alreadyPaidAmount = 0;
                // Earlier successful load attempts in this transaction already appear as
                // prepayment payments, and their amounts are subtracted below so the same need is
                // not proposed twice.
                System.Collections.Generic.List<TransPayment> trPayments = new System.Collections.Generic.List<TransPayment>(myTransaction.GetPayments(BL));
                foreach (TransPayment t in trPayments)
                {
                    if (t.IsPrepayment)
                    {
                        alreadyPaidAmount += t.Amount;
                    }
                }

                // Worked example: cash due 50, card balances 20, low limit 10, already paid 15
                // gives 10 + 50 - 20 - 15 = 25. If balances had been 80 the result would be -35,
                // and the sentinel is returned instead.
                decimal maxLoadAmount = lowerLimit + paymentAmount - balances - alreadyPaidAmount;
                if (maxLoadAmount > decimal.Zero)
                {
                    result = maxLoadAmount;
                }
            }
            return result;
        }
        /// <summary>
        /// Applies only to prepayment cards. A missing recharge VAT is replaced by the shop's
        /// prepayment VAT after a warning, and an existing one is kept unless
        /// ConvertPrepayVATPercent reports that it changed it.
        /// </summary>
        public override void CheckCustomerVatPrepayValue(TransCustomer customer)
        {
            if (customer != null && customer.CardType == DbCustomer.Types.Prepayment)
            {
                if (!customer.Data.PrepayRechargeVat.HasValue)
                {
                    BL.MsgWarning(Trl.T("This customer card was without Prepay Recharge Vat value.\nThe Card will be initialized using this shop prepay Recharge Vat: {0}", this.VatPercentPrepayment), int.MaxValue);
                    customer.Data.PrepayRechargeVat = this.VatPercentPrepayment;
                }
                else
                {
                    decimal vatPercent = customer.Data.PrepayRechargeVat.Value;
                    decimal oldVatPercent = vatPercent;
                    if (ConvertPrepayVATPercent(ref vatPercent)) //if the customer card Prepay Recharge Vat does not exist in the shop, then is is re-initialized with the first available VAT percent
                    {
                        customer.Data.PrepayRechargeVat = vatPercent;
                        Trace.Trc(Trl.T("The card was charged with VAT {0}% will be changed in VAT {1}%.", oldVatPercent, customer.Data.PrepayRechargeVat));
                    }
                }
            }
        }
        /// <summary>
        /// Walks all articles, nested ones included. A forced VAT equal to the shop's exemption VAT
        /// is cleared, and every article's taxable amount is reset whether or not its VAT was
        /// forced. The same transaction instance is returned.
        /// </summary>
        public override Transaction ResetResumedPrepayForcedVat(Transaction transaction)
        {
            foreach (TransArticle transArticle in transaction.GetTransactionItems<TransArticle>(true, null))
            {
                if (transArticle.GetForcedVatID() == BL.DB.Shop.VATExemptionID)
                {
                    transArticle.ForceVatID(0);
                }
                transArticle.SetTaxableAmount(decimal.MinValue);
            }
            return transaction;
        }
        /// <summary>
        /// Validates the customer and any earlier prepayment, then resolves the payment and checks
        /// that it may charge the card. Only after that does it add the prepayment, record the VAT
        /// mode and, for precollected prepayment cards, add the VAT collection article.
        /// </summary>
        public override AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, QUAVORIX.Core.DataClasses.PrepayMode prepayVATMode, out string errMsg, DbPayment.PaymentType paymentType, decimal? requestedForcedAmount = null, QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization creditCardAuthorization = null)
        {
            AddPrepaymentResult result = AddPrepaymentResult.NotAdded;
            errMsg = "";
            DbCurrency currency = null;
            DbDigitalPayment digital = null;
            TransCustomer customer = workingTransaction.Customer;
            if (customer == null)
            {
                result = AddPrepaymentResult.ErrorNoCustomer;
            }
            else if (customer.CardType == DbCustomer.Types.Prepayment ||
                          (customer.Data.Type == DbCustomer.Types.Credit) ||
                          (customer.Data.Type == DbCustomer.Types.Credit))
            {
                // One already processed prepayment on the customer is enough to refuse a second
                // one in the same transaction.
                TransPrepayment[] preps = customer.GetTransactionItems<TransPrepayment>(true, null).ToArray();
                if (preps.Any(tp => tp.HasBeenProcessed))
                {
                    return AddPrepaymentResult.ErrorPrepaymentAlreadyInTransaction;
                }

                if (prepayVATMode == PrepayMode.Undefined)
                {
                    prepayVATMode = PrepayMode.PreCollectedVAT;
                }
                // The amount comes from the caller when given, otherwise from the numeric buffer
                // typed before the key. A zero buffer leaves the amount for AddPrepayment to
                // decide.
                decimal amount,
                    forcedAmount =
                     (decimal)(requestedForcedAmount.HasValue ? requestedForcedAmount : workingTransaction.GetDecimalBuffer());

                amount = forcedAmount; //Force amount and forcedAmount with buffer value: this will be changed in the next lines if necessary

                if (amount > 0)
                    Trace.Trc("The prepayment amount '{0}' is given from buffer.", amount);

                // A negative id encodes a currency: -3 selects currency 3, and the currency's own
                // payment id is then used. For credit cards the id names a digital payment, which
                // is mapped to its payment id the same way.
                if (paymentID < 0)
                {
                    currency = BL.DB.GetCurrencyByID(-1 * paymentID);
                    if (currency == null)
                    {
                        return AddPrepaymentResult.ErrorInvalidCurrency;
                    }
                    paymentID = currency.PaymentID;
                }
                else if (paymentType == DbPayment.PaymentType.CreditCard)
                {
                    digital = BL.DB.GetDigitalPaymentByID(paymentID);
                    if (digital == null)
                    {
                        return AddPrepaymentResult.ErrorInvalidDigital;
                    }
                    paymentID = digital.PaymentID;
                }



                DbPayment payment = BL.DB.GetPaymentByID(paymentID);
                if (payment == null)
                {
                    // Returned with errMsg still empty, unlike ErrorPaymentNotAllowed, which
                    // carries the reason set by IsPaymentAllowedToChargeCard.
                    return AddPrepaymentResult.NotAdded;
                }
                else if (IsPaymentAllowedToChargeCard(customer, prepayVATMode, payment, out errMsg))
                {
                    // The currency id is passed when one was resolved, otherwise the digital
                    // payment id, otherwise 0.
                    TransPrepayment addedPayment = customer.AddPrepayment(BL, payment.ID, amount, forcedAmount, (currency != null ? currency.ID : digital != null ? digital.ID : 0), false, creditCardAuthorization);
                    if (addedPayment != null)
                    {
                        // The chosen mode is recorded on the customer even when it did not change;
                        // items are refreshed only when the mode actually changes.
                        customer.SetCustomField(FldNamePrepayModeSet, prepayVATMode);
                        if (customer.PrepayMode != prepayVATMode)
                        {
                            customer.PrepayMode = prepayVATMode;
                            BL.RefreshTransactionItems(false);
                        }
                        // per le carte Prepay senza valore dell'iva di ricarica imposta il valore del parametro dello shop e lancia un messaggio
                        CheckCustomerVatPrepayValue(customer);


                        // On failure the just-added prepayment is removed again and the specific
                        // error code is kept. The refresh runs on both paths so the item list
                        // matches what remains.
                        if (customer.CardType == DbCustomer.Types.Prepayment && prepayVATMode == PrepayMode.PreCollectedVAT)
                        {
                            try
                            {
                                this.AddPrecollectedPrepaymentArticle(addedPayment);
                            }
                            catch (Exception e)
                            {
                                Trace.LogException(e);
                                customer.RemoveItem(addedPayment);
                                result = AddPrepaymentResult.ErrorMissingPrecollectArticle;
                            }
                            BL.RefreshTransactionItems(false);
                        }
                        // Added is also reported when AddPrecollectedPrepaymentArticle returns
                        // false without throwing, for example when both the cash and voucher
                        // amounts are zero.
                        if (result != AddPrepaymentResult.ErrorMissingPrecollectArticle)
                            result = AddPrepaymentResult.Added;
                    }
                    else
                    {
                        result = AddPrepaymentResult.NotAdded;
                    }
                }
                else
                {
                    result = AddPrepaymentResult.ErrorPaymentNotAllowed;
                }
            }
            else
            {
                result = AddPrepaymentResult.ErrorNotAPrepayedCard;
            }
            return result;
        }
        /// <summary>
        /// Refunds part or all of a prepayment card balance as a negative cashback payment and
        /// closes the transaction with the total key. Every exit, including early returns and
        /// cancels, goes through the finally block, which reinitialises the transaction.
        /// </summary>
        public override void ResetPrepaymentCardBalance(ResetPrepaymentMode resetMode, bool showAlphanumericKeypad, ref Transaction transaction, bool searchByCustomerDescription = false)
        {
            try
            {
                var myTransaction = transaction;

                KeypadParameters kPPars = new KeypadParameters(
                    Trl.T("Prepayment reset\nEnter card number"), 30);
                // A card swipe closes the keypad and delivers a CardInfo in ObjectValue instead of
                // typed text.
                kPPars.CloseEventObjectTypes.AddType(typeof(CardInfo));

                KeypadResult result;
                CardInfo info = null;
                string cardCode = null;
                if (!searchByCustomerDescription)
                {
                    if (showAlphanumericKeypad)
                    {
                        if (!BL.AlphaKeypad(kPPars, out result))
                            return;
                    }
                    else if (!BL.NumericKeypad(kPPars, out result))
                        return;

                    if (result.ObjectValue != null && result.ObjectValue is CardInfo)
                    {
                        info = (CardInfo)result.ObjectValue;
                        if (!BL.DecodeBadge(info))
                            return;
                    }
                    // StringValue is taken even after a swipe, so both a decoded badge and a typed
                    // code reach AddCustomer.
                    cardCode = result.StringValue;
                }
                else
                {
                    // Cancelling the search, or confirming without a customer, aborts the reset.
                    if (BL.SearchCustomerByDescription(Trl.T("Customer name or card number"), false, StringMatchingMode.BeginsWithOrContains, out info, out DbCustomer customer))
                    {
                        if (customer == null)
                        {
                            return;
                        }
                        cardCode = customer.CardNum;
                    }
                    else
                    {
                        return;
                    }
                }

                // The result of AddCustomer is not checked; the customer read back from the
                // transaction is what decides whether to go on.
                BL.AddCustomer(info, cardCode, false, true);

                TransCustomer sourceCustomer = myTransaction.Customer;
                if (sourceCustomer == null)
                {
                    return;
                }
                else if (sourceCustomer.Data.Type == DbCustomer.Types.Identification || sourceCustomer.Data.Type == DbCustomer.Types.Credit)
                {
                    BL.MsgError(Trl.T("This customer card is not prepayment!"), int.MaxValue);
                    return;
                }
                else if (IsSuspendedOperationOnCard(sourceCustomer.Data.CardNum))
                {
                    return;
                }
                else if (sourceCustomer.CardType == DbCustomer.Types.Credit)
                {
                    BL.ProcessPrepaymentToCredit(false, true);
                }

                // Cash is always refundable and voucher only in Total mode. The bonus enters just
                // the emptiness check: cash 0, voucher 0 and bonus 5 passes that check, but still
                // limits the refund to 0.
                decimal totalBalance = sourceCustomer.Data.PrepayBalanceCash;

                if (resetMode == ResetPrepaymentMode.Total)
                    totalBalance += sourceCustomer.Data.PrepayBalanceVoucher;

                if ((totalBalance + sourceCustomer.Data.PrepayBalanceBonus) <= 0)
                {
                    BL.MsgError(Trl.T("There is no more money on this card.\nThis function is not allowed."), int.MaxValue);
                    return;
                }
                else if (BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"), int.MaxValue);
                    return;
                }
                decimal refundAmount;
                // Repeats the prompt until the amount does not exceed the refundable balance;
                // cancelling the input ends the reset.
                do
                {
                    if (!BL.AmountInput(Trl.T("Enter prepayment\nrefund amount"), out refundAmount, totalBalance, false, false)) return;
                }
                while (refundAmount > totalBalance);

                int paymentId = BL.DB.SystemParameters.CashbackPaymentID;

                // BonusOnly refunds through the card's own credit payment instead of the system
                // cashback payment.
                if (resetMode == ResetPrepaymentMode.BonusOnly)
                {
                    if (sourceCustomer.Data.Type != DbCustomer.Types.Credit && sourceCustomer.Data.Type != DbCustomer.Types.Credit)
                    {
                        BL.MsgError(Trl.T("This customer card is not credit and prepayment!"), int.MaxValue);
                        return;
                    }
                    BL.ProcessPrepaymentToCredit(false, true);
                    paymentId = sourceCustomer.Data.CreditPaymentID;
                }

                // Without a shop VAT matching the card's recharge percent, the refund is refused
                // before any item is created.
                if (this.GetVatIDFromPercent(sourceCustomer.Data.PrepayRechargeVat) == 0)
                {
                    BL.MsgError(Trl.T("This customer card prepay VAT does not exist on this shop\nOperation aborted!"), int.MaxValue);
                    return;
                }

                // This hook may lower the refund or switch the payment, and returning false
                // aborts.
                if (!BL.PM.ResetPrepaymentCardBalanceBeforeCreatePayment(sourceCustomer, ref refundAmount, ref paymentId))
                    return;

                refundAmount = Math.Min(refundAmount, totalBalance); //NOTE: this is also done in ResetPrepaymentCardBalanceBeforeCreatePayment

                TransPrepayment prepayment = new TransPrepayment(
                    BL.DB.Counters.GetNextTransItemID(),
                    BL.DB.Till.ID,
                    BL.CurrentOperator,
                    BL.DB.Till.ID,
                    sourceCustomer);

                prepayment.ExcludeVoucherBalanceInReset = resetMode == ResetPrepaymentMode.Full;

                TransPayment payment = new TransPayment(
                    BL.DB.Counters.GetNextTransItemID(),
                    BL.DB.Till.ID,
                    BL.CurrentOperator,
                    BL.DB.Till.ID,
                    prepayment,
                    BL.DB.GetPaymentByID(paymentId));

                // Stored before the recharge VAT is cleared at the end, so the prepayment still
                // knows which VAT the money was loaded with.
                prepayment.ResetPrepaymentCardBalanceOldVatID = this.GetVatIDFromPercent(sourceCustomer.Data.PrepayRechargeVat);
                prepayment.IsResetPrepaymentCardBalance = true;
                prepayment.Type = payment.Data.Type;
                sourceCustomer.AddItem(BL, prepayment);

                // The negative amount takes money off the card; for cash payments the cash amount
                // mirrors it.
                payment.Amount = -refundAmount;

                if (payment.IsCash)
                {
                    payment.CashAmount = payment.Amount;
                }

                // Only an exact full refund empties the bonus too. For example, cash 30 with a
                // refund of 30 forces a bonus of minus the current bonus balance.
                if (refundAmount == totalBalance)
                {
                    //if full balance repayment and the old limit is higher than 0, then set all to use value
                    prepayment.ForceVoucherBonusAmount(decimal.MaxValue, -sourceCustomer.Data.PrepayBalanceBonus);
                }

                // Keeps the prepayment listed once among the payment's dependants before the
                // payment is attached under it.
                if (payment.DependantItems.IndexOf(prepayment.ID) < 0)
                {
                    payment.DependantItems.Add(prepayment.ID);
                }
                prepayment.AddItem(BL, payment);

                prepayment.SetRevaluation(BL);

                BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                // The total key needs a price level, so the first configured one is used when the
                // transaction has none.
                if (myTransaction.Pricelevel == null)
                {
                    myTransaction.SetPricelevel(BL, BL.DB.Pricelevels[0]);
                }

                // The card ends the reset with no recharge VAT and a zero low limit;
                // CheckCustomerVatPrepayValue later sets the shop value again on the next
                // recharge.
                sourceCustomer.Data.PrepayRechargeVat = null;
                sourceCustomer.Data.PrepayLimitLow = default(decimal);
                BL.ProcessTotalKey();
            }
            finally
            {
                BL.InitTransaction(false, true, true, "ResetPrepaymentCardBalance");
            }
        }
        /// <summary>
        /// Runs in two closed transactions. The first empties the source card with a negative
        /// cashback payment, and the second loads the captured cash, voucher and bonus onto a
        /// destination card. The destination loop leaves only after a successful total, so the
        /// moved money always has to land on some card.
        /// </summary>
        public override void ProcessTransferBalance(TransferBalanceMode transferMode, CardInfo originInfo, DbCustomer originCustomer, CardInfo destinationInfo, DbCustomer destinationCustomer, ref Transaction transaction)
        {
            try
            {
                if (!BL.CheckPermission("TransferBalance"))
                    return;

                if (BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"), int.MaxValue);
                    return;
                }

                if (!BL.DBM.Online && transferMode != TransferBalanceMode.PartialToOtherCustomer)
                {
                    BL.MsgError(Trl.T("This function is not available when the till is offline"), int.MaxValue);
                    return;
                }

                // Marks a running transfer; the finally block always clears it, together with
                // reinitialising the transaction.
                _isTransferBalanceInProcess = true;

                CardInfo info = originInfo;
                DbCustomer customer = originCustomer;
                if (!GetCustomerIfMissing(
                    Trl.T("Transfer card balance:\nRead card or enter name."),
                    transferMode == TransferBalanceMode.PartialToSameCustomer, ref info, ref customer))
                {
                    return;
                }


                // Identification and credit cards cannot take part in a transfer.
                if (customer.Type == DbCustomer.Types.Identification || customer.Type == DbCustomer.Types.Credit)
                {
                    BL.MsgError(Trl.T("The selected card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the card with another one.",
                        customer.CardNum,
                        customer.Description), int.MaxValue);
                    return;
                }
                if (customer.IsWildcard && transferMode != TransferBalanceMode.PartialToOtherCustomer)
                {
                    BL.MsgError(Trl.T("This function is not available for wildcard customer cards."), int.MaxValue);
                    return;
                }
                // Cards that keep their balance on the card or allow no manual input get a
                // CardInfo built from the stored balances when none was read, so AddCustomer sees
                // the same amounts as a real read.
                if (customer.BalanceOnCard || customer.NoManualInput)
                {
                    if (info == null)
                    {
                        //simulate customer reading
                        info = new CardInfo(-1, false);
                        info.CardNum = customer.CardNum;
                        info.CashBalance = customer.PrepayBalanceCash;
                        info.VoucherBalance = customer.PrepayBalanceVoucher;
                        info.BonusBalance = customer.PrepayBalanceBonus;
                    }
                }

                if (IsSuspendedOperationOnCard(customer.CardNum))
                {
                    return;
                }

                if (BL.AddCustomer(info, customer.CardNum, false, true) != BLogic.AddCustomerResult.Ok)
                {
                    return;
                }

                TransCustomer myCustomer = transaction.Customer;
                // These balances are read once and reused unchanged as the destination amounts, so
                // both sides move the same cash, voucher and bonus.
                decimal amount = myCustomer.Data.PrepayBalanceCash;
                decimal voucher = myCustomer.Data.PrepayBalanceVoucher;
                decimal bonus = myCustomer.Data.PrepayBalanceBonus;

                TransPrepayment sourcePrepayment = new TransPrepayment(
                   BL.DB.Counters.GetNextTransItemID(),
                   BL.DB.Till.ID,
                   BL.CurrentOperator,
                   BL.DB.Till.ID,
                   myCustomer);
                myCustomer.AddItem(BL, sourcePrepayment);

                TransPayment sourcePayment = new TransPayment(
                    BL.DB.Counters.GetNextTransItemID(),
                    BL.DB.Till.ID,
                    BL.CurrentOperator,
                    BL.DB.Till.ID,
                    sourcePrepayment,
                    BL.DB.GetPaymentByID(BL.DB.SystemParameters.CashbackPaymentID));

                // Cash leaves the source card as a negative cashback payment, and the voucher and
                // bonus are forced negative just after.
                sourcePayment.Amount = -amount;

                sourcePayment.CashAmount = -amount;

                // These technical payments must not stop the flow with signature, causal or
                // comment prompts.
                sourcePayment.Data.AskSignature = false;
                sourcePayment.Data.CausalRequired = false;
                sourcePayment.Data.CommentRequired = false;

                sourcePrepayment.ForceVoucherBonusAmount(-voucher, -bonus);

                sourcePrepayment.AddItem(BL, sourcePayment);

                BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                // The source transaction id is kept to tag the destination card, since
                // ProcessTotalKey starts a new transaction.
                long firstTransactionId = transaction.ID;

                // Marker text that identifies the source card of a balance transfer.
                myCustomer.Data.OtherInfos = "_BALANCE_TRANSFER_SOURCE_";
                myCustomer.Data.PrepayLimitLow = default(decimal);
                BL.ProcessTotalKey();

                // A customer still present means the source total did not complete, so nothing is
                // loaded elsewhere.
                if (transaction.Customer != null)
                {
                    return;
                }

                if (transferMode != TransferBalanceMode.PartialToOtherCustomer)
                {
                    // The source card stays locked while the balance is outside it, except in
                    // PartialToOtherCustomer mode.
                    BL.DB.LockCustomer(customer.CardNum);
                }

                bool isOk = false;

                do
                {
                    // Each try starts from the caller's destination. The checks below clear it on
                    // failure, so the next try asks the operator for a card.
                    info = destinationInfo;
                    customer = destinationCustomer;
                    if (GetCustomerIfMissing(Trl.T("Read destination card or enter the name."), false, ref info, ref customer))
                    {
                        if (IsSuspendedOperationOnCard(customer.CardNum))
                        {
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }

                        if (customer.Type == DbCustomer.Types.Identification || customer.Type == DbCustomer.Types.Credit)
                        {
                            BL.MsgError(Trl.T("The destination card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the destination card with another one.",
                                customer.CardNum,
                                customer.Description), int.MaxValue);
                            destinationCustomer = null;
                            continue;
                        }

                        BLogic.AddCustomerResult customerCardErrorCode = BL.AddCustomer(info, customer.CardNum, false, true);

                        if (customerCardErrorCode != BLogic.AddCustomerResult.Ok)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransCustomer destinationTransCustomer = transaction.Customer;

                        if (destinationTransCustomer == null)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransPrepayment destinationPrepayment = new TransPrepayment(
                           BL.DB.Counters.GetNextTransItemID(),
                           BL.DB.Till.ID,
                           BL.CurrentOperator,
                           BL.DB.Till.ID,
                           destinationTransCustomer);

                        destinationTransCustomer.AddItem(BL, destinationPrepayment);

                        TransPayment destinationPayment = new TransPayment(
                            BL.DB.Counters.GetNextTransItemID(),
                            BL.DB.Till.ID,
                            BL.CurrentOperator,
                            BL.DB.Till.ID,
                            destinationPrepayment,
                            BL.DB.GetPaymentByID(BL.DB.SystemParameters.CashbackPaymentID));

                        destinationPayment.Amount = amount;
                        destinationPayment.CashAmount = amount;

                        destinationPayment.Data.AskSignature = false;
                        destinationPayment.Data.CausalRequired = false;
                        destinationPayment.Data.CommentRequired = false;

                        destinationPrepayment.ForceVoucherBonusAmount(voucher, bonus);

                        destinationPrepayment.AddItem(BL, destinationPayment);

                        BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                        BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                        bool incompatibleCards = false;

                        // Missing recharge VATs are filled in first, so the comparison below sees
                        // the effective values of both cards.
                        CheckCustomerVatPrepayValue(destinationTransCustomer);
                        CheckCustomerVatPrepayValue(myCustomer);
                        string errMsg = "";

                        // The cards must share a prepay mode, and under precollected VAT also the
                        // same recharge VAT percent; otherwise the destination is removed and
                        // another card is requested.
                        if (destinationTransCustomer.PrepayMode != myCustomer.PrepayMode)
                        {
                            errMsg = Trl.T("The 2 cards are incompatible. First card is {0}, second card is {1}.\nChange the destination card with another one.",
                            Trl.TrlEnum(myCustomer.PrepayMode), Trl.TrlEnum(destinationTransCustomer.PrepayMode));
                            incompatibleCards = true;
                        }
                        else if (destinationTransCustomer.PrepayMode == PrepayMode.PreCollectedVAT)
                        {
                            //modifica: anche se prepay mode pulito (uguale a PreCollected) rimangono i valori del prepay recharge vat
                            //Ora obbligo che siano anche dello stesso valore
                            if (destinationTransCustomer.Data.PrepayRechargeVat != myCustomer.Data.PrepayRechargeVat)
                            {
                                errMsg = Trl.T("The 2 cards are incompatible. Prepay Recharge VAT of second card is not the same as the first one\n" +
                                    "Change the destination card with another one.");
                                incompatibleCards = true;
                            }
                        }
                        if (incompatibleCards)
                        {
                            BL.MsgError(errMsg, int.MaxValue);
                            transaction.RemoveCustomer(BL, true);
                            BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }
                        // Balance limits are recalculated with the loaded amounts, and a card
                        // whose limits reject them is replaced.
                        if (!destinationTransCustomer.CalculateBalances(BL, true))
                        {
                            BL.MsgError(Trl.T("The balance limits of the card are incompatible with this operation.\nChange the destination card with another one."), int.MaxValue);
                            transaction.RemoveCustomer(BL, true);
                            BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }


                        destinationTransCustomer.Data.OtherInfos = string.Format("_BALANCE_TRANSFER_DESTINATION_{0}", firstTransactionId);

                        BL.ProcessTotalKey();

                        // The loop ends only when the total key has cleared the customer;
                        // otherwise the card is removed so a new one can be read.
                        if (transaction.Customer == null)
                        {
                            isOk = true;
                        }
                        else
                        {
                            Trace.Trc("Remove the destination customer to permit the insert of a new card.");
                            transaction.RemoveCustomer(BL, true);
                            BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                        }
                    }
                    else
                    {
                        // Cancelling the destination makes the source card the next destination,
                        // so the balance is loaded back onto it.
                        destinationCustomer = myCustomer.Data;
                        BL.MsgInfo(Trl.T("Canceling transfer balance operation on user request..."), int.MaxValue);
                    }

                } while (!isOk);
            }
            finally
            {
                BL.InitTransaction(false, true, true, "ProcessTransferBalance");
                _isTransferBalanceInProcess = false;
            }
        }
        /// <summary>
        /// For each prepayment payment node, removes at most one article node with quantity 1, the
        /// payment's code and the description "Ricarica " plus the payment description. It returns
        /// whether any node was removed.
        /// </summary>
        public override bool RemoveFakePrepaymentArticleAddedByPrintTemplate(XmlNode nodeFiscalBill)
        {
            bool itemsHaveBeenRemoved = false;
            if (nodeFiscalBill != null)
            {
                XmlNode nFoundNode;
                foreach (XmlNode nPayment in nodeFiscalBill.SelectNodes("payment[prepayment='true']"))
                {
                    string paymentCode = nPayment.SelectSingleNode("code")?.InnerText;
                    string paymentDescription = nPayment.SelectSingleNode("description")?.InnerText;
                    nFoundNode = nodeFiscalBill.SelectSingleNode("trans-item[@type='article'][description=" + ToXPathLiteral("Ricarica " + paymentDescription) + "][quantity=1][code=" + ToXPathLiteral(paymentCode) + "]");
                    if (nFoundNode != null)
                    {
                        nodeFiscalBill.RemoveChild(nFoundNode);
                        itemsHaveBeenRemoved = true;
                    }
                }
            }
            return itemsHaveBeenRemoved;
        }

        /// <summary>
        /// XPath 1.0 has no escape character. A value without ' is wrapped in ' quotes, one without
        /// " is wrapped in " quotes, and one with both is built with concat: a'b"c becomes
        /// concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Adds one technical article per recharge: at the card's recharge VAT when the prepayment
        /// has cash, otherwise at the shop's exemption VAT when it has only a voucher amount. Any
        /// exception is wrapped in an ApplicationException for the caller to handle.
        /// </summary>
        protected override bool AddPrecollectedPrepaymentArticle(TransPrepayment myTransPrepayment)
        {
            bool result = false;
            TransCustomer customer = myTransPrepayment.OwnerTransaction.Customer;

            // Only cards currently in precollected VAT mode get the article; any other mode
            // returns false without changes.
            if (myTransPrepayment != null && customer != null && customer.Data.CurrentPrepayMode == PrepayMode.PreCollectedVAT)
            {
                try
                {
                    int vatID = this.GetVatIDFromPercent(myTransPrepayment.OwnerTransaction.Customer.Data.PrepayRechargeVat);
                    Trace.Assert(vatID > 0, "Cannot perform prepayment, since this shop has no VAT at " + customer.Data.PrepayRechargeVat + "%");

                    decimal cashAmount = myTransPrepayment.CashAmount;
                    if (cashAmount != 0)
                    {
                        Trace.Assert(this.SetVatCollectionArticle(myTransPrepayment, vatID, cashAmount) != null, "Could not precollect VAT on cash amount = " + cashAmount);
                        result = true;
                    }

                    // Cash takes precedence, so a prepayment with both cash and voucher gets only
                    // the cash article.
                    if (!result)
                    {
                        decimal voucherAmount = myTransPrepayment.VoucherAmount;
                        if (voucherAmount != 0)
                        {
                            Trace.Assert(BL.DB.Shop.VATExemptionID > 0, "Cannot perform prepayment, since this shop has no VAT configured for exemption");
                            Trace.Assert(this.SetVatCollectionArticle(myTransPrepayment, BL.DB.Shop.VATExemptionID, voucherAmount) != null, "Could not exempt VAT on voucher amount = " + voucherAmount);
                            result = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new ApplicationException("Could not add technical article for precollected prepayment", e);
                }
            }
            return result;
        }

        /// <summary>
        /// True only for the configured collection article that still carries its compliance flag.
        /// An article inside a transaction with a customer must also sit under a prepayment that
        /// belongs to that customer.
        /// </summary>
        public override bool IsVatCollectionArticle(TransArticle article)
        {
            if (article != null && PrecollectedPrepaymentVATCollectionArticle != null)
            {
                if (article.Data.ID == PrecollectedPrepaymentVATCollectionArticle.ID)
                {
                    if (article.OwnerTransaction == null || article.OwnerTransaction.Customer == null || article.OwnerTransaction.Customer.GetItem(article.Owner as TransPrepayment) != null)
                    {
                        return (SafeConvert.ToBoolean(article.Data["compliantWithVATPrecollection"]));
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reuses the collection article already under the prepayment for this VAT, or adds a copy
        /// of the configured one priced at the gross amount. It then forces the VAT, sets the unit
        /// price and builds the description, marked exempt or precollected.
        /// </summary>
        protected TransArticle SetVatCollectionArticle(TransPrepayment myTransPrepayment, int VATId, decimal grossAmount)
        {
            TransArticle myVatCollectionArticle = null;
            foreach (TransArticle tta in myTransPrepayment.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (this.IsVatCollectionArticle(tta, VATId))
                {
                    myVatCollectionArticle = tta;
                    break;
                }
            }

            DbPrice myPrice = null;
            DbPricelevel myPricelevel = myTransPrepayment.OwnerTransaction.Pricelevel;
            // A failure while pricing or adding the article is logged rather than thrown, and the
            // method continues with whatever article was found.
            try
            {
                myPrice = new DbPrice(this.PrecollectedPrepaymentVATCollectionArticle.ID, grossAmount
                    , null, myPricelevel.ID, 0, 0
                    , myPricelevel.GlobalPricelevel, myPricelevel.Code, true, 1);

                if (myVatCollectionArticle == null)
                {
                    myVatCollectionArticle = myTransPrepayment.OwnerTransaction.AddArticle(BL, myTransPrepayment, (DbArticle)this.PrecollectedPrepaymentVATCollectionArticle.GetACopy(), new DbPrice[] { myPrice }, null, TransItem.EnterMode.Automatic);
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e, "Could not set article for VAT Collection");
            }
            if (myVatCollectionArticle != null)
            {
                myVatCollectionArticle.ForceVatID(VATId);
                myVatCollectionArticle.SetUnitPrice(myPrice.Price);
                myVatCollectionArticle.Data.Description = this.VATCollectionArticleDescriptionBase + " " +
                    (VATId == BL.DB.Shop.VATExemptionID ? Trl.T("(Exempt)") : Trl.T("(Precollected)")) +
                    ": " + myTransPrepayment.GetDescription(BL);
            }
            return myVatCollectionArticle;
        }

        /// <summary>
        /// On first access loads the shop's configured article and brings its properties into line
        /// with VAT precollection, which may write the article back to the database.
        /// </summary>
        protected DbArticle PrecollectedPrepaymentVATCollectionArticle
        {
            get
            {
                if (this.valueOfPrecollectedPrepaymentVATCollectionArticle == null)
                {
                    this.valueOfPrecollectedPrepaymentVATCollectionArticle = BL.DB.GetArticleByID(BL.DB.Shop.PrecollectedPrepaymentArticleId);
                    this.UpdatePropertiesCompliantWithVATPrecollection(this.valueOfPrecollectedPrepaymentVATCollectionArticle);
                }
                return this.valueOfPrecollectedPrepaymentVATCollectionArticle;
            }
        }

        /// <summary>
        /// Compliance requires all of these together: service type, the precollection flag,
        /// exclusion from service charge and promotions, printing enabled and no discounts or
        /// supplements.
        /// </summary>
        protected bool ArePropertiesCompliantWithVATPrecollection(DbArticle myArticle)
        {
            return myArticle != null
                    && this.valueOfPrecollectedPrepaymentVATCollectionArticle.Type == DbArticle.ArticleTypes.Service
                    && SafeConvert.ToBoolean(this.valueOfPrecollectedPrepaymentVATCollectionArticle["compliantWithVATPrecollection"])
                    && this.valueOfPrecollectedPrepaymentVATCollectionArticle.ExcludedFromService
                    && this.valueOfPrecollectedPrepaymentVATCollectionArticle.ExcludeFromPromotions
                    && !this.valueOfPrecollectedPrepaymentVATCollectionArticle.DoNotPrint
                    && this.valueOfPrecollectedPrepaymentVATCollectionArticle.CanApplyDiscountOrSupplement == QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.No;
        }

        /// <summary>
        /// Sets every property tested by ArePropertiesCompliantWithVATPrecollection to its
        /// compliant value and resets the description to the base text.
        /// </summary>
        protected void SetPropertiesCompliantWithVATPrecollection(DbArticle myArticle)
        {
            if (myArticle != null)
            {
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.Type = DbArticle.ArticleTypes.Service;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.Description = this.VATCollectionArticleDescriptionBase;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle["compliantWithVATPrecollection"] = true;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.ExcludedFromService = true;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.ExcludeFromPromotions = true;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.DoNotPrint = false;
                this.valueOfPrecollectedPrepaymentVATCollectionArticle.CanApplyDiscountOrSupplement = QUAVORIX.Core.DataClasses.DiscountsSupplementsBehaviour.No;
            }
        }

        /// <summary>
        /// Writes back only when something is out of line: always to the local database, and to the
        /// central one only while online.
        /// </summary>
        protected void UpdatePropertiesCompliantWithVATPrecollection(DbArticle myArticle)
        {
            if (myArticle != null && !this.ArePropertiesCompliantWithVATPrecollection(myArticle))
            {
                this.SetPropertiesCompliantWithVATPrecollection(myArticle);

                bool isForDeletion = false;
                DataMgr.UpdateRecord(BL.DB.LocalDBAccess, myArticle, isForDeletion);
                if (BL.DBM.Online)
                {
                    BL.DB.UpdateRecord(myArticle, isForDeletion);
                }
            }
        }

        /// <summary>
        /// Chooses where a recharge difference goes. The user path puts the amount into the bonus
        /// balance, and the card path turns usable voucher payments into the voucher balance.
        /// Without a voucher-balance VAT id on the card, the two card-based settings fall back to
        /// the user path.
        /// </summary>
        public override bool ForceVoucherBonusAmount(TransPrepayment prepayment, decimal amount)
        {
            TransCustomer customer = prepayment.OwnerTransaction.Customer;
            if (customer == null)
                return false;
            VoucherDifferenceRecharge difference = BL.DB.Shop.VoucherDifferenceBehaviour;
            if (customer.GetVoucherBalancePrepayVatId(BL.DB.Shop.VoucherBalancePrepayVatId) == 0)
            {
                if (BL.DB.Shop.VoucherDifferenceBehaviour == VoucherDifferenceRecharge.FromCardOrUser
                    || BL.DB.Shop.VoucherDifferenceBehaviour == VoucherDifferenceRecharge.AlwaysFromCard)
                {
                    difference = VoucherDifferenceRecharge.AlwaysFromUser;
                }
            }
            if (difference == VoucherDifferenceRecharge.AlwaysFromUser)
            {
                prepayment.ForceVoucherBonusAmount(0, amount);
                return true;
            }
            else if (difference == VoucherDifferenceRecharge.AlwaysFromCard)
            {
                return AddDifferenceVoucherOnCustomerCard(prepayment);
            }
            else
            {
                MessageBoxParameters mbPars = new MessageBoxParameters(Trl.T("Please, choose the prepayment card balance to recharge!"),
                    MessageBoxParameters.Icons.Question);
                mbPars.ButtonsText.Clear();
                mbPars.ButtonsText.Add(Trl.T("Voucher"));
                mbPars.ButtonsText.Add(Trl.T("Bonus"));
                mbPars.ButtonsValue = new StringCollection();
                mbPars.ButtonsValue.Add("1");
                mbPars.ButtonsValue.Add("2");
                // A closed dialog returns null and is treated like choosing Voucher.
                object ret = BL.MessageBox(mbPars);
                if (ret == null || ret.ToString() == "1")
                {
                    return AddDifferenceVoucherOnCustomerCard(prepayment);
                }
                prepayment.ForceVoucherBonusAmount(0, amount);
                return true;
            }

        }

        /// <summary>
        /// Moves the vouchers usable for prepayment onto the card. Their summed value is placed on
        /// the first such payment, which goes under the prepayment, and every such payment is
        /// removed from the transaction. For example, vouchers of 10 and 15 become one payment of
        /// 25 and a voucher balance of 25.
        /// </summary>
        protected bool AddDifferenceVoucherOnCustomerCard(TransPrepayment prepayment)
        {
            Transaction myTransaction = prepayment.OwnerTransaction;
            bool IsVoucherApplied = false;

            decimal voucherAmount = myTransaction.GetTransactionItems<TransPayment>(false, null).ToArray()
                .Where(p => p.IsVoucher && p.VoucherData.UseInPrepayment)
                .Sum(p => p.VoucherData.Value);
            if (voucherAmount > 0)
            {
                TransArticle myDifferenceArticle = myTransaction.GetTransactionItems<TransArticle>(true, null).ToArray()
                    .FirstOrDefault(a => a.Entered == TransItem.EnterMode.VoucherDifference);
                // Any voucher-difference article is removed and the total recalculated before the
                // vouchers are moved.
                if (myDifferenceArticle != null)
                {
                    myTransaction.RemoveItem(myDifferenceArticle);
                    myTransaction.CalculateTransTotal(BL);
                }

                foreach (TransPayment tp in myTransaction.GetItems(typeof(TransPayment), false))
                {
                    if (tp.IsVoucher && tp.VoucherData.UseInPrepayment)
                    {
                        if (!IsVoucherApplied)
                        {
                            tp.Amount = voucherAmount;
                            prepayment.AddItem(BL, tp);
                            prepayment.Entered = TransItem.EnterMode.Manually;
                            prepayment.ForceVoucherBonusAmount(tp.Amount, 0);
                            IsVoucherApplied = true;
                        }
                        myTransaction.RemoveItem(tp);
                    }
                }
            }
            // Once a voucher was applied, customer card payments are removed so the card does not
            // also pay the transaction.
            if (IsVoucherApplied)
            {
                foreach (TransPayment tp in myTransaction.GetItems(typeof(TransPayment), false))
                {
                    if (tp.IsCustomerCard)
                    {
                        myTransaction.RemoveItem(tp);
                    }
                }
            }

            return IsVoucherApplied;
        }
        /// <summary>
        /// Returns true for prepayment cards without changing anything; null or other card types
        /// give false.
        /// </summary>
        public override bool EqualizePrepayment(TransCustomer customer)
        {
            return customer != null && customer.CardType == DbCustomer.Types.Prepayment;
        }
    }
}
