/*
 * Handles the total key of the till, the collection of customer fiscal data, and the
 * bill-splitting actions: multi split, divide into and split meal. ProcessTotalKey checks the
 * current transaction, recomputes its totals, handles cashback, and then does one of three things.
 * It closes the transaction when nothing is left to pay, warns when already in total state, or
 * otherwise runs a subtotal with promotions. MSM is the shared state for splitting: a non-null MSM
 * means a split is in progress, so the other split actions refuse to start. Each split action
 * creates MSM and clears it again when it fails or ends. After a close, ProcessTotalKey reads MSM
 * to decide whether to continue a split or start a new transaction.
 */
#region <<Using directives>>
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using QUAVORIX.Promotion;
using Newtonsoft.Json;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedLogic;
using QUAVORIX.SharedData;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using QUAVORIX.Compression;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.Messaging;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Update.Components;
using Newtonsoft.Json.Linq;
using Autofac;
using QUAVORIX.Persist.Base.Interfaces;
#endregion

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    #region <<Classes>>
    public partial class BLogic : MarshalByRefObject, 
        IDisposable, IArticleLogic,
        IBarcodeLogic,
        ITransactionLogic,
        IVersionRepository
    {
        /// <summary>
        /// Keeps showing dialogs until fiscal data is attached (ok becomes true) or the user opts
        /// out. The result is true when the data already exists, when "No" is chosen, or after data
        /// is attached. It is false only when the dialog for temporary fiscal data is cancelled.
        /// </summary>
        private bool CheckFiscalDataPt(Transaction transaction)
        {
            var ok = false;
            var needFiscalData = true;

            DbCustomer customer = null;
            // Returning early keeps the question from being asked again once a
            // TransCustomerFiscalData item is present.
            if (transaction.GetFirstItemOf<TransCustomerFiscalData>() != null)
            {
                // Transaction already has fiscal data
                return needFiscalData;
            }

            do
            {
                // Reset on every pass, so that only the cancelled temporary-data path can leave
                // the loop with false.
                needFiscalData = true;

                var messageBoxParameters = new MessageBoxParameters(
                    Translation.Trl.T("Do you want to add customer fiscal informations?"), 
                    MessageBoxParameters.Icons.Question);
                messageBoxParameters.ButtonsText.Clear();
                messageBoxParameters.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Yes\nSearch"));
                messageBoxParameters.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Yes\nInsert"));
                // The "No" button exists only below 1000. For example, a total of 999.99 shows
                // three buttons, while 1000.00 shows only the two "Yes" choices, so the user
                // cannot decline.
                if (transaction.Total < 1000)
                {
                    // If amount >= 1.000 fiscal data is mandatory.
                    messageBoxParameters.ButtonsText.Add(Translation.Trl.T("No"));
                }
                // The dialog result is turned into a string and compared with the button positions
                // "0", "1" and "2", in the order the buttons were added above.
                var buttonClicked = MessageBox(messageBoxParameters).ToString();

                if (buttonClicked == "2")
                {
                    return needFiscalData;
                }

                // A search is run only when "Yes Search" is chosen and no customer is on the
                // transaction. SearchCustomerByFiscalInfo fills customer through its out
                // parameter. In every other case, a customer already on the transaction is used.
                if (buttonClicked == "0" && transaction.Customer == null)
                {
                    // Ask for This one or search new
                    if (transaction.Customer == null)
                    {
                        // Search customer by fiscal code or name
                        if (SearchCustomerByFiscalInfo(Translation.Trl.T("Fiscal code or Customer name"), out customer))
                        {
                            // Customer found
                        }
                    }
                    else
                    {
                        customer = transaction.Customer.Data;
                    }
                }
                else if (transaction.Customer != null)
                {
                    customer = transaction.Customer.Data;
                }

                // With a customer, the fiscal dialog is prefilled from it, and a successful result
                // ends the loop.
                if (customer != null)
                {   
                    ok = RequestFiscalDataFromCustomerPT(transaction, customer);
                }
                else if (transaction.Total >= (decimal)1000.00 || buttonClicked == "1")
                {
                    // Ask new customer or only customer fiscal data
                    var mbpNoCustomerFound = new MessageBoxParameters(Translation.Trl.T("No customer found. Do you want to insert a new customer or only the fiscal informations?"), MessageBoxParameters.Icons.Question);
                    mbpNoCustomerFound.ButtonsText.Clear();
                    mbpNoCustomerFound.ButtonsText.Add(Translation.Trl.T("Only fiscal informations"));
                    mbpNoCustomerFound.ButtonsText.Add(Translation.Trl.T("New customer"));
                    mbpNoCustomerFound.ButtonsText.Add(Translation.Trl.T("Cancel"));

                    // "Cancel" or any other result matches no case, so ok stays false and the loop
                    // starts over from the first question.
                    switch (MessageBox(mbpNoCustomerFound).ToString())
                    {
                        // Temporary fiscal data not linked to any customer. A cancel of the fiscal
                        // dialog returns false to the caller.
                        case "0":
                            // Fiscal data will be temporary
                            var customerFiscalInfoParameters = new CustomerFiscalInfoParameters(null, null, transaction);
                            // Set before the callback, as it is in
                            // RequestFiscalDataFromCustomerPT, so the dialog works in the same
                            // invoice-only way on both paths.
                            customerFiscalInfoParameters.OnlyInvoiceInformations = true;
                            needFiscalData = CustFiscInfoCallback(customerFiscalInfoParameters);
                            if (!needFiscalData)
                            {
                                return needFiscalData;
                            }
                            // The parameters object, now filled by the dialog, becomes the
                            // fiscal-data item, which is not linked to any customer record.
                            transaction.AddItem(this, new TransCustomerFiscalData(customerFiscalInfoParameters));
                            ok = true;
                            break;
                        case "1":
                            // Insert customer
                            InsertCustomer(0, transaction.Customer != null);
                            if (transaction.Customer != null)
                            {
                                customer = transaction.Customer.Data;
                                ok = RequestFiscalDataFromCustomerPT(transaction, customer);
                            }
                            break;
                    }
                }
            } while (!ok);

            return needFiscalData;
        }

        /// <summary>
        /// Opens the fiscal dialog prefilled with the customer and the customer's company. On
        /// confirm it copies the entered values onto the customer and attaches the customer to the
        /// transaction if needed. It then adds the fiscal-data item and returns true. If the dialog
        /// is cancelled, it warns and still returns true when the total is 1000 or more, and
        /// returns false below that. A null customer returns false at once.
        /// </summary>
        private bool RequestFiscalDataFromCustomerPT(Transaction transaction, DbCustomer customer)
        {
            if (customer == null)
            {
                return false;
            }

            var customerFiscalInfoParameters = new CustomerFiscalInfoParameters(customer, customer != null ? DB.GetCompanyByID(customer.CompanyID) : null, transaction);
            customerFiscalInfoParameters.OnlyInvoiceInformations = true;
            var result = CustFiscInfoCallback(customerFiscalInfoParameters);

            if (result)
            {
                // Name and surname are copied only together with a non-empty fiscal code. The
                // description becomes "{Name} {Surname}", so a name "Ana" with an empty surname
                // gives "Ana " with a trailing space.
                if (customerFiscalInfoParameters.FiscalCode.Length > 0)
                {
                    customer.FiscalCode = customerFiscalInfoParameters.FiscalCode;
                    if (!string.IsNullOrEmpty(customerFiscalInfoParameters.Name) || !string.IsNullOrEmpty(customerFiscalInfoParameters.Surname))
                    {
                        customer.Description = string.Format("{0} {1}", customerFiscalInfoParameters.Name, customerFiscalInfoParameters.Surname);
                    }
                }

                // Each tax-residence field overwrites the customer's value only when it is
                // non-empty, so blank inputs keep the stored city, street, state and country.
                if (!string.IsNullOrEmpty(customerFiscalInfoParameters.TaxResidenceCity))
                {
                    customer.City = customerFiscalInfoParameters.TaxResidenceCity;
                }
                if (!string.IsNullOrEmpty(customerFiscalInfoParameters.TaxResidenceStreet))
                {
                    customer.Street = customerFiscalInfoParameters.TaxResidenceStreet;
                }
                if (!string.IsNullOrEmpty(customerFiscalInfoParameters.TaxResidenceDistrict))
                {
                    customer.State = customerFiscalInfoParameters.TaxResidenceDistrict;
                }
                if (!string.IsNullOrEmpty(customerFiscalInfoParameters.TaxResidenceCountry))
                {
                    customer.Country = customerFiscalInfoParameters.TaxResidenceCountry;
                }

                // Wildcard customers skip the DB.UpdateCustomer call; their fields are still
                // changed on the object passed in.
                if (customer.IsWildcard == false)
                {
                    DB.UpdateCustomer(customer, false);
                }

                // A transaction without a customer gets this one through AddCustomer, keyed by its
                // card number. This happens before the fiscal-data item is added.
                if (transaction.Customer == null && customer != null)
                {
                    AddCustomer(null, customer.CardNum, true, true);
                }

                transaction.AddItem(this, new TransCustomerFiscalData(customerFiscalInfoParameters));

                return true;
            }

            // Reached only when the dialog was cancelled. The true result ends the caller's loop
            // even though no fiscal data was added.
            if (transaction.Total >= (decimal)1000.00)
            {
                // If amount >= 1.000 fiscal data is mandatory
                MsgWarning(Translation.Trl.T("Fiscal data is mandatory for transactions exceeding amount of {0:f2}!", (decimal)1000.00), int.MaxValue);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as the full overload with cashback enabled and the tables view allowed.
        /// </summary>
        public bool ProcessTotalKey()
        {
            return ProcessTotalKey(true);
        }

        /// <summary>
        /// Returns true only when this call closed the transaction. A subtotal, a warning, a failed
        /// check or a transaction without sale items all return false.
        /// </summary>
        public bool ProcessTotalKey(bool addCashback, bool forceNoShowTables = false)
        {
            if (CurrentTransaction == null)
            {
                return false;
            }
            // With persistence loaded, suspensions wrapped and no table, the transaction's
            // persisted copy is resumed to check whether it is still open. A result marked deleted
            // with no ticket means it was closed or deleted elsewhere, so the transaction is
            // aborted.
            if (PersistenceManager.Persist.IsLoaded()
                && DBM.Suspensions is SuspensionsWrapper
                && CurrentTransaction.Table == null)
            {
                var transactionGuid = CurrentTransaction.GetPersistenceGuid();
                if (!string.IsNullOrWhiteSpace(transactionGuid)
                    && PersistenceManager.Persist.ResumeTransaction(transactionGuid, out QUAVORIX.Persist.Base.Interfaces.ITransactionDocument ticket).Deleted
                    && ticket == null)
                {
                    AbortTransaction(QUAVORIX.Translation.Trl.T("The current transaction has already been closed or deleted from another till.\nThe operation will be aborted and the transaction removed."));
                    return false;
                }
            }

            // The finally block resets SkipCardPaymentAmountInput, which the customer branch below
            // sets to true. This happens on every return path and on exceptions.
            try
            {
                bool transactionClosed = false;

                // Close popup keypad
                CoordinEvent(BLogicEvents.CloseAllPopupLayers, null);

                // The pending quantity buffer is taken before totalling, so the total includes any
                // quantity still being typed.
                CurrentTransaction.GetQuantityBuffer(this, true, null, true);
                CurrentTransaction.CalculateTransTotal(this);
                if (CurrentTransaction.GetHasSaleItemsDefined(this))
                {
                    // Automatic guest numbers are handled only for transactions without a table,
                    // and only when ValidateAutomaticItem(true, ...) accepts the transaction.
                    if (CurrentTransaction.Table == null && ValidateAutomaticItem(true, CurrentTransaction))
                    {
                        CurrentTransaction.ProcessAutomaticGuestsNum(this);
                    }

                    var customer = CurrentTransaction.Customer;
                    // Customer steps run only when the total is valid. A failed subsidy check
                    // stops here. Automatic items are validated, then the total is recalculated
                    // before the customer balances are.
                    if (customer != null && CurrentTransaction.GetIsTotalValid(this))
                    {
                        if (!CheckSubsidyAmounts(CurrentTransaction))
                            return false;
                        // Prepayment customers go through PPM.CheckCustomerVatPrepayValue only
                        // when no recharge VAT is set yet and the new cash balance is non-zero.
                        if (!customer.Data.PrepayRechargeVat.HasValue 
                            && customer.CardType == DbCustomer.Types.Prepayment
                            && customer.NewCashBalance != decimal.Zero)
                        {
                            PPM.CheckCustomerVatPrepayValue(customer);
                        }
                        ValidateAutomaticItem(false, CurrentTransaction);
                        CurrentTransaction.CalculateTransTotal(this);
                        CurrentTransaction.Customer.CalculateBalances(this, true);
                        CurrentTransaction.Customer.SkipCardPaymentAmountInput = true;
                    }

                    if (!CheckMenusFullySpecified(CurrentTransaction))
                        return false;

                    // A false voucher-difference check stops the total without a message from this
                    // method.
                    if (!CurrentTransaction.CheckVoucherDifference(this, true))
                        return false;

                    //calcolo del resto in moneta
                    CurrentTransaction.CalculateCurrencyChange(this);

                    // The card cashback step runs before the generic cashback check below, so that
                    // check sees any cashback already added here.
                    if (IsEFTCashbackSupported())
                    {
                        CCM.AddCreditCardCashback(CurrentTransaction);
                    }

                    // Cashback is considered only when addCashback is set, the total is not
                    // negative and AmountToPay is below zero. If it cannot be added, a warning is
                    // shown and nothing is closed.
                    if (addCashback
                        && CurrentTransaction.Total >= decimal.Zero
                        && CurrentTransaction.AmountToPay() < decimal.Zero
                        && !CurrentTransaction.AddCashBack(this))
                    {
                        MsgWarning(Translation.Trl.T("Unable to add cashback payment\n" +
                            "Please define the cashback payment from system parameters"));
                        return false;

                    }
                    RefreshTransactionItems(false);

                    // Negative-quantity mode is reset before deciding between close, warning and
                    // subtotal.
                    ResetNegativeQuantity(CurrentTransaction);
                    // Closing needs both a valid total and exactly zero left to pay; anything else
                    // falls through to the warning or subtotal branches.
                    if (CurrentTransaction.GetIsTotalValid(this) 
                        && CurrentTransaction.AmountToPay() == decimal.Zero)
                    {
                        // cambio il layterale (soprattutto eventualmente per resettare dei filtri) proprio per il nuovo motore di prepagato
                        // la logica del motore di prepagato si verifica durante la gestione del cambio del lateral
                        // (ChangeKeyboardLayer) per il lateral che deve essere caricato
                        if (CurrentTransaction.GetFirstItemOf(typeof(TransPrepayment)) != null)
                        {
                            CoordinEvent(BLogicEvents.ChangeKeyboardLayer, 0);
                            CoordinEvent(BLogicEvents.RefreshWindows, null);
                        }
                        // Close transaction
                        if (CloseTransaction(CurrentTransaction, true, forceNoShowTables))
                        {
                            if (MSM != null
                                && !MSM.DivideIntoInProgress
                                && MSM.MultiSplitMode == MultiSplitModes.Pay)
                            {
                                if (MSM.ChooseNextTransactionToPay)
                                {
                                    // This call is also required in any case to update total for
                                    // remaing products and set MSG mode off.
                                    ProcessMultisplit(
                                        CurrentTransaction,
                                        Core.DataClasses.MultiSplitParameters.ProcessClosing);
                                }
                                else
                                {
                                    InitTransaction(
                                        false,
                                        false,
                                        true,
                                        $"{nameof(ProcessMultisplit)}");
                                }
                            }
                            else if (MSM != null && MSM.DivideIntoInProgress)
                            {
                                InitTransaction(
                                    false,
                                    false,
                                    true,
                                    $"{nameof(ProcessDivideInto)}");
                            }
                            else if (GetFastLogoutActive(CurrentTransaction))
                            {
                                // Fast logout after payment
                                OperatorLogout();
                            }
                            transactionClosed = true;
                        }
                    }
                    // If already in total view show a warning
                    else if (InTotalState)
                    {
                        if (CurrentTransaction.Pricelevel == null)
                        {
                            MsgWarning(QUAVORIX.Translation.Trl.T(
                                     "It is not possible to close the transaction\n" +
                                    "because the pricelevel is not defined."));
                        }
                        else
                        {
                            var change = CurrentTransaction.AmountToPay();
                            // A negative total with a positive amount to pay shows the change
                            // message. Any other non-zero amount means the payment is incomplete.
                            // A zero amount with an invalid total shows nothing.
                            if (CurrentTransaction.Total < decimal.Zero && change > decimal.Zero)
                            {
                                MsgWarning(Translation.Trl.T("The customer has to pay {0:N} as change.", change));
                            }
                            else if (change != decimal.Zero)
                            {
                                MsgWarning(QUAVORIX.Translation.Trl.T(
                                     "It is not possible to close the transaction\n" +
                                    "because its payment is not fully specified."));
                            }
                        }
                    }
                    // Perform subtotal
                    else
                    {
                        // Subtotal: when promotion calculation is already enabled, the bonus
                        // discount is removed, promotions are recalculated and balances refreshed.
                        // On the first subtotal, the flag is only switched on.
                        CoordinEvent(BLogicEvents.ChangeKeyboardLayer, 0);
                        if (CurrentTransaction.CalculateAllPromotions)
                        {
                            CurrentTransaction.Customer?.DeleteBonusDiscount(this);
                            PRM.CalculatePromotions(CurrentTransaction);
                            CurrentTransaction.Customer?.CalculateBalances(this, false);
                        }
                        else
                        {
                            CurrentTransaction.SetCalculateAllPromotions(this, true);
                        }
                        RefreshTransactionItems(false);

                        CurrentTransaction.CalculateTransTotal(this);
                        // Every display receives the recalculated total after the items are
                        // refreshed.
                        UpdateDisplays((PosDisplay display) => { display.Total(CurrentTransaction); });

                        PRM.ShowPromotionAddedArticles(CurrentTransaction);
                        PRM.ShowUnusedManualActivations(CurrentTransaction);
                    }
                }

                return transactionClosed;
            }
            finally
            {
                // Guarded with null-conditional access because CurrentTransaction or its customer
                // can be null at this point.
                if (CurrentTransaction?.Customer != null)
                {
                    CurrentTransaction.Customer.SkipCardPaymentAmountInput = false;
                }
            }
        }

        /// <summary>
        /// Runs the same subtotal steps as ProcessTotalKey's last branch, but without the keyboard
        /// layer change or the bonus-discount and balance steps. The result of the
        /// voucher-difference check is ignored here.
        /// </summary>
        private void ProcessSubTotal(Transaction transaction)
        {
            transaction.CheckVoucherDifference(this, true);

            if (transaction.CalculateAllPromotions)
            {
                PRM.CalculatePromotions(transaction);
            }
            else
            {
                transaction.SetCalculateAllPromotions(this, true);
            }
            RefreshTransactionItems(false);

            transaction.CalculateTransTotal(this);
            UpdateDisplays((PosDisplay display) => { display.Total(transaction); });

            PRM.ShowPromotionAddedArticles(transaction);
            PRM.ShowUnusedManualActivations(transaction);
        }

        /// <summary>
        /// Starts or continues a multi split. Checks come first, then a mode is chosen from the
        /// parameter. The split form runs with course indicators hidden and seat indicators shown.
        /// MSM survives only when the form is confirmed.
        /// </summary>
        private void ProcessMultisplit(Transaction transaction, MultiSplitParameters parameter = MultiSplitParameters.ChooseAction)
        {
            if (!transaction.GetHasSaleItemsDefined(this))
            {
                MsgWarning(Translation.Trl.T("No articles defined in the current transaction. Operation aborted"));
                return;
            }
            // Subsidies block only the start of a new split; when MSM already exists this check is
            // skipped.
            if (MSM == null && transaction.GetTransactionItems<TransSubsidy>(true, null).Count > 0)
            {
                MsgWarning(Translation.Trl.T("Transaction contains subsidies. Operation aborted"));
                return;
            }
            // With MSM already present, only the ChooseNextTransactionToPay state may go on, which
            // is the state ProcessTotalKey reaches after closing one bill.
            if (MSM != null && !MSM.ChooseNextTransactionToPay)
            {
                MsgWarning(Translation.Trl.T("Split already in progress, operation aborted"));
                return;
            }
            if (transaction.ContainsFrozenItem)
            {
                MsgError(QUAVORIX.Translation.Trl.T("Cannot split a transaction that contains a frozen item"));
                return;
            }
            // Reset state of negative quantity
            if (transaction != null)
            {
                transaction.NegativeQuantity = false;
                RefreshTransactionItems(false);
            }

            bool chooseMode = true;
            var mode = MultiSplitModes.Unknown;

            // The parameter is cast directly to MultiSplitModes for the suspend and closing cases,
            // so those members of the two enums must share numeric values. Suspend modes are
            // refused without a table.
            switch (parameter)
            {
                case MultiSplitParameters.Suspend:
                case MultiSplitParameters.SuspendAndPreprint:
                    if (transaction.Table == null)
                    {
                        MsgWarning(Translation.Trl.T("Is not possible execute the Multi split with the '{0}' parameter\n on a transaction without a table related.", Translation.Trl.TrlEnum(parameter)));
                        return;
                    }
                    else
                    {
                        mode = (MultiSplitModes)parameter;
                    }
                    break;
                case MultiSplitParameters.ProcessClosing:
                    mode = (MultiSplitModes)parameter;
                    break;
                case MultiSplitParameters.ChooseAction:
                    var grid = new ChoiceGridParameters(Translation.Trl.T("Multi split modes"), false, false);
                    // A table transaction offers every mode except Unknown in a choice grid.
                    // Without a table, Pay is used without asking.
                    if (transaction.Table != null)
                    {
                        foreach (MultiSplitModes multiSplitMode in Enum.GetValues(typeof(MultiSplitModes)))
                        {
                            if (multiSplitMode != MultiSplitModes.Unknown)
                            {
                                grid.AddItem(multiSplitMode.ToString(), multiSplitMode);
                            }
                        }
                    }
                    else
                    {
                        mode = MultiSplitModes.Pay;
                        chooseMode = false;
                    }

                    if (chooseMode)
                    {
                        mode = (MultiSplitModes)ChoiceGrid(grid);
                    }
                    break;
            }




            // The indicator states are saved here and restored in finally, whatever the split
            // outcome.
            var currentCourseState = this.showCoursesState;
            var currentSeatsState = this.showSeatsState;
            try
            {
                this.showCoursesState = ShowIndicatorsStates.ForceHide;
                this.showSeatsState = ShowIndicatorsStates.ForceShow;

                // Create MSM if not already created
                if (MSM == null)
                {
                    // MSM is assigned before initialization; if InitializeSplitTransaction rejects
                    // the transaction, MSM is cleared and the form below is skipped.
                    MSM = new MultiSplitManager(this, mode);

                    // Check if transaction is valid for multi split
                    if (!MSM.InitializeSplitTransaction(transaction))
                    {
                        MSM = null;
                    }
                }
                else if (MSM.Transactions.Count == 1)
                {
                    MSM.CreateTransaction(); // Aggiunge la transazione vuota destinazione, senza calcoli di split
                }

                // On a confirmed form, non-pay modes raise SuspendedTablesChanged. Any available
                // prepaid recharge on the customer is cleared, and a new transaction is started. A
                // refused form clears MSM.
                if (MSM != null && OpenMultiSplitForm(false, false, false))
                {
                    // Suspend all the bills
                    if (MSM.MultiSplitMode != MultiSplitModes.Pay)
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
                    var customer = transaction?.Customer;
                    if (customer != null && customer.Data.PrepayRechargeAvailable.HasValue)
                        customer.Data.PrepayRechargeAvailable = null;
                    InitTransaction(false, false, true, $"{nameof(ProcessMultisplit)}");
                }
                else
                {
                    MSM = null;
                }

                RefreshTransactionItems(false);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // After an exception, MSM is kept only in Pay mode; all other modes drop it.
                if (mode != MultiSplitModes.Pay)
                    MSM = null;
            }
            finally
            {
                this.showCoursesState = currentCourseState;
                this.showSeatsState = currentSeatsState;
            }

        }

        private void ProcessExpenseNoteKeys(int keyParameter, int secondaryKeyParameter)
        {
            // Without the ExpenseNoteKeys permission, nothing happens; otherwise a new
            // ExpenseNoteManager handles the key parameters.
            if (!CheckPermission("ExpenseNoteKeys"))
                return;

            ExpenseNoteManager expenseNoteManager = new ExpenseNoteManager(this);
            expenseNoteManager.CreateExpenseNote(keyParameter, secondaryKeyParameter);
        }

        /// <summary>
        /// Splits a meal off a stored transaction and prints it. MSM is held in Unknown mode for
        /// the whole call and is always cleared in finally. Any exception is only logged.
        /// </summary>
        private void ProcessSplitMeal(int printTemplateId)
        {
            if (MSM != null)
            {
                MsgWarning(Translation.Trl.T("Split already in progress, operation aborted"));
                return;
            }
            MSM = new MultiSplitManager(this, MultiSplitModes.Unknown);
            try
            {
                // The till selection starts at this till and is passed by reference to the
                // transaction-number request.
                int selectedTillID = DB.Till.ID;
                if (RequestTransNum(Translation.Trl.T("Split meal: please select transaction"), false, true, out int transID, out int transPaymentID, out DateTime transDate, ref selectedTillID))
                {
                    string book = DB.FindTransaction(transID, false, true, transDate);
                    if (book != null)
                    {
                        // The source transaction is rebuilt from the text returned by
                        // DB.FindTransaction; a null result reports that the transaction was not
                        // found.
                        Transaction tempSrc = DBM.Suspensions.RetrieveTransaction(book);

                        if (SplitMeal(MSM, tempSrc, out int mealsNumber))
                        {
                            var templateString = DB.GetTemplateByIDOrFile(printTemplateId, "MealTemplate.xslt");
                            // A template that is empty or only whitespace shows "Could not find
                            // print template" and prints nothing.
                            if (templateString.Trim() != "")
                            {
                                XmlStringWriter writer = new XmlStringWriter();

                                // The split destination, not the source, is serialized into the
                                // XML that the template transforms.
                                MSM.DestinationTransaction.SerializeToPrinter(this, writer);
                                Trace.Trc(writer.ToString());

                                var outputXml = new XmlDocument();
                                outputXml.LoadXml(writer.ToString());

                                // The chosen meal count is added to the root transaction element;
                                // for example, three meals give meals-number="3".
                                var attr = outputXml.CreateAttribute("meals-number");
                                attr.Value = mealsNumber.ToString();

                                outputXml.SelectSingleNode("/transaction").Attributes.Append(attr);

                                DbPrintoutTemplate printoutTemplate = new DbPrintoutTemplate();
                                printoutTemplate = DB.SelectObject<DbPrintoutTemplate>($"SELECT * FROM {printoutTemplate.GetTableName()} WHERE ID = {printTemplateId}", false);

                                // Bill templates print as a receipt invoice through
                                // SlipPrinterPrinterData. All other templates go through
                                // TransformXmlData and PrintBill01. The print is accounted on the
                                // source transaction, and on the bill path only when printing
                                // succeeds.
                                if (printoutTemplate?.Type == DbPrintoutTemplate.TemplateType.Bill)
                                {
                                    var printable = new SlipPrinterPrinterData
                                    {
                                        Data = TransformXmlDataPageProcess(outputXml.InnerXml, templateString),
                                        Type = MC.InvoiceSlipDataType,
                                        Total = MSM.DestinationTransaction.Total,
                                        TotalTaxableAmount = default,
                                    };

                                    if (PrintReceiptInvoice(printable, true))
                                    {
                                        MSM.DestinationTransaction.SetInvoiceIsDirect((bool)CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect, null));
                                        tempSrc.AccountPrintOperation(this, TemplateHelper.PrintDocTypeHelper.GetPrintDocType(printable.Type), 1);
                                    }
                                }
                                else
                                {
                                    var templateOutput = TransformXmlData(outputXml.InnerXml, templateString);
                                    PrintBill01(templateOutput);

                                    tempSrc.AccountPrintOperation(this, TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.TransactionBill, tempSrc), 1);
                                }

                                // Save the transaction on this till (if it is the original one)
                                if (tempSrc.TillID == DB.Till.ID)
                                {
                                    DB.SaveTransaction(tempSrc, false, Training);
                                }
                                else
                                {
                                    // Save the transaction on original till
                                    var result = MSP.SaveTransaction(tempSrc);
                                    // Saving on the original till failed, so the user is told; the
                                    // printout has already been produced.
                                    if (!result)
                                    {
                                        MsgError(Translation.Trl.T("Unable to save the original transaction on the original till"));
                                    }
                                }
                            }
                            else
                            {
                                MsgError(Translation.Trl.T("Could not find print template"));
                            }
                        }
                        else
                        {
                            MsgInfo(Translation.Trl.T("Meal not defined"));
                        }
                    }
                    else
                    {
                        MsgError(Translation.Trl.T("Transaction {0} not found", transID));
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc, true);
            }
            finally
            {
                MSM = null;
            }
        }

        /// <summary>
        /// Builds the meal split: it copies the transaction, strips payments and course callers
        /// from the copy, recalculates it and loads it into the split manager. It then creates an
        /// empty destination that keeps the source's price level, courses and dates. It returns
        /// true only when the form is confirmed, the destination has sale items and a meal count
        /// above zero is entered; otherwise mealsNumber stays 0.
        /// </summary>
        public bool SplitMeal(IMultiSplitManager multiSplitManager, Transaction transaction, out int mealsNumber)
        {
            bool result = false;
            mealsNumber = 0;
            if (transaction != null)
            {
                var clonedSourceTransaction = (Transaction)transaction.GetACopy(this, true, true, true);
                // Items are deleted from the copy only, so the transaction passed in keeps its
                // payments and course callers.
                foreach (var type in new TransItem.ItemTypes[] { TransItem.ItemTypes.TransPayment, TransItem.ItemTypes.TransCourseCaller })
                {
                    foreach (TransItem item in clonedSourceTransaction.GetItems(type, true))
                    {
                        clonedSourceTransaction.DeleteItem(this, item, true);
                    }
                }
                clonedSourceTransaction.CalculateTransTotal(this);

                multiSplitManager.InitializeSplitTransaction(clonedSourceTransaction);
                multiSplitManager.SourceTransaction.SetGuestsNum(this, clonedSourceTransaction.GuestsNum);

                // The destination gets the next transaction item ID, this till's ID and the
                // current operator.
                multiSplitManager.DestinationTransaction = new Transaction(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, this);
                multiSplitManager.DestinationTransaction.SetPricelevel(this, transaction.Pricelevel);
                multiSplitManager.DestinationTransaction.DinamicCourseEnabled = transaction.DinamicCourseEnabled;
                multiSplitManager.DestinationTransaction.CurrentCourse = transaction.CurrentCourse;

                // Mantain transaction date and bookkeeping date
                multiSplitManager.DestinationTransaction.SetTransDate(transaction.GetTransDate(this));
                multiSplitManager.DestinationTransaction.BookkeepingDate = transaction.BookkeepingDate;

                if (OpenSplitMealForm() && multiSplitManager.DestinationTransaction.GetHasSaleItemsDefined(this))
                {
                    var parameters = new KeypadParameters(Translation.Trl.T("Number of meal referred in receipt:"));
                    // A count of 0 or a cancelled keypad leaves the result false even after the
                    // form was confirmed.
                    if (NumericKeypadCallback(parameters, out KeypadResult mealsNumberResult) && mealsNumberResult.IntValue > 0)
                    {
                        mealsNumber = mealsNumberResult.IntValue;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a bill into equal parts after a series of checks. MSM is created in Pay mode with
        /// DivideIntoInProgress set. It is kept only when the divide succeeds, so every early
        /// return after its creation clears it in finally.
        /// </summary>
        private void ProcessDivideInto(Transaction transaction)
        {
            if (MSM != null)
            {
                MsgWarning(Translation.Trl.T("Multi Split already in progress, operation aborted"));
                return;
            }
            if (!transaction.GetHasSaleItemsDefined(this))
            {
                MsgWarning(Translation.Trl.T("No articles defined in the current transaction. Operation aborted"));
                return;
            }

            if (transaction.ContainsFrozenItem)
            {
                MsgError(QUAVORIX.Translation.Trl.T("Cannot divide a transaction that contains a frozen item"));
                return;
            }

            // Totals of zero or below are refused. For example, a refund total of -5.00 cannot be
            // divided.
            if (transaction.Total <= 0)
            {
                MsgWarning(Translation.Trl.T("Cannot divide a transaction with total amount less or equal to zero"));
                return;
            }

            if (!transaction.GetMenuFullySpecified(this))
            {
                MsgWarning(Translation.Trl.T("There are menus not fully specified in the current transaction. Operation aborted."));
                return;
            }
            // Any existing payment blocks the divide; payments must be cancelled first.
            if (transaction.GetItems(typeof(TransPayment), true).Count > 0)
            {
                MsgWarning(Translation.Trl.T("Transaction is already being paid. Cancel payments to perform divide into"));
                return;
            }

            if (transaction.Customer != null)
            {
                MsgWarning(Translation.Trl.T("Cannot divide a transaction with a customer assigned"));
                return;
            }

            bool splitOk = false;
            try
            {
                MSM = new MultiSplitManager(this, MultiSplitModes.Pay);

                MSM.DivideIntoInProgress = true;

                // Initialization failure warns and stops, and MSM is cleared in finally.
                if (!MSM.InitializeSplitTransaction(transaction))
                {
                    MsgWarning(Translation.Trl.T("There was a problem initializing the dividing process"));
                    return;
                }

                var parameters = new KeypadParameters(Translation.Trl.T("Number of bills to divide into"));
                // Only counts above one go on; entering 0 or 1 ends quietly with MSM cleared.
                if (NumericKeypad(parameters, out KeypadResult result) && result.IntValue > 1)
                {
                    // The smallest article quantity, divided by the count, must reach 0.01. For
                    // example, quantity 0.5 with 60 parts gives about 0.0083, which is refused,
                    // while 50 parts gives 0.01, which is accepted. With no articles, the minimum
                    // stays decimal.MaxValue and the check passes.
                    var minQuantity = decimal.MaxValue;
                    foreach (var ta in transaction.GetTransactionItems<TransArticle>(true, null))
                    {
                        if (ta.GetSafeQuantity(this) < minQuantity)
                        {
                            minQuantity = ta.GetSafeQuantity(this);
                        }
                    }

                    if (Math.Abs(minQuantity) / result.IntValue < 0.01M)
                    {
                        MsgWarning(Translation.Trl.T("The number of divide into entered ({0}) is too high.\nThe operation cannot be completed", result.IntValue));
                        return;
                    }
                    // The maximum count is the total divided by the round factor, rounded down.
                    // For example, a total of 10.00 with a factor of 0.05 allows at most 200
                    // parts.
                    int maxNrOfSplits = (int)Utilities.Util.Round(transaction.Total / DB.SystemParameters.RoundFactor, 1, Utilities.Util.RoundingMethod.Down);
                    if (result.IntValue > maxNrOfSplits)
                    {
                        MsgWarning(Translation.Trl.T("The maximum number of divide into which can be applied on this bill is {0}.\nOperation aborted", maxNrOfSplits));
                        return;
                    }
                    // Counts above 20 need confirmation; declining returns and clears MSM.
                    if (result.IntValue > 20)
                    {
                        if (!MsgQuestion(Translation.Trl.T("The value {0} inserted is high.\nYou want to continue with the split operation?", result.IntValue)))
                            return;
                    }
                    // All items of the "Main" group are selected and divided into the requested
                    // number of parts.
                    MSM.SelectAllItems("Main");
                    if (MSM.Divide(MSM.GetSelectedItems(), result.IntValue, out string divideIntoFiscalNote))
                    {
                        // After a successful divide, rollback is allowed and MSM is kept. A new
                        // transaction is started in Pay mode, the displays are refreshed, and the
                        // total key is pressed if not already in total state.
                        MSM.DivideIntoCanRollback = true;
                        Trace.Trc("Dividing bill into {0}", result.IntValue);
                        splitOk = true;

                        if (MSM.MultiSplitMode == MultiSplitModes.Pay)
                        {
                            InitTransaction(false, false, true, $"{nameof(ProcessDivideInto)}");
                        }

                        PM.AfterDivideIntoCalculation();

                        RefreshTransactionItems(false);

                        CoordinEvent(BLogicEvents.RefreshSplitDivideInfo, null);

                        if (!InTotalState)
                        {
                            ProcessTotalKey();
                        }
                    }
                }
            }
            finally
            {
                if (!splitOk)
                    MSM = null;
            }
        }
    }
    #endregion
}
