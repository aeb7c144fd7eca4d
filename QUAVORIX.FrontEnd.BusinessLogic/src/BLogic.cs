/*
 * Manages operator interaction for a point-of-sale front end. It holds the session state shared
 * across the class, and it passes message boxes, warnings, barcode decoding, keypads and typed
 * input on to helper services, mostly MSG and this.Services. The largest piece attaches a customer
 * card to a transaction. That path looks up the card and resolves any suspended transaction for
 * it. It then applies validity checks, lets plugins veto, may merge the suspended transaction in,
 * and recalculates promotions. On failure it ejects the card and writes suspended data back. The
 * input wrappers turn an InputResult into a bool or out values, and they send every failed or
 * aborted result to ResultManager so the operator sees the reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// <summary>
	/// Interactions with the operator
	/// </summary>
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// True only while the transaction-based AddCustomer runs past its input-device check. The
        /// finally block clears it on every exit path, returns included.
        /// </summary>
        private bool addCustomerInProgress;
        private bool valueOfIsVoidingAllArticles;
        private bool temporaryLicenseMessageDisplayed;
        /// <summary>
        /// Public delegate fields that the owner of this object assigns. Each stays null until
        /// something sets it.
        /// </summary>
        public ChoiceGridCallback ChoiceGrid;
        public ChoiceListCallback ChoiceList;
        public ChoiceListWithObjectResultCallback ChoiceListWithObjectResult;
        public ChoiceListCallback ShowJournal;
        public ConfirmPreparationCallback ConfirmPreparation;
        public ShowSuggestedSaleFormCallback ShowSuggestedSaleForm;
        public PauseFormCallback PauseForm;
        public SelectTableFromScreenCallback SelectTableFromScreen;
        public SelectTransactionsTableFromScreenCallback SelectTransactionsTableFromScreen;
        public SplitFormCallback OpenSplitMealForm;
        public SplitFormCallback OpenSplitForm;
        public SplitFormCallback OpenChooseCorrectTableItemsForm;
        public MultiSplitFormCallback OpenMultiSplitForm;
        public MultiSplitMenuFormCallback OpenMultiSplitMenuForm;
        public PresenceOperationCallback PresenceOperationForm;
        public long LastOperatorActivity;
        internal IPrinterManager01 printerManager;
        private bool useAlphanumericPassword;
        private bool useAlphanumericOperatorCode;
        private bool training;
        private ShowIndicatorsStates showCoursesState;
        private ShowIndicatorsStates showSeatsState;
        private bool showSeatsList;
        private bool showCoursesList;
        public CustomerInputCallback CustInputCallback;
        public CustomerExtendedSearchCallback CustExtendedSearchCallback;
        public ShowTransactionFormCallback ShowTransaction;
        private bool manualBillActive;
        private bool manualReceiptActive;
        private bool manualInvoiceActive;
        public PosDisplay Display;
        public PosDisplay UserDisplay;
        public LocalDB DB;
        public CreditCardManager CCM;
        private QUAVORIX.Promotion.Interop.IPromotionManager _prm;
        public DrawerContents SC;
        public DrinkDispenserManager DDM;
        public PayAtTableManager PTM;
        public IMultiSplitManager MSM;
        public SplitManager SM;
        private MessageServiceProcessor _msp;
        private QUAVORIX.Messaging.ITableMessagingService _tms;
        public DigitalSignatureManager DSM;
        public IAuditLogManager AuditLogManager;
        public IKeyFunctionalityManager KFM;
        public AMultiCountry MC;
        public QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager.SupplementsManager SupplementsManager;
        public IPAddress MspIpAddress;
        public int MspNetworkPort;
        public IPAddress MspBroadcastAddress;
        public int MspRegistrationBroadcastInterval;
        public bool MspForcedOffline;
        public QUAVORIX.Messaging.MSPNodeType NodeType;
        /// <summary>
        /// Passed by ref in the public AddCustomer. A suspended-transaction merge there can
        /// therefore replace this field with a different Transaction instance.
        /// </summary>
        public Transaction CurrentTransaction;
        public bool CriticalState;
        public QUAVORIX.SharedLogic.AssemblyValidator AV;
        private static double systemTimeBiasBookkeepingDate;
        private DateTime lastTransactionTimestamp;
        public bool LogoutAfterInittransaction;
        private bool appToShutdown;
        private bool closeApplicationInProgress;
        private bool _isInitTransactionInProgress;
        public List<int> ClosingsToBeForced;
        private int shiftCloseMessageCounter;
        public bool InitializeApplicationInProgress;
        public PluginManager PM;
        private DbOperator originalOperator;
        private int forcedBillTemplateID;
        private int forcedReceiptTemplateID;
        private ResetPermissionTypes resetPermissionType;
        private int operatorLevelOverride;
        private bool mergeOperatorPermissions;
        private DbOperator permissionsSupervisor;
        private int currentOperatorLevel;
        public bool LogoutInProgress;
        private bool isDataAvailableExecutedAtLeastOneTime;
        private int lastHiddenMacroKeypressState;
        public CustomerFiscalInfoInputCallback CustFiscInfoCallback;
        private bool closingTransaction;
        private bool devicesDisabled;
        private MacroState macroState;
        private int currentMacroVirtualID;
        internal ShowArticlePriceStatus ShowArticlePrice;
        internal bool ShowArticleAttributes;
        internal bool ShowArticleNotes;
        private bool keyPressedAfterTransInit;
        public bool ProcessKeyPaused;
        private bool _lockDoubleKeyPress;
        public DbHall CurrentHall;
        private System.Threading.Timer checkMessagesTimer;
        private IAlphaKeypadFactory alphaKeypadFactory;
        private DbShift _primaryShift;
        private DateTime _primaryShiftValidationTime;
        private DbShift _secondaryShift;
        private DateTime _secondaryShiftValidationTime;
        private bool _drawerCountInProgress;
        public bool LoginInProgress;
        private bool tillPaused;

        /// <summary>
        /// Passes this instance along with the barcode data so the BarcodeManager can consult the
        /// business logic while decoding.
        /// </summary>
        public DecodedBarcodeBase DecodeBarcode(BarcodeInfo info)
        {
            return this.Services.BarcodeManager.DecodeBarcode(this, info);
        }

        /// <summary>
        /// The callback is stored in MSG rather than here, so the getter and setter read and write
        /// the same slot that the message helpers use.
        /// </summary>
        public MessageBoxCallback MessageBox
        {
            get { return MSG.MessageBox; }
            set { MSG.MessageBox = value; }
        }

        public WarningFormCallback WarningForm
        {
            get { return MSG.WarningForm; }
            set { MSG.WarningForm = value; }
        }

        /// <summary>
        /// The default timeout of int.MaxValue seconds is passed straight through to MSG, like in
        /// the other message helpers.
        /// </summary>
        /// <summary>Timeout of a message that stays until the user closes it.</summary>
        public const int MSG_NO_TIMEOUT = int.MaxValue;

        public void MsgInfo(string message, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgInfo(message, secondsTimeout);
        }

        /// <summary>
        /// Overload that also carries an error code. The timeout behaves exactly as in the
        /// message-only variant.
        /// </summary>
        public void MsgInfo(string errorCode, string message, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgInfo(errorCode, message, secondsTimeout);
        }

        /// <summary>
        /// C# overload resolution picks this method when the second argument is a bool.
        /// MsgError("x", true) traces only, while MsgError("x") or MsgError("x", 10) go to the
        /// timeout overload below.
        /// </summary>
        public void MsgError(string message, bool traceOnly)
        {
            MSG.MsgError(message, traceOnly);
        }

        public void MsgError(string message, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgError(message, secondsTimeout);
        }

        /// <summary>
        /// Full form with error code, trace-only flag and timeout, handed to MSG unchanged.
        /// </summary>
        public void MsgError(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgError(errorCode, message, traceOnly, secondsTimeout);
        }

        /// <summary>
        /// Same overload split as MsgError: a bool second argument selects trace-only, and an int
        /// or no argument selects the timeout variant.
        /// </summary>
        public void MsgWarning(string message, bool traceOnly)
        {
            MSG.MsgWarning(message, traceOnly);
        }

        public void MsgWarning(string message, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgWarning(message, secondsTimeout);
        }

        public void MsgWarning(string errorCode, string message, bool traceOnly, int secondsTimeout = int.MaxValue)
        {
            MSG.MsgWarning(errorCode, message, traceOnly, secondsTimeout);
        }

        /// <summary>
        /// Returns MSG's answer to the yes/no question unchanged.
        /// </summary>
        public bool MsgQuestion(string message, int secondsTimeout = int.MaxValue)
        {
            return MSG.MsgQuestion(message, secondsTimeout);
        }

        /// <summary>
        /// closeButton defaults to 0 and is passed to MSG with the other arguments. Its meaning is
        /// defined by MSG.
        /// </summary>
        public bool MsgQuestion(string errorCode, string message, int secondsTimeout = int.MaxValue, int closeButton = 0)
        {
            return MSG.MsgQuestion(errorCode, message, secondsTimeout, closeButton);
        }

        public void WarningError(string message)
        {
            MSG.WarningError(message);
        }

        public void WarningInformation(string message)
        {
            MSG.WarningInformation(message);
        }

        /// <summary>
        /// flushKeyBoardEvents defaults to false, so pending key events are left alone unless the
        /// caller asks for them to be discarded.
        /// </summary>
        public void WarningClose(bool flushKeyBoardEvents = false)
        {
            MSG.WarningClose(flushKeyBoardEvents);
        }

        /// <summary>
        /// Internal entry point for callers that have already built a full MessageBoxParameters
        /// object.
        /// </summary>
        internal bool DoMessageBox(MessageBoxParameters p)
        {
            return MSG.DoMessageBox(p);
        }

        /// <summary>
        /// Convenience overload that always targets CurrentTransaction. It lets ResultManager show
        /// the collected messages and reduces the detailed result to its enum code.
        /// </summary>
        public AddCustomerResult AddCustomer(CardInfo info, string cardNum, bool subsidyAndMacro, bool checkForEnabledDevices = true)
        {
            // Passing the field by ref means a merge inside the call updates CurrentTransaction
            // directly.
            CustomerAddResult addResult = AddCustomer(ref CurrentTransaction, info, cardNum, subsidyAndMacro, checkForEnabledDevices);
            this.Services.ResultManager.Manage<TransCustomer>(addResult);
            return addResult.EnumResult;
        }

        /// <summary>
        /// Attaches the customer for a card to the given transaction, or explains why not. Checks
        /// run in a fixed order, and the first failing one sets errorMessage and ok = false.
        /// Warnings gathered along the way are kept in result and merged into whatever is returned,
        /// success or error. On failure with a physical card (info not null) the card is ejected.
        /// AbortMacro is set on every failure that reaches the end, though not on the early
        /// returns.
        /// </summary>
        public CustomerAddResult AddCustomer(ref Transaction transaction, CardInfo info, string cardNum, bool subsidyAndMacro, bool checkForEnabledDevices = true)
        {
            try
            {
                // Starts as a success holder so warnings can be attached along the way. Every
                // final result merges it.
                IResult<TransCustomer> result = new SuccessCustomerAddResult(AddCustomerResult.Ok, null, null);
                string errorMessage = string.Empty;

                // This check happens before addCustomerInProgress is set, but the return is still
                // inside try, so the finally block runs anyway.
                if (checkForEnabledDevices && DevicesDisabled)
                {
                    Trace.Trc("*** Customer received while input devices are disabled. Customer discarded");
                    if (info != null)
                    {
                        Trace.Trc("*** Customer card num : {0} *****", info.CardNum);
                    }
                    return new ErrorCustomerAddResult(AddCustomerResult.CustomerNotFound);
                }

                addCustomerInProgress = true;
                bool ok = true;
                bool balanceOnCard = false;
                bool dietaryAttributesChanged = false;

                // When a card was read, its number and balance-on-card flag replace the cardNum
                // argument.
                if (info != null)
                {
                    cardNum = info.CardNum;
                    balanceOnCard = info.BalanceOnCard;
                }

                byte[] suspendedData;
                int suspendedShopId;
                // The lookup also returns any transaction suspended for this card and the shop it
                // was suspended in. Both are used later to merge it in or write it back.
                DbCustomer customer = DB.GetCustomerByCardNum(cardNum, balanceOnCard, out suspendedData, out suspendedShopId);
                // Unless the static CardInfo.OverwriteDBBalanceOnCard is set, the database's
                // balance-on-card flag wins over the one read from the card.
                if (customer != null && !CardInfo.OverwriteDBBalanceOnCard)
                {
                    balanceOnCard = customer.BalanceOnCard;
                }

                if (suspendedData != null)
                {
                    Transaction suspendedTransaction = DBM.Suspensions.RetrieveTransaction(suspendedData);
                    // A suspended transaction is only usable when its training flag matches the
                    // current mode. Otherwise it is dropped here or the add is refused.
                    if (suspendedTransaction != null && suspendedTransaction.Training != Training)
                    {
                        // A training suspension seen outside training mode is cleared, and the add
                        // continues with a warning. A normal suspension seen in training mode
                        // aborts the add.
                        if (suspendedTransaction.Training && customer != null)
                        {
                            suspendedTransaction.SuspendedCardNum = customer.CardNum;
                            suspendedTransaction.SuspendedCardShopID = suspendedShopId;
                            result = this.Services.ResultManager.AddAdditionalMessage<TransCustomer>(result, MessageTypes.Warning, Trl.T("You cannot retrieve a transaction suspended in training mode\n if you are not in training mode\nTraining transaction suspended will be deleted"));
                            DBM.Suspensions.ClearSuspendedCustomer(suspendedTransaction, false);
                        }
                        else
                        {
                            return new ErrorCustomerAddResult(AddCustomerResult.CustomerNotFound, "You cannot retrieve a normal suspended transaction\n if you are in training mode\nCustomer cannot be added to the transaction").Merge(result);
                        }
                        // Clearing suspendedData stops the later merge and the write-back after
                        // failure for this discarded suspension.
                        suspendedData = null;
                    }
                }

                // An unknown card number may belong to an active operator, so that case gets its
                // own result code instead of "not found".
                if (customer == null)
                {
                    DbOperator foundOperator = DB.GetOperatorByCardNum(cardNum);
                    if (foundOperator != null && foundOperator.IsActive)
                    {
                        return new ErrorCustomerAddResult(AddCustomerResult.OperatorFound, Trl.T("Operator found instead of customer"), false);
                    }
                    // A plugin may supply a customer through the out parameter. A true return
                    // means the plugin handled the card and the add stops, with an empty
                    // errorMessage.
                    if (PM.CustomerNotFound(cardNum, info, out customer))
                    {
                        ok = false;
                    }
                }

                if (ok)
                {
                    if (customer == null)
                    {
                        errorMessage = Trl.T("Card '{0}' not found!", cardNum);
                        ok = false;
                    }
                    else if (balanceOnCard && Training)
                    {
                        errorMessage = Trl.T("Cards with balance on card are not allowed in training mode");
                        ok = false;
                    }
                    else
                    {
                        // A transaction with no bookkeeping date gets the current one, so the
                        // validity-date checks below compare against a real date.
                        if (transaction.BookkeepingDate == DateTime.MinValue)
                        {
                            transaction.BookkeepingDate = BookkeepingDate;
                        }

                        // Card data fills only IDs that are still 0 in the database record. It can
                        // narrow the validity window but never widen it. For example, a database
                        // window of day 1 to day 30 and a card window of day 5 to day 40 give day
                        // 5 to day 30.
                        if (info != null)
                        {
                            // Balances are copied from the card only when both the effective flag
                            // and the card itself say the balance lives on the card.
                            if (balanceOnCard && info.BalanceOnCard)
                            {
                                customer.PrepayBalanceCash = info.CashBalance;
                                customer.PrepayBalanceVoucher = info.VoucherBalance;
                                customer.PrepayBalanceBonus = info.BonusBalance;
                            }
                            if (customer.PrepayPricelevelID == 0)
                            {
                                customer.PrepayPricelevelID = info.PricelevelID;
                            }
                            if (customer.CreditPricelevelID == 0)
                            {
                                customer.CreditPricelevelID = info.PricelevelID;
                            }
                            if (customer.IdentificationPricelevelID == 0)
                            {
                                customer.IdentificationPricelevelID = info.PricelevelID;
                            }
                            if (customer.CompanyID == 0)
                            {
                                customer.CompanyID = info.CompanyID;
                            }
                            if (info.ValidFrom > customer.ValidFrom)
                            {
                                customer.ValidFrom = info.ValidFrom;
                            }
                            if (info.Expiration < customer.ValidTo)
                            {
                                customer.ValidTo = info.Expiration;
                            }
                        }
                        else if (customer.NoManualInput)
                        {
                            errorMessage = Trl.T("This customer can be selected only using a card:\nmanual input is not allowed.");
                            ok = false;
                        }
                        else if (customer.BalanceOnCard && customer.Type == DbCustomer.Types.Prepayment)
                        {
                            errorMessage = Trl.T("The balance of this customer is saved on his card:\nmanual input is not allowed.");
                            ok = false;
                        }

                        // Validity dates are checked against the transaction's bookkeeping date,
                        // not the current clock.
                        if (ok && customer.ValidFrom > transaction.BookkeepingDate)
                        {
                            errorMessage = Trl.T("Card '{0}'\nwill be valid starting from {1}!", customer.CardNum, customer.ValidFrom.ToString("d"));
                            ok = false;
                        }
                        if (ok && customer.ValidTo < transaction.BookkeepingDate)
                        {
                            // The additional card number is shown instead of the main number when
                            // one is set.
                            errorMessage = Trl.T("Card '{0}'\nis expired on {1}!", string.IsNullOrEmpty(customer.AdditionalCardNumber) ? customer.CardNum : customer.AdditionalCardNumber, customer.ValidTo.ToString("d"));
                            ok = false;
                        }
                        if (ok && !customer.IsValid)
                        {
                            errorMessage = Trl.T("Card '{0}' is locked!", string.IsNullOrEmpty(customer.AdditionalCardNumber) ? customer.CardNum : customer.AdditionalCardNumber);
                            ok = false;
                        }
                        // Wildcard (generic) customers of any prepayment type need the balance to
                        // come from a card, because there is no individual account to hold it.
                        if (ok && customer.IsWildcard)
                        {
                            if (customer.Type == DbCustomer.Types.Prepayment || customer.Type == DbCustomer.Types.PrepaymentAndCredit || customer.Type == DbCustomer.Types.CreditAndPrepayment)
                            {
                                if (info == null || !info.BalanceOnCard)
                                {
                                    errorMessage = Trl.T("A generic customer can be in prepayment mode\nonly with balance on a card!");
                                    ok = false;
                                }
                            }
                        }
                    }
                }

                if (ok)
                {
                    // Merging a suspended transaction is on by default. It is off on a till whose
                    // code matches the vending-machine constant.
                    bool mergeSuspended = true;
                    if (DBM.TillCode == DbAccessConstants.VendingMachineMagicNumber)
                    {
                        mergeSuspended = false;
                    }

                    // A card that has a background credit card authorization pending is refused,
                    // so two operations cannot touch the same customer at once.
                    if (CCM.BackgroundAuthorizationsContainCustomer(customer))
                    {
                        errorMessage = Trl.T("This card is used in a credit card background authorization.\nWait for completion and try again.");
                        ok = false;
                    }
                    else if (PM.BeforeCustomerAdded(customer, info, ref mergeSuspended) || DBM.Suspensions.discardCustomerIfLockOnSuspension(customer.ID, ref mergeSuspended))
                    {
                        ok = false;
                    }
                    else
                    {
                        TransCustomer currentCustomer = transaction.Customer;
                        // A transaction holds one customer. Re-reading the same card is allowed,
                        // but any other card is refused.
                        if (currentCustomer != null && currentCustomer.Data.CardNum != customer.CardNum)
                        {
                            errorMessage = Trl.T("A customer is already assigned to this transaction");
                            ok = false;
                        }
                        else
                        {
                            // The fifth argument is true only when there is no suspended
                            // transaction to bring in.
                            if (currentCustomer == null)
                            {
                                transaction.AddCustomer(this, customer, info, subsidyAndMacro, suspendedData == null, suspendedData);
                            }
                            else
                            {
                                // Re-reading the same card skips the subsidy and macro work and
                                // the suspended merge. It only refreshes the stored prepay balance
                                // when that balance has changed elsewhere.
                                subsidyAndMacro = false;
                                if (currentCustomer.CardType == DbCustomer.Types.Prepayment && currentCustomer.Data.PrepayBalance != customer.PrepayBalance)
                                {
                                    // The balance is refreshed when the existing customer was
                                    // entered by hand, or when both sides keep the balance on a
                                    // card whose last write succeeded or needed no write.
                                    if (currentCustomer.Info == null
                                        || (balanceOnCard && currentCustomer.Info.BalanceOnCard
                                            && (currentCustomer.Info.WriteCardResult == CardInfo.WriteResult.WriteOk
                                                || currentCustomer.Info.WriteCardResult == CardInfo.WriteResult.NoOperation)))
                                    {
                                        decimal previousBalance = currentCustomer.Data.PrepayBalance;
                                        currentCustomer.Data.PrepayBalanceCash = customer.PrepayBalanceCash;
                                        currentCustomer.Data.PrepayBalanceVoucher = customer.PrepayBalanceVoucher;
                                        currentCustomer.Data.PrepayBalanceBonus = customer.PrepayBalanceBonus;
                                        if (balanceOnCard && info != null && info.BalanceOnCard && currentCustomer.Info != null)
                                        {
                                            currentCustomer.Info.CashBalance = customer.PrepayBalanceCash;
                                            currentCustomer.Info.VoucherBalance = customer.PrepayBalanceVoucher;
                                            currentCustomer.Info.BonusBalance = customer.PrepayBalanceBonus;
                                        }
                                        UpdateDisplays(display => display.Customer(currentCustomer));
                                        // The warning reports old and new totals formatted with N.
                                        // For example, 10 becomes 12.50 when another till has
                                        // spent or topped up the card.
                                        result = this.Services.ResultManager.AddAdditionalMessage<TransCustomer>(result, MessageTypes.Warning, Trl.T("Warning: the balance of the card was changed from {0:N} to {1:N} somewhere else!", previousBalance, currentCustomer.Data.PrepayBalance));
                                    }
                                }
                            }

                            if (transaction.Customer != null)
                            {
                                // Country-specific prepayment rules can reject the customer after
                                // it has been attached. In that case the customer is removed again
                                // and the displays are cleared.
                                if (ok && transaction.Customer.CardType == DbCustomer.Types.Prepayment && PPM.UsePrepayCountrySpecialRules)
                                {
                                    bool notAllowed = false;
                                    if (transaction.Customer.BalanceOnCard)
                                    {
                                        if (info.EnableSpecialPrepayment == CardInfo.SpecialPrepaymentBehaviour.Deny)
                                        {
                                            errorMessage = Trl.T("This card reader cannot be used yet with the new special prepayment\nPlease contact support for further information!");
                                            notAllowed = true;
                                        }
                                        else if (info.EnableSpecialPrepayment == CardInfo.SpecialPrepaymentBehaviour.WildCardNotAccepted && transaction.Customer.Data.IsWildcard)
                                        {
                                            errorMessage = Trl.T("This card reader cannot be used yet with the new special prepayment if the card is a wildcard!");
                                            notAllowed = true;
                                        }
                                    }
                                    // This check applies whether or not the balance is on the
                                    // card. Any prepayment customer is rejected in a partial
                                    // reversal.
                                    if (transaction.DeleteType.IsPartialStorno())
                                    {
                                        errorMessage = Trl.T("For the prepayments rules,\nit's not possible to use a prepayment card into a partial reversal transaction!");
                                        notAllowed = true;
                                    }
                                    if (notAllowed)
                                    {
                                        ok = false;
                                        transaction.RemoveCustomer(this, true);
                                        UpdateDisplays(display => display.Clear());
                                    }
                                }
                            }

                            if (ok)
                            {
                                // The suspended transaction is merged only for a new
                                // subsidy-and-macro add with suspended data, and only when no
                                // earlier step turned merging off.
                                if (subsidyAndMacro && suspendedData != null && mergeSuspended)
                                {
                                    bool keepPricelevel = false;
                                    // The current pricelevel is kept through the merge only when
                                    // the till has a default pricelevel (not 0) and the
                                    // transaction already uses a different one.
                                    if (transaction.Pricelevel != null && DB.Till.DefaultPricelevelID != 0 && transaction.Pricelevel.ID != DB.Till.DefaultPricelevelID)
                                    {
                                        keepPricelevel = true;
                                    }
                                    // The merge returns a new transaction object. Assigning it to
                                    // the ref parameter hands it back to the caller.
                                    transaction = DBM.Suspensions.MergeTransactions(transaction, suspendedData, keepPricelevel);
                                    JM.JournalTime(this, Trl.TS("Customer resumed: {0}-{1}, type {2}", customer.CardNum, customer.Description, transaction.Customer.CardType));
                                    transaction.SuspendedCardNum = customer.CardNum;
                                    transaction.SuspendedCardShopID = suspendedShopId;
                                }
                                // A language value above 0 is taken as a language hash and
                                // switches the transaction's customer language.
                                if (customer.Language > 0)
                                {
                                    SetCustomerLanguage(Trl.HashToLanguageCode(customer.Language), transaction);
                                }
                                // Dietary attributes are set before promotions are calculated, and
                                // both happen before PostCustomerAdd. The promotions therefore see
                                // the customer and any merged items.
                                dietaryAttributesChanged = DB.InitializeCustomerDietaryAttributes(transaction, ref customer);
                                PRM.CalculatePromotions(transaction, false);
                                PRM.CheckPromotionsToRecalculate(transaction, false);
                                transaction.PostCustomerAdd(this, customer, subsidyAndMacro);
                            }
                        }
                    }
                }

                // This comparison comes after any merge. When the caller passed ref
                // CurrentTransaction, the field was updated along with the parameter, so it still
                // compares equal.
                bool isCurrentTransaction = CurrentTransaction == transaction;

                // On failure a read card is always ejected. If no customer was found, an empty
                // DbCustomer is used to build the TransCustomer passed to EjectCard.
                if (!ok && info != null)
                {
                    if (customer == null)
                    {
                        customer = new DbCustomer();
                    }
                    // This condition is false only when transaction and CurrentTransaction are
                    // both null. In that case the plain EjectCard() overload is used.
                    if ((isCurrentTransaction && transaction != null) || !isCurrentTransaction)
                    {
                        EjectCard(new TransCustomer(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, transaction, customer, info), false, true, true);
                    }
                    else
                    {
                        EjectCard();
                    }
                }

                // In total state, a transaction with a subsidy has its amounts rechecked, and the
                // item list is refreshed when CheckSubsidyAmounts returns true.
                if (ok && transaction != null && transaction.Subsidy != null && InTotalState && CheckSubsidyAmounts(CurrentTransaction))
                {
                    RefreshTransactionItems(false);
                }

                if (ok)
                {
                    if ((isCurrentTransaction && transaction != null) || !isCurrentTransaction)
                    {
                        if (transaction.Customer != null)
                        {
                            // A plugin can still veto after everything has been applied. The
                            // customer is then removed and the customer language reset to empty.
                            if (PM.AfterCustomerAdded(transaction.Customer))
                            {
                                if (transaction != null)
                                {
                                    transaction.RemoveCustomer(this, true);
                                }
                                SetCustomerLanguage("", transaction);
                                ok = false;
                            }
                            else
                            {
                                SupplementsManager.SetSuspendingAfterCustomerAdded(transaction?.Customer);
                            }
                            if (ok && transaction != null)
                            {
                                PPM.CheckCustomerVatPrepayValue(transaction.Customer);
                            }
                        }
                    }
                }

                // When the add fails and suspended data is still pending while the card service is
                // online, the data is written back under the card number and shop.
                if (!ok && suspendedData != null && DBM.Suspensions.CardOnline)
                {
                    DB.SuspendCustomerTransaction(cardNum, suspendedData, suspendedShopId);
                }

                if (ok)
                {
                    if ((isCurrentTransaction && transaction != null) || !isCurrentTransaction)
                    {
                        // A customer removed by a later step such as PostCustomerAdd is reported
                        // with its own code, not as a plain success.
                        if (transaction.Customer == null)
                        {
                            return new ErrorCustomerAddResult(AddCustomerResult.CustomerFoundButRemoved, errorMessage).Merge(result);
                        }
                    }
                    // Dietary changes trigger a window invalidation event, with 2 passed as its
                    // parameter.
                    if (dietaryAttributesChanged)
                    {
                        CoordinEvent(BLogicEvents.InvalidateWindows, 2, null);
                    }
                    return new SuccessCustomerAddResult(AddCustomerResult.Ok, transaction.Customer, null).Merge(result);
                }

                // Any failure that reaches this point also stops a running macro.
                AbortMacro = true;
                return new ErrorCustomerAddResult(AddCustomerResult.CustomerNotFound, errorMessage).Merge(result);
            }
            finally
            {
                addCustomerInProgress = false;
            }
        }

        [Obsolete("Use KeypadManager instead")]
        public KeypadCallback AlphaKeypadCallback
        {
            get { return this.Services.KeypadManager.AlphaKeypadCallback; }
            set { this.Services.KeypadManager.AlphaKeypadCallback = value; }
        }

        /// <summary>
        /// Calls the alpha keypad callback stored in KeypadManager directly and returns what it
        /// returns.
        /// </summary>
        [Obsolete("Use KeypadManager instead")]
        public bool AlphaKeypad(KeypadParameters param, out KeypadResult result)
        {
            return this.Services.KeypadManager.AlphaKeypadCallback(param, out result);
        }

        [Obsolete("Use KeypadManager instead")]
        public KeypadCallback NumericKeypadCallback
        {
            get { return this.Services.KeypadManager.NumericKeypadCallback; }
            set { this.Services.KeypadManager.NumericKeypadCallback = value; }
        }

        /// <summary>
        /// Calls the numeric keypad callback stored in KeypadManager directly and returns what it
        /// returns.
        /// </summary>
        [Obsolete("Use KeypadManager instead")]
        public bool NumericKeypad(KeypadParameters param, out KeypadResult result)
        {
            return this.Services.KeypadManager.NumericKeypadCallback(param, out result);
        }

        /// <summary>
        /// Uses an empty default and a 40-character limit.
        /// </summary>
        [Obsolete("Use InputString instead")]
        public bool StringInput(string message, out string str)
        {
            return StringInput(message, out str, "", 40);
        }

        [Obsolete("Use InputString instead")]
        public bool StringInput(string message, out string str, string defaultValue, int maxLen)
        {
            // InputString marks blank or whitespace-only entries as aborted, so they return false
            // here and leave str empty.
            InputResult<string> input = InputString(message, defaultValue, maxLen);
            str = string.Empty;
            if (!input.IsSuccessful || input.Aborted)
            {
                this.Services.ResultManager.Manage<object>(input);
            }
            else
            {
                str = input.ResultValue;
            }
            // str is set only when the input succeeded and was not aborted.
            return input.IsSuccessful && !input.Aborted;
        }

        [Obsolete("Use InputAmount instead")]
        public bool AmountInput(string message, out decimal amount)
        {
            // Uses no default value, normal (non-prepayment) amount entry, and no forced optional
            // decimals.
            return AmountInput(message, out amount, null, false, false);
        }

        [Obsolete("Use InputAmount instead")]
        public bool AmountInput(string message, out decimal amount, decimal? defaultValue)
        {
            return AmountInput(message, out amount, defaultValue, false);
        }

        [Obsolete("Use InputAmount instead")]
        public bool AmountInput(string message, out decimal amount, decimal? defaultValue, bool prepayment, bool forceOptionalDecimals = false)
        {
            // The object overload returns a boxed bool or a close-event object. Only a boxed true
            // counts as confirmed, so input closed by an event returns false.
            object input = AmountInput(message, out amount, defaultValue, prepayment, null, forceOptionalDecimals);
            return input is bool confirmed && confirmed;
        }

        /// <summary>
        /// If the input was ended by one of closeTypes and ResultManager returned an object, that
        /// object is returned and amount stays 0. Otherwise the success flag is returned boxed.
        /// </summary>
        [Obsolete("Use InputAmount instead")]
        public object AmountInput(string message, out decimal amount, decimal? defaultValue, bool prepayment, Type[] closeTypes, bool forceOptionalDecimals = false)
        {
            InputResult<decimal> input = InputAmount(message, defaultValue, prepayment, closeTypes, forceOptionalDecimals);
            amount = 0m;
            // Failures and aborts go to ResultManager so the operator sees the reason before the
            // caller gets false.
            if (input.IsSuccessful && !input.Aborted)
            {
                if (input.ResultObject != null)
                {
                    return input.ResultObject;
                }
                amount = input.ResultValue;
            }
            else
            {
                this.Services.ResultManager.Manage<object>(input);
            }
            return input.IsSuccessful && !input.Aborted;
        }

        /// <summary>
        /// On failure or abort the text is empty and both numerator and denominator are 0. Callers
        /// should check the return value before dividing.
        /// </summary>
        [Obsolete("Use InputFraction instead")]
        public bool FractionInput(string message, string defaultValue, out string fractionText, out int numerator, out int denominator)
        {
            InputResult<Fraction> input = InputFraction(message, defaultValue);
            fractionText = string.Empty;
            numerator = 0;
            denominator = 0;
            if (!input.IsSuccessful || input.Aborted)
            {
                this.Services.ResultManager.Manage<object>(input);
            }
            else
            {
                fractionText = input.ResultValue.TextValue;
                numerator = input.ResultValue.Numerator;
                denominator = input.ResultValue.Denominator;
            }
            return input.IsSuccessful && !input.Aborted;
        }

        public InputResult<string> InputString(string message)
        {
            return InputString(message, "", 40);
        }

        /// <summary>
        /// Whitespace-only input is normalised to empty, and empty is then flagged as aborted. For
        /// example, "   " becomes "" with Aborted true. A null ResultValue passes through both
        /// checks unchanged and is not flagged.
        /// </summary>
        public InputResult<string> InputString(string message, string defaultValue, int maxLenght)
        {
            InputParametersBase<string> parameters = new InputParametersBase<string>
            {
                Message = message,
                DefaultValue = defaultValue,
                MaxLength = maxLenght
            };
            InputResult<string> input = this.Services.InputManager.ReadAlphanumericString(parameters);
            if (input.ResultValue?.Trim() == string.Empty)
            {
                input.ResultValue = string.Empty;
            }
            if (input.ResultValue == string.Empty)
            {
                input.Aborted = true;
            }
            return input;
        }

        public InputResult<decimal> InputAmount(string message)
        {
            return this.Services.AmountManager.ReadAmount(message);
        }

        /// <summary>
        /// Passes null for the close types, so only normal confirmation or abort ends the input.
        /// </summary>
        public InputResult<decimal> InputAmount(string message, decimal? defaultValue, bool prepayment, bool forceOptionalDecimals = false)
        {
            return this.Services.AmountManager.ReadAmount(message, defaultValue, prepayment, null, forceOptionalDecimals);
        }

        /// <summary>
        /// The close-type array is copied into a list. A null array gives a null list, which means
        /// no close events.
        /// </summary>
        public InputResult<decimal> InputAmount(string message, decimal? defaultValue, bool prepayment, Type[] closeTypes, bool forceOptionalDecimals = false)
        {
            return this.Services.AmountManager.ReadAmount(new InputAmountParameters
            {
                Message = message,
                DefaultValue = defaultValue,
                Prepayment = prepayment,
                CloseEventObjectTypes = closeTypes?.ToList(),
                ForceOptionalDecimals = forceOptionalDecimals
            });
        }

        /// <summary>
        /// The fraction field is fixed at 10 characters and shows no amounts.
        /// </summary>
        public InputResult<Fraction> InputFraction(string message, string defaultValue)
        {
            InputFractionParameters parameters = new InputFractionParameters
            {
                Message = message,
                MaxLength = 10,
                ShowAmounts = false,
                DefaultValue = defaultValue
            };
            return this.Services.InputManager.ReadFraction(parameters);
        }

        /// <summary>
        /// Exposes the persistence manager from the service container and has no setter.
        /// </summary>
        public QUAVORIX.Persist.Base.Interfaces.IPersistenceManager PersistenceManager
        {
            get
            {
                return this.Services.PersistenceManager;
            }
        }
    }
}
