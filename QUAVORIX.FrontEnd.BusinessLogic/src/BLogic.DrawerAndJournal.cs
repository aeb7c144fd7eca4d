/*
 * Handles card ejection, change dispensing, journal writing, printout choice, drawer counts,
 * drawer closing, presence control, price changes and login unlocking for the till's business
 * logic. Device actions go through CoordinEvent, which returns the device's answer or null. Text
 * goes to the journal through JM, either item by item or as an XML transaction rendered through a
 * print template. SetPrintoutType stores a manual choice in
 * CurrentTransaction.ManualPrintoutSelected, and GetCurrentPrintout returns that choice before
 * looking at the payments. Several flows first ask for an operator login and check permissions,
 * then show a choice list, and let PM hooks change or stop the operation before anything is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using System.Data;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using System.Threading;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using System.Xml.Serialization;
using QUAVORIX.Serialization;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable
                                        , IArticleLogic, IBarcodeLogic
                                        , ITransactionLogic
                                        , IVersionRepository
    {
        #region Transaction

        /// <summary>
        /// Asks the reader to eject the customer's card and loops until the device reports it
        /// ejected. While the card stays in, the displays show the balance or a remove-card prompt
        /// and beep every 100 ms. A warning may also ask the user to remove the card.
        /// </summary>
        public void EjectCard(TransCustomer customer, bool showBalance, bool showMessage, bool skipEnableReaders)
        {
            CardInfo info = null;
            // A null customer means there is no card to eject, so the method returns before any
            // device call.
            if (customer != null)
                info = customer.Info;
            else
                return;

            if (info != null && info.SkipEjectCard)
            {
                return;
            }

            // The caller's showBalance can only be narrowed here. For prepayment and credit cards
            // the matching system parameter decides, and other card types keep the caller's value.
            if (customer != null && showBalance)
            {
                if (customer.CardType == DbCustomer.Types.Prepayment)
                    showBalance = DB.SystemParameters.ShowPrepayBalance;
                else if (customer.CardType == DbCustomer.Types.Credit)
                    showBalance = DB.SystemParameters.ShowCreditBalance;
            }
            // Tracks whether the display state was pushed, so Push and its matching Pop each
            // happen at most once however many times the loop retries.
            bool popped = false;
            // The finally block closes the warning on every exit path, including the early return
            // when the device answers null.
            try
            {
                bool ejected;
                do
                {
                    object obj = CoordinEvent(BLogicEvents.EjectCard, info, skipEnableReaders);
                    //if null the device is not present.Return.
                    if (obj == null)
                        return;
                    ejected = (bool)obj;

                    if (!ejected)
                    {// led/action not activated since card is not in the reader
                        // Only the first failed eject pushes the display state and shows the
                        // balance or remove prompt. Later retries only sleep and beep.
                        if (!popped)
                        {
                            UpdateDisplays(display => display.Push());
                            popped = true;

                            if (customer != null && showBalance)
                                UpdateDisplays(display => display.AfterWriteCard(customer));
                            else
                                UpdateDisplays(display => display.RemoveCard());

                            if (showMessage)
                                WarningError(Trl.T("Remove the card from the reader"));
                        }

                        Thread.Sleep(100);
                        UpdateDisplays(display => display.Beep());
                    }
                    else
                    {
                        // Restores the display state pushed on the first failed attempt. On a
                        // first-try eject nothing was pushed, so nothing is popped.
                        if (popped)
                        {
                            UpdateDisplays(display => display.Pop());
                            WarningClose(false);
                        }
                    }
                }
                while (!ejected);
            }
            finally
            {
                WarningClose(false);
            }
        }

        /// <summary>
        /// Returns the amount the coin dispenser actually paid out. This can be less than
        /// cashChange, and callers need it to know what is still owed. Zero or negative change, or
        /// a null result because no dispenser answered, gives 0 without an error.
        /// </summary>
        public decimal DispenseChange(decimal cashChange)
        {
            if (cashChange > 0)
            {
                CoinDispenserResult coinDispenserResult = (CoinDispenserResult)CoordinEvent(BLogicEvents.GiveCashChange, cashChange, null);
                if (coinDispenserResult != null)
                {
                    // On a failure the dispensed amount is still returned after the message, so a
                    // partial payout is not lost. A missing message is replaced with a generic
                    // one.
                    if (!coinDispenserResult.Ok)
                    {
                        if (coinDispenserResult.ErrorMessage == null)
                            coinDispenserResult.ErrorMessage = Trl.T("The coin dispenser returned an error.\nCheck the given change!");
                        MsgError(coinDispenserResult.ErrorMessage);
                    }
                    return coinDispenserResult.DispensedAmount;
                }
                else
                    return 0;
            }
            else
                return 0;
        }

        public void NoteRead(NoteInfo info)
        {
            PM.NoteRead(info);
        }
        
        #region Journal
        /// <summary>
        /// Writes an XML transaction to the journal. Under unit tests it runs on the calling thread
        /// so the journal text exists when the call returns. Otherwise it is queued on the thread
        /// pool and the caller does not wait.
        /// </summary>
        public virtual void XmlTransactionToJournal(string xmlTransaction, string jrnEntryHeader)
        {
            var param = new transactionToJournalInfo
            {
                JrnEntryHeader = jrnEntryHeader,
                XmlTransaction = xmlTransaction
            };

            if (DBM.UnitTestRunning)
                xmlTransactionToJournal(param);
            else 
                ThreadPool.QueueUserWorkItem(xmlTransactionToJournal, param);
        }

        /// <summary>
        /// Runs as a thread-pool callback, so it takes an object and casts it back. The empty catch
        /// keeps a template or journal error from escaping a pool thread, where an unhandled
        /// exception would end the process.
        /// </summary>
        private void xmlTransactionToJournal(object transToJournalInfo)
        {
            try
            {
                var param = (transactionToJournalInfo)transToJournalInfo;

                Trace.Trc("\r\n******************************************************************\r\n");
                // Loads the journal template by the till's template ID or from the named file. MC
                // can then decide that journal printing is skipped for it.
                string template = DB.GetTemplateByIDOrFile(DB.Till.JournalTemplateID, "JournalTemplate.xslt");
                
                if (MC.ShouldAbortJournalPrint(template))
                    return;                
                
                // An empty header adds no timestamped heading line; only the opening marker
                // follows.
                if (param.JrnEntryHeader != "")
                    JM.JournalTime(this, param.JrnEntryHeader);
                JM.JournalTime(this, "----------->");
                // The transaction XML is rendered with the template. The rendered text is passed
                // to the PrintJournal event, and the string it returns is what gets journaled,
                // between the opening and closing markers.
                string result = TemplateHelper.ProcessPrint(template, param.XmlTransaction, false, false);
                JM.Journal(this, (string)CoordinEvent(BLogicEvents.PrintJournal, result, null));
                JM.JournalTime(this, "<-----------");
                Trace.Trc("\r\n******************************************************************\r\n");
            }
            catch { }
        }

        /// <summary>
        /// Journals every top-level item of the transaction between arrow markers. Each item
        /// recurses into its own sub-items, so the output is a depth-first list.
        /// </summary>
        private void TransactionItemsToJournal(Transaction trans, bool includeTime)
        {
            JM.Journal(this, "----------->\r\n" , includeTime);
            for (int i = 0; i < trans.SubItemsCount; ++i)
                TransactionItemToJournal(trans[i], includeTime);
            JM.Journal(this, "<-----------\r\n", includeTime);
        }

        /// <summary>
        /// Builds one journal line per item as quantity, " x ", description and an amount, then
        /// recurses into sub-items. Example: quantity description "2", description "Cola" and total
        /// 3 give "2 x Cola 3.00" in the local amount format. An empty quantity drops the " x ".
        /// </summary>
        private void TransactionItemToJournal(TransItem transItem, bool includeTime)
        {
            string description;
            if (transItem is TransArticle)
            {
                TransArticle ta = transItem as TransArticle;
                description = ta.GetQuantityDescription(this);
                if (description != "")
                    description += " x ";
                description += ta.GetDescription(this)
                    + " "
                    + ta.GetTotalPrice(this).ToString(Trl.AmountFormatString, Trl.LocalFormat);
            }
            else if (transItem is TransDiscount)
            {
                TransDiscount td = transItem as TransDiscount;
                description = td.GetQuantityDescription(this);
                if (description != "")
                    description += " x ";
                description += td.GetDescription(this)
                    + " "
                    + td.TotalDiscount.ToString(Trl.AmountFormatString, Trl.LocalFormat);
            }
            else if (transItem is TransMenu)
            {
                TransMenu tm = transItem as TransMenu;
                description = tm.GetQuantityDescription(this);
                if (description != "")
                    description += " x ";
                description += tm.GetDescription(this)
                    + " "
                    + tm.GetTotalPrice(this).ToString(Trl.AmountFormatString, Trl.LocalFormat);
            }
            else
            {
                description = transItem.GetQuantityDescription(this);
                if (description != "")
                    description += " x ";
                description += transItem.GetDescription(this);
            }
            JM.Journal(this, description, includeTime);
            for (int i = 0; i < transItem.SubItemsCount; ++i)
                TransactionItemToJournal(transItem[i], includeTime);
        }
        #endregion

        #endregion

        #region PutDown
        //PutDown
        public DbPayment.PrintoutType GetCurrentPrintout(Transaction transaction)
        {
            DbPayment.PrintoutType printoutType = DbPayment.PrintoutType.KeepDefault;
            if (transaction != null)
            {
                if (transaction.ManualPrintoutSelected != DbPayment.PrintoutType.KeepDefault)
                    return transaction.ManualPrintoutSelected;

                TransPayment[] payments = transaction.GetPayments(this, null);
                foreach (var payment in payments)
                {
                    // The enum values are compared as integers. Example: payments set to values 2
                    // and 3 give the value-3 printout, whatever order the payments come in.
                    int lastPrintoutValue = Convert.ToInt32(printoutType);
                    int paymentPrintoutVal = Convert.ToInt32(payment.Data.Printer);

                    // When a printout is mandatory, payments asking for Bill are ignored so they
                    // cannot pull the result toward Bill.
                    if (DB.Till.PrintoutMandatory && payment.Data.Printer == DbPayment.PrintoutType.Bill)
                        continue;

                    if (paymentPrintoutVal > lastPrintoutValue)
                        printoutType = payment.Data.Printer;
                }
            }
            // Fallback: a mandatory printout, or a transaction that must be printed, gives
            // Receipt. Bill results only when the printout is optional and the empty-transaction
            // rule applies.
            if (printoutType == DbPayment.PrintoutType.KeepDefault)
            {
                bool dontPrintIsOk = DontPrintEmpyTransaction(transaction);
                printoutType = (DB.Till.PrintoutMandatory || !dontPrintIsOk) ? DbPayment.PrintoutType.Receipt : DbPayment.PrintoutType.Bill;
            }
            return printoutType;
        }


        /// <summary>
        /// Counts a transaction as having content when it has at least one non-deleted article or
        /// any prepayment item. A null transaction counts as empty.
        /// </summary>
        private bool TransactionContainItemsNotDeletedOrPrepayments(Transaction transaction)
        {
            if (transaction == null)
                return false;
            bool containDrinks = transaction.GetTransactionItems<TransArticle>(true).Where(item => !item.Deleted).ToList().Any();
            bool containPrepayment = transaction.GetTransactionItems<TransPrepayment>(true).Count > 0;
            return containDrinks | containPrepayment;
        }

        /// <summary>
        /// True only when the till is set not to print empty transactions and the transaction has
        /// no such content.
        /// </summary>
        public bool DontPrintEmpyTransaction(Transaction transaction)
        {
            return DB.Till.DontPrintEmptyTransactions && !TransactionContainItemsNotDeletedOrPrepayments(transaction);
        }

        /// <summary>
        /// Records a manual printout choice on the current transaction only when its condition
        /// holds: Bill needs an optional printout, Receipt a printer or fiscal printer, and both
        /// slip types a slip printer. If the condition fails, the earlier choice stays.
        /// </summary>
        public void SetPrintoutType(DbPayment.PrintoutType printType)
        {
            switch (printType)
            {
                case DbPayment.PrintoutType.NoPrintout:
                    // NoPrintout does not touch the print-button flags, unlike the other cases.
                    CurrentTransaction.ManualPrintoutSelected = DbPayment.PrintoutType.NoPrintout;
                    break;
                case DbPayment.PrintoutType.Bill:
                    if (!DB.Till.PrintoutMandatory)
                    {
                        CurrentTransaction.ManualPrintoutSelected = DbPayment.PrintoutType.Bill;
                        keyPrintoutTypeActivation(false, false, false);
                    }
                    break;
                case DbPayment.PrintoutType.Receipt:
                    if (IsPrinterPresent() || IsFiscalPrinterPresent())
                    {
                        CurrentTransaction.ManualPrintoutSelected = DbPayment.PrintoutType.Receipt;
                        keyPrintoutTypeActivation(true, false, false);
                    }
                    break;
                case DbPayment.PrintoutType.SlipRG:
                    if ((bool)CoordinEvent(BLogicEvents.IsSlipPrinterPresent, null))
                    {
                        CurrentTransaction.ManualPrintoutSelected = DbPayment.PrintoutType.SlipRG;
                        keyPrintoutTypeActivation(false, false, true);
                    }
                    break;
                case DbPayment.PrintoutType.SlipRS:
                    if ((bool)CoordinEvent(BLogicEvents.IsSlipPrinterPresent, null))
                    {
                        CurrentTransaction.ManualPrintoutSelected = DbPayment.PrintoutType.SlipRS;
                        // For an RS slip the bill flag is also raised when a fiscal printer is
                        // present that does not manage fiscal invoices directly.
                        if (IsFiscalPrinterPresent() && !(bool)CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect, null))
                            keyPrintoutTypeActivation(true, true, false);
                        else
                            keyPrintoutTypeActivation(false, true, false);
                    }
                    break;
            }
        }
        //PutDown
        #endregion

        #region shift
        //PutUp
        public void ProcessDrawerCountForAnotherShift(int shiftLevel)
        {
            bool OtherUserCount = false;
            DbShift.ClosingType shiftClosingType;
            int operatorID = 0;

            if (shiftLevel == (int)DbShift.ShiftLevel.Primary) shiftClosingType = DB.Shop.PrimaryShiftType;
            else shiftClosingType = DB.Shop.SecondaryShiftType;
            // End-of-day closing has no per-shift drawer count, so the function is refused.
            if (shiftClosingType == DbShift.ClosingType.EndOfDay)
            {
                MsgError(Trl.T("This function is not supported in this shop"));
                return;
            }

            DbOperator opr;
            string temp;

            GetOperatorLogin(out opr, out temp, Trl.T("Please enter your credentials"));
            if (opr == null)
                return;

            // FinalDrawerCount is always required. A primary shift also requires CloseTill.
            if (!CheckPermission(opr.ID, "FinalDrawerCount")
                || ((shiftLevel == (int)DbShift.ShiftLevel.Primary) && !CheckPermission(opr.ID, "CloseTill")))
            {
                MsgWarning(Trl.T("You are not allowed to perform a drawer count"));
                return;
            }

            // Only operator-based closing types filter shifts by the logged-in operator. Other
            // types leave operatorID at 0.
            if (shiftClosingType == DbShift.ClosingType.ByOperator
                || shiftClosingType == DbShift.ClosingType.ByTillOperator)
            {
                operatorID = opr.ID;
            }

            if (operatorID != 0 && CheckPermission(opr.ID, "OtherOperatorCount"))
            {
                MessageBoxParameters mBoxParam = new MessageBoxParameters
                {
                    Message = Trl.T("Do you want to perform the drawer count for you\nor for someone else ?"),
                    Icon = MessageBoxParameters.Icons.Question
                };
                mBoxParam.ButtonsText.Clear();
                mBoxParam.ButtonsText.Add(Trl.T("Current Operator"));
                mBoxParam.ButtonsText.Add(Trl.T("Another Operator"));

                // The answer is the index of the pressed button, so 1 means "Another Operator".
                // The operator filter is then cleared, and the operator's own shifts are skipped
                // when the list is built.
                if (SafeConvert.ToInt32(MessageBox(mBoxParam)) == 1)
                {
                    OtherUserCount = true;
                    operatorID = 0;
                }
            }

            DbShift[] shifts = DB.GetNonCountedShifs((DbShift.ShiftLevel)shiftLevel, operatorID);
            // Offline counting is allowed only when one of the shift levels closes by operator.
            // This check returns before the language is switched, so there is nothing to restore.
            if (DB.Shop.PrimaryShiftType != DbShift.ClosingType.ByOperator
                && DB.Shop.SecondaryShiftType != DbShift.ClosingType.ByOperator
                && !DBM.Online)
            {
                Trace.Trc("The drawer count cannot be performed if till is\noffline and closing type is not by operator");
                return;
            }

            // Saves the current operator language so each later exit can restore it. A language of
            // 0 means the system language.
            string lang = Trl.GetOperatorLanguage();
            if (opr.Language == 0)
            { //for system language
                Trl.SetOperatorLanguage(Trl.GetSystemLanguage());
            }
            else
            {
                Trl.SetOperatorLanguage(Trl.HashToLanguageCode(opr.Language));
            }

            ChoiceListParameters cListParam = new ChoiceListParameters(Trl.T("Select shift to count"), true, "ProcessDrawerCountForAnotherShift")
            {
                HeightPercent = 200
            };

            // Column widths for date, date and operator/till text, summing to 100.
            List<int> widths = new List<int>();
            widths.AddRange(new int[] { 20, 20, 60 });
            cListParam.CellLines = new List<ChoiceListLine>();

            //Fonts
            cListParam.ListFont = new Font("Arial", 11, FontStyle.Regular);

            // The header line is not selectable and always sits at index 0 of CellLines.
            var headerLine = new ChoiceListLine(null, false);
            headerLine.AddCell(widths[0], Trl.T("Open Date"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);
            headerLine.AddCell(widths[1], Trl.T("Close Date"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);
            headerLine.AddCell(widths[2], Trl.T("Operator / Till"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);
            cListParam.CellLines.Add(headerLine);

            for (int i = 0; i < shifts.Length; i++)
            {
                DbShift shift = shifts[i];
                if (OtherUserCount && shift.OperatorID == opr.ID)
                    continue;

                var dataCell = new ChoiceListLine(shift, true);

                dataCell.AddCell(widths[0], shift.OpeningDate.ToString("g"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);
                dataCell.AddCell(widths[1], shift.ClosingDate.ToString("g"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);
                string text = "";

                // Operator code and description are shown only for operator-closed shifts. The
                // till goes on a new line after them when both are present.
                if (shift.OperatorID != 0)
                {
                    if (shift.Type == DbShift.ClosingType.ByOperator
                        || shift.Type == DbShift.ClosingType.ByTillOperator)
                    {
                        var closingStaff = DB.GetOperatorByID(shift.OperatorID);
                        if (closingStaff != null)
                            text += Trl.T("{0} - {1}", closingStaff.Code, closingStaff.Description);
                    }
                }
                if (shift.TillID != 0)
                {
                    var till = DB.GetTillByID(shift.TillID);
                    if (till != null)
                    {
                        if (text != "")
                            text += "\n";
                        text += Trl.T("{0} - {1}", till.Code, till.Description);
                    }
                }
                dataCell.AddCell(widths[2], text, ContentAlignment.TopLeft, ChoiceListLineCellGrid.LeftRight);

                cListParam.CellLines.Add(dataCell);
            }

            // A count of 1 means only the header was added, so no shift was left to count.
            if (cListParam.CellLines.Count <= 1)
            {
                MsgWarning(Trl.T("There are no shifts without final drawer count"));
                Trl.SetOperatorLanguage(lang);
                return;
            }

            // A cancelled choice returns null and skips the count. The language is restored either
            // way.
            DbShift selectedShift = ChoiceList(cListParam) as DbShift;
            if (selectedShift != null)
                ProcessDrawerContents(DrawerCountType.Final, CallingDrawerCount.ByClosing, ref selectedShift, opr, null);
            Trl.SetOperatorLanguage(lang);
        }

        /// <summary>
        /// Stores the manual bill, invoice and receipt flags, then raises SetPrintButtonsByKey so
        /// the print buttons can reflect them.
        /// </summary>
        private void keyPrintoutTypeActivation(bool printBill, bool manualInvoice, bool manualReceipt)
        {
            ManualBillActive = printBill;
            this.ManualInvoiceActive = manualInvoice;
            this.ManualReceiptActive = manualReceipt;
            CoordinEvent(BLogicEvents.SetPrintButtonsByKey, null);
        }

        //PutUp
        #endregion

        //PutDown

        public void AskCloseDrawer(string changeMsg)
        {
            if (!(bool)CoordinEvent(BLogicEvents.IsDrawerOpen, null))
                return;
            try
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                if (changeMsg != "")
                    changeMsg += "\n";
                DateTime start = DateTime.Now;
                WarningInformation(Trl.T("{0}Close the drawer to continue", changeMsg));
                // Polls every 200 ms. Each pass gives PM the milliseconds elapsed since the
                // prompt, e.g. about 600 after three passes, so it can react to a drawer left
                // open.
                while ((bool)CoordinEvent(BLogicEvents.IsDrawerOpen, null))
                {
                    bool drawerStateError;
                    PM.ForceDrawerClose((int)(DateTime.Now - start).TotalMilliseconds, out drawerStateError);
                    // On a drawer-state error, drawer checking is switched off for the till and
                    // the wait ends instead of looping forever.
                    if (drawerStateError)
                    {
                        DB.Till.NoDrawerCheck = true;
                        break;
                    }
                    Thread.Sleep(200);
                }
                Trace.Trc("The drawer was closed");
            }
            finally
            {
                WarningClose(true);
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
            }
        }

        /// <summary>
        /// Records a clock-in or clock-out for an operator and prints it with the given template.
        /// It repeats the login until it succeeds or is cancelled. It warns on two Ins or two Outs
        /// in a row and lets PM complete or veto the record before it is saved.
        /// </summary>
        public void ProcessPresenceControl(int templateID)
        {
            DbOperator opr = null;
            bool waitCode = true;
            GetOperatorLoginResult glr = GetOperatorLoginResult.OperationCanceled;
            while (waitCode)
            {
                string logError;
                glr = GetOperatorLogin(out opr, out logError, Trl.T("Presence Control Usercode"));
                switch (glr)
                {
                    case GetOperatorLoginResult.ManualLogin:
                        if (opr == null)
                            MsgError(Trl.T("Invalid usercode or password"));
                        else
                            waitCode = false;
                        break;
                    case GetOperatorLoginResult.WaiterKeyLogin:
                        if (opr == null)
                            MsgError(Trl.T("Invalid waiter key\n{0}", logError ));
                        else
                            waitCode = false;
                        break;
                    case GetOperatorLoginResult.OperationCanceled:
                        return;
                    // A removed waiter key neither ends the loop nor shows an error; the login is
                    // asked again.
                    case GetOperatorLoginResult.WaiterKeyRemoved:
                        break;
                }
            }

            PresenceOperation presenceOperation = PresenceOperationForm();

            if (presenceOperation != PresenceOperation.Cancel)
            {
                DbPresenceOperation lastPresenceOperation = DB.GetLastPresenceOperation(opr.ID);
                if (lastPresenceOperation != null)
                {
                    // Two Ins or two Outs in a row need confirmation. Refusing ends the method
                    // before anything is saved.
                    if (lastPresenceOperation.OperationType == DbPresenceOperation.Types.In
                        && presenceOperation == PresenceOperation.In
                        && !MsgQuestion(Trl.T("Warning: last operation for operator {0} {1}\nwas an In operation.\nDo you want to continue?", opr.Code, opr.Description)))
                        return;
                    if (lastPresenceOperation.OperationType == DbPresenceOperation.Types.Out
                        && presenceOperation == PresenceOperation.Out
                        && !MsgQuestion(Trl.T("Warning: last operation for operator {0} {1}\nwas an Out operation.\nDo you want to continue?", opr.Code, opr.Description)))
                        return;
                }

                DbPresenceOperation newPresenceOperation = new DbPresenceOperation();
                newPresenceOperation.OperationType = presenceOperation == PresenceOperation.In ? DbPresenceOperation.Types.In : DbPresenceOperation.Types.Out;
                newPresenceOperation.TillID = DB.Till.ID;
                newPresenceOperation.ShopID = DB.Shop.ID;
                newPresenceOperation.OperatorID = opr.ID;
                newPresenceOperation.Timestamp = SystemTime;

                // PM fills in or vetoes the new record. When it sets stopExecution, nothing is
                // saved or printed.
                bool stopExecution = false;
                PM.CompletePresenceControlOperation(newPresenceOperation, lastPresenceOperation, ref stopExecution);
                if (!stopExecution)
                {
                    DB.SavePresenceControlOperation(newPresenceOperation);
                    PrintPresenceControlOperation(newPresenceOperation, templateID, lastPresenceOperation);
                }
            }

            // A waiter-key login asks for that key to be removed. If the operator logged in at the
            // till uses a key, that key is then asked for again.
            if (glr == GetOperatorLoginResult.WaiterKeyLogin)
            {
                CoordinEvent(BLogicEvents.RemoveWaiterKey, Trl.T("Please remove your key"));
            }
            if (CurrentOperator != null && CurrentOperator.LoginWithKey)
            {
                CoordinEvent(BLogicEvents.ReinsertWaiterKey, new ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)));
            }
        }


        /// <summary>
        /// Changes an article's price in one price level the operator can see. Articles marked
        /// NoPriceChange, articles with a unit-of-measure group, and changes PM refuses are
        /// rejected. The change is sent through MSP and written to the journal.
        /// </summary>
        private void ProcessChangeArticlePrice(bool changeInCentralDB, Transaction transaction)
        {
            if (!CheckPermission("ChangePrice"))
                return;

            string art = SearchArticleByDescription(Trl.T("Price modification: specify the article"));
            if (art == null)
                return;

            DbArticle article;
            DbPrice[] prices;
            //change price after the bookkeeping day (only before the new day end)
            var referenceDate = DB.SystemParameters.PriceChangeByBookkeepingDate ?
                transaction.BookkeepingDate : transaction.GetTransDate(this).Date;
            // Prices are read as of the bookkeeping date or the transaction's calendar date, per
            // the system parameter, so the list shows the prices valid for that day.
            DB.GetArticleAndPricesByCode(art, transaction, out article, out prices, referenceDate);

            if (article.NoPriceChange)
            {
                MsgError(Trl.T("You cannot change the price of this article."));
                return;
            }

            if (article.UOMGroupID != 0)
            {
                MsgError(Trl.T("It is not possible to change the price of an article with UOM"));
                return;
            }

            if (PM.BeforeChangeArticlePrice(article, prices))
                return;

            ChoiceListParameters listParam = new ChoiceListParameters(Trl.T("Choose the pricelevel"),true, "ProcessChangeArticlePrice")
            {
                HeightPercent = 200
            };
            string plids;
            // Visibility IDs are wrapped in commas so each level's ",id," matches whole entries
            // only. Example: for ",3,7," level criterion 7 matches, 17 does not.
            plids = string.Format(",{0},", CurrentOperator.FullAccessVisibilities ?? CurrentOperator.VisibilitaCriteriaID.ToString());
            foreach (DbPricelevel pl in DB.Pricelevels)
            {
                // Price levels with an ID of 0 or less are never offered.
                if (pl.ID <= 0)
                    continue;
                if (plids.IndexOf(string.Format(",{0},", pl.VisibilityCriteriaID), StringComparison.Ordinal) >= 0)
                {
                    string description = string.Format("{0} {1}", pl.Code, pl.Description);
                    // Text is cut to 30 characters, then padded left-aligned to 30 with the price
                    // right-aligned in 10, so the columns line up.
                    if (description.Length > 30)
                        description = description.Substring(0, 30);
                    string strPrice = "";
                    string formula = "";
                    foreach (DbPrice price in prices)
                    {
                        if (price.PricelevelID == pl.ID)
                        {
                            strPrice = string.Format(Trl.LocalFormat, "{0:N}", price.Price);
                            formula = price.Formula;
                            break;
                        }
                    }
                    // Levels whose price comes from a formula are left out. A level with no price
                    // row is still offered, with an empty price.
                    if (String.IsNullOrEmpty(formula))
                        listParam.AddItem(string.Format("{0,-30}{1,10}", description, strPrice), pl);
                }
            }
            if (listParam.Lines.Count == 0)
            {
                MsgWarning(Trl.T("You have not access to pricelevels for the selected article"), 20);
                return;
            }

            DbPricelevel plSel = ChoiceList(listParam) as DbPricelevel;
            if (plSel == null)
                return;

            // Stays at decimal.MaxValue when the chosen level has no price. That value is then the
            // input default and the old price in the journal.
            decimal prezzoTrovato = decimal.MaxValue;
            foreach (DbPrice price in prices)
            {
                if (price.PricelevelID == plSel.ID)
                {
                    prezzoTrovato = price.Price;
                    break;
                }
            }

            decimal prezzoInserito;
            if (!AmountInput(Trl.T("Enter new price"), out prezzoInserito, prezzoTrovato, false))
                return;

            // Entering the same price changes nothing and writes no journal line.
            if (prezzoInserito == prezzoTrovato)
            {
                //inalterato
                return;
            }

            DB.ChangeArticlePrice(article.ID, plSel.ID, prezzoInserito, changeInCentralDB);
            MSP.SendPriceModification(article.ID, plSel.ID, prezzoInserito);

            string journalText = Trl.TS("Article price changed.\nArticle {0} {1}, Pricelevel {2} {3}\nOld price {4:N}, new price {5:N}", article.Code, article.Description, plSel.Code, plSel.Description, prezzoTrovato, prezzoInserito);
            JM.JournalTime(this, journalText);
        }

        /// <summary>
        /// Lets a permitted operator clear another operator's login lockout. It resets the failure
        /// counter and date in the database and the cache, and sends the reset through MSP when
        /// present.
        /// </summary>
        private void UnlockLoginForAnotherOperator()
        {
            if (!CheckPermission("UnlockLoginForAnotherOperator"))
                return;

            List<DbOperator> lockedOperators = new List<DbOperator>();
            foreach (DbOperator oper in DB.GetOperators())
            {
                // The current operator is never listed, so no one can unlock their own login.
                if (oper.ID == CurrentOperator.ID)
                    continue;
                DbPasswordPolicies policy = DB.GetPasswordPolicyByOperator(oper);
                if (policy != null)
                {
                    int unlockAccount = policy.UnlockAccount;

                    // Year 1900 marks "no recorded failure". An operator counts as locked until
                    // UnlockAccount minutes after the last failure. Example: a failure at 10:00
                    // with 30 minutes is locked at 10:20 and free at 10:31.
                    if (oper.LastPasswdFailureDate.Year.ToString() != "1900" &&
                        oper.LastPasswdFailureDate.AddMinutes(unlockAccount) > DateTime.Now)
                    {
                        lockedOperators.Add(oper);
                    }
                }
            }

            if (lockedOperators.Count == 0)
            {
                MsgWarning(Trl.T("There are no operators locked"));
                return;
            }

            DbOperator selectedOperator;
            if (!ChooseOperatorFromList(Trl.T("Choose the operator to unlock"), lockedOperators.ToArray(), out selectedOperator))
                return;

            // Sets the counter to 0 and the date back to the 1900 marker, so the lock test above
            // no longer matches.
            string strUpdate = string.Format("UPDATE operators SET passwd_failure_retry = {0}, last_passwd_failure_date = {1} WHERE id = {2}"
                , 0, SqlHelper.TO_DATE(new DateTime(1900, 1, 1)), selectedOperator.ID);

            // The same statement is both placed in a complex record through InsertComplexRecord
            // and run directly with ExecuteNonQuery.
            DbComplexRecord complexRecord = new DbComplexRecord();
            complexRecord.PreStatements.Add(strUpdate);

            DB.InsertComplexRecord(complexRecord);
            DB.ExecuteNonQuery(strUpdate);
            // Drops the cached operator so later reads see the reset row.
            DB.DbCache.ClearItem(selectedOperator);
            Trace.Trc("Operator {0} {1} unlock the login of the operator {2} {3}", CurrentOperator.Code, CurrentOperator.Description
                , selectedOperator.Code, selectedOperator.Description);

            if (MSP != null)
                MSP.SendPasswordFailureRetry(selectedOperator.ID, 0, DateTime.MinValue);
        }
        //PutDown
    }
}
