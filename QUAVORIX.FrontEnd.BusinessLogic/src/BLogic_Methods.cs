/*
 * Moves suspended table bills between operators and between tables.
 * GetAllTablesOwnershipsOfOperators and TransferSingleTableOwnership change who owns suspended
 * tables. The MoveTableBill overloads run as a chain: the int overload resolves a source and a
 * destination through SelectTableBill. The SelectTableResult overload loads both transactions and
 * places a MultiSplitManager in the shared MSM field. The IMultiSplitManager overload then runs
 * the split dialog and saves or clears each side. SelectTableBill signals any abort by returning
 * TableID 0, and callers test for TableID > 0. GenerateAndSavePublicKey registers the till key and
 * is not tied to the table logic.
 */
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System; 
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic
    {
        #region Own tables transfer operations

        /// <summary>
        /// Works from one snapshot of suspended tables taken at the start, so tables suspended
        /// after that point are not transferred; a single SuspendedTablesChanged event is raised
        /// after all transfers rather than one per table.
        /// </summary>
        private void GetAllTablesOwnershipsOfOperators()
        {
            DbOperator[] allOperators = DB.GetOperators();
            DbSuspendedTable[] suspendedTables;
            // If the suspended tables cannot be read, the method stops before any operator is
            // offered, so no ownership changes.
            if (!DBM.Suspensions.GetSuspendedTables(true, out suspendedTables))
            {
                MsgError(Translation.Trl.T("Error while retrieving suspended transaction. Operation aborted"));
                return;
            }
            var operatorsWithTables = new List<DbOperator>();
            foreach (var op in allOperators)
            {
                // Only operators who created at least one suspended table are offered; e.g. with
                // operators 1, 2 and 3 and tables created by 1 and 3, the list shows only 1 and 3.
                if (suspendedTables.FirstOrDefault(x => x.CreationOperatorID == op.ID) != null)
                {
                    operatorsWithTables.Add(op);
                }
            }
            DbOperator[] selectedOperators;
            // Cancelling the chooser ends the method with nothing changed.
            if (!ChooseOperatorsFromList(Translation.Trl.T("Choose operators"), operatorsWithTables.ToArray(), true, out selectedOperators))
            {
                return;
            }
            var msg = string.Empty;
            foreach (DbOperator op in selectedOperators)
            {
                // Each selected operator adds a line that starts with a newline, so the names
                // appear under the question; e.g. two operators give "\n5 Bar\n7 Terrace" after
                // "operators".
                msg += Environment.NewLine + op.Code + " " + op.Description;
            }
            if (!MsgQuestion(Translation.Trl.T("Confirm transfer all tables of operators{0}", msg)))
            {
                return;
            }
            // Each suspended row matching a selected creator is passed with its own TableID and
            // BillNum, so every bill of a table is handled separately.
            foreach (DbOperator selectedOperator in selectedOperators)
            {
                foreach (DbSuspendedTable table in suspendedTables)
                {
                    if (table.CreationOperatorID == selectedOperator.ID)
                    {
                        SetTableOwnershipToCurrent(table.TableID, table.BillNum, false);
                    }
                }
            }
            // notify suspended tables changed
            CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
        }

        /// <summary>
        /// Hands one table bill owned by the current operator to another operator; moveType only
        /// shapes the prompts (1 or 3 ask the hall, 2 or 3 ask the bill), and the table on the
        /// given transaction skips prompting entirely.
        /// </summary>
        private void TransferSingleTableOwnership(int moveType, Transaction transaction)
        {
            if (CurrentHall == null)
            {
                return;
            }
            if (!CheckPermission("MoveTableBill"))
            {
                return;
            }
            if (transaction != null)
            {
                // A transaction that has items but no table cannot be linked to any table bill, so
                // the function is refused.
                if (transaction.Table == null && transaction.SubItemsCount > 0)
                {
                    MessageBox(new MessageBoxParameters(Translation.Trl.T("This function is not allowed with an\noustanding transaction and no selected table."), MessageBoxParameters.Icons.Warning));
                    return;
                }
                // A divide-into in progress on the shared MSM blocks the transfer.
                if (MSM != null && MSM.DivideIntoInProgress)
                {
                    MsgWarning(Translation.Trl.T("Cannot execute this function while closing a divide into operation"));
                    return;
                }
            }
            SelectTableResult selectTableResult;
            // The transaction's own table is used only when its TableID is positive; otherwise the
            // user picks one.
            if (transaction != null && transaction.Table != null && transaction.Table.Data.TableID > 0)
            {
                selectTableResult = new SelectTableResult
                {
                    TableID = transaction.Table.Data.TableID,
                    BillNumber = transaction.Table.Data.BillNum
                };
            }
            else
            {
                // E.g. moveType 3 asks hall and bill, moveType 1 only the hall, moveType 2 only
                // the bill, and 0 neither, which means the current hall and bill 1.
                selectTableResult = SelectTableBill(
                                moveType == 1 || moveType == 3,
                                moveType == 2 || moveType == 3,
                                Translation.Trl.T("Table"),
                                true);
            }
            // A zero TableID means SelectTableBill already reported the abort, so the method ends
            // silently.
            if (selectTableResult != null && selectTableResult.TableID > 0)
            {
                // A scratch transaction is loaded only to read the table data and check who
                // created it.
                var sourceTransaction = new Transaction();
                sourceTransaction.Init(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID);
                if (!DBM.Suspensions.RetrieveTable(ref sourceTransaction,
                                           selectTableResult.TableID,
                                           selectTableResult.BillNumber,
                                           false, false, true, CurrentOperator.ID))
                {
                    MsgError(Translation.Trl.T("Error while retrieving suspended transaction. Operation aborted"));
                    return;
                }
                // Only the operator who created the table bill may give it away; missing table
                // data is refused the same way.
                if (sourceTransaction.Table == null || sourceTransaction.Table.Data.CreationOperatorID != CurrentOperator.ID)
                {
                    MsgError(Translation.Trl.T("The selected table/bill does not belong to current operator and cannot be transferred"));
                    return;
                }
                DbOperator operatorSelected;
                // The full operator list is offered here, unlike the filtered list used for bulk
                // transfers.
                if (!ChooseOperatorFromList(Translation.Trl.T("Choose operator for\nown tables transfer"), DB.GetOperators(), out operatorSelected))
                {
                    return;
                }
                // A confirmed dialog with no operator chosen leaves ownership unchanged.
                if (operatorSelected != null)
                {
                    if (!MsgQuestion(Translation.Trl.T("Confirm transfer ownership to operator\n{0} {1}", operatorSelected.Code, operatorSelected.Description)))
                    {
                        return;
                    }
                    bool cancelled = false;
                    SetTableOwnership(selectTableResult.TableID, selectTableResult.BillNumber, operatorSelected.ID, true, ref cancelled);
                }
            }
        }

        /// <summary>
        /// Select a bill in the specified bill
        /// and table returns a <see cref="SelectTableResult"/> object with output info
        /// </summary>
        private SelectTableResult SelectTableBill(bool askHall, bool askBill, string messagePrefix, bool abortIfEmptyTable)
        {
            // Every early return hands back this object with TableID 0, which is how callers tell
            // an abort from a valid choice.
            var result = new SelectTableResult
            {
                TableID = 0
            };
            KeypadParameters dlgParms;
            KeypadResult dlgResult;
            DbHall tableHall;
            if (askHall)
            {
                // The keypad is pre-filled with the current hall's code when there is one.
                dlgParms = new KeypadParameters(Translation.Trl.T("{0} table hall", messagePrefix));
                if (CurrentHall != null)
                {
                    dlgParms.DefaultValue = CurrentHall.Code.ToString();
                }
                if (NumericKeypad(dlgParms, out dlgResult))
                {
                    // An unknown hall code yields null and is reported as not found below.
                    tableHall = DB.GetHallByCode(dlgResult.IntValue);
                }
                else
                {
                    MsgInfo(Translation.Trl.T("Operation aborted"));
                    return result;
                }
                if (tableHall == null)
                {
                    MsgError(Translation.Trl.T("Hall {0} not found. Operation aborted", dlgResult.IntValue));
                    return result;
                }
            }
            else
            {
                // Without a hall prompt the current hall is used; if that is null the later "Hall
                // not defined" branch aborts.
                tableHall = CurrentHall;
            }
            DbTable table;
            string tableCode;
            if (InputTableCode(Translation.Trl.T("{0} table code", messagePrefix), out tableCode))
            {
                if (tableHall != null)
                {
                    table = DB.GetTableByCode(tableCode, tableHall.ID);
                    // A missing code is searched in other halls only when the hall was not asked
                    // for explicitly. One match is taken directly, several are offered in a list,
                    // and none leaves table null for the "not found" error.
                    if (table == null && !askHall)
                    {
                        var availableTables = new List<DbTable>();
                        var desc = new List<string>();
                        // Look for the table in the other halls
                        var halls = DB.GetHalls();
                        foreach (var hall in halls)
                        {
                            if (tableHall.ID != hall.ID)
                            {
                                // E.g. code "12" missing in the current hall but present in halls
                                // 2 and 4 fills both lists with two entries.
                                var t = DB.GetTableByCode(tableCode, hall.ID);
                                if (t != null)
                                {
                                    availableTables.Add(t);
                                    desc.Add(hall.Code + " " + hall.Description);
                                }
                            }
                        }
                        if (availableTables.Count == 1)
                        {
                            table = availableTables[0];
                        }
                        else
                        {
                            if (availableTables.Count > 1)
                            {
                                var parms = new ChoiceListParameters(Translation.Trl.T("Select the hall"), true, "SelectTableBillBusinessLogic");
                                for (int i = 0; i < availableTables.Count; i++)
                                {
                                    // desc and availableTables are filled in step, so index i
                                    // describes the same table in both.
                                    parms.AddItem(desc[i], availableTables[i]);
                                }
                                // The as-cast yields null when the list is cancelled, which aborts
                                // the selection.
                                table = ChoiceList(parms) as DbTable;
                                if (table == null)
                                {
                                    MsgInfo(Translation.Trl.T("Operation aborted"));
                                    return result;
                                }
                            }
                        }
                    }
                }
                else
                {
                    MsgInfo(Translation.Trl.T("Hall not defined. Operation aborted"));
                    return result;
                }
            }
            else
            {
                MsgInfo(Translation.Trl.T("Operation aborted"));
                return result;
            }
            if (table != null)
            {
                result.TableID = table.ID;
            }
            else
            {
                MsgError(Translation.Trl.T("Table {0} not found. Operation aborted", tableCode));
                return result;
            }
            DbSuspendedTable[] suspendedTables;
            if (!DBM.Suspensions.GetSuspendedTables(false, out suspendedTables))
            {
                MsgError(Translation.Trl.T("Problems retrieving tables data. Operation aborted. Please, try again"));
                result.TableID = 0;
                return result;
            }
            // Counts bills starting from 1 and adds one per suspended row of this table whose bill
            // is not 1; e.g. rows for bills 1, 2 and 3 give 3, while only bill 1 gives 1.
            var currentNumBills = 1;
            foreach (var suspendedTable in suspendedTables)
            {
                if (suspendedTable.TableID == result.TableID && suspendedTable.BillNum != 1)
                {
                    currentNumBills++;
                }
            }
            // The bill is asked only when other bills exist or the table defines more than one
            // default bill; otherwise bill 1 is taken without a prompt.
            if (askBill && (currentNumBills > 1 || table.DefaultBillsNum > 1))
            {
                //Ask the bill number only if there are some suspended transactions with other bill numbers or if the statically defined bills number is more than one
                dlgParms = new KeypadParameters(Translation.Trl.T("{0} table bill", messagePrefix))
                {
                    DefaultValue = "1" //We suggest, probably in wrong way, the first bill
                };
                if (NumericKeypad(dlgParms, out dlgResult))
                {
                    result.BillNumber = dlgResult.IntValue;
                }
                else
                {
                    MsgInfo(Translation.Trl.T("Operation aborted"));
                    result.TableID = 0;
                    return result;
                }
            }
            else
            {
                result.BillNumber = 1;
            }
            // A scratch transaction is used to test whether the chosen bill has suspended content.
            var tr = new Transaction();
            tr.Init(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID);

            // When RetrieveTable returns false, a source selection (abortIfEmptyTable) aborts. A
            // destination accepts an empty bill unless its number exceeds DefaultBillsNum; e.g.
            // with 2 default bills, empty bill 2 is accepted and bill 3 is rejected.
            if (!DBM.Suspensions.RetrieveTable(ref tr, result.TableID, result.BillNumber, false, false, true, CurrentOperator.ID))
            {
                if (abortIfEmptyTable)
                {
                    MsgError(Translation.Trl.T("No suspended transaction found on the selected table. Operation aborted"));
                    result.TableID = 0;
                    return result;
                }
                else if (table.DefaultBillsNum < result.BillNumber)
                {
                    MsgError(Translation.Trl.T("Selected bill number does not exists. Operation aborted"));
                    result.TableID = 0;
                    return result;
                }
            }
            // Check concurrent access during select
            if (DBM.Suspensions.CanOperatorWorkOnTableBills(result.TableID, CurrentOperator, new List<DbSuspendedTable>(suspendedTables)) == TableStatus.OtherLocked)
            {
                MessageBox(new MessageBoxParameters(Translation.Trl.T("You don't have the permission to use this table."), MessageBoxParameters.Icons.Error));
                result.TableID = 0;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Move current bill to another table (or bill?)
        ///     0 = upper menu
        ///     1 = move bill (because already has hall)
        ///     2 = move table (because already has bill)
        ///     3 = move hall
        /// </summary>
        public void MoveTableBill(int moveType)
        {
            // Applies the same guards as TransferSingleTableOwnership before any table is touched.
            if (CurrentHall == null)
            {
                return;
            }
            if (!CheckPermission("MoveTableBill"))
            {
                return;
            }
            if (CurrentTransaction != null)
            {
                if (CurrentTransaction.Table == null && CurrentTransaction.SubItemsCount > 0)
                {
                    MessageBox(new MessageBoxParameters(Translation.Trl.T("This function is not allowed with an\noustanding transaction and no selected table."), MessageBoxParameters.Icons.Warning));
                    return;
                }
                if (MSM != null && MSM.DivideIntoInProgress)
                {
                    MsgWarning(Translation.Trl.T("Cannot execute this function while closing a divide into operation"));
                    return;
                }
            }
            SelectTableResult srcTable;
            if (CurrentTransaction != null && CurrentTransaction.Table != null && CurrentTransaction.Table.Data.TableID > 0)
            {
                srcTable = new SelectTableResult
                {
                    TableID = CurrentTransaction.Table.Data.TableID,
                    BillNumber = CurrentTransaction.Table.Data.BillNum
                };
            }
            else
            {
                // The source is prompted with abortIfEmptyTable true, because moving an empty bill
                // makes no sense; the destination below passes false so an empty bill can receive
                // items.
                srcTable = SelectTableBill(
                                moveType == 1 || moveType == 3,
                                moveType == 2 || moveType == 3,
                                Translation.Trl.T("Source"),
                                true);
            }
            if (srcTable.TableID > 0)
            {
                var dest = SelectTableBill(
                                moveType == 1 || moveType == 3,
                                moveType == 2 || moveType == 3,
                                Translation.Trl.T("Destination"),
                                false);
                // Moving a bill onto itself is refused; the same table with a different bill
                // number is allowed.
                if (srcTable.TableID == dest.TableID && srcTable.BillNumber == dest.BillNumber)
                {
                    MessageBox(new MessageBoxParameters(Translation.Trl.T("Source and destination bill are the same"), MessageBoxParameters.Icons.Warning));
                    return;
                }
                // The destination may have aborted with TableID 0, in which case nothing is moved.
                if (srcTable.TableID > 0 && dest.TableID > 0)
                {
                    // A source taken from the screen is first suspended, so the overload below,
                    // which reads both sides from suspensions, sees its current state. A failed
                    // suspend stops here with the transaction still shown.
                    if (CurrentTransaction != null && CurrentTransaction.Table != null && CurrentTransaction.Table.Data.TableID > 0)
                    {
                        // Force suspending current table
                        if (!DBM.Suspensions.SuspendTable(CurrentTransaction, true))
                        {
                            Core.Debug.Trace.Trc("Failed suspending table, transaction still on screen");
                            return;
                        }
                        // A new empty transaction replaces the one just suspended, so the screen
                        // no longer holds the table being moved.
                        InitTransaction(/*forceShiftFromConfig*/false, /*forcePricelevelFromConfig*/ true, /*moveTableOnError*/ false, /*forceNew*/true, /*callerFunction*/ "MoveTableBill");
                        // notify suspended tables changed
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
                    }
                    MoveTableBill(srcTable, dest);
                }
            }
        }

        /// <summary>
        /// Move a table + bill into another table + bill
        /// </summary>
        /// <param name="source">Source table</param>
        /// <param name="destination">Destination table</param>
        public void MoveTableBill(SelectTableResult source, SelectTableResult destination)
        {
            // Each side gets its own transaction with a fresh item ID.
            var srcTransaction = new Transaction(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, this);
            var destTransaction = new Transaction(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, this);

            // If the source cannot be loaded the move stops before the destination is touched.
            if (!DBM.Suspensions.RetrieveTable(ref srcTransaction, source.TableID, source.BillNumber, false, true, true, CurrentOperator.ID))
            {
                MsgError(Translation.Trl.T("Unable to retrieve source transaction. Operation aborted"));
                return;
            }
            // Copy table info on mergedItems item and item need because of session differences
            destTransaction.TableOperatorID = srcTransaction.TableOperatorID;

            // Copy autogenerated signed promos from source to destination in order to handle with proper way second TotalSign
            foreach (TransDiscount disc in srcTransaction.GetTransactionItems<TransDiscount>())
            {
                // Only TotalSign amount discounts that were not entered as promotions are carried
                // over; promotion-entered ones are left on the source.
                if (disc.Data.AppliedOn == DbDiscount.ApplicationType.TotalSign && (disc.Data.Type == DbDiscount.DiscountType.AmountDiscount)
                    && disc.Entered != TransItem.EnterMode.Promotion)
                {
                    destTransaction.AddItemNoCheck(this, disc.GetACopy(this, false, false));
                }
            }
            // Copy manual promotion in order to force always applying the few that can be splitted
            foreach (var manualPromo in srcTransaction.GetTransactionItems<TransManualPromotion>())
            {
                // Only manual promotions marked IsSplitDuplicable are duplicated onto the
                // destination.
                if (manualPromo.IsSplitDuplicable)
                {
                    destTransaction.AddItemNoCheck(this, manualPromo.GetACopy(this, false, true));
                }
            }

            // Copy all course callers
            foreach (var courseCaller in srcTransaction.GetTransactionItems<TransCourseCaller>())
            {
                // Every course caller of the source is duplicated, without a condition.
                destTransaction.AddItemNoCheck(this, courseCaller.GetACopy(this, false, true));
            }

            // The destination is loaded with a different third flag from the source; if it fails,
            // the method stops with the source already loaded.
            if (!DBM.Suspensions.RetrieveTable(ref destTransaction, destination.TableID, destination.BillNumber, false, true, false, CurrentOperator.ID))
            {
                MsgError(Translation.Trl.T("Unable to retrieve destination transaction. Operation aborted"));
                return;
            }

            if (srcTransaction.Table != null && destTransaction.Table != null
                && srcTransaction.Table.Data != null && destTransaction.Table.Data != null)
            {
                // The destination takes over the source's creator, creation time and creation
                // till; e.g. a source created by operator 5 moved onto a table by operator 8
                // leaves the destination owned by 5.
                destTransaction.Table.Data.CreationOperatorID = srcTransaction.Table.Data.CreationOperatorID;
                destTransaction.Table.Data.CreationTimestamp = srcTransaction.Table.Data.CreationTimestamp;
                destTransaction.Table.Data.CreationTillID = srcTransaction.Table.Data.CreationTillID;
            }
            //If the hall has a forced pricelevel and the article has none
            if (!destTransaction.IsPricelevelForced && destTransaction.Table.Hall.PricelevelID != 0)
            {
                destTransaction.SetPricelevel(this, DB.GetPricelevelByID(destTransaction.Table.Hall.PricelevelID));
            }
            else if (!destTransaction.GetHasSaleItemsDefined(this))
            {
                destTransaction.SetPricelevel(this, srcTransaction.Pricelevel);
            }

            // DateTime.MinValue marks an unset bookkeeping date; the source falls back to the
            // current BookkeepingDate and the destination then falls back to the source's date.
            if (srcTransaction.BookkeepingDate == DateTime.MinValue)
            {
                srcTransaction.BookkeepingDate = BookkeepingDate;
            }
            if (destTransaction.BookkeepingDate == DateTime.MinValue)
            {
                destTransaction.BookkeepingDate = srcTransaction.BookkeepingDate;
            }
            // Inform MultiSplitManager that it's a moveTableBill, so that the pay guest menu is shown only once
            MSM = new MultiSplitManager(this, MultiSplitModes.Unknown)
            {
                MoveTableBill = true
            };
            // The finally block always resets the shared MSM to null, even on an exception, so
            // checks such as DivideIntoInProgress elsewhere do not see this move afterwards.
            try
            {
                // The manager is seeded with the source first; the guest count and destination are
                // set on it afterwards.
                MSM.InitializeSplitTransaction(srcTransaction);
                MSM.SourceTransaction.SetGuestsNum(this, srcTransaction.GuestsNum);
                MSM.DestinationTransaction = destTransaction;

                // Captured before the dialog: it records whether the destination was empty, which
                // decides on cancel whether it is cleared or only unlocked.
                bool clearAll = !destTransaction.GetHasSaleItemsDefined(this);
                // Snapshot of destination articles before the move, compared with the list after
                // it for the journal entry.
                List<TransArticle> destinationTransactionArticles = destTransaction.GetTransactionItems<TransArticle>();

                if (MSM.DestinationTransaction.GuestsNum < 0)
                {
                    // A negative guest count on the destination is normalised to 0 before the
                    // dialog.
                    MSM.DestinationTransaction.SetGuestsNum(this, 0);
                }
                // Open dialog and transfer
                if (!MoveTableBill(MSM))
                {
                    // User escape: release tables
                    if (clearAll)
                    {
                        // On cancel, a destination that had no sale items is cleared instead of
                        // being left as a suspended bill; one that had items is only unlocked.
                        DBM.Suspensions.ClearSuspendTable(destTransaction.Table.Data, false, "MoveTableBill");
                    }
                    else
                    {
                        DBM.Suspensions.UnlockSuspendedTable(destTransaction.Table, true);
                    }
                    // The source is unlocked on cancel whichever branch ran for the destination.
                    DBM.Suspensions.UnlockSuspendedTable(srcTransaction.Table, true);
                }
                // The journal is written on both confirm and cancel, from the before and after
                // article lists.
                List<TransArticle> destinationTransactionArticlesAfter = MSM.DestinationTransaction.GetTransactionItems<TransArticle>();
                MC.RegisterIntoJournalTableBillMoves(this, destinationTransactionArticles, destinationTransactionArticlesAfter);
                // notify suspended tables changed
                CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
            }
            finally
            {
                MSM = null;
            }
        }

        /// <summary>
        /// Registers the till's public key using the one-time code. On success it syncs the local
        /// client and, when online, refreshes TransactionSigningRequired from the central
        /// security_parameters table. Interactive only controls whether messages are shown; the
        /// return value reports the registration result.
        /// </summary>
        public bool GenerateAndSavePublicKey(string otp, bool interactive)
        {
            try
            {
                if (!DBM.SendTillPublicKey(otp))
                {
                    if (interactive)
                        MsgError(Translation.Trl.T("Cannot register to Identity Service and/or to Server Service."));
                    return false;
                }
                else
                {
                    // Runs only after the key was accepted.
                    DB.SynchronizeLocalSSClient();
                    if (interactive)
                        MsgInfo(Translation.Trl.T("Registration Request has been processed."));

                    if (DBM.Online)
                    {
                        try
                        {
                            // PRE RT-2374
                            DataTable dt = DB.CentralDbSelectDataTable("SELECT * FROM security_parameters");
                            // Only the first row is read; an empty result leaves the local flag as
                            // it was.
                            if (dt.Rows.Count > 0)
                            {
                                var dbSecurityParameters = LocalDBClassBase.ConvertDataRow<DbSecurityParameters>(dt.Rows[0]);
                                DB.SecurityParameters.TransactionSigningRequired = dbSecurityParameters.TransactionSigningRequired;
                            }
                            // END PRE
                        }
                        catch (Exception ex)
                        {
                            // A failure here is logged but does not change the true result,
                            // because registration already succeeded.
                            Core.Debug.Trace.LogException(ex);
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Core.Debug.Trace.LogException(ex, interactive);
                // Only an AccountRegistrationException carrying AccountAlreadyExistsError resets
                // the identity; every other exception just logs and returns false.
                var regException = ex as QUAVORIX.FrontEnd.Server.Authentication.Registration.AccountRegistrationException;
                if (regException != null && regException.Error is QUAVORIX.FrontEnd.Server.Authentication.Registration.AccountAlreadyExistsError)
                {
                    DBM.ResetIdentity();
                }
                if (interactive)
                    MsgError(Translation.Trl.T("An error occurredd sending public key to ServerService. Cannot proceed."));
                return false;
            }
        }

        /// <summary>
        /// Execute the move table and close sourceTransaction and destinationTransaction
        /// </summary>
        public bool MoveTableBill(IMultiSplitManager multiSplitManager)
        {
            // Works on the manager's transactions, and the overload that calls it also cleans up
            // the tables when this returns false.
            Transaction tr = multiSplitManager.SourceTransaction;
            Transaction trDest = multiSplitManager.DestinationTransaction;
            bool cancel = false;
            // The plugin may replace tr through ref and may cancel; a cancel returns false with no
            // dialog shown.
            PM.BeforeMergeTransaction(ref tr, trDest, true, ref cancel);
            if (!cancel)
            {
                // Copies and item lists are taken before the dialog, so the production print can
                // later show what left each table.
                Transaction originalSource = (Transaction)tr.GetACopy(this, false);
                var originalSourceItems = new List<TransItem>();
                foreach (TransItem sItem in tr.GetItems(typeof(TransItem)))
                {
                    originalSourceItems.Add(sItem);
                }
                Transaction originalDest = (Transaction)trDest.GetACopy(this, false);
                var originalDestItems = new List<TransItem>();
                foreach (TransItem sItem in trDest.GetItems(typeof(TransItem)))
                {
                    originalDestItems.Add(sItem);
                }
                TransTableReservation tableReservation = null;
                // PRE RT-10635
                if (OpenMultiSplitForm(true, false, false)) // Lock and open MultiSplitForm
                                                            // END PRE
                {
                    tr = multiSplitManager.SourceTransaction;
                    trDest = multiSplitManager.DestinationTransaction;
                    //Transfer the signatures                    
                    if (!tr.GetHasSaleItemsDefined(this))
                    {
                        trDest.SetPreprintCount(this, trDest.PreprintCount + tr.PreprintCount);
                        if (tr.PrePrintSignatures != null)
                        {
                            if (trDest.PrePrintSignatures == null)
                            {
                                trDest.PrePrintSignatures = new List<PrePrintData>();
                            }
                            trDest.PrePrintSignatures.AddRange(tr.PrePrintSignatures);
                        }
                        if (tr.RePrintSignatures != null)
                        {
                            if (trDest.RePrintSignatures == null)
                            {
                                trDest.RePrintSignatures = new List<RePrintData>();
                            }
                            trDest.RePrintSignatures.AddRange(tr.RePrintSignatures);
                        }
                        //Moving the Expenotes too
                        if (tr.ExpNoteSignatures != null)
                        {
                            if (trDest.ExpNoteSignatures == null)
                            {
                                trDest.ExpNoteSignatures = new List<ExpNoteData>();
                            }
                            trDest.ExpNoteSignatures.AddRange(tr.ExpNoteSignatures);
                        }
                        //Moving the Print image
                        if (tr.PrintImage != null)
                        {
                            trDest.PrintImage = tr.PrintImage;
                        }

                        trDest.TotalSignature = tr.TotalSignature;
                        trDest.TotalSignedString = tr.TotalSignedString;
                        trDest.CurrentCustomerAge = tr.CurrentCustomerAge;
                        trDest.MaxCheckAgeResult = tr.MaxCheckAgeResult;
                    }
                    //First print logic
                    if (DB.EnableTableMovementProductionCenterPrint)
                    {
                        trDest.OriginTable = tr.Table;
                        tr.DestinationTable = trDest.Table;
                        originalSource.DestinationTable = trDest.Table;
                        originalSource.OriginTable = tr.Table;
                        foreach (TransItem item in tr.GetItems(typeof(TransItem)))
                        {
                            if (!(item is TransTable) && originalSourceItems.Contains(item))
                            {
                                originalSourceItems.Remove(item);
                            }
                        }
                        originalDest.DestinationTable = tr.Table;
                        originalDest.OriginTable = trDest.Table;
                        foreach (TransItem item in trDest.GetItems(typeof(TransItem)))
                        {
                            if (!(item is TransTable) && originalDestItems.Contains(item))
                            {
                                originalDestItems.Remove(item);
                            }
                        }
                        // The items that left each table are added to its pre-move copy, which is
                        // then printed as its own production output.
                        foreach (var item in originalSourceItems)
                        {
                            originalSource.AddItem(this, item);
                        }
                        foreach (var item in originalDestItems)
                        {
                            originalDest.AddItem(this, item);
                        }
                        // Articles marked Analyzed on all four transactions are reset to
                        // NeverAnalyzed, so the production center print treats them as not yet
                        // analyzed.
                        foreach (var item in tr.GetItems(TransItem.ItemTypes.TransArticle, true))
                        {
                            if (((TransArticle)item).PrintedStatus == TransArticle.PrintedStatuses.Analyzed)
                            {
                                ((TransArticle)item).SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }

                        }
                        foreach (var item in trDest.GetItems(TransItem.ItemTypes.TransArticle, true))
                        {
                            if (((TransArticle)item).PrintedStatus == TransArticle.PrintedStatuses.Analyzed)
                            {
                                ((TransArticle)item).SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }
                        foreach (var item in originalSource.GetItems(TransItem.ItemTypes.TransArticle, true))
                        {
                            if (((TransArticle)item).PrintedStatus == TransArticle.PrintedStatuses.Analyzed)
                            {
                                ((TransArticle)item).SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }
                        foreach (var item in originalDest.GetItems(TransItem.ItemTypes.TransArticle, true))
                        {
                            if (((TransArticle)item).PrintedStatus == TransArticle.PrintedStatuses.Analyzed)
                            {
                                ((TransArticle)item).SetPrintedStatus(this, TransArticle.PrintedStatuses.NeverAnalyzed);
                            }
                        }
                        // Prints run in this order: current source, original source, original
                        // destination, then current destination.
                        ProductionCentersManager pcm = new ProductionCentersManager(this, tr);
                        pcm.Print();
                        ProductionCentersManager originalSourcePcm = new ProductionCentersManager(this, originalSource);
                        originalSourcePcm.Print();
                        ProductionCentersManager originalDestPcm = new ProductionCentersManager(this, originalDest);
                        originalDestPcm.Print();
                        ProductionCentersManager destPcm = new ProductionCentersManager(this, trDest);
                        destPcm.Print();
                    }

                    // The plugin is notified before supplements are removed and before either
                    // table is saved or cleared.
                    PM.AfterMoveTableBill(tr, trDest);

                    SupplementsManager.RemoveSupplementArticles(ref tr, trDest);

                    // An explicit reservation whose source has a single sub item counts as a full
                    // cut, so the source is handled as if it were empty.
                    bool explicitReservationFullCut = false;
                    tableReservation = MSM?.SourceTransaction.Table?.GetFirstItemOf<TransTableReservation>();
                    if (tableReservation != null && tableReservation.ExplicitReservation)
                    {
                        if (MSM?.SourceTransaction.SubItemsCount == 1)
                        {//Means that user has cut all the available items
                            explicitReservationFullCut = true;
                        }
                    }

                    // When the source was emptied, its moved, own and joined persistence GUIDs are
                    // passed to the destination, so saving the destination drops the old entries.
                    // The destination is then suspended with up to 3 attempts.
                    if (trDest.GetHasSaleItemsDefined(this))
                    {
                        if (!tr.GetHasSaleItemsDefined(this) || explicitReservationFullCut) // moved all item to tableBill2
                        {
                            //persist the splitted and joined table guids that have been passed in the source into Destination, so that they will be persisted when needed.
                            tr.GetPersistenceMovedTablesDeletedGuids()?.ForEach(x => trDest.AddPersistenceMovedTablesDeletedGuid(x));

                            // add the persistance id of the origin transaction to the destin so when destin gets persisted, the old guid is not kept saved
                            trDest.AddPersistenceMovedTablesDeletedGuid(tr.GetPersistenceGuid());

                            // persist the joined tables in order to send a "retry" command to the MPAD when needed
                            tr.GetPersistenceJoinedTablesDeletedGuids()?.ForEach(x => trDest.AddPersistenceJoinedTablesDeletedGuid(x));
                        }

                        DBM.Suspensions.SuspendTableRetry(trDest, true, 3);//RT-11452: para persistir y evitar problemas con los drivers que llegan post-MoveTable.
                    }
                    else // all destination's items have been deleted
                    {
                        // A destination left without sale items is cleared rather than saved.
                        DBM.Suspensions.ClearSuspendTable(trDest.Table.Data, false, "MoveTableBill1");
                    }

                    // The source is saved only if it still has sale items and was not a full
                    // reservation cut; otherwise it is cleared.
                    if (tr.GetHasSaleItemsDefined(this) && !explicitReservationFullCut) // not moved all items to tableBill2
                    {
                        DBM.Suspensions.SuspendTableRetry(tr, true, 3);
                    }
                    else // moved all item to tableBill2
                    {
                        DBM.Suspensions.ClearSuspendTable(tr.Table.Data, false, "MoveTableBill2");
                    }
                    return true;
                } // IF not cancelled by user
                // The form was cancelled: a destination holding an explicit reservation with only
                // one sub item is cleared, and false is returned.
                tableReservation = MSM?.DestinationTransaction.Table?.GetFirstItemOf<TransTableReservation>();
                if (tableReservation != null && tableReservation.ExplicitReservation)
                {
                    if (MSM?.DestinationTransaction.SubItemsCount == 1)
                    {
                        DBM.Suspensions.ClearSuspendTable(trDest.Table.Data, false, "MoveTableBill1");
                    }
                }
            }// IF not cancelled by Plugin
            return false;
        }
        #endregion //Move Table
    }
}
