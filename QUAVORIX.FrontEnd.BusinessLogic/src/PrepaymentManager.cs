/*
 * Decides, for shops whose system country is Italy, which sale lines and payments are VAT-exempt
 * because the money was already taxed when it was loaded on a prepaid card or collected by
 * voucher. It also splits transaction totals into pre-collected and post-collected parts. Those
 * splits feed the per-VAT detail lines built by CalculateVatAmounts, which books card loads first,
 * may then rewrite article taxable amounts in ModifyArticleVAT, and books articles last. The class
 * also guards card loads (payment type, load mode, card VAT) and drives the interactive card
 * refund and balance transfer flows through BL, the shared front-end logic object.
 * IsSpecialVatExemption rebuilds a bit field of exemption kinds at the start of each item
 * partition, and the shop prepay VAT percent is cached after its first read. Outside Italy most
 * checks return permissive defaults, and the item partitions and taxable totals stay at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Holds no per-transaction data except the exemption bit field, the cached prepay VAT percent
    /// and the transfer-in-progress flag, so one instance can serve successive transactions as long
    /// as IsSpecialVatExemption rebuilds the bit field before IsExempt is read.
    /// </summary>
    public class PrepaymentManager
    {
        /// <summary>
        /// Shared front-end logic; every database read (shop settings, VAT table, customers),
        /// message box, keypad and transaction refresh in this class goes through it.
        /// </summary>
        readonly BLogic BL;
        /// <summary>
        /// Bit field of VatExemptionType values; AddExemption ORs into it, and
        /// IsSpecialVatExemption clears it to zero before rebuilding it from a transaction.
        /// </summary>
        private byte vatExemptionType;
        /// <summary>
        /// Cache for VatPercentPrepayment; null means not yet read, and once set it keeps its value
        /// for the life of this instance.
        /// </summary>
        private decimal? valueOfVatPercentPrepayment = null;
        /// <summary>
        /// Set to true by ProcessTransferBalance while it runs and cleared in its finally block, so
        /// other code can query IsTransferBalanceInProcess during a transfer.
        /// </summary>
        private bool _isTransferBalanceInProcess = false;
        /// <summary>
        /// Name of the customer custom field that records the prepay mode chosen by the first
        /// successful load in the current transaction; AddPrepaymentWithResult writes it and
        /// MayLoadCardAs reads it.
        /// </summary>
        protected string FldNamePrepayModeSet = "prepay_mode_set";

        public PrepaymentManager(BLogic bl)
        {
            BL = bl;
            // Starts with no exemption flags, so IsExempt returns false for every nonzero kind
            // until flags are added.
            vatExemptionType = 0;
        }

        public void AddExemption(VatExemptionType addExemption)
        {
            // Flags accumulate with OR: adding Voucher (2) and then Subsidy (4) leaves 6, and
            // adding the same kind twice changes nothing.
            this.vatExemptionType |= (byte)addExemption;
        }

        public bool IsExempt(VatExemptionType testExemption)
        {
            // Tests that every bit of the argument is set. With flags 6, Voucher (2) gives 6 & 2 =
            // 2, which is true, while PrepayCard (1) gives 0, which is false; NoExemption (0)
            // always yields true.
            return (this.vatExemptionType & (byte)testExemption) == (byte)testExemption;
        }

        public decimal VatPercentPrepayment
        {
            get
            {
                // Computed once, on first read; a later change to the shop's prepay VAT is not
                // seen by this instance.
                if (!valueOfVatPercentPrepayment.HasValue)
                {
                    // Zero is stored first, so a shop without a prepay recharge VAT ID, or whose
                    // ID has no VAT row for the bookkeeping date, yields 0 without the lookup
                    // being retried on later reads.
                    valueOfVatPercentPrepayment = 0;
                    if (BL.DB.Shop.PrepayRechargeVatID != 0)
                    {
                        DbVat vatprep = BL.DB.GetVatByID(BL.DB.Shop.PrepayRechargeVatID, BL.BookkeepingDate);
                        decimal vatPrepPercent = (vatprep != null) ? vatprep.Percent : 0;
                        // The configured percent goes through the conversion table, so the cached
                        // value is the converted target: a table row mapping 10 to 5 makes this
                        // property return 5.
                        ConvertPrepayVATPercent(ref vatPrepPercent);
                        valueOfVatPercentPrepayment = vatPrepPercent;
                    }
                }
                return valueOfVatPercentPrepayment.Value;
            }
        }

        public decimal VatPercentVoucher
        {
            get
            {
                // Unlike VatPercentPrepayment, this is not cached: each read looks up the voucher
                // invoice VAT for the current bookkeeping date. A zero ID or a missing VAT row
                // yields 0.
                if (BL.DB.VoucherInvoiceVatId == 0)
                {
                    return 0;
                }
                DbVat vat = BL.DB.GetVatByID(BL.DB.VoucherInvoiceVatId, BL.BookkeepingDate);
                return (vat != null) ? vat.Percent : 0;
            }
        }

        public bool UsePrepayCountrySpecialRules
        {
            get
            {
                // Gates every country-specific rule in this class; when false, most checks fall
                // back to allowed or not exempt, and the item partitions stay at zero.
                return BL.DB.SystemParameters.Country == DbSystemParameters.CountryTypes.Italy;
            }
        }

        public bool IsTransferBalanceInProcess
        {
            get { return _isTransferBalanceInProcess; }
        }

        private int GetVatIDFromPercent(decimal? vatPercent)
        {
            // Returns the highest VAT ID whose percent equals the given one, formatting the
            // percent with the invariant culture so the decimal separator is a dot; a null percent
            // becomes 0 through SafeConvert. ResetPrepaymentCardBalance treats a result of 0 as
            // the card VAT not existing on the shop.
            return SafeConvert.ToInt32(BL.DB.ExecuteScalar(string.Format(CultureInfo.InvariantCulture, "SELECT max(ID) from vats where vat_percent = {0}", SafeConvert.ToDecimal(vatPercent))));
        }


        protected bool IsVatExemption(TransArticle article, TransCustomer customer)
        {
            // An article is exempt when either the voucher rule or the prepaid card rule applies;
            // the voucher check runs first, and the card check is skipped once it matches.
            return IsVoucherVatExemption(article) || IsPrepaidVatExemption(article, customer);
        }

        /// <summary>
        /// Exempt only for an article flagged pre-collected payable whose transaction holds at
        /// least one voucher payment; the article VAT is then tested against the voucher invoice
        /// VAT percent as the limit.
        /// </summary>
        public bool IsVoucherVatExemption(TransArticle article)
        {
            bool voucherVatExemption = false;
            if (article != null && article.Data.IsPreCollectedPayable)
            {
                // Both VAT lookups use the owning transaction's bookkeeping date when there is
                // one, else BL's, so a resumed transaction is judged with the VAT valid on its own
                // date.
                DbVat voucherInvoiceVat = BL.DB.GetVatByID(BL.DB.VoucherInvoiceVatId, article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : BL.BookkeepingDate);
                if (voucherInvoiceVat != null)
                {
                    DbVat articleVat = BL.DB.GetVatByID(article.VatID, article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : BL.BookkeepingDate);
                    if (article.OwnerTransaction != null)
                    {
                        // Only the first voucher payment is used, and only to trigger the check;
                        // its amount plays no part, so the result does not depend on how much the
                        // voucher pays.
                        foreach (TransPayment payment in article.OwnerTransaction.GetItems<TransPayment>())
                        {
                            if (payment.IsVoucher)
                            {
                                voucherVatExemption = IsVatExemption(articleVat, voucherInvoiceVat.Percent, BL.DB.Shop.VATExemptionMode);
                                break;
                            }

                        }
                    }
                }
            }

            return voucherVatExemption;
        }


        public bool IsPrepaidVatExemption(TransArticle article, TransCustomer customer)
        {
            // IsPrepaidAllowed runs only for its out value: the variable named unused holds the
            // exemption flag that is returned, and the allowed result is discarded.
            bool unused;
            IsPrepaidAllowed(article, customer, out unused);
            return unused;
        }

        /// <summary>
        /// Outside Italy every article is allowed and none is exempt. In Italy both customer and
        /// article are required; if either is null, the article is neither allowed nor exempt.
        /// </summary>
        public bool IsPrepaidAllowed(TransArticle article, TransCustomer customer, out bool isVatExempted)
        {
            bool allowed = !UsePrepayCountrySpecialRules;
            isVatExempted = false;
            if (!allowed && customer != null && article != null)
            {
                // For a pre-collected card, the card's recharge VAT percent is the limit: with
                // recharge VAT 10 and mode FollowShopVATIfBelowLimit, a 4% article is exempt and a
                // 22% one is not. A null recharge VAT converts to 0, so only a 0% article, or in
                // that mode an article with no VAT row, can pass.
                isVatExempted = UsePrepayCountrySpecialRules &&
                                customer.IsPreCollected &&
                                IsVatExemption(BL.DB.GetVatByID(article.VatID, article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : BL.BookkeepingDate), SafeConvert.ToDecimal(customer.Data.PrepayRechargeVat), BL.DB.Shop.VATExemptionMode);

                // A pre-collected card whose recharge VAT was never set leaves allowed false.
                // Otherwise the article must be payable in the card's current prepay mode, and on
                // a pre-collected card it must also be exempt.
                if (customer.Data.PrepayRechargeVat != null || !customer.IsPreCollected)
                {
                    allowed = article.Data.IsPayable(customer.Data.CurrentPrepayMode) && (!customer.IsPreCollected || isVatExempted);
                }
            }
            return allowed;
        }

        /// <summary>
        /// The shop's configured VATExemptionMode picks the rule, and both rules require the
        /// article VAT not to exceed the limit. With limit 10, a 22% article fails both rules and a
        /// 4% article passes both; a 0% article passes the first rule but passes the second only
        /// when it is the shop's exempted article VAT. A null VAT passes only the first rule.
        /// </summary>
        public bool IsVatExemption(DbVat vatToTest, decimal vatExemptionLimit, DbShop.PrepayArticleModes vatExemptionMode)
        {
            //PREPAYED ARTICLES SHOULD NOT BE DEFINED AS VAT 0%, but we must consider this case too.

            return (BL.DB.Shop.VATExemptionMode == DbShop.PrepayArticleModes.FollowShopVATIfBelowLimit && (vatToTest == null || vatToTest.Percent <= vatExemptionLimit)
                || BL.DB.Shop.VATExemptionMode == DbShop.PrepayArticleModes.ApplyExemptedArticleVat && vatToTest != null && vatToTest.Percent <= vatExemptionLimit && (vatToTest.Percent > 0 || vatToTest.ID == BL.DB.Shop.ExemptedArticleVatID));
        }

        /// <summary>
        /// Rebuilds the exemption bit field from the transaction's direct sub-items and reports
        /// whether any kind was found. The field is cleared before the country check, so it holds
        /// only this call's flags even when the rules are off.
        /// </summary>
        public bool IsSpecialVatExemption(Transaction transaction)
        {
            bool vatExemption = false;
            vatExemptionType = 0;
            if (!UsePrepayCountrySpecialRules)
            {
                return false;
            }

            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                TransItem item = transaction[i];
                // A prepayment card customer sets the PrepayCard flag whatever it pays; a
                // TransPrepayment item (a card load) sets the same flag further down.
                if (item.ItemType == TransItem.ItemTypes.TransCustomer &&
                    ((TransCustomer)item).CardType == DbCustomer.Types.Prepayment)
                {
                    // the article was payed with a prepayment card. No VAT for this article
                    AddExemption(VatExemptionType.PrepayCard);
                    vatExemption = true;
                }

                // A single payment can set both Voucher and Subsidy when both of its properties
                // are true.
                if (item.ItemType == TransItem.ItemTypes.TransPayment)
                {
                    TransPayment payment = (TransPayment)item;
                    if (payment.IsVoucher)
                    {
                        AddExemption(VatExemptionType.Voucher);
                        vatExemption = true;
                    }

                    if (payment.IsSubsidy)
                    {
                        AddExemption(VatExemptionType.Subsidy);
                        vatExemption = true;
                    }

                }
                if (item.ItemType == TransItem.ItemTypes.TransPrepayment)
                {
                    AddExemption(VatExemptionType.PrepayCard);
                    vatExemption = true;
                }
            }
            return vatExemption;
        }


        public bool IsVatExemptedTransaction(Transaction transaction)
        {
            // Outside Italy no transaction is treated as exempt.
            if (!UsePrepayCountrySpecialRules)
            {
                return false;
            }

            // The pre-collected total comes from CalculatePaymentsAmountsPartitions; a negative
            // total from refunds is also nonzero and therefore also marks the transaction exempt.
            if (CalculatePreCollectedVatPaymentAmount(transaction) != 0) // basta che ci sia un pagamento pre incassato per essere esente.
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only bonus discounts on Italian prepayment cards are restricted; in that case the answer
        /// is whether IsPrepaidAllowed lets the article be paid by the transaction's customer.
        /// </summary>
        public bool IsItemDiscountable(TransArticle article, TransCustomer customer, bool isBonusDiscount)
        {
            bool discountable;


            // The out argument writes into discountable, but the outer assignment then overwrites
            // it with the whole expression, so the value returned is the allowed result, not the
            // exemption flag. With customer null, the short circuit gives true before
            // article.OwnerTransaction is read.
            discountable = (!UsePrepayCountrySpecialRules || !isBonusDiscount || customer == null || customer.CardType != DbCustomer.Types.Prepayment || IsPrepaidAllowed(article, article.OwnerTransaction.Customer, out discountable));
            return discountable;
        }

        //added in may 2014 for POS revenue method of calculation. A customer only with pre discounted articles does not need a VAT to line
        public bool IsGoingToUseCustomerPrepaidCard(Transaction transaction)
        {
            // True only for an Italian prepayment card. A post-collected card is used whenever
            // something remains to pay. Otherwise, when the card has a recharge VAT, it is used if
            // at least one article passes IsPrepaidAllowed, and the exemption out value is
            // ignored.
            if (UsePrepayCountrySpecialRules && transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment)
            {
                if (!transaction.Customer.IsPreCollected && transaction.AmountToPay() > 0)
                {
                    return true;
                }
                if (transaction.Customer.Data.PrepayRechargeVat != null)
                {
                    bool isVatExempt;
                    foreach (TransArticle tarticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                    {
                        if (IsPrepaidAllowed(tarticle, transaction.Customer, out isVatExempt))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool IsPaymentAllowedToChargeCard(TransCustomer customer, DbPayment payment, out String errorMessage)
        {
            // Checks the payment against the card's own current prepay mode.
            return IsPaymentAllowedToChargeCard(customer, customer.PrepayMode, payment, out errorMessage);
        }

        /// <summary>
        /// Outside Italy any payment may load a card; in Italy a null customer gives false with no
        /// message. The error message is set only on a false result for a given customer.
        /// </summary>
        public bool IsPaymentAllowedToChargeCard(TransCustomer customer, PrepayMode prepayMode, DbPayment payment, out String errorMessage)
        {
            errorMessage = null;
            bool allowed = !UsePrepayCountrySpecialRules;
            if (!allowed && customer != null)
            {
                // The mode check comes first; it fails when the card is already bound to another
                // mode in this transaction, or when it still holds cash loaded in another mode.
                if (MayLoadCardAs(customer, prepayMode))
                {
                    // True for every payment type except voucher; the voucher VAT comparison below
                    // matters only when this is false.
                    bool isPrecollectedVoucherPayment = payment.Type != DbPayment.PaymentType.Voucher; // is not a post collected payment

                    if (DbCustomer.CheckPrepayMode(prepayMode, (PrepayMode.IncludeVat)))
                    {
                        // An empty card whose stored VAT differs from the shop's current prepay
                        // VAT forgets its VAT, so it can be loaded at the current rate. Example: a
                        // card at 10%, a shop at 4% and all balances at 0 leave the card VAT null,
                        // and the load is allowed. With a nonzero balance the old VAT is kept, and
                        // the comparison below refuses the load.
                        if (customer.Data.PrepayBalanceCash + customer.Data.PrepayBalanceVoucher + customer.Data.PrepayBalanceBonus == 0 &&
                            customer.Data.PrepayRechargeVat != VatPercentPrepayment) // bug fixed on 24.01.2015
                        {
                            customer.Data.PrepayRechargeVat = null;
                        }
                        // && binds tighter than ||: the load is allowed when the card has no VAT
                        // yet, or when its VAT equals the shop prepay VAT and either the payment
                        // is not a voucher or the voucher invoice VAT matches as well.
                        allowed = customer.Data.PrepayRechargeVat == null || customer.Data.PrepayRechargeVat == VatPercentPrepayment && (isPrecollectedVoucherPayment || customer.Data.PrepayRechargeVat == VatPercentVoucher);


                        if (!allowed)
                        {
                            // The message depends only on the payment type: non-voucher payments
                            // report the shop VAT mismatch, and vouchers report the voucher VAT
                            // mismatch.
                            errorMessage = isPrecollectedVoucherPayment ?
                                Trl.T("The current prepay card VAT cannot be accepted on this shop!\nShop VAT = {0}%, Prepay Customer card = {1}%", VatPercentPrepayment, customer.Data.PrepayRechargeVat)
                                : Trl.T("This voucher can not be used to recharge the card,\nbecause the voucher VAT is different from the card one!\nVoucher VAT = {0}%, Prepay Customer card = {1}%", VatPercentVoucher, customer.Data.PrepayRechargeVat);
                        }
                    }
                    else // Prepay.PrepayMode.VatDepartmentCode : payment prepay card with other mode
                    {
                        allowed = isPrecollectedVoucherPayment; // not allowed payment voucher for post collected card

                        if (!allowed)
                        {
                            errorMessage = Trl.T("Cannot load post collected prepaid cards\r\nwith precollected payment methods as vouchers");
                        }
                    }
                }
                else
                {
                    // When the card holds cash, the wording shows that amount with two decimals;
                    // otherwise it names only the mode the card is already bound to.
                    errorMessage = customer.Data.PrepayBalanceCash != 0 ?
                        Trl.T("Cannot load card in '{0}' mode,\r\nsince it currently contains {2:F2} loaded as '{1}'", Trl.TrlEnum(prepayMode), Trl.TrlEnum(customer.PrepayMode), customer.Data.PrepayBalanceCash) :
                        Trl.T("Cannot load card in '{0}' mode,\r\nsince it is already being loaded as '{1}'", Trl.TrlEnum(prepayMode), Trl.TrlEnum(customer.PrepayMode));
                }
            }
            return allowed;
        }

        public bool MayLoadCardAs(TransCustomer customer, PrepayMode prepayMode)
        {
            // Read with precedence: the customer must exist, and either no mode is recorded in
            // this transaction and the card's mode matches or its cash balance is zero, or the
            // recorded mode equals the requested one. So the first successful load in a
            // transaction fixes the mode for every later load in it.
            return customer != null && (customer.GetCustomField(FldNamePrepayModeSet) == null && (customer.PrepayMode == prepayMode || customer.Data.PrepayBalanceCash == 0) || SafeConvert.ToInt32(customer.GetCustomField(FldNamePrepayModeSet)) == (int)prepayMode);
        }

        public bool IsPaymentCardNotToBeAdded(decimal amountToPay, TransCustomer customer)
        {
            // Returns false outside Italy, for cards that are not prepayment cards, and when the
            // owning transaction has a delete cashier set.
            if (!UsePrepayCountrySpecialRules || customer.CardType != DbCustomer.Types.Prepayment || customer.OwnerTransaction.DeleteCashierID > 0)
            {
                return false;
            }

            decimal amtPreCollected;
            decimal amtPostCollected;
            decimal prepaidCustomerPayableAmount;
            // The result rests on prepaidCustomerPayableAmount: when no live article is payable
            // with the card, the card payment is not to be added.
            CalculateItemsAmountPartitions(customer.OwnerTransaction, out amtPreCollected, out amtPostCollected, out prepaidCustomerPayableAmount);

            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPayments;
            decimal amtPostCollectedPayments;

            CalculatePaymentsAmountsPartitions(customer.OwnerTransaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPayments, out amtPostCollectedPayments);

            return prepaidCustomerPayableAmount == 0;
        }

        /// <summary>
        /// An offline till skips the check and reports no suspended operation. Online, suspended
        /// transactions are checked before suspended money loads, and only the first one found is
        /// shown to the user.
        /// </summary>
        private bool IsSuspendedOperationOnCard(string cardNumber)
        {
            bool suspendedOperation = false;
            if (BL.DB.Online)
            {
                suspendedOperation = BL.DB.SuspendedTransactionsOnCard(cardNumber);
                if (suspendedOperation)
                {
                    BL.MsgError(Trl.T("Transaction suspended on card {0}: cannot perform reset", cardNumber));
                }
                else
                {
                    suspendedOperation = BL.DB.SuspendedMoneyLoadsOnCard(cardNumber);
                    if (suspendedOperation)
                    {
                        BL.MsgError(Trl.T("Money load suspended on card {0}: cannot perform reset", cardNumber));
                    }
                }
            }
            return suspendedOperation;
        }
        #region VAT Methods for prepayment items


        /// <summary>
        /// Post-collected part of the article total from CalculateItemsAmountPartitions; zero
        /// outside Italy.
        /// </summary>
        public decimal CalculatePostCollectedVatItemsAmount(Transaction transaction)
        {
            decimal amtPreCollected;
            decimal amtPostCollected;
            decimal prepaidCustomerPayableAmount;
            CalculateItemsAmountPartitions(transaction, out amtPreCollected, out amtPostCollected, out prepaidCustomerPayableAmount);

            return amtPostCollected;
        }

        /// <summary>
        /// Pre-collected counterpart of CalculatePostCollectedVatItemsAmount, taken from the same
        /// partition pass.
        /// </summary>
        public decimal CalculatePreCollectedVatItemsAmount(Transaction transaction)
        {
            decimal preCollectedVatItemsAmount;

            decimal amtPreCollected;
            decimal amtPostCollected;
            decimal prepaidCustomerPayableAmount;
            CalculateItemsAmountPartitions(transaction, out amtPreCollected, out amtPostCollected, out prepaidCustomerPayableAmount);

            preCollectedVatItemsAmount = amtPreCollected;
            return preCollectedVatItemsAmount;
        }

        /// <summary>
        /// Adds each live article's line total (discounted amount plus service) to either the
        /// pre-collected or the post-collected bucket, and separately to the card payable total, so
        /// one line can count in both. Example: a 12.00 line with 1.00 service that is
        /// voucher-exempt and allowed on the card adds 13.00 to both preCollectedAmount and
        /// prepaidCustomerPayableAmount.
        /// </summary>
        public void CalculateItemsAmountPartitions(Transaction transaction, out decimal preCollectedAmount, out decimal postCollectedAmount, out decimal prepaidCustomerPayableAmount)
        {
            // All three outputs are zeroed before the country check because out parameters must be
            // assigned on every path; outside Italy they stay zero.
            preCollectedAmount = postCollectedAmount = prepaidCustomerPayableAmount = 0;
            if (!UsePrepayCountrySpecialRules)
            {
                return;
            }
            // to handle VAT exemption for IT since 8.5.2014
            IsSpecialVatExemption(transaction);

            ArrayList al = transaction.GetItems<TransArticle>();
            if (al != null)
            {
                // Articles are visited from highest to lowest VAT percent with the shared
                // comparer; the sort reorders the list returned by GetItems.
                al.Sort(ArticlesSorter);
                foreach (TransArticle article in al)
                {
                    // Offered, discarded and deleted lines add nothing to any bucket.
                    if (article.Offered || article.Discarded || article.Deleted)
                    {
                        continue;
                    }
                    // A service amount of decimal.MinValue means no service and counts as 0.
                    decimal lineTotal = article.DiscountedAmount + getServiceAmount(article);
                    bool voucherVatExemption = IsVoucherVatExemption(article);
                    bool prepaidVATExemption;
                    if (IsPrepaidAllowed(article, transaction.Customer, out prepaidVATExemption))
                    {
                        prepaidCustomerPayableAmount += lineTotal;
                    }
                    // A line exempt under either rule is pre-collected and every other live line
                    // is post-collected, so the two buckets together cover all live lines.
                    if (voucherVatExemption || prepaidVATExemption)
                    {
                        preCollectedAmount += lineTotal;
                    }
                    else
                    {
                        postCollectedAmount += lineTotal;
                    }

                }
            }
        }

        /// <summary>
        /// Sums live food lines (NotFood false) that are not voucher-exempt; zero outside Italy.
        /// </summary>
        public decimal CalculateNonVoucherFoodAmount(Transaction transaction)
        {
            decimal amountToConsider = 0;
            if (UsePrepayCountrySpecialRules)
            {
                IsSpecialVatExemption(transaction);
                // The Voucher flag is added after the rebuild, so IsExempt(Voucher) is true
                // afterwards even when the transaction holds no voucher payment.
                AddExemption(VatExemptionType.Voucher); // artificial call to ask prepay tables vs voucher making a general VAT exempt check to calculate imponibile

                ArrayList al = transaction.GetItems<TransArticle>();
                if (al != null)
                {
                    al.Sort(ArticlesSorter);
                    foreach (TransArticle article in al)
                    {
                        if (!article.Data.NotFood && !article.Offered && !article.Discarded && !article.Deleted && !IsVoucherVatExemption(article))
                        {
                            amountToConsider += article.DiscountedAmount + getServiceAmount(article); // in this situation is used for calculating IMPONIBILE
                        }
                    }
                }
            }

            return amountToConsider;
        }

        /// <summary>
        /// Created on first use and reused afterwards; the comparer keeps no state of its own.
        /// </summary>
        protected TransArticlesInDecreasingVatPercent ArticlesSorter
        {
            get
            {
                if (_articlesSorter == null)
                {
                    _articlesSorter = new TransArticlesInDecreasingVatPercent();
                }
                return _articlesSorter;
            }
        }


        protected TransArticlesInDecreasingVatPercent _articlesSorter = null;

        /// <summary>
        /// Orders articles by VAT percent, highest first, with decimal.MinValue treated as 0.
        /// Articles of equal VAT compare equal, and ArrayList.Sort is not stable, so their relative
        /// order afterwards is not fixed.
        /// </summary>
        protected class TransArticlesInDecreasingVatPercent : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                TransArticle c1 = x as TransArticle;
                TransArticle c2 = y as TransArticle;
                // Entries that are not articles compare equal to everything.
                if (c1 == null || c2 == null)
                    return 0;
                // The difference is scaled by 10000 and rounded, so percents differing by 0.0001
                // or more still order correctly. Example: x at 10 and y at 22 gives (22 - 10) *
                // 10000 = 120000, which is positive, so x sorts after y.
                return (int)Math.Round(((c2.VatPercent == decimal.MinValue ? 0 : c2.VatPercent) - (c1.VatPercent == decimal.MinValue ? 0 : c1.VatPercent)) * 10000);
            }
        }

        private decimal getServiceAmount(TransArticle art)
        {
            // decimal.MinValue marks no service and counts as 0 in every sum that uses this
            // helper.
            return art.ServiceAmount == decimal.MinValue ? 0 : art.ServiceAmount;
        }


        /// <summary>
        /// Pre-collected payment total: voucher payments plus prepayment card payments on a
        /// pre-collected card, with card loads excluded.
        /// </summary>
        public decimal CalculatePreCollectedVatPaymentAmount(Transaction transaction)
        {

            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            return amtPreCollected;
        }


        /// <summary>
        /// Post-collected payment total: card payments on a post-collected card, subsidies and
        /// every other payment that is not a card load.
        /// </summary>
        public decimal CalculatePostCollectedVatPaymentAmount(Transaction transaction)
        {

            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);
            return amtPostCollected;
        }


        /// <summary>
        /// Each payment lands in exactly one kind bucket, tested in order: card load (voucher or
        /// other), prepayment card payment, the customer's subsidy payment, voucher, other. Every
        /// payment that is not a load is also added to exactly one of pre-collected and
        /// post-collected. Example: 5 by voucher, 10 cash and 7 on a pre-collected card give
        /// amtPreCollected 12 and amtPostCollected 10; a further 20 card load adds only to
        /// amtPrepaidOthersCardLoads.
        /// </summary>
        public void CalculatePaymentsAmountsPartitions(Transaction transaction, out decimal amtPrepaidVouchersCardLoads, out decimal amtPrepaidOthersCardLoads, out decimal amtPrepaid, out decimal amtSubsidy, out decimal amtVouchers, out decimal amtOther, out decimal amtPreCollected, out decimal amtPostCollected)
        {
            // Unlike the item partition, this method has no country check and splits payments the
            // same way everywhere.
            amtPrepaidOthersCardLoads = amtPrepaidVouchersCardLoads = amtPrepaid = amtSubsidy = amtOther = amtVouchers = amtPreCollected = amtPostCollected = 0;
            TransPayment[] payments = transaction.GetPayments();
            for (int i = 0; i < payments.Length; i++)
            {
                decimal amount = payments[i].Amount;
                if (payments[i].IsPrepayment)
                {
                    if (payments[i].IsVoucher)
                    {
                        amtPrepaidVouchersCardLoads += amount;
                    }
                    else
                    {
                        amtPrepaidOthersCardLoads += amount;
                    }
                }
                else
                {
                    bool precollected = false;
                    // The prepayment card test comes before the subsidy and voucher tests, so a
                    // payment matching it is never also counted as subsidy or voucher; whether it
                    // is pre-collected follows the customer of the passed transaction.
                    if (payments[i].IsCustomerCard && payments[i].OwnerTransaction.Customer.CardType == DbCustomer.Types.Prepayment)
                    {
                        amtPrepaid += amount;
                        precollected = transaction.Customer.IsPreCollected;
                    }
                    else if (transaction.Customer != null && transaction.Customer.Subsidy != null && transaction.Customer.Subsidy.Data.PaymentID == payments[i].Data.ID)
                    {
                        amtSubsidy += amount;
                    }
                    else if (payments[i].IsVoucher)
                    {
                        // Vouchers paid directly are always pre-collected, whatever the customer.
                        amtVouchers += amount;
                        precollected = true;
                    }
                    else
                    {
                        amtOther += amount;
                    }
                    if (precollected)
                    {
                        amtPreCollected += amount;
                    }
                    else
                    {
                        amtPostCollected += amount;
                    }
                }

            }
        }

        /// <summary>
        /// Returns only the other bucket, which leaves out card payments, subsidies and vouchers,
        /// so it is below CalculatePostCollectedVatPaymentAmount whenever post-collected card
        /// payments or subsidies are present.
        /// </summary>
        [Obsolete("Please use CalculatePostCollectedVatPaymentAmount method, instead")]
        public decimal CalculateOtherPaymentAmount(Transaction transaction)
        {
            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            return amtOther;
        }

        /// <summary>
        /// Returns the subsidy bucket alone, which is part of the post-collected total.
        /// </summary>
        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        public decimal CalculateSubsidyPaymentsAmount(Transaction transaction)
        {


            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            return amtSubsidy;
        }


        /// <summary>
        /// Vouchers paid directly, without card loads made by voucher.
        /// </summary>
        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        public decimal CalculateVoucherPaymentsAmount(Transaction transaction)
        {
            return CalculateVouchersAmount(transaction, /*includePrepayments*/false);
        }


        /// <summary>
        /// Prepayment card payment bucket, whether the card is pre-collected or post-collected; it
        /// returns the same value as CalculatePrepaymentsAmount.
        /// </summary>
        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        public decimal CalculatePrepaidCardPaymentsAmount(Transaction transaction)
        {
            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            return amtPrepaid;
        }


        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        public decimal CalculatePrepaymentsAmount(Transaction transaction)
        {
            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            return amtPrepaid;
        }


        /// <summary>
        /// Includes card loads made by voucher along with direct voucher payments.
        /// </summary>
        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        public decimal CalculateVouchersAmount(Transaction transaction)
        {
            return CalculateVouchersAmount(transaction, /*includePrepayments*/true);
        }


        /// <summary>
        /// Shared by the two voucher totals; includePrepayments adds the bucket of card loads made
        /// by voucher.
        /// </summary>
        [Obsolete("Use CalculatePreCollectedVatPaymentAmount, CalculatePostCollectedVatPaymentAmount, instead")]
        private decimal CalculateVouchersAmount(Transaction transaction, bool includePrepayments)
        {

            decimal amtPrepaidVouchersCardLoads;
            decimal amtPrepaidOthersCardLoads;
            decimal amtPrepaid;
            decimal amtSubsidy;
            decimal amtVouchers;
            decimal amtOther;
            decimal amtPreCollected;
            decimal amtPostCollected;
            CalculatePaymentsAmountsPartitions(transaction, out amtPrepaidVouchersCardLoads, out amtPrepaidOthersCardLoads, out amtPrepaid, out amtSubsidy, out amtVouchers, out amtOther, out amtPreCollected, out amtPostCollected);

            if (!includePrepayments)
            {
                return amtVouchers;
            }
            return amtVouchers + amtPrepaidVouchersCardLoads;
        }



        #endregion
        /// <summary>
        /// Returns the amount the card needs to cover what is still due and keep its low limit, net
        /// of its balances and of loads already in the transaction. Example: low limit 0, 30 due,
        /// balances 10 and loads 5 give 15; with balances of 40 the value is negative and
        /// decimal.MaxValue is returned. MaxValue is also returned without an owner transaction or
        /// when the owner is not a customer.
        /// </summary>
        public decimal ProposeCardLoadAmount(TransPrepayment transPrepayment)
        {
            decimal amount = decimal.MaxValue;
            Transaction transaction = transPrepayment.OwnerTransaction;
            TransCustomer customer = transPrepayment.Owner as TransCustomer;
            if (transaction != null && customer != null)
            {
                // The customer default low limit counts as 0.
                decimal limitLow = (customer.Data.PrepayLimitLow == DbCustomer.DefaultLimitLow) ? 0 : customer.Data.PrepayLimitLow;
                // For an Italian pre-collected prepayment card, post-collected lines are taken off
                // the amount due, so the proposal covers only the rest.
                decimal amountToPay = transaction.AmountToPay(DbPayment.PaymentType.Prepayment) - (
                                UsePrepayCountrySpecialRules &&
                                customer.CardType == DbCustomer.Types.Prepayment &&
                                customer.IsPreCollected ? CalculatePostCollectedVatItemsAmount(transaction) : 0);   // nei paesi che ha IS_PRECOLLECTED != 1 non serve fare questo controllo.
                // Credit counts the cash, voucher and bonus balances together.
                decimal credit = customer.Data.PrepayBalanceCash + customer.Data.PrepayBalanceVoucher + customer.Data.PrepayBalanceBonus;
                decimal payments = 0;
                // Only card loads (IsPrepayment) already in the transaction reduce the proposal.
                foreach (TransPayment payment in transaction.GetPayments())
                {
                    if (payment.IsPrepayment)
                    {
                        payments += payment.Amount;
                    }
                }
                decimal value = limitLow + amountToPay - credit - payments;
                if (value > 0)
                {
                    amount = value;
                }
            }
            return amount;
        }

        //method needed when in IT. Resets when cart is resumed and VAT 0 is applied to an article that was prepayed
        public Transaction ResetResumedPrepayForcedVat(Transaction transaction)
        {
            // Every article forced to the exempted article VAT has its forced VAT set back to 0,
            // so ModifyArticleVAT can decide exemption again on the resumed cart; the same
            // transaction is returned.
            foreach (TransArticle article in transaction.GetItems<TransArticle>())
            {
                if (article.GetForcedVatID() == BL.DB.Shop.ExemptedArticleVatID)
                {
                    article.ForceVatID(0);
                }
            }
            return transaction;
        }

        public void CheckCustomerVatPrepayValue(TransCustomer customer)
        {
            // Applies only to Italian prepayment cards.
            if (UsePrepayCountrySpecialRules && customer != null && customer.CardType == DbCustomer.Types.Prepayment)
            {
                // A card without a recharge VAT takes the shop's current prepay VAT, which
                // VatPercentPrepayment has already converted.
                if (customer.Data.PrepayRechargeVat == null)
                {
                    BL.MsgInfo(Trl.T("The card was not initialized by QUAVORIX\nInitializing please wait"), int.MaxValue);
                    customer.Data.PrepayRechargeVat = VatPercentPrepayment; // it's the first recharge of this card, so we store ALL the prepay ingnoring the different VAT case...

                }
                else
                {
                    // Otherwise the stored VAT goes through the conversion table and is rewritten
                    // only when the table maps it to a different percent; each rewrite is traced.
                    decimal vat = customer.Data.PrepayRechargeVat.Value;
                    if (ConvertPrepayVATPercent(ref vat))
                    {
                        Trace.Trc(Trl.T("The card was charged with VAT {0}% will be changed in VAT {1}%.", customer.Data.PrepayRechargeVat, vat));
                        customer.Data.PrepayRechargeVat = vat;
                    }
                }

            }
        }

        /// <summary>
        /// Looks at conversion rows whose from_date is before the database's current time, newest
        /// first, and applies the first row whose source percent matches. Only one step is applied:
        /// rows mapping 10 to 5 and 5 to 4 turn 10 into 5 on one call. Returns true only when the
        /// percent changed, so a matching row that maps to the same percent returns false.
        /// </summary>
        public bool ConvertPrepayVATPercent(ref decimal VATPercent)
        {
            bool changed = false;
            string query = "SELECT * FROM prepayment_vat_conversions WHERE from_date < GETDATE() ORDER BY from_date DESC";
            List<DbPrepaymentVatConversion> conv = new List<DbPrepaymentVatConversion>();

            conv.AddRange(BL.DB.SelectObjectArray<DbPrepaymentVatConversion>(query, int.MaxValue));
            foreach (DbPrepaymentVatConversion dbConv in conv)
            {
                if (dbConv.FromVatPercent == VATPercent)
                {
                    changed = (VATPercent != dbConv.ToVatPercent);
                    VATPercent = dbConv.ToVatPercent;
                    break;
                }
            }
            return changed;
        }


        //questa procedura in italia viene chiamata sempre, anche nel caso in cui il prepay non sia stato inizializzato. Creata per la logica del Non Scorpori IVA


        protected void ModifyArticleVAT(Transaction item)
        {

            // Spreads the pre-collected payment total over exempt articles, highest VAT first,
            // fully exempting lines while the money covers them and partly exempting the first
            // line it cannot cover.
            ArrayList al = item.GetItems<TransArticle>();
            al.Sort(ArticlesSorter);

            // The bubble pass runs Count times: within one VAT rate, the line with the larger
            // discounted amount moves ahead, so bigger lines of a rate are exempted first.
            // Example: two 10% lines of 3 and 8 end up ordered 8, then 3.
            for (int i = 0; i < al.Count; i++)
            {
                for (int j = 0; j < al.Count - 1; j++)
                {
                    TransArticle item0 = (TransArticle)al[j];
                    TransArticle item1 = (TransArticle)al[j + 1];
                    if (item0.VatPercent == item1.VatPercent && item0.DiscountedAmount < item1.DiscountedAmount)
                    {
                        TransArticle auxItem = item0;
                        al[j] = item1;
                        al[j + 1] = auxItem;
                    }
                }
            }
            // Any exception while amounts are rewritten is logged and not rethrown; articles
            // already processed keep their new values.
            try
            {
                decimal prepaidCashAmount = CalculatePreCollectedVatPaymentAmount(item);
                foreach (TransArticle article in al)
                {
                    if (article.Deleted || article.Offered || article.Discarded)
                        continue;
                    // Lines exempt under neither rule keep their taxable amount.
                    if (!IsVatExemption(article, item.Customer))
                        continue;

                    // An article is fully exempt only when the remaining prepaid cash covers its
                    // discounted amount. The amount taken off also includes service, and the
                    // remaining prepaidCashAmount stops at zero.
                    if (Math.Abs(prepaidCashAmount) >= Math.Abs(article.DiscountedAmount))
                    {
                        article.TaxableAmount = 0;
                        article.ForceVatID(BL.DB.Shop.ExemptedArticleVatID);
                        decimal remainingCash = prepaidCashAmount - (article.DiscountedAmount + getServiceAmount(article));
                        // For a negative total, such as a refund, the remainder is kept at or
                        // below zero instead of at or above it.
                        prepaidCashAmount = prepaidCashAmount >= 0 ? Math.Max(0M, remainingCash) : Math.Min(0M, remainingCash);
                        continue;
                    }
                    // A partly exempt line is taxed on its full amount less the money left.
                    // Example: with 15 prepaid and lines of 10 and 8, the first is fully exempt
                    // and leaves 5, and the second becomes taxable 8 - 5 = 3. Once nothing
                    // remains, later lines are taxable on their full amount unless their
                    // discounted amount is 0.
                    article.TaxableAmount = article.DiscountedAmount + getServiceAmount(article) - prepaidCashAmount;
                    prepaidCashAmount = 0;
                }
            }
            catch (Exception e)
            {
                QUAVORIX.Debug.Trace.LogException(e);
            }

        }

        /// <summary>
        /// Partly exempt means a taxable amount has been set (it is not decimal.MinValue) and is
        /// below the full line amount; a fully exempt line at 0 also meets this test.
        /// </summary>
        protected bool HasBeenPartiallyVATExempted(TransArticle article)
        {
            const decimal defaultVATAmount = decimal.MinValue;
            return article != null && article.TaxableAmount != defaultVATAmount && article.TaxableAmount < article.DiscountedAmount + getServiceAmount(article);
        }

        /// <summary>
        /// A taxable amount of exactly 0 counts as fully exempt, whatever produced it.
        /// </summary>
        protected bool HasBeenFullyVATExempted(TransArticle article)
        {
            const decimal zero = 0.0M;
            return article != null && article.TaxableAmount == zero;
        }

        /// <summary>
        /// The order matters: card loads are booked first, articles may then be rewritten by
        /// ModifyArticleVAT, and article amounts are booked last, so the booking reads the
        /// rewritten taxable amounts.
        /// </summary>
        public void CalculateVatAmounts(Transaction transaction, List<VatDetail> details)
        {
            AccountForPrepaymentsVatDetails(transaction, details);

            //to recalculate Vat Exneption IT for vat exenption when total is paid
            var prepaidCashAmount = 0.0M;
            if (transaction.Customer != null)
            {
                prepaidCashAmount = transaction.Customer.PrepaymentCash;
            }
            // Articles are rewritten only when the taxable total less the customer's prepayment
            // cash equals the transaction total. Example: taxable 40, prepayment cash 0 and total
            // 40 pass; with a total of 50 the articles keep their amounts.
            if (CalculateTotalTaxableAmount(transaction) - prepaidCashAmount == transaction.Total)
            {
                ModifyArticleVAT(transaction);
            }
            // END IT exeption VAT

            AccountForArticlesVatAmounts(transaction, details);
        }

        /// <summary>
        /// Only for pre-collected customers: each card load under a customer item adds its cash
        /// amount to the shop prepay recharge VAT detail and its voucher amount to the exempted
        /// article VAT detail, both as absolute values. A reset load books both amounts under its
        /// stored old VAT ID. Details are matched by VAT ID and created when missing.
        /// </summary>
        protected void AccountForPrepaymentsVatDetails(Transaction transaction, List<VatDetail> details)
        {
            if (transaction.Customer != null && transaction.Customer.IsPreCollected)
            {
                for (int i = 0; i < transaction.SubItemsCount; i++)
                {
                    TransItem item = transaction[i];
                    if (item.ItemType == TransItem.ItemTypes.TransCustomer)
                    {
                        TransCustomer cupl = (TransCustomer)item;
                        // Only customers that sit directly under the transaction are examined.
                        if (cupl.SubItemsCount > 0)
                        {
                            foreach (TransPrepayment prepayment in cupl.GetItems(TransItem.ItemTypes.TransPrepayment, false))
                            {
                                if (prepayment != null)
                                {
                                    decimal[] prepayAmounts = { Math.Abs(prepayment.CashAmount), Math.Abs(prepayment.VoucherAmount) };
                                    int[] vatIDs = { BL.DB.Shop.PrepayRechargeVatID, BL.DB.Shop.ExemptedArticleVatID };
                                    // The two arrays pair by index: index 0 is cash under the
                                    // recharge VAT, and index 1 is voucher under the exempted VAT.
                                    Trace.Assert(prepayAmounts.Length == vatIDs.Length, "One VAT id for each amount is needed!");
                                    for (int iPrepay = 0; iPrepay < prepayAmounts.Length; iPrepay++)
                                    {
                                        if (Math.Abs(prepayAmounts[iPrepay]) > 0)
                                        {
                                            VatDetail vatToUse = null;
                                            // A reset books the refund under the VAT the card had
                                            // when it was charged, which
                                            // ResetPrepaymentCardBalance stores on the load.
                                            int currentVatID = prepayment.IsResetPrepaymentCardBalance ? prepayment.ResetPrepaymentCardBalanceOldVatID : vatIDs[iPrepay];
                                            foreach (VatDetail vd in details)
                                            {
                                                if (vd.Data.ID == currentVatID)
                                                {
                                                    vatToUse = vd;
                                                    break;
                                                }

                                            }
                                            if (vatToUse == null)
                                            {
                                                // A new detail uses the VAT row valid on the
                                                // transaction's bookkeeping date and joins the
                                                // shared list, so later loads and articles with the
                                                // same ID add to it.
                                                vatToUse = new VatDetail(BL.DB.GetVatByID(SafeConvert.ToInt32(currentVatID), transaction.BookkeepingDate), BL.CentFactor);
                                                vatToUse.Owner = transaction; // adding this, otherwhise it's not possible to call CalculateVATDEtailAmount
                                                details.Add(vatToUse);
                                            }
                                            // Absolute values are added, so a negative refund load
                                            // still raises the gross amount.
                                            vatToUse.GrossAmount += prepayAmounts[iPrepay];
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the item tree recursively. Each call first makes sure a detail for the exempted
        /// article VAT is in the list, then books every printable article that is not deleted or
        /// excluded from VAT to a detail, according to how much of it was exempted.
        /// </summary>
        private void AccountForArticlesVatAmounts(TransItem item, List<VatDetail> details)
        {
            // The exempted article VAT ID receives both fully exempt lines and the exempt part of
            // partly exempt lines.
            int vatIdToUse = BL.DB.Shop.ExemptedArticleVatID;
            VatDetail exemptedArticleVatDetail = null;
            foreach (VatDetail vd in details)
            {
                if (vd.Data.ID == vatIdToUse)
                {
                    exemptedArticleVatDetail = vd;
                    break;
                }
            }
            if (exemptedArticleVatDetail == null)
            {
                exemptedArticleVatDetail = new VatDetail(BL.DB.GetVatByID(vatIdToUse, item.OwnerTransaction != null ? item.OwnerTransaction.BookkeepingDate : BL.BookkeepingDate), BL.CentFactor);
                exemptedArticleVatDetail.Owner = item.OwnerTransaction; // adding this, otherwhise it's not possible to call CalculateVATDEtailAmount
                details.Add(exemptedArticleVatDetail);
            }
            for (int i = 0; i < item.SubItemsCount; i++)
            {
                TransItem subItem = item[i];
                if (subItem.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    TransArticle article = (TransArticle)subItem;
                    if (article.Deleted || article.ExcludedFromVAT)
                        continue;
                    // Overrides are applied before the VAT ID is read, so they decide which detail
                    // the line goes to.
                    BL.PM.OverrideVatValues(article); //if needed overrides default vat settings for this article, based on the promotion valid at the time of bill closure and on user rights
                    // Lines marked DoNotPrint are not booked, but the recursion below still visits
                    // their sub-items.
                    if (!article.DoNotPrint)
                    {
                        int currentVatID = article.VatID;
                        if (HasBeenFullyVATExempted(article))
                        {
                            currentVatID = vatIdToUse;
                        }
                        VatDetail vatToUse = null;
                        foreach (VatDetail vd in details)
                        {
                            if (vd.Data.ID == currentVatID)
                            {
                                vatToUse = vd;
                                break;
                            }
                        }
                        if (vatToUse == null)
                        {
                            vatToUse = new VatDetail(BL.DB.GetVatByID(currentVatID, article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : BL.BookkeepingDate), BL.CentFactor);
                            vatToUse.Owner = article.OwnerTransaction; // adding this, otherwhise it's not possible to call CalculateVATDEtailAmount
                            details.Add(vatToUse);
                        }
                        // Fully exempt lines book their whole amount under the exempted VAT.
                        // Partly exempt lines split: the taxable part goes to their own VAT and
                        // the rest to the exempted VAT, so a 10.00 line with taxable 3.00 puts
                        // 3.00 on its VAT and 7.00 on the exempted one. Every other line,
                        // including one whose own VAT is already the exempted VAT, books its
                        // taxable amount.
                        if (HasBeenFullyVATExempted(article))
                        {
                            // all money should be returned to the customer... Use the exemption vat to zero
                            vatToUse.GrossAmount += article.DiscountedAmount + getServiceAmount(article);
                        }
                        else if (vatIdToUse != currentVatID && HasBeenPartiallyVATExempted(article))
                        {

                            // here we have to add the exempted amount to the corresponding vat
                            vatToUse.GrossAmount += article.TaxableAmount;
                            exemptedArticleVatDetail.GrossAmount += (article.DiscountedAmount + getServiceAmount(article) - article.TaxableAmount);
                        }
                        else
                        {
                            vatToUse.GrossAmount += article.TaxableAmount;
                        }
                    }
                }
                // The recursion runs for every sub-item, articles included, so nested articles are
                // booked as well.
                AccountForArticlesVatAmounts(item[i], details);
            }

        }



        /// <summary>
        /// In Italy the total starts from the card's prepayment cash when the customer holds a
        /// pre-collected prepayment card, then adds each live article's taxable amount. A null
        /// transaction or any other country gives 0.
        /// </summary>
        public decimal CalculateTotalTaxableAmount(Transaction transaction)
        {
            decimal amountToConsider = 0;
            if (transaction == null) return 0;
            if (UsePrepayCountrySpecialRules)
            {
                if (transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment && transaction.Customer.IsPreCollected)
                {
                    amountToConsider = transaction.Customer.PrepaymentCash; // The amount that will be charged on the prepayment card...
                }
                foreach (TransArticle article in transaction.GetItems<TransArticle>())
                {
                    if (article.Offered || article.Discarded || article.Deleted)
                        continue;
                    amountToConsider += article.TaxableAmount; // in this situation is used for calculating IMPONIBILE, service ITEM not considered 
                }
            }
            return amountToConsider;
        }

        /// <summary>
        /// The same sum for the articles of one menu, without the card cash; zero outside Italy.
        /// </summary>
        public decimal CalculateMenuItemsTaxableAmount(TransMenu transMenu)
        {
            decimal amountToConsider = 0;
            if (UsePrepayCountrySpecialRules)
            {
                foreach (TransArticle article in transMenu.GetItems<TransArticle>())
                {
                    if (article.Offered || article.Discarded || article.Deleted)
                        continue;
                    amountToConsider += article.TaxableAmount;
                }
            }
            return amountToConsider;
        }

        [Obsolete("From version 7.0: use AddPrepaymentWithResult(...)")]
        public void AddPrepayment(int paymentID)
        {
            // Loads in RechargeToPurchases mode onto the current transaction.
            AddPrepayment(paymentID, PrepayMode.RechargeToPurchases);
        }

        [Obsolete("From version 7.0: use AddPrepaymentWithResult(...)")]
        public void AddPrepayment(int paymentID, PrepayMode prepayVATMode)
        {
          AddPrepaymentWithResult(BL.CurrentTransaction, paymentID, prepayVATMode);
        }

        [Obsolete("From version 7.0: use AddPrepaymentWithResult(...)")]
        public void AddPrepayment(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmound = null)
        {
            // Added and NotAdded pass silently; every error result is shown to the user as its
            // translated enum text.
            var result = AddPrepaymentWithResult(workingTransaction, paymentID, prepayVATMode, requestedForcedAmound);
            switch (result)
            {
                case AddPrepaymentResult.Added:
                case AddPrepaymentResult.NotAdded:
                    break;
                default:
                    BL.MsgError(Trl.TrlEnum(result));
                    break;
            }
        }

        /// <summary>
        /// Each value carries its user text in Trl_T, which Trl.TrlEnum displays.
        /// </summary>
        public enum AddPrepaymentResult
        {
            [Trl_T("Prepayment successfully added")]
            Added,
            [Trl_T("Prepayment not added")]
            NotAdded,
            [Trl_T("Prepayment is not possible\nbecause there is no customer defined!")]
            ErrorNoCustomer,
            [Trl_T("Invalid currency")]
            ErrorInvalidCurrency,
            [Trl_T("Payment not allowed to recharge customer card")]
            ErrorPaymentNotAllowed,
            [Trl_T("The current card is not Prepaid!")]
            ErrorNotAPrepayedCard
        }

        /// <summary>
        /// The values are distinct bits, so several kinds can be combined in the exemption bit
        /// field.
        /// </summary>
        public enum VatExemptionType
        {
            NoExemption = 0,
            PrepayCard = 1,
            Voucher = 2,
            Subsidy = 4
        }

        /// <summary>
        /// Loads money onto a prepayment-type card of the transaction's customer. The amount is the
        /// requested forced amount when given, otherwise the number typed into the transaction
        /// buffer. A currency can be passed as its ID negated in place of a payment ID. On success
        /// the chosen mode is recorded on the customer, and the card VAT is initialised or
        /// converted.
        /// </summary>
        public AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmound = null)
        {
            var result = AddPrepaymentResult.NotAdded;
            DbCurrency popupCurrency = null;
            TransCustomer customer = workingTransaction.Customer;
            if (customer == null)
            {
                result = AddPrepaymentResult.ErrorNoCustomer;
            }
            else
            {
                // Accepted cards are the prepayment card type and customers of either combined
                // credit and prepayment type; any other gives ErrorNotAPrepayedCard.
                if (customer.CardType == DbCustomer.Types.Prepayment || customer.Data.Type == DbCustomer.Types.PrepaymentCredit || customer.Data.Type == DbCustomer.Types.CreditPrepayment)
                {
                    // None is replaced before any check, so the mode checks always receive a
                    // concrete mode.
                    if (prepayVATMode == PrepayMode.None)
                    {
                        prepayVATMode = PrepayMode.RechargeToPurchases; // default is VAT on Service
                    }
                    // A requested amount of 0 is used as 0 rather than falling back to the buffer;
                    // only null reads the buffer.
                    decimal entryBufferAmount = requestedForcedAmound ?? workingTransaction.GetDecimalBuffer();

                    decimal forcedAmount = entryBufferAmount;
                    if (entryBufferAmount > 0)
                    {
                        Trace.Trc("The prepayment amount '{0}' is given from buffer.", entryBufferAmount);
                    }

                    if (paymentID < 0)
                    {
                        // Example: paymentID -3 looks up currency 3 and continues with that
                        // currency's payment ID; an unknown currency returns ErrorInvalidCurrency
                        // at once.
                        popupCurrency = BL.DB.GetCurrencyByID(-1 * paymentID);
                        if (popupCurrency == null)
                        {
                            return AddPrepaymentResult.ErrorInvalidCurrency;
                        }
                        paymentID = popupCurrency.PaymentID;
                    }
                    DbPayment payment = BL.DB.GetPaymentByID(paymentID);
                    String errorMessage;
                    if (IsPaymentAllowedToChargeCard(customer, prepayVATMode, payment, out errorMessage))
                    {
                        // The same value is passed as both buffer amount and forced amount; a null
                        // return from the customer means nothing was added and gives NotAdded.
                        if (customer.AddPrepayment(paymentID, entryBufferAmount, forcedAmount, popupCurrency != null ? popupCurrency.ID : 0) != null)
                        {
                            // Recording the mode makes MayLoadCardAs refuse later loads in another
                            // mode within this transaction; an actual mode change also refreshes
                            // the transaction items shown.
                            customer.SetCustomField(FldNamePrepayModeSet, prepayVATMode); // volatile field becomes persistent when transaction is stored
                            if (customer.PrepayMode != prepayVATMode)
                            {
                                customer.PrepayMode = prepayVATMode;
                                BL.RefreshTransactionItems();
                            }
                            // Runs after the load, so a first load fixes the card's recharge VAT.
                            CheckCustomerVatPrepayValue(customer);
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
            }

            return result;
        }


        //version 4.41.1.2261
        public void ResetPrepaymentCardBalance(KeyData.ResetPrepaymentMode resetMode, bool showAlphanumericKeypad, bool searchByCustomerDescription = false)
        {
            // Refunds money from a prepayment card as a negative card load, paid through the
            // cashback payment or, in Credit mode, the customer's credit payment, then totals the
            // transaction. Every exit, including a cancel or an error, reinitialises the
            // transaction in the finally block.
            try
            {
                Transaction ws = BL.CurrentTransaction;
                KeypadParameters cardNumberParams = null;

                // The keypad also closes when a card is read, which arrives as a CardInfo in
                // ObjectValue.
                cardNumberParams = new KeypadParameters(Trl.T("Prepayment reset\nEnter card number"), /*edit style*/ 30);
                cardNumberParams.CloseEventObjectTypes.AddType(typeof(CardInfo));
                KeypadResult result;
                CardInfo ci = null;
                String userInput = null;
                if (!searchByCustomerDescription)
                {
                    if (showAlphanumericKeypad)
                    {
                        if (!BL.AlphaKeypad(cardNumberParams, out result))
                        {
                            return;
                        }
                    }
                    else if (!BL.NumericKeypad(cardNumberParams, out result))
                    {
                        return;
                    }
                    // A read card must decode as a badge or the reset stops; the keypad text is
                    // taken as the card number in either case.
                    if (result.ObjectValue is CardInfo)
                    {
                        ci = (CardInfo)result.ObjectValue;
                        if (!BL.DecodeBadge(ci))
                        {
                            return;
                        }
                    }
                    userInput = result.StringValue;
                }
                else
                {
                    DbCustomer dbCustomer;
                    // In search mode the card number comes from the customer found; a search that
                    // yields no customer record stops the reset.
                    if (BL.SearchCustomerByDescription(Trl.T("Customer name or card number"), false, StringMatchingMode.Exact, out ci, out dbCustomer))
                    {
                        if (dbCustomer == null)
                        {
                            return;
                        }
                        userInput = dbCustomer.CardNum;
                    }
                    else
                    {
                        return;
                    }
                }

                // The customer is added to the current transaction, and the checks below read it
                // from there.
                BL.AddCustomer(ci, userInput, false, true);
                TransCustomer customer = ws.Customer;
                if (customer == null)
                {
                    return;
                }
                // Login and Credit data types are refused here; a customer whose card type is
                // Credit goes through BL.ProcessPrepaymentToCredit before the balances are read.
                if (customer.Data.Type == DbCustomer.Types.Login || customer.Data.Type == DbCustomer.Types.Credit)
                {
                    BL.MsgError(Trl.T("This customer card is not prepayment!"));
                    return;
                }

                if (IsSuspendedOperationOnCard(customer.Data.CardNum))
                {
                    return;
                }
                if (customer.CardType == DbCustomer.Types.Credit)
                {
                    BL.ProcessPrepaymentToCredit(false, true);
                }
                // The refundable money is the cash balance, plus the voucher balance in
                // CashOrRecharges mode; the bonus balance is never part of it.
                decimal maxPayment = customer.Data.PrepayBalanceCash;
                if (resetMode == KeyData.ResetPrepaymentMode.CashOrRecharges)
                {
                    maxPayment += customer.Data.PrepayBalanceVoucher;
                }

                // The test includes bonus, so a card with 0 cash and 5 bonus proceeds, and the
                // amount input then offers a maximum of 0.
                if (maxPayment + customer.Data.PrepayBalanceBonus <= 0)
                {
                    BL.MsgError(Trl.T("There is no more money on this card.\nThis function is not allowed."));
                    return;
                }
                if (BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"));
                    return;
                }

                decimal amountToCashback;
                // The prompt repeats until the amount does not exceed the maximum; cancelling
                // stops the reset.
                do
                {
                    if (!BL.AmountInput(Trl.T("Enter prepayment\nrefund amount"), out amountToCashback, maxPayment, false, false))
                    {
                        return;
                    }
                }
                while (amountToCashback > maxPayment);


                int paymentID = BL.DB.SystemParameters.CashbackPaymentID;
                // Credit mode requires a combined credit and prepayment customer and refunds
                // through the customer's credit payment instead of cashback.
                if (resetMode == KeyData.ResetPrepaymentMode.Credit)
                {
                    if (customer.Data.Type != DbCustomer.Types.CreditPrepayment && customer.Data.Type != DbCustomer.Types.PrepaymentCredit)
                    {
                        BL.MsgError(Trl.T("This customer card is not credit and prepayment!"));
                        return;
                    }
                    BL.ProcessPrepaymentToCredit(false, true);
                    paymentID = customer.Data.CreditPaymentID;
                }

                // In Italy the card's recharge VAT must match an existing VAT row, because the
                // refund is booked under that VAT.
                if (UsePrepayCountrySpecialRules && GetVatIDFromPercent(customer.Data.PrepayRechargeVat) == 0)
                {
                    BL.MsgError(Trl.T("This customer card prepay VAT does not exist on this shop\nOperation aborted!"));
                    return;
                }

                // The amount and payment ID are passed by reference, so this call can change both;
                // false stops the reset.
                if (!BL.PM.ResetPrepaymentCardBalanceBeforeCreatePayment(customer, ref amountToCashback, ref paymentID))
                {
                    return;
                }

                // The amount is capped again after that call, so the refund never exceeds the
                // refundable maximum.
                amountToCashback = Math.Min(amountToCashback, maxPayment);

                TransPrepayment prepayment = new TransPrepayment(customer);
                TransPayment payment = new TransPayment(prepayment, BL.DB.GetPaymentByID(paymentID));
                if (UsePrepayCountrySpecialRules) // the reset has to be done with the VAT that the prepaid had when the card was charged
                {
                    prepayment.ResetPrepaymentCardBalanceOldVatID = GetVatIDFromPercent(customer.Data.PrepayRechargeVat);
                    prepayment.IsResetPrepaymentCardBalance = true;
                }
                // The payment is created under the new card load, and the load takes its type from
                // the payment's data.
                prepayment.Type = payment.Data.Type; // Resets Prepay card with the same payment used to load it. For Italy scontrino must have "Buoni Pasto" associated on it
                customer.AddItem(prepayment);
                // A negative amount makes the load a refund; for cash payments the cash amount
                // mirrors it.
                payment.Amount = -amountToCashback;
                if (payment.IsCash)
                {
                    payment.CashAmount = payment.Amount;
                }
                // A full refund also forces the voucher and bonus parts of the load: in
                // CashOrRecharges mode the voucher part is passed as decimal.MaxValue and the
                // bonus negated, otherwise both balances are passed negated.
                if (amountToCashback == maxPayment)
                {
                    if (resetMode == KeyData.ResetPrepaymentMode.CashOrRecharges) // use all bonus points
                    {
                        prepayment.ForceVoucherBonusAmount(decimal.MaxValue, -customer.Data.PrepayBalanceBonus);
                    }
                    else
                    {
                        prepayment.ForceVoucherBonusAmount(-customer.Data.PrepayBalanceVoucher, -customer.Data.PrepayBalanceBonus);
                    }
                }
                // The payment lists the load among its dependants exactly once.
                if (!payment.DependantItems.Contains(prepayment.ID))
                {
                    payment.DependantItems.Add(prepayment.ID);
                }
                prepayment.AddItem(payment);
                prepayment.SetRevaluation();
                BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
                // A transaction without a price level takes the first configured one before
                // totalling.
                if (ws.Pricelevel == null)
                {
                    ws.Pricelevel = BL.DB.Pricelevels[0];
                }

                // resets the prepaid RecharheVAT to the default prepay Vat ID
                customer.Data.PrepayRechargeVat = null;
                // The low limit goes to 0 along with the VAT before ProcessTotalKey closes the
                // transaction.
                customer.Data.PrepayLimitLow = 0;
                BL.ProcessTotalKey();
            }
            finally
            {
                // Runs on every path, including early returns made after the customer was added.
                BL.InitTransaction(false, true, true);
            }
        }

        //version 4.41.1.2261
        #region Methods for transferBalance 
        public void ProcessTransferBalance(KeyData.TransferBalanceMode transferMode)
        {
            // Starts a transfer with nothing preselected, so both cards are requested
            // interactively.
            ProcessTransferBalance(transferMode, null, null, null, null);
        }

        /// <summary>
        /// Empties the origin card with one closed transaction that pays out its cash, voucher and
        /// bonus balances, then loads the same amounts onto a destination card in a second
        /// transaction, asking again until a destination is accepted. Cancelling the destination
        /// sends the balance back to the origin card.
        /// </summary>
        public void ProcessTransferBalance(KeyData.TransferBalanceMode transferMode, CardInfo originInfo, DbCustomer originCustomer, CardInfo destinationInfo, DbCustomer destinationCustomer)
        {
            try
            {
                if (!BL.CheckPermission("TransferBalance"))
                {
                    return;
                }

                if (BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"));
                    return;
                }
                // Offline, only StuckCard transfers may proceed.
                if (!BL.DB.Online && transferMode != KeyData.TransferBalanceMode.StuckCard)
                {
                    BL.MsgError(Trl.T("This function is not available when the till is offline"));
                    return;
                }

                // Set only after the permission and configuration checks pass; the finally block
                // clears it on every exit.
                _isTransferBalanceInProcess = true;
                CardInfo origin = originInfo;
                DbCustomer originDb = originCustomer;
                // In NoManualInputCard mode, the search is told to include customers flagged
                // NoManualInput.
                if (!GetCustomerIfMissing(Trl.T("Transfer card balance:\nRead card or enter name."), transferMode == KeyData.TransferBalanceMode.NoManualInputCard, ref origin, ref originDb))
                {
                    return;
                }

                if (originDb.Type == DbCustomer.Types.Login)
                {
                    BL.MsgError(Trl.T("The selected card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the card with another one.", originDb.CardNum, originDb.Description));
                    return;
                }

                if (originDb.IsWildcard && transferMode != KeyData.TransferBalanceMode.StuckCard)
                {
                    BL.MsgError(Trl.T("This function is not available for wildcard customer cards."));
                    return;
                }

                // Customers whose balance is held on the card, or that cannot be typed in, get a
                // CardInfo built from their stored balances when no card was read, so the customer
                // can be added with those balances.
                if (originDb.BalanceOnCard || originDb.NoManualInput) // add a fake cardInfo
                {
                    if (origin == null)
                    {
                        origin = new CardInfo(-1, false);
                        origin.CardNum = originDb.CardNum;
                        origin.CashBalance = originDb.PrepayBalanceCash;
                        origin.VoucherBalance = originDb.PrepayBalanceVoucher;
                        origin.BonusBalance = originDb.PrepayBalanceBonus;
                    }
                }

                if (IsSuspendedOperationOnCard(originDb.CardNum))
                {
                    return;
                }

                if (BL.AddCustomer(origin, originDb.CardNum, false, true) != BLogic.ReturnCodes.OK)
                {
                    return;
                }

                TransCustomer originCustomerOut = BL.CurrentTransaction.Customer;
                // The balances are captured before the payout, so the destination later receives
                // exactly these amounts.
                decimal byDestinationCashAmount = originCustomerOut.Data.PrepayBalanceCash;
                decimal byDestinationVouchersAmount = originCustomerOut.Data.PrepayBalanceVoucher;
                decimal byDestinationBonusAmount = originCustomerOut.Data.PrepayBalanceBonus;
                TransPrepayment originPrepaymentOut = new TransPrepayment(originCustomerOut);
                originCustomerOut.AddItem(originPrepaymentOut);
                TransPayment paymentOutBalance = new TransPayment(originPrepaymentOut, BL.DB.GetPaymentByID(BL.DB.SystemParameters.CashbackPaymentID));
                // All three balances are paid out negated; signature, reason and comment prompts
                // are switched off on this payment's data.
                paymentOutBalance.Amount = -byDestinationCashAmount;
                paymentOutBalance.CashAmount = -byDestinationCashAmount;
                paymentOutBalance.Data.AskSignature = false;
                paymentOutBalance.Data.CausalRequired = false;
                paymentOutBalance.Data.CommentRequired = false;
                originPrepaymentOut.ForceVoucherBonusAmount(-byDestinationVouchersAmount, -byDestinationBonusAmount); // negated...
                originPrepaymentOut.AddItem(paymentOutBalance);
                BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
                // The ID of the payout transaction is captured before totalling and later written
                // into the destination's OtherInfos.
                long baseTransactionID = BL.CurrentTransaction.ID;

                originCustomerOut.Data.OtherInfos = "_BALANCE_TRANSFER_SOURCE_";
                originCustomerOut.Data.PrepayLimitLow = 0;
                BL.ProcessTotalKey();
                // If a customer is still on the transaction after totalling, the payout did not
                // complete, and the transfer stops without locking the origin.
                if (BL.CurrentTransaction.Customer != null)
                {
                    return;
                }

                if (transferMode != KeyData.TransferBalanceMode.StuckCard)
                {
                    // Except for stuck cards, the origin card is locked once its balance has been
                    // paid out.
                    BL.DB.LockCustomer(originDb.CardNum);
                }
                bool transferMade = false;
                // A continue inside do-while jumps to the condition, and transferMade is still
                // false, so each rejected destination restarts the prompt. Every rejection below
                // also clears the preset destination customer, so the next round asks the user
                // again.
                do
                {
                    CardInfo destination = destinationInfo;
                    DbCustomer destinationDb = destinationCustomer;

                    if (GetCustomerIfMissing(Trl.T("Read destination card or enter the name."), false, ref destination, ref destinationDb))
                    {
                        if (IsSuspendedOperationOnCard(destinationDb.CardNum))
                        {
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }

                        if (destinationDb.Type == DbCustomer.Types.Login)
                        {
                            BL.MsgError(Trl.T("The destination card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the destination card with another one.", destinationDb.CardNum, destinationDb.Description));
                            destinationCustomer = null;
                            continue;
                        }

                        if (BL.AddCustomer(destination, destinationDb.CardNum, false, true) != BLogic.ReturnCodes.OK)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransCustomer destinationCustomerOut = BL.CurrentTransaction.Customer;
                        if (destinationCustomerOut == null)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransPrepayment destinationPrepayment = new TransPrepayment(destinationCustomerOut);
                        destinationCustomerOut.AddItem(destinationPrepayment);
                        TransPayment destinationPaymentBalance = new TransPayment(destinationPrepayment, BL.DB.GetPaymentByID(BL.DB.SystemParameters.CashbackPaymentID));
                        destinationPaymentBalance.Amount = byDestinationCashAmount;
                        destinationPaymentBalance.CashAmount = byDestinationCashAmount;
                        destinationPaymentBalance.Data.AskSignature = false;
                        destinationPaymentBalance.Data.CausalRequired = false;
                        destinationPaymentBalance.Data.CommentRequired = false;
                        // The destination receives the captured amounts with their original sign.
                        destinationPrepayment.ForceVoucherBonusAmount(byDestinationVouchersAmount, byDestinationBonusAmount);
                        destinationPrepayment.AddItem(destinationPaymentBalance);
                        BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter);
                        BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);

                        // check if the prepayment VAT method is compatible with the origin card (and if it's Italy also the same vat)
                        if (UsePrepayCountrySpecialRules)
                        {
                            bool vatIncompatibility = false;
                            // Both cards' recharge VAT is initialised or converted before the two
                            // are compared.
                            CheckCustomerVatPrepayValue(destinationCustomerOut);
                            CheckCustomerVatPrepayValue(originCustomerOut);
                            string descriptionError = "";

                            // The prepay modes must match, and for IncludeVat cards the recharge
                            // VAT percents must be equal as well.
                            if (destinationCustomerOut.PrepayMode != originCustomerOut.PrepayMode)
                            {
                                descriptionError = Trl.T("The 2 cards are incompatible. First card is {0}, second card is {1}.\nChange the destination card with another one.", Trl.TrlEnum(originCustomerOut.PrepayMode), Trl.TrlEnum(destinationCustomerOut.PrepayMode));
                                vatIncompatibility = true;
                            }
                            else if (destinationCustomerOut.PrepayMode == PrepayMode.IncludeVat)
                            {
                                if (destinationCustomerOut.Data.PrepayRechargeVat != originCustomerOut.Data.PrepayRechargeVat)
                                {
                                    descriptionError = Trl.T("The 2 cards are incompatible. Prepay Recharge VAT of second card is not the same as the first one\nChange the destination card with another one.");
                                    vatIncompatibility = true;
                                }
                            }
                            if (vatIncompatibility)
                            {
                                BL.MsgError(descriptionError);
                                // The rejected destination is removed from the transaction, so
                                // another card can be added in the next round.
                                BL.CurrentTransaction.RemoveCustomer(true);
                                BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
                                destinationInfo = null;
                                destinationCustomer = null;
                                continue;
                            }
                        }

                        // A false result from CalculateBalances(true) rejects the destination in
                        // the same way as a VAT mismatch.
                        if (!destinationCustomerOut.CalculateBalances(true))
                        {
                            BL.MsgError(Trl.T("The balance limits of the card are incompatible with this operation.\nChange the destination card with another one."));
                            BL.CurrentTransaction.RemoveCustomer(true);
                            BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }

                        // Links the load to the payout: for payout transaction 1234 the
                        // destination's OtherInfos becomes "_BALANCE_TRANSFER_DESTINATION_1234".
                        destinationCustomerOut.Data.OtherInfos = string.Format("_BALANCE_TRANSFER_DESTINATION_{0}", baseTransactionID);
                        BL.ProcessTotalKey();
                        // Success is detected by the customer leaving the transaction after
                        // totalling; otherwise the destination is removed and the loop asks again.
                        if (BL.CurrentTransaction.Customer == null)
                        {
                            transferMade = true;
                        }
                        else
                        {
                            Trace.Trc("Remove the destination customer to permit the insert of a new card.");
                            BL.CurrentTransaction.RemoveCustomer(true);
                            BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems);
                        }
                    }
                    else // the destination screen is closed
                    {
                        // the balance is given back to the origin card
                        destinationCustomer = originCustomerOut.Data;
                        // On cancel, the origin's data becomes the next destination; when no
                        // destination card info was preset, GetCustomerIfMissing accepts it
                        // without asking, so the next round loads the balance back onto the origin
                        // card.
                        BL.MsgInfo(Trl.T("Canceling transfer balance operation on user request..."), int.MaxValue);
                    }
                }
                while (!transferMade);
            }
            finally
            {
                // Resets the transaction and clears the in-process flag on every exit.
                BL.InitTransaction(false, true, true);
                _isTransferBalanceInProcess = false;
            }
        }

        /// <summary>
        /// Fills in whichever of card info and customer is missing. With both given it returns at
        /// once; with card info alone it looks the customer up by card number; otherwise, or when
        /// that lookup finds nothing, the user searches by description and that search's result is
        /// returned.
        /// </summary>
        private bool GetCustomerIfMissing(string message, bool includeNoManualInput, ref CardInfo info, ref DbCustomer dbCustomer)
        {
            if (info != null && dbCustomer != null)
            {
                return true;
            }
            if (info != null)
            {
                byte[] balanceOnCard;
                int iccCounter;
                dbCustomer = BL.DB.GetCustomerByCardNum(info.CardNum, info.BalanceOnCard, out balanceOnCard, out iccCounter);
            }
            if (dbCustomer != null)
            {
                return true;
            }

            return BL.SearchCustomerByDescription(message, includeNoManualInput, StringMatchingMode.Exact, out info, out dbCustomer);
        }
        #endregion
    }
}
