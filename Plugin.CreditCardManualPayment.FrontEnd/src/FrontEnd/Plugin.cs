/*
 * Lets an operator add a credit card payment that is authorized by hand. Register hooks two plugin
 * manager events. For one function key, the standard permission check is skipped, and the key
 * handler checks PayTransaction itself. AddManualCreditCardPayment checks the card and payment
 * type, asks for an amount, applies rounding and use-mode limits, adds the payment to the current
 * transaction and attaches a charge authorization record. When that payment leaves nothing to pay,
 * the key handler triggers the total key so the transaction can close. Register must run first,
 * since it stores the BLogic and PluginManager references the handlers use.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Debug;

namespace Plugin.CreditCardManualPayment.FrontEnd
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Business logic reference stored by Register; the key handler and
        /// AddManualCreditCardPayment reach the database, current transaction and displays through
        /// it.
        /// </summary>
        protected BLogic BL;
        protected PluginManager PM;
        // 'Call back' function used to register the module on plugin loading
        public void Register(BLogic BL, PluginManager PM)
        {
            //save references for later use 
            this.BL = BL;
            this.PM = PM;
            // The handler receives processed by reference and sets it for its own key, so the
            // caller can see the key was handled here.
            PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);
            PM.OnBeforeCheckPermission += new BeforeCheckPermissionEvent(PM_OnBeforeCheckPermission);
        }

        /// <summary>
        /// Only this plugin's key skips the standard check; for any other key skipStandardCheck is
        /// left as the caller set it.
        /// </summary>
        private void PM_OnBeforeCheckPermission(KeyData key, ref bool skipStandardCheck)
        {
            if (key.FunctionCode == (int)KeyCodes.CreditCardManualPayment)
            {
                skipStandardCheck = true;
            }
        }

        /// <summary>
        /// Returns the added payment, or null when a check fails or the operator cancels. A
        /// paymentAmount of 0 means the amount is prompted for, if the payment type allows input; a
        /// nonzero value is used as given and skips the prompt.
        /// </summary>
        public TransPayment AddManualCreditCardPayment(int idPayment, int idCreditCard, decimal paymentAmount)
        {
            Trace.TrcFull("Plugin.CreditCardManualPayment.Frontend.AddManualCreditCardPayment");
            DbCreditCard creditCard = BL.DB.GetCreditCardByID(idCreditCard);
            if (creditCard == null || !creditCard.ManualAuthorization)
            {
                Trace.Log("Could not process credit cards not allowing manual authorization");
                return null;
            }
            DbPayment dataPayment = BL.DB.GetPaymentByID(idPayment);
            // Only credit-card payment types may carry the card authorization built at the end.
            if (dataPayment == null || dataPayment.Type != DbPayment.PaymentType.CreditCard)
                return null;
            BL.CurrentTransaction.SetCalculateAllPromotions(BL, true);
            if (BL.CurrentTransaction.Pricelevel == null)
            {
                // With no price level, the till default is used only when the till forces it;
                // otherwise the payment is refused.
                if (BL.DB.Till.ForcePricelevel)
                    BL.CurrentTransaction.Pricelevel = BL.DB.GetPricelevelByID(BL.DB.Till.DefaultPricelevelID);
                else
                {
                    BL.MsgError(Trl.T("It is not possible to pay\nbecause a pricelevel is not yet defined."));
                    return null;
                }
            }
            // Snapshot of the open amount used for the default, over-tender and alone-only checks
            // below; it is not read again after a rounding item is added.
            decimal amountYetToPay = BL.CurrentTransaction.AmountToPay();
            //if transaction is already paid, we cannot add another payment
            if (amountYetToPay == 0)
            {
                string msgTxt = Trl.T("Transaction is already paid\nand it is not possible to add another payment");
                // During a macro the message is suppressed, but the payment is still refused.
                if (!BL.MacroRunning)
                    BL.MsgError(msgTxt);
                return null;
            }
            TransPayment[] payments = BL.CurrentTransaction.GetPayments(BL);
            // The single-use check runs only when no amount is passed in; a caller-supplied amount
            // skips it.
            if ((dataPayment.UseMode == DbPayment.PaymentUseModes.UseOnlyOne) && (paymentAmount == 0))
            {
                foreach (TransPayment paym in payments)
                {
                    if (paym.Data.ID == dataPayment.ID)
                    {
                        BL.MsgError(Trl.T("This payment can be used only one time\nin a transaction!"));
                        return null;
                    }
                }
            }
            if (dataPayment.UseMode == DbPayment.PaymentUseModes.UsedAloneOnly)
            {
                // Prepayments are not counted, so an alone-only payment may follow them, but any
                // other payment blocks it.
                int count = 0;
                foreach (TransPayment paym in payments)
                {
                    if (paym.IsPrepayment == false)
                    {
                        count++;
                    }
                }
                if (count != 0)
                {
                    BL.MsgError(Trl.T("A payment is already present in the transaction.\nThis payment cannot be added,\nTo add this payment no other payment must be present!"));
                    return null;
                }
            }

            //create payment
            TransPayment transPayment = new TransPayment(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL.CurrentTransaction, dataPayment);
            TransItem roundingItem = null;  //this is the item generated in case of rounding
            if (paymentAmount != 0)
            {
                transPayment.Amount = paymentAmount;
            }
            else if (transPayment.Data.AmountInput != DbPayment.AmountSpecification.None)
            {
                // The default amount is the open amount capped at the type's maximum, e.g. 80 to
                // pay with MaxAmount 50 gives 50.
                decimal paymentAmountTmp = (amountYetToPay <= transPayment.Data.MaxAmount) ? amountYetToPay : transPayment.Data.MaxAmount;
                decimal checkTmp = paymentAmountTmp;
                //check & adjust for rounding
                if (BL.ResultManager.Manage(BL.CurrentTransaction.CheckPaymentRounding(BL, dataPayment, ref checkTmp, out roundingItem, true)).IsSuccessful)
                {
                    // A default that rounds to zero stops the payment instead of offering an empty
                    // amount.
                    if (Math.Abs(checkTmp) == 0)
                    { //exit if after rounding payment is zero
                        BL.MsgError(Trl.T("Unable to add this payment, its rounding will set the value to 0."));
                        return null;
                    }
                    paymentAmountTmp = checkTmp;
                }
                else
                {
                    return null;  //stop if rounding failed
                }
                BL.Display.PaymentRequestAmount(BL.CurrentTransaction.Total, paymentAmountTmp);

                decimal limitValue;   //a negative limit forces the value to be negative
                // A fixed tender, or tender-as-needed when the open amount is negative, limits
                // input to the default amount; when that amount is negative, limitValue is below
                // zero and the refund prompts are used.
                if (transPayment.Data.AmountInput == DbPayment.AmountSpecification.FixedTender || (transPayment.Data.AmountInput == DbPayment.AmountSpecification.TenderAsNeeded && (BL.CurrentTransaction.AmountToPay()) < 0))
                {
                    //fixed tender or tender as needed with negative result
                    limitValue = paymentAmountTmp;
                }
                else
                {   //no limit
                    limitValue = decimal.MaxValue;
                }

                //ask for amount
                bool tenderAsNeeded = transPayment.Data.AmountInput == DbPayment.AmountSpecification.TenderAsNeeded;
                string input;
                if (limitValue < 0)
                {
                    input = tenderAsNeeded ? Trl.T("Enter refund amount ({2:N2})\n{0} {1}", transPayment.Data.Code, transPayment.Data.Description, paymentAmountTmp) :
                        Trl.T("Enter refund amount\n{0} {1}", transPayment.Data.Code, transPayment.Data.Description);
                }
                else
                {
                    input = tenderAsNeeded ? Trl.T("Enter payment amount ({2:N2})\n{0} {1}", transPayment.Data.Code, transPayment.Data.Description, paymentAmountTmp) :
                        Trl.T("Enter payment amount\n{0} {1}", transPayment.Data.Code, transPayment.Data.Description);
                }

                // decimal.MaxValue serves as the no-limit marker and is passed on as a null limit.
                object result = BL.AmountInput(input, out paymentAmount, limitValue == decimal.MaxValue ? null : limitValue, false
                    , new Type[] { typeof(BarcodeInfo), typeof(CardInfo) }, false);
                // A cancelled or rejected input ends the call, and so does an entered amount of 0.
                if (!BL.CurrentTransaction.CheckPaymentResult(BL, result)) return null;
                if (paymentAmount == 0) return null;
                transPayment.Amount = paymentAmount;
            }
            // check max amount
            if (Math.Abs(transPayment.Amount) > transPayment.Data.MaxAmount)
                BL.MsgError(Trl.T("The maximum amount for this payment is {0:N}", transPayment.Data.MaxAmount));
            else if (Math.Abs(transPayment.Amount) > Math.Abs(amountYetToPay) && !transPayment.GetOvertenderingAllowed(BL))
                BL.MsgError(Trl.T("The payment amount cannot be higher than the amount to pay"));
            else if (dataPayment.UseMode == DbPayment.PaymentUseModes.UsedAloneOnly && Math.Abs(transPayment.Amount) < Math.Abs(amountYetToPay))
                BL.MsgError(Trl.T("The payment amount cannot be smaller then the total amount!"));
            else
            {
                if (BL.CurrentTransaction.Customer != null)
                {
                    // Credit-card customers use their credit payment and other customers their
                    // prepay payment; arrangement customers are set to this payment, so the
                    // conflict check below is skipped for them.
                    int IDpaym = (BL.CurrentTransaction.Customer.CardType == DbCustomer.Types.CreditCard) ?
                        BL.CurrentTransaction.Customer.Data.CreditPaymentID : BL.CurrentTransaction.Customer.Data.PrepayPaymentID;
                    if (BL.CurrentTransaction.Customer.CardType == DbCustomer.Types.Arrangement)
                        IDpaym = idPayment;
                    if (IDpaym > 0 && IDpaym != idPayment)
                    {
                        DbPayment custPayment = BL.DB.GetPaymentByID(IDpaym);
                        if (custPayment != null && custPayment.UseMode == DbPayment.PaymentUseModes.UsedAloneOnly)
                        {
                            BL.MsgError(Trl.T("The payment cannot be added to the transaction\nbecause the customer payment is set to be used alone"));
                            return null;
                        }
                    }
                }
                //check voucher difference if payment is not a voucher, for italy
                if(BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.IT && transPayment.VoucherData == null)
                {
                    if (!BL.CurrentTransaction.CheckVoucherDifference(BL, false)) return null;
                    // If settling the voucher difference leaves nothing to pay, the payment is
                    // returned as it is, without the rounding and adding steps below.
                    if (BL.CurrentTransaction.AmountToPay() == 0) return transPayment;
                }

                //check & adjust for rounding
                decimal roundResult = transPayment.Amount;
                roundingItem = null;
                // The second rounding pass works on the final amount with the last argument false,
                // and its result replaces the payment amount.
                if (BL.ResultManager.Manage(BL.CurrentTransaction.CheckPaymentRounding(BL, dataPayment, ref roundResult, out roundingItem, false)).IsSuccessful)
                {
                    //if rounding is chosen, insert into transaction before payment, so amountToPay can be calculated
                    if (roundingItem != null)
                    {
                        BL.CurrentTransaction.AddItemNoCheck(BL, roundingItem);
                        BL.CurrentTransaction.CalculateTransTotal();    //recalculate total
                    }
                    transPayment.Amount = roundResult;  //set new amount (eventually partly rounded)
                }
                else
                {
                    return null;  //stop if rounding failed
                }

                BL.CurrentTransaction.AddItem(BL, transPayment);
                // Both the till display and the user display get the payment and the remaining
                // amount.
                BL.Display.PaymentAndToPay(transPayment, BL.CurrentTransaction.AmountToPay());
                BL.UserDisplay.PaymentAndToPay(transPayment, BL.CurrentTransaction.AmountToPay());
                BL.CoordinEvent(BLogic.BLogicEvents.ReportItemsChanged);
                // The authorization is attached after the payment is added but before PaymentAdded
                // fires, so event handlers see it filled in with the card's ID, code and
                // description.
                transPayment.CreditCardAuthorization = new CreditCardAuthorization();
                transPayment.CreditCardAuthorization.Amount = transPayment.Amount;
                transPayment.CreditCardAuthorization.CreditCardID = creditCard.ID;
                transPayment.CreditCardAuthorization.CreditCardCode = creditCard.Code;
                transPayment.CreditCardAuthorization.CreditCardDescription = creditCard.Description;
                transPayment.CreditCardAuthorization.TerminalIndex = -1;
                transPayment.CreditCardAuthorization.Type = CreditCardAuthorization.AuthorizationType.Charge;
                BL.CoordinEvent(BLogic.BLogicEvents.PaymentAdded, transPayment);
                return transPayment;

            }
            return null;
        }

        /// <summary>
        /// Acts only on this plugin's key, and only if no earlier handler processed it. The key is
        /// marked processed even when permission is denied or the payment fails, so it is not
        /// handled elsewhere after this.
        /// </summary>
        private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            Trace.TrcFull("Plugin.CreditCardManualPayment.Frontend.PM_OnBeforeKeyPress");
            if (processed) return;
            int functionCode = key.FunctionCode;
            switch (functionCode)
            {
                case (int)KeyCodes.CreditCardManualPayment:
                    {
                        if (BL.CheckPermission(BL.CurrentOperator, "PayTransaction", false))
                        {
                            // FunctionParameter is the payment ID and SecondaryFunctionParameter
                            // the credit card ID; an amount of 0 makes the method prompt for it.
                            if (this.AddManualCreditCardPayment(key.FunctionParameter, 
                                key.SecondaryFunctionParameter, 0) != null)
                            {
                                // Payment was added to the transaction
                                // to check this refresh items and if transaction is fully paid, call total again to 
                                // trigger receipt printing and closing

                                BL.RefreshTransactionItems();   // load transaction data
                                decimal openValue = BL.CurrentTransaction.AmountToPay();
                                decimal totalValue = BL.CurrentTransaction.Total;
                                // Fully paid means the open amount has reached zero or passed it
                                // in the direction of the total's sign, e.g. total 50 with 0 open,
                                // or a refund total of -20 with 0 open.
                                if ((totalValue >= 0 && openValue <= 0) || (totalValue < 0 && openValue >= 0))
                                    BL.ProcessTotalKey();
                            }
                        }
                        processed = true;
                        break;
                    }
            }
        }
    }
}
