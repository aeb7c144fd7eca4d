/*
 * Serves pay-at-table terminals: ExecuteCommand turns a command and positional parameters into
 * calls that check an operator, list suspended table bills, lock or unlock a bill, build a
 * preprint text, take a payment, or find and reverse a card transaction. Table locks are owned by
 * a key made of a fixed prefix plus the terminal ID, and most handlers first release every lock
 * held under that key before doing anything else. Payment loads the suspended bill, adds an
 * optional tip article and a cash or card payment, then either closes the bill or suspends it
 * again with what is still owed. PrepareVoidTransaction stores the transaction it finds in an
 * instance field that VoidTransaction later consumes, so the two must be called in that order on
 * the same instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Keeps the BL reference for every call and one piece of state between calls, the transaction
    /// chosen for voiding.
    /// </summary>
    public class PayAtTableManager
    {
        /// <summary>
        /// Used by both key helpers below, so keys built and keys parsed during one run must see
        /// the same prefix value.
        /// </summary>
        public static string PrefixLockAdditionalKey = "payattable";
        private readonly BLogic BL;
        private const int currentHall = 0;
        /// <summary>
        /// Set, or reset to null, by PrepareVoidTransaction and read by VoidTransaction; while it
        /// is null, VoidTransaction returns an empty string.
        /// </summary>
        private Transaction toVoidTransaction;

        public PayAtTableManager(BLogic bl) 
        {
            this.BL = bl;
        }

        /// <summary>
        /// The return type is object because handlers return either a PayAtTableResult or a
        /// payload: a list, a string, a decimal or a bool. The layout of p differs per command,
        /// e.g. LockTable expects p[0] as table code and p[1] as bill number. Too few elements
        /// throw IndexOutOfRangeException, and an unhandled command returns null.
        /// </summary>
        public object ExecuteCommand(Transaction transaction, PayAtTableCommands command, string terminalID, string operatorCode, params object[] p)
        {
            switch (command)
            {
                case PayAtTableCommands.CheckOperator:
                    return this.CheckOperator(terminalID, operatorCode, Convert.ToString(p[0]));
                case PayAtTableCommands.GetTableData:
                    return this.GetTableData(transaction, terminalID, operatorCode, Convert.ToString(p[0]));
                case PayAtTableCommands.GetTableList:
                    return this.GetTableList(transaction, terminalID, operatorCode);
                case PayAtTableCommands.LockTable:
                    return this.LockTable(terminalID, operatorCode, Convert.ToString(p[0]), Convert.ToInt32(p[1]));
                case PayAtTableCommands.UnlockTable:
                    return this.UnlockTable(terminalID, operatorCode, Convert.ToString(p[0]), Convert.ToInt32(p[1]));
                case PayAtTableCommands.GetTestReceipt:
                    return this.GetTestReceipt(operatorCode, Convert.ToString(p[0]), Convert.ToInt32(p[1]));
                case PayAtTableCommands.PayTransaction:
                    // The optional sixth element, the count of receipts already printed, is
                    // unboxed with a direct (int) cast, so it must be a boxed int and not another
                    // numeric type. With only five elements the count is 0. p[4] may be null,
                    // which selects a cash payment.
                    return p.Length > 5 ? this.PayTransaction(terminalID, operatorCode, Convert.ToString(p[0]), Convert.ToInt32(p[1]), Convert.ToDecimal(p[2]), Convert.ToDecimal(p[3]), (CreditCardAuthorization)p[4], (int)p[5]) : this.PayTransaction(terminalID, operatorCode, Convert.ToString(p[0]), Convert.ToInt32(p[1]), Convert.ToDecimal(p[2]), Convert.ToDecimal(p[3]), (CreditCardAuthorization)p[4], 0);
                case PayAtTableCommands.PrepareVoidTransaction:
                    return this.PrepareVoidTransaction(terminalID, operatorCode, Convert.ToString(p[0]), Convert.ToString(p[1]));
                case PayAtTableCommands.VoidTransaction:
                    return this.VoidTransaction(terminalID, operatorCode);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reverses GetLockAdditionalKeyFromTerminalId, e.g. "payattableT01" minus the ten prefix
        /// characters gives "T01". A key without the prefix is returned unchanged, and a null key
        /// throws.
        /// </summary>
        public static string GetTerminalIdFromLockAdditionalKey(string additionalKey)
        {
            return !additionalKey.StartsWith(PayAtTableManager.PrefixLockAdditionalKey) ? additionalKey : additionalKey.Remove(0, PayAtTableManager.PrefixLockAdditionalKey.Length);
        }

        /// <summary>
        /// Builds the per-terminal lock owner key, e.g. terminal "T01" gives "payattableT01". Every
        /// lock and unlock in this class uses it, so locks taken by different terminals stay apart.
        /// </summary>
        public static string GetLockAdditionalKeyFromTerminalId(string terminalId)
        {
            return PayAtTableManager.PrefixLockAdditionalKey + terminalId;
        }

        /// <summary>
        /// The checks run in a fixed order, which decides the error the terminal sees: unknown
        /// operator, then a true WaitSyncTables, then unknown table code, then missing table
        /// permission. The out table is null on the first three failures and is set for OK and
        /// NoTablePermissions.
        /// </summary>
        private PayAtTableResult CheckOperatorTable(string operatorCode, string tableCode, out DbOperator op, out DbTable table)
        {
            table = null;
            op = this.BL.DB.GetOperatorByCode(operatorCode);
            if (op == null)
                return PayAtTableResult.InvalidOperator;
            // A true result here is reported as TableLocked before the table code is even looked
            // up.
            if (this.BL.DBM.Suspensions.WaitSyncTables(""))
                return PayAtTableResult.TableLocked;
            DbTable[] tablesByCode = this.BL.DB.GetTablesByCode(tableCode, 0);
            if (tablesByCode.Length == 0)
                return PayAtTableResult.InvalidTable;
            // If several tables share the code, only the first one returned for the hall argument
            // 0 is used.
            table = tablesByCode[0];
            return !this.BL.DBM.Suspensions.CanOperatorWorkOnTable(table.ID, op.ID) ? PayAtTableResult.NoTablePermissions : PayAtTableResult.OK;
        }

        private PayAtTableResult CheckOperator(string terminalID, string operatorCode, string operatorPassword)
        {
            // Runs before validation, so a login attempt releases this terminal's locks even when
            // it then fails.
            this.BL.DBM.Suspensions.UnlockAllTables(PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID));
            // With an empty password the operator is matched by code alone; otherwise code and
            // password must match together.
            DbOperator dbOperator = string.IsNullOrEmpty(operatorPassword) ? this.BL.DB.GetOperatorByCode(operatorCode) : this.BL.DB.GetOperatorByCodePassword(operatorCode, operatorPassword);
            if (dbOperator == null)
                return PayAtTableResult.InvalidOperator;
            if (!this.BL.DB.GetPermissionByProfileFunction(dbOperator.PermissionProfileID, "Login"))
                return PayAtTableResult.NoPermission;
            // A missing PayTransaction permission and a till that CheckTillIsOrderTakingOnly flags
            // are both reported as the same NoPermission result.
            if (!this.BL.DB.GetPermissionByProfileFunction(dbOperator.PermissionProfileID, "PayTransaction") || this.BL.CheckTillIsOrderTakingOnly(false, false))
                return PayAtTableResult.NoPermission;
            // Shift checks apply only when the primary shift does not close by 24-hour till; in
            // that mode any operator passing the permission checks is accepted.
            if (this.BL.DB.Shop.PrimaryShiftType != DbShift.ClosingType.ByTill24Hours)
            {
                bool primaryShiftOpen = false;
                bool secondaryShiftOpen = false;
                bool operatorShiftOpen = false;
                DbShift[] shifts;
                DbShift shiftOut;
                this.BL.DB.GetShifts(out shifts, out shiftOut);
                // A single pass over all shifts records three facts: whether an open shift belongs
                // to this operator, and whether an open primary and an open secondary shift exist.
                foreach (DbShift dbShift in shifts)
                {
                    if (dbShift.Open)
                    {
                        if (dbShift.OperatorID == dbOperator.ID)
                            operatorShiftOpen = true;
                        if (dbShift.Level == DbShift.ShiftLevel.Primary)
                            primaryShiftOpen = true;
                        if (dbShift.Level == DbShift.ShiftLevel.Secondary)
                            secondaryShiftOpen = true;
                    }
                }
                bool shiftOpen;
                // If either shift level closes by operator or by till, the operator's own open
                // shift is required. Otherwise an open secondary shift is required, unless the
                // secondary closes by 24-hour till, in which case an open primary shift is enough.
                if (this.BL.DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByOperator || this.BL.DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByTill || this.BL.DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator || this.BL.DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByTill)
                    shiftOpen = operatorShiftOpen;
                else if (this.BL.DB.Shop.SecondaryShiftType != DbShift.ClosingType.ByTill24Hours)
                    shiftOpen = secondaryShiftOpen;
                else
                    shiftOpen = primaryShiftOpen;
                if (!shiftOpen)
                    return PayAtTableResult.ShiftNotOpen;
            }
            return PayAtTableResult.OK;
        }

        /// <summary>
        /// Returns the item-level bills of one table as a List&lt;PayAtTableTransaction&gt;, or a
        /// PayAtTableResult when none can be offered.
        /// </summary>
        private object GetTableData(Transaction trans, string terminalID, string operatorCode, string tableCode)
        {
            PayAtTableResult payAtTableResult = this.CheckOperatorTable(operatorCode, tableCode, out DbOperator op, out DbTable table);
            string selectedTableSuspensionGuid = null;
            // The lambda tests table != null, so when the table lookup failed no row matches and
            // the GUID stays null.
            if (this.BL.DBM.Suspensions.GetSuspendedTables(false, out DbSuspendedTable[] allSuspendedTables))
                selectedTableSuspensionGuid = allSuspendedTables.Where<DbSuspendedTable>(t => table != null && t.TableID == table.ID).Select<DbSuspendedTable, string>(t => t.GUID).FirstOrDefault<string>();
            string transactionLockId = PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID);
            // This unlock runs before the validation result is looked at, so this terminal's locks
            // are released with the selected table's GUID passed along even on failure.
            this.BL.DBM.Suspensions.UnlockAllTables(transactionLockId, selectedTableSuspensionGuid);
            if (payAtTableResult != PayAtTableResult.OK)
            {
                Trace.TrcFull("The operator is not valid or can not work at the specified table");
                return payAtTableResult;
            }
            // A false return means the suspended list could not be read, which is reported as
            // InvalidTable.
            if (!this.BL.DBM.Suspensions.GetSuspendedTables(true, out DbSuspendedTable[] suspendedTables))
                return PayAtTableResult.InvalidTable;
            List<DbSuspendedTable> suspendedTableList = new List<DbSuspendedTable>();
            bool noTablePermissions = false;
            bool tableLocked = false;
            // A table can hold several suspended bills with different BillNum values; each one is
            // sorted into forbidden, locked or usable. The permission check comes first, so a bill
            // that is both forbidden and locked counts as forbidden.
            foreach (DbSuspendedTable suspendedTable in suspendedTables)
            {
                if (suspendedTable.TableID == table.ID)
                {
                    if (!this.BL.DBM.Suspensions.CanOperatorWorkOnTable(table.ID, op.ID, suspendedTable))
                        noTablePermissions = true;
                    else if (this.BL.DBM.Suspensions.IsTableLocked(suspendedTable.GUID, transactionLockId, this.BL.DB.Till.ID, out SuspensionsManager.TableLockedInformation _))
                        tableLocked = true;
                    else
                        suspendedTableList.Add(suspendedTable);
                }
            }
            if (suspendedTableList.Count == 0)
                return noTablePermissions ? PayAtTableResult.NoTablePermissions : (tableLocked ? PayAtTableResult.TableLocked : PayAtTableResult.InvalidTable);
            List<PayAtTableTransaction> atTableTransactionList = new List<PayAtTableTransaction>();
            foreach (DbSuspendedTable availableTable in suspendedTableList)
            {
                // A new Transaction is built for each bill and filled by RetrieveTable, and each
                // one draws a fresh value from GetNextTransItemID.
                Transaction transaction = new Transaction(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, this.BL);
                // A bill that RetrieveTable cannot load is skipped without a trace.
                if (this.BL.DBM.Suspensions.RetrieveTable(ref transaction, availableTable.TableID, availableTable.BillNum, false, false, true, op.ID))
                {
                    if (availableTable.ConfirmClosing)
                    {
                        Trace.TrcFull("A suspended transaction is already closed.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else if (!this.IsTableOpen(trans, availableTable))
                    {
                        // Each check below rejects the bill with a trace line and moves to the
                        // next bill, so only bills passing all of them reach the output.
                        // GetTableList repeats the same checks.
                        if (transaction.Pricelevel == null)
                        {
                            Trace.TrcFull("A suspended transaction pricelevel is null.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        if (!transaction.GetHasSaleItemsDefined(this.BL))
                        {
                            Trace.TrcFull("A suspended transaction not contains items.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        if (!transaction.GetMenuFullySpecified(this.BL))
                        {
                            Trace.TrcFull("A suspended transaction contains a menu not complete.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        if (!transaction.CheckVoucherDifference(this.BL, false))
                        {
                            Trace.TrcFull("A suspended transaction contains a voucher difference.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        // Bills with nothing left to pay, zero or in credit, are left out, so a
                        // zero payment is never offered.
                        if (transaction.AmountToPay() <= 0.0M)
                        {
                            Trace.TrcFull("A suspended transaction has an amount to pay <= 0.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        // A bill with a customer is accepted only when that customer's type is
                        // Identification.
                        if (transaction.Customer != null && transaction.Customer.Data.Type != DbCustomer.Types.Identification)
                        {
                            Trace.TrcFull("A suspended transaction contains a customer type different from 'identification only'.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        if (transaction.IsTransCausalMissing())
                        {
                            Trace.TrcFull("A suspended transaction not contains the transaction causal.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        // Called before the payments are inspected and before Total and
                        // AmountToPay are read below, in the same place PayTransaction calls it.
                        transaction.SetCalculateAllPromotions(this.BL, true);
                        bool hasUnusablePayment = false;
                        // The loop does not stop at the first hit. Any payment that needs a
                        // comment, or any card payment without an authorization, makes the whole
                        // bill unusable.
                        foreach (TransPayment transPayment in transaction.GetPayments(this.BL))
                        {
                            if (transPayment.Data.CommentRequired)
                                hasUnusablePayment = true;
                            if (transPayment.IsCreditCard && transPayment.CreditCardAuthorization == null)
                                hasUnusablePayment = true;
                        }
                        if (hasUnusablePayment)
                        {
                            Trace.TrcFull("A suspended transaction contains payments that require comments or not authorized credit card payments.\nThe transaction is not valid for the PayAtTable management.");
                            continue;
                        }
                        PayAtTableTransaction payAtTableTransaction = new PayAtTableTransaction();
                        payAtTableTransaction.TotalAmount = transaction.Total;
                        payAtTableTransaction.AmountToPay = transaction.AmountToPay();
                        // Echoes the requested code, unlike GetTableList, which reads each table's
                        // code from its record.
                        payAtTableTransaction.TableNum = tableCode;
                        payAtTableTransaction.BillNum = availableTable.BillNum;
                        payAtTableTransaction.Guests = availableTable.GuestsNum;
                        // True when any article on the bill was entered in Tip mode, such as one
                        // added by an earlier partial PayTransaction that carried a tip.
                        payAtTableTransaction.HasTip = transaction.GetTransactionItems<TransArticle>(true, null).Cast<TransArticle>().Where<TransArticle>(ta => ta.Entered == TransItem.EnterMode.Tip).Any<TransArticle>();
                        foreach (TransItem transItem in transaction.GetItems(typeof(TransItem), true))
                        {
                            // Builds the display line: the quantity text, followed by a newline if
                            // it is not empty, then the item description. The amount column starts
                            // as the item's own amount text and is replaced per item type below.
                            string quantityDescription = transItem.GetQuantityDescription(this.BL);
                            if (quantityDescription != "")
                                quantityDescription += "\n";
                            string description = quantityDescription + transItem.GetDescription(this.BL);
                            string amountDescription = transItem.GetAmountDescription(this.BL);
                            switch (transItem.ItemType)
                            {
                                case TransItem.ItemTypes.TransArticle:
                                    TransArticle transArticle = (TransArticle)transItem;
                                    if (transArticle.Excluded)
                                    {
                                        // Excluded articles show "off." when offered, "disc." when
                                        // discarded, and otherwise keep the default amount text.
                                        amountDescription = transArticle.Offered ? Trl.T("off.") : (transArticle.Discarded ? Trl.T("disc.") : amountDescription);
                                        break;
                                    }
                                    // Included articles show their total price in the local amount
                                    // format.
                                    amountDescription = transArticle.GetTotalPrice(this.BL).ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                    break;
                                case TransItem.ItemTypes.TransMenu:
                                    TransMenu transMenu = (TransMenu)transItem;
                                    if (transMenu.Excluded)
                                    {
                                        amountDescription = transMenu.Offered ? Trl.T("off.") : (transMenu.Discarded ? Trl.T("disc.") : amountDescription);
                                        break;
                                    }
                                    amountDescription = transMenu.GetTotalPrice(this.BL).ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                    break;
                                case TransItem.ItemTypes.TransTable:
                                    // Table items get an empty description, which drops them at
                                    // the check below unless OverrideListBoxParameters fills one
                                    // in.
                                    description = "";
                                    break;
                                case TransItem.ItemTypes.TransDiscount:
                                    amountDescription = ((TransDiscount)transItem).TotalDiscount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                    break;
                                case TransItem.ItemTypes.TransPayment:
                                    amountDescription = ((TransPayment)transItem).Amount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                    break;
                                case TransItem.ItemTypes.TransPromotion:
                                    TransPromotion transPromotion = (TransPromotion)transItem;
                                    // Promotions with a zero amount keep the default amount text.
                                    if (transPromotion.Amount != 0M)
                                    {
                                        amountDescription = transPromotion.Amount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                        break;
                                    }
                                    break;
                                case TransItem.ItemTypes.TransServiceSupplement:
                                    amountDescription = ((TransServiceSupplement)transItem).ServiceAmount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
                                    break;
                            }
                            bool drawItem = true;
                            bool insertSeparator = true;
                            Font font = null;
                            Color color = Color.Black;
                            // Passes the item's texts and display flags by ref. Only drawItem,
                            // description and amountDescription are used afterwards; font, color
                            // and separator are ignored here.
                            this.BL.PM.OverrideListBoxParameters(transItem, ref drawItem, ref description, ref amountDescription, ref font, ref color, ref insertSeparator);
                            // Only items still to be drawn that have a non-empty description are
                            // sent to the terminal.
                            if (drawItem && description != "")
                                payAtTableTransaction.Items.Add(new PayAtTableTransaction.Item(description, amountDescription));
                        }
                        atTableTransactionList.Add(payAtTableTransaction);
                    }
                }
            }
            // A list is returned only if at least one bill passed every check, so callers must
            // test the result's type.
            return atTableTransactionList.Count != 0 ? atTableTransactionList : PayAtTableResult.OnlyInvalidTransactionsPresent;
        }

        /// <summary>
        /// Lists every suspended bill the operator may take, across all tables, as summary entries
        /// without item lines. It first drops this terminal's locks, then filters out locked and
        /// closing-confirmed bills before loading them.
        /// </summary>
        private object GetTableList(Transaction trans, string terminalID, string operatorCode)
        {
            string transactionLockId = PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID);
            this.BL.DBM.Suspensions.UnlockAllTables(transactionLockId);
            DbOperator operatorByCode = this.BL.DB.GetOperatorByCode(operatorCode);
            if (operatorByCode == null)
                return PayAtTableResult.InvalidOperator;
            if (!this.BL.DBM.Suspensions.GetSuspendedTables(true, out DbSuspendedTable[] suspendedTables))
                return PayAtTableResult.InvalidTable;
            List<DbSuspendedTable> suspendedTableList = new List<DbSuspendedTable>();
            foreach (DbSuspendedTable suspendedTable in suspendedTables)
            {
                // A bill is kept only if the operator may work on it, it is not locked against
                // this terminal's key and till, and its closing is not already confirmed.
                if (this.BL.DBM.Suspensions.CanOperatorWorkOnTable(suspendedTable.TableID, operatorByCode.ID, suspendedTable) && !this.BL.DBM.Suspensions.IsTableLocked(suspendedTable.GUID, transactionLockId, this.BL.DB.Till.ID, out SuspensionsManager.TableLockedInformation _) && !suspendedTable.ConfirmClosing)
                    suspendedTableList.Add(suspendedTable);
            }
            if (suspendedTableList.Count == 0)
                return PayAtTableResult.InvalidTable;
            List<PayAtTableTransaction> atTableTransactionList = new List<PayAtTableTransaction>();
            foreach (DbSuspendedTable suspendedTable in suspendedTableList)
            {
                Transaction transaction = new Transaction(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, this.BL);
                // Bills that fail to load, or that are open in the caller's transaction, are
                // skipped without a trace.
                if (this.BL.DBM.Suspensions.RetrieveTable(ref transaction, suspendedTable.TableID, suspendedTable.BillNum, false, false, true, operatorByCode.ID) && !this.IsTableOpen(trans, suspendedTable))
                {
                    // The same rejection chain as GetTableData, written as else-if branches; only
                    // the last branch adds an entry.
                    if (transaction.Pricelevel == null)
                    {
                        Trace.TrcFull("A suspended transaction pricelevel is null.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else if (!transaction.GetHasSaleItemsDefined(this.BL))
                    {
                        Trace.TrcFull("A suspended transaction not contains items.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else if (!transaction.GetMenuFullySpecified(this.BL))
                    {
                        Trace.TrcFull("A suspended transaction contains a menu not complete.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else if (!transaction.CheckVoucherDifference(this.BL, false))
                    {
                        Trace.TrcFull("A suspended transaction contains a voucher difference.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else if (transaction.AmountToPay() <= 0.0M)
                    {
                        Trace.TrcFull("A suspended transaction has an amount to pay <= 0.\nThe transaction is not valid for the PayAtTable management.");
                    }
                    else
                    {
                        if (transaction.Customer != null && transaction.Customer.Data.Type != DbCustomer.Types.Identification)
                        {
                            Trace.TrcFull("A suspended transaction contains a customer type different from 'identification only'.\nThe transaction is not valid for the PayAtTable management.");
                        }
                        else
                        {
                            if (transaction.IsTransCausalMissing())
                            {
                                Trace.TrcFull("A suspended transaction not contains the transaction causal.\nThe transaction is not valid for the PayAtTable management.");
                            }
                            else
                            {
                                bool flag = false;
                                foreach (TransPayment transPayment in transaction.GetPayments(this.BL))
                                {
                                    if (transPayment.Data.CommentRequired)
                                        flag = true;
                                    if (transPayment.IsCreditCard && transPayment.CreditCardAuthorization == null)
                                        flag = true;
                                }
                                if (flag)
                                {
                                    Trace.TrcFull("A suspended transaction contains payments that require comments or not authorized credit card payments.\nThe transaction is not valid for the PayAtTable management.");
                                }
                                else
                                {
                                    // The table code is read from each bill's table record because
                                    // this list spans many tables; Items is left empty.
                                    PayAtTableTransaction atTableTransaction = new PayAtTableTransaction()
                                    {
                                        TotalAmount = transaction.Total,
                                        AmountToPay = transaction.AmountToPay(),
                                        TableNum = this.BL.DB.GetTableByID(suspendedTable.TableID).Code,
                                        BillNum = suspendedTable.BillNum,
                                        Guests = suspendedTable.GuestsNum
                                    };
                                    atTableTransactionList.Add(atTableTransaction);
                                }
                            }
                        }
                    }
                }
            }
            return atTableTransactionList.Count != 0 ? atTableTransactionList : PayAtTableResult.OnlyInvalidTransactionsPresent;
        }

        /// <summary>
        /// True only when the passed transaction has a table whose suspension GUID equals this
        /// bill's GUID. A null transaction or table gives false, and any exception is logged and
        /// also gives false.
        /// </summary>
        private bool IsTableOpen(Transaction transaction, DbSuspendedTable suspendedTable)
        {
            try
            {
                if (transaction?.Table != null)
                {
                    if (transaction.Table.Data.GUID == suspendedTable.GUID)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return false;
        }

        private PayAtTableResult LockTable(string terminalID, string operatorCode, string tableCode, int billNum)
        {
            // Dropping the terminal's earlier locks first means that, after a successful call,
            // only the newly requested bill is locked under this terminal's key.
            this.BL.DBM.Suspensions.UnlockAllTables(PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID));
            PayAtTableResult payAtTableResult = this.CheckOperatorTable(operatorCode, tableCode, out DbOperator op, out DbTable table);
            if (payAtTableResult != PayAtTableResult.OK)
                return payAtTableResult;
            // The parameterless constructor plus Init is used here; all bill content comes from
            // RetrieveTable.
            Transaction transaction = new Transaction();
            transaction.Init(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID);
            // The bill's GUID comes from the loaded transaction, and the hall ID from the table
            // record. A lock result whose IsLocked is true is reported as TableLocked; anything
            // else counts as OK.
            return !this.BL.DBM.Suspensions.RetrieveTable(ref transaction, table.ID, billNum, false, false, true, op.ID) ? PayAtTableResult.InvalidTable : (this.BL.DBM.Suspensions.LockSuspendedTable(transaction.Table.Data.GUID, PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID), op, new int?(table.HallID)).IsLocked ? PayAtTableResult.TableLocked : PayAtTableResult.OK);
        }

        private PayAtTableResult UnlockTable(string terminalID, string operatorCode, string tableCode, int billNum)
        {
            // Runs before CheckSuspendedTable, so the lock check there no longer finds this
            // terminal's own locks and reports TableLocked only for locks held under other keys.
            this.BL.DBM.Suspensions.UnlockAllTables(PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID));
            PayAtTableResult payAtTableResult = this.CheckOperatorTable(operatorCode, tableCode, out DbOperator op, out DbTable table);
            if (payAtTableResult != PayAtTableResult.OK)
                return payAtTableResult;
            // Checks the first suspended bill of this table for confirmed closing, operator
            // permission and locks before anything is released.
            PayAtTableResult suspendedTable = this.CheckSuspendedTable(table.ID, op.ID, terminalID);
            if (suspendedTable != PayAtTableResult.OK)
                return suspendedTable;
            Transaction transaction = new Transaction();
            transaction.Init(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID);
            if (!this.BL.DBM.Suspensions.RetrieveTable(ref transaction, table.ID, billNum, false, false, true, op.ID))
                return PayAtTableResult.InvalidTable;
            // Releases the retrieved bill's table suspension lock, passing true.
            this.BL.DBM.Suspensions.UnlockSuspendedTable(transaction.Table, true);
            return PayAtTableResult.OK;
        }

        /// <summary>
        /// Renders one bill as preprint text: the loaded transaction is serialized to printer XML
        /// and transformed with the pay-at-table preprint template. Failures return a
        /// PayAtTableResult, and when no template is found an empty string is returned.
        /// </summary>
        private object GetTestReceipt(string operatorCode, string tableCode, int billNum)
        {
            PayAtTableResult payAtTableResult = this.CheckOperatorTable(operatorCode, tableCode, out DbOperator op, out DbTable table);
            if (payAtTableResult != PayAtTableResult.OK)
                return payAtTableResult;
            // This handler alone also requires the PreprintTransaction permission.
            if (!this.BL.DB.GetPermissionByProfileFunction(op.PermissionProfileID, "PreprintTransaction"))
                return PayAtTableResult.NoPermission;
            // Operator 0 and a null terminal make CheckSuspendedTable skip its permission and lock
            // checks, so a bill locked elsewhere can still be preprinted.
            PayAtTableResult suspendedTable = this.CheckSuspendedTable(table.ID, 0, null);
            if (suspendedTable != PayAtTableResult.OK)
                return suspendedTable;
            Transaction transaction = new Transaction();
            transaction.Init(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID);
            if (!this.BL.DBM.Suspensions.RetrieveTable(ref transaction, table.ID, billNum, false, false, true, op.ID))
                return PayAtTableResult.InvalidTable;
            string xmlData = this.BL.SerializeToPrinter(transaction);
            string templateByIdOrFile = this.BL.DB.GetTemplateByIDOrFile(this.BL.DB.PayAtTablePreprintTemplateID, "");
            string data = "";
            if (templateByIdOrFile != "")
                data = this.BL.TransformXmlData(xmlData, templateByIdOrFile);
            return data;
        }

        /// <summary>
        /// Applies one terminal payment to a suspended bill. It returns the print image string when
        /// the bill ends fully paid and closed, the remaining amount as a decimal when the bill
        /// stays open, or a PayAtTableResult when validation fails.
        /// </summary>
        private object PayTransaction(
          string terminalID,
          string operatorCode,
          string tableCode,
          int billNum,
          decimal paymentAmount,
          decimal tipAmount,
          CreditCardAuthorization creditCardData,
          int countAlreadyPrintedReceipts = 0)
        {
            PayAtTableResult payAtTableResult = this.CheckOperatorTable(operatorCode, tableCode, out DbOperator op, out DbTable table);
            if (payAtTableResult != PayAtTableResult.OK)
                return payAtTableResult;
            // Confirms that the table's first suspended bill is not closing-confirmed, is workable
            // by this operator and is not locked under another key.
            PayAtTableResult suspendedTable = this.CheckSuspendedTable(table.ID, op.ID, terminalID);
            if (suspendedTable != PayAtTableResult.OK)
                return suspendedTable;
            Transaction transaction = new Transaction(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, this.BL);
            if (!this.BL.DBM.Suspensions.RetrieveTable(ref transaction, table.ID, billNum, false, false, true, op.ID))
                return PayAtTableResult.InvalidTable;
            // Set before the tip and payment are added, so the AmountToPay computed afterwards is
            // based on it.
            transaction.SetCalculateAllPromotions(this.BL, true);
            // A non-zero tip becomes an article entered in Tip mode, priced at tipAmount and
            // assigned to the operator. The total is then recalculated, e.g. a bill due 50 with a
            // tip of 5 is due 55.
            if (tipAmount != 0M)
            {
                transaction.AddArticle(this.BL, this.BL.SelectArticleByCode(this.BL.DB.GetArticleCodeByID(this.BL.DB.CreditCardTipArticleID), transaction.Pricelevel?.ID, true), new DbPrice[1]
                {
          new DbPrice() { Price = tipAmount }
                }, null, TransItem.EnterMode.Tip).OperatorID = op.ID;
                transaction.CalculateTransTotal(this.BL);
            }
            TransPayment transPayment;
            // A null authorization means a cash payment of the pay-at-table cash type. Otherwise a
            // card payment is made with its issuer assigned and the terminal ID recorded. Either
            // way the amount is paymentAmount plus tipAmount, e.g. 50 + 5 = 55 against 55 due.
            if (creditCardData == null)
            {
                transPayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, transaction, this.BL.DB.GetPaymentByID(this.BL.DB.PayAtTableCashPaymentID));
                transPayment.Amount = paymentAmount + tipAmount;
                transaction.AddItem(this.BL, transPayment);
            }
            else
            {
                transPayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, transaction, this.BL.DB.GetPaymentByID(this.BL.DB.PayAtTableCreditCardPaymentID));
                this.BL.CCM.AssignCreditCardIssuer(creditCardData);
                transPayment.CreditCardAuthorization = creditCardData;
                transPayment.Amount = paymentAmount + tipAmount;
                transPayment.PayAtTableTerminalID = terminalID;
                transaction.AddItem(this.BL, transPayment);
            }
            // Overpayment leaves a negative amount, e.g. 55 due and 60 paid gives -5. A cash
            // payment of -5 is then added as change, and the remainder is treated as zero.
            decimal num = transaction.AmountToPay();
            if (num < 0M)
            {
                TransPayment changePayment = new TransPayment(this.BL.DB.Counters.GetNextTransItemID(), this.BL.DB.Till.ID, this.BL.CurrentOperator, this.BL.DB.Till.ID, transaction, this.BL.DB.GetPaymentByID(this.BL.DB.PayAtTableCashPaymentID));
                changePayment.Amount = num;
                transaction.AddItem(this.BL, changePayment);
                num = 0M;
            }
            // Only a bill balanced to exactly zero is closed; e.g. paying 30 of 55 leaves 25,
            // skips this block and goes to re-suspension.
            if (num == 0M)
            {
                // Document numbers are assigned only when the bill has none yet.
                if (transaction.TransNum == 0)
                    transaction.SetDocumentNumbers(this.BL, this.BL.DB.Counters);
                // The paying operator becomes the cashier, and the date and bookkeeping date are
                // stamped just before closing.
                transaction.CashierID = op.ID;
                transaction.SetTransDate(this.BL.GetTransactionTimestamp());
                transaction.BookkeepingDate = this.BL.BookkeepingDate;
                // When the terminal has already printed receipts, their count is stored for the
                // receipt document type.
                if (countAlreadyPrintedReceipts > 0)
                    transaction.SetPrintCounter(this.BL, this.BL.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.Receipt, transaction), countAlreadyPrintedReceipts);
                // If CloseTransaction returns false, control falls through: the fully paid bill is
                // suspended again and 0 is returned.
                if (this.CloseTransaction(transaction))
                {
                    string xml = this.BL.SerializeToPrinter(transaction);
                    if (xml != null)
                    {
                        Trace.Trc("\n\n******************************************************************\n");
                        Trace.Trc(xml);
                        Trace.Trc("\n\n******************************************************************\n");
                        transaction.PrintJob = xml;
                        Trace.Trc("\n\n******************************************************************\n");
                        // The serialized bill is written to the journal and kept on PrintJob; the
                        // same XML feeds the bill template below.
                        this.BL.XmlTransactionToJournal(xml, Trl.TS("Transaction closed from PayAtTable"));
                        Trace.Trc("\n\n******************************************************************\n");
                    }
                    string templateByIdOrFile = this.BL.DB.GetTemplateByIDOrFile(this.BL.DB.PayAtTableBillTemplateID, "");
                    // The print image is the bill template applied to the XML, or empty when there
                    // is no template, and it is also the return value.
                    transaction.PrintImage = string.IsNullOrEmpty(templateByIdOrFile) ? "" : this.BL.TransformXmlData(xml, templateByIdOrFile);
                    return transaction.PrintImage;
                }
            }
            // Puts the bill, now carrying the new payment and tip, back into suspension and
            // signals SuspendedTablesChanged; the returned decimal is what is still owed.
            this.BL.DBM.Suspensions.SuspendTable(transaction, false);
            this.BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true);
            return num;
        }

        /// <summary>
        /// Reverses the transaction chosen by PrepareVoidTransaction and returns the reversal's
        /// print image. When nothing was prepared it returns an empty string.
        /// </summary>
        private object VoidTransaction(string terminalID, string operatorCode)
        {
            if (this.toVoidTransaction != null)
            {
                DbOperator operatorByCode = this.BL.DB.GetOperatorByCode(operatorCode);
                int num = 0;
                if (operatorByCode != null)
                    num = operatorByCode.ID;
                // An unknown operator code, or an operator whose ID is 0, falls back to the
                // operator recorded on the original transaction.
                if (num == 0)
                    num = this.toVoidTransaction.OperatorID;
                // DeleteTransaction is given the stored transaction's number, the current time,
                // its original date and the StornoTransaction delete type; the transaction it
                // returns is what is journaled, printed and saved below.
                Transaction transaction = this.BL.DeleteTransaction(this.toVoidTransaction.TransNum, num, DateTime.Now, this.toVoidTransaction.GetTransDate(this.BL), TransactionResumeData.DeleteTypes.StornoTransaction, false);
                string xml = this.BL.SerializeToPrinter(transaction);
                if (xml != null)
                {
                    Trace.Trc("\n\n******************************************************************\n");
                    Trace.Trc(xml);
                    Trace.Trc("\n\n******************************************************************\n");
                    transaction.PrintJob = xml;
                    Trace.Trc("\n\n******************************************************************\n");
                    this.BL.XmlTransactionToJournal(xml, Trl.TS("Transaction closed from PayAtTable"));
                    Trace.Trc("\n\n******************************************************************\n");
                }
                string templateByIdOrFile = this.BL.DB.GetTemplateByIDOrFile(this.BL.DB.PayAtTableBillTemplateID, "");
                transaction.PrintImage = string.IsNullOrEmpty(templateByIdOrFile) ? "" : this.BL.TransformXmlData(xml, templateByIdOrFile);
                // Saved only after PrintImage is set, so the stored reversal carries its rendered
                // image.
                this.BL.DB.SaveTransaction(transaction, true, this.BL.Training);
                return transaction.PrintImage;
            }
            return "";
        }

        /// <summary>
        /// Searches the current bookkeeping day's transaction files for a card payment matching the
        /// given authorization and reference numbers. It returns true only when a match is found
        /// that is not already deleted.
        /// </summary>
        private object PrepareVoidTransaction(
          string terminalID,
          string operatorCode,
          string authorizationNumber,
          string referenceNumber)
        {
            Trace.Log("Deleting transaction via PayAtTableManager. Authorization number:{0}, reference number:{1}", new object[2]
            {
         authorizationNumber,
         referenceNumber
            });
            DbOperator operatorByCode = this.BL.DB.GetOperatorByCode(operatorCode);
            int num = 0;
            if (operatorByCode != null)
                num = operatorByCode.ID;
            // The permission check runs only for a known operator with a positive ID; an unknown
            // code skips it.
            if (num > 0 && !this.BL.CheckPermission(num, 40.ToString()))
                return false;
            // Cleared before the search, so a failed search leaves no earlier match for
            // VoidTransaction.
            this.toVoidTransaction = null;
            // The date, formatted as yyyy-MM-dd, is appended straight to TransactionsBaseDir with
            // no separator added, so the base path must end with one.
            string path = this.BL.DB.TransactionsBaseDir + this.BL.BookkeepingDate.ToString("yyyy-MM-dd");
            if (Directory.Exists(path))
            {
                // Training mode searches only training files and normal mode only regular
                // transaction files; both patterns need a '#' in the file name.
                string searchPattern = this.BL.Training ? "*Training*#*.xml" : "*Trn*#*.xml";
                foreach (string file in Directory.GetFiles(path, searchPattern))
                {
                    Transaction transaction = this.BL.DB.DeserializeTransactionFromFile(file);
                    foreach (TransPayment transPayment in transaction.GetPayments(this.BL))
                    {
                        // An empty number matches any value, so with both numbers empty the first
                        // authorized card payment found is chosen.
                        if (transPayment.IsCreditCard && transPayment.CreditCardAuthorization != null && (string.IsNullOrEmpty(authorizationNumber) || transPayment.CreditCardAuthorization.AuthorizationNumber == authorizationNumber) && (string.IsNullOrEmpty(referenceNumber) || transPayment.CreditCardAuthorization.ReferenceNumber == referenceNumber))
                        {
                            this.toVoidTransaction = transaction;
                            break;
                        }
                    }
                    // Stops at the first matching file, in the order Directory.GetFiles returns
                    // them.
                    if (this.toVoidTransaction != null)
                        break;
                }
            }
            if (this.toVoidTransaction == null)
            {
                Trace.Log("Transaction to delete via pay at table manager not found");
                return false;
            }
            // A deleted match still stays in the field, but the method reports false.
            if (this.toVoidTransaction.Deleted)
                return false;
            return true;
        }

        /// <summary>
        /// Checks only the first suspended bill whose table ID matches, whatever its bill number.
        /// The order of checks is: confirmed closing, then operator permission (skipped for
        /// operator 0), then a lock under another key (skipped for a null terminal).
        /// </summary>
        private PayAtTableResult CheckSuspendedTable(
          int tableID,
          int operatorID,
          string terminalID)
        {
            // A false return means the suspended list could not be read, which is reported like a
            // missing table.
            if (!this.BL.DBM.Suspensions.GetSuspendedTables(true, out DbSuspendedTable[] suspendedTables))
                return PayAtTableResult.InvalidTable;
            foreach (DbSuspendedTable suspendedTable in suspendedTables)
            {
                if (suspendedTable.TableID == tableID)
                {
                    if (suspendedTable.ConfirmClosing)
                    {
                        Trace.Trc("CheckSuspendedTable: OnlyInvalidTransactionsPresent");
                        return PayAtTableResult.OnlyInvalidTransactionsPresent;
                    }
                    if (operatorID != 0 && !this.BL.DBM.Suspensions.CanOperatorWorkOnTable(tableID, operatorID, suspendedTable))
                    {
                        Trace.Trc("CheckSuspendedTable: NoTablePermissions");
                        return PayAtTableResult.NoTablePermissions;
                    }
                    if (terminalID != null && this.BL.DBM.Suspensions.IsTableLocked(suspendedTable.GUID, PayAtTableManager.GetLockAdditionalKeyFromTerminalId(terminalID), this.BL.DB.Till.ID, out SuspensionsManager.TableLockedInformation _))
                    {
                        Trace.Trc("CheckSuspendedTable: TableLocked");
                        return PayAtTableResult.TableLocked;
                    }
                    return PayAtTableResult.OK;
                }
            }
            // No suspended bill for the table also gives InvalidTable.
            return PayAtTableResult.InvalidTable;
        }

        /// <summary>
        /// Closes a fully paid bill and returns false, changing nothing, when AllowCloseTransaction
        /// refuses.
        /// </summary>
        private bool CloseTransaction(Transaction transaction)
        {
            Trace.Trc("Start CloseTransaction from PayAtTable");
            if (!this.BL.PM.AllowCloseTransaction(transaction))
                return false;
            Trace.Trc("CloseTransaction from PayAtTable: after BeforeCloseTransaction");
            if (transaction.Table != null)
            {
                Transaction m = transaction;
                // Halls that require confirmed closing keep the bill suspended with ConfirmClosing
                // set, which removes it from later listings and payments. Other halls clear the
                // suspension outright.
                if (m.Table.Hall.ConfirmTableClosing)
                {
                    m.Table.Data.ConfirmClosing = true;
                    Trace.Trc("CloseTransaction from PayAtTable: before SuspendTable");
                    // If suspending with true fails, up to three more tries are made with false.
                    // If they all fail, only a trace is written and closing continues.
                    if (!this.BL.DBM.Suspensions.SuspendTable(m, true))
                    {
                        bool val = false;
                        for (int index = 0; !val && index < 3; ++index)
                            val = this.BL.DBM.Suspensions.SuspendTable(m, false);
                        if (!val)
                            Trace.Trc("Unable to suspend the confirm closing");
                    }
                }
                else
                {
                    this.BL.DBM.Suspensions.ClearSuspendTable(m.Table.Data, false, "CloseTransaction1");
                }
                Trace.Trc("CloseTransaction from PayAtTable: before SuspendedTablesChanged event");
                // Raised once for every table bill, whichever branch was taken.
                this.BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true);
            }
            // Retries with no delay until SendTransactionToFiscalUnit returns true, so saving
            // happens only after the fiscal unit accepts the transaction.
            while (!this.BL.MC.SendTransactionToFiscalUnit(this.BL, transaction, FiscalUnitTransactionData.TransactionTypes.Transaction))
        ;
            Trace.Trc("CloseTransaction from PayAtTable: before SaveTransaction");
            // The bill is saved after fiscal submission, then AfterCloseTransaction and the menus
            // cache cleanup run; true is returned once all of these finish.
            this.BL.DB.SaveTransaction(transaction, true, this.BL.Training);
            Trace.Trc("CloseTransaction from PayAtTable: after SaveTransaction");
            this.BL.PM.AfterCloseTransaction(transaction);
            this.BL.SupplementsManager.CleanTransactionMenusCache(transaction);
            return true;
        }
    }
}
