/*
 * Manages prepaid customer cards at the till. It decides which transaction articles a prepay card
 * or voucher balance may pay, and splits article and payment amounts into pre-collected and
 * post-collected VAT parts. It also adds card loads and runs the interactive card balance reset
 * and balance transfer between two cards. Payable amounts come from
 * CalculateItemsAmountPartitions, which first rebuilds the exemption flags through
 * IsSpecialVatExemption and then asks IsVoucherVatExemption and IsPrepaidAllowed about each
 * article. Loads pass through the AddPrepaymentWithResult overloads, which resolve currency or
 * digital payment IDs before the last overload checks IsPaymentAllowedToChargeCard. VAT lookups
 * stay cached until ClearInnerCaches, and BL must be set before most members are used.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using QUAVORIX.Core.DataClasses;
    using static QUAVORIX.Core.DataClasses.KeyData;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
    using QUAVORIX.FrontEnd.BusinessLogic.Result;
    using QUAVORIX.FrontEnd.BusinessLogic.VATs;
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
    using QUAVORIX.FrontEnd.SharedClasses;
    using QUAVORIX.FrontEnd.UserInterface.Controls;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    /// <summary>
    /// Several virtual members return a fixed answer (false, 0, true, the input unchanged, or
    /// nothing done), so derived managers can change them one at a time without touching the shared
    /// partition and load logic.
    /// </summary>
    public class DefaultPrepaymentManager : IPrepaymentManager
    {
        /// <summary>
        /// Gives access to the database, shop settings, keypads and message boxes. It stays null
        /// after the parameterless constructor until SetBusinessLogic is called, and most members
        /// dereference it.
        /// </summary>
        protected BLogic BL;

        /// <summary>
        /// True only while ProcessTransferBalance runs past its permission, cashback and online
        /// checks; its finally block clears it on every exit.
        /// </summary>
        protected bool _isTransferBalanceInProcess;
        /// <summary>
        /// Maps a VAT percent to the first DbVat with that percent. A null result is stored too, so
        /// a percent with no VAT row is not queried again until ClearInnerCaches.
        /// </summary>
        protected Dictionary<decimal, DbVat> allVATsByVatPercent = new Dictionary<decimal, DbVat>();

        /// <summary>
        /// Bit set of VatExemptionType flags. AddExemption ORs flags in, and IsSpecialVatExemption
        /// resets it to 0 before rebuilding it from a transaction.
        /// </summary>
        protected byte vatExemptionType;

        /// <summary>
        /// Filled lazily by VatPercentPrepayment; null means not yet computed, and ClearInnerCaches
        /// sets it back to null.
        /// </summary>
        protected decimal? valueOfVatPercentPrepayment;

        /// <summary>
        /// Name of the customer custom field that stores the prepay mode of the last successful
        /// load; MayLoadCardAs compares requests against it.
        /// </summary>
        protected string FldNamePrepayModeSet = "prepay_mode_set";

        /// <summary>
        /// Translated once, when the instance is constructed, using the language active at that
        /// moment.
        /// </summary>
        protected readonly string VATCollectionArticleDescriptionBase = Trl.T("VAT collection");

        public DefaultPrepaymentManager(BLogic bl)
        {
            this.BL = bl;
            this.vatExemptionType = 0;
        }

        /// <summary>
        /// Leaves BL null, so SetBusinessLogic must come before any member that touches the
        /// database or the UI.
        /// </summary>
        public DefaultPrepaymentManager()
        {
            this.vatExemptionType = 0;
        }

        public void SetBusinessLogic(BLogic bl)
        {
            this.BL = bl;
        }

        /// <summary>
        /// Read from BL.MC on every access, with nothing cached.
        /// </summary>
        public virtual bool UsePrepayCountrySpecialRules => this.BL.MC.UsePrepayCountrySpecialRules;

        public bool IsTransferBalanceInProcess
        {
            get { return this._isTransferBalanceInProcess; }
        }

        /// <summary>
        /// Returns 0 when the percent is null or when no VAT row has that percent, so callers get 0
        /// rather than an exception.
        /// </summary>
        protected int GetVatIDFromPercent(decimal? vatPercent)
        {
            DbVat vat = vatPercent.HasValue ? this.GetVATByPercent(vatPercent.Value) : null;
            return vat?.ID ?? 0;
        }

        public void AddExemption(VatExemptionType addExemption)
        {
            // Flags only accumulate here. The one way to clear them is the reset at the start of
            // IsSpecialVatExemption.
            this.vatExemptionType |= (byte)addExemption;
        }

        public bool IsExempt(VatExemptionType testExemption)
        {
            // True only when every bit of testExemption is set. For example, with Voucher and
            // Subsidy stored, testing Voucher is true, but testing Voucher combined with
            // PrepayCard is false.
            return (this.vatExemptionType & (byte)testExemption) == (byte)testExemption;
        }

        /// <summary>
        /// After this call, the next VatPercentPrepayment read and the next GetVATByPercent call go
        /// back to the database.
        /// </summary>
        public virtual void ClearInnerCaches()
        {
            this.valueOfVatPercentPrepayment = null;
            this.allVATsByVatPercent.Clear();
        }

        protected DbVat GetVATByPercent(decimal vatPercent)
        {
            // The test uses ContainsKey rather than a null check, so a cached null (no VAT with
            // this percent) still counts as a hit and is not queried again.
            if (!this.allVATsByVatPercent.ContainsKey(vatPercent))
            {
                // Takes the first VAT whose Percent equals the requested value. Decimal equality
                // ignores scale, so 20 and 20.00 find the same row and share one cache key.
                this.allVATsByVatPercent[vatPercent] = this.BL.DB.Vats.Where(myVat => myVat.Percent == vatPercent).FirstOrDefault();
            }

            return this.allVATsByVatPercent[vatPercent];
        }

        /// <summary>
        /// The base version leaves the fiscal bill node untouched and reports that nothing was
        /// removed.
        /// </summary>
        public virtual bool RemoveFakePrepaymentArticleAddedByPrintTemplate(XmlNode nodeFiscalBill) => false;

        public decimal VatPercentPrepayment
        {
            get
            {
                // Computed once. Storing 0 first means a shop without a prepay recharge VAT ID
                // caches 0% and does not read the shop again.
                if (!this.valueOfVatPercentPrepayment.HasValue)
                {
                    this.valueOfVatPercentPrepayment = 0;

                    if (this.BL.DB.Shop.PrepayRechargeVatID != 0)
                    {
                        // Uses the VAT valid on the current bookkeeping date. A missing row gives
                        // 0%, which still goes through the conversion table below.
                        var vat = this.BL.DB.GetVatByID(this.BL.DB.Shop.PrepayRechargeVatID, this.BL.BookkeepingDate);
                        var vatPercent = vat != null ? vat.Percent : 0.00m;

                        // The conversion table may replace the percent. For example, a row mapping
                        // 10 to 12 makes a shop VAT of 10% be cached as 12%.
                        this.ConvertPrepayVATPercent(ref vatPercent);
                        this.valueOfVatPercentPrepayment = vatPercent;
                    }
                }

                return this.valueOfVatPercentPrepayment.Value;
            }
        }

        /// <summary>
        /// Replaces VATPercent with the target of the latest conversion that has already started
        /// and whose source matches. Returns true only when the value changes, so a row mapping 10
        /// to 10 returns false, and a percent with no matching row stays as it was. Every call
        /// queries the database again.
        /// </summary>
        public bool ConvertPrepayVATPercent(ref decimal VATPercent)
        {
            var res = false;
            // Rows are sorted newest first, so the first match in the loop is the conversion
            // currently in effect. Rows whose from_date is later than the database clock are
            // excluded.
            var sql = "SELECT * FROM prepayment_vat_conversions WHERE from_date < GETDATE() ORDER BY from_date DESC";

            var dbPrepayVatConversions = this.BL.DB.SelectObjectArray<DbPrepaymentVatConversion>(sql, int.MaxValue, false);
            var lst = new List<DbPrepaymentVatConversion>();
            lst.AddRange(dbPrepayVatConversions);

            foreach (var dbPrepayVatConversion in lst)
            {
                if (dbPrepayVatConversion.FromVatPercent == VATPercent)
                {
                    res = VATPercent != dbPrepayVatConversion.ToVatPercent;
                    VATPercent = dbPrepayVatConversion.ToVatPercent;
                    break;
                }
            }

            return res;
        }

        public decimal VatPercentVoucher
        {
            get
            {
                // An ID of 0 means no voucher invoice VAT is configured and gives 0%. A VAT
                // missing on the bookkeeping date also gives 0%.
                if (this.BL.DB.VoucherInvoiceVatId == 0)
                {
                    return 0.00m;
                }

                return this.BL.DB.GetVatByID(SafeConvert.ToInt32(this.BL.DB.VoucherInvoiceVatId), this.BL.BookkeepingDate)?.Percent ?? 0.00m;
            }
        }

        /// <summary>
        /// Uses the shop's VATExemptionMode. In ForAllExceptFree, a null VAT or any VAT at or below
        /// the limit is exempt. In ForPayable, the VAT must exist, be at or below the limit, and be
        /// above 0% or be the shop's exemption VAT. For example, with a 10% limit, a 0% VAT that is
        /// not the exemption VAT is exempt under ForAllExceptFree but not under ForPayable.
        /// </summary>
        public bool IsVatExemption(DbVat vatToTest, decimal vatExemptionLimit, DbShop.PrepayArticleModes vatExemptionMode)
        {
            // The non-short-circuit & and | evaluate both groups, yet neither dereferences a null
            // VAT. The first group guards with ||, and in the second, & binds tighter than &&, so
            // a false null test stops the && chain.
            return ((this.BL.DB.Shop.VATExemptionMode == DbShop.PrepayArticleModes.ForAllExceptFree) &
                    (vatToTest == null || vatToTest.Percent <= vatExemptionLimit))
                   | ((this.BL.DB.Shop.VATExemptionMode == DbShop.PrepayArticleModes.ForPayable) &
                      vatToTest != null
                      && vatToTest.Percent <= vatExemptionLimit
                      && (vatToTest.Percent > 0
                          || vatToTest.ID == this.BL.DB.Shop.VATExemptionID));
        }

        /// <summary>
        /// Applies only to articles flagged IsPreCollectedPayable. It checks the article's VAT
        /// against the voucher invoice VAT percent as the limit and returns false when that voucher
        /// VAT does not exist. Dates come from the owning transaction when there is one, otherwise
        /// from BL.
        /// </summary>
        public bool IsVoucherVatExemption(TransArticle article)
        {
            var res = false;

            if (article != null && article.Data.IsPreCollectedPayable)
            {
                var voucherVat = this.BL.DB.GetVatByID(this.BL.DB.VoucherInvoiceVatId, article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : this.BL.BookkeepingDate);

                if (voucherVat != null)
                {
                    // The article's VAT may resolve to null, which IsVatExemption treats as exempt
                    // only in ForAllExceptFree mode.
                    var itemVat = this.BL.DB.GetVatByID(article.GetVatID(this.BL), article.OwnerTransaction != null ? article.OwnerTransaction.BookkeepingDate : this.BL.BookkeepingDate);
                    res = this.IsVatExemption(itemVat, voucherVat.Percent, this.BL.DB.Shop.VATExemptionMode);
                }
            }

            return res;
        }

        /// <summary>
        /// The base version decides by the voucher rule alone.
        /// </summary>
        public virtual bool IsVatExemption(TransArticle article, TransCustomer customer) => this.IsVoucherVatExemption(article);

        /// <summary>
        /// The base version accepts the article when its data allows the customer's current prepay
        /// mode. It never reports a VAT exemption and returns false when either argument is null.
        /// </summary>
        public virtual bool IsPrepaidAllowed(TransArticle article, TransCustomer customer, out bool isVatExempted)
        {
            var res = false;
            isVatExempted = false;

            if (customer != null && article != null)
            {
                res = article.Data.IsPayable(customer.Data.CurrentPrepayMode);
            }

            return res;
        }

        /// <summary>
        /// Only for a prepay-card customer paying with CustomPay on a transaction that is not
        /// deleted. It sums the articles eligible for the card, limits the voucher part to the
        /// voucher balance plus pending voucher loads, lets the customer combine both, and caps the
        /// payment at the amount still to pay. Otherwise the payment amount is returned unchanged.
        /// transPayment must not be null.
        /// </summary>
        public virtual IResult<decimal> CalculatePrepayPayableAmount(Transaction transaction, TransCustomer tc, TransPayment transPayment, decimal notPaid)
        {
            IResult<decimal> result = new SuccessResult<decimal>();
            decimal prepaidCustomerPayableAmount = decimal.MaxValue;

            if (tc?.CardType == DbCustomer.Types.Prepayment && transPayment.Data.Type == DbPayment.PaymentType.CustomPay && !transaction.Deleted)
            {
                this.CalculateItemsAmountPartitions(transaction, out _, out _, out prepaidCustomerPayableAmount);
                this.CalculatePrepaidVoucherPayableAmount(transaction, out var prepaidVoucherPayableAmount);
                // For example, voucher-payable articles worth 30, with a voucher balance of 20 and
                // pending voucher loads of 5, are limited to 25.
                prepaidVoucherPayableAmount = Math.Min(prepaidVoucherPayableAmount, tc.Data.PrepayBalanceVoucher + tc.GetPrepaymentVoucher(this.BL));

                // A negative result is raised to 0; a combined voucher figure of -8 becomes 0.
                if (prepaidVoucherPayableAmount < 0)
                {
                    prepaidVoucherPayableAmount = 0;
                }

                prepaidCustomerPayableAmount = tc.GetPrepayPayableAmount(this.BL, prepaidCustomerPayableAmount, prepaidVoucherPayableAmount);

                transPayment.Amount = Math.Min(prepaidCustomerPayableAmount, transaction.AmountToPay());
                // Outside the total state, an amount that differs from notPaid produces an info
                // message with the difference, using the system's number of decimals. For example,
                // notPaid 50 and a card amount of 42 with two decimals reports 8.00.
                if (!this.BL.InTotalState && transPayment.Amount != notPaid)
                {
                    var text = Trl.T("Some transaction articles cannot be paid using the prepay card.\nFor these articles choose a different way of payment.\nAmount not paid: {0}", (notPaid - transPayment.Amount)
                        .ToString("f" + this.BL.DB.SystemParameters.NumDecimals));
                    result = this.BL.ResultManager.AddAdditionalMessage<decimal>(result, MessageTypes.Info, text);
                }
            }

            result.ResultObject = transPayment.Amount;

            return result;
        }

        public virtual bool EqualizePrepayment(TransCustomer customer)
        {
            return false;
        }

        /// <summary>
        /// Sums the discounted price plus service amount of each article that
        /// IsPayableWithVoucherBalance accepts; the result is 0 when the transaction has no
        /// articles.
        /// </summary>
        public virtual void CalculatePrepaidVoucherPayableAmount(Transaction transaction, out decimal prepaidVoucherPayableAmount)
        {
            prepaidVoucherPayableAmount = 0;

            var myArticles = transaction.GetTransactionItems<TransArticle>(true);
            if (myArticles != null)
            {
                foreach (var article in myArticles)
                {
                    if (this.IsPayableWithVoucherBalance(transaction, article))
                    {
                        var articleAmount = article.GetTotalDiscountedPrice(BL) + this.GetServiceAmount(article);
                        prepaidVoucherPayableAmount += articleAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the customer's voucher balance prepay VAT ID, or the shop's when there is no
        /// customer. An article qualifies when its VAT percent does not exceed that VAT's percent
        /// and it passes CanCheckForVatExemption and IsPrepaidAllowed. If the ID resolves to no
        /// VAT, every article qualifies. For example, with a 10% limit, a 22% article fails and a
        /// 10% article goes on to the other checks.
        /// </summary>
        public virtual bool IsPayableWithVoucherBalance(Transaction transaction, TransArticle article)
        {
            var isPayableWithVoucherBalance = false;
            var voucherBalancePrepayVatId = transaction.Customer != null ? transaction.Customer.GetVoucherBalancePrepayVatId(this.BL.DB.Shop.VoucherBalancePrepayVatId) : this.BL.DB.Shop.VoucherBalancePrepayVatId;
            var voucherBalanceVat = this.BL.DB.GetVatByID(voucherBalancePrepayVatId, transaction != null ? transaction.BookkeepingDate : this.BL.BookkeepingDate);

            if (voucherBalanceVat != null)
            {
                bool isVatExempted = false;
                if (article.GetVatPercent(BL) <= voucherBalanceVat.Percent
                    && this.CanCheckForVatExemption(article)
                    && this.IsPrepaidAllowed(article, transaction.Customer, out isVatExempted))
                {
                    isPayableWithVoucherBalance = true;
                }
            }
            else
            {
                isPayableWithVoucherBalance = true;
            }

            return isPayableWithVoucherBalance;
        }

        /// <summary>
        /// Clears the flags, then scans the transaction's sub-items. A prepay-card customer or any
        /// prepayment item sets PrepayCard, voucher payments set Voucher, and subsidy payments set
        /// Subsidy; one payment may set both of the last two. Returns true when any flag was set.
        /// CalculateItemsAmountPartitions calls it for the flag reset and ignores the return value.
        /// </summary>
        public virtual bool IsSpecialVatExemption(Transaction transaction)
        {
            var IsSpecialVatExemption = false;

            this.vatExemptionType = 0;

            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                var subItem = transaction[i];

                if (subItem.ItemType == TransItem.ItemTypes.TransCustomer)
                {
                    if (((TransCustomer)subItem).CardType == DbCustomer.Types.Prepayment)
                    {
                        this.AddExemption(VatExemptionType.PrepayCard);
                        IsSpecialVatExemption = true;
                    }
                }

                if (subItem.ItemType == TransItem.ItemTypes.TransPayment)
                {
                    var payment = (TransPayment)subItem;

                    if (payment.IsVoucher)
                    {
                        this.AddExemption(VatExemptionType.Voucher);
                        IsSpecialVatExemption = true;
                    }

                    if (payment.IsSubsidy)
                    {
                        this.AddExemption(VatExemptionType.Subsidy);
                        IsSpecialVatExemption = true;
                    }
                }

                if (subItem.ItemType == TransItem.ItemTypes.TransPrepayment)
                {
                    this.AddExemption(VatExemptionType.PrepayCard);
                    IsSpecialVatExemption = true;
                }
            }

            return IsSpecialVatExemption;
        }

        public virtual bool IsVatExemptedTransaction(Transaction transaction)
        {
            return false;
        }

        public virtual bool IsItemDiscountable(TransArticle article, TransCustomer customer, bool isBonusDiscount)
        {
            return true;
        }

        /// <summary>
        /// True for a prepay-card customer in two cases: the card is not pre-collected and money is
        /// still due, or the card has a recharge VAT and at least one article passes
        /// IsPrepaidAllowed.
        /// </summary>
        public virtual bool IsGoingToUseCustomerPrepaidCard(Transaction transaction)
        {
            if (transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment)
            {
                // A post-collected card is used whenever anything remains to pay; a pre-collected
                // card falls through to the per-article check below.
                if (!transaction.Customer.IsPreCollected && transaction.AmountToPay() > 0)
                {
                    return true;
                }

                if (transaction.Customer.Data.PrepayRechargeVat != null)
                {
                    bool isVatExempted;

                    // we observe if any article can be payed with the customer card because the payment with the prepaid card is not mandatory
                    foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                    {
                        if (IsPrepaidAllowed(article, transaction.Customer, out isVatExempted))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads without a credit card authorization and reports any failure through a message box.
        /// </summary>
        public void AddPrepayment(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmount = null)
        {
            this.AddPrepayment(workingTransaction, paymentID, prepayVATMode, requestedForcedAmount, null);
        }

        /// <summary>
        /// Shows the specific text from IsPaymentAllowedToChargeCard when the payment was refused
        /// with a message, otherwise the translated result name; Added shows nothing.
        /// </summary>
        public void AddPrepayment(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmount, CreditCardAuthorization creditCardAuthorization)
        {
            var res = this.AddPrepaymentWithResult(workingTransaction, paymentID, prepayVATMode, out var errMsg, requestedForcedAmount, creditCardAuthorization);
            if (res == AddPrepaymentResult.ErrorPaymentNotAllowed && !string.IsNullOrWhiteSpace(errMsg))
            {
                this.BL.MsgError(errMsg);
            }
            else if (res != AddPrepaymentResult.Added)
            {
                this.BL.MsgError(Trl.TrlEnum(res));
            }
        }

        /// <summary>
        /// Looks the payment up by the ID as given to learn its type and discards the error
        /// message. Unlike the overload with errMsg, it does not first turn a negative currency ID
        /// into its payment.
        /// </summary>
        public AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, decimal? requestedForcedAmount = null, CreditCardAuthorization creditCardAuthorization = null)
        {
            var dbPayment = this.BL.DB.GetPaymentByID(paymentID);

            if (dbPayment != null)
            {
                return this.AddPrepaymentWithResult(workingTransaction, paymentID, prepayVATMode, out _, dbPayment.Type, requestedForcedAmount, creditCardAuthorization);
            }

            return AddPrepaymentResult.NotAdded;
        }

        /// <summary>
        /// A negative paymentID is a currency ID with the sign removed; for example, -3 reads
        /// currency 3 and then its PaymentID to get the payment type. The signed ID is passed on
        /// unchanged, and the final overload resolves the currency again.
        /// </summary>
        public AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, out string errMsg, decimal? requestedForcedAmount = null, CreditCardAuthorization creditCardAuthorization = null)
        {
            errMsg = "";
            DbPayment dbPayment = null;

            if (paymentID < 0)
            {
                var currency = this.BL.DB.GetCurrencyByID(-1 * paymentID);
                if (currency == null)
                {
                    return AddPrepaymentResult.ErrorInvalidCurrency;
                }

                dbPayment = this.BL.DB.GetPaymentByID(currency.PaymentID);
            }
            else
            {
                dbPayment = this.BL.DB.GetPaymentByID(paymentID);
            }

            if (dbPayment != null)
            {
                return this.AddPrepaymentWithResult(workingTransaction, paymentID, prepayVATMode, out errMsg, dbPayment.Type, requestedForcedAmount, creditCardAuthorization);
            }

            return AddPrepaymentResult.NotAdded;
        }

        /// <summary>
        /// Works only when the customer's card type or data type is prepayment, or its data type is
        /// credit. It refuses if a processed prepayment is already on the customer and turns
        /// Unknown mode into Recharge. It then resolves currency or digital IDs to the real
        /// payment, checks IsPaymentAllowedToChargeCard, and adds the load. On success it records
        /// the mode and runs CheckCustomerVatPrepayValue.
        /// </summary>
        public virtual AddPrepaymentResult AddPrepaymentWithResult(Transaction workingTransaction, int paymentID, PrepayMode prepayVATMode, out string errMsg, DbPayment.PaymentType paymentType, decimal? requestedForcedAmount = null, CreditCardAuthorization creditCardAuthorization = null)
        {
            var res = AddPrepaymentResult.NotAdded;
            errMsg = "";
            DbCurrency currency = null;
            DbDigitalPayment digitalPayment = null;
            var customer = workingTransaction.Customer;

            if (customer == null)
            {
                res = AddPrepaymentResult.ErrorNoCustomer;
            }
            else if (customer.CardType == DbCustomer.Types.Prepayment ||
                customer.Data.Type == DbCustomer.Types.Prepayment ||
                customer.Data.Type == DbCustomer.Types.Credit)
            {
                var PrepayTrans = customer.GetTransactionItems<TransPrepayment>(true).ToArray();
                if (PrepayTrans.Any(tp => tp.HasBeenProcessed))
                {
                    return AddPrepaymentResult.ErrorPrepaymentAlreadyInTransaction;
                }

                if (prepayVATMode == PrepayMode.Unknown)
                {
                    prepayVATMode = PrepayMode.Recharge;
                }

                // A requested amount takes precedence over the input buffer, and the same value is
                // passed as both the amount and the forced amount.
                var prepaymentAmount = requestedForcedAmount ?? workingTransaction.GetDecimalBuffer();
                var forcedAmount = prepaymentAmount;

                if (prepaymentAmount > 0)
                {
                    Trace.Trc("The prepayment amount '{0}' is given from buffer.", prepaymentAmount);
                }

                // Negative IDs are treated as currencies before the digital type is checked. A
                // digital ID indexes the digital payment table, and both cases replace paymentID
                // with the linked payment ID.
                if (paymentID < 0)
                {
                    currency = this.BL.DB.GetCurrencyByID(-1 * paymentID);
                    if (currency == null)
                    {
                        return AddPrepaymentResult.ErrorInvalidCurrency;
                    }

                    paymentID = currency.PaymentID;
                }
                else if (paymentType == DbPayment.PaymentType.Digital)
                {
                    digitalPayment = this.BL.DB.GetDigitalPaymentByID(paymentID);

                    if (digitalPayment == null)
                    {
                        return AddPrepaymentResult.ErrorInvalidDigital;
                    }

                    paymentID = digitalPayment.PaymentID;
                }

                var dbPay = this.BL.DB.GetPaymentByID(paymentID);
                if (dbPay == null)
                {
                    return AddPrepaymentResult.NotAdded;
                }

                if (this.IsPaymentAllowedToChargeCard(customer, prepayVATMode, dbPay, out errMsg))
                {
                    // The extra identifier is the currency ID, else the digital payment ID, else
                    // 0. A null return means the customer did not accept the load.
                    if (customer.AddPrepayment(this.BL, dbPay.ID, prepaymentAmount, forcedAmount, currency?.ID ?? digitalPayment?.ID ?? 0, false, creditCardAuthorization) != null)
                    {
                        // Recording the mode on every success makes MayLoadCardAs refuse later
                        // loads in any other mode for this customer.
                        customer.SetCustomField(this.FldNamePrepayModeSet, prepayVATMode);
                        if (customer.PrepayMode != prepayVATMode)
                        {
                            customer.PrepayMode = prepayVATMode;
                            this.BL.RefreshTransactionItems(false);
                        }

                        this.CheckCustomerVatPrepayValue(customer);
                        res = AddPrepaymentResult.Added;
                    }
                    else
                    {
                        res = AddPrepaymentResult.NotAdded;
                    }
                }
                else
                {
                    res = AddPrepaymentResult.ErrorPaymentNotAllowed;
                }
            }
            else
            {
                res = AddPrepaymentResult.ErrorNotAPrepayedCard;
            }

            return res;
        }

        /// <summary>
        /// On refusal errorMessage is set; on success it stays null. In Recharge mode, if all three
        /// balances total 0 and the card's VAT differs from the shop prepay VAT, the card VAT is
        /// cleared first, which changes customer data during a check. For example, with a shop VAT
        /// of 10%, an empty card at 22% is allowed, but the same card holding 5 is refused with the
        /// VAT message.
        /// </summary>
        public virtual bool IsPaymentAllowedToChargeCard(TransCustomer customer, PrepayMode prepayMode, DbPayment payment, out string errorMessage)
        {
            errorMessage = null;
            var res = false;

            if (!res && customer != null)
            {
                if (this.MayLoadCardAs(customer, prepayMode))
                {
                    var IsPaymentNotVoucher = payment.Type != DbPayment.PaymentType.Voucher;

                    if (DbCustomer.CheckPrepayMode(prepayMode, PrepayMode.Recharge))
                    {
                        if ((customer.Data.PrepayBalanceCash + customer.Data.PrepayBalanceVoucher + customer.Data.PrepayBalanceBonus) == 0
                            && customer.Data.PrepayRechargeVat != this.VatPercentPrepayment)
                        {
                            customer.Data.PrepayRechargeVat = null;
                        }

                        // The load is allowed when the card has no VAT yet, or when its VAT equals
                        // the shop prepay VAT and the payment is not a voucher or the voucher VAT
                        // matches as well.
                        res = (customer.Data.PrepayRechargeVat == null
                               || (customer.Data.PrepayRechargeVat == this.VatPercentPrepayment
                                   && (IsPaymentNotVoucher
                                       || (customer.Data.PrepayRechargeVat == this.VatPercentVoucher))));

                        if (!res)
                        {
                            errorMessage = IsPaymentNotVoucher
                                ? Trl.T(
                                    "The current prepay card VAT cannot be accepted on this shop!\nShop VAT = {0}%, Prepay Customer card = {1}%",
                                    this.VatPercentPrepayment,
                                    customer.Data.PrepayRechargeVat)
                                : Trl.T(
                                    "This voucher can not be used to recharge the card,\nbecause the voucher VAT is different from the card one!\nVoucher VAT = {0}%, Prepay Customer card = {1}%",
                                    this.VatPercentVoucher,
                                    customer.Data.PrepayRechargeVat);
                        }
                    }
                    else
                    {
                        res = true;

                        // In modes other than Recharge, a voucher payment is refused when neither
                        // the customer nor the shop has a voucher balance prepay VAT ID.
                        if (customer.GetVoucherBalancePrepayVatId(this.BL.DB.Shop.VoucherBalancePrepayVatId) == 0
                            && !IsPaymentNotVoucher)
                        {
                            res = false;
                            errorMessage = Trl.T("Cannot load post collected prepaid cards\r\nwith precollected payment methods as vouchers");
                        }
                    }
                }
                else
                {
                    // The message names the stored cash, with two decimals, only when the card
                    // holds cash; otherwise it names just the current mode.
                    errorMessage = customer.Data.PrepayBalanceCash != 0
                        ? Trl.T(
                            "Cannot load card in '{0}' mode,\r\nsince it currently contains {2:F2} loaded as '{1}'",
                            Trl.TrlEnum(prepayMode),
                            Trl.TrlEnum(customer.PrepayMode),
                            customer.Data.PrepayBalanceCash)
                        : Trl.T(
                            "Cannot load card in '{0}' mode,\r\nsince it is already being loaded as '{1}'",
                            Trl.TrlEnum(prepayMode),
                            Trl.TrlEnum(customer.PrepayMode));
                }
            }

            return res;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||. Without a recorded mode, the request is allowed when
        /// it matches the current mode or the cash balance is 0; once a mode is recorded, only that
        /// mode is allowed. For example, a Recharge card holding 15 refuses another mode, but
        /// holding 0 accepts it.
        /// </summary>
        public bool MayLoadCardAs(TransCustomer customer, PrepayMode prepayMode)
        {
            return customer != null && (customer.GetCustomField(this.FldNamePrepayModeSet) == null && (customer.PrepayMode == prepayMode || customer.Data.PrepayBalanceCash == 0) || SafeConvert.ToInt32(customer.GetCustomField(this.FldNamePrepayModeSet)) == (int)prepayMode);
        }

        public virtual bool IsPaymentCardNotToBeAdded(decimal amountToPay, TransCustomer customer) => false;

        /// <summary>
        /// Runs the full partition and keeps only the post-collected part, so each call rescans the
        /// articles and resets the exemption flags.
        /// </summary>
        public virtual decimal CalculatePostCollectedVatItemsAmount(Transaction transaction)
        {
            this.CalculateItemsAmountPartitions(transaction, out _, out var postCollectedAmount, out _);
            return postCollectedAmount;
        }

        /// <summary>
        /// Same full partition, keeping only the pre-collected part.
        /// </summary>
        public virtual decimal CalculatePreCollectedVatItemsAmount(Transaction transaction)
        {
            this.CalculateItemsAmountPartitions(transaction, out var preCollectedAmount, out _, out _);

            return preCollectedAmount;
        }

        /// <summary>
        /// For each article accepted by CanCheckForVatExemption, takes discounted price plus
        /// service, minus its share of the subsidy. The amount joins the prepaid payable sum when
        /// IsPrepaidAllowed accepts it. It also goes to exactly one of pre-collected (voucher or
        /// prepaid exempt) or post-collected, so those two together cover every checked article.
        /// With a TaxedNet price level, the tax total is added to the payable and post-collected
        /// sums.
        /// </summary>
        public virtual void CalculateItemsAmountPartitions(Transaction transaction, out decimal preCollectedAmount, out decimal postCollectedAmount, out decimal prepaidCustomerPayableAmount)
        {
            preCollectedAmount = postCollectedAmount = prepaidCustomerPayableAmount = 0;

            this.IsSpecialVatExemption(transaction);

            // Get articles
            List<TransArticle> myarticles = transaction.GetTransactionItems<TransArticle>(true);
            if (myarticles != null)
            {
                // Sort articles to exempt
                myarticles = myarticles.Cast<TransArticle>().Sort(this.BL, this.BL.DB.Shop.VATExemptionPriority).ToList();

                var subsidizableAmount = transaction.SubsidizedAmount;

                foreach (var article in myarticles)
                {
                    if (!CanCheckForVatExemption(article))
                    {
                        continue;
                    }

                    var articleAmount = article.GetTotalDiscountedPrice(this.BL) + this.GetServiceAmount(article);
                    if (article.Subsidized)
                    {
                        // For example, with a transaction subsidy of 10, a first article with 6
                        // subsidizable loses 6 (4 left), a second with 6 loses only 4 (0 left),
                        // and later articles lose nothing.
                        articleAmount -= this.GetRemainingApplicableSubsidyAmount(article.GetSubsidizableAmount(this.BL), ref subsidizableAmount);
                    }

                    bool isVateExempted = this.IsVoucherVatExemption(article);
                    bool isPrepaidEligible = this.IsPrepaidAllowed(article, transaction.Customer, out var isPrepaidVatExempted);
                    
                    if (isPrepaidEligible)
                    {
                        prepaidCustomerPayableAmount += articleAmount;
                    }

                    if (isVateExempted || isPrepaidVatExempted)
                    {
                        preCollectedAmount += articleAmount;
                    }
                    else
                    {
                        postCollectedAmount += articleAmount;
                    }
                }

                if (transaction.Pricelevel?.TaxMode == DbPricelevel.TaxingMode.TaxedNet)
                {
                    decimal taxAmount = transaction.TaxTotal ?? 0;
                    prepaidCustomerPayableAmount += taxAmount;
                    postCollectedAmount += taxAmount;
                }
            }
        }

        /// <summary>
        /// Returns the smaller of the article's subsidizable amount and the remaining budget, and
        /// lowers the budget by exactly that much.
        /// </summary>
        private decimal GetRemainingApplicableSubsidyAmount(decimal articleSubsidizableAmount, ref decimal transactionSubsidableAmount)
        {
            decimal subsidyAmount = 0;

            if (transactionSubsidableAmount < articleSubsidizableAmount)
            {
                subsidyAmount = transactionSubsidableAmount;
                transactionSubsidableAmount = 0;
            }
            else
            {
                transactionSubsidableAmount -= articleSubsidizableAmount;
                subsidyAmount = articleSubsidizableAmount;
            }

            return subsidyAmount;
        }

        /// <summary>
        /// decimal.MinValue marks an article with no service amount and is read as 0, so it cannot
        /// spoil the sums.
        /// </summary>
        protected decimal GetServiceAmount(TransArticle art) => art.ServiceAmount == decimal.MinValue ? 0.00m : art.ServiceAmount;

        public virtual decimal CalculateNonVoucherFoodAmount(Transaction transaction) => 0.00m;

        /// <summary>
        /// Recomputes the whole payment partition and keeps only the pre-collected sum.
        /// </summary>
        public virtual decimal CalculatePreCollectedVatPaymentAmount(Transaction transaction)
        {
            this.CalculatePaymentsAmountsPartitions(transaction, out _, out _, out _, out _, out _, out _, out var amtPreCollected, out _);

            return amtPreCollected;
        }

        public virtual decimal CalculatePostCollectedVatPaymentAmount(Transaction transaction)
        {
            this.CalculatePaymentsAmountsPartitions(transaction, out _, out _, out _, out _, out _, out _, out _, out var amtPostCollected);

            return amtPostCollected;
        }

        /// <summary>
        /// Card loads (prepayment payments) go only to the two load sums, split by voucher, and
        /// count as neither pre- nor post-collected. Every other payment is checked in order as
        /// prepaid card, subsidy, voucher or other. A prepaid card payment is pre-collected when
        /// the customer is pre-collected, vouchers always are, and subsidy and other never are. For
        /// example, a voucher of 20 and cash of 30 give pre 20 and post 30.
        /// </summary>
        public virtual void CalculatePaymentsAmountsPartitions(Transaction transaction,
            out decimal amtPrepaidVouchersCardLoads,  //!< [out] Amt prepaid vouchers card loads
            out decimal amtPrepaidOthersCardLoads,    //!< [out] Amt prepaid others card loads
            out decimal amtPrepaid,                   //!< [out] Amt prepaid
            out decimal amtSubsidy,                   //!< [out] Amt subsidy
            out decimal amtVouchers,                  //!< [out] Vouchers amt
            out decimal amtOther,                     //!< [out] Amt other
            out decimal amtPreCollected,              //!< [out] Amt pre collected
            out decimal amtPostCollected)             //!< [out] The post collected amt
        {
            amtPrepaidOthersCardLoads = amtPrepaidVouchersCardLoads = amtPrepaid = amtSubsidy = amtOther = amtVouchers = amtPreCollected = amtPostCollected = 0;

            // Get payments
            var aPayments = transaction.GetPayments(BL);

            // Partition payments
            for (int i = 0; i < aPayments.Length; i++)
            {
                var amount = aPayments[i].Amount;

                // Is a prepaid load
                if (aPayments[i].IsPrepayment)
                {
                    if (aPayments[i].IsVoucher)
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
                    bool isPreCollected = false;

                    // Is a prepaid payment
                    if (aPayments[i].IsCustomerCard
                        && aPayments[i].OwnerTransaction.Customer.CardType == DbCustomer.Types.Prepayment)
                    {
                        amtPrepaid += amount;
                        isPreCollected = transaction.Customer.IsPreCollected;
                    }
                    // Is a subsidy
                    else if (transaction.Customer?.Subsidy?.GetData(this.BL).PaymentID == aPayments[i].Data.ID)
                    {
                        amtSubsidy += amount;
                    }
                    // Is a voucher
                    else if (aPayments[i].IsVoucher)
                    {
                        amtVouchers += amount;
                        isPreCollected = true;
                    }
                    // Is other payment
                    else
                    {
                        amtOther += amount;
                    }

                    if (isPreCollected)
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
        /// Proposes low limit plus the amount due by CustomPay, minus card balances, minus loads
        /// already in the transaction. For example, limit 20, due 50, balances 15 and loads 5 give
        /// 50. A result of 0 or less, or a missing owner transaction or customer, yields
        /// decimal.MaxValue.
        /// </summary>
        public virtual decimal ProposeCardLoadAmount(TransPrepayment transPrepayment)
        {
            var amtProposed = decimal.MaxValue;
            var trans = transPrepayment.OwnerTransaction;
            var customer = transPrepayment.Owner as TransCustomer;

            if (trans != null && customer != null)
            {
                var amtTarget = trans.AmountToPay(DbPayment.PaymentType.CustomPay);
                var balances = customer.Data.PrepayBalanceCash + customer.Data.PrepayBalanceVoucher + customer.Data.PrepayBalanceBonus;
                // The default limit, a negative limit and a negative total balance each make the
                // low limit count as 0.
                var limitLow = customer.Data.PrepayLimitLow == DbCustomer.DefaultLimitLow
                    ? 0
                    : customer.Data.PrepayLimitLow < 0 || balances < 0 ? 0 : customer.Data.PrepayLimitLow;

                // Exclude customer prepayments from transaction amounts
                decimal amtCustomerPrepayments = 0;
                foreach (var tp in trans.GetPayments(this.BL))
                {
                    if (tp.IsPrepayment)
                    {
                        amtCustomerPrepayments += tp.Amount;
                    }
                }

                var amtDue = limitLow + amtTarget - balances - amtCustomerPrepayments;

                if (amtDue > 0)
                {
                    amtProposed = amtDue;
                }
            }

            return amtProposed;
        }

        public virtual void CheckCustomerVatPrepayValue(TransCustomer customer)
        {
        }

        public virtual Transaction ResetResumedPrepayForcedVat(Transaction transaction)
        {
            return transaction;
        }

        /// <summary>
        /// Asks for the card by keypad or by name search, adds the customer, and rejects
        /// identification or credit cards and cards with suspended operations. It then asks for an
        /// amount up to the refundable balance and adds a prepayment holding a negative payment.
        /// The payment is the cashback payment, or the credit payment in voucher-only mode, and the
        /// transaction is then totaled. The finally block reinitializes the transaction on every
        /// exit, including a cancelled prompt.
        /// </summary>
        public virtual void ResetPrepaymentCardBalance(ResetPrepaymentMode resetMode, bool showAlphanumericKeypad, ref Transaction transaction, bool searchByCustomerDescription = false)
        {
            try
            {
                Transaction t = transaction;

                var kpParams = new KeypadParameters(Trl.T("Prepayment reset\nEnter card number"), 30);
                // A card swipe closes the keypad with a CardInfo object in place of typed text.
                kpParams.CloseEventObjectTypes.AddType(typeof(CardInfo));
                KeypadResult result;
                CardInfo info = null;
                string cardNumber = null;

                // search the customer by card number or name
                if (!searchByCustomerDescription)
                {
                    if (showAlphanumericKeypad)
                    {
                        if (!this.BL.AlphaKeypad(kpParams, out result))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!this.BL.NumericKeypad(kpParams, out result))
                        {
                            return;
                        }
                    }

                    if (result.ObjectValue is CardInfo)
                    {
                        info = (CardInfo)(result.ObjectValue);
                        if (!this.BL.DecodeBadge(info))
                        {
                            return;
                        }
                    }

                    cardNumber = result.StringValue;
                }
                else
                {
                    // A successful search with no customer still ends the reset; the card number
                    // comes from the found customer.
                    if (this.BL.SearchCustomerByDescription(Trl.T("Customer name or card number"), false, StringMatchingMode.Auto, out info, out var dbCustomer))
                    {
                        if (dbCustomer == null)
                        {
                            return;
                        }

                        cardNumber = dbCustomer.CardNum;
                    }
                    else
                    {
                        return;
                    }
                }

                // The customer is read back from t below, and a null there ends the reset.
                this.BL.AddCustomer(info, cardNumber, false, true);

                TransCustomer tc = t.Customer;
                if (tc == null)
                {
                    return;
                }

                if (tc.Data.Type == DbCustomer.Types.Identification
                    || tc.Data.Type == DbCustomer.Types.Credit)
                {
                    this.BL.MsgError(Trl.T("This customer card is not prepayment!"));
                    return;
                }

                // verify that the card has not got bufferized operations (suspended transactions related to it)
                if (this.IsSuspendedOperationOnCard(tc.Data.CardNum))
                {
                    return;
                }

                // check if a not-exceeding credit card has been scanned: in such case, move it to prepay mode
                if (tc.CardType == DbCustomer.Types.Credit)
                {
                    this.BL.ProcessPrepaymentToCredit(false, true);
                }

                // Only cash is refundable, plus voucher balance in AllBalance mode. The bonus
                // counts in the empty test but not in the amount, so a card with bonus 5 and
                // nothing else passes the test yet allows a refund of at most 0.
                var amount = tc.Data.PrepayBalanceCash;

                if (resetMode == ResetPrepaymentMode.AllBalance)
                {
                    amount += tc.Data.PrepayBalanceVoucher;
                }

                if (amount + tc.Data.PrepayBalanceBonus <= 0)
                {
                    this.BL.MsgError(Trl.T("There is no more money on this card.\nThis function is not allowed."));
                    return;
                }

                if (this.BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    this.BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"));
                    return;
                }

                decimal resetRequested;
                // Re-prompts until the value is not above the refundable amount; for example, with
                // 40 refundable, entering 50 asks again. A cancelled prompt leaves the method.
                do
                {
                    if (!this.BL.AmountInput(Trl.T("Enter prepayment\nrefund amount"), out resetRequested, amount, false))
                    {
                        return;
                    }
                }
                while (resetRequested > amount);

                var paymentId = this.BL.DB.SystemParameters.CashbackPaymentID;
                if (resetMode == ResetPrepaymentMode.OnlyVoucherBalance)
                {
                    if (tc.Data.Type != DbCustomer.Types.Credit && tc.Data.Type != DbCustomer.Types.Prepayment)
                    {
                        this.BL.MsgError(Trl.T("This customer card is not credit and prepayment!"));
                        return;
                    }

                    this.BL.ProcessPrepaymentToCredit(false, true);
                    paymentId = tc.Data.CreditPaymentID;
                }

                // The hook on BL.PM may change the amount or the payment, or stop the reset.
                if (!this.BL.PM.ResetPrepaymentCardBalanceBeforeCreatePayment(tc, ref resetRequested, ref paymentId))
                {
                    return;
                }

                // Capped again because the hook may have raised the amount.
                resetRequested = Math.Min(resetRequested, amount);
                var myTransPrepayment = new TransPrepayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, tc);
                myTransPrepayment.ExcludeVoucherBalanceInReset = resetMode == ResetPrepaymentMode.OnlyCashBalance;
                var myTransPayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, myTransPrepayment, this.BL.DB.GetPaymentByID(paymentId));

                myTransPrepayment.Type = myTransPayment.Data.Type;

                tc.AddItem(this.BL, myTransPrepayment);
                // Negative because money leaves the card.
                myTransPayment.Amount = -resetRequested;

                if (myTransPayment.IsCash)
                {
                    myTransPayment.CashAmount = myTransPayment.Amount;
                }

                // On a full refund the prepayment's bonus part is forced to minus the card's bonus
                // balance, with decimal.MaxValue as the voucher argument.
                if (resetRequested == amount)
                {
                    myTransPrepayment.ForceVoucherBonusAmount(decimal.MaxValue, -tc.Data.PrepayBalanceBonus);
                }

                // Prevents the same prepayment ID from being listed twice as a dependant.
                if (myTransPayment.DependantItems.IndexOf(myTransPrepayment.ID) < 0)
                {
                    myTransPayment.DependantItems.Add(myTransPrepayment.ID);
                }

                myTransPrepayment.AddItem(this.BL, myTransPayment);

                myTransPrepayment.SetRevaluation(this.BL);

                this.BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                this.BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                if (t.Pricelevel == null)
                {
                    t.SetPricelevel(this.BL, this.BL.DB.Pricelevels[0]);
                }

                // With the recharge VAT cleared, IsPaymentAllowedToChargeCard accepts the next
                // load at the shop's current VAT.
                tc.Data.PrepayRechargeVat = null;
                tc.Data.PrepayLimitLow = 0;

                this.BL.ProcessTotalKey();
            }
            finally
            {
                this.BL.InitTransaction(false, true, true, nameof(this.ResetPrepaymentCardBalance));
            }
        }

        /// <summary>
        /// Checked only while the database is online; offline it returns false without a message.
        /// Suspended transactions are checked before suspended money loads, and at most one error
        /// is shown.
        /// </summary>
        protected bool IsSuspendedOperationOnCard(string cardNumber)
        {
            bool suspendedOpsOnCard = false;

            if (this.BL.DBM.Online)
            {
                // verify that the card is not bufferized in some opened transactions
                suspendedOpsOnCard = this.BL.DB.SuspendedTransactionsOnCard(cardNumber);

                if (suspendedOpsOnCard)
                {
                    this.BL.MsgError(Trl.T("Transaction suspended on card {0}: cannot perform reset", cardNumber));
                }
                else
                {
                    suspendedOpsOnCard = this.BL.DB.SuspendedMoneyLoadsOnCard(cardNumber);

                    if (suspendedOpsOnCard)
                    {
                        this.BL.MsgError(Trl.T("Money load suspended on card {0}: cannot perform reset", cardNumber));
                    }
                }
            }

            return suspendedOpsOnCard;
        }

        public virtual void ProcessTransferBalance(TransferBalanceMode transferMode, ref Transaction transaction)
        {
            this.ProcessTransferBalance(transferMode, null, null, null, null, ref transaction);
        }

        /// <summary>
        /// Runs the permission, cashback and online checks (online only when not OnlyOriginal),
        /// then resolves and adds the origin card. It posts a prepayment that debits its cash,
        /// voucher and bonus balances and totals. If that closes the transaction, it locks the
        /// origin card (except in OnlyOriginal mode) and loops over destination cards until one is
        /// credited with the saved amounts and its transaction closes.
        /// </summary>
        public virtual void ProcessTransferBalance(TransferBalanceMode transferMode, CardInfo originInfo, DbCustomer originCustomer, CardInfo destinationInfo, DbCustomer destinationCustomer, ref Transaction transaction)
        {
            try
            {
                if (!this.BL.CheckPermission("TransferBalance"))
                {
                    return;
                }

                if (this.BL.DB.SystemParameters.CashbackPaymentID == 0)
                {
                    this.BL.MsgError(Trl.T("Cashback payment not set, cannot proceed"));
                    return;
                }

                if (!this.BL.DBM.Online && transferMode != TransferBalanceMode.OnlyOriginal)
                {
                    this.BL.MsgError(Trl.T("This function is not available when the till is offline"));
                    return;
                }

                this._isTransferBalanceInProcess = true;

                CardInfo info = originInfo;
                DbCustomer dbCustomerOrig = originCustomer;
                // In OnlyDestination mode, the name search also offers cards that forbid manual
                // input.
                if (!this.GetCustomerIfMissing(
                        Trl.T("Transfer card balance:\nRead card or enter name."),
                        transferMode == TransferBalanceMode.OnlyDestination,
                        ref info,
                        ref dbCustomerOrig))
                {
                    return;
                }

                if (dbCustomerOrig.Type == DbCustomer.Types.Identification || dbCustomerOrig.Type == DbCustomer.Types.Credit)
                {
                    this.BL.MsgError(Trl.T(
                        "The selected card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the card with another one.",
                        dbCustomerOrig.CardNum,
                        dbCustomerOrig.Description));
                    return;
                }

                if (dbCustomerOrig.IsWildcard && transferMode != TransferBalanceMode.OnlyOriginal)
                {
                    this.BL.MsgError(Trl.T("This function is not available for wildcard customer cards."));
                    return;
                }

                // Cards that keep their balance on the card or forbid manual input need a CardInfo
                // with balances; one is built from the stored customer when none was read.
                if (dbCustomerOrig.BalanceOnCard || dbCustomerOrig.NoManualInput)
                {
                    info = info ?? new CardInfo(-1, false)
                    {
                        CardNum = dbCustomerOrig.CardNum,
                        CashBalance = dbCustomerOrig.PrepayBalanceCash,
                        VoucherBalance = dbCustomerOrig.PrepayBalanceVoucher,
                        BonusBalance = dbCustomerOrig.PrepayBalanceBonus,
                    };
                }

                if (this.IsSuspendedOperationOnCard(dbCustomerOrig.CardNum))
                {
                    return;
                }

                // Add the original customer
                if (this.BL.AddCustomer(info, dbCustomerOrig.CardNum, false, true) != BLogic.AddCustomerResult.Ok)
                {
                    return;
                }

                var tOrig = transaction.Customer;

                // Saved before the debit is posted so that exactly these amounts can be credited
                // to the destination.
                decimal valSaved = tOrig.Data.PrepayBalanceCash;
                decimal valSavedVoucher = tOrig.Data.PrepayBalanceVoucher;
                decimal valSavedBonus = tOrig.Data.PrepayBalanceBonus;

                TransPrepayment myTransPrepaymentOrig = new TransPrepayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, tOrig);
                tOrig.AddItem(this.BL, myTransPrepaymentOrig);
                TransPayment myTransPaymentOrig = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, myTransPrepaymentOrig, this.BL.DB.GetPaymentByID(this.BL.DB.SystemParameters.CashbackPaymentID));
                myTransPaymentOrig.Amount = -valSaved;
                myTransPaymentOrig.CashAmount = -valSaved;
                myTransPaymentOrig.Data.AskSignature = false;
                myTransPaymentOrig.Data.CausalRequired = false;
                myTransPaymentOrig.Data.CommentRequired = false;
                myTransPrepaymentOrig.ForceVoucherBonusAmount(-valSavedVoucher, -valSavedBonus);
                myTransPrepaymentOrig.AddItem(this.BL, myTransPaymentOrig);

                this.BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                this.BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                long transactionID = transaction.ID;
                // The destination later gets a matching tag that carries this transaction's ID.
                tOrig.Data.OtherInfos = "_BALANCE_TRANSFER_SOURCE_";
                tOrig.Data.PrepayLimitLow = 0;

                this.BL.ProcessTotalKey();

                // If the transaction has not been closed, ignore the dest card
                if (transaction.Customer != null)
                {
                    return;
                }

                if (transferMode != TransferBalanceMode.OnlyOriginal)
                {
                    this.BL.DB.LockCustomer(dbCustomerOrig.CardNum);
                }

                bool fContinue = false;

                // Each continue re-tests the loop condition, so a failed destination leads to
                // another attempt, and clearing destinationInfo or destinationCustomer makes it
                // prompt again. fContinue becomes true only once a destination transaction closes.
                do
                {
                    info = destinationInfo;
                    DbCustomer dbCustomerDest = destinationCustomer;
                    if (this.GetCustomerIfMissing(Trl.T("Read destination card or enter the name."), false, ref info, ref dbCustomerDest))
                    {
                        // verify that the card has not got bufferized operations (suspended transactions related to it)
                        if (this.IsSuspendedOperationOnCard(dbCustomerDest.CardNum))
                        {
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }

                        if (dbCustomerDest.Type == DbCustomer.Types.Identification || dbCustomerDest.Type == DbCustomer.Types.Credit)
                        {
                            this.BL.MsgError(Trl.T(
                                "The destination card type is not compatible.\nCard Number: {0}\nDescription: {1}\nChange the destination card with another one.",
                                dbCustomerDest.CardNum,
                                dbCustomerDest.Description));
                            destinationCustomer = null;
                            continue;
                        }

                        if (this.BL.AddCustomer(info, dbCustomerDest.CardNum, false, true) != BLogic.AddCustomerResult.Ok)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransCustomer tDest = transaction.Customer;
                        if (tDest == null)
                        {
                            destinationCustomer = null;
                            continue;
                        }

                        TransPrepayment myTransPrepayment = new TransPrepayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, tDest);
                        tDest.AddItem(this.BL, myTransPrepayment);
                        TransPayment myTransPayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, myTransPrepayment, this.BL.DB.GetPaymentByID(this.BL.DB.SystemParameters.CashbackPaymentID));
                        myTransPayment.Amount = valSaved;

                        myTransPayment.CashAmount = valSaved;
                        myTransPayment.Data.AskSignature = false;
                        myTransPayment.Data.CausalRequired = false;
                        myTransPayment.Data.CommentRequired = false;
                        myTransPrepayment.ForceVoucherBonusAmount(valSavedVoucher, valSavedBonus);

                        myTransPrepayment.AddItem(this.BL, myTransPayment);

                        this.BL.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);
                        this.BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

                        // If the destination's balance limits reject the credit, the customer is
                        // removed and another card is requested.
                        if (!tDest.CalculateBalances(this.BL, true))
                        {
                            this.BL.MsgError(Trl.T("The balance limits of the card are incompatible with this operation.\nChange the destination card with another one."));

                            transaction.RemoveCustomer(this.BL, true);
                            this.BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                            destinationInfo = null;
                            destinationCustomer = null;
                            continue;
                        }

                        tDest.Data.OtherInfos = string.Format("_BALANCE_TRANSFER_DESTINATION_{0}", transactionID);
                        this.BL.ProcessTotalKey();
                        // No customer after totaling means the destination transaction closed and
                        // the transfer is finished; otherwise the customer is removed and the loop
                        // asks again.
                        if (transaction.Customer == null)
                        {
                            fContinue = true;
                            continue;
                        }

                        Trace.Trc("Remove the destination customer to permit the insert of a new card.");
                        transaction.RemoveCustomer(this.BL, true);
                        this.BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                    }
                    else
                    {
                        // After a cancel, the next pass finds the origin customer already given,
                        // uses it as the destination, and credits the saved balances back to the
                        // origin card.
                        destinationCustomer = tOrig.Data;
                        this.BL.MsgInfo(Trl.T("Canceling transfer balance operation on user request..."));
                    }
                }
                while (!fContinue);
            }
            finally
            {
                this.BL.InitTransaction(false, true, true, nameof(this.ProcessTransferBalance));
                this._isTransferBalanceInProcess = false;
            }
        }

        /// <summary>
        /// Returns true at once when both values are given, or when only the customer is given, in
        /// which case info stays null. With only info, it looks the customer up by card number. If
        /// that fails, a name search may replace both.
        /// </summary>
        protected bool GetCustomerIfMissing(string message, bool includeNoManualInput, ref CardInfo info, ref DbCustomer dbCustomer)
        {
            if (info != null && dbCustomer != null)
            {
                return true;
            }

            if (info != null)
            {
                dbCustomer = this.BL.DB.GetCustomerByCardNum(info.CardNum, info.BalanceOnCard, out _, out _);
            }

            if (dbCustomer != null)
            {
                return true;
            }

            return this.BL.SearchCustomerByDescription(message, includeNoManualInput, StringMatchingMode.Auto, out info, out dbCustomer);
        }

        protected virtual bool AddPrecollectedPrepaymentArticle(TransPrepayment myTransPrepayment)
        {
            // Nothing to do
            return false;
        }

        /// <summary>
        /// True when the article's compliantWithVATPrecollection field converts to true and either
        /// the transaction has no customer or the article's owning prepayment is one of the
        /// customer's items.
        /// </summary>
        public virtual bool IsVatCollectionArticle(TransArticle article)
        {
            if (article != null)
            {
                if (article.OwnerTransaction?.Customer == null || article.OwnerTransaction.Customer.GetItem(article.Owner as TransPrepayment) != null)
                {
                    return SafeConvert.ToBoolean(article.Data["compliantWithVATPrecollection"]);
                }
            }

            return false;
        }

        /// <summary>
        /// Also requires the article's VAT ID to equal the given one.
        /// </summary>
        public virtual bool IsVatCollectionArticle(TransArticle article, int VATId) => IsVatCollectionArticle(article) && article.GetVatID(BL) == VATId;

        /// <summary>
        /// Excludes null, offered, discarded, deleted and VAT collection articles, so none of them
        /// enter the partitions or the voucher payable sum.
        /// </summary>
        public virtual bool CanCheckForVatExemption(TransArticle article)
        {
            return article != null && this.IsOfferedOrVoided(article) == false && IsVatCollectionArticle(article) == false;
        }

        public bool IsOfferedOrVoided(TransArticle article) => article != null && (article.Offered || article.Discarded || article.Deleted);

        /// <summary>
        /// The base version sets the voucher part to 0 and the bonus part to amount, then reports
        /// success.
        /// </summary>
        public virtual bool ForceVoucherBonusAmount(TransPrepayment prepayment, decimal amount) {
            prepayment.ForceVoucherBonusAmount(0.00m, amount);
            return true;
        }
    }
}
