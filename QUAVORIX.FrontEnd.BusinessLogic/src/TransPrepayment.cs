/*
 * Models a prepayment, or card load, on a customer's transaction, whose TransPayment children hold
 * the money paid in. CashAmount, VoucherAmount and GetBonusAmount compute totals from those
 * children, unless a snapshot taken by SetWrittenButNotCashed or a value set by
 * ForceVoucherBonusAmount overrides them. AssignPrepayment takes an amount from a forced value or
 * from operator prompts, checks it against the card mode and payment limits, and adds the
 * payments. The bonus comes from revaluation discounts chosen per payment kind, and each
 * calculation replaces the shared revaluation field. ChangeSign relies on lastBonusAmount from an
 * earlier GetBonusAmount call.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Utilities;

using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using static QUAVORIX.Core.DataClasses.DbPayment;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransPrepayment : TransItem
    {
        public DbPayment.PaymentType Type;

        private decimal noPaymentCashAmount;
        private decimal noPaymentVoucherAmount;
        private decimal noPaymentBonusAmount;
        private TransDiscount revaluation;

        /// <summary>
        /// True whenever no TransPayment child exists, which includes a new prepayment that has no
        /// payments yet; in that case the amount getters return the snapshot fields, which default
        /// to 0.
        /// </summary>
        public bool WrittenButNotCashed { get { return GetFirstItemOf(typeof(TransPayment)) == null; } }
        /// <summary>
        /// The three amounts must be snapshotted before the payments are deleted. Once they are
        /// gone WrittenButNotCashed turns true and the getters read the snapshot fields instead of
        /// the payments. Calling with true when it is already set does nothing.
        /// </summary>
        public void SetWrittenButNotCashed(BLogic bl, bool value)
        {
            if (value)
            {
                if (!WrittenButNotCashed)
                {
                    noPaymentCashAmount = CashAmount;
                    noPaymentVoucherAmount = VoucherAmount;
                    noPaymentBonusAmount = GetBonusAmount(bl);

                    // GetItems returns a new list, so deleting from the prepayment does not disturb the loop.
                    foreach (TransItem ti in GetItems(typeof(TransPayment)))
                    {
                        ti.Owner = null;
                        DeleteItem(bl, ti, true);
                    }

                    bl.RefreshTransactionItems(false);
                }
            }
            else
            {
                // The state is one-way because the deleted payments cannot be restored from the
                // snapshot.
                throw new InvalidOperationException("Cannot assign false to WrittenButNotCashed");
            }
        }

        /// <summary>
        /// When set, and WrittenButNotCashed is false, CashAmount, VoucherAmount and the computed
        /// bonus all report 0 even if payments exist.
        /// </summary>
        public bool CashedButNotWritten;
        /// <summary>
        /// Sums every payment that is neither a voucher nor a digital voucher; those count in
        /// VoucherAmount.
        /// </summary>
        public decimal CashAmount
        {
            get
            {
                decimal result = 0;
                if (WrittenButNotCashed)
                {
                    result = noPaymentCashAmount;
                }
                else if (!CashedButNotWritten)
                {
                    foreach (TransPayment payment in GetItems(typeof(TransPayment)))
                    {
                        if (payment.Data.Type != DbPayment.PaymentType.Voucher && !payment.IsDigitalVoucher)
                        {
                            result += payment.Amount;
                        }
                    }
                }
                return result;
            }
        }

        public decimal VoucherAmount
        {
            get
            {
                // decimal.MaxValue marks "not forced"; a forced value wins over both the
                // written-but-not-cashed snapshot and the payments.
                if (forcedVoucherAmount != decimal.MaxValue)
                {
                    return forcedVoucherAmount;
                }
                decimal result = 0;
                if (WrittenButNotCashed)
                {
                    result = noPaymentVoucherAmount;
                }
                else if (!CashedButNotWritten)
                {
                    foreach (TransPayment payment in GetItems(typeof(TransPayment)))
                    {
                        if (payment.IsVoucher || payment.IsDigitalVoucher) result += payment.Amount;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// These three fields use decimal.MaxValue to mean "not set". lastBonusAmount holds the
        /// most recent bonus computed outside a storno and is negated by ChangeSign.
        /// </summary>
        private decimal lastBonusAmount = decimal.MaxValue;
        private decimal forcedBonusAmount = decimal.MaxValue;
        private decimal forcedVoucherAmount = decimal.MaxValue;

        public decimal GetBonusAmount(BLogic bl)
        {
            // Math.Abs makes both +MaxValue and -MaxValue mean "not forced". ChangeSign can force
            // -lastBonusAmount before any bonus was ever computed, and that value must fall back
            // to calculation.
            if (Math.Abs(forcedBonusAmount) != decimal.MaxValue)
            {
                return forcedBonusAmount;
            }
            decimal result = 0;
            if (WrittenButNotCashed)
            {
                result = noPaymentBonusAmount;
            }
            else if(!CashedButNotWritten)
            {
                // Payments are grouped by payment definition ID so the bonus is calculated once on
                // the combined amount. For example, cash payments of 20 and 30 under the same
                // definition give one CalculateBonus call on 50.
                var normalizedPrepayments = new Dictionary<int, normalizedPrepayment>();

                foreach (TransPayment payment in GetItems(typeof(TransPayment)))
                {
                    normalizedPrepayment p = new normalizedPrepayment();

                    if (normalizedPrepayments.ContainsKey(payment.Data.ID))
                    {
                        // normalizedPrepayment is a struct, so p is a copy, and the updated value
                        // has to be written back into the dictionary.
                        p = normalizedPrepayments[payment.Data.ID];
                        p.amount += payment.Amount;
                        normalizedPrepayments[payment.Data.ID] = p;
                    }
                    else
                    {
                        // determine discount
                        int revDiscountID = 0;
                        // The discount ID is taken from the first payment seen for each definition
                        // ID. A voucher's own PrepayRevaluationDiscountID overrides the shop
                        // default when positive; payments that are not voucher, cash or credit
                        // card keep 0, which yields no bonus.
                        if (payment.IsVoucher)
                        {
                            revDiscountID = bl.DB.Shop.PrepayVoucherRevaluationDiscountID;
                            if (payment.VoucherData.PrepayRevaluationDiscountID > 0)
                            {
                                revDiscountID = payment.VoucherData.PrepayRevaluationDiscountID;
                            }
                        }
                        else if (payment.IsCash)
                        {
                            revDiscountID = bl.DB.Shop.PrepayCashRevaluationDiscountID;
                        }
                        else if (payment.IsCreditCard)
                        {
                            revDiscountID = bl.DB.Shop.PrepayCreditCardRevaluationDiscountID;
                        }
                        p.revaluationID = revDiscountID;
                        p.amount = payment.Amount;
                        normalizedPrepayments.Add(payment.Data.ID, p);
                    }
                }
                foreach (KeyValuePair<int, normalizedPrepayment> normalizedPrepayment in normalizedPrepayments) 
                {
                    // Each CalculateBonus call also replaces the revaluation field, so after the
                    // loop it holds the discount of the last group processed.
                    result += CalculateBonus(bl, normalizedPrepayment.Value.amount, normalizedPrepayment.Value.revaluationID);
                }
            }
            // Storno calculations do not overwrite lastBonusAmount, so ChangeSign keeps negating
            // the bonus from outside a storno.
            if (OwnerTransaction.StornoDetails == null)
            {
                lastBonusAmount = result;
            }
            return result;
        }

        internal struct normalizedPrepayment
        {
            public decimal amount;
            public int revaluationID;
        }

        /// <summary>
        /// Forces the voucher amount and the bonus amount.
        /// </summary>
        /// <param name="voucherAmount"></param>
        /// <param name="bonusAmount"></param>
        public void ForceVoucherBonusAmount(decimal voucherAmount ,decimal bonusAmount)
        {
            forcedVoucherAmount = voucherAmount;
            forcedBonusAmount = bonusAmount;
        }

        /// <summary>
        /// Does nothing once a revaluation exists. The discount ID comes from the last voucher,
        /// cash or credit card payment in the list, since other payment kinds leave it unchanged,
        /// and a missing discount leaves revaluation null.
        /// </summary>
        public void SetRevaluation(BLogic bl)
        {
            if (revaluation == null)
            {
                int revaluationDiscountID = 0;
                foreach (TransPayment payment in GetItems(typeof(TransPayment)))
                {
                    if (payment.IsVoucher)
                    {
                        DbVoucher voucherData = payment.VoucherData;
                        revaluationDiscountID = bl.DB.Shop.PrepayVoucherRevaluationDiscountID;
                        if (voucherData.PrepayRevaluationDiscountID > 0)
                        {
                            revaluationDiscountID = voucherData.PrepayRevaluationDiscountID;
                        }
                    }
                    else if (payment.IsCash)
                    {
                        revaluationDiscountID = bl.DB.Shop.PrepayCashRevaluationDiscountID;
                    }
                    else if (payment.IsCreditCard)
                    {
                        revaluationDiscountID = bl.DB.Shop.PrepayCreditCardRevaluationDiscountID;
                    }

                }
                if (revaluationDiscountID != 0)
                {
                    DbDiscount discount = bl.DB.GetDiscountByID(revaluationDiscountID);
                    if (discount == null) return;
                    // AppliedOn is set on the loaded discount object before CreateTransDiscount
                    // receives it.
                    discount.AppliedOn = DbDiscount.ApplicationType.Prepayment;
                    revaluation = OwnerTransaction.CreateTransDiscount(bl, discount, null);

                }
            }
        }

        [NonSerialized]
        public bool IsResetPrepaymentCardBalance;
        [NonSerialized]
        public int ResetPrepaymentCardBalanceOldVatID;
        [NonSerialized]
        public bool ExcludeVoucherBalanceInReset; 


        public TransDiscount Revaluation
        {
            get { return revaluation; }
            set { revaluation = value; } 
        }

        /// <summary>
        /// GetBonusAmount runs a full calculation on each call here, with its side effects on
        /// revaluation and lastBonusAmount.
        /// </summary>
        public override string GetDescription(BLogic bl)
        {
            string result = Trl.TC("Prepayment: {0:N}", CashAmount + VoucherAmount);
            if (GetBonusAmount(bl) != 0)
            {
                result += Trl.TC("\nBonus {0:N}", GetBonusAmount(bl));
            }
            return result;
        }

        private bool hasBeenProcessed;
        public bool HasBeenProcessed
        {
            get { return hasBeenProcessed; }
            // One-way latch: once true, later assignments, including false, are ignored.
            set { if (hasBeenProcessed) return; else hasBeenProcessed = value; }
        }

        private bool allowNegativeBonus;

        public TransPrepayment()
            : base()
        {
            ItemType = TransItem.ItemTypes.TransPrepayment;
        }
        /// <summary>
        /// Owner must be a TransCustomer, because CalculateBonus and AssignPrepayment cast it to
        /// one.
        /// </summary>
        public TransPrepayment(int itemID, int tillID, DbOperator dbOperator, int creationTillID, TransCustomer ownerCustomer)
            : this()
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = ownerCustomer;
        }

        public bool AllowNegativeBonus
        {
            get { return allowNegativeBonus; }
            set { allowNegativeBonus = value; }
        }

        /// <summary>
        /// Returns 0 if there is no discount ID, if the amount is negative while negative bonus is
        /// disallowed, if the customer has no bonus balance, if the discount is missing (this case
        /// is logged), or if creation yields null.
        /// </summary>
        private decimal CalculateBonus(BLogic bl, decimal amount, int revaluationID)
        {
            if (revaluationID == 0 || (amount < 0 && !allowNegativeBonus))
            {
                return 0;
            }

            if (!((TransCustomer)Owner).BonusBalanceSupported)
            {
                return 0;
            }

            DbDiscount discount = bl.DB.GetDiscountByID(revaluationID);

            if (discount == null)
            {
                Trace.Log(string.Format("Discount id {0} used for the revaluation not found", revaluationID));
                return 0;
            }

            discount.AppliedOn = DbDiscount.ApplicationType.Prepayment;
            // The discount is made fixed and marked as prepayment-applied before it becomes the
            // shared revaluation.
            discount.IsVariable = false;
            revaluation = OwnerTransaction.CreateTransDiscount(bl, discount, null);

            if (revaluation == null)
            {
                return 0;
            }

            if (allowNegativeBonus)
            {
                // Math.Sign passes the direction through, so an amount of -50 is calculated with
                // sign -1 and can produce a negative bonus.
                return revaluation.CalculateDiscountAmount(bl, amount, Math.Sign(amount), bl.Round, 0);
            }
            else
            {
                // Without negative bonus the sign is always 1 and the result is made positive.
                return Math.Abs(revaluation.CalculateDiscountAmount(bl, amount, 1, bl.Round, 0));
            }
        }

        /// <summary>
        /// Only one ID is forwarded: the currency ID if it is non-zero, otherwise the voucher ID.
        /// For example, currencyId 0 and voucherId 7 forward itemID 7.
        /// </summary>
        public bool AssignPrepayment(BLogic bl, DbPayment paymentData, decimal forcedAmount, decimal givenAmount, int currencyId, int voucherId, int quantity, CreditCardAuthorization creditCardAuthorization = null)
        {
            return AssignPrepayment(bl, paymentData, forcedAmount, givenAmount, currencyId == 0 ? voucherId : currencyId, quantity, creditCardAuthorization);
        }
        /// <summary>
        /// The meaning of itemID depends on the payment type: a currency ID for Cash, a digital
        /// payment ID for Digital and a voucher ID for Voucher. Returns false for a missing payment
        /// definition, a card mode mismatch, an amount rejected by IsValidAmount, or a zero amount,
        /// and Type is set only on success.
        /// </summary>
        public bool AssignPrepayment(BLogic bl, DbPayment paymentData, decimal forcedAmount, decimal givenAmount, int itemID,int quantity, CreditCardAuthorization creditCardAuthorization = null)
        {
            decimal cashGiven = 0;
            decimal amount;
            DbCurrency currencyData = null;
            TransPayment payment;
            DbDigitalPayment digitalPaymentData = null;

            if (paymentData == null)
            {
                bl.MsgError(Trl.T("Payment not found"));
                return false;
            }

            if (paymentData.Type == DbPayment.PaymentType.Cash && itemID != 0)
            {
                currencyData = bl.DB.GetCurrencyByID(itemID);
            }
            else if (paymentData.Type == DbPayment.PaymentType.Digital)
            {
                digitalPaymentData = bl.DB.GetDigitalPaymentByID(itemID);
            }

            decimal proposedAmount = bl.PPM.ProposeCardLoadAmount(this);

            // This changes the passed DbPayment object itself, not a copy made here.
            paymentData.AmountInput = DbPayment.AmountSpecification.Enter;

            // A card in credit mode accepts only Credit payments, and any other card rejects them.
            if (((TransCustomer)Owner).CardType == DbCustomer.Types.Credit)
            {
                if (paymentData.Type != DbPayment.PaymentType.Credit)
                {
                    bl.MsgError(Trl.T("You can use only a credit prepayment\nwhen the card is in credit mode"));
                    return false;
                }
            }
            else
            {
                if (paymentData.Type == DbPayment.PaymentType.Credit)
                {
                    bl.MsgError(Trl.T("You can't use a credit prepayment\nwhen the card is in prepayment mode"));
                    return false;
                }
            }

            switch (paymentData.Type)
            {
                case DbPayment.PaymentType.Voucher:
                    amount = 0;
                    // A forced voucher amount takes the first voucher of this payment definition,
                    // overrides its Value and adds it with quantity 1. If none exists, amount
                    // stays 0 and the method later returns false.
                    if (forcedAmount > 0)
                    {
                        DbVoucher[] vouchers = bl.DB.GetVouchers(paymentData.ID, true, 0);
                        if (vouchers.Length > 0)
                        {
                            DbVoucher v = vouchers[0];
                            v.Value = forcedAmount;
                            amount = forcedAmount;
                            payment = new TransPayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, paymentData);
                            payment.VoucherData = v;
                            payment.VoucherQuantity = 1;

                            payment.Amount = v.Value * payment.VoucherQuantity;

                            AddItem(bl, payment);
                            bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                        }
                    }
                    else
                    {
                        DbVoucher v;
                        amount = 0;
                        decimal paidBefore = GetPaymentsTotal();
                        if (itemID == 0)
                        {
                            // The grid is offered again after every pick until it returns null, so
                            // several vouchers can be loaded in one call.
                            while ((v = bl.GetVoucherFromGrid(Trl.T("Vouchers"), true, paymentData.ID)) != null)
                            {
                                // amount is passed by value, so it stays 0 here; the voucher
                                // branch totals its added payments once they are all in.
                                AddPaymentToPrepaymentItem(bl, paymentData, forcedAmount, quantity, v, amount);
                            }
                        }
                        else
                        {
                            v = bl.DB.GetVoucherByID(itemID);
                            if (v == null)
                            {
                                bl.MsgError(Trl.T("Voucher not found"));
                                return false;
                            }
                            AddPaymentToPrepaymentItem(bl, paymentData, forcedAmount, quantity, v, amount);
                        }
                        // The loaded amount is the growth of the payment total. For example, 40
                        // paid before and two vouchers of 25 added give 90 - 40 = 50.
                        amount = GetPaymentsTotal() - paidBefore;
                    }
                    break;
                case DbPayment.PaymentType.Deposit:
                    if (forcedAmount == 0)
                    {
                        // The result of the prompt is not checked; the amount comes only from the
                        // out value, with the proposed card load amount as default.
                        bl.AmountInput(Trl.T("Credit card prepayment\nEnter the amount"), out amount, proposedAmount, true);
                    }
                    else
                    {
                        amount = forcedAmount;
                    }
                    break;
                case DbPayment.PaymentType.Cash:
                    if (currencyData == null)
                    {
                        if (forcedAmount != 0)
                        {
                            amount = forcedAmount;
                            cashGiven = givenAmount;
                        }
                        else
                        {
                            // Cash given is asked again until it covers the amount, for example 20
                            // given against 25 warns and asks again. Cancelling that second prompt
                            // sets amount to 0, which ends in a false return.
                            if (bl.AmountInput(Trl.T("Cash prepayment\nEnter the amount"), out amount, proposedAmount, true))
                            {
                                do
                                {
                                    if (!bl.AmountInput(Trl.T("Enter cash given\namount"), out cashGiven, amount, false))
                                    {
                                        amount = 0;
                                        break;
                                    }
                                    else
                                    {
                                        if (cashGiven < amount)
                                        {
                                            bl.MsgWarning(Trl.T("Cash given amount must be greater or equal\nto the prepayment amount"));
                                        }
                                    }
                                } while (cashGiven < amount);
                            }
                        }
                    }
                    else
                    {
                        if (forcedAmount != 0)
                        {
                            // A forced amount is in the foreign currency and is converted with
                            // ChangeRatio, so 100 at a ratio of 1.1 gives 110 before rounding to
                            // RoundFactor. givenAmount is kept as the foreign amount given.
                            amount = Util.Round(forcedAmount * currencyData.ChangeRatio, currencyData.RoundFactor);
                            cashGiven = givenAmount;
                        }
                        else
                        {
                            KeypadResult res;
                            KeypadParameters prms = new KeypadParameters(Trl.T("Enter currency amount\n{0}", currencyData.Description), 12);
                            prms.ShowAmounts = true;
                            prms.Decimals = currencyData.Decimals;
                            // The keypad offers the four preset prepay values of the currency, and
                            // its default "0" is formatted with the currency's number of decimals.
                            prms.Amounts = new decimal[] 
                            { 
                                currencyData.PrepayValue1,
                                currencyData.PrepayValue2,
                                currencyData.PrepayValue3,
                                currencyData.PrepayValue4
                            };
                            var cultInfo = (System.Globalization.CultureInfo)Trl.LocalFormat.Clone();
                            cultInfo.NumberFormat.CurrencyDecimalDigits = currencyData.Decimals;
                            cultInfo.NumberFormat.NumberDecimalDigits = currencyData.Decimals;
                            prms.DefaultValue = 0.ToString("N", cultInfo);
                            if (bl.NumericKeypad(prms, out res))
                            {
                                // cashGiven holds the foreign amount entered, while amount holds
                                // its converted value that is shown on the displays.
                                cashGiven = res.DecimalValue;
                                amount = Util.Round(cashGiven * currencyData.ChangeRatio, currencyData.RoundFactor);
                                bl.UpdateDisplays(delegate(PosDisplay display) {
                                    display.CurrencyAmount(currencyData.Code, cashGiven, bl.DB.SystemParameters.SystemCurrency,
                                        amount.ToString("N", cultInfo));
                                });
                            }
                            else
                            {
                                amount = 0;
                            }
                        }
                    }
                    break;
                case DbPayment.PaymentType.Digital:
                    // Digital payments never prompt here; both values come from the caller.
                    amount = forcedAmount;
                    cashGiven = givenAmount;
                    break;
                case DbPayment.PaymentType.Credit:
                default:
                    if (forcedAmount == 0)
                    {
                        bl.AmountInput(Trl.T("{0}\nEnter the amount", paymentData.Description), out amount, proposedAmount, true);
                    }
                    else
                    {
                        amount = forcedAmount;
                    }
                    break;
            }

            string restrictionMessage;
            decimal? boundaryAmount;
            // Validation runs before the zero check, so a zero amount goes through IsValidAmount
            // first. Voucher payments were already added inside the switch, but non-voucher
            // payments are created only after this point.
            if (!paymentData.IsValidAmount(amount, bl.DB.SystemParameters.SystemCurrency, currencyData, out restrictionMessage, out boundaryAmount))
            {
                bl.MsgError(restrictionMessage);
                return false;
            }

            if (amount == 0)
            {
                return false;
            }

            if (paymentData.Type != DbPayment.PaymentType.Voucher)
            {
                payment = new TransPayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, paymentData);
                payment.CurrencyData = currencyData;
                payment.DigitalData = digitalPaymentData;
                payment.CreditCardAuthorization = creditCardAuthorization;
                // With a foreign currency, CurrencyGiven holds the foreign amount and Amount holds
                // the converted one.
                if (currencyData != null)
                {
                    payment.CurrencyGiven = cashGiven;
                    payment.Amount = amount;
                }
                else
                {
                    payment.Amount = amount;
                    if (paymentData.Type == DbPayment.PaymentType.Cash)
                    {
                        payment.CashAmount = cashGiven;
                    }
                    else if (paymentData.Type == DbPayment.PaymentType.Digital)
                    {
                        // For digital recharges that are not of cash type, Amount is replaced by
                        // the given amount instead of keeping the caller's forced amount.
                        if (digitalPaymentData.RechargeType == DbDigitalPayment.PrepayRechargeType.Cash)
                        {
                            payment.CashAmount = cashGiven;
                        }
                        else
                        {
                            payment.Amount = cashGiven;
                        }  
                    }
                }

                // This prepayment's ID is recorded on the payment at most once.
                if (payment.DependantItems.IndexOf(ID) < 0)
                {
                    payment.DependantItems.Add(ID);
                }
                AddItem(bl, payment);
                bl.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);

            }
            Type = paymentData.Type;
            return true;
        }

        /// <summary>
        /// A voucher Value of decimal.MinValue means an open value, which is filled from
        /// forcedAmount or prompted when forcedAmount is 0. Nothing is added unless the resulting
        /// value is positive. Returns true only when a payment was added.
        /// </summary>
        private bool AddPaymentToPrepaymentItem(BLogic bl, DbPayment paymentData, decimal forcedAmount, int voucherQuantity, DbVoucher voucherData, decimal amount)
        {
            if (voucherData.Value == decimal.MinValue)
            {
                if (forcedAmount == 0)
                {
                    bl.AmountInput(Trl.T("Enter voucher value"), out voucherData.Value);
                }
                else
                {
                    voucherData.Value = forcedAmount;
                }
            }
            if (voucherData.Value > 0)
            {
                // A quantity of 0 means "ask"; a non-positive entry or a cancelled keypad adds
                // nothing.
                if (voucherQuantity == 0)
                {
                    var prms = new KeypadParameters(Trl.T("Quantity"))
                    {
                        DefaultValue = "1"
                    };
                    // If the quantity keypad is cancelled, no payment is added.
                    if (bl.NumericKeypad(prms, out var res))
                    {
                        if (res.IntValue > 0)
                        {
                            voucherQuantity = res.IntValue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                TransPayment payment = new TransPayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, paymentData);

                payment.VoucherData = voucherData;
                payment.VoucherQuantity = voucherQuantity;

                // For example, a value of 10 times a quantity of 3 gives a payment of 30.
                payment.Amount = voucherData.Value * payment.VoucherQuantity;
                amount += payment.Amount;

                AddItem(bl, payment);
                bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums every TransPayment child whatever its type, which AssignPrepayment uses to measure
        /// what the voucher loop added.
        /// </summary>
        private decimal GetPaymentsTotal()
        {
            decimal total = 0;
            foreach (TransPayment payment in GetItems(typeof(TransPayment)))
            {
                total += payment.Amount;
            }
            return total;
        }

        /// <summary>
        /// The negated voucher and bonus amounts are captured before base.ChangeSign runs, so they
        /// come from the state before the call. If no bonus was computed yet, -MaxValue is forced,
        /// which GetBonusAmount treats as unforced.
        /// </summary>
        public override void ChangeSign(BLogic bl)
        {
            allowNegativeBonus = true;
            ForceVoucherBonusAmount(-VoucherAmount, -lastBonusAmount);
            base.ChangeSign(bl);
        }

        /// <summary>
        /// Only the revaluation is deep-copied and given the copy as its owner. The destination
        /// gets a fresh item ID only when a revaluation exists.
        /// </summary>
        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            TransPrepayment p = destination as TransPrepayment;
            Trace.Assert(p != null, "Destination must be a valid TransPrepayment object");
            if (p != null)
            {
                if (revaluation != null)
                {
                    p.revaluation = (TransDiscount)revaluation.GetACopy(bl, getSubItems, overwriteIDs);
                    p.revaluation.Owner = p;
                    p.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID);
                }
            }
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("prepayment");
            // Type is still its zero default until AssignPrepayment succeeds. In that case a
            // "bonus" type is written only when no payment exists at all.
            if (Type > 0)
            {
                writer.WriteAttribute("type", Type.ToString().ToLower());
                writer.WriteElement("amount", GetHideAmountInPrint(bl) ? 0.0M : (CashAmount + VoucherAmount));
                writer.WriteElement("cash_amount", GetHideAmountInPrint(bl) ? 0.0M : CashAmount);
                writer.WriteElement("voucher_amount", GetHideAmountInPrint(bl) ? 0.0M : VoucherAmount);
            }
            else
            {
                if (GetFirstItemOf(typeof(TransPayment)) == null)
                {
                    writer.WriteAttribute("type", "bonus");
                }
            }
            // The bonus element is always written, and like the amounts it is written as 0 when
            // amounts are hidden in print.
            writer.WriteElement("bonus_amount", GetHideAmountInPrint(bl) ? 0.0M : GetBonusAmount(bl));
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();
            // Base output is written after the prepayment element is closed, so it follows it
            // instead of nesting inside it.
            base.SerializeToPrinter(bl, writer);
        }
    }
}
