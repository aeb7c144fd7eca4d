/*
 * Plugs RestoFlash payments into the point-of-sale: Register hooks PluginManager events, and the
 * data-available event starts an asynchronous communicator setup whose result is kept in a flag
 * guarded by _syncAccess. Two function keys let the operator pick a pending checkout from a list
 * or look one up by number. AddPayment then adds it as a payment with a TransRestoFlashDetails
 * child. Before a transaction closes, unconfirmed checkouts are sent to the server for
 * confirmation, with Retry/Abort on failure, and aborting strips them again. Before an interactive
 * delete or modify, the recorded server transactions are deleted remotely, and the operation is
 * blocked if that fails.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;

using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;


namespace Plugin.RestoFlash.FrontEnd
{
    public class RestoFlashPlugin : IPlugin
    {
        /// <summary>
        /// Guards _communicatorInitializated and _communicatorInitializationsCounter, which the
        /// initialization task and UI handlers touch from different threads.
        /// </summary>
        private object _syncAccess = new object();
        private BLogic BL;
        private RestoFlashCommunicator communicator;
        private bool _communicatorInitializated;
        /// <summary>
        /// Number of initialization runs started and not yet finished. Only the continuation that
        /// brings it back to zero reports the final outcome.
        /// </summary>
        private int _communicatorInitializationsCounter;

        #region IPlugin Members

        /// <summary>
        /// The communicator created here is the single instance used by every handler afterwards.
        /// </summary>
        public void Register(BLogic BL, PluginManager PM)
        {
            this.BL = BL;
            PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
            PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);
            PM.OnBeforeCloseTransaction += new BeforeCloseTransactionEvent(PM_OnBeforeCloseTransaction);
            PM.OnOverrideListBoxItem += new OverrideListBoxItemEvent(PM_OnOverrideListBoxItem);
            PM.OnBeforeDeleteModifyTransaction += new BeforeDeleteModifyTransactionEvent(PM_OnBeforeDeleteModifyTransaction);


            communicator = new RestoFlashCommunicator();
        }

        #endregion


        private void PM_OnDataAvailable()
        {
            InitializeCommunication();
        }

        /// <summary>
        /// Function code 10091 opens the pending list and 10092 asks for a reference number.
        /// Setting processed marks the key as handled; all other codes pass through untouched.
        /// </summary>
        void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            if (key.FunctionCode == 10091)
            {
                processed = true;
                ProcessGetPendingTransactions();
            }
            else if (key.FunctionCode == 10092)
            {
                processed = true;
                ProcessGetTransactionByNumber();
            }
        }


        /// <summary>
        /// Only the flag check is under the lock; the server request and the dialogs run outside
        /// it, so the UI does not block initialization.
        /// </summary>
        private void ProcessGetPendingTransactions()
        {
            lock (_syncAccess)
            {
                if (!_communicatorInitializated)
                {
                    BL.MsgError(Trl.T("Unable to initialize RestoFlash communication"));
                    return;
                }
            }

            string data;
            if (communicator.GetCheckoutsToValidateRequest(out data))
            {
                // Passing the current transaction hides checkouts that are already added as
                // payments in it.
                List<CheckoutListItem> cl = Utils.GetCheckoutList(data, BL.CurrentTransaction);
                if (cl.Count > 0)
                {
                    ChoiceListParameters p = new ChoiceListParameters(Trl.T("RestoFlash - choose transaction"), true);
                    p.HeightPercent = 150;
                    p.CellLines = new List<ChoiceListLine>();
                    // The header row has no tag object, so a selection yields a CheckoutListItem
                    // only when a data row is chosen.
                    ChoiceListLine h = new ChoiceListLine(null, false);
                    h.AddCell(20, Trl.T("Trans.ID"), ChoiceListLineCellGrid.H12);
                    h.AddCell(20, Trl.T("Name"), ChoiceListLineCellGrid.H12);
                    h.AddCell(20, Trl.T("Ref."), ChoiceListLineCellGrid.H12);
                    h.AddCell(20, Trl.T("Date"), ChoiceListLineCellGrid.H12);
                    h.AddCell(20, Trl.T("Amount"), ChoiceListLineCellGrid.H5);
                    p.CellLines.Add(h);
                    foreach (CheckoutListItem itm in cl)
                    {
                        ChoiceListLine l = new ChoiceListLine(itm, true);
                        l.AddCell(20, itm.sponsorshipKey, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.H12);
                        l.AddCell(20, itm.userName, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.H12);
                        l.AddCell(20, itm.reference, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.H12);
                        l.AddCell(20, itm.ItemDate.ToString("g", Trl.LocalFormat), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.H12);
                        l.AddCell(20, itm.amount.ToString("N", Trl.LocalFormat), ContentAlignment.MiddleRight, ChoiceListLineCellGrid.H5);
                        p.CellLines.Add(l);
                    }

                    object result = BL.ChoiceList(p);
                    if (result != null && result is CheckoutListItem)
                    {
                        CheckoutListItem item = result as CheckoutListItem;
                        AddPayment(item);
                    }
                }
                else
                {
                    BL.MsgInfo(Trl.T("No pending transactions found"));
                }
            }
            else
            {
                BL.MsgError(Trl.T("Unable to retrieve the list of pending transactions"));
            }

        }

        /// <summary>
        /// The typed number is compared with each checkout's sponsorshipKey converted to an
        /// integer, and the first match is used. Cancelling the keypad or entering zero or less
        /// does nothing. Declining the confirmation returns without the not-found warning.
        /// </summary>
        private void ProcessGetTransactionByNumber()
        {
            lock (_syncAccess)
            {
                if (!_communicatorInitializated)
                {
                    BL.MsgError(Trl.T("Unable to initialize RestoFlash communication"));
                    return;
                }
            }

            KeypadResult result;
            KeypadParameters inputForm = new KeypadParameters(Trl.T("RestoFlash reference number"));
            inputForm.Decimals = 0;

            if (!BL.NumericKeypad(inputForm, out result))
                return;

            if (result.IntValue > 0)
            {
                string data;
                if (communicator.GetCheckoutsToValidateRequest(out data))
                {
                    List<CheckoutListItem> cl = Utils.GetCheckoutList(data, BL.CurrentTransaction);
                    if (cl.Count > 0)
                    {
                        bool found = false;
                        foreach (CheckoutListItem itm in cl)
                        {
                            if (SafeConvert.ToInt32(itm.sponsorshipKey) == result.IntValue)
                            {
                                found = true;
                                if (!BL.MsgQuestion(Trl.T("Confirm add RestoFlash payment {0}\nName: {1}\nDate: {2:g}\nAmount: {3:N}",
                                                     itm.sponsorshipKey, itm.userName, itm.ItemDate, itm.amount)))
                                {
                                    return;
                                }

                                AddPayment(itm);
                                break;
                            }
                        }

                        if (!found)
                        {
                            BL.MsgWarning(Trl.T("Transaction {0} not found", result.IntValue));
                        }
                    }
                    else
                    {
                        BL.MsgInfo(Trl.T("No pending transactions found"));
                    }
                }
                else
                {
                    BL.MsgError(Trl.T("Unable to retrieve the list of pending transactions"));
                }
            }
        }

        /// <summary>
        /// Checks run in this order: something is left to pay, a payment id is configured, the
        /// amount does not exceed what remains payable, and the payment type exists in the
        /// database. For example, with 20.00 left, an item of 12.50 is added and one of 25.00 is
        /// rejected.
        /// </summary>
        private void AddPayment(CheckoutListItem itm)
        {
            if (BL.CurrentTransaction.AmountToPay() == 0)
            {
                BL.MsgError(Trl.T("Nothing can be paid, so RestoFlash payment cannot be added"));
                return;
            }

            if (communicator.PaymentID <= 0)
            {
                BL.MsgError(Trl.T("Payment not defined, operation aborted"));
                return;
            }

            // The limit is the amount still to pay as computed for the CASH payment type.
            if (itm.amount > BL.CurrentTransaction.AmountToPay(DbPayment.PaymentType.CASH))
            {
                BL.MsgWarning(Trl.T("It is not allowed to add a RestoFlash payment for an amount higher than the amount to pay"));
                return;
            }

            DbPayment payment = BL.DB.GetPaymentByID(communicator.PaymentID);
            if (payment == null)
            {
                BL.MsgError(Trl.T("RestoFlash payment not found, operation aborted"));
                return;
            }

            TransPayment newPayment = new TransPayment(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL.CurrentTransaction, payment);
            if (newPayment != null)
            {
                newPayment.Amount = itm.amount;
                BL.CurrentTransaction.AddItem(BL, newPayment);

                BL.CoordinEvent(BLogic.BLogicEvents.OnBeforeTransaction);
                BL.CoordinEvent(BLogic.BLogicEvents.OnCashPaymentInserted, newPayment);
                BL.Display.PaymentAndToPay(newPayment, BL.CurrentTransaction.AmountToPay());
                BL.UserDisplay.PaymentAndToPay(newPayment, BL.CurrentTransaction.AmountToPay());

                // The details child is attached after the events and display updates, and it
                // carries the checkout that the close handler later confirms.
                newPayment.AddItem(BL, new TransRestoFlashDetails(newPayment, itm));

                foreach (TransPayment cashPayment in BL.CurrentTransaction.GetPayments(BL))
                {
                    if (cashPayment.IsCash)
                    {
                        cashPayment.Amount = cashPayment.Amount;
                    }
                }
                
                BL.RefreshTransactionItems();

                // A RestoFlash payment that covers the rest closes the transaction at once, which
                // triggers the before-close confirmation.
                if (BL.CurrentTransaction.AmountToPay() <= 0)
                {
                    //Closes the transaction
                    BL.CloseTransaction(BL.CurrentTransaction);
                }
            }            
        }

        /// <summary>
        /// Keeps RestoFlash detail rows on the receipt list from being selected, so they cannot be
        /// acted on apart from their payment.
        /// </summary>
        void PM_OnOverrideListBoxItem(List<PosListBoxItem> listBox, TransItem transItem, PosListBoxItem listItem, ref bool drawItem)
        {
            if (transItem is TransRestoFlashDetails)
            {
                listItem.Selectable = false;
            }
        }


        /// <summary>
        /// Does nothing if another handler has already aborted. Otherwise it repeats the
        /// confirmation until it succeeds or the operator aborts. Button index 0 (Retry) loops
        /// again, and any other result, including a non-integer one, aborts.
        /// </summary>
        void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool abort)
        {
            if (abort)
            {
                return;
            }
            //Checks whether there are RestoFlash payment to confirm
            bool confirm;
            do
            {
                string errMsg;
                confirm = ConfirmPendingTransactions(transaction, out errMsg);
                if (!confirm)
                {
                    MessageBoxParameters p = new MessageBoxParameters(Trl.T("Unable to confirm RestoFlash payments.\n{0}", errMsg), MessageBoxParameters.Icons.QUESTION);
                    p.AutoCloseTimeout = 30;
                    p.ButtonsText.Clear();
                    p.ButtonsText.Add(Trl.T("Retry"));
                    p.ButtonsText.Add(Trl.T("Abort"));
                    object result = BL.MessageBox(p);
                    if (result is int && (int)result == 0)
                    {
                        Trace.Trc("Retry confirm RestoFlash pending transactions");
                    }
                    else
                    {
                        abort = true;
                        // The payments are collected first and removed afterwards, so the
                        // transaction's items are not changed while being enumerated.
                        List<TransPayment> tbr = new List<TransPayment>();
                        foreach (TransPayment payment in transaction.GetItems<TransPayment>())
                        {
                            TransRestoFlashDetails details = payment.GetFirstItemOf<TransRestoFlashDetails>();
                            if (details != null && !details.CheckoutItem.Confirmed)
                            {
                                tbr.Add(payment);
                            }
                        }

                        for (int i = tbr.Count - 1; i >= 0; i--)
                        {
                            transaction.RemoveItem(tbr[i]);
                        }

                        foreach (TransPayment cashPayment in transaction.GetPayments(BL))
                        {
                            if (cashPayment.IsCash)
                            {
                                // With the unconfirmed RestoFlash payments gone, each cash payment
                                // goes back to its CashAmount, and then the total is recalculated.
                                cashPayment.Amount = cashPayment.CashAmount;
                            }
                        }

                        transaction.CalculateTransTotal();

                        BL.RefreshTransactionItems();
                    }
                }
            } while (!confirm && !abort);
        }

        /// <summary>
        /// Sends every unconfirmed RestoFlash checkout in the transaction to the server in one
        /// request. It returns true without a call when there are none. On success every sent
        /// checkout is marked Confirmed, even one whose key is missing from the answer (that case
        /// is only traced). On failure nothing is marked and errorMessage comes from the
        /// communicator. A malformed answer makes DecodeProcessTransactionAnswer throw, and the
        /// exception propagates.
        /// </summary>
        bool ConfirmPendingTransactions(Transaction transaction, out string errorMessage)
        {
            errorMessage = "";

            List<CheckoutKey> items = new List<CheckoutKey>();
            List<TransRestoFlashDetails> aTransaction = new List<TransRestoFlashDetails>();

            foreach (TransPayment vTransaction in transaction.GetItems<TransPayment>())
            {
                TransRestoFlashDetails transactionData = vTransaction.GetFirstItemOf<TransRestoFlashDetails>();
                if (transactionData != null && !transactionData.CheckoutItem.Confirmed)
                {
                    items.Add(new CheckoutKey(transactionData.CheckoutItem.sponsorshipKey, transactionData.CheckoutItem.amount));
                    aTransaction.Add(transactionData);
                }
            }

            if (items.Count > 0)
            {
                string data;
                if (communicator.ConfirmMultiPendingTransactions(items, transaction.TransDate, out data, out errorMessage))
                {
                    var vTransactions = Utils.DecodeProcessTransactionAnswer(data);

                    foreach (TransRestoFlashDetails vTransaction in aTransaction)
                    {
                        vTransaction.CheckoutItem.Confirmed = true;
                        if (vTransactions.ContainsKey(vTransaction.CheckoutItem.sponsorshipKey))
                        {
                            vTransaction.Transactions = vTransactions[vTransaction.CheckoutItem.sponsorshipKey];
                        }
                        else
                        {
                            Trace.Trc("RestoFlash error in assigning transaction data, unable to find key {0}", vTransaction.CheckoutItem.sponsorshipKey);
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
       }


        /// <summary>
        /// Non-interactive operations and ones already aborted are skipped. Server transactions
        /// from every RestoFlash payment are gathered, and the server is called only when there is
        /// at least one. If the deletion fails, its returned data is shown and the operation is
        /// aborted.
        /// </summary>
        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
        {
            if (!interactive  || abortOperation)
            {
                return;
            }

            List<TransactionLight> aTransactions = new List<TransactionLight>();

            foreach (TransPayment vTransaction in transaction.GetItems<TransPayment>())
            {
                TransRestoFlashDetails transactionData = vTransaction.GetFirstItemOf<TransRestoFlashDetails>();

                if (transactionData != null && transactionData.Transactions != null)
                {
                    foreach (TransactionLight vPendingTransaction in transactionData.Transactions)
                    {
                        aTransactions.Add(vPendingTransaction);
                    }
                }
            }
            
            string data;
            if (aTransactions.Count > 0 && !communicator.DeleteMultiTransactions(aTransactions, out data))
            {
                BL.MsgError(Trl.T("Unable to delete RestoFlash transactions.\n{0}\nOperation aborted", data));
                abortOperation = true;
                return;
            }
        }


        /// <summary>
        /// Runs InitializeCommunicator on a background task and clears the ready flag while it
        /// runs, so key presses in that window report that communication is unavailable. If the
        /// call throws, the flag stays false. The continuation runs whatever way the task ends and
        /// decrements the counter; only when it reaches zero is success or failure logged. A
        /// negative count is logged and reset to zero.
        /// </summary>
        private void  InitializeCommunication()
        {
            Trace.Log("RestoFlash communication initialization STARTED");
            Task communicatorInitializationTask = new Task(() =>
            {
                lock(_syncAccess)
                {
                    _communicatorInitializationsCounter++;
                    _communicatorInitializated = false;
                }
                Trace.Log("RestoFlash communicator.InitializeCommunicator STARTED");
                bool result = communicator.InitializeCommunicator(BL.DB.Shop, BL.DB.Till);
                lock (_syncAccess)
                {
                    _communicatorInitializated = result;
                }
                Trace.Log("RestoFlash communicator.InitializeCommunicator END");
            });
            Trace.Log("RestoFlash start async Initialization");
            communicatorInitializationTask.Start();
            communicatorInitializationTask.ContinueWith(t =>
            {
                lock (_syncAccess)
                {
                    _communicatorInitializationsCounter--;
                    if(_communicatorInitializationsCounter>0)
                    {
                        Trace.Log("RestoFlash communication initialization in progress");
                        return;
                    }
                    if (_communicatorInitializationsCounter<0)
                    {
                        Trace.Log("RestoFlash communication initialization internal error.");
                        _communicatorInitializationsCounter=0;
                        return;
                    }
                    if (!_communicatorInitializated)
                    {
                        Trace.Log("RestoFlash communication initialization failed");
                        return;
                    }
                    Trace.Log("RestoFlash communication initialized");
                    _communicatorInitializated = true;
                }

            });
            // Logged right after the task is scheduled, so initialization may still be running.
            Trace.Log("RestoFlash communication initialization ENDED");
        }
    
    }

}
