/*
 * Adds one payment to the transaction, either through the overload that takes an item ID, which
 * looks up a currency, voucher or digital-payment record and forwards it, or directly with such a
 * record. The record-taking overload runs the guards first: till mode, price level, record type,
 * hook calls, the already-paid test and the use-mode rules. It then builds a TransPayment and
 * hands it to the InitTransPayment overload that matches the record, which sets the amount and may
 * prompt the cashier. Back in the caller, the amount is validated, given the sign of the open
 * amount and rounded. The payment, or its split voucher copies, is then added, and voucher or
 * credit-card follow-up runs. The splittedVouchers list is filled by the voucher initializer and
 * consumed by the caller, and both read the transaction's InputContext and AmountToPay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// TransPayment Generator and properties
    /// </summary>
    public partial class Transaction : TransItem, ITransaction
    {
        /// <summary>
        /// Every rejection returns an ErrorResult, with text or as a bare error. Success carries
        /// the new payment as ResultObject, which can be null when voucher handling removed it. For
        /// currency, voucher and digital payments, paymentID is replaced with the record's own
        /// PaymentID, while initialPaymentID keeps the value the caller passed.
        /// </summary>
        private IResult<TransPayment> InternalAddPayment(BLogic bl, int paymentID, LocalDBClassBase itemData, decimal paymentAmount, DbPayment.PaymentType? paymentType = null)
        {
            // The order-taking check comes before anything else is touched, so a refused call
            // leaves promotions and the price level as they were.
            if (bl.DB.Till.IsOrderTakingOnly)
            {
                return new ErrorResult<TransPayment>(Trl.T("Till is working in 'Is order taking only' mode and can't add payment."), true);
            }
            this.SetCalculateAllPromotions(bl, true);
            TransPayment transPayment;
            TransCustomer transCustomer;
            // A transaction without a price level takes the till's forced one when it is set;
            // otherwise paying is refused.
            if (this.Pricelevel == null)
            {
                if (bl.DB.Till.ForcePricelevelID != null)
                {
                    this.SetPricelevel(bl, ((IPricelevelRepository)bl.DB).GetByID(bl.DB.Till.ForcePricelevelID.Value));
                }
                else
                {
                    return new ErrorResult<TransPayment>(Trl.T("It is not possible to pay\nbecause a pricelevel is not yet defined."), true);
                }
            }
            DbCurrency currency = null;
            DbVoucher voucher = null;
            DbDigitalPayment digital = null;
            // Kept because paymentID can be overwritten by a record's PaymentID below; the two are
            // compared later to decide whether paymentData must be reloaded.
            int initialPaymentID = paymentID;
            // With ID 0 and no record there is nothing to look up, so the message always shows
            // paymentID=0 here.
            if ((paymentID == 0) && (itemData == null))
            {
                return new ErrorResult<TransPayment>(Trl.T("Payment not found(paymentID={0})", paymentID), true);
            }
            // Only a Currency type with a record takes this branch; a Currency type with null
            // itemData falls through with currency still null and ends in the generic initializer.
            if ((paymentType == DbPayment.PaymentType.Currency) && (itemData != null))
            {
                currency = itemData as DbCurrency;
                if (currency == null)
                {
                    return new ErrorResult<TransPayment>(Trl.T("It is not possible to use this currency!"), true);
                }
                paymentID = currency.PaymentID;
            }
            if ((paymentType == DbPayment.PaymentType.Voucher) && (itemData != null))
            {
                voucher = itemData as DbVoucher;
                if (voucher == null)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Voucher for payment ID={0} not found", paymentID), true);
                }
                // A voucher that pays non-food articles is refused where the country rule forbids
                // it; BeforeAddVoucher returning false stops with an error that has no text.
                if (voucher.PayNonFoodArticles && !bl.MC.IsVoucherPayForNonFoodAllowed)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Non food vouchers are not allowed for country {0}", bl.MC.Code), true);
                }
                if (!bl.PM.BeforeAddVoucher(voucher))
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
                paymentID = voucher.PaymentID;
            }
            // Unlike the currency and voucher branches, this one does not require itemData, so a
            // Digital type without a DbDigitalPayment record is always rejected.
            if (paymentType == DbPayment.PaymentType.Digital)
            {
                digital = itemData as DbDigitalPayment;
                if (digital == null)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Digital payment with ID={0} not found", paymentID), true);
                }
                // The hook's answer carries DiscardDigital; when it is true, the payment is
                // refused with its own message.
                if (bl.PM.BeforeAddDigitalPayment(this, digital).DiscardDigital)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Digital payment with ID={0} discarded by a plugin", paymentID), true);
                }
                paymentID = digital.PaymentID;
            }
            // Looked up with the ID the caller passed, before any record substitution took effect.
            var paymentData = bl.DB.GetPaymentByID(initialPaymentID);
            // The voucher-difference check runs only for non-negative amounts, so a negative
            // paymentAmount skips it.
            if (paymentAmount >= 0)
            {
                if (!this.CheckVoucherDifference(bl, false))
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
            }
            // Snapshot of the open amount before the new payment; it drives the already-paid test
            // and is passed to the initializer as notPaid.
            decimal amountToPay = this.AmountToPay();

            // && binds tighter than ||. The call is refused when nothing is left to pay, unless
            // this is a Subsidy payment with a non-zero SubsidizedAmount, or when the country rule
            // reports the transaction as paid. Example: amountToPay 0 with a Subsidy payment and
            // SubsidizedAmount 5 makes the left side false, so only the country rule can refuse.
            if (amountToPay == 0 && (paymentData == null || paymentData.Type != DbPayment.PaymentType.Subsidy || SubsidizedAmount == 0) || bl.MC.IsTransactionAlreadyPaidAndCantAddNewPayment(this))
            {
                // While a macro runs, the refusal carries no text.
                if (!bl.MacroRunning)
                {
                    return new ErrorResult<TransPayment>(Trl.T("Transaction is already paid\nand it is not possible to add another payment"), true);
                }
                else
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
            }
            // A food-only voucher needs a positive food amount still open. The check applies only
            // when a voucher record was supplied as item data.
            if (paymentType == DbPayment.PaymentType.Voucher && voucher != null && !voucher.PayNonFoodArticles && this.FoodToPay(bl) <= 0)
            {
                return new ErrorResult<TransPayment>(Trl.T("The remaining amount of the transaction\ncannot be paid with a voucher."), true);
            }
            // Get final paymentData in case of Digital payment
            if (initialPaymentID != paymentID)
            {
                // The reload also happens for currency and voucher records, whenever their
                // PaymentID differs from the passed ID.
                paymentData = ((IPaymentRepository)bl.DB).GetByID(paymentID);
            }
            if (paymentData == null)
            {
                return new ErrorResult<TransPayment>(Trl.T("Payment with ID={0} not found", paymentID), true);
            }
            // Collected once, before the new payment exists; the three use-mode checks below all
            // read this list.
            var paymentsInTransaction = this.GetPayments(bl);
            //Control for payment with UseMode=Payment can be used only one time, if FixAmount=0.00
            if (paymentData.UseMode == DbPayment.PaymentUseModes.PaymentWithoutPositiveBalance && paymentAmount == 0)
            {
                // Only a zero paymentAmount triggers this loop, so repeating the same payment with
                // a preset amount passes.
                foreach (TransPayment item in paymentsInTransaction)
                {
                    if (item.Data.ID == paymentData.ID)
                    {
                        return new ErrorResult<TransPayment>(Trl.T("This payment can be used only one time\nin a transaction!"), true);
                    }
                }
            }
            //Control for payment with UseMode=Exclu
            if (paymentData.UseMode == DbPayment.PaymentUseModes.ExcludePayments)
            {
                // Prepayments are not counted, so an exclusive payment may still join a
                // transaction that holds only prepayments.
                int typesCounter = 0;
                foreach (TransPayment item in paymentsInTransaction)
                {
                    if (!item.IsPrepayment)
                    {
                        typesCounter++;
                    }
                }
                if (typesCounter != 0)
                {
                    return new ErrorResult<TransPayment>(Trl.T("A payment is already present in the transaction.\nThis payment cannot be added,\nTo add this payment no other payment must be present!"), true);
                }
            }
            //Control for payment with UseMode=Exclu 2
            if (paymentsInTransaction.FirstOrDefault(p => p.Data.UseMode == DbPayment.PaymentUseModes.ExcludePayments) != null)
            {
                return new ErrorResult<TransPayment>(Trl.T("A payment is already present in the transaction.\nThis payment cannot be added,\nTo add this payment no other payment must be present!"), true);
            }

            // BeforeAddPayment returning false refuses the payment with an error that has no text.
            if (!bl.PM.BeforeAddPayment(paymentData))
            {
                return new ErrorResult<TransPayment>(MessageTypes.Error);
            }


            //Add new TransPayment to Transaction and refresh transaction positions
            transPayment = new TransPayment(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, paymentData);

            // Filled by the voucher initializer only when more than one voucher is tendered; while
            // it is empty, the single transPayment is the one added.
            var splittedVouchers = new List<TransPayment>();
            if (bl.PPM.UsePrepayCountrySpecialRules && transPayment.IsVoucher)
            {
                // Under the prepay special rules, a voucher payment needs a voucher invoice VAT
                // set in the system parameters, and it is refused on a partial reversal.
                if (bl.DB.VoucherInvoiceVatId == 0)
                {
                    return new ErrorResult<TransPayment>(Trl.T("The voucher invoice Vat in system parameters is not specified.\nThe voucher payment is not possible."), true);
                }
                if (this.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
                {
                    return new ErrorResult<TransPayment>(Trl.T("For the prepayments rules,\nit's not possible to use a voucher payment to pay a partial reversal transaction!"), true);
                }
            }
            transCustomer = this.Customer;
            // Only one of currency, voucher and digital can be non-null, because paymentType
            // selects a single branch above; with none set, the generic initializer runs with the
            // customer.
            var result = (currency != null) ? this.InitTransPayment(bl, transPayment, paymentAmount, amountToPay, currency) : (voucher != null) ? this.InitTransPayment(bl, transPayment, paymentAmount, amountToPay, voucher, splittedVouchers) : (digital != null) ? this.InitTransPayment(transPayment, paymentAmount, amountToPay, digital) : this.InitTransPayment(bl, transPayment, paymentAmount, amountToPay, paymentData, transCustomer);
            if (!result.IsSuccessful)
            {
                return result;
            }

            // Recomputed after initialization, which may have prompted the cashier; the
            // over-tendering check and the exclusive-amount check use this value.
            amountToPay = this.AmountToPay();

            // Cleared so that every error merged into result below carries no payment; only the
            // success paths set it again.
            result.ResultObject = null;
            decimal valueToCheck;
            // Plain cash is validated on CashAmount, while foreign currency and every other kind
            // is validated on Amount.
            if ((transPayment.IsCash) && (!transPayment.IsCurrency))
            {
                valueToCheck = transPayment.CashAmount;
            }
            else
            {
                valueToCheck = transPayment.Amount;
            }
            // When IsValidAmount fails, its message is returned and over-tendering is not checked;
            // otherwise CheckOverTendering fills error.
            if (!transPayment.Data.IsValidAmount(valueToCheck, bl.DB.SystemParameters.SystemCurrency, currency, out string error, out decimal? cutCents) || !this.CheckOverTendering(bl, transPayment, amountToPay, out error))
            {
                return result.Merge(new ErrorResult<TransPayment>(error, true));
            }

            // Se il tipo pagamento è unico allora verifica che l'importo digitato sia superiore o uguale al totale della transazione
            if (paymentData.UseMode == DbPayment.PaymentUseModes.ExcludePayments && Math.Abs(transPayment.Amount) < Math.Abs(amountToPay))
            {
                // Magnitudes are compared so that refunds work too: amountToPay -30 with a payment
                // of -20 gives 20 < 30, and the payment is refused.
                return result.Merge(new ErrorResult<TransPayment>(Trl.T("The payment amount cannot be smaller than the total amount, because no other payments are allowed with this method of payment!"), true));
            }
            /// Check if is possible to add to the transaction the payment for sale, if it's set for credit 
            if (transCustomer != null)
            {
                // A credit card customer uses the CreditPaymentID, any other card type the
                // PrepayPaymentID. ReceiptDelivery takes the current paymentID, so the check below
                // never fires for it.
                int typePaymentCustomer = transCustomer.CardType == DbCustomer.Types.Credit ? transCustomer.Data.CreditPaymentID : transCustomer.Data.PrepayPaymentID;
                if (transCustomer.CardType == DbCustomer.Types.ReceiptDelivery)
                {
                    typePaymentCustomer = paymentID;
                }
                // The payment is refused only when the customer's own payment is a different one
                // and is set to ExcludePayments.
                if (typePaymentCustomer > 0 && typePaymentCustomer != paymentID)
                {
                    var paymentCustomerData = ((IPaymentRepository)bl.DB).GetByID(typePaymentCustomer);
                    if (paymentCustomerData != null && paymentCustomerData.UseMode == DbPayment.PaymentUseModes.ExcludePayments)
                    {
                        return result.Merge(new ErrorResult<TransPayment>(Trl.T("The payment cannot be added to the transaction\nbecause the customer payment is set to be used alone"), true));
                    }
                }
            }
            // For the system country value 380, a non-voucher payment re-runs the
            // voucher-difference check. If nothing is left to pay afterwards, the payment is
            // returned as success without being rounded, added or shown.
            if ((int)bl.DB.SystemParameters.Country == 380)
            {
                if (transPayment.VoucherData == null)
                {
                    if (!this.CheckVoucherDifference(bl, false))
                    {
                        return result.Merge(new ErrorResult<TransPayment>(MessageTypes.Error));
                    }
                    if (this.AmountToPay() == 0)
                    {
                        result.ResultObject = transPayment;
                        return result;
                    }
                }
            }
            // Cash, including foreign currency, is measured on CashAmount here, unlike the
            // validation above.
            decimal amountToCheck = transPayment.Amount;
            if (transPayment.IsCash)
            {
                amountToCheck = transPayment.CashAmount;
            }
            // The sign comes from the open amount, or from SubsidizedAmount for a subsidy payment.
            // Example: a refund with AmountToPay -12.50 and 12.50 typed gives -12.50. With
            // AmountToPay 0 and no subsidy, the sign is 0, so the amount becomes 0 and is returned
            // without being added.
            int amountSign = Math.Sign(AmountToPay());

            if (transPayment.IsSubsidy)
            {
                amountSign = SubsidizedAmount < 0 ? -1 : 1;
            }

            amountToCheck = amountSign * Math.Abs(amountToCheck);
            // Partial reversals and change-payment reversals skip CheckPaymentRounding and keep
            // the signed amount unrounded; otherwise the rounding check may adjust amountToCheck
            // through ref.
            if (DeleteType != TransactionResumeData.DeleteTypes.StornoPartialTransaction && DeleteType != TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
            {
                var newPaymentCheckRes = this.CheckPaymentRounding(bl, paymentData, ref amountToCheck, false);
                if (!newPaymentCheckRes.IsSuccessful)
                {
                    return result.Merge(newPaymentCheckRes.CopyAs<TransPayment>());
                }
                transPayment.Amount = amountToCheck;
            }
            else
            {
                transPayment.Amount = amountToCheck;
            }

            // A zero amount is returned as success without being added, shown or announced.
            if (transPayment.Amount == 0)
            {
                result.ResultObject = transPayment;
                return result;
            }
            bl.UpdateDisplays(display =>
            {
                display.PaymentAndToPay(transPayment, AmountToPay());
            });

            // When vouchers were split, only the single-voucher copies are added; the template
            // transPayment itself is never added.
            if (splittedVouchers.Count == 0)
            {
                this.AddItem(bl, transPayment);
            }
            else
            {
                foreach (var splittedPayment in splittedVouchers)
                {
                    this.AddItem(bl, splittedPayment);
                }
            }

            // Raised after the items are in the transaction.
            bl.CoordinEvent(BLogic.BLogicEvents.SelectPrinter, null, null);

            if (transPayment.VoucherData != null)
            {
                if (splittedVouchers.Count == 0)
                {
                    // When ManageVoucherPayment fails, the payment is removed again and
                    // transPayment becomes null, so no PaymentAdded event is raised and the result
                    // carries null.
                    if (!this.ManageVoucherPayment(bl, transPayment))
                    {
                        this.DeleteItem(bl, transPayment);
                        transPayment = null;
                        bl.RefreshTransactionItems(false);
                    }
                }
                else
                {
                    // Each split copy is handled alone, and a failure removes only that copy.
                    // transPayment stays set, so the event and the result still refer to the
                    // template.
                    foreach (var splittedPayment in splittedVouchers)
                    {
                        var deleteAddedPayment = false;
                        if (!this.ManageVoucherPayment(bl, splittedPayment))
                        {
                            this.DeleteItem(bl, splittedPayment);
                            deleteAddedPayment = true;
                        }
                        if (deleteAddedPayment)
                            bl.RefreshTransactionItems(false);
                    }
                }
            }
            else if (transPayment.IsCreditCard)
            {
                // Manual authorization runs when no EFT terminal is reported or when the till is
                // in training mode. A backend failure removes the payment and returns the merged
                // error.
                if (!((bool)bl.CoordinEvent(BLogic.BLogicEvents.EFTTerminalPresent, null, null) && !bl.Training))
                {
                    var resultAddCreditCardPayment = bl.ManualAuthorizeCreditCardPayment(transPayment,InputContext?.Payment);

                    if (!resultAddCreditCardPayment.IsSuccessful)//This is used when we have the error in backend
                    {
                        this.DeleteItem(bl, transPayment);
                        transPayment = null;
                        bl.RefreshTransactionItems(false);
                        return result.Merge(resultAddCreditCardPayment.CopyAs<TransPayment>());
                    }
                }
                // AuthorizationImmediate payments are authorized and committed at once instead of
                // later.
                if (transPayment?.Data != null && transPayment.Data.AuthorizationImmediate)
                {
                    bl.ManageAuthorizeCreditCardPayments(this, null);

                    bl.CCM.CommitCreditCardPayments(this);
                }
            }

            // The second display update only happens while a positive amount is still open.
            if (this.AmountToPay() > 0)
            {
                bl.UpdateDisplays(display =>
                {
                    display.PaymentAndToPay(transPayment, AmountToPay());
                });
            }
            if (transPayment != null)
            {
                bl.CoordinEvent(BLogic.BLogicEvents.PaymentAdded, transPayment, null);
            }
            result.ResultObject = transPayment;
            return result;
        }
        /// <summary>
        /// Resolves an item ID into its record and forwards it. When the lookup finds nothing, the
        /// call falls through with null itemData: currency and voucher then end in the generic
        /// initializer, while a Digital type is rejected by the main overload.
        /// </summary>
        private IResult<TransPayment> InternalAddPayment(BLogic bl, int paymentID, int itemID, decimal paymentAmount, DbPayment.PaymentType? paymentType = null)
        {
            if ((paymentType == DbPayment.PaymentType.Currency) && (itemID != 0))
            {
                var currency = bl.DB.GetCurrencyByID(itemID);
                if (currency != null)
                {
                    paymentID = currency.PaymentID;
                    return InternalAddPayment(bl, paymentID, currency, paymentAmount, paymentType);
                }
            }
            if ((paymentType == DbPayment.PaymentType.Voucher) && (itemID != 0))
            {
                DbVoucher voucher = bl.DB.GetVoucherByID(itemID);
                if (voucher != null)
                {
                    paymentID = voucher.PaymentID;
                    return InternalAddPayment(bl, paymentID, voucher, paymentAmount, paymentType);
                }
            }
            if (paymentType == DbPayment.PaymentType.Digital)
            {
                DbDigitalPayment digital = bl.DB.GetDigitalPaymentByID(itemID);
                if (digital != null)
                {
                    paymentID = digital.PaymentID;
                    return InternalAddPayment(bl, paymentID, digital, paymentAmount, paymentType);
                }
            }
            return InternalAddPayment(bl, paymentID, null, paymentAmount, paymentType);

        }
        /// <summary>
        /// The amount is taken exactly as passed, including zero, and no prompt is shown.
        /// </summary>
        private IResult<TransPayment> InitTransPayment(TransPayment transPayment,decimal paymentAmount,decimal notPaid, DbDigitalPayment digitalData)
        {
            //Set data of TransPayment for Digital payment, and set Amount
            transPayment.DigitalData = digitalData;
            transPayment.Amount = paymentAmount;
            return new SuccessResult<TransPayment>(transPayment);
        }

        /// <summary>
        /// result starts as an error, so every abort, failed check or missing input returns it as
        /// it stands; it becomes a success only at the end. A null currencyData returns the error
        /// unchanged.
        /// </summary>
        private IResult<TransPayment> InitTransPayment(BLogic bl, TransPayment transPayment,decimal paymentAmount,decimal notPaid, DbCurrency currencyData)
        {
            decimal currencyAmount;
            System.Globalization.CultureInfo culture;
            IResult<TransPayment> result = new ErrorResult<TransPayment>(MessageTypes.Error);
            if (currencyData != null)
            {
                transPayment.SecondaryPositioning = 200; //SortCurrency
                transPayment.CurrencyData = currencyData;
                // A preset paymentAmount is the foreign amount handed over, converted with
                // ChangeRatio and bl.Round. Example: 50 given at ratio 1.1 gives an Amount of
                // 55.00.
                if (paymentAmount != 0)
                {
                    currencyAmount = paymentAmount;
                    transPayment.CurrencyGiven = currencyAmount;
                    transPayment.Amount = bl.Round(transPayment.CurrencyGiven * currencyData.ChangeRatio);
                }
                else
                {
                    // The proposal is notPaid in foreign units, rounded to RoundFactor and never
                    // below one RoundFactor, then given the sign of notPaid. Example: notPaid 0.03
                    // at ratio 1 with RoundFactor 0.05, rounded to 0.00, is lifted to 0.05. With
                    // notPaid 0 the sign makes it 0.
                    currencyAmount = Util.Round(notPaid / currencyData.ChangeRatio, currencyData.RoundFactor, currencyData.RoundingMethod);
                    currencyAmount = Math.Sign(notPaid) * Math.Max(Math.Abs(currencyAmount), currencyData.RoundFactor);

                    // The input value is taken from the input context's payment amount when there
                    // is one, otherwise 0.
                    var inputParameter = new QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters.InputNumericParameters<decimal>
                    {
                        MaxLength = 12,
                        ShowAmounts = true,
                        Decimals = currencyData.Decimals,
                        Value = InputContext?.Payment.Amount ?? 0,
                    };

                    // Load Cultureinfo and set decimal format
                    culture = (System.Globalization.CultureInfo)Trl.LocalFormat.Clone();
                    // Only the cloned culture gets the currency's decimals, so Trl.LocalFormat
                    // keeps its own settings.
                    culture.NumberFormat.CurrencyDecimalDigits = currencyData.Decimals;
                    culture.NumberFormat.NumberDecimalDigits = currencyData.Decimals;

                    // Default Value in valid decimal format
                    inputParameter.DefaultValue = currencyAmount.ToString("N", culture);

                    // set Numeric Quickbuttons
                    if (transPayment.IsPrepayment)
                    {
                        // set Amounts in Quickbuttons for prepayment
                        inputParameter.Amounts = new decimal[] { currencyData.PrepayValue1, currencyData.PrepayValue2, currencyData.PrepayValue3, currencyData.PrepayValue4 };
                    }
                    else
                    {
                        inputParameter.Amounts = new decimal[] { currencyData.AmountValue1, currencyData.AmountValue2, currencyData.AmountValue3, currencyData.AmountValue4 };
                    }

                    // With BlankDisplay the field starts empty and the prompt text shows the
                    // proposed amount; with any other setting the proposal is prefilled and the
                    // prompt shows only the description. The prompt formats the amount with two
                    // decimals whatever Decimals says.
                    var isInputNotBlank = transPayment.Data.AmountInput == DbPayment.AmountSpecification.BlankDisplay;
                    if (isInputNotBlank)
                    {
                        inputParameter.DefaultValue = "";
                    }
                    else
                    {
                        inputParameter.DefaultValue = currencyAmount.ToString("N", culture);
                    }

                    inputParameter.Message = isInputNotBlank ? Trl.T("Enter currency amount ({1:N2})\n{0}", currencyData.Description, currencyAmount) : Trl.T("Enter currency amount\n{0}",currencyData.Description);

                    // A card or barcode event closes the numeric input.
                    inputParameter.CloseEventObjectTypes.Add(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo));
                    inputParameter.CloseEventObjectTypes.Add(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeInfo));


                    bl.UpdateDisplays(display =>
                    {
                        // The display shows the open amount in system currency next to the
                        // proposed foreign amount.
                        display.CurrencyAmount(bl.DB.SystemParameters.SystemCurrency, notPaid, currencyData.Code, currencyAmount.ToString("N", culture));
                    });
                    var inputContext = bl.Services.InputManager.ReadDecimal(inputParameter);
                    if (inputContext.Aborted)
                    {
                        return result;
                    }
                    else
                    {
                        // The payment-result check runs only when the input produced a
                        // ResultObject.
                        bool passResultPluginCheck = inputContext.ResultObject == null || CheckPaymentResult(bl, inputContext.ResultObject);

                        if (!passResultPluginCheck)
                        {
                            return result;
                        }
                    }
                    // An entry that differs from itself rounded to RoundFactor is refused.
                    // Interactively, a warning is shown and the value is read again. Otherwise,
                    // the warning goes into result, the value is zeroed and the loop ends, which
                    // leads to the missing-input result. Example: RoundFactor 0.05 with 12.32
                    // typed loops.
                    while ((inputContext.ResultValue - Util.Round(inputContext.ResultValue, currencyData.RoundFactor, currencyData.RoundingMethod)) != 0)
                    {
                        string text = Trl.T("Currency amount must be coherent with the round factor ({0})", currencyData.RoundFactor);
                        if (inputContext.IsInteractive)
                        {
                            bl.Services.ResultManager.Manage(new ErrorResult<bool>(text, MessageTypes.Warning, true));
                        }
                        else
                        {
                            result.AddMessage(MessageTypes.Warning, text);
                        }

                        inputContext.ResultValue = 0;
                        if (!inputContext.IsInteractive)
                        {
                            break;
                        }
                        else
                        {
                            inputContext = bl.Services.InputManager.ReadDecimal(inputParameter);
                            if (inputContext.Aborted)
                            {
                                return result;
                            }
                            else
                            {
                                bool passResultPluginCheck = inputContext.ResultObject == null || CheckPaymentResult(bl, inputContext.ResultObject);

                                if (!passResultPluginCheck)
                                {
                                    return result;
                                }
                            }
                        }
                    }
                    if (inputContext.ResultValue == 0)
                    {
                        // The MissingInput is attached to the error result, so the caller sees
                        // both the failure and which field is missing.
                        result.AddResult(new MissingInput<TransPayment>() { ResultMessage = inputParameter.Message, InputField = "Amount", InputType = MissingInputTypes.Decimal });
                        return result;
                    }
                    transPayment.CurrencyGiven = inputContext.ResultValue;
                    // Accepting the proposal exactly guarantees at least notPaid, so a proposal
                    // that was rounded down cannot leave a residue. Example: notPaid 10.00, ratio
                    // 0.9 and RoundFactor 1: if 11.11 rounds to 11, then 11 × 0.9 = 9.90, and Max
                    // raises it to 10.00. Any other entry is converted as it is.
                    transPayment.Amount = transPayment.CurrencyGiven == currencyAmount ? Math.Max(notPaid, bl.Round(transPayment.CurrencyGiven * currencyData.ChangeRatio)) : bl.Round(transPayment.CurrencyGiven * currencyData.ChangeRatio);

                }
                result = new SuccessResult<TransPayment>(transPayment);
            }
            return result;
        }

        /// <summary>
        /// Any other payment. A given amount (or one handed over by the input context) is taken as
        /// it is; a prepay card pays what the prepayment rules allow; NotPaid takes the open
        /// amount; otherwise the cashier types it, proposed with the open amount when the payment
        /// asks with a default.
        /// </summary>
        private IResult<TransPayment> InitTransPayment(BLogic bl, TransPayment transPayment, decimal paymentAmount, decimal notPaid, DbPayment paymentData, TransCustomer transCustomer)
        {
            // An explicit paymentAmount wins over the input context's amount; only when both are
            // zero does the method derive or ask for one.
            decimal amount = paymentAmount != 0 ? paymentAmount : InputContext?.Payment.Amount ?? 0;
            if (amount == 0 && transCustomer != null)
            {
                // With a customer, the prepayment rules are asked first and a failure is passed
                // back. If the payment then reports IsAmountSpecified, it is returned as it is;
                // otherwise the NotPaid and prompt paths below still run.
                IResult<decimal> payable = bl.PPM.CalculatePrepayPayableAmount(this, transCustomer, transPayment, notPaid);
                if (!payable.IsSuccessful)
                {
                    return payable.CopyAs<TransPayment>();
                }
                if (transPayment.IsAmountSpecified)
                {
                    return new SuccessResult<TransPayment>(transPayment);
                }
            }
            if (amount == 0 && paymentData.AmountInput == DbPayment.AmountSpecification.NotPaid)
            {
                amount = notPaid;
            }
            else if (amount == 0)
            {
                var inputParameter = new QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters.InputNumericParameters<decimal>
                {
                    MaxLength = 12,
                    ShowAmounts = true,
                    Message = Trl.T("Enter amount\n{0}", paymentData.Description),
                    DefaultValue = paymentData.AmountInput == DbPayment.AmountSpecification.AskWithDefault ? notPaid.ToString("N", Trl.LocalFormat) : "",
                };
                var inputContext = bl.Services.InputManager.ReadDecimal(inputParameter);
                // An abort, or a failed check of a returned ResultObject, ends with an error that
                // has no text.
                if (inputContext.Aborted || (inputContext.ResultObject != null && !CheckPaymentResult(bl, inputContext.ResultObject)))
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
                // A zero entry is reported as missing Amount input inside an error result;
                // negative entries are accepted as typed.
                if (inputContext.ResultValue == 0)
                {
                    IResult<TransPayment> missing = new ErrorResult<TransPayment>(MessageTypes.Error);
                    missing.AddResult(new MissingInput<TransPayment>() { ResultMessage = inputParameter.Message, InputField = "Amount", InputType = MissingInputTypes.Decimal });
                    return missing;
                }
                amount = inputContext.ResultValue;
            }
            transPayment.Amount = amount;
            return new SuccessResult<TransPayment>(transPayment);
        }

        /// <summary>
        /// Initialize TransPayment Vouchers
        /// </summary>
        /// <param name="transPayment"></param>
        /// <param name="paymentAmount"></param>
        /// <param name="notPaid"></param>
        /// <param name="voucherData"></param>
        private IResult<TransPayment> InitTransPayment(BLogic bl, TransPayment transPayment, decimal paymentAmount, decimal notPaid, DbVoucher voucherData, List<TransPayment> splittedVouchers)
        {
            IResult<TransPayment> result = new ErrorResult<TransPayment>(MessageTypes.Error);
            if (voucherData != null)
            {
                // The voucher is refused when the pre-collected VAT payment amount is non-zero and
                // equals the total minus the post-collected VAT items amount.
                var postColllectedVatVouchers = bl.PPM.CalculatePreCollectedVatPaymentAmount(this);
                if (postColllectedVatVouchers != 0 && postColllectedVatVouchers == this.Total - bl.PPM.CalculatePostCollectedVatItemsAmount(this))
                {
                    return new ErrorResult<TransPayment>(Trl.T("This voucher can't be used in this transaction!\nCustomer card payment cover all article that can be paid with voucher!"), true);
                }
                transPayment.VoucherData = voucherData;
                if (paymentAmount != 0)
                {
                    // A preset paymentAmount is the voucher quantity and must be whole. Example:
                    // 2.5 converts to 2, which differs from 2.5, so the quantity is refused.
                    if (paymentAmount != Convert.ToInt32(paymentAmount))
                    {
                        return new ErrorResult<TransPayment>(Trl.T("Invalid voucher quantity."), true);
                    }
                    transPayment.VoucherQuantity = Convert.ToInt32(paymentAmount);
                }
                else
                {
                    // Use shared quantity buffer for Bons quantity too
                    transPayment.VoucherQuantity = Convert.ToInt32(GetQuantityBuffer(bl, true, null, true));
                }
                // A Value of decimal.MinValue marks a voucher without a fixed value; the cashier
                // enters it, and a barcode or card event closes the input.
                if (voucherData.Value == decimal.MinValue)
                {
                    var inputContext = bl.AmountInput(Trl.T("Enter voucher value\n{0}", voucherData.Description), out paymentAmount, decimal.MaxValue, false, new[] { typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeInfo), typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo) });
                    if (!CheckPaymentResult(bl, inputContext))
                    {
                        return new ErrorResult<TransPayment>(MessageTypes.Error);
                    }
                }
                else
                {
                    paymentAmount = voucherData.Value;
                }
                // A zero value ends with an error that has no text; the fixed value or the typed
                // value is used from here on.
                if (paymentAmount == 0)
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
                if (transPayment.VoucherQuantity > 1)
                {
                    // Each voucher becomes its own copy with quantity 1 and the single value, and
                    // only copies that pass ValidateVoucherValue are kept. Example: quantity 3 at
                    // value 10 with one copy failing keeps 2 copies, and the template Amount
                    // becomes 20 while its VoucherQuantity stays 3.
                    for (int i = 0; i < transPayment.VoucherQuantity; i++)
                    {
                        var splittedTransPayment = (TransPayment)transPayment.GetACopy(bl);
                        splittedTransPayment.VoucherQuantity = 1;
                        splittedTransPayment.Amount = paymentAmount;
                        if (splittedTransPayment.VoucherData.Value == decimal.MinValue)
                        {
                            splittedTransPayment.VoucherData.Value = paymentAmount;
                        }
                        if (bl.PM.ValidateVoucherValue(voucherData, splittedTransPayment))
                        {
                            splittedVouchers.Add(splittedTransPayment);
                        }
                    }
                    if (splittedVouchers.Count == 0)
                    {
                        return new ErrorResult<TransPayment>(MessageTypes.Error);
                    }
                    transPayment.Amount = splittedVouchers.Count * paymentAmount;
                }
                else
                {
                    // For a quantity of 1 or less, the amount is value times quantity; a buffer
                    // quantity of 0 gives Amount 0, which the caller returns without adding.
                    transPayment.Amount = paymentAmount * transPayment.VoucherQuantity;
                    if (transPayment.VoucherData.Value == decimal.MinValue)
                    {
                        transPayment.VoucherData.Value = paymentAmount;
                    }
                }
                // Split copies were already validated one by one, so only an unsplit payment is
                // validated here.
                if (splittedVouchers.Count == 0 && !bl.PM.ValidateVoucherValue(voucherData, transPayment))
                {
                    return new ErrorResult<TransPayment>(MessageTypes.Error);
                }
                result = new SuccessResult<TransPayment>(transPayment);
            }
            return result;
        }
    }
}
