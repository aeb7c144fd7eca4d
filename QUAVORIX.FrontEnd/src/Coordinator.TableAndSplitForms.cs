/*
 * Shows the table-selection, transaction, split, multi-split, choice-list and journal dialogs, and
 * forwards display and beep requests, for the Coordinator. Calls that arrive off the UI thread, or
 * with forceAsync set, are re-posted through AsyncInvoke or Invoke, so dialogs open on the main
 * thread. The shared showingTablesScreen flag keeps a second table screen from opening while one
 * is showing. The split dialogs read their two transactions from BL.SM and wire their buttons to
 * its handlers; the splitForm and remoteSplitForm fields tell the list-click handlers which open
 * form to refresh. Each choice-list handler picks a remote form in terminalMode and a local form
 * otherwise, then turns the dialog result into selected IDs, a print, or null.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Printing;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Utilities;
using System.Media;
using QUAVORIX.Core.DataClasses;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Diagnostics;
using System.Linq;
using QUAVORIX.Messaging;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using System.Data;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd
{
    public partial class Coordinator : IMessageFilter
    {
        // Service methods

        private void SelectTableFromScreen(bool forceAsync, bool hideOperativeButtons, bool overviewOnly)
        {
            if (!BL.DB.TablesDefined)
            {
                // This function must not be executed when restaurant mode is turned off
                return;
            }

            // suspended tables is now a global variable so we don't need to load it again and again
            if (!TableSelectionLogic.LastSuspensionRefreshed)
            {
                // The suspension list is reloaded only when TableSelectionLogic reports it stale.
                // If the load fails, only a mobile-device node shows the error and aborts; any
                // other node carries on to the table screen without refreshing.
                if (BL.DB.Suspensions.GetSuspendedTables(true, out var suspendedTables))
                {
                    TableSelectionLogic.RefreshSuspendedTables(suspendedTables, false);
                }
                else if (BL.MSP.NodeType == MSPNodeType.MobileDevice) // if this was an error in online mode we abort
                {
                    BL.MsgError(Trl.T("Tables data not available, retry later."));
                    return;
                }
            }

            // The re-posted call passes false for forceAsync, so when it runs it takes the else
            // branch instead of queuing itself again. hideOperativeButtons and overviewOnly are
            // passed through unchanged.
            if (this.InvokeRequired || forceAsync)
            {
                // We use many threads to manage orders, which update the database. When one of the threads has finished an order and wants
                // to bring up the table screen again, it switches to the main thread via InvokeRequired.
                // Sometimes the user has already clicked on the main menu new order button and promps the table screen there.
                // To avoid having the table screen shown twice, we now execute the new order function in the main thread.
                // The access to the table screen is secured by the showing_tables_screen variable.
                AsyncInvoke(new SelectTableFromScreenEvent(SelectTableFromScreen), new object[] { false, hideOperativeButtons, overviewOnly });
            }
            else
            {
                // Re-entry guard: the flag is set in the try block below and cleared in its
                // finally, so while one table screen is open any further call returns here.
                if (showingTablesScreen)
                {
                    return;
                }

                // Overview mode runs before the transaction, operator, event and window checks and
                // does not set showingTablesScreen. Its SelectTable result is discarded.
                if (overviewOnly)
                {
                    TableSelectionLogic.SelectTable(true, false, true);
                    return;
                }

                if ((BL.CurrentTransaction == null) || (BL.CurrentOperator == null))
                {
                    return;
                }

                // While ApplicationEx.ProcessingEvents is set, the call returns without showing
                // anything.
                if (ApplicationEx.ProcessingEvents)
                {
                    return;
                }

                // The names are compared as exact strings. If any window other than these two is
                // on top, the call does nothing.
                string topmostWindowName = this.TopmostWindowName;
                if ((topmostWindowName != "PopupLayerForm") && (topmostWindowName != "TouchKeyboardForm"))
                {
                    return;
                }

                try
                {
                    // The flag is set inside the try block, so the finally clears it even when
                    // SelectTable, GetTableByID or ProcessTable throws.
                    showingTablesScreen = true;

                    if (!BL.DB.Till.IsPocketPC) // PC-Version is only able to process tables with explicit column
                    {
                        bool finished = false;
                        // The table screen reopens until the user cancels (SelectTable returns
                        // null) or ProcessTable returns true. For example, a table for which
                        // ProcessTable returns false brings the screen straight back.
                        do
                        {
                            SelectTableResult result = TableSelectionLogic.SelectTable(hideOperativeButtons, false, false);
                            // A cancelled selection gives a null table here. The null result
                            // itself ends the loop on the next line before ProcessTable is called.
                            DbTable selectedTable = result != null ? BL.DB.GetTableByID(result.TableID) : null;
                            finished = (result == null || BL.ProcessTable(selectedTable, result.BillNumber));
                        } while (!finished);
                    }
                    else                      // PocketPC-Version treats as scale
                    {
                        int one = 0, one_page = 0;
                        // Reads the parameter of the "Choose table by number" key into one (its
                        // secondary parameter into one_page, not used afterwards); the handheld
                        // presses that key, which asks for the table number.
                        if (!BL.DB.IsKeyDefined(KeyData.KeyTableByNumber, ref one, out one_page))
                        {
                            // With no such key defined, one falls back to 0, a plain table choice.
                            one = 0;
                        }

                        KeyData RetVal = new KeyData(KeyData.KeyTableByNumber, one);
                        BL.ProcessKey(RetVal);
                    }

                }
                finally
                {
                    showingTablesScreen = false;
                }


            }
        }

        private void SelectTransactionsTableFromScreen(bool forceAsync, bool onlyBookkeepingDate)
        {
            if (!BL.DB.TablesDefined)
            {
                // This function must not be executed when restaurant mode is turned off
                return;
            }

            // The topmost window name is read before the thread branch; the re-posted call reads
            // it again when it runs.
            string topmostWindowName = this.TopmostWindowName;

            // As in SelectTableFromScreen, the queued call carries forceAsync false, so it runs
            // the guarded branch on the main thread. onlyBookkeepingDate is passed through.
            if (this.InvokeRequired || forceAsync)
            {
                // We use many threads to manage orders, which update the database. When one of the threads has finished an order and wants
                // to bring up the table screen again, it switches to the main thread via InvokeRequired.
                // Sometimes the user has already clicked on the main menu new order button and promps the table screen there.
                // To avoid having the table screen shown twice, we now execute the new order function in the main thread.
                // The access to the table screen is secured by the showing_tables_screen variable.
                AsyncInvoke(new SelectTransactionsTableFromScreenDelegate(SelectTransactionsTableFromScreen), new object[] { false, onlyBookkeepingDate });
            }
            else
            {
                // These are the same guards as in SelectTableFromScreen, but this path has no
                // overview mode and no suspension refresh.
                if (showingTablesScreen) return;
                if (BL.CurrentTransaction == null) return;
                if (BL.CurrentOperator == null) return;
                if (ApplicationEx.ProcessingEvents) return;
                if (topmostWindowName != "PopupLayerForm" && topmostWindowName != "TouchKeyboardForm") return;

                try
                {
                    showingTablesScreen = true;

                    if (!BL.DB.Till.IsPocketPC) // PC-Version is only able to process tables with explicit column
                    {
                        // The loop body runs exactly once, because finished becomes true after the
                        // first pass. The table screen is therefore shown a single time, whatever
                        // is chosen.
                        for (bool finished = false; !finished; finished = true)
                        {
                            SelectTableResult result = TableSelectionLogic.SelectTable(true, true, false);
                            if (result != null)
                            {
                                // A cancelled selection (null result) shows nothing. Otherwise the
                                // chosen table's transactions are listed, with onlyBookkeepingDate
                                // passed on as the filter.
                                BL.ShowTransactionsFromTable(result.TableID, onlyBookkeepingDate);
                            }
                        }
                    }
                    else                      // PocketPC-Version treats as scale
                    {
                        // The PocketPC path presses the "Choose table by number" key with the table
                        // operations (5) or direct operations (6) instead of opening the table screen.
                        KeyData RetVal = new KeyData(KeyData.KeyTableByNumber, onlyBookkeepingDate ? 5 : 6);
                        BL.ProcessKey(RetVal);
                    }
                }
                finally { showingTablesScreen = false; }
            }
        }

        /// <summary>
        /// Loads a Transaction from the given XML file and shows its items in a list dialog,
        /// scrolled to the last item.
        /// </summary>
        private void ShowTransactionForm(string transactionXmlFileName)
        {
            Serializator se = new Serializator();
            // A null result passes the cast and is handled by the else branch below. A non-null
            // object of another type would make the cast throw.
            Transaction t = (Transaction)se.Deserialize(transactionXmlFileName);
            if (t != null)
            {
                // AfterDeserialization(false) is called before RefreshListBox reads the
                // transaction to build the list.
                t.AfterDeserialization(false);
                ChoiceListParameters param = new ChoiceListParameters(Trl.T("Selected transaction"), false);
                // In terminal mode the remote form is shown without an owner; the local form is
                // owned by OwnerForm. Both forms are disposed by their using blocks.
                if (terminalMode)
                {
                    using (QUAVORIX.FrontEnd.TerminalServer.RemoteTransactiralvoTorForm transactiralvoTorForm = new QUAVORIX.FrontEnd.TerminalServer.RemoteTransactiralvoTorForm())
                    {
                        transactiralvoTorForm.SetupForm(param);
                        RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowLast, t, transactiralvoTorForm.LbList);
                        transactiralvoTorForm.ShowDialog();
                    }
                }
                else
                {
                    using (TransactiralvoTorForm transactiralvoTorForm = new TransactiralvoTorForm())
                    {
                        transactiralvoTorForm.SetupForm(param);
                        RefreshListBox(ListboxItemsCreator.ListScrollMode.ShowLast, t, transactiralvoTorForm.LbList);
                        transactiralvoTorForm.ShowDialog(OwnerForm);
                    }
                }
            }
            else
            {
                // Deserialization returning null leads to a message box here instead of the
                // transaction list.
                MessageBoxParameters param = new MessageBoxParameters();
                param.Message = ("Could not deserialize transaction");
                MessageBoxHandler(param);
            }
        }

        /// <summary>
        /// A portrait template selects the portrait local splitter. The remote form type is the
        /// same in both cases.
        /// </summary>
        private bool SplitFormHandler()
        {
            if (UserInterfaceHelper.IsPortraitTemplate)
                return CreateSplitForms(typeof(PortraitSplitterForm), typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitterForm));

            return CreateSplitForms(typeof(SplitterForm), typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitterForm));
        }

        private bool SplitMealFormHandler()
        {
            return CreateSplitForms(typeof(SplitMealForm), typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitMealForm));
        }

        /// <summary>
        /// Builds a splitter of the given type, wires its buttons to BL.SM, fills both lists from
        /// BL.SM's source and destination transactions, and returns true only when the dialog ends
        /// with OK.
        /// </summary>
        private bool CreateSplitForms(Type formType, Type remoteFormType)
        {
            bool result;
            // In terminal mode splitForm is cleared, so the list-click handlers, which test
            // splitForm first, refresh remoteSplitForm. The local branch sets splitForm but leaves
            // remoteSplitForm as it was.
            if (terminalMode)
            {
                // The remote type must derive from RemoteSplitterForm, because the instance
                // created next is cast to that type.
                QUAVORIX.Debug.Trace.Assert((remoteFormType != null) && typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitterForm).IsAssignableFrom(remoteFormType), "Please specify a compliant remoteFormType");
                splitForm = null;
                remoteSplitForm = (QUAVORIX.FrontEnd.TerminalServer.RemoteSplitterForm)Activator.CreateInstance(remoteFormType);
                // The finally closes and disposes the remote form whatever ShowDialog returns or
                // throws. Only the local branch below calls CustomiseForm.
                try
                {
                    remoteSplitForm.SetupForm();
                    // Move and guest buttons call the BL.SM handlers directly. List clicks go to
                    // this class's handlers, which also refresh the clicked list.
                    remoteSplitForm.btnMoveRight.Click += new EventHandler(BL.SM.ButtonMoveRightClick);
                    remoteSplitForm.btnMovePartiallyRight.Click += new EventHandler(BL.SM.ButtonMoveRightPartiallyClick);
                    remoteSplitForm.btnMoveRightAll.Click += new EventHandler(BL.SM.ButtonMoveRightAllClick);
                    remoteSplitForm.btnMoveLeft.Click += new EventHandler(BL.SM.ButtonMoveLeftClick);
                    remoteSplitForm.btnMoveAmountRight.Click += new EventHandler(BL.SM.ButtonMoveAmountRightClick);
                    remoteSplitForm.btnMoveGuestsRight.Click += new EventHandler(BL.SM.ButtonMoveGuestsRightClick);
                    remoteSplitForm.btnMoveGuestsLeft.Click += new EventHandler(BL.SM.ButtonMoveGuestsLeftClick);
                    remoteSplitForm.lbTrans1.ListClick += SplitFormList1ClickEvent;
                    remoteSplitForm.lbTrans2.ListClick += SplitFormList2ClickEvent;

                    // Both lists are filled with NoScroll and TopIndex is reset to 0, so each side
                    // opens at its first item.
                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.SourceTransaction, remoteSplitForm.lbTrans1);
                    remoteSplitForm.lbTrans1.TopIndex = 0;
                    // The first SetLabels argument is true for the source side here and false for
                    // the destination side below.
                    remoteSplitForm.SetLabels(true, BL.SM.SourceTransaction.GuestsNum, BL.SM.SourceTransaction.Total, BL.SM.SourceTransaction.GetArticlesNumberText(BL));

                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.DestinationTransaction, remoteSplitForm.lbTrans2);
                    remoteSplitForm.lbTrans2.TopIndex = 0;
                    remoteSplitForm.SetLabels(false, BL.SM.DestinationTransaction.GuestsNum, BL.SM.DestinationTransaction.Total, BL.SM.DestinationTransaction.GetArticlesNumberText(BL));
                    // Any result other than OK, including Cancel, gives false.
                    result = remoteSplitForm.ShowDialog() == DialogResult.OK;
                }
                finally { remoteSplitForm.Close(); remoteSplitForm.Dispose(); }
            }
            else
            {
                // The local type must derive from SplitterForm for the cast on the next line.
                QUAVORIX.Debug.Trace.Assert((formType != null) && typeof(SplitterForm).IsAssignableFrom(formType), Trl.T("Please specify a compliant formType"));
                splitForm = (SplitterForm)Activator.CreateInstance(formType);
                try
                {
                    splitForm.SetupForm();
                    splitForm.btnMoveRight.Click += new EventHandler(BL.SM.ButtonMoveRightClick);
                    splitForm.btnMovePartiallyRight.Click += new EventHandler(BL.SM.ButtonMoveRightPartiallyClick);
                    splitForm.btnMoveRightAll.Click += new EventHandler(BL.SM.ButtonMoveRightAllClick);
                    splitForm.btnMoveLeft.Click += new EventHandler(BL.SM.ButtonMoveLeftClick);
                    splitForm.btnMoveAmountRight.Click += new EventHandler(BL.SM.ButtonMoveAmountRightClick);
                    splitForm.btnMoveGuestsRight.Click += new EventHandler(BL.SM.ButtonMoveGuestsRightClick);
                    splitForm.btnMoveGuestsLeft.Click += new EventHandler(BL.SM.ButtonMoveGuestsLeftClick);
                    splitForm.lbTrans1.ListClick += SplitFormList1ClickEvent;
                    splitForm.lbTrans2.ListClick += SplitFormList2ClickEvent;

                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.SourceTransaction, splitForm.lbTrans1);
                    // A negative guest count shows an empty label; for example, GuestsNum -1 gives
                    // "" while 0 gives "0".
                    splitForm.lblGuests1.Text = (BL.SM.SourceTransaction.GuestsNum >= 0 ? BL.SM.SourceTransaction.GuestsNum.ToString() : "");
                    splitForm.lbTrans1.TopIndex = 0;
                    // The total is formatted with the standard numeric "N" format through Trl.T,
                    // and the item count is prefixed with "#: ".
                    splitForm.lblTotal1.Text = Trl.T("{0:N}", BL.SM.SourceTransaction.Total);
                    splitForm.lblItemQty1.Text = Trl.T("#: {0}", BL.SM.SourceTransaction.GetArticlesNumberText(BL));

                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.DestinationTransaction, splitForm.lbTrans2);
                    splitForm.lblGuests2.Text = (BL.SM.DestinationTransaction.GuestsNum >= 0 ? BL.SM.DestinationTransaction.GuestsNum.ToString() : "");
                    splitForm.lbTrans2.TopIndex = 0;
                    splitForm.lblTotal2.Text = Trl.T("{0:N}", BL.SM.DestinationTransaction.Total);
                    splitForm.lblItemQty2.Text = Trl.T("#: {0}", BL.SM.DestinationTransaction.GetArticlesNumberText(BL));
                    // CustomiseForm runs after the labels and lists are filled and before the
                    // dialog is shown.
                    BL.PM.CustomiseForm((Form)splitForm);
                    result = (((Form)splitForm).ShowDialog(OwnerForm) == DialogResult.OK);
                }
                finally { ((Form)splitForm).Dispose(); }
            }

            return result;
        }

        /// <summary>
        /// A portrait template selects the portrait local form; otherwise the standard one is used.
        /// </summary>
        private bool ChooseCorrectTableItemsFormHandler()
        {
            if (UserInterfaceHelper.IsPortraitTemplate)
                return CreateChooseCorrectTableItemsForm(typeof(PortraitChooseCorrectTableItemsForm), typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitterForm));

            return CreateChooseCorrectTableItemsForm(typeof(ChooseCorrectTableItemsForm), typeof(QUAVORIX.FrontEnd.TerminalServer.RemoteSplitMealForm));
        }

        /// <summary>
        /// Builds the form for choosing table items. It is always a local form and is stored in
        /// splitForm, so the list-click handlers refresh its lists. It wires five buttons, leaving
        /// btnMovePartiallyRight and btnMoveAmountRight unattached.
        /// </summary>
        private bool CreateChooseCorrectTableItemsForm(Type formType, Type remoteFormType)
        {
            QUAVORIX.Debug.Trace.Assert((formType != null) && typeof(SplitterForm).IsAssignableFrom(formType), Trl.T("Please specify a compliant formType"));
            splitForm = (SplitterForm)Activator.CreateInstance(formType);
            try
            {
                splitForm.SetupForm();
                splitForm.btnMoveRight.Click += new EventHandler(BL.SM.ButtonMoveRightClick);
                splitForm.btnMoveRightAll.Click += new EventHandler(BL.SM.ButtonMoveRightAllClick);
                splitForm.btnMoveLeft.Click += new EventHandler(BL.SM.ButtonMoveLeftClick);
                splitForm.btnMoveGuestsRight.Click += new EventHandler(BL.SM.ButtonMoveGuestsRightClick);
                splitForm.btnMoveGuestsLeft.Click += new EventHandler(BL.SM.ButtonMoveGuestsLeftClick);
                splitForm.lbTrans1.ListClick += SplitFormList1ClickEvent;
                splitForm.lbTrans2.ListClick += SplitFormList2ClickEvent;

                RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.SourceTransaction, splitForm.lbTrans1);
                splitForm.lblGuests1.Text = (BL.SM.SourceTransaction.GuestsNum >= 0 ? BL.SM.SourceTransaction.GuestsNum.ToString() : "");
                splitForm.lbTrans1.TopIndex = 0;
                splitForm.lblTotal1.Text = Trl.T("{0:N}", BL.SM.SourceTransaction.Total);
                splitForm.lblItemQty1.Text = Trl.T("#: {0}", BL.SM.SourceTransaction.GetArticlesNumberText(BL));

                RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.DestinationTransaction, splitForm.lbTrans2);
                splitForm.lblGuests2.Text = (BL.SM.DestinationTransaction.GuestsNum >= 0 ? BL.SM.DestinationTransaction.GuestsNum.ToString() : "");
                splitForm.lbTrans2.TopIndex = 0;
                splitForm.lblTotal2.Text = Trl.T("{0:N}", BL.SM.DestinationTransaction.Total);
                splitForm.lblItemQty2.Text = Trl.T("#: {0}", BL.SM.DestinationTransaction.GetArticlesNumberText(BL));
                BL.PM.CustomiseForm((Form)splitForm);
                // The return value is taken inside the try, and the finally then disposes the
                // form.
                return ((Form)splitForm).ShowDialog(OwnerForm) == DialogResult.OK;
            }
            finally { ((Form)splitForm).Dispose(); }
        }

        /// <summary>
        /// Clicks on non-selectable entries are ignored. The item is looked up in the source
        /// transaction by TillID and ItemID. Its selection changes only if SplitItemCanBeMoved
        /// allows it, but the list is refreshed either way: splitForm's list when set, otherwise
        /// remoteSplitForm's.
        /// </summary>
        private void SplitFormList1ClickEvent(PosListBoxItem posItem)
        {
            if (posItem.Selectable)
            {
                TransItem item = BL.SM.SourceTransaction.GetItem(posItem.TillID, posItem.ItemID);
                if (BL.SM.SplitItemCanBeMoved(item))
                {
                    BL.SM.SourceTransaction.Select(BL, item, false);
                }
                if (splitForm != null)
                {
                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.SourceTransaction, splitForm.lbTrans1);
                }
                else
                {
                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.SourceTransaction, remoteSplitForm.lbTrans1);
                }
            }
        }

        /// <summary>
        /// Mirror of the source-list handler for the destination transaction and the right-hand
        /// list.
        /// </summary>
        private void SplitFormList2ClickEvent(PosListBoxItem posItem)
        {
            if (posItem.Selectable)
            {
                TransItem item = BL.SM.DestinationTransaction.GetItem(posItem.TillID, posItem.ItemID);
                if (BL.SM.SplitItemCanBeMoved(item))
                {
                    BL.SM.DestinationTransaction.Select(BL, item, false);
                }
                if (splitForm != null)
                {
                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.DestinationTransaction, splitForm.lbTrans2);
                }
                else
                {
                    RefreshListBox(ListboxItemsCreator.ListScrollMode.NoScroll, BL.SM.DestinationTransaction, remoteSplitForm.lbTrans2);
                }
            }
        }

        private bool MultiSplitFormHandler(bool moveTableBillMode = false, bool chooseCorrectTableMode = false, bool splitMealMode = false)
        {
            // The multi-split has no remote form. In terminal mode an error is shown and false is
            // returned without opening anything.
            if (terminalMode)
            {
                BL.MsgError(Trl.T("Multisplit is not supported by PocketPos"));
                return false;
            }

            return CreateMultiSplitForm(typeof(MultiSplitForm));
        }

        /// <summary>
        /// Breaks up the selected menus of the multi-split into their articles.
        /// </summary>
        private void MultiSplitBreakupMenu_Click(object sender, EventArgs e)
        {
            // Only the selected items that are TransMenu entries are passed on; with none
            // selected, BreakupMenu is not called.
            System.Collections.Generic.List<TransMenu> menus = BL.MSM.GetSelectedItems().OfType<TransMenu>().ToList();
            if (menus.Count > 0)
                BL.MSM.BreakupMenu(menus);
        }

        /// <summary>
        /// Asks numerator and denominator and keeps that fraction of the selected items.
        /// </summary>
        private void MultiSplitFractionateItem_Click(object sender, EventArgs e)
        {
            decimal numerator, denominator;
            string errorMsg;
            // The denominator is asked for only after a successful numerator input. Both amounts
            // are truncated by the int cast, so 2.7 becomes 2. The error message is shown only
            // when Fractionate returns false.
            if (BL.AmountInput(Trl.T("Numerator"), out numerator) && BL.AmountInput(Trl.T("Denominator"), out denominator)
                && !BL.MSM.Fractionate(BL.MSM.GetSelectedItems(), (int)numerator, (int)denominator, out errorMsg))
                BL.MsgError(errorMsg);
        }

        /// <summary>
        /// Asks into how many bills the selected items are divided.
        /// </summary>
        private void MultiSplitDivideIntoBills_Click(object sender, EventArgs e)
        {
            decimal parts;
            string errorMsg;
            // The bill count is truncated by the int cast; for example, 3.9 asks Divide for 3
            // bills.
            if (BL.AmountInput(Trl.T("Number of bills"), out parts) && !BL.MSM.Divide(BL.MSM.GetSelectedItems(), (int)parts, out errorMsg))
                BL.MsgError(errorMsg);
        }

        /// <summary>
        /// Moves the items of one seat (chosen among the source bill's seats) into their own bill.
        /// </summary>
        private void MultiSplitMoveSeat_Click(object sender, EventArgs e)
        {
            // With no seats, nothing is asked. The entered amount is truncated to an int and
            // compared as a string with the listed seats. For example, with seats "1, 2" an entry
            // of 2 moves seat "2", while 5 does nothing and shows no message.
            System.Collections.Generic.List<string> seats = BL.MSM.GetSeatNumbers();
            decimal seat;
            if (seats.Count > 0 && BL.AmountInput(Trl.T("Seat number ({0})", string.Join(", ", seats)), out seat) && seats.Contains(((int)seat).ToString()))
                BL.MSM.MoveSeat(BL.MSM.SourceTransaction, ((int)seat).ToString());
        }

        /// <summary>
        /// Creates the multi-split form, passing BL as its only constructor argument, so formType
        /// needs a matching constructor. It wires the buttons and callbacks to BL.MSM, fills the
        /// lists, and returns true only on OK.
        /// </summary>
        private bool CreateMultiSplitForm(Type formType)
        {
            object[] constructorArgs = { BL };

            multiSplitForm = (IMultiSplitForm)Activator.CreateInstance(formType, constructorArgs);

            // SetupForm runs before any button or callback is wired.
            multiSplitForm.SetupForm();

            multiSplitForm.btnBreakupMenu.Click += new EventHandler(MultiSplitBreakupMenu_Click);
            multiSplitForm.btnFractionateItem.Click += new EventHandler(MultiSplitFractionateItem_Click);
            multiSplitForm.btnDivideIntoBills.Click += new EventHandler(MultiSplitDivideIntoBills_Click);
            multiSplitForm.btnCreateTransaction.Click += (s, e) => BL.MSM.CreateTransaction();
            multiSplitForm.btnCreateSeatsBills.Click += (s, e) => BL.MSM.CreateBillForEachSeat();
            multiSplitForm.btnMoveSeat.Click += new EventHandler(MultiSplitMoveSeat_Click);
            multiSplitForm.btnDelete.Click += (s, e) => BL.MSM.Delete();
            // These callbacks are assigned with =, so each replaces whatever the property held,
            // unlike the += button subscriptions above.
            multiSplitForm.ListBoxClick = new ListBoxClickEvent(BL.MSM.SelectItem);
            multiSplitForm.ListBoxMouseClick = new KeyClickEvent(key => BL.MSM.SelectTransaction(key));
            multiSplitForm.AddGuestClick = new KeyClickEvent(BL.MSM.AddGuest);
            multiSplitForm.RemoveGuestClick = new KeyClickEvent(BL.MSM.RemoveGuest);
            multiSplitForm.btnScrollListBoxLeft.Click += (s, e) => multiSplitForm.ScrollListBoxes(-1);
            multiSplitForm.btnScrollListBoxRight.Click += (s, e) => multiSplitForm.ScrollListBoxes(1);
            // FormRefresh points at the same BL.MSM.RefreshListBoxes that is called once below,
            // before the dialog opens.
            multiSplitForm.FormRefresh = new SimpleEvent(BL.MSM.RefreshListBoxes);
            multiSplitForm.AddCustomer = new AddCustomerEvent(cardInfo => BL.MSM.AddCustomer((QUAVORIX.FrontEnd.Devices.SharedInterfaces.CardInfo)cardInfo));
            multiSplitForm.SelectAllClick = new KeyClickEvent(BL.MSM.SelectAllItems);
            multiSplitForm.SelectTransactionClick = new KeyClickEvent(key => BL.MSM.SelectTransaction(key));

            // The list boxes are filled before CustomiseForm and ShowDialog, so the dialog opens
            // with its contents loaded.
            BL.MSM.RefreshListBoxes();

            BL.PM.CustomiseForm((Form)multiSplitForm);
            // Like the split forms, this form is disposed after the dialog closes.
            try { return ((Form)multiSplitForm).ShowDialog(OwnerForm) == DialogResult.OK; }
            finally { ((Form)multiSplitForm).Dispose(); }
        }

        private bool MultiSplitMenuHandler(object[] parameters)
        {
            return CreateMultiSplitMenuForm(typeof(MultiSplitMenuForm), parameters);
        }

        private bool CreateMultiSplitMenuForm(Type formType, object[] parameters)
        {
            // The caller's parameters become the constructor arguments, so they must match a
            // constructor of formType.
            multiSplitMenuForm = (MultiSplitMenuForm)Activator.CreateInstance(formType, parameters);
            multiSplitMenuForm.SetupForm();

            // Returns true only when the dialog ends with OK.
            return multiSplitMenuForm.ShowDialog(OwnerForm) == DialogResult.OK;
        }

        private void BeepHandler()
        {
            // DateTime ticks are 100 ns, so 10,000,000 ticks is one second. A beep less than a
            // second after the last played one is dropped; for example, a second beep 0.4 s later
            // is silent.
            if (DateTime.Now.Ticks - lastBeepTimestamp > 10000000)
            {
                QUAVORIX.Debug.Trace.Trc("Beep!");
                lastBeepTimestamp = DateTime.Now.Ticks;
                Sound.Play(SystemSounds.Beep);
            }
        }

        private void DisplayHandler(string line1, string line2)
        {
            // Invoke is synchronous, so a background caller waits until DM.Display has run on the
            // UI thread.
            if (InvokeRequired)
            {
                Invoke(new DisplayHandlerDelegate(DisplayHandler), new object[] { line1, line2 });
            }
            else
            {
                DM.Display(line1, line2);
            }
        }

        /// <summary>
        /// Same synchronous marshaling as DisplayHandler, but for DM.UserDisplay.
        /// </summary>
        private void UserDisplayHandler(string line1, string line2)
        {
            if (InvokeRequired)
            {
                Invoke(new DisplayHandlerDelegate(UserDisplayHandler), new object[] { line1, line2 });
            }
            else
            {
                DM.UserDisplay(line1, line2);
            }
        }

        private object ChoiceListHandler(ChoiceListParameters param)
        {
            // While the application is closing, the boxed value true is returned instead of a
            // selection, so callers get a non-null object.
            if (BL.CloseApplicationInProgress)
                return true;

            // A background call is logged with the message, or "Empty" for a null param, then
            // re-run synchronously on the UI thread; that run's result is returned.
            if (InvokeRequired)
            {
                string message = "Empty";
                if (param != null) message = param.Message;

                QUAVORIX.Debug.Trace.Trc("Choice list '{0}' invoked by background thread", message);
                return Invoke(new ChoiceListCallback(ChoiceListHandler), new object[] { param });
            }
            else if (terminalMode)
            {
                using (QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm choiceListForm = new QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm())
                {
                    // When cell lines are present the list switches to 7-point Courier New, a
                    // fixed-width font.
                    if (param.CellLines != null && param.CellLines.Count > 0)
                    {
                        param.ListFont = new Font("Courier New", 7.0f);
                    }
                    choiceListForm.SetupForm(param);

                    DialogResult r = choiceListForm.ShowDialog();
                    // In terminal mode, OK with PrintContents prints and returns null. Otherwise
                    // OK returns the selected IDs for multi-select or the single selected ID. Any
                    // other result returns null, and no macro is aborted in this branch.
                    if (r == DialogResult.OK)
                    {
                        if (choiceListForm.PrintContents)
                        {
                            ChoiceListPrint(param);
                            return null;
                        }
                        else
                        {
                            if (param.MultiSelect)
                            {
                                return choiceListForm.GetSelectedIDs();
                            }
                            else
                            {
                                return choiceListForm.SelectedItemID;
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                using (ChoiceListForm choiceListForm = new ChoiceListForm())
                {
                    choiceListForm.SetupForm(param);

                    DialogResult r = choiceListForm.ShowDialog(OwnerForm);
                    // In the local form, Ignore means print. Any result other than OK or Ignore
                    // also aborts a running macro before returning null.
                    if (r == DialogResult.OK)
                    {
                        if (param.MultiSelect)
                        {
                            return choiceListForm.GetSelectedIDs();
                        }
                        else
                        {
                            return choiceListForm.SelectedItemID;
                        }
                    }
                    else if (r == DialogResult.Ignore)
                    {
                        ChoiceListPrint(param);
                        return null;
                    }
                    else
                    {
                        if (BL.MacroRunning)
                        {
                            BL.AbortMacro = true;
                        }

                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// A ChoiceListResult is always assigned, even when false is returned. Unlike
        /// ChoiceListHandler, a closing application yields false here.
        /// </summary>
        private bool ChoiceListWithObjectResultHandler(ChoiceListParameters param, out ChoiceListResult result)
        {
            result = new ChoiceListResult();
            if (BL.CloseApplicationInProgress)
                return false;

            if (terminalMode)
            {
                using (QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm choiceListForm = new QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm())
                {
                    if (param.CellLines != null && param.CellLines.Count > 0)
                    {
                        param.ListFont = new Font("Courier New", 7.0f);
                    }
                    choiceListForm.SetupForm(param);

                    DialogResult r = choiceListForm.ShowDialog();
                    if (r == DialogResult.OK)
                    {
                        // Printing counts as no selection, so false is returned and result stays
                        // empty.
                        if (choiceListForm.PrintContents)
                        {
                            ChoiceListPrint(param);
                            return false;
                        }
                        else
                        {
                            // SelectedObject holds the ID list for multi-select or the single ID;
                            // ObjectValue comes from the form's ObjectResult.
                            result.SelectedObject = param.MultiSelect ? choiceListForm.GetSelectedIDs() : choiceListForm.SelectedItemID;
                            result.ObjectValue = choiceListForm.ObjectResult;
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                using (ChoiceListForm choiceListForm = new ChoiceListForm())
                {
                    choiceListForm.SetupForm(param);

                    DialogResult r = choiceListForm.ShowDialog(OwnerForm);
                    if (r == DialogResult.OK)
                    {
                        result.SelectedObject = param.MultiSelect ? choiceListForm.GetSelectedIDs() : choiceListForm.SelectedItemID;
                        result.ObjectValue = choiceListForm.ObjectResult;
                        return true;
                    }
                    else if (r == DialogResult.Ignore)
                    {
                        ChoiceListPrint(param);
                        return false;
                    }
                    else
                    {
                        // Cancel and other results besides OK and Ignore abort a running macro, as
                        // in ChoiceListHandler.
                        if (BL.MacroRunning)
                        {
                            BL.AbortMacro = true;
                        }

                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// The background-thread and terminal paths match ChoiceListHandler. The local path shows a
        /// ShowJournalForm instead.
        /// </summary>
        private object ShowJournalHandler(ChoiceListParameters param)
        {
            if (BL.CloseApplicationInProgress)
                return true;

            if (InvokeRequired)
            {
                string message = "Empty";
                if (param != null) message = param.Message;

                QUAVORIX.Debug.Trace.Trc("Message box '{0}' invoked by background thread", message);
                return Invoke(new ChoiceListCallback(ShowJournalHandler), new object[] { param });
            }
            else if (terminalMode)
            {
                using (QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm choiceListForm = new QUAVORIX.FrontEnd.TerminalServer.RemoteChoiceListForm())
                {
                    if (param.CellLines != null && param.CellLines.Count > 0)
                    {
                        param.ListFont = new Font("Courier New", 7.0f);
                    }
                    choiceListForm.SetupForm(param);

                    DialogResult r = choiceListForm.ShowDialog();
                    if (r == DialogResult.OK)
                    {
                        if (choiceListForm.PrintContents)
                        {
                            ChoiceListPrint(param);
                            return null;
                        }
                        else
                        {
                            if (param.MultiSelect)
                            {
                                return choiceListForm.GetSelectedIDs();
                            }
                            else
                            {
                                return choiceListForm.SelectedItemID;
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                using (ShowJournalForm showJournalForm = new ShowJournalForm())
                {
                    showJournalForm.SetupForm(this.BL, param);

                    // The local journal form never returns a selection; every result gives null,
                    // and only Ignore prints first.
                    DialogResult r = showJournalForm.ShowDialog(OwnerForm);
                    if (r == DialogResult.OK)
                    {
                        return null;
                    }
                    else if (r == DialogResult.Ignore)
                    {
                        ChoiceListPrint(param);
                        return null;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

        }

        /// <summary>
        /// Builds the authorization wait dialog with the given message, background and abort
        /// options and click handlers, and returns it as a plain Form.
        /// </summary>
        private Form CreateWaitForAuthorizationForm(string message, bool enableBackground, bool enableAbort, EventHandler backgroundClicked, EventHandler abortClicked)
        {
            return new WaitForCreditcardAuthorizationForm(message, enableBackground, enableAbort, backgroundClicked, abortClicked);

        }
    }
}
