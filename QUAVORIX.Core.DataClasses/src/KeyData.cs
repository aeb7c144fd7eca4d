/*
 * Carries the data behind one key press or button (what it does, its parameters, article code,
 * characters, access level and the object that raised it) and holds the catalogue of integer codes
 * and mode enums that give those numbers meaning. Codes come in two families told apart only by
 * name prefix, "Key" and "Func", and the same number may appear in both. GetKeyDescription and
 * GetFunctionDescription turn a number back into its constant's name by scanning the class's
 * public static fields with reflection. Equality and hashing look only at the three integer code
 * fields.
 */
using System;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Two instances are equal when FunctionCode, FunctionParameter and SecondaryFunctionParameter
    /// match, whatever their article code, characters, sender or text.
    /// </summary>
    public class KeyData : IEquatable<KeyData>
    {
        /// <summary>
        /// Only FunctionCode, FunctionParameter and SecondaryFunctionParameter feed Equals and
        /// GetHashCode; changing any of them while the instance is held in a hash-based collection
        /// changes its hash.
        /// </summary>
        public int FunctionCode;
        public int FunctionParameter;
        public int SecondaryFunctionParameter;
        public long KeyItemID;
        public string ArticleCode;
        public string Chars;
        public int AccessLevel;
        public bool AllowCloseLayer { get; set; }
        /// <summary>
        /// A null Sender makes IsFakeButton true; no constructor here sets it, so a freshly built
        /// instance counts as fake until Sender is assigned.
        /// </summary>
        public object Sender;
        public int KeyPlaceholderID;

        // ======== Key codes ========
        public const int KeyNotUsed         = 0;
        /// <summary>
        /// Key codes are not listed in numeric order, so before adding one, check that its value is
        /// not already used by another "Key" constant, because the reverse lookup returns whichever
        /// matching name reflection gives first.
        /// </summary>
        public const int KeyChar            = 1;
        public const int KeyArticle         = 2;
        public const int KeyEnter           = 4;
        public const int KeyBackSpace       = 5;
        public const int KeyCancel          = 6;
        public const int KeyFunction        = 7;
        public const int KeyPrice           = 8;
        /// <summary>
        /// Sits with the price keys but takes value 40, which lies among the higher codes.
        /// </summary>
        public const int KeyResumeOldPrice  = 40;
        public const int KeyQuantity        = 9;
        public const int KeyShowPrice       = 11;
        public const int KeyDelete          = 12;
        public const int KeyPlaceholder     = 20;
        public const int KeyNegativeArticle = 22;
        public const int KeyNegativeProcedure = 23;
        public const int KeyShowSuspensionInfo = 25;

        public const int KeyVoidArticle   = 109;
        public const int KeyDeleteOnlyLast = 110; // remove last item that was sold
        public const int KeyVoidOnlyLast   = 111; // storno last transaction

        public const int KeyVoidAll   = 128; // storno all

        public const int KeyOfferArticle  = 112;
        public const int KeyOfferTransaction  = 114;

        public const int KeyDiscardArticle = 115;
        public const int KeyDiscardTransaction = 116;
        public const int KeyOfferLastArticle  = 117;
        public const int KeyDiscardLastArticle = 118;

        public const int KeyTotal           = 13;
        public const int KeySubTotal        = 14;
        public const int KeySplit           = 18;
        public const int KeyDivideInto      = 19;
        public const int KeyMultiSplit      = 45;
        public const int KeyCardNumber      = 15;
        public const int KeyFindCustomer    = 24;
        public const int KeyCurrency        = 16;
        public const int KeyVoucher         = 17;

        public const int KeyLayer               = 21;
        public const int KeyPreviousLayer       = 28;
        public const int KeyCustomer            = 26;
        public const int KeySuspendCustomer     = 27;
        public const int KeyArticleComment      = 29;
        public const int KeyPopupLayer          = 30;
        public const int KeyCloseLayer          = 31;
        public const int KeyCloseAllPopupLayers = 32;
        public const int KeyBarcode             = 36;
        public const int KeyBarcodeTrigger      = 44;
        public const int KeyIncrementQuantity   = 37;
        public const int KeyDecrementQuantity   = 38;
        public const int KeySwapSubsidyFlag     = 42;
        public const int KeyTransComment        = 41;
        public const int KeyTransCausal         = 33;
        public const int KeyCustomerInfo        = 43;
        public const int KeyChangeVat = 46;
        /// <summary>
        /// The Trl_T attribute sits only on the three primary members; the alias names below share
        /// their values but carry no attribute of their own.
        /// </summary>
        public enum ChangeVatMode {
            [Trl_T("Change for current transaction")]
            CurrentTransaction = 1,
            [Trl_T("Change for following items")]
            FollowingItems = 2,
            /// <summary>
            /// SelectedItem is 3 here but 2 in ChangeVatWithRecalcMode, and FollowingItems is
            /// swapped the same way, so values must not be cast between the two enums.
            /// </summary>
            [Trl_T("Change for selected item")]
            SelectedItem = 3,
            /// <summary>
            /// Aliases add no new values: Global is 1, NewArticle is 2 and Item is 3, so code that
            /// turns a value into a name may get either the primary name or the alias.
            /// </summary>
            Global = CurrentTransaction,
            Item = SelectedItem,
            NewArticle = FollowingItems
        }
        public const int KeyTaxExemption = 53;

        public const int KeyFindArticle = 47;

        public const int KeyShowArticleNotes = 48;

        // Prepayment Management
        public const int KeyPrepaymentToCredit = 49;
        public const int KeyChangeVATwithRecalc        = 50;
        public enum ChangeVatWithRecalcMode
        {
            [Trl_T("Recalc for current transaction")]
            CurrentTransaction = 1,
            [Trl_T("Recalc for selected article")]
            SelectedItem = 2,
            [Trl_T("Recalc for following articles")]
            FollowingItems = 3,
            /// <summary>
            /// Behaves like CurrentTransaction except that articles without VAT are left out of the
            /// recalculation.
            /// </summary>
            [Trl_T("Recalc for current transaction except for articles without VAT")]
            CurrentTransactionExceptArticlesWithNoVat = 4,
            /// <summary>
            /// Each alias repeats one primary value, e.g. JustChosenIsReCalced equals SelectedItem,
            /// which is 2.
            /// </summary>
            GlobalAndChosenAreRecalced = CurrentTransaction,
            JustChosenIsReCalced = SelectedItem,
            ReCalcOnFutureArticles = FollowingItems,
            GlobalAndChosenWithRecalcExceptWithoutVat = CurrentTransactionExceptArticlesWithNoVat
        }
        /// <summary>How a list key shows its list: Hide, Show, or ShowHide to toggle it.</summary>
        public enum ShowListMode
        {
            Hide = 0,
            Show = 1,
            ShowHide = 2
        }
        /// <summary>
        /// Values 0 to 7 are distinct; the last three names are aliases, e.g. OnlyCashBalance and
        /// WithoutVoucher are both 0 and Credit and OnCredit are both 2.
        /// </summary>
        public enum ResetPrepaymentMode
        {
            WithoutVoucher = 0,
            WithVoucher = 1,
            OnCredit = 2,
            Full = 3,
            Total = 4,
            BonusOnly = 5,
            OnlyVoucherBalance = 6,
            CashOrRecharges = 7,
            OnlyCashBalance = WithoutVoucher,
            AllBalance = WithVoucher,
            Credit = OnCredit
        }
        public const int KeyPrepayment                 = 51;
        public const int KeyForceIdentificationOnly    = 52;

        public const int KeyDiscount                   = 55;
        public const int KeyPromotion                  = 58;

        public const int KeyMacro                      = 56;
        public const int KeyHiddenMacro                = 67;
        public const int KeyStopMacro                  = 54;

        /// <summary>
        /// KeyPayment is 3 even though it is declared after codes in the fifties; it fills the gap
        /// between KeyArticle (2) and KeyEnter (4).
        /// </summary>
        public const int KeyPayment                      = 3;
        public const int KeyResetPayments                = 59;
        public const int KeyPricelevel                   = 57;

        public const int KeyShowCourseOrderNums          = 60;
        public const int KeySwitchCourseDisplayMode      = 61;
        public const int KeyToggleCurrentCourse          = 62;
        public const int KeyCallCourse                   = 63;
        public const int KeyPrintCourseAgain             = 64;
        public const int KeyDontPrintCourse              = 65;
        public const int KeySendNowToProductionCenters   = 66;

        public const int KeyShowSeatNumbers           = 73;
        public const int KeySelectCurrentSeatNumber   = 74;
        public const int KeySwitchSeatDisplayMode     = 80;

        public const int KeyMenu = 89;
        public const int KeyLaterItem = 99;
        public const int KeySpecifyLaterItem = 100;
        public const int KeyReplaceMenuSelectedItem = 101;
        public const int KeyManualTare = 102;

        public const int KeyDeconstructMenu = 90;
        public const int KeyCloneMenu       = 91;
        public const int KeyPromoForMarkedArticles = 92;

        /// <summary>
        /// These start with "LaterItem", so neither GetKeyDescription nor GetFunctionDescription
        /// will ever return their names.
        /// </summary>
        public const int LaterItemNone     = 1;
        public const int LaterItemItem     = 2;
        public const int LaterItemMenu     = 3;

        public const int KeyExternalProgram = 70;
        public const int KeyTableByNumber   = 71;
        public const int KeyChangeDefaultHall = 72;

        public const int KeyTables                       = 75;
        public const int KeySuspendedTransactionsByTable = 76;
        public const int KeySuspendedTransactionsByCustomer = 77;
        public const int KeyReadMessage                  = 78;
        public const int KeyTablesOverview               = 79;
        
        public const int KeyGuestsNum = 39;

        public const int KeyUnitOfMeasure = 113;

        public const int KeyOperatorLanguage = 68;
        public const int KeyCustomerLanguage = 69;

        public const int KeyJoinArticlesOnScreen = 120;

        public const int KeyRemoveItemType = 121;
        public const int KeyAddManualTaxes = 122;
        public const int KeySelectLastItem = 123;
        public const int KeyClearSelection = 124;
        public const int KeyResetPromotions = 125;
        public const int KeyChangeAbc = 126;
        public const int KeyShowArticleCustomAttributes = 127;
        public const int KeyEnableDisableKeys = 129;
        public const int KeyExpenseNote = 130;
        public const int KeyCertificationInfo = 131;
        public const int KeyQRCodeSetup = 132;
        public const int KeyItemsDietaryInfo = 133;
        public const int KeyResetVAT = 141;
        public const int KeySwapItem = 144;
        
        public const int KeyPersistence = 145;

        public const int KeyResetVATwithRecalc = 146;

        // ====================================================
        // Function codes
        // ====================================================
        public const int FuncGeneric                 = 0;
        public const int FuncOpenDrawer              = 1;
        public const int FuncOpenSecondDrawer        = 11;
        public const int FuncLogout                  = 2;
        public const int FuncPause                   = 3;
        public const int FuncOperatorPermissions     = 5;
        public const int FuncChangeOperator          = 6;
        public const int FuncChangePassword          = 7;
        public const int FuncMergeOperatorPermissions = 8;
        public const int FuncResetPermissionOverrides = 9;
        public const int FuncResetPrepaymentCardBalanceNumerickeypad = 12; // =numeric keypad
        public const int FuncResetPrepaymentCardBalanceAlphanumerickeypad = 13;
        public const int FuncResetPrepaymentCardBalanceByCustomer = 14;
        public const int FuncInsertCustomer          = 15;
        public const int FuncUpdateCustomer          = 16;
        public const int FuncAssociateBarcode        = 19;
        public const int FuncAssignTableGroupToOperators = 20;
        public const int FuncAssignOperatorToTableGroups = 21;
        public const int FuncAssignOwnTablesToOperators  = 22;
        public const int FuncAssignOwnTablesToTableGroups = 23;
        public const int FuncTransferOwnTablesOwnership  = 24;
        public const int FuncMoveTableBill               = 25;
        public const int FuncAssignSingleTableOwnership  = 26;
        public const int FuncResumeDeletedTable          = 27;
        public const int FuncGetTableOwnership           = 28;
        public const int FuncGetAllTablesOwnershipsOfOperators = 29;
        public const int FuncPrintBillByTransNum         = 30;
        public const int FuncPrintReceiptByTransNum      = 31;
        public const int FuncPrintInvoiceByTransNum      = 32;
        public const int FuncRePrintInvoiceByTransNum    = 33;
        public const int FuncPrintCustomerDailyBills     = 35;
        public const int FuncReprintLastBill             = 37;
        public const int FuncPreprintBill                = 38;
        public const int FuncPreprintSlip                = 39;
        public const int FuncDeleteTransByTransNum       = 40;
        public const int FuncResumeAndDeleteByTransNum   = 41;
        public const int FuncChangePaymentModes          = 42;
        public const int FuncResumeTransaction           = 43;
        public const int FuncStornoTransaction           = 44;
        public const int FuncChangePaymentAddTip         = 45;
        public const int FuncStornoPartialTransaction    = 46;
        public const int FuncShowJournal                 = 50;
        public const int FuncTestScaleDllCrc             = 51;
        public const int FuncUseTemplateForNextBill      = 55;
        public const int FuncUseTemplateForNextReceipt   = 56;
        public const int FuncWithdrawal                  = 60;
        public const int FuncDeposit                     = 61;
        public const int FuncInitialDrawerCount          = 62;
        public const int FuncFinalDrawerCount            = 63;
        public const int FuncOnlyPrintDrawerCount        = 64;
        public const int FuncFinalDrawerCountForAnotherShift = 65;
        public const int FuncEFTReaderEndOfDay           = 70;
        public const int FuncEFTReaderLogin              = 71;
        public const int FuncEFTReaderLogout             = 72;
        public const int FuncTipOnCreditCard             = 73;
        public const int FuncEFTReaderInit               = 75;
        public const int FuncEFTResumeBackground         = 76;
        public const int FuncAbortCreditCardOperation    = 79;
        public const int FuncPrimaryClosing              = 80;
        public const int FuncSecondaryClosing            = 81;
        public const int FuncReprintPrimaryShift         = 82;
        public const int FuncReprintSecondaryShift       = 83;
        public const int FuncPresenceControl             = 90;
        public const int FuncSetTransNum                 = 100;
        public const int FuncSetReceiptNum               = 101;
        public const int FuncSetInvoiceNum               = 102;
        public const int FuncFiscalBillVATCode           = 110;
        public const int FuncSetPrintoutType             = 120;
        public const int FuncChangeDefaultPricelevelLogout = 130;
        public const int FuncChangeArticlePrice          = 131;
        /// <summary>
        /// Values run from 0 to 8 with no aliases.
        /// </summary>
        public enum TransferBalanceMode
        {
            Simple = 0,
            LockOriginal = 1,
            OverrideManualAndLock = 2,
            OnlyOriginal = 3,
            OnlyDestination = 4,
            PartialToOtherCustomer = 5,
            PartialToSameCustomer = 6,
            NoManualInputCard = 7,
            StuckCard = 8
        }
        public const int FuncTransferBalance             = 132;
        public const int FuncSplitMeal                   = 133;
        public const int FuncShowTransactionsFromTable   = 134;
        public const int FuncSetOrderNum                 = 135;
        public const int FuncStornoWithdrawal            = 136;
        public const int FuncUnlockLoginForAnotherOperator = 137;
        public const int FuncSearchCustomerByCompany = 138;
        public const int FuncSearchCustomerByCostCenter = 139;
        public const int FuncSearchCustomerExtended = 140;
        public const int FuncActivateDietaryFilters = 142;
        public const int FuncSearchItemsByDietary = 143;
        public const int FuncForceVersion = 144;
        
        public const int FuncReport                   = 300;
        public const int FuncPrintEJByDate            = 390;
        public const int FuncPrintEJByNumber          = 391;
        public const int FuncPrintFiscalRepByDate     = 392;
        public const int FuncPrintFiscalRepByNumber   = 393;
        public const int FuncCloseFiscalPrinter       = 394;
        public const int FuncSetFiscalInvoiceNumber   = 395;
        public const int FuncGenerateTillKeys         = 396;
        public const int FuncRemoveTillKeys           = 397;
        
        public const int FuncCloseApplication         = 800;
        public const int FuncShutdownWindows          = 801;
        public const int FuncRebootWindows            = 802;
        public const int FuncMinimizeApplication      = 803;

        public const int FuncReadConfig               = 901;
        public const int FuncDatabaseSnapshot         = 902;
        public const int FuncConnectServer            = 903;
        public const int FuncDisconnectServer         = 904;
        public const int FuncCopyJournalToFile        = 905;
        public const int FuncCopyJournalToDB          = 906;
        public const int FuncConnectAndSend           = 907;
        public const int FuncExportAllTransactions    = 908;
        public const int FuncExportOfflineTransactions = 909;
        public const int FuncTrainingModeOn           = 910;
        public const int FuncTrainingModeOff          = 911;
        public const int FuncShowTillConfiguration    = 912;
        public const int FuncP2PExportAllTransactions      = 913;
        public const int FuncP2PExportOfflineTransactions  = 914;
        public const int FuncForceDisconnectionFromP2P     = 915;
        public const int FuncConnectToP2P                  = 916;
        /// <summary>
        /// Lacks the "Func" prefix, so GetFunctionDescription cannot return this name; for 917 it
        /// finds the alias below instead.
        /// </summary>
        public const int ListDevicesInP2P                 = 917;
        /// <summary>
        /// Gives code 917 a "Func"-prefixed name, so GetFunctionDescription(917) returns
        /// "FuncListDevicesInP2P".
        /// </summary>
        public const int FuncListDevicesInP2P             = ListDevicesInP2P;

        public const int FuncFiscalDeviceQuery        = 2001;

        /// <summary>
        /// Chains to the two-argument constructor, so FunctionCode, FunctionParameter and
        /// SecondaryFunctionParameter all start at 0.
        /// </summary>
        public KeyData() : this(0, 0)
        {
        }
        
        /// <summary>
        /// FunctionParameter and SecondaryFunctionParameter start at 0.
        /// </summary>
        public KeyData(int functionCode) : this(functionCode, 0)
        {
        }

        #region KeyText
        /// <summary>
        /// Starts as an empty string, so it is not null unless someone assigns null.
        /// </summary>
        public string KeyText = "";
        #endregion

        /// <summary>
        /// Sets only the three identity fields; ArticleCode and Chars stay null, the numeric fields
        /// stay 0 and Sender stays null.
        /// </summary>
        public KeyData(int functionCode, int functionParameter)
        {
            FunctionCode = functionCode;
            FunctionParameter = functionParameter;
            SecondaryFunctionParameter = 0;
        }

        /// <summary>
        /// For example, 1 gives "FuncOpenDrawer" even though KeyChar is also 1, because only names
        /// starting with "Func" are considered; an unknown code gives "".
        /// </summary>
        public static string GetFunctionDescription(int functionCode)
        {
            return GetEntityDescription("Func", functionCode);
        }

        /// <summary>
        /// For example, 4 gives "KeyEnter" and 0 gives "KeyNotUsed"; the result is the full field
        /// name including the "Key" prefix.
        /// </summary>
        public static string GetKeyDescription(int keyCode)
        {
            return GetEntityDescription("Key", keyCode);
        }

        /// <summary>
        /// The entities are the Func* and Key* constants
        /// </summary>
        /// <param name="prefix">either Func or Key</param>
        /// <param name="entityCode">e.g. KeyEnter</param>
        /// <returns>e.g. Enter for KeyEnter</returns>
        private static string GetEntityDescription(string prefix, int entityCode)
        {
            // Reflection runs on every call and scans every public static field, the constants
            // included; instance fields, the AllowCloseLayer property and the nested enums are not
            // returned.
            foreach (System.Reflection.FieldInfo f in typeof(KeyData).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                // GetValue ignores its argument for a static field; the boxed value and the code
                // are compared as strings. For 917, ListDevicesInP2P matches the value but fails
                // the prefix test, so FuncListDevicesInP2P is the name returned. Reflection
                // promises no field order, so if two same-prefix constants shared a value either
                // name could come back.
                if (f.GetValue(0).ToString() == entityCode.ToString() && f.Name.StartsWith(prefix))
                {
                    return f.Name;
                }
            }
            // No constant with this prefix holds the code; callers get an empty string, never
            // null.
            return "";
        }

        public override bool Equals(object obj)
        {
            // A null or non-KeyData object becomes null through the as cast, and the typed
            // overload then returns false.
            return Equals(obj as KeyData);
        }

        public bool Equals(KeyData other)
        {
            // Returns false for null before any field is read; the remaining fields are
            // deliberately left out of the comparison.
            return other != null &&
                    FunctionCode == other.FunctionCode &&
                    FunctionParameter == other.FunctionParameter &&
                    SecondaryFunctionParameter == other.SecondaryFunctionParameter;
        }

        public override int GetHashCode()
        {
            // Combines the same three fields Equals compares, so equal instances always hash
            // alike. Multiplication wraps on overflow in the default unchecked context, and an
            // int's hash code is its own value.
            int hash = 9819916;
            hash = hash * -1521134295 + FunctionCode.GetHashCode();
            hash = hash * -1521134295 + FunctionParameter.GetHashCode();
            hash = hash * -1521134295 + SecondaryFunctionParameter.GetHashCode();
            return hash;
        }
        /// <summary>
        /// True whenever Sender is null, e.g. for an instance built with new KeyData(code) whose
        /// Sender was never set.
        /// </summary>
        public bool IsFakeButton => Sender == null;
    }
}
