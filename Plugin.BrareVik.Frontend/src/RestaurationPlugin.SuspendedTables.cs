/*
 * Suspends the current table transaction and lets the operator pick a suspended table to resume,
 * and it also hooks drawer-count validation. ProcessSuspendedTransactionsByTable first parks the
 * table now on screen. It uses ProcessSuspendTable when the transaction has items and
 * CheckCleanEmptyTableTransaction when it does not. It then loads the suspended tables, filters
 * them by hall and operator permission, sorts them, builds a choice list whose columns depend on
 * IsPocketPC, and passes the chosen table and bill to _bl.ProcessTable. Both
 * GetSuspendedTableAdditionalParameter overloads share the codes 2 to 16, one giving the extra
 * column's header and the other each row's value. The drawer-count handlers block an already
 * validated final count and stamp the validator's ID and time on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using System.Drawing;

// Interfaces for access to frontend business logic
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;

// WPF Controls
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;

using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        /// <summary>
        /// hallVisibility is compared only with 1 and 2, and secondaryParameter above 1 selects one
        /// extra column by code. The method returns without showing anything when the current table
        /// could not be suspended, when no suspended table passes the filters, or when the operator
        /// closes the list without choosing a row.
        /// </summary>
        void ProcessSuspendedTransactionsByTable(int hallVisibility, int secondaryParameter)
        {
            // User defined parameter for hall
            // [0] = current hall
            // [1] = all halls
            // [2] = all halls in current room

            /////////////////////////////////////
            // If current transaction with table, try to save in suspension list
            ////////////////
            if (_bl.CurrentTransaction.Table != null)
            {
                // A table transaction with items is suspended, while an empty one only has its
                // table record cleared or re-saved, so an empty table never reaches the suspension
                // list.
                if (_bl.CurrentTransaction.HasSaleItemsDefined)
                {
                    // Check clean any splitting in progress
                    QUAVORIX.FrontEnd.BusinessLogic.SplitManager.CleanSuspendedSplit(_bl);

                    // showTables is the negation of FastLogoutActive, and loggingOut is false, so
                    // the operator is never logged out from this path.
                    this.ProcessSuspendTable(!this.FastLogoutActive, false);

                    // If transaction still active, cancel calling method
                    if (_bl.CurrentTransaction != null)
                    {
                        // ProcessSuspendTable ends with InitTransaction only after a successful
                        // suspension. If items are still on screen, a guard refused or
                        // SuspendTable failed, and opening another table now would replace that
                        // open sale.
                        if (_bl.CurrentTransaction.HasSaleItemsDefined)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // Clears or releases the record of a table that was opened but has no items,
                    // then resets the transaction.
                    CheckCleanEmptyTableTransaction();
                }
            }

            /////////////////////////////////////
            // Get list of suspensioned and prepare choice list
            ////////////////
            DbSuspendedTable[] suspendedTables;
            // Holds only the tables that pass the hall and permission checks, and these are the
            // rows listed, counted and summed.
            List<DbSuspendedTable> filteredSuspendedTables = new List<DbSuspendedTable>();

            // The array is filled through the out parameter, and each entry is resolved to its
            // DbTable by TableID in the loop below.
            _bl.DB.Suspensions.GetSuspendedTables(true, out suspendedTables);
            bool dishToBeServed = false;
            // Codes 0 and 1 add no column. For example, code 5 adds a column holding the creation
            // operator's code and description.
            bool additionalColumnPresent = secondaryParameter > 1;

            // Skip tables of other halls (if requested) and tables the operator can't work on
            foreach (DbSuspendedTable suspendedTable in suspendedTables)
            {
                DbTable table = _bl.DB.GetTableByID(suspendedTable.TableID);

                // Only the value 2 restricts the list to the current hall, so tables from every
                // hall are kept for any other value.
                if (hallVisibility == 2 && _bl.CurrentHall.ID != table.HallID)
                {
                    continue;
                }

                // Tables the current operator is not allowed to handle are dropped before they can
                // affect the R. column or the total.
                if (!_bl.DB.Suspensions.CanOperatorWorkOnTable(table.ID, _bl.CurrentOperator.ID, suspendedTable, false))
                {
                    continue;
                }

                // One kept table with DishToBeServed is enough to add the R. column to the header
                // and to every row.
                dishToBeServed |= suspendedTable.DishToBeServed;

                filteredSuspendedTables.Add(suspendedTable);
            }

            // An empty result after filtering shows a warning. The value 1 gets the all-halls
            // text, and any other value gets the current-hall text.
            if (filteredSuspendedTables.Count == 0)
            {
                // The wording follows hallVisibility only, not which filter actually removed the
                // tables.
                if (hallVisibility == 1)
                {
                    _bl.MsgWarning(Trl.T("There are no suspended transactions"));
                }
                else
                {
                    _bl.MsgWarning(Trl.T("There are no suspended transactions in current hall"));
                }
                return;
            }

            // Sort suspended transaction
            filteredSuspendedTables.Sort(delegate (DbSuspendedTable s1, DbSuspendedTable s2)
            {
                // Orders rows by hall code, then table code through AlphanumComparer, then bill
                // number. Each comparison looks up both tables and halls again by ID.
                DbTable dbt1 = _bl.DB.GetTableByID(s1.TableID);
                DbTable dbt2 = _bl.DB.GetTableByID(s2.TableID);

                int hallCode1 = _bl.DB.GetHallByID(dbt1.HallID).Code;
                int hallCode2 = _bl.DB.GetHallByID(dbt2.HallID).Code;

                // The sign of the difference gives the order, so hall codes 3 and 5 give -2 and
                // the table in hall 3 comes first.
                int retorno = hallCode1 - hallCode2;

                if (retorno == 0)
                {
                    retorno = QUAVORIX.Utilities.AlphanumComparer.Instance.Compare(dbt1.Code, dbt2.Code);
                    // Two bills of the same table fall back to bill number, so bill 1 is listed
                    // before bill 2.
                    if (retorno == 0)
                    {
                        retorno = s1.BillNum - s2.BillNum;
                    }
                }

                return retorno;
            }
            );

            #region LIST CONTENT GENERATION

            // Column widths are stored by position and read by index both for the header and for
            // every row, so the header cells and row cells stay aligned.
            List<int> cellWidths = new List<int>();
            // Sums the Subtotal of every listed row for the closing total line.
            decimal totalAmount = 0;

            /////////////////////////////////////
            // Generate parameters and display choice list
            ////////////////
            ChoiceListParameters par = new ChoiceListParameters(Trl.T("Suspended Tables"));
            // Keeps the list open after a click, and lets it be printed with its caption.
            par.HeightPercent = 200;
            par.CellLines = new List<ChoiceListLine>();
            par.ListFont = new Font("Arial", 11, FontStyle.Regular);
            par.CloseOnClick = false;
            par.Printable = true;
            par.PrintCaption = true;

            // The header line carries no object and false, while rows carry their DbSuspendedTable
            // and true, so only rows can come back as a selection.
            ChoiceListLine cll = new ChoiceListLine(null, false);

            // Stays empty unless an extra column is requested, in which case the header overload
            // fills it.
            string headerDescription = "";

            if (additionalColumnPresent)
                GetSuspendedTableAdditionalParameter(secondaryParameter, out headerDescription);

            // The handheld layout stacks hall and table, and bill and guests, into shared cells.
            // Its four base widths add up to 100 (22+19+24+35).
            if (_bl.DB.Till.IsPocketPC)
            {
                //hall - table
                //bill - guests
                //total - operator - additional
                if (hallVisibility == 1)
                {
                    // Both hall settings use the same widths, and only the first header caption
                    // differs.
                    cellWidths.AddRange(new int[] { 22, 19, 24, 35 });
                    cll.AddCell(cellWidths[0], Trl.T("Hall/\nTable"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                }
                else
                {
                    cellWidths.AddRange(new int[] { 22, 19, 24, 35 });
                    cll.AddCell(cellWidths[0], Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                }

                // The R. column is made from width taken off the Operator column, so it lands at
                // index 4.
                if (dishToBeServed)
                {
                    cellWidths[3] -= 10;
                    cellWidths.Add(10);
                }
                // With both optional columns present, the widths become 22, 19, 14, 20, 10 and 15,
                // which still add up to 100. The extra column sits at index 5, or at index 4
                // without R.
                if (additionalColumnPresent)
                {
                    cellWidths[2] -= 10; // Take 10 of Total cell
                    cellWidths[3] -= 5; // Take 5 of operator cell
                    cellWidths.Add(15);
                }

                cll.AddCell(cellWidths[1], Trl.T("Bill/\nGuest"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                cll.AddCell(cellWidths[2], Trl.T("Total"), ContentAlignment.TopRight, ChoiceListLineCellGrid.None);
                // The right grid line goes only on whichever header cell ends up last, so Operator
                // gets it only when neither optional column follows.
                cll.AddCell(cellWidths[3], Trl.T("Operator"), ContentAlignment.TopCenter, (dishToBeServed || additionalColumnPresent) ? ChoiceListLineCellGrid.None : ChoiceListLineCellGrid.Right);

                if (dishToBeServed)
                {
                    // R. is last only when no extra column follows it.
                    cll.AddCell(cellWidths[4], Trl.T("R."), ContentAlignment.TopCenter, additionalColumnPresent ? ChoiceListLineCellGrid.None : ChoiceListLineCellGrid.Right);
                }

                // The extra column's index depends on whether R. was inserted before it.
                if (additionalColumnPresent)
                    cll.AddCell(cellWidths[dishToBeServed ? 5 : 4], headerDescription, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Right);
            }
            else
            {
                //hall - table - bill - guests - total - [last update] - operator - additional
                if (hallVisibility == 1)
                {
                    // In the desktop layout the Hall column appears only when hallVisibility is 1.
                    // These seven widths add up to 100.
                    cellWidths.AddRange(new int[] { 10, 10, 8, 10, 15, 23, 24 });
                    cll.AddCell(cellWidths[0], Trl.T("Hall"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                }
                else
                {
                    // Index 0 is kept with width 0 and never added as a cell, so Table and the
                    // later columns keep the same indexes in both branches.
                    cellWidths.AddRange(new int[] { 0, 13, 12, 12, 18, 23, 23 });
                }

                // Table and Bill use indexes 1 and 2, which the width changes below never touch.
                cll.AddCell(cellWidths[1], Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                cll.AddCell(cellWidths[2], Trl.T("Bill"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);

                // With the all-halls widths, Operator shrinks from 24 to 18 and R. gets 6 at index
                // 7.
                if (dishToBeServed)
                {
                    cellWidths[6] -= 6; // Operator
                    cellWidths.Add(6);
                }
                // With all options and all halls, the widths become 10, 10, 8, 10, 15, 17, 12, 6
                // and 12, which add up to 100. The extra column is at index 8, or at index 7
                // without R.
                if (additionalColumnPresent)
                {
                    cellWidths[5] -= 6; // take 6 of last update column
                    cellWidths[6] -= 6; // Take 6 of operator cell
                    cellWidths.Add(12);
                }

                cll.AddCell(cellWidths[3], Trl.T("Guests"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                cll.AddCell(cellWidths[4], Trl.T("Subtotal"), ContentAlignment.TopRight, ChoiceListLineCellGrid.None);
                cll.AddCell(cellWidths[5], Trl.T("Last Update"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                // As in the handheld header, only the last cell draws the right grid line.
                cll.AddCell(cellWidths[6], Trl.T("Operator"), ContentAlignment.TopCenter, (dishToBeServed || additionalColumnPresent) ? ChoiceListLineCellGrid.None : ChoiceListLineCellGrid.Right);

                if (dishToBeServed)
                {
                    cll.AddCell(cellWidths[7], Trl.T("R."), ContentAlignment.TopCenter, additionalColumnPresent ? ChoiceListLineCellGrid.None : ChoiceListLineCellGrid.Right);
                }
                if (additionalColumnPresent)
                    cll.AddCell(cellWidths[dishToBeServed ? 8 : 7], headerDescription, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Right);
            }

            par.CellLines.Add(cll);

            /////////////////////////////////////
            // Fill lines with tables
            ////////////////
            foreach (DbSuspendedTable suspendedTable in filteredSuspendedTables)
            {
                // Filled per row through the value overload, using the same code as the header.
                string additionalValue = "";
                if (additionalColumnPresent)
                    GetSuspendedTableAdditionalParameter(suspendedTable, secondaryParameter, out additionalValue);

                DbTable dbTable = _bl.DB.GetTableByID(suspendedTable.TableID);
                // This operator is looked up by CreationOperatorID and feeds the Operator column,
                // which shows empty text when no operator is found.
                DbOperator opLastUpdate = _bl.DB.GetOperatorByID(suspendedTable.CreationOperatorID);
                // A guest count of -1 is shown as empty text rather than "-1".
                string guestNumberText = suspendedTable.GuestsNum == -1 ? "" : suspendedTable.GuestsNum.ToString();
                
                // The row keeps its DbSuspendedTable, and this is the object ChoiceList returns
                // when the row is chosen.
                ChoiceListLine l = new ChoiceListLine(suspendedTable, true);

                if (_bl.DB.Till.IsPocketPC)
                {
                    //hall - table
                    //bill - guests
                    //total - operator - value 1
                    string cell0 = "";
                    DbHall dbHall = _bl.DB.GetHallByID(dbTable.HallID);

                    if (hallVisibility == 1)
                    {
                        // Puts hall and table on three lines, so hall 2 with table "15" shows as
                        // "2", "-" and "T : 15".
                        cell0 = string.Format("{0}{1}-{2}T : {3}", dbHall.Code, Environment.NewLine, Environment.NewLine, dbTable.Code);
                    }
                    else
                    {
                        cell0 = dbTable.Code;
                    }
                    l.AddCell(cellWidths[0], cell0, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    // Bill and guests share a cell, for example "3/4", or "3/" when the guest
                    // count is -1.
                    l.AddCell(cellWidths[1], suspendedTable.BillNum + "/" + guestNumberText, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);

                    // The subtotal uses the currency format and the culture from Trl.
                    l.AddCell(cellWidths[2], suspendedTable.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);

                    // An unknown creation operator still gets an empty cell, so the row keeps the
                    // same number of cells as the header.
                    if (opLastUpdate != null)
                        l.AddCell(cellWidths[3], string.Format("{0:8}", opLastUpdate.Description), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    else
                        l.AddCell(cellWidths[3], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);

                    // When the R. column exists, every row adds a cell, "X" for tables flagged
                    // DishToBeServed and empty otherwise.
                    if (dishToBeServed)
                    {
                        if (suspendedTable.DishToBeServed)
                            l.AddCell(cellWidths[4], "X", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                        else
                            l.AddCell(cellWidths[4], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    }

                    // The index matches the header, so it is 5 after R. and 4 without it.
                    if (additionalColumnPresent)
                        l.AddCell(cellWidths[dishToBeServed ? 5 : 4], additionalValue, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                }
                else
                {
                    //hall - table - bill - guests - total - last update - operator - additional
                    if (hallVisibility == 1)
                    {
                        // The hall is resolved only when the Hall column is present, and otherwise
                        // index 0 is skipped as in the header.
                        DbHall dbHall = _bl.DB.GetHallByID(dbTable.HallID);
                        l.AddCell(cellWidths[0], dbHall.Code.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    }

                    l.AddCell(cellWidths[1], dbTable.Code.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    l.AddCell(cellWidths[2], suspendedTable.BillNum.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    l.AddCell(cellWidths[3], guestNumberText, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);

                    l.AddCell(cellWidths[4], suspendedTable.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                    // The "g" pattern gives a short date and short time in Trl.LocalFormat.
                    l.AddCell(cellWidths[5], suspendedTable.LastOperationTimestamp.ToString("g", Trl.LocalFormat), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    if (opLastUpdate != null)
                        l.AddCell(cellWidths[6], opLastUpdate.Description, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    else
                        l.AddCell(cellWidths[6], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);

                    // Same rule as the handheld rows: a flagged table gets "X", and the others get
                    // an empty cell to keep the columns aligned.
                    if (dishToBeServed)
                    {
                        if (suspendedTable.DishToBeServed)
                            l.AddCell(cellWidths[7], "X", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                        else
                            l.AddCell(cellWidths[7], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                    }

                    if (additionalColumnPresent)
                        l.AddCell(cellWidths[dishToBeServed ? 8 : 7], additionalValue, ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
                }

                // Only rows that passed the filters add to the total.
                totalAmount += suspendedTable.Subtotal;
                par.CellLines.Add(l);
            }

            // The total line spans the full width of 100 and carries no object, so it cannot be
            // returned as a selection.
            ChoiceListLine clltotal = new ChoiceListLine(null, false);
            clltotal.AddCell(100, Trl.T("Total amount: {0}", totalAmount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat)));
            par.CellLines.Add(clltotal);

            // Only the current-hall filter adds a line naming the hall, since only that setting
            // restricts the rows to it.
            if (hallVisibility == 2)
            {
                clltotal = new ChoiceListLine(null, false);
                clltotal.AddCell(100, Trl.T("Current hall: {0} - {1}", _bl.CurrentHall.Code, _bl.CurrentHall.Description), ContentAlignment.TopCenter);
                par.CellLines.Add(clltotal);
            }

            // Returns the object of the chosen line, or nothing when the list is closed without a
            // choice.
            object selectedObject = _bl.ChoiceList(par);

            #endregion

            /////////////////////////////////////
            // If selection was returned, retrieve selected transaction
            ////////////////
            if ((selectedObject != null) && (selectedObject is DbSuspendedTable))
            {
                // The suspended entry gives both the table and the bill number, so the right bill
                // is resumed when a table has several.
                DbSuspendedTable dbSuspendedTable = selectedObject as DbSuspendedTable;
                DbTable dbTable = _bl.DB.GetTableByID(dbSuspendedTable.TableID);

                // Resuming goes through _bl.ProcessTable with the table and bill number taken from
                // the chosen entry.
                _bl.ProcessTable(dbTable, dbSuspendedTable.BillNum);
            }


        }

        /// <summary>
        /// Refuses to suspend while a payment change, partial storno or split is in progress, and
        /// on a mobile device also when no server answers a ping. A plugin handler can also cancel.
        /// After a successful suspension, showTables is negated into the last InitTransaction
        /// argument, and loggingOut controls how an empty table is released and whether a fast
        /// logout follows.
        /// </summary>
        void ProcessSuspendTable(bool showTables, bool loggingOut)
        {
            // With no transaction there is nothing to suspend, and no message is shown.
            if (_bl.CurrentTransaction == null)
            {
                return;
            }

            if (_bl.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.PaymentOnlyChange)
            {
                _bl.MsgError(Trl.T("You cannot suspend if  'Change payment' in progress."));
                return;
            }

            if (_bl.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
            {
                _bl.MsgError(Trl.T("You cannot suspend if  'Partial storno' in progress."));
                return;
            }

            // Any split number above 0 blocks suspension.
            if (_bl.CurrentTransaction.SplitNum > 0)
            {
                _bl.MsgError(Trl.T("You cannot suspend if  'Divide into' in progress."));
                return;
            }

            // A mobile device must be able to ping a server node before suspending, or it shows an
            // error and stops.
            if (_bl.NodeType == QUAVORIX.Messaging.MSPNodeType.MobileDevice)
            {
                if (!_bl.MSP.Ping(QUAVORIX.Messaging.MSPNodeType.Server, false, true))
                {
                    _bl.MsgError(Trl.T("It's not possible to suspend the transaction\nbecause no Server till is reachable"));
                    return;
                }
            }

            // Check can suspend table
            if (BeforeSuspendTable(_bl.CurrentTransaction))
            {
                // A handler of OnBeforeSuspendTable that set cancelAction stops the suspension
                // silently.
                return;
            }

            // Transactions without a table are left untouched.
            if (_bl.CurrentTransaction.Table != null)
            {
                // An empty table is not suspended. During logout its record is released, and the
                // transaction is reset in every case.
                if (!_bl.CurrentTransaction.HasSaleItemsDefined)
                {
                    if (loggingOut)
                    {
                        // The table is cleared when it was created on this till, and otherwise
                        // only unlocked.
                        if (_bl.CurrentTransaction.Table.Data.CreationTillID == _bl.DB.Till.ID)
                        {
                            // The checking restriction of the table was changed to call UnlockSuspendedTable even if CreationDateTime and CreationOperatorID are the same like the transaction.
                            _bl.DB.Suspensions.ClearSuspendTable(_bl.CurrentTransaction.Table.Data, false, "");
                        }
                        else
                        {
                            _bl.DB.Suspensions.UnlockSuspendedTable(_bl.CurrentTransaction.Table, true); // Release suspended table creation records if we are the table owners

                        }
                    }

                    // Resets the on-screen transaction after the empty table has been dealt with.
                    _bl.InitTransaction(false, true, false, true);
                }
                else
                {
                    // The finally block resets CriticalState and sends the resume events on every
                    // exit, including the early returns when SendCredits or SuspendTable fails.
                    try
                    {
                        _bl.CriticalState = true;

                        // When credits cannot be sent, the method stops with the transaction still
                        // on screen, and no orders are printed or suspension attempted.
                        if (!_bl.DDM.SendCredits(_bl.CurrentTransaction))
                        {
                            return;
                        }

                        // During logout the display and barcode events are skipped both here and
                        // in the finally block, so the calls stay paired.
                        if (_bl.LogoutInProgress == false)
                        {
                            _bl.CoordinEvent(BLogic.BLogicEvents.DisplayTransactionInEditionStopped);
                            _bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.ActivateTrigger);
                        }

                        // Send orders to preparation centers
                        ProductionCentersManager pcm = new ProductionCentersManager(_bl, _bl.CurrentTransaction);
                        // Orders are printed before SuspendTable runs, so they have already gone
                        // out even if the suspension then fails.
                        pcm.Print();

                        // Delete any canceled promotion at last before suspend        
                        _bl.PRM.RemovePromotions(_bl.CurrentTransaction, 0);

                        // On failure the transaction stays on screen. A mobile device shows an
                        // error, while other nodes only write a trace.
                        if (!_bl.DB.Suspensions.SuspendTable(_bl.CurrentTransaction, true))
                        {
                            if (_bl.NodeType == QUAVORIX.Messaging.MSPNodeType.MobileDevice)
                            {
                                _bl.MsgError(Trl.T("Failed suspending table, transaction still on screen"));
                            }
                            else
                            {
                                QUAVORIX.Debug.Trace.Trc("Failed suspending table, transaction still on screen");
                            }

                            return;
                        }

                        // The journal text lists table code, hall code and bill number, in that
                        // order.
                        _bl.JM.JournalTime(_bl, Trl.TS("Table suspended: {0}/{1}/{2}", _bl.CurrentTransaction.Table.Table.Code, _bl.CurrentTransaction.Table.Hall.Code, _bl.CurrentTransaction.Table.Data.BillNum));
                        _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction, false);
                        // Runs only after a successful suspension, clearing the screen, and passes
                        // the negation of showTables as its last argument.
                        _bl.InitTransaction(false, true, true, !showTables);
                    }
                    finally
                    {
                        // Resetting here ensures CriticalState never stays set after an exception
                        // or an early return.
                        _bl.CriticalState = false;

                        if (_bl.LogoutInProgress == false)
                        {
                            _bl.CoordinEvent(BLogic.BLogicEvents.DisplayTransactionInEditionResumed);
                            _bl.CoordinEvent(BLogic.BLogicEvents.BarcodeReaderCommand, QUAVORIX.FrontEnd.Devices.SharedInterfaces.BarcodeReaderCommand.CancelTrigger);
                        }
                    }

                    // This line is reached only when the suspension succeeded, because every
                    // failure returns inside the try block.
                    if (FastLogoutActive && loggingOut)
                    {
                        _bl.OperatorLogout();
                    }
                }
            }
        }        

        /// <summary>
        /// For an empty table transaction whose record has a GUID, the record is cleared when this
        /// till owns the table and saved again through the three-argument SuspendTable otherwise.
        /// Any table transaction is then reset.
        /// </summary>
        private void CheckCleanEmptyTableTransaction()
        {
            if (_bl.CurrentTransaction == null)
            {
                return;
            }

            if (_bl.CurrentTransaction.Table != null)
            {
                // A table without a GUID skips the database step but is still reset below.
                if (_bl.CurrentTransaction.Table.Data.GUID != null)
                {
                    // Ownership is decided by comparing the table's TillID with this till's ID.
                    if (_bl.CurrentTransaction.Table.TillID == _bl.DB.Till.ID)
                    {
                        _bl.DB.Suspensions.ClearSuspendTable(_bl.CurrentTransaction.Table.Data, false, "");
                        _bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransaction, false);
                    }
                    else
                    {
                        _bl.DB.Suspensions.SuspendTable(_bl.CurrentTransaction, false, true);
                    }
                }
            }

            // The reset happens whenever a table is attached, whether or not the GUID step ran.
            if (_bl.CurrentTransaction.Table != null)
            {
                _bl.InitTransaction(false, true, false, true);
            }
        }

        #region PLUGIN EVENTS

        /// <summary>
        /// Subscribers receive the transaction and a cancel flag passed by reference.
        /// </summary>
        public event TransactionOperationEvent OnBeforeSuspendTable;
        /// <summary>
        /// Returns true when a handler asks to cancel, and false when nothing is subscribed. All
        /// subscribers share the same cancelAction variable, so a later handler sees, and can
        /// overwrite, an earlier handler's value.
        /// </summary>
        internal bool BeforeSuspendTable(Transaction trans)
        {
            bool cancelAction = false;
            if (OnBeforeSuspendTable != null)
            {
                QUAVORIX.Debug.Trace.Trc("PLUGIN: OnBeforeSuspendTable");
                OnBeforeSuspendTable(trans, ref cancelAction);
            }
            return cancelAction;
        }              

        #endregion

        #region Additional methods

        /// <summary>
        /// Starts from the till's FastLogout setting. An operator who logs in with a key turns it
        /// off, as does any split in progress, so FastLogout true with LoginWithKey true gives
        /// false.
        /// </summary>
        bool FastLogoutActive
        {
            get
            {
                bool ret = _bl.DB.Till.FastLogout;

                if (ret && _bl.CurrentOperator != null)
                {
                    ret = !_bl.CurrentOperator.LoginWithKey;
                }

                if (_bl.CurrentTransaction != null)
                {
                    if (_bl.CurrentTransaction.SplitNum > 0)
                    {
                        ret = false;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Produces one row's value for the extra column. It always computes the table's time spans
        /// and its last course, even for codes that use neither. Codes outside 2 to 16 return empty
        /// text.
        /// </summary>
        void GetSuspendedTableAdditionalParameter(DbSuspendedTable suspendedTable, int secondaryParameterCode, out string result)
        {
            result = "";
            DbTable dbTable = _bl.DB.GetTableByID(suspendedTable.TableID);
            DbHall dbHall = _bl.DB.GetHallByID(dbTable.HallID);
            DbOperator opLastUpdate = _bl.DB.GetOperatorByID(suspendedTable.CreationOperatorID);
            string guestNumberText = suspendedTable.GuestsNum == -1 ? "" : suspendedTable.GuestsNum.ToString();

            TimeSpan waitingTime;
            TimeSpan timeFromTransactionCreation;
            List<long> suspendedItemsIDs = null;
            DbCourse lastCourse = null;
            DateTime? courseTimestamp = null;

            bool courseNotCalledPresent = false;
            TimeSpan timeFromLastCourse;
            List<DbSuspendedTable> suspendedTables = new List<DbSuspendedTable>
            {
                suspendedTable
            };
            // GetTableSpans works on a list, so the single table is wrapped in a one-element list,
            // and the two spans come back through the out parameters.
            this.GetTableSpans(suspendedTables, out timeFromTransactionCreation, out waitingTime);

            // Cached last-course data for this TableID seeds the ref values. Without an entry they
            // start as null, null, null and false before GetTableLastCourse fills them.
            if (this.customisedLastCourse.ContainsKey(suspendedTable.TableID))
            {
                suspendedItemsIDs = this.customisedLastCourse[suspendedTable.TableID].LastCRCChecks;
                lastCourse = this.customisedLastCourse[suspendedTable.TableID].LastCourseCalled;
                courseTimestamp = this.customisedLastCourse[suspendedTable.TableID].LastCourseTimestamp;
                courseNotCalledPresent = this.customisedLastCourse[suspendedTable.TableID].CourseNotCalledPresent;
            }
            this.GetTableLastCourse(suspendedTables, ref suspendedItemsIDs, ref lastCourse, ref courseTimestamp, ref courseNotCalledPresent);
            // Without a course timestamp the span is zero, and code 16 then checks the timestamp
            // and shows empty text instead of 00:00.
            if (courseTimestamp.HasValue)
            {
                timeFromLastCourse = DateTime.Now - courseTimestamp.Value;
            }
            else
            {
                timeFromLastCourse = new TimeSpan(0);
            }

            // The codes match the header overload, so each column value lines up with its caption.
            switch (secondaryParameterCode)
            {
                default:
                    break;
                case 2:
                    result = suspendedTable.TemporaryDescription;
                    break;

                case 3:
                    // Gives the same bill/guests text as the handheld cell, for example "3/4".
                    result = suspendedTable.BillNum + "/" + guestNumberText;
                    break;

                case 4:
                    if (opLastUpdate != null)
                    {
                        // The presence check uses the creation operator, but the code shown comes
                        // from the last-operation operator, and is empty when that one is not found.
                        DbOperator opLastOperation = _bl.DB.GetOperatorByID(suspendedTable.LastOperationOperatorID);
                        result = opLastOperation != null ? SafeConvert.ToString(opLastOperation.Code) : "";
                    }
                    else
                    {
                        result = "";
                    }
                    break;
                   
                case 5:
                    // Code and description are separated by a space, for example "12 Anna".
                    result = opLastUpdate != null ? string.Format("{0} {1}", opLastUpdate.Code, opLastUpdate.Description) : "";
                    break;

                case 6:
                    // Math.Truncate drops the fraction toward zero, so 12.99 gives "12" and -3.5
                    // gives "-3".
                    result = ((int) Math.Truncate(suspendedTable.Subtotal)).ToString();
                    break;

                case 7:
                    result = suspendedTable.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
                    break;

                case 8:
                    // A missing customer or a missing description both give empty text.
                    result = suspendedTable.CustomerInformation?.Description ?? string.Empty;
                    break;

                case 9:
                    // ToShortDateString and ToShortTimeString format with the current culture, not
                    // with Trl.LocalFormat.
                    result = suspendedTable.CreationTimestamp.ToShortDateString();
                    break;

                case 10:
                    result = suspendedTable.CreationTimestamp.ToShortTimeString();
                    break;
                    
                case 11:
                    result = guestNumberText;
                    break;

                case 12:
                    // Hours come from TotalHours, so a span of one day, 2 hours, 5 minutes and 9
                    // seconds shows as "26:05:09". A zero or negative span shows empty text.
                    result = waitingTime.Ticks > 0 ? string.Format("{0:00}:{1:00}:{2:00}", Math.Truncate(waitingTime.TotalHours), waitingTime.Minutes, waitingTime.Seconds) : "";
                    break;

                case 13:
                    result = timeFromTransactionCreation.Ticks > 0 ? string.Format("{0:00}:{1:00}:{2:00}", Math.Truncate(timeFromTransactionCreation.TotalHours), timeFromTransactionCreation.Minutes, timeFromTransactionCreation.Seconds) : "";
                    break;

                case 14:
                    // The same span as code 13, with the seconds dropped, for example "26:05".
                    result = timeFromTransactionCreation.Ticks > 0 ? string.Format("{0:00}:{1:00}", Math.Truncate(timeFromTransactionCreation.TotalHours), timeFromTransactionCreation.Minutes) : "";
                    break;

                case 15:
                    // Shows the last course's CallerText, or empty text when no course is known.
                    result = lastCourse != null ? lastCourse.CallerText : "";
                    break;

                case 16:
                    // Hours and minutes since the last course call, computed against DateTime.Now
                    // when the row is built.
                    result = courseTimestamp.HasValue ? string.Format("{0:00}:{1:00}", Math.Truncate(timeFromLastCourse.TotalHours), timeFromLastCourse.Minutes) : "";
                    break;
                
            }
        }

        /// <summary>
        /// Gives the caption for the extra column, and is called once for the header before any
        /// rows. Codes outside 2 to 16 leave the caption empty.
        /// </summary>
        void GetSuspendedTableAdditionalParameter(int secondaryParameterCode, out string headerDescription)
        {
            headerDescription = "";
            switch (secondaryParameterCode)
            {
                default:
                    break;
                case 2:
                    headerDescription = Trl.T("Description");
                    break;
                case 3:
                    headerDescription = Trl.T("Open bills");
                    break;
                case 4:
                    headerDescription = Trl.T("Curr.operator code");
                    break;
                case 5:
                    headerDescription = Trl.T("Curr.operator code, desc.");
                    break;
                case 6:
                    headerDescription = Trl.T("Subtotal rounded");
                    break;
                
                case 7:
                    headerDescription = Trl.T("Subtotal");
                    break;

                case 8:
                    headerDescription = Trl.T("Customer name");
                    break;

                case 9:
                    headerDescription = Trl.T("Creation Date");
                    break;

                case 10:
                    headerDescription = Trl.T("Creation Time");
                    break;

                case 11:
                    headerDescription = Trl.T("Num.Guests");
                    break;

                case 12:
                    headerDescription = Trl.T("Waiting time");
                    break;
                    
                case 13:
                    headerDescription = Trl.T("Time from opening (sec.)");
                    break;
                    
                case 14:
                    headerDescription = Trl.T("Time from opening (min.)");
                    break;
                    
                case 15:
                    headerDescription = Trl.T("Last course");
                    break;
                    
                case 16:
                    headerDescription = Trl.T("Time from last course (min.)");
                    break;

            }
        }

        #endregion

        #region DRAWER COUNT VALIDATION

        /// <summary>
        /// The check applies only to a real count that is neither the initial one nor opened by a
        /// function. If that count is already validated, the drawer-count display is aborted.
        /// </summary>
        public void OnBeforeEnterDrawerCount_Validation(DrawerContentsParameters drawerContentsParameters, ref bool abortDrawerCountDisplay)
        {
            if (drawerContentsParameters.DrawerCount != null && !drawerContentsParameters.DrawerCount.IsInitDrawerCount && !drawerContentsParameters.IsCalledByFunction)
            {
                if (this.IsDrawerCountValidated(drawerContentsParameters.DrawerCount))
                {
                    abortDrawerCountDisplay = true;
                }
            }
        }

        /// <summary>
        /// Acts only on a final count that exists, was not cancelled by an earlier handler, and has
        /// credentials. An already validated count cancels the write, and otherwise an operator
        /// with permission stamps the validation and the OnValidateDrawerCount event is raised.
        /// showAgain is never changed here.
        /// </summary>
        private void OnBeforeWriteDrawerCount_Validation(BLogic.DrawerCountType countType, DbShift shift, DbOperator userCredentials, System.Xml.XmlDocument doc, ref bool cancelWrite, ref bool showAgain)
        {
            if (countType != BLogic.DrawerCountType.Final)
            {
                return;
            }
            else if (shift.FinalDrawerCount == null || cancelWrite == true) //disallow any other plugin from setting validation on last cash count when there are rows from other plugins
            {
                // An earlier handler's cancellation is left as it is, and no validation is added
                // in that case.
                return;
            }

            // Without credentials the write goes ahead unvalidated.
            if (userCredentials == null)
            {
                return;
            }

            // This write is cancelled when the final count already carries a validation.
            cancelWrite = this.IsDrawerCountValidated(shift.FinalDrawerCount);
            if (cancelWrite)
            {
                return;
            }

            // An operator without the permission checked by CheckFDCVPermission writes the count
            // without stamping a validation.
            if (!this.CheckFDCVPermission(userCredentials.ID))
            {
                return;
            }

            // The validator ID and the time are stored in the final count's row before subscribers
            // are notified.
            shift.FinalDrawerCount["RF_VALIDATOR_ID"] = userCredentials.ID;
            shift.FinalDrawerCount["RF_VALIDATION_DATE"] = DateTime.Now;

            try
            {
                // An exception from a subscriber is logged and swallowed, so cancelWrite stays
                // false and the write continues.
                if (this.OnValidateDrawerCount != null)
                {
                    this.OnValidateDrawerCount(shift.FinalDrawerCount, userCredentials.ID, DateTime.Now);
                }
            }
            catch (Exception ex)
            {
                QUAVORIX.Debug.Trace.LogException(ex);
            }
        }

        #endregion
    }
}
