using System;
using System.Linq;
using QUAVORIX.Translation;
using System.Reflection;

namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// Holds one key press: a function code with up to two parameters, plus the article, typed
    /// characters and other data that came with the press. The Key and Func lists reuse the same
    /// numbers. For example, 7 is both KeyFunction and FuncChangePassword, and 1 is both KeyChar
    /// and FuncOpenDrawer, so a bare code only has meaning together with the list it was taken
    /// from. Within the Key list and within the Func list every value is currently used once. Keep
    /// it that way when adding a code: GetFunctionDescription expects at most one Func name per
    /// value, and with a duplicate it would return whichever match reflection yields first.
    /// </summary>
    public class KeyData : IEquatable<KeyData>
    {
        /// <summary>
        /// Key not used yet
        /// </summary>
        public const int KeyNotUsed = 0;
        /// <summary>
        /// Char/number mode is now active: Chars got appended
        /// </summary>
        public const int KeyChar = 1;
        /// <summary>
        /// Article mode is now active: ArticleCode got appended
        /// </summary>
        public const int KeyArticle = 2;
        /// <summary>
        /// Enter key
        /// </summary>
        public const int KeyEnter = 4;
        /// <summary>
        /// Backspace key
        /// </summary>
        public const int KeyBackSpace = 5;
        /// <summary>
        /// ESC key
        /// </summary>
        public const int KeyCancel = 6;
        /// <summary>
        /// Function mode is now active: TscPosFunction
        /// </summary>
        public const int KeyFunction = 7;
        /// <summary>
        /// Article Price was changed
        /// (Chars contains the new Price)
        /// </summary>
        public const int KeyPrice = 8;
        /// <summary>
        /// ResumeOldPrice key
        /// </summary>
        public const int KeyResumeOldPrice = 40;
        /// <summary>
        /// Article Quantity was changed
        /// </summary>
        public const int KeyQuantity = 9;
        /// <summary>
        /// Show temporary the current articles price
        /// </summary>
        public const int KeyShowPrice = 11;
        /// <summary>
        /// Article Remove key
        /// </summary>
        public const int KeyDelete = 12;
        /// <summary>
        /// Placeholder key was pressed
        /// </summary>
        public const int KeyPlaceholder = 20;
        /// <summary>
        /// Negative article key was pressed
        /// </summary>
        public const int KeyNegativeArticle = 22;
        /// <summary>
        /// Negative procedure key was pressed
        /// </summary>
        public const int KeyNegativeProcedure = 23;
        /// <summary>
        /// Show suspension info for subsequent keys.
        /// </summary>
        public const int KeyShowSuspensionInfo = 25;
        /// <summary>
        /// These codes have no summaries and are not in numeric order. 113 is KeyUnitOfMeasure
        /// further down, and 128 (KeyVoidAll) sits here between 111 and 112. Search the whole class
        /// for a value before taking it for a new key.
        /// </summary>
        public const int KeyVoidArticle = 109;
        public const int KeyDeleteOnlyLast = 110;
        public const int KeyVoidOnlyLast = 111;
        public const int KeyVoidAll = 128;
        public const int KeyOfferArticle = 112;
        public const int KeyOfferTransaction = 114;
        public const int KeyDiscardArticle = 115;
        public const int KeyDiscardTransaction = 116;
        public const int KeyOfferLastArticle = 117;
        public const int KeyDiscardLastArticle = 118;
        /// <summary>
        /// TOTAL key
        /// </summary>
        public const int KeyTotal = 13;
        /// <summary>
        /// SubTotal key was pressed
        /// </summary>
        public const int KeySubTotal = 14;
        /// <summary>
        /// Split key was pressed
        /// </summary>
        public const int KeySplit = 18;
        /// <summary>
        /// Divide into key was pressed
        /// </summary>
        public const int KeyDivideInto = 19;
        /// <summary>
        /// MultiSplit key was pressed
        /// </summary>
        public const int KeyMultiSplit = 45;
        /// <summary>
        /// Card number mode is now active: Chars got appended
        /// </summary>
        public const int KeyCardNumber = 15;
        /// <summary>
        /// Find customer masks is now active
        /// </summary>
        public const int KeyFindCustomer = 24;
        /// <summary>
        /// Currency mode is now active: Chars got appended
        /// </summary>
        public const int KeyCurrency = 16;
        /// <summary>
        /// Voucher mode is now active
        /// </summary>
        public const int KeyVoucher = 17;
        /// <summary>
        /// Layer mode is now active: activeKeys new intance got appended
        /// </summary>
        public const int KeyLayer = 21;
        /// <summary>
        /// Last Layer (goes back one level)
        /// </summary>
        public const int KeyPreviousLayer = 28;
        /// <summary>
        /// Customer key
        /// </summary>
        public const int KeyCustomer = 26;
        /// <summary>
        /// SuspendCustomer key
        /// </summary>
        public const int KeySuspendCustomer = 27;
        /// <summary>
        /// CommentNextArticle key
        /// </summary>
        public const int KeyArticleComment = 29;
        /// <summary>
        /// PopupLayer layer visual command
        /// </summary>
        public const int KeyPopupLayer = 30;
        /// <summary>
        /// CloseLayer layer visual command
        /// </summary>
        public const int KeyCloseLayer = 31;
        /// <summary>
        /// CloseAllPopupLayers layer visual command
        /// </summary>
        public const int KeyCloseAllPopupLayers = 32;
        /// <summary>
        /// Barcode record.
        /// </summary>
        public const int KeyBarcode = 36;
        /// <summary>
        /// Use the barcode permission override when sending the article to the POS server.
        /// </summary>
        public const int KeyBarcodeTrigger = 44;
        /// <summary>
        /// IncrementQuantity key (next item quantity  = quantity + chars)
        /// </summary>
        public const int KeyIncrementQuantity = 37;
        /// <summary>
        /// DecrementQuantity key (next item quantity  = quantity - chars)
        /// </summary>
        public const int KeyDecrementQuantity = 38;
        /// <summary>
        /// Swap Subsidy key
        /// </summary>
        public const int KeySwapSubsidyFlag = 42;
        /// <summary>
        /// Opene the transaction comment editor.
        /// </summary>
        public const int KeyTransComment = 41;
        /// <summary>
        /// Trasaction causal key
        /// </summary>
        public const int KeyTransCausal = 33;
        /// <summary>
        /// ProcCustomerInfo key
        /// </summary>
        public const int KeyCustomerInfo = 43;
        /// <summary>
        /// Change VAT key.
        /// </summary>
        public const int KeyChangeVat = 46;
        /// <summary>
        /// Members start at 1, so the default 0 of an unassigned field of this type matches no
        /// named mode. Each member carries its label text through the Trl_T attribute.
        /// </summary>
        public enum ChangeVatMode { 
            [Trl_T("Change for current transaction")]
            CurrentTransaction = 1, 
            [Trl_T("Change for following items")]
            FollowingItems = 2, 
            [Trl_T("Change for selected item")]
            SelectedItem = 3 };
        /// <summary>
        /// Disable the tax code on every item when total is pressed
        /// </summary>
        public const int KeyTaxExemption = 53;
        /// <summary>
        /// Find article key
        /// </summary>
        public const int KeyFindArticle = 47;
        /// <summary>
        /// Show additional product informations
        /// </summary>
        public const int KeyShowArticleNotes = 48;
        /// <summary>
        /// Prepayment transfer to credit card key
        /// </summary>
        public const int KeyPrepaymentToCredit = 49;
        /// <summary>
        /// Change VAT key (with recalc).
        /// </summary>
        public const int KeyChangeVATwithRecalc = 50;
        /// <summary>
        /// PrepaymentWithoutVoucher key
        /// </summary>
        public const int KeyPrepayment = 51;
        /// <summary>
        /// ForceIdentificationOnly key
        /// </summary>
        public const int KeyForceIdentificationOnly = 52;

        /// <summary>
        /// Discount key
        /// </summary>
        public const int KeyDiscount = 55;
        /// <summary>
        /// Promotion key
        /// </summary>
        public const int KeyPromotion = 58;
        /// <summary>
        /// Macro key
        /// </summary>
        public const int KeyMacro = 56;
        /// <summary>
        /// Hidden Macro key
        /// </summary>
        public const int KeyHiddenMacro = 67;
        /// <summary>
        /// Stop Macro key
        /// </summary>
        public const int KeyStopMacro = 54;
        /// <summary>
        /// Payment key
        /// </summary>
        public const int KeyPayment = 3;
        /// <summary>
        /// Resets the fields and collected payments
        /// </summary>
        public const int KeyResetPayments = 59;
        /// <summary>
        /// Pricelevel key
        /// </summary>
        public const int KeyPricelevel = 57;
        /// <summary>
        /// Show or hide the course number fields
        /// </summary>
        public const int KeyShowCourseOrderNums = 60;
        /// <summary>
        /// Switch between the table view mode and the course view mode
        /// </summary>
        public const int KeySwitchCourseDisplayMode = 61;
        /// <summary>
        /// Toggles the mark for adding upcoming items to the current course
        /// </summary>
        public const int KeyToggleCurrentCourse = 62;
        /// <summary>
        /// Calls (and marks as completed) the current course for printing and sends it to the kitchen
        /// </summary>
        public const int KeyCallCourse = 63;
        /// <summary>
        /// Prints the current course manually
        /// </summary>
        public const int KeyPrintCourseAgain = 64;
        /// <summary>
        /// Sets a flag that prevents the current course from being printed
        /// </summary>
        public const int KeyDontPrintCourse = 65;
        /// <summary>
        /// Sends all not marked as completed to the production centers for printing
        /// </summary>
        public const int KeySendNowToProductionCenters = 66;
        /// <summary>
        /// Show or hide the seat number fields
        /// </summary>
        public const int KeyShowSeatNumbers = 73;
        /// <summary>
        /// Select current seat number
        /// </summary>
        public const int KeySelectCurrentSeatNumber = 74;
        /// <summary>
        /// Toggle between course and seat display modes
        /// </summary>
        public const int KeySwitchSeatDisplayMode = 80;
        /// <summary>
        /// Menu key.
        /// </summary>
        public const int KeyMenu = 89;
        /// <summary>
        /// Later item type to add.
        /// </summary>
        public const int KeyLaterItem = 99;
        /// <summary>
        /// Set a chosen LatherItem article as the LaterItemType used when adding a ItemType.LaterItem to the transaction.
        /// </summary>
        public const int KeySpecifyLaterItem = 100;
        /// <summary>
        /// Set LaterItemType to none.
        /// </summary>
        public const int LaterItemNone = 1;
        /// <summary>
        /// Set LaterItemType to item.
        /// </summary>
        public const int LaterItemItem = 2;
        /// <summary>
        /// Set LaterItemType to menu.
        /// </summary>
        public const int LaterItemMenu = 3;
        /// <summary>
        /// Replace the currently selected menu item with another one.
        /// </summary>
        public const int KeyReplaceMenuSelectedItem = 101;
        /// <summary>
        /// Opens the tare selection popup, this will enable manual tare.
        /// </summary>
        public const int KeyManualTare = 102;
        /// <summary>
        /// Deconstruct the menu.
        /// </summary>
        public const int KeyDeconstructMenu = 90;
        /// <summary>
        /// Clone the menu.
        /// </summary>
        public const int KeyCloneMenu = 91;
        /// <summary>
        /// Path to executable
        /// </summary>
        public const int KeyExternalProgram = 70;
        /// <summary>
        /// Get transactions by table number
        /// </summary>
        public const int KeyTableByNumber = 71;
        /// <summary>
        /// Change table configuration displayed
        /// by HallSelectionMat the moment
        /// </summary>
        public const int KeyChangeDefaultHall = 72;
        /// <summary>
        /// Launches the node Tables
        /// </summary>
        public const int KeyTables = 75;
        /// <summary>
        /// Show a list of the suspended transactions related to a specific table.
        /// </summary>
        public const int KeySuspendedTransactionsByTable = 76;
        /// <summary>
        /// Show a list of the suspended transactions related to a specific customer.
        /// </summary>
        public const int KeySuspendedTransactionsByCustomer = 77;
        /// <summary>
        /// Read message to be shown on display.
        /// </summary>
        public const int KeyReadMessage = 78;
        /// <summary>
        /// Show TablesOverview
        /// </summary>
        public const int KeyTablesOverview = 79;
        /// <summary>
        /// Guests number key.
        /// </summary>
        public const int KeyGuestsNum = 39;
        /// <summary>
        /// 113 fills the gap in the 109 to 118 block declared next to KeyVoidArticle.
        /// </summary>
        public const int KeyUnitOfMeasure = 113;
        /// <summary>
        /// Change Operator Language.
        /// </summary>
        public const int KeyOperatorLanguage = 68;
        /// <summary>
        /// Change Customer Language.
        /// </summary>
        public const int KeyCustomerLanguage = 69;
        /// <summary>
        /// Codes 120 to 131 run in sequence except for 128, which is KeyVoidAll above. 142 stands
        /// apart from them.
        /// </summary>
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
        public const int KeySwapItem = 142;

        /// <summary>
        /// Generic function key.
        /// </summary>
        public const int FuncGeneric = 0;
        /// <summary>
        /// This QUAVORIX function opens the cash-drawer
        /// if no session of the current day is open
        /// the system will ask for the initial counting
        /// if a session of a previuss day is still open,
        /// the system will perform a primary closing
        /// </summary>
        public const int FuncOpenDrawer = 1;
        /// <summary>
        /// This QUAVORIX function opens the second cash-drawer
        /// if no session of the current day is open
        /// the system will ask for the initial counting
        /// if a session of a previuss day is still open,
        /// the system will perform a primary closing
        /// </summary>
        public const int FuncOpenSecondDrawer = 11;
        /// <summary>
        /// This QUAVORIX function executes the logout process. Logout gathers all the available data about the current user
        /// session. The tool then terminates the ongoing session and invokes a new login process. In case the logout is
        /// performed while Start Of Day is active, Close Day is then started.
        /// </summary>
        public const int FuncLogout = 2;
        /// <summary>
        /// This QUAVORIX function causes the expiration of the sessions of all the software (QUAVORIX and non-QUAVORIX) and requires the
        /// insertion of the operator password. <br/>
        /// The use of this function is suggested for work-pauses of the operator in charge of the current packets. If Start of
        /// Day closure is ongoing, a Pause will cause the automatic reset of the closure itself.
        /// </summary>
        public const int FuncPause = 3;
        /// <summary>
        /// This QUAVORIX function displays all the functions available for the user. With the table cell dedicated to ownership,
        /// you can view operator’s permissions if ownership is not involved, otherwise the list of functions available for all
        /// operators will be shown. Available options are detailed below:
        /// </summary>
        public const int FuncOperatorPermissions = 5;
        /// <summary>
        /// This QUAVORIX function causes the expiration of the sessions of all the software (QUAVORIX and non-QUAVORIX) by forcing the
        /// current operator to enter an authorized operator username and password.
        /// </summary>
        public const int FuncChangeOperator = 6;
        /// <summary>
        /// This QUAVORIX function allows you to change the operator’s access password, the three same rules for password change
        /// can be set to perform in a sequence. Possible criteria are reported below with remarks.
        /// </summary>
        public const int FuncChangePassword = 7;
        /// <summary>
        /// This QUAVORIX function enables the assignment to the current operator of all key permissions of the other operators
        /// included in the selection list that is displayed when the key is pressed. The operator then remains enabled to use these keys until the session is expired, both as Host user or LAN client. The function will show a list only if ownership is assigned to at least one user, and does not apply otherwise.
        /// </summary>
        public const int FuncMergeOperatorPermissions = 8;
        /// <summary>
        /// Reset permissions overrides for current operator.
        /// </summary>
        public const int FuncResetPermissionOverrides = 9;
        /// <summary>
        /// This QUAVORIX function allows you to reassign prepayments to another card, on the terms reported below.
        /// </summary>
        public const int FuncResetPrepaymentCardBalanceNumerickeypad = 12;
        /// <summary>
        /// This QUAVORIX function allows you to reassign prepayments to another card, on the terms reported below. 
        /// </summary>
        public const int FuncResetPrepaymentCardBalanceAlphanumerickeypad = 13;
        /// <summary>
        /// This QUAVORIX function allows you to reassign prepayments to another card managing customer code
        /// </summary>
        public const int FuncResetPrepaymentCardBalanceByCustomer = 14;
        /// <summary>
        /// This QUAVORIX function opens the CA form that allows the user to specify a new customer and confirm the operation
        /// </summary>
        public const int FuncInsertCustomer = 15;
        /// <summary>
        /// This QUAVORIX function opens the CA form that allows the user to specify a new customer and confirm the operation
        /// </summary>
        public const int FuncUpdateCustomer = 16;
        /// <summary>
        /// This QUAVORIX function associates a typed barcode to a phantom article <br />
        /// Inputs: 13-digit barcode <br />
        /// If the barcode is already used by another article a popup message 'Association not possible' will be displayed, if the barcode is unused, it will be associated to the article and its price will be displayed. <br />
        /// </summary>
        public const int FuncAssociateBarcode = 19;
        /// <summary>
        /// This QUAVORIX function connects TableGroups to Operators
        /// </summary>
        public const int FuncAssignTableGroupToOperators = 20;
        /// <summary>
        /// This QUAVORIX function connects Operators to TableGroups
        /// </summary>
        public const int FuncAssignOperatorToTableGroups = 21;
        /// <summary>
        /// This QUAVORIX function connects all the operator's tables
        /// of the current hall to the operator(s) chosen from a list
        /// </summary>
        public const int FuncAssignOwnTablesToOperators = 22;
        /// <summary>
        /// This QUAVORIX function connects all the operator's tables
        /// of the current hall to a table group chosen from a list
        /// </summary>
        public const int FuncAssignOwnTablesToTableGroups = 23;
        /// <summary>
        /// This QUAVORIX function changes tables ownership
        /// </summary>
        public const int FuncTransferOwnTablesOwnership = 24;
        /// <summary>
        /// This QUAVORIX function trasfers tables orders to destination table
        /// </summary>
        public const int FuncMoveTableBill = 25;
        /// <summary>
        /// This QUAVORIX function asks for an operator and a table number, then connects the operator to the choosen table
        /// </summary>
        public const int FuncAssignSingleTableOwnership = 26;
        /// <summary>
        /// This QUAVORIX function prints the bill of the transaction if the transaction is opened on the same till
        /// </summary>
        public const int FuncPrintBillByTransNum = 30;
        /// <summary>
        /// This QUAVORIX function prints the receipt for an existing transaction if the transaction is opened on the same till
        /// </summary>
        public const int FuncPrintReceiptByTransNum = 31;
        /// <summary>
        /// This QUAVORIX function prints the invoice of the transaction if the transaction is opened on the same till
        /// </summary>
        public const int FuncPrintInvoiceByTransNum = 32;
        /// <summary>
        /// This QUAVORIX function prints the invoice.of a closed transaction if the transaction is opened on the same till
        /// </summary>
        public const int FuncRePrintInvoiceByTransNum = 33;
        /// <summary>
        /// This QUAVORIX function starts the print of the daily bills of one AA
        /// It can be performed by the AA itself, by the Super Operator or by the Administrative Operator.
        /// Since the AA prints its own data, the AA choice is limited to AA with visualization and printing abilities.
        /// In the case that the AA has got no sales, the function signals it with a message and then stops.
        /// </summary>
        public const int FuncPrintCustomerDailyBills = 35;
        /// <summary>
        /// This QUAVORIX function reprints the last bill printed or, if the last bill is still under closure, prints a close copy for the supervision.
        /// </summary>
        public const int FuncReprintLastBill = 37;
        /// <summary>
        /// This QUAVORIX function invoice an identified transaction that is still open if the transaction is opened on the same till
        /// </summary>
        public const int FuncPreprintBill = 38;
        /// <summary>
        /// This QUAVORIX function prints the Receipts Template then suspends the transaction<___>if the transaction is opened on the same till
        /// </summary>
        public const int FuncPreprintSlip = 39;
        /// <summary>
        /// This QUAVORIX function deletes the desired transaction identified by the transaction number if the transaction is opened on the same till
        /// </summary>
        public const int FuncDeleteTransByTransNum = 40;
        /// <summary>
        /// This QUAVORIX function resumes for modification a suspended transaction identified by the transaction number and than deletes the transaction if no costumer is attached to the transaction
        /// </summary>
        public const int FuncResumeAndDeleteByTransNum = 41;
        /// <summary>
        /// This QUAVORIX function resumes for modification an identified transaction that is still open if the transaction is opened on the same till. All the QUAVORIX properties are mantained even the previously changed
        /// </summary>
        public const int FuncChangePaymentModes = 42;
        /// <summary>
        /// This QUAVORIX function opens a window where you can input a transaction number of the ratified transctions stored in the database. This transaction will be questioned in the database and then it will be shown as default fiscal transaction if the transaction at least contains a foodware type item
        /// </summary>
        public const int FuncResumeTransaction = 43;
        /// <summary>
        /// This QUAVORIX function opens a window where operator can select a Fiscal transaction : the selected transaction will be retrieved in the db where all the closed transactions are stored and the printed transaction is stored for de-fiscalization. After it has been retrieved the items will be evaluated for their stock flow and a new ratifies balanced transaction  is memorized on the db if the original transaction is still present in the ratified journals; otherwise operator has to insert a completely new negative transaction from tender selection. After the operation is terminated the db print object will print the de-fiscalized journal of the transaction
        /// </summary>
        public const int FuncStornoTransaction = 44;
        /// <summary>
        /// This QUAVORIX function opens the change payment panel as the non-account change payment and displays an input field where to set the tip
        /// </summary>
        public const int FuncChangePaymentAddTip = 45;
        /// <summary>
        /// This QUAVORIX function starts the Storno transaction operation by creating a negative minor amount - positive amount both from the same transaction number, the operation is stored in the database
        /// </summary>
        public const int FuncStornoPartialTransaction = 46;
        /// <summary>
        /// This function prints the Journal on screen
        /// </summary>
        public const int FuncShowJournal = 50;
        /// <summary>
        /// To test the integrity of the modifiable sections of the binary programs.
        /// </summary>
        public const int FuncTestScaleDllCrc = 51;
        /// <summary>
        /// To force the next print on bill printer to use a different template file.
        /// </summary>
        public const int FuncUseTemplateForNextBill = 55;
        public const int FuncUseTemplateForNextReceipt = 56;

        /// <summary>
        /// Withdrawal of cash from one cash register to another.
        /// </summary>
        public const int FuncWithdrawal = 60;
        /// <summary>
        /// Transfer of cash from one cash register to another.
        /// </summary>
        public const int FuncDeposit = 61;
        /// <summary>
        /// Start of work day, the money of the drawer is counted.
        /// </summary>
        public const int FuncInitialDrawerCount = 62;
        /// <summary>
        /// Close of work day or change of work shift, the money of the drawer is counted.
        /// </summary>
        public const int FuncFinalDrawerCount = 63;
        /// <summary>
        /// The content of the Cash Drawer is shown.
        /// </summary>
        public const int FuncOnlyPrintDrawerCount = 64;
        /// <summary>
        /// Close of work shift and start of a new work shift, the operation is stored in the database.
        /// </summary>
        public const int FuncFinalDrawerCountForAnotherShift = 65;
        /// <summary>
        /// End Of Day Credit Card
        /// </summary>
        public const int FuncEFTReaderEndOfDay = 70;
        /// <summary>
        /// Setup Credit Card Reader
        /// </summary>
        public const int FuncEFTReaderLogin = 71;
        /// <summary>
        /// Logout Credit Card Reader
        /// </summary>
        public const int FuncEFTReaderLogout = 72;
        /// <summary>
        /// Add credit card tip
        /// </summary>
        public const int FuncTipOnCreditCard = 73;
        /// <summary>
        /// Reinitialize credit card reader
        /// </summary>
        public const int FuncEFTReaderInit = 75;
        /// <summary>
        /// Resume background process (DCC)
        /// </summary>
        public const int FuncEFTResumeBackground = 76;
        /// <summary>
        /// This QUAVORIX function closes the primary shift.
        /// </summary>
        public const int FuncPrimaryClosing = 80;
        /// <summary>
        /// This QUAVORIX function closes the secondary shift.
        /// </summary>
        public const int FuncSecondaryClosing = 81;
        /// <summary>
        /// This QUAVORIX function reprints the primary shift.
        /// </summary>
        public const int FuncReprintPrimaryShift = 82;
        /// <summary>
        /// This QUAVORIX function reprints the secondary shift.
        /// </summary>
        public const int FuncReprintSecondaryShift = 83;
        /// <summary>
        /// This QUAVORIX function display the personal data of a customer
        /// </summary>
        public const int FuncPresenceControl = 90;
        /// <summary>
        /// This QUAVORIX function set the number of the next transaction.
        /// </summary>
        public const int FuncSetTransNum = 100;
        /// <summary>
        /// This QUAVORIX function set the number of the next PrintoutType.Receipt
        /// </summary>
        public const int FuncSetReceiptNum = 101;
        /// <summary>
        /// This QUAVORIX function set the number of the next PrintoutType.Invoice
        /// </summary>
        public const int FuncSetInvoiceNum = 102;
        /// <summary>
        /// Set the fiscal VAT code for the next bill (to emit courtesy mixed Bills)
        /// </summary>
        public const int FuncFiscalBillVATCode = 110;
        /// <summary>
        /// Printout type of the next printouts.
        /// </summary>
        public const int FuncSetPrintoutType = 120;
        /// <summary>
        /// "Change default price level" option.
        /// </summary>
        public const int FuncChangeDefaultPricelevelLogout = 130;
        /// <summary>
        /// The user can select a specific article to change the price of. A numeric keypad is displayed where he can
        /// insert the new price.
        /// </summary>
        public const int FuncChangeArticlePrice = 131;
        /// <summary>
        /// The user can select a table where the balance of all the transaction of that table are calculated to be
        /// transferred to a reservation on a different location.
        /// </summary>
        public const int FuncTransferBalance = 132;
        /// <summary>
        /// The user can select a reservation where all the transactions should be splitted in every single meal to be
        /// charge separtely to each single guest.
        /// </summary>
        public const int FuncSplitMeal = 133;
        /// <summary>
        /// To show a list of closed transactions for a table
        /// </summary>
        public const int FuncShowTransactionsFromTable = 134;
        /// <summary>
        /// Change the OrderNum for PrintoutType.OrderNum.
        /// </summary>
        public const int FuncSetOrderNum = 135;
        public const int FuncStornoWithdrawal = 136;
        /// <summary>
        /// Opens report menue of the TscProArchitect.
        /// </summary>
        public const int FuncReport = 300;
        /// <summary>
        /// Print European Journal file to the fiscal printer by date.
        /// </summary>
        public const int FuncPrintEJByDate = 390;
        /// <summary>
        /// Print European Journal file to the fiscal printer by number.
        /// </summary>
        public const int FuncPrintEJByNumber = 391;
        /// <summary>
        /// Print Fiscal Report to the fiscal printer by date.
        /// </summary>
        public const int FuncPrintFiscalRepByDate = 392;
        /// <summary>
        /// Print Fiscal Report to the fiscal printer by number.
        /// </summary>
        public const int FuncPrintFiscalRepByNumber = 393;
        /// <summary>
        /// Start closing the daily journal of the fiscal printer.
        /// </summary>
        public const int FuncCloseFiscalPrinter = 394;
        /// <summary>
        /// Set the next fiscal invoice number of the fiscal printer.
        /// </summary>
        public const int FuncSetFiscalInvoiceNumber = 395;
        /// <summary>
        /// This QUAVORIX function sends a close application request to the system.
        /// </summary>
        public const int FuncCloseApplication = 800;
        public const int FuncShutdownWindows = 801;
        public const int FuncRebootWindows = 802;
        /// <summary>
        /// Reread all the configuration files and reinitialize the QUAVORIX.
        /// </summary>
        public const int FuncReadConfig = 901;
        /// <summary>
        /// Perform a database snapshot of the articles.
        /// </summary>
        public const int FuncDatabaseSnapshot = 902;
        /// <summary>
        /// You will be connected to the DB server.
        /// </summary>
        public const int FuncConnectServer = 903;
        /// <summary>
        /// You will be disconnected from the DB server..
        /// </summary>
        public const int FuncDisconnectServer = 904;
        /// <summary>
        /// Copy the Local journal files to the Destination journal file.
        /// </summary>
        public const int FuncCopyJournalToFile = 905;
        /// <summary>
        /// Copy the Local journal files to the database.
        /// </summary>
        public const int FuncCopyJournalToDB = 906;
        /// <summary>
        /// Copy the Local journal files to the database.
        /// </summary>
        public const int FuncConnectAndSend = 907;
        /// <summary>
        /// Copy the Local journal files (Transactions Journal &lt;&gt; "") to the database
        /// </summary>
        public const int FuncExportAllTransactions = 908;
        /// <summary>
        /// Copy the Local journal files (Transactions Journal &lt;&gt; "" and ReadyToExport = false) to the database
        /// </summary>
        public const int FuncExportOfflineTransactions = 909;
        /// <summary>
        /// Enable training mode
        /// </summary>
        public const int FuncTrainingModeOn = 910;
        /// <summary>
        /// Diasable Training mode
        /// </summary>
        public const int FuncTrainingModeOff = 911;
        /// <summary>
        /// Call the till setup dialog
        /// </summary>
        public const int FuncShowTillConfiguration = 912;
        /// <summary>
        /// Copy the Local journal files (Transactions Journal &lt;&gt; "") to file for Peer to Peer communication
        /// </summary>
        public const int FuncP2PExportAllTransactions = 913;
        /// <summary>
        /// Copy the Local journal files (Transactions Journal &lt;&gt; "" and ReadyToExport = false) to file for Peer to Peer communication
        /// </summary>
        public const int FuncP2PExportOfflineTransactions = 914;
        /// <summary>
        /// Disconneta QUAVORIX dal P2P
        /// </summary>
        public const int FuncForceDisconnectionFromP2P = 915;
        /// <summary>
        /// Connette QUAVORIX al P2P
        /// </summary>
        public const int FuncConnectToP2P = 916;
        /// <summary>
        /// Processo di elenco dei dispositivi attualmente in uso in P2P
        /// </summary>
        public const int ListDevicesInP2P = 917;

        /// <summary>
        /// All fields are public and writable. Only FunctionCode, FunctionParameter and
        /// SecondaryFunctionParameter take part in Equals and GetHashCode. Two presses that differ
        /// only in ArticleCode, Chars, KeyItemID, KeyText or any other field therefore compare
        /// equal. Changing one of those three fields while the object is a key in a Dictionary or
        /// HashSet changes its hash code, and the entry can no longer be found.
        /// </summary>
        public int FunctionCode;
        public int FunctionParameter;
        public int SecondaryFunctionParameter;
        public long KeyItemID;
        public string ArticleCode;
        public string Chars;
        public int AccessLevel;
        /// <summary>
        /// KeyText starts as an empty string, while ArticleCode and Chars start as null. Code
        /// reading them has to allow for null on the latter two.
        /// </summary>
        public string KeyText = "";
        public object Sender;
        public int KeyPlaceholderID;

        /// <summary>
        /// A parameterless KeyData has code 0, which is both KeyNotUsed and FuncGeneric, and
        /// parameter 0.
        /// </summary>
        public KeyData() : this(0, 0) { }
        public KeyData(int functionCode) : this(functionCode, 0) { }
        public KeyData(int functionCode, int functionParameter) {
            FunctionCode = functionCode;
            FunctionParameter = functionParameter;

            // No constructor accepts a secondary parameter, so it always starts at 0 and callers
            // set the field afterwards. The assignment repeats the int default and changes
            // nothing.
            SecondaryFunctionParameter = 0;
        }

        /// <summary>
        /// Maps a function code to the name of the Func constant with that value. Only names
        /// beginning with "Func" are considered, so Key codes, the LaterItem values and
        /// ListDevicesInP2P are never returned. Example: 7 gives "FuncChangePassword", not
        /// "KeyFunction". 4 gives an empty string because no Func constant has the value 4.
        /// </summary>
        public static string GetFunctionDescription(int functionCode)
        {
            // Const fields are public static fields, so they are listed here. Nested enums are
            // types, not fields, and are not. The fields are read through reflection on every
            // call, with nothing cached, so each lookup scans the whole list.
            foreach (FieldInfo f in typeof(KeyData).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // The object passed to GetValue is ignored for static fields. Every public static
                // field is an int constant, so comparing ToString results matches by integer
                // value. The name check comes after the value check and filters out the Key and
                // LaterItem constants that share the number.
                if (f.GetValue(0).ToString() == functionCode.ToString() && f.Name.StartsWith("Func")) return f.Name;
            }
            // An unknown code yields an empty string, never null.
            return "";
        }

        /// <summary>
        /// Both enums start at 0, so an unassigned field of either type reads as WithoutVoucher or
        /// Simple rather than as no choice.
        /// </summary>
        public enum ResetPrepaymentMode { WithoutVoucher = 0, WithVoucher = 1, OnCredit = 2 };
        public enum TransferBalanceMode { Simple = 0, LockOriginal = 1, OverrideManualAndLock = 2 };

        /// <summary>
        /// The as-cast turns null and any non-KeyData object into null, which the typed overload
        /// answers with false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as KeyData);
        }

        public bool Equals(KeyData other)
        {
            // No equality operator is declared on KeyData, so this null check compares references.
            // Equality follows the same three fields that GetHashCode uses, which keeps the two
            // consistent.
            return other != null &&
                   FunctionCode == other.FunctionCode &&
                   FunctionParameter == other.FunctionParameter &&
                   SecondaryFunctionParameter == other.SecondaryFunctionParameter;
        }

        public override int GetHashCode()
        {
            // The seed and multiplier combine the three fields in order, so (1, 2, 0) and (2, 1,
            // 0) usually hash differently. The multiplications overflow by design and rely on C#'s
            // default unchecked arithmetic; in a checked context they would throw
            // OverflowException.
            var hashCode = 9819916;
            // int.GetHashCode returns the value itself, so for FunctionCode 7 the number 7 is
            // added to the multiplied seed.
            hashCode = hashCode * -1521134295 + FunctionCode.GetHashCode();
            hashCode = hashCode * -1521134295 + FunctionParameter.GetHashCode();
            hashCode = hashCode * -1521134295 + SecondaryFunctionParameter.GetHashCode();
            return hashCode;
        }
    }
}
