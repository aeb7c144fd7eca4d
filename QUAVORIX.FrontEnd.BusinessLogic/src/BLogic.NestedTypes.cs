/*
 * Declares the nested types that the partial BLogic class and its callers share. Most of the file
 * is the BLogicEvents codes. A BLogicEvent handler receives one of these codes with two untyped
 * parameters and can return a value. Several enums take their members' numbers from KeyData
 * constants, so their values follow KeyData's key and function codes. The remaining types are
 * result and status codes, a comparer and a sortable wrapper for transaction items, a filter that
 * clears customer fields in place, and two fixed amounts. One field, IsLicenseProductive, is
 * static and public, so every instance and any caller share it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Remoting.Messaging;


using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.FrontEnd.SharedClasses;

using QUAVORIX.Persist.Base.Interfaces;

using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;

using QUAVORIX.Serialization;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

using QUAVORIX.Update.Components;

using QUAVORIX.FrontEnd.Server;

using QUAVORIX.Translation;
using QUAVORIX.Messaging;
using QUAVORIX.DbUpdate.Shared;


using QUAVORIX.GraphicsHelper;
using System.ServiceProcess;
using QUAVORIX.SharedData;
using QUAVORIX.Core.DataClasses.SuggestedSale;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.Core.Configuration;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Static, so one value is shared by every BLogic instance in the process, and any code can
        /// change it; it starts as true.
        /// </summary>
        public static bool IsLicenseProductive = true;

        /// <summary>
        /// True while the till runs as a terminal server whose screens are drawn on a remote terminal.
        /// </summary>
        public bool IsInTerminalMode { get; set; }

        public delegate void SimpleMethodDelegate();

        private delegate void BooleanDelegate(bool value);

        public enum HeaderListTypes
        {
            Transactions,
            Tables
        }

        public enum CloseTransactionStatus
        {
            OK,
            Suspended,
            AbortedByPlugin,
            ConsistencyCheckFailed,
            CommitOperationFailed,
            Exception,
            CustomerCalculateBalanceOperationFailed
        }

        /// <summary>
        /// The numbers in the trailing comments are the implicit values that come from member
        /// order, so a member inserted anywhere but the end changes every number after it.
        /// </summary>
        public enum PrintTypeEnum
        {
            Unknown,                            // 0
            PrintBill,                          // 1
            PrintInvoiceWithoutTaxableAmount,   // 2
            RePrintTransactionBill,             // 3
            RePrintTransactionInvoice,           // 4
            PrintBillDeleteTransaction,         // 5
            PrintExpenseNote,                   // 6 
            PrintCreditNote                     // 7
        }

        /// <summary>
        /// Member values are implicit and follow declaration order from DataAvailable = 0, so
        /// inserting or removing a member renumbers every member after it; removing the obsolete
        /// members would shift all later values as well.
        /// </summary>
        public enum BLogicEvents
        {
            DataAvailable,
            ChangeKeyboardLayer,
            OpenPopupLayer,
            CloseAllForms,
            CloseAllPopupLayers,
            CloseCurrentPopupLayer,
            CloseTableForm,
            SaveMousePosition,
            RefreshWindows,
            DisableStandardForms,
            RefreshStatusbar,
            [Obsolete]
            _Obsolete_ShowKeyBuffer,
            RefreshTransactionItems,
            EnableScale,
            DisableScale,
            EjectCard,
            WriteCard,
            EnableNoteAcceptors,
            DisableNoteAcceptors,
            StackNote,
            EjectNote,
            GetAvailableDrinkDispensers,
            EnableDrinkDispensers,
            SendDrinkDispenserCredit,
            Login,
            Logout,
            GetWaiterKey,
            DiscardingOldTransaction,
            NewTransactionInitialized,
            CloseApp,
            CloseAppWhenIdle,
            Shutdown,
            Reboot,
            SelectPrinter,
            IsPrinterSelected,
            IsFiscalPrinterPresent,
            IsSlipPrinterPresent,
            IsPrinterPresent,
            IsTicketPrinterPresent,
            IsScalePresent,
            IsScaleTareBarcodeSet,
            SetPrintButtonsByKey,
            PrintJobOnPrinter,
            PrintFiscalJobOnPrinter,
            PrintBill,
            PrintBillSyncronous,
            PreviewBill,
            PrintInvoiceReceipt,
            PrintFiscalBill,
            PrintTicket,
            CloseFiscalPrinter,
            PrintJournal,
            PrintEJByDate,
            PrintEJByNumber,
            PrintFiscalReportByDate,
            PrintFiscalReportByNumber,
            GetAvailableDrawers,
            OpenDrawer,
            IsDrawerOpen,
            EditReportParameters,
            PromptDate,
            GetEFTTerminals,
            EFTTerminalPresent,
            EftTerminalLogin,
            EftTerminalLogout,
            EftTerminalEndOfDay,
            EftTerminalInit,
            EFTAuthorization,
            VoidEFTAuthorization,
            CommitEFTAuthorization,
            IsInputFormOpen,
            EnterDrawerContents,
            SafeDoEvents,
            SuspendedTablesChanged,
            GiveCashChange,
            RemoveWaiterKey,
            ReinsertWaiterKey,
            [Obsolete("Remove, kept as placeholder")]
            DummyOK,
            [Obsolete]
            RefreshSplitTransactionItems,
            RefreshMultiSplitTransaction,
            TestScaleDllCrc,
            EnableRestrictedLogoForm,
            LogConfiguration,
            GetIniFileName,
            RegisterExtraControl,
            UnregisterExtraControl,
            RegisterInformationReceiver,
            UnregisterInformationReceiver,
            InvalidateWindows,
            InvokeMethod,
            NoteAcceptorPresent,
            CoinDispenserPresent,
            PrinterNearPaperEnd,
            PrinterIsReady,
            ChangeOperatorLanguage,
            ForceClosing,
            GetAutoUpdateComponent,
            AutoUpdateDownloadComplete,
            ClearPopupCache,
            IsEFTCashbackSupported,
            GetDisplayedLayerNumber,
            CustomerAdded,
            ArticleSold,
            MenuSold,
            PaymentAdded,
            FiscalPrinterReturnTransactionsDigits,
            FiscalPrinterManageNotCollectedPayHigherTotal,
            FiscalPrinterManageFiscalInvoices, //manages fiscal invoices (when they're used, otherwise replaced by FiscalPrinterReturnTransactionsDigits)
            FiscalPrinterManageFiscalInvoicesDirect, //manages fiscal invoices (even when ui parameters M361(25) Digits of numbering system for valid receipts, 
            //M362(25) Digits of numbering system for credit notes and void M343(24) Digits of numbering system for invoices) are not set
            AbortEFTAuthorization,
            RollbackEFTAuthorization,
            RepaintTablesScreen,
            EnableWLAN,
            DisableWLAN,
            DistributionSetNeeded,
            SuspendedTablesSynchronizationEnd, //use individual events if the table is suspending (sync with server) and when is done
            GetLogoForm,
            IsPopupLayerOpen,
            DownloadDistributionSetsAsync,
            DownloadDistributionSetsSync,
            StorePrinterBitmaps,
            UpdateInfoReceivers,
            SetFiscalInvoiceNumber,
            RefreshSplitDivideInfo,
            RegisterOperatorDisplay,
            UnregisterOperatorDisplay,
            DisableCardReaders,
            EnableCardReaders,
            MakeKeyBlink,
            TicketPrinterStatus,
            StoreTransactionInSwedishFiscalUnit,
            GetMerchantAndUnitCodeSwedishFiscalUnit,
            ItemSelectionStateChanged,
            CheckCustomerAge,
            InitializeOperatorDrawerCounter,
            BarcodeReaderCommand,
            RefreshGenericListBox,
            SearchCustomerByFiscalInfo,
            SendPagerMessage,
            IsPagerDevicePresent,
            InvokeRequired,
            PrintFiscalDepositOrWithdrawCash,
            InternalOperation,
            InvokeMethodAsync,
            ChangeAbcOnArea,
            ResetAbcAreas,
            SetCurrentHall,
            EFTExecuteCommand,
            GetLogConfiguration,
            PrintJobOnSlipPrinter,
            RefreshAbcAreas,
            RefreshKeyboardKeys,
            RefreshP2PInfos,
            CertificationInfo,
            ScaleResetTare,
            ChangeOperator,
            MinimizeApplication,
            ApplicationIsMinimized,
            IsPrinterEnabled,
            FiscalPrinterManagesFunction,
            FiscalPrinterManagesDeleteMode,
            WorkingMode,
            QRCodeSetup,
            DeviceReadCheque,
            DeviceExecuteCommand,
            DeviceExecuteBroadcastCommand,
            CheckDevicesHealth,
            DownloadDistributionGroupAsync,
            DownloadDistributionGroupSync,
            EnableStandardForms,
            AreStandardFormsEnabled,
            SetApplicationCanBeUsed,
            StoreSharedPrinterBitmaps,
            ReplaceIniFileConnection,
            InvalidateAbcAreas,
            // Names the till program and its plug-ins send or switch on.
            AddArticleDone,
            AfterKeyPaint,
            AnimationCancelled,
            AnimationCompleted,
            ArticleRetrieved,
            AskToRebootForNewPackage,
            BarcodeChangeEvent,
            BarcodeReader,
            BeginTransactionBatch,
            BlinkStart,
            CREATEOPERATORDISPLAY,
            CS_Reload,
            CanCustomerSavePrintData,
            CloseAllMOT,
            CustomerAdd,
            DESTROYOPERATORDISPLAY,
            DefaultAbcAppliedToAllAreas,
            DiagClosed,
            DisableCheckCards,
            DisplayTransactionInEditionResumed,
            DisplayTransactionInEditionStopped,
            DownloadDistributionSets,
            EnableTillLayer,
            EvalBillingOpIdentEnd,
            EvalBillingOpIdentStart,
            INFOPANELREFRESH,
            InitNewLayer,
            InvalidConfiguration,
            InvalidateKeys,
            IsInvokeRequired,
            IsPrinterOutOfPaper,
            Item,
            JournalCustomFormatNeeded,
            ManageBarcodeReader,
            MasterOperatorChanged,
            MenuRetrieved,
            NotRuntimeUpdateDone,
            OnAfterPrintTransaction,
            OnBeforeTransaction,
            OnCashPaymentInserted,
            OnExecuteUIAction,
            OnExit,
            OnResetOriginalOperator,
            OperationForUserManagement,
            OperatorLogoutByDashBoard,
            OrderAndDeliveryChanged,
            PaymentRetrieved,
            PluginSubsidiesRefreshCounters,
            PopUpCancel,
            PopUpOk,
            PosTerminatedUnexpectedly,
            PrintBillAsync,
            PrintFiscal,
            PrintFiscalReceipt,
            PrintStateChanged,
            ProgramLoaded,
            REGISTERINFORECEIVER,
            RP_ShowPrinterPreview,
            ReEnableCheckCards,
            RefreshListBoxRequested,
            RefreshSplitWindows,
            RefreshTableLayout,
            RefreshTableList,
            RefreshTransaction,
            ReportItemsChanged,
            SHOW_POPUP_LAYER,
            SelectBarcodeScanner,
            SendInformationToUI,
            SendLineDisplayInfo,
            SetPosInfoPanelChanging,
            SetupDone,
            ShowTransactionItem,
            StopApp,
            TerminateProgramByDashboard,
            Timer,
            TransactionVisualize,
            UIRunScript,
            UNREGISTERINFORECEIVER,
            UpdateScalePriceAndTare,
            // Names the till program uses for events raised above under another name; each
            // stands for the same value so the program's handlers receive them.
            ReadConfiguration = DataAvailable,
            HasFiscalPrinter = IsFiscalPrinterPresent,
            HasPrinter = IsPrinterPresent,
            HasScale = IsScalePresent,
            HasSlipPrinter = IsSlipPrinterPresent,
            HasTicketPrinter = IsTicketPrinterPresent,
            HasPagerDevice = IsPagerDevicePresent,
            IsScaleBarcodeTareSet = IsScaleTareBarcodeSet,
            RefreshStatusBar = RefreshStatusbar,
            ClosePopupLayer = CloseCurrentPopupLayer,
            CloseAllPopups = CloseAllPopupLayers,
            CloseTableScreen = CloseTableForm,
            OperatorLogin = Login,
            OperatorLogout = Logout,
            PrintJob = PrintJobOnPrinter,
            PrintJobFiscal = PrintFiscalJobOnPrinter,
            PrinterPreview = PreviewBill,
            EFTSale = EFTAuthorization,
            EFTCancel = VoidEFTAuthorization,
            EFTCommit = CommitEFTAuthorization,
            EFTRollback = RollbackEFTAuthorization,
            EFTAbortTransaction = AbortEFTAuthorization,
            EFTEODClosure = EftTerminalEndOfDay,
            EFTInit = EftTerminalInit,
            EFTLoginToTerminal = EftTerminalLogin,
            EFTLogoutFromTerminal = EftTerminalLogout,
            EFTGetTerminalsList = GetEFTTerminals,
            EFTSupportsCashback = IsEFTCashbackSupported,
            FiscalMemoryPrintByDate = PrintEJByDate,
            FiscalMemoryPrintByClosureNumber = PrintEJByNumber,
            FiscalReportPrintByDate = PrintFiscalReportByDate,
            FiscalReportPrintByClosureNumber = PrintFiscalReportByNumber,
            FiscalMemoryEOD = CloseFiscalPrinter,
            FiscalDepositOrWithdrawCash = PrintFiscalDepositOrWithdrawCash,
            GetNumDrawers = GetAvailableDrawers,
            GetDrinkDispensersStatus = GetAvailableDrinkDispensers,
            SendDrinkDispensers = SendDrinkDispenserCredit,
            EnableNoteAcceptor = EnableNoteAcceptors,
            CanAcceptNotes = NoteAcceptorPresent,
            CanReturnCoins = CoinDispenserPresent,
            GetPrinterReturnTransactionsDigits = FiscalPrinterReturnTransactionsDigits,
            CanManageNotCollectedTotalAmount = FiscalPrinterManageNotCollectedPayHigherTotal,
            CanManageFiscalInvoices = FiscalPrinterManageFiscalInvoices,
            CanManageDirectInvoicePrinting = FiscalPrinterManageFiscalInvoicesDirect,
            SetInvoiceNumber = SetFiscalInvoiceNumber,
            SwedishFiscalUnitWriteTransaction = StoreTransactionInSwedishFiscalUnit,
            SwedishFiscalUnitGetMerchantAndUnitCode = GetMerchantAndUnitCodeSwedishFiscalUnit,
            GetNumericInputViaDatePrompt = PromptDate,
            GetReportParameters = EditReportParameters,
            SetDrawerContents = EnterDrawerContents,
            GiveCashbackInChangeOnDrawer = GiveCashChange,
            GetLayer = GetDisplayedLayerNumber,
            SetLayer = ChangeKeyboardLayer,
            GetMousePosition = SaveMousePosition,
            RefreshP2PInfo = RefreshP2PInfos,
            NewTransaction = NewTransactionInitialized,
            Invoke = InvokeMethod,
            InvokeAsync = InvokeMethodAsync,
            DoInterfaceEvents = SafeDoEvents,
            IsAKeypadFormVisible = IsInputFormOpen,
            UnRegisterOperatorDisplay = UnregisterOperatorDisplay,
            SendBarcodeCommand = BarcodeReaderCommand,
            WorkingModeEvent = WorkingMode,
            CheckScaleDll = TestScaleDllCrc,
            GetAppUpdater = GetAutoUpdateComponent,
            NotifyDownLoadCompleteEvent = AutoUpdateDownloadComplete,
            SetCurrentHallDone = SetCurrentHall,
            ReverseAbcOnAllAreas = ResetAbcAreas,
            SelectedTransItemChanged = ItemSelectionStateChanged,
            PressChangeOperator = ChangeOperator,
            ShowNF525InformationForm = CertificationInfo,
            OpenCustomerFiscalInfoSearchForm = SearchCustomerByFiscalInfo,
            PagerPrintNotification = SendPagerMessage,
            ForceTableScreenRepaint = RepaintTablesScreen,
            GetCurrentWaiterKey = GetWaiterKey,
            IsPrinterReady = PrinterIsReady,
            GetStatusTicketPrinter = TicketPrinterStatus,
            RestrictedModeForLoggedOffApp = EnableRestrictedLogoForm,
            TerminateProgram = CloseApp,
            RebootComputer = Shutdown,
            RestartTerminal = Reboot,
            Refresh = RefreshWindows,
            ScreenRepaintDone = RefreshTransactionItems,
            BeginReport = InternalOperation,
        };

        /// <summary>
        /// Short names of the till keys a plug-in intercepts, as the restaurant plug-in (037) names
        /// them: each is the key code of KeyData that its handler reads. PRC and LOGIN have no
        /// number recorded: they are free values (3733, 3734) that no key of the till carries.
        /// </summary>
        public enum PosFunctionCode
        {
            /// <summary>
            /// Enum members can only be set from constants, so each KeyData member used here must
            /// be a const.
            /// </summary>
            ART = KeyData.KeyArticle,
            PRC = 3733,
            GST = KeyData.KeyGuestsNum,
            RIT = KeyData.KeyRemoveItemType,
            TOT = KeyData.KeyTotal,
            CRS = KeyData.KeyCallCourse,
            CHG = KeyData.KeyToggleCurrentCourse,
            FUP = KeyData.KeyFunction,
            LOGIN = 3734,
            SusTra = KeyData.KeySuspendedTransactionsByTable
        }

        /// <summary>
        /// Parameters of the function key (PosFunctionCode.FUP) a plug-in intercepts: the till's
        /// primary and secondary closing, and the sales-area transaction rules, which have no
        /// number recorded (a free value, 3728, that no function of the till carries).
        /// </summary>
        public enum FunctionKey5Params
        {
            TIL = KeyData.FuncPrimaryClosing,
            CSC = KeyData.FuncSecondaryClosing,
            SalesAreaTransactionRules = 3728
        }

        /// <summary>
        /// Checks of the sales-area transaction rules key (its secondary parameter).
        /// </summary>
        public enum VerifyType
        {
            /// <summary>
            /// Only the value 1 has a name; any other parameter value matches no member.
            /// </summary>
            forceComment = 1
        }

        /// <summary>
        /// Function numbers logged for functions a plug-in runs itself: changing the operator and
        /// merging permissions is the merge-permissions function.
        /// </summary>
        public enum Functions
        {
            ChangeOperatorAndMergePermissions = KeyData.FuncMergeOperatorPermissions
        }

        /// <summary>
        /// Function codes of the customer keys that plug-ins handle: the customer key, and the company
        /// (842) and cost center (843) selection keys.
        /// </summary>
        public enum FunctionCodes
        {
            AddSingleCustomer = KeyData.KeyCustomer,
            CompanySelection = 842,
            CostCenterSelection = 843
        }

        /// <summary>
        /// Function codes of the keys a linked-items popup layer reacts to (the key codes of KeyData).
        /// </summary>
        public enum KeyCodes
        {
            NumericRight = KeyData.KeyChar,
            SelectArticle = KeyData.KeyArticle,
            DeleteLastChar = KeyData.KeyBackSpace,
            NumericLeft = KeyData.KeyQuantity,
            CommentsKeypad = KeyData.KeyArticleComment,
            OpenPopupLayer = KeyData.KeyPopupLayer,
            CloseAfterThisKey = KeyData.KeyCloseLayer,
            CloseAfterNextKey = KeyData.KeyCloseAllPopupLayers,
            Barcode = KeyData.KeyBarcode,
            AddCommentComposed = KeyData.KeyTransComment
        }

        /// <summary>
        /// Function parameters of the "Choose table by number" key (KeyData.KeyTableByNumber); the
        /// operation values lie above the plain table choices.
        /// </summary>
        public enum FunctionParameter
        {
            KEY_CHANGE_TABLE = 1,
            KEY_OPEN_TABLE = 2,
            KEY_TABLE_CHANGE_ANY_HALL = 3,
            KEY_TABLE_OPEN_ANY_HALL = 4,
            KEY_TABLE_OPERATIONS = 5,
            KEY_TABLE_DIRECT_OPERATIONS = 6
        }

        /// <summary>
        /// Key function codes switched on as constants.
        /// </summary>
        public static class FunctionIDs
        {
            /// <summary>
            /// A const rather than a static field, so it can be used as a case label.
            /// </summary>
            public const int EnableDisableKeysMode = KeyData.KeyEnableDisableKeys;
        }

        public enum AddCustomerResult
        {
            Ok,
            CustomerNotFound,
            OperatorFound,
            CustomerFoundButRemoved,
        }
        public enum DrawerCountType
        {
            Initial,
            Final,
            PrintOnly,
            PrintOnlyAndCheck
        }

        public enum CallingDrawerCount
        {
            ByLogin,
            ByClosing,
            ByFunction,
            BackGround
        }

        /// <summary>
        /// Values follow declaration order from NextTransaction = 0, so NextKey is 1, NextLogout 2,
        /// None 3, DuringSession 4 and OnlyMergePermissions 7.
        /// </summary>
        public enum ResetPermissionTypes
        {
            NextTransaction,
            NextKey,
            NextLogout,
            // Kept by the restaurant plug-in (037), which resets the permissions it granted
            // itself; BLogic resets none of these.
            None,
            DuringSession,
            AllPermissionsOnBasePermissions,
            AllPermissionsOnClosedShift,
            OnlyMergePermissions
        };

        /// <summary>
        /// Values are set explicitly to 1 and 3, so 0 and 2 match no member.
        /// </summary>
        public enum ResetPromoActions
        {
            ReadOnly = 1,
            RemovePromotionsMarkers = 3
        }

        public enum ReprintTransDocType
        {
            Bill,
            Receipt,
            Invoice,
            /// <summary>
            /// Ticket has the same value as Bill (0), so a ticket reprint takes every path a bill
            /// reprint takes, and the two cannot be told apart once assigned.
            /// </summary>
            Ticket = Bill
        };

        public enum GetOperatorLoginResult
        {
            OperationCanceled,
            ManualLogin,
            WaiterKeyLogin,
            WaiterKeyRemoved
        }

        /// <summary>
        /// The object return value lets a handler hand a result back to the code that raised the
        /// event; param and param2 carry whatever that event needs.
        /// </summary>
        public delegate object BLogicEvent(BLogicEvents e, object param, object param2);

        public enum RefreshSplitTransactionLists
        {
            Left,
            Right
        }

        /// <summary>
        /// Offers the three usual constructors, so it can be thrown with no message, with a
        /// message, or with a message wrapping the exception that caused it.
        /// </summary>
        public class BusinessLogicException : Exception
        {
            public BusinessLogicException() { }
            public BusinessLogicException(string message) : base(message) { }
            public BusinessLogicException(string message, Exception inner) : base(message, inner) { }
        }

        public delegate void AbortTransactionDelegate(string errorMessage);

        private delegate IPrinterManager01 PrinterManagerCreateDelegate(BLogic BL, DbSystemParameters.CountryCodes cc);
        private delegate void MergeTransactionDelegate(string transactionData, bool keepSuspendedPricelevel);

        /// <summary>
        /// Sorts suspended items by creation time, oldest first, and by operator ID when the times
        /// are equal.
        /// </summary>
        private class SuspensionInfoComparer : IComparer<TransItem>
        {
            public int Compare(TransItem x, TransItem y)
            {
                // Math.Sign reduces the time difference to -1, 0 or 1: x created at 10:00:01 and y
                // at 10:00:00 gives 1; only identical timestamps give 0.
                int result = System.Math.Sign((x.CreationTimestamp - y.CreationTimestamp).TotalSeconds);

                if (result == 0)
                    result = x.OperatorID - y.OperatorID;

                return result;
            }
        }

        /// <summary>
        /// One operator's explicit grant or denial of one function, identified by operator ID and
        /// function code.
        /// </summary>
        private struct PermissionOverride
        {
            public int OperatorID;
            public string FunctionCode;
            public bool Permitted;
        };

        private enum OverrideResult
        {
            Permitted,
            Negated,
            NotSet
        }

        // attribute to control how to select the set of items that are suspended together when more than
        // the pre-selected is available for suspension
        private enum ItemsSetSelectLogics
        {
            NotAvailable = -1,
            SubItems = 0,
            DependantItems = 1
        }

        public enum MacroState
        {
            NotRunning,
            RunningAndCannotBeInterrupted,
            RunningAndCanBeInterrupted
        }

        // Status for Show Article Price on Chosen
        internal enum ShowArticlePriceStatus
        {
            None,
            ToShow,
            Shown
        }

        /// <summary>
        /// Pairs the transaction's XML text with the header of its journal entry, so both can be
        /// passed around as one object.
        /// </summary>
        private class transactionToJournalInfo
        {
            internal string XmlTransaction { get; set; }
            internal string JrnEntryHeader { get; set; }
        }

        private enum TableOwnershipAcceptResult
        {
            repeat = 0/*false canRetry=true*/,
            accepted = 1/*true*/,
            refused = 2/*false canRetry=false*/
        }

        private enum LogItemOperationType
        {
            DeleteItem,
            VoidItem,
            ResumeVoidItem,
            OfferItem,
            ResumeOfferItem,
            DiscardItem,
            ResumeDiscardItem
        }

        private enum ShowIndicatorsStates
        {
            Default,
            ForceShow,
            ForceHide
        }

        /// <summary>
        /// Wraps a sub item so that lists of them sort into a fixed order: by item type first, then
        /// by the ID of the item's data.
        /// </summary>
        private class JoinCheckSubitem : IComparable<JoinCheckSubitem>
        {
            public readonly int CheckItemID;
            public readonly TransItem CheckTransItem;

            public JoinCheckSubitem(TransItem item)
            {
                // Only articles and article comments have a data ID to compare; any other item
                // type throws ArgumentException, so callers must filter items before wrapping
                // them.
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    CheckItemID = ((TransArticle)item).Data.ID;
                }
                else if (item.ItemType == TransItem.ItemTypes.TransArticleComment)
                {
                    CheckItemID = ((TransArticleComment)item).Data.ID;
                }
                else
                {
                    throw new ArgumentException("Invalid TransItem type for sub items comparison");
                }

                CheckTransItem = item;
            }

            public int CompareTo(JoinCheckSubitem other)
            {
                // Items of different types compare by their enum values alone, before IDs are
                // read; other must not be null, because its item is read directly.
                if (other.CheckTransItem.ItemType != CheckTransItem.ItemType)
                    return (int)CheckTransItem.ItemType - (int)other.CheckTransItem.ItemType;
                // Items of the same type compare by data ID: article 5 against article 7 gives -2,
                // so 5 sorts first.
                return CheckItemID - other.CheckItemID;
            }
        }

        public interface IProcessCustomerInfoKeyFilter
        {
            void Filter(DbCustomer customer, int filterMode);
        }

        /// <summary>
        /// Changes the customer object it is given instead of returning a new one, so the caller's
        /// own instance loses the cleared fields.
        /// </summary>
        public class ProcessCustomerInfoKeyFilter : IProcessCustomerInfoKeyFilter
        {
            protected enum ProcessCustomerInfoKeyFilterEnum
            {
                None = 0,
                PointsBalance = 1
            };

            public void Filter(DbCustomer customer, int filterMode)
            {
                // A null customer is skipped without error, whatever the mode.
                if (customer == null)
                    return;

                // Only mode 1 (PointsBalance) filters; mode 0 or any other number leaves every
                // field as it was.
                if (filterMode == (int)ProcessCustomerInfoKeyFilterEnum.PointsBalance)
                {
                    // Clears the name, the tax identifiers, the address and the contact details;
                    // every field not set here keeps its value.
                    customer.Title = customer.Description = null;
                    customer.VatNumber = customer.PIN = customer.FiscalCode = null;
                    customer.C_o = customer.City = customer.Country = customer.State = customer.Street = customer.ZipCode = null;
                    customer.Fax = customer.Phone = customer.Url = customer.Email = null;
                }
            }
        }
        /// <summary>
        /// Private, so only BLogic's own code reads this amount; static readonly gives one shared
        /// value, fixed when the type is initialised.
        /// </summary>
        private static readonly decimal FiscalMonitoringItLimitAmt = 3600M;
        /// <summary>
        /// Public, unlike the amount above, so code outside BLogic can read it as well.
        /// </summary>
        public static readonly decimal FiscalMonitoringPtAddressLimitAmt = 1000M;
    }
}
