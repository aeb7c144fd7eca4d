/*
 * Lets the operator pick a hall or a table, moves the current transaction onto a table bill, and
 * suspends it back onto its table, with keys for tare and guest count alongside. ProcessTables and
 * ProcessTableByNumberKey are the entry points. When the transaction on screen is on a table and
 * has sale items, they suspend it through ProcessSuspendTable. Otherwise they either clear an
 * empty table transaction with CheckCleanEmptyTableTransaction or resolve a table and bill and
 * hand them to ProcessTable. ProcessTable loads that bill into CurrentTransaction through the
 * suspensions manager, then applies ready articles, price level, customer and promotions. All of
 * these read and replace the shared CurrentTransaction and CurrentHall, and suspension raises
 * CriticalState while it saves.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Compression;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Promotion;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using System.Linq.Expressions;
using System.Reflection.Emit;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager;
using QUAVORIX.SharedData;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Services;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        #region HALL, TABLES AND BILLS MANAGEMENT

        /// <summary>
        /// Offers every hall in a choice grid, with the hall object as each item's value, stores
        /// the selection in CurrentHall and raises SetCurrentHall. With no halls CurrentHall is
        /// left as it was, but the status bar is refreshed in both cases.
        /// </summary>
        private void ProcessChangeDefaultHallKey()
        {
            // Let user select a hall and update till
            ChoiceGridParameters par = new ChoiceGridParameters(Trl.T("Halls"), true, false);
            DbHall[] halls = DB.GetHalls();
            if (halls.Length > 0)
            {
                for (int count = 0; count < halls.Length; count++)
                    par.AddItem(halls[count].Description, halls[count]);
                
                // The grid hands back the object given to AddItem, so the cast yields the chosen
                // DbHall itself.
                CurrentHall = (DbHall)ChoiceGrid(par);
                CoordinEvent(BLogicEvents.SetCurrentHall, null, null);
            }
            CoordinEvent(BLogicEvents.RefreshStatusbar, null, null);
        }

        /// <summary>
        /// In overview mode the table screen opens unconditionally. Otherwise a table transaction
        /// with sale items is suspended. With no tables configured nothing happens. Any other
        /// transaction is first cleared if it is an empty table transaction, and the table screen
        /// opens only if it then has no table. When there is no current transaction and overview
        /// mode is off, the method does nothing.
        /// </summary>
        public void ProcessTables(bool overviewMode)
        {
            if (overviewMode) // to have a consistent beviahor if key table_overview is pressed and the button remains active in basic mode or not 
            {
                // Tables overview process  
                SelectTableFromScreen(true, true);
                return;
            }
            if (CurrentTransaction != null)
            {

                // If a transaction is in process and its assigned to a table suspend it and go to halls panel if best panel mode is not active (and show halls)
                if (CurrentTransaction.Table != null && CurrentTransaction.GetHasSaleItemsDefined(this))
                {
                    // Leftover multi-split state is cleaned before suspending, and the tables
                    // panel is shown afterwards only when fast logout is not active for this
                    // transaction.
                    MultiSplitManager.CleanSuspendedMultiSplit(this);
                    ProcessSuspendTable(!GetFastLogoutActive(CurrentTransaction));
                    return;
                }
                // Without any table defined there is nothing to choose from, so the key is
                // ignored.
                if (DB.GetTables().Length == 0)
                    return;

                // Clearing can start a new transaction through InitTransaction, which is why
                // CurrentTransaction is tested again for null and for a missing table on the next
                // line.
                CheckCleanEmptyTableTransaction(CurrentTransaction);
                if (CurrentTransaction != null && CurrentTransaction.Table == null)
                    SelectTableFromScreen(CurrentTransaction.GetHasSaleItemsDefined(this), false);
            }
        }

        /// <summary>
        /// Discards a transaction that sits on a table without committed work. With the persistence
        /// layer loaded and a persistence GUID present, the table document is deleted on the
        /// server. Otherwise the local suspension record is cleared when this till owns the table.
        /// For a table owned by another till, the remote copy is checked first, and the table is
        /// cleared only if both copies are empty; if not, it is suspended again. Null input returns
        /// at once.
        /// </summary>
        private void CheckCleanEmptyTableTransaction(Transaction transaction)
        {
            //check if transaction is assigned to a table and if this table is empty, delete it
            if (transaction == null) return;
            if (PersistenceManager.Persist.IsLoaded() == true && transaction.Table != null &&
                !string.IsNullOrEmpty(transaction.GetPersistenceGuid()))
            {
                // Builds the ITableDocument from the transaction into a fresh document instance,
                // which is what DeleteTransactionOnTable expects.
                var table = transaction.ToDocument<ITableDocument>(this, PersistenceManager.DocumentInstance<ITableDocument>());
                if (PersistenceManager.Persist.DeleteTransactionOnTable(table).Ok == true)
                {
                    // A new transaction is started only when the server deletion reports Ok; on
                    // failure the transaction stays on screen and only a trace is written.
                    InitTransaction(false, true, false);
                }
                else
                {
                    Trace.Trc("Unable to delete the empty transaction, may be missing on the server.");
                }
            }
            else
            {
                if (transaction.Table != null && transaction.Table.Data.GUID != null)
                {
                    // The table belongs to this till, so its suspension record can be cleared
                    // locally without contacting any other till.
                    if (transaction.Table.TillID == DB.Till.ID)
                    {
                        DBM.Suspensions.ClearSuspendTable(transaction.Table.Data, false, "CheckCleanEmptyTableTransaction1");
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, false);
                    }
                    else
                    {
                        string tillIPAddress = "";
                        bool clearDone = false;
                        try
                        {
                            // The owning till's address comes from the first active message queue
                            // whose TillID equals the table's CreationTillID. If none matches, the
                            // address stays empty and the whole remote check is skipped.
                            foreach (MessageQueueManager mqm in MSP.ActiveQueues)
                                if (mqm.TillID == transaction.Table.CreationTillID)
                                {
                                    tillIPAddress = mqm.DestinationIpAddress;
                                    break;
                                }
                            // Mobile devices never take this branch, so for them clearDone stays
                            // false and the table is always suspended again below.
                            if (!string.IsNullOrEmpty(tillIPAddress) && NodeType != MSPNodeType.MobileDevice)
                            {
                                MSP.ResendTableLock(CurrentTransaction.Table.Data.GUID, tillIPAddress);
                                SuspensionsManager.TableLockedInformation tableLockedInformation;
                                // Remote table data is requested only when the table is not
                                // reported as locked for this till.
                                if (!DBM.Suspensions.IsTableLocked(CurrentTransaction.Table.Data.GUID, "", DB.Till.ID, out tableLockedInformation))
                                {
                                    string sTransaction = TMS.RequestTableData(transaction.Table.Data, tillIPAddress);
                                    if (!string.IsNullOrEmpty(sTransaction))
                                    {
                                        Transaction t = Serializator.DeserializeString<Transaction>(sTransaction);
                                        // Both the remote copy and the local transaction must be
                                        // free of sale items before the table is cleared. If
                                        // either holds items, clearDone stays false.
                                        if (!t.GetHasSaleItemsDefined(this) && !transaction.GetHasSaleItemsDefined(this))
                                        {
                                            DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, true, "CheckCleanEmptyTableTransaction2");
                                            clearDone = true;
                                            CoordinEvent(BLogicEvents.SuspendedTablesChanged, false);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex) { Trace.LogException(ex); }

                        // Any exception in the remote exchange is logged and leaves clearDone
                        // false. Whenever nothing was cleared, the current transaction is
                        // suspended back onto its table so that the table is not lost.
                        if (!clearDone)
                            DBM.Suspensions.SuspendTable(CurrentTransaction, false, true);
                    }
                }

                // Every branch ends with a fresh transaction when the transaction had a table,
                // whether or not the clear succeeded.
                if (transaction.Table != null)
                    InitTransaction(false, true, false, true, "CheckCleanEmptyTableTransaction");
            }
        }
        /// <summary>
        /// Handles table keys by function parameter. Values below KEY_TABLE_OPERATIONS open or
        /// change a table, and values at or above it show table operations. A table transaction
        /// with items is suspended first. Otherwise the table code comes from the key buffer or a
        /// keypad. It is looked up in the current hall or in all halls, a hall is chosen if several
        /// tables match, and operator rights are checked before dispatch.
        /// </summary>
        public void ProcessTableByNumberKey(int functionParameter)
        {
            if (CurrentTransaction == null)
                return;
            // This relies on the numeric order of FunctionParameter: any open or change key
            // pressed while on a table with sale items suspends instead of selecting a table.
            if (functionParameter < (int)FunctionParameter.KEY_TABLE_OPERATIONS && CurrentTransaction.Table != null && CurrentTransaction.GetHasSaleItemsDefined(this))
            {
                MultiSplitManager.CleanSuspendedMultiSplit(this);
                ProcessSuspendTable(!GetFastLogoutActive(CurrentTransaction));
                return;
            }
            if (CurrentHall == null)
                return;
            // An open or change key pressed on a table without items falls to the final else,
            // which only clears the empty table transaction.
            if (functionParameter >= (int)FunctionParameter.KEY_TABLE_OPERATIONS || CurrentTransaction.Table == null)
            {
                bool anyHall = false;
                // The any-hall keys are mapped onto KEY_CHANGE_TABLE and KEY_OPEN_TABLE so that
                // the switch handles them in its default branch; anyHall only widens the lookup
                // and the messages.
                if (functionParameter == (int)FunctionParameter.KEY_TABLE_CHANGE_ANY_HALL || functionParameter == (int)FunctionParameter.KEY_TABLE_OPEN_ANY_HALL)
                {
                    if (functionParameter == (int)FunctionParameter.KEY_TABLE_CHANGE_ANY_HALL)
                        functionParameter = (int)FunctionParameter.KEY_CHANGE_TABLE;
                    else
                        functionParameter = (int)FunctionParameter.KEY_OPEN_TABLE;
                    anyHall = true;
                }

                // ask table code
                string tableCode;
                // A code typed before pressing the key takes precedence over the keypad prompt,
                // and the user display is cleared once the buffer is used.
                string bufferText = CurrentTransaction.GetKeyBuffer(this);
                if(!string.IsNullOrEmpty(bufferText))
                {
                    tableCode = bufferText;
                    UserDisplay.Clear();
                }                
                else
                {
                    if (!InputTableCode(Trl.T("Table number?\n({0})", anyHall ? Trl.T("Any hall") : CurrentHall.Description), out tableCode))
                        return;
                }

                //search for the table
                DbTable selectedTable;
                // For an any-hall search, 0 is passed in place of the current hall's ID.
                DbTable[] tables = DB.GetTablesByCode(tableCode, anyHall ? 0 : CurrentHall.ID);

                if (tables == null || tables.Length == 0)
                {
                    if (anyHall)
                        MsgError(Trl.T("Table {0} is not present in any hall", tableCode));
                    else
                        MsgError(Trl.T("Table {0} not present in hall {1}", tableCode, CurrentHall.Description));
                    return;
                }
                else if (tables.Length > 1)
                {
                    // When one code matches tables in several halls, the operator picks one from a
                    // list labelled with hall code and description. Cancelling, or any non-table
                    // result, ends the key.
                    ChoiceListParameters listPar = new ChoiceListParameters(Trl.T("Select the hall"), true, "ProcessTableByNumberKey");
                    foreach (var table in tables)
                    {
                        var hall = DB.GetHallByID(table.HallID);
                        listPar.AddItem(string.Format("{0} {1}", hall.Code, hall.Description), table);
                    }
                    selectedTable = ChoiceList(listPar) as DbTable;
                    if (selectedTable == null)
                        return;
                }
                else
                    selectedTable = tables[0];

                // Check if operator can work on this table
                if (!DBM.Suspensions.CanOperatorWorkOnTable(selectedTable.ID, CurrentOperator.ID, null, true))
                    return;

                // Show transaction from new selected table
                switch (functionParameter)
                {
                    // Both operation keys show the table's transactions; the second argument is
                    // true for KEY_TABLE_OPERATIONS and false for direct operations.
                    case (int)FunctionParameter.KEY_TABLE_OPERATIONS:
                        // Show operations for selected table
                        ShowTransactionsFromTable(selectedTable.ID, true);
                        break;
                    case (int)FunctionParameter.KEY_TABLE_DIRECT_OPERATIONS:
                        // Do direct operations on this table
                        ShowTransactionsFromTable(selectedTable.ID, false);
                        break;
                    default:
                        // A table found in another hall switches CurrentHall to that hall before
                        // the table is opened.
                        if (selectedTable.HallID != CurrentHall.ID)
                            CurrentHall = DB.GetHallByID(selectedTable.HallID);

                        // Bill 1 is used unless the bill prompt below is shown and returns another
                        // number.
                        int billNum = 1;

                        // Here we suspect an incorrect number of bill managment : KEY_CHANGE_TABLE has been pressed witout opening the panel to choose the table, and the meaning of the key is changed
                        bool mayBeBillNumBug = false;
                        // For a change-table key on a table with one default bill, the table's
                        // suspension files are inspected. For example, two files, or a single file
                        // whose name lacks " Bill1 ID", set mayBeBillNumBug and force the bill
                        // prompt. A single " Bill1 ID" file, or no file at all, keeps bill 1.
                        if (functionParameter == (int)FunctionParameter.KEY_CHANGE_TABLE && selectedTable.DefaultBillsNum == 1)
                        {
                            var openTables = Directory.GetFiles(DBM.Suspensions.tablesRoot, SuspensionsManager.TablesFilePattern(selectedTable.ID));
                            if (openTables.Length > 1)
                                mayBeBillNumBug = true;
                            else
                                foreach (var s in openTables)
                                    if (s.Contains(" Bill1 ID")) break;
                                    else mayBeBillNumBug = true;
                        }
                        // A table joined to a master is replaced by the master, and the bill
                        // prompt is skipped, so billNum stays 1. The prompt is also skipped for a
                        // table that has other tables joined to it.
                        DbTable masterTable = DBM.Suspensions.GetMasterTable(selectedTable.ID);
                        if (masterTable != null)
                        {
                            Trace.Log("ProcessTableByNumber. Selected table ({0}) is joined to master ({1})", selectedTable.Code, masterTable.Code);
                            selectedTable = masterTable;
                        }
                        else if ((functionParameter == (int)FunctionParameter.KEY_OPEN_TABLE ||
                            mayBeBillNumBug) && !DBM.Suspensions.HasTablesJoined(selectedTable.ID))
                        {
                            // Should ask bill number?
                            string billMsg = Trl.T("Bill number?");
                            if (mayBeBillNumBug)
                                billMsg = Trl.T("Multiple bills available.\nChoose bill number?");
                            // The keypad takes up to 4 digits, prefilled with 1. Cancelling or
                            // entering a value below 1 aborts without changing tables.
                            KeypadParameters par = new KeypadParameters(billMsg, 4);
                            par.DefaultValue = billNum.ToString();
                            if (NumericKeypad(par, out KeypadResult res))
                                billNum = res.IntValue;
                            else
                                return;
                            if (billNum < 1)
                                return;
                        }

                        // Check if operator can work on this bill
                        DbSuspendedTable suspTable;
                        // The specific suspended bill is fetched only to repeat the permission
                        // check against it; a bill that is not yet suspended passes.
                        DBM.Suspensions.GetSuspendedTable(selectedTable.ID, billNum, true, out suspTable);
                        if (suspTable != null && !DBM.Suspensions.CanOperatorWorkOnTable(selectedTable.ID, CurrentOperator.ID, suspTable, true))
                            return;
                        // change transaction tabe and update panels
                        ProcessTable(selectedTable, billNum);
                        break;
                }
            }
            else
                CheckCleanEmptyTableTransaction(CurrentTransaction);
        }

        /// <summary>
        /// Reads a table code with the alphanumeric keypad, raising MaxLength to 10, when
        /// UseAlphaTableCodes is set; otherwise it uses the numeric keypad with the parameters as
        /// built. On cancel it returns false with tableCode null, so callers must test the result
        /// before using the code.
        /// </summary>
        public bool InputTableCode(string msg, out string tableCode)
        {
            // Ask the code for the new table
            KeypadParameters par = new KeypadParameters(msg, 8);
            KeypadResult res;
            if (DB.UseAlphaTableCodes)
            {
                par.MaxLength = 10;
                if (AlphaKeypad(par, out res))
                    tableCode = res.StringValue;
                else
                {
                    tableCode = null;
                    return false;
                }
            }
            else
            {
                if (NumericKeypad(par, out res))
                    tableCode = res.StringValue;
                else
                {
                    tableCode = null;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the given table bill into CurrentTransaction. It returns false when the plugin
        /// hook takes over or an addition or divide-into is in progress, and otherwise returns
        /// RetrieveTable's result. On success it offers ready articles, sets the price level, and
        /// then either suspends or refreshes customer, promotions, subsidies and items.
        /// </summary>
        public bool ProcessTable(DbTable table, int billNum)
        {
            bool managed = true;
            // A true result from the plugin hook ends processing with false. The managed flag,
            // which the hook may change, is passed on to RetrieveTable.
            if (PM.BeforeProcessTable(table, billNum, ref managed))
                return false;
            // if we are on the middle of a addition subtransaction the new table cannot be selected
            if (CurrentTransaction != null)
            {
                if (CurrentTransaction.ResumeType.IsDenyAddItems())
                {
                    MsgError(Trl.T("You cannot suspend if  '{0}' in progress.", Trl.TrlEnum(CurrentTransaction.ResumeType)));
                    return false;
                }

                if (MSM != null && MSM.DivideIntoInProgress)
                {
                    MsgError(Trl.T("You cannot suspend if  'Divide into' in progress."));
                    return false;
                }
            }

            DbHall tableHall = DB.GetHallByID(table.HallID);
            Trace.Log("Selected table: {0}, bill: {1} (hall: {2})", table.Code, billNum, tableHall.Code);
                        
            // During a multi-split of a table, selecting the original table again drops the split
            // by starting a new transaction, and this is reported as a successful selection.
            if (MSM != null && MSM.OriginalTransaction != null && MSM.OriginalTransaction.Table != null)
            {
                Trace.Log("  Same table selected, canceling the split");
                if (table.ID == MSM.OriginalTransaction.Table.Data.TableID)
                {
                    InitTransaction(false, true, false, false, "ProcessTable");
                    return true; // and exit as if a table was selected normally
                }
            }

            // Both values are taken before RetrieveTable replaces CurrentTransaction by ref, so
            // they describe the transaction that was on screen. When it had sale items,
            // ProcessSuspendTable runs after retrieval and the customer and promotion steps are
            // skipped.
            bool suspendCurrent = CurrentTransaction.GetHasSaleItemsDefined(this);

            DbCustomer customer = CurrentTransaction.Customer != null ? (DbCustomer)CurrentTransaction.Customer.Data.GetACopy() : null;
            // From here on CurrentTransaction may be the retrieved table's transaction, and every
            // later step works on it.
            bool returnValue = DBM.Suspensions.RetrieveTable(ref CurrentTransaction, table.ID, billNum, managed, true, false, CurrentOperator.ID);

            // Manage ready or to be prepared articles
            if (returnValue)
            {
                // Manage ready or to be prepared articles
                if (CurrentTransaction.DishToBeServed && tableHall.ShowMonitorMessages)
                {
                    // The ready-articles prompt appears only when the retrieved transaction is
                    // flagged DishToBeServed and the table's hall shows monitor messages.
                    ConfirmPreparationParameters par = new ConfirmPreparationParameters(Trl.T("Ready articles\nfor table {0} / {1} - {2}", tableHall.Code, table.Code, billNum))
                    {
                        CellLines = new List<ChoiceListLine>()
                    };

                    List<int> rows = new List<int>();
                    // Each width triple sums to 100, the same value given to the single cell of
                    // the trailing empty line, so header, article and empty rows span the same
                    // total. Pocket PC devices get a smaller font and a different split.
                    if (DB.IsPocketPC)
                    {
                        par.ListFont = new Font("Courier New", 7.0f, FontStyle.Regular);
                        par.HeightPercent = 110.0f;
                        rows.AddRange(new[] { 45, 13, 42 });
                    }
                    else
                    {
                        par.ListFont = new Font("Arial", 15.0f, FontStyle.Regular);
                        rows.AddRange(new[] { 60, 15, 25 });
                    }
                    ChoiceListLine hline = new ChoiceListLine(null, false);
                    hline.AddCell(rows[0], Trl.T("Article"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    hline.AddCell(rows[1], Trl.T("Qty"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom);
                    hline.AddCell(rows[2], Trl.T("Called on"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None);
                    par.CellLines.Add(hline);

                    foreach (TransArticle article in CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                    {
                        // Only non-addition articles still ToBePrepared are listed. The same
                        // filter is applied again after confirmation, so exactly the listed
                        // articles become Ready.
                        if (article.PreparationStatus == ArticlePreparationStatuses.ToBePrepared && !article.Data.IsAddition)
                        {
                            ChoiceListLine line = new ChoiceListLine(article, true);
                            line.AddCell(rows[0], article.GetDescription(this), ChoiceListLineCellGrid.Top);
                            line.AddCell(rows[1], article.GetSafeQuantity(this).ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top);
                            line.AddCell(rows[2], article.CalledTimestamp.ToString("T", Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                            par.CellLines.Add(line);
                        }
                    }
                    ChoiceListLine emptyline = new ChoiceListLine(null, false);
                    emptyline.AddCell(100, "", ChoiceListLineCellGrid.Top);
                    par.CellLines.Add(emptyline);
                    if (ConfirmPreparation(par))
                    {
                        foreach (TransArticle article in CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                        {
                            if (article.PreparationStatus == ArticlePreparationStatuses.ToBePrepared && !article.Data.IsAddition)
                                article.PreparationStatus = ArticlePreparationStatuses.Ready;
                        }
                        // Once confirmed, the table no longer waits for dishes, and other
                        // suspended tables are rechecked only when the suspended-by-table key is
                        // present and they can be read.
                        CurrentTransaction.DishToBeServed = false;
                        DbSuspendedTable[] otherSuspendedTables;
                        if (DB.KeySuspendedTransactionsByTablePresent && DBM.Suspensions.GetSuspendedTables(true, out otherSuspendedTables))
                            CheckToBePreparedTables(otherSuspendedTables);
                    }
                }

                // Pricelevel
                if (!CurrentTransaction.IsPricelevelForced && tableHall.PricelevelID != 0)
                    CurrentTransaction.SetPricelevel(this, DB.GetPricelevelByID(tableHall.PricelevelID));

                // The hall's price level applies unless the level is forced. The till default is a
                // fallback used only when no level is set and the till does not force one, and
                // only this fallback recalculates the total here.
                if (CurrentTransaction.Pricelevel == null && !DB.Till.ForcePricelevel && DB.Till.DefaultPricelevelID != 0)
                {
                    CurrentTransaction.SetPricelevel(this, DB.GetPricelevelByID(DB.Till.DefaultPricelevelID));
                    CurrentTransaction.CalculateTransTotal(this);
                }

                // Refresh memory and panels
                if (suspendCurrent)
                    ProcessSuspendTable(true);
                else
                {
                    // A bookkeeping date left at DateTime.MinValue counts as unset and takes the
                    // session's BookkeepingDate.
                    if (CurrentTransaction.BookkeepingDate == DateTime.MinValue)
                        CurrentTransaction.BookkeepingDate = BookkeepingDate;

                    if (CurrentTransaction.Customer != null)
                    {
                        // A null copy means the screen had no customer. A retrieved customer with
                        // balance on card is then removed with a warning; otherwise it is reloaded
                        // by card number when cards are online and the number is not blank, and by
                        // ID if that finds nothing. A customer that was already on screen
                        // overwrites the retrieved customer's data.
                        if (customer == null)
                        {
                            // Shouldn't be able to choose this table with other customers
                            if (CurrentTransaction.Customer.BalanceOnCard)
                            {
                                MsgWarning(Trl.T("Customer \"{0}\" from suspended table will be removed;\r\nplease read again the customer card if you want to use it in current transaction", CurrentTransaction.Customer.GetDescription(this)));
                                CurrentTransaction.RemoveCustomer(this, true, false);
                            }
                            else
                            {
                                if (DBM.Suspensions.CardOnline && !String.IsNullOrWhiteSpace(CurrentTransaction.Customer.Data.CardNum))
                                    customer = DB.GetCustomerByCardNum(CurrentTransaction.Customer.Data.CardNum, false);
                                if (customer == null)
                                    customer = DB.GetCustomerByID(CurrentTransaction.Customer.Data.ID, false);
                            }
                        }
                        if (customer != null)
                            CurrentTransaction.Customer.Data = customer;
                    }
                    // Promotions and subsidies are recomputed before the item refresh, so the
                    // display reflects the retrieved customer and price level.
                    PRM.CalculatePromotions(CurrentTransaction);
                    CheckSubsidyAmounts(CurrentTransaction);
                    RefreshTransactionItems(false);
                }
            }
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Stores a tare in TareBuffer. A nonzero decimal buffer is used directly; otherwise a
        /// keypad asks for it, and cancelling leaves the tare unchanged. Every display then shows
        /// the tare in N format.
        /// </summary>
        public void ProcessManualTareKey()
        {
            if (CurrentTransaction == null)
                return;

            decimal defaultValue = CurrentTransaction.GetDecimalBuffer();
            // A zero buffer counts as empty, so a tare of 0 can only be entered through the
            // keypad.
            if (defaultValue != 0)
                CurrentTransaction.TareBuffer = defaultValue;
            else
            {
                KeypadParameters par = new KeypadParameters(Trl.T("Enter the tare"));
                KeypadResult res;
                if (!NumericKeypad(par, out res))
                    return;
                // Keypad entry keeps its decimals, like a tare taken from the buffer.
                CurrentTransaction.TareBuffer = res.DecimalValue;
            }

            UpdateDisplays((display) =>
            {
                display.Display(Trl.T("Tare: {0}", CurrentTransaction.TareBuffer.ToString("N")), "");
            });
        }
        /// <summary>
        /// Asks for the guest count, prefilled with the transaction's count or, when that is not
        /// positive, with the till default. After confirmation it stores the count, shows a
        /// positive value on the user display, recalculates promotions and refreshes items. The
        /// AfterRequestGuestNumber hook runs even when the keypad is cancelled.
        /// </summary>
        public void ProcessGuestsNumKey()
        {
            KeypadParameters par = new KeypadParameters(Trl.T("Enter number\nof guests"));
            if (CurrentTransaction.GuestsNum > 0)
                par.DefaultValue = CurrentTransaction.GuestsNum.ToString();
            else if (DB.Till.DefaultGuestNum > 0)
                // Just to override this behaviour
                par.DefaultValue = DB.Till.DefaultGuestNum.ToString();
            KeypadResult res;
            if (NumericKeypad(par, out res))
            {
                CurrentTransaction.SetGuestsNum(this, res.IntValue);
                if (CurrentTransaction.GuestsNum > 0)
                    UserDisplay.Guests(CurrentTransaction.GuestsNum);

                // Price update
                PRM.CalculatePromotions(CurrentTransaction);
                // The total is recalculated and pushed to every display only when the shop has a
                // cover article configured.
                if (DB.Shop.CoverArticleID != 0)
                {
                    CurrentTransaction.CalculateTransTotal(this);

                    UpdateDisplays((display) =>
                    {
                        display.Total(CurrentTransaction);
                    });
                }
                RefreshTransactionItems(false);
            }

            PM.AfterRequestGuestNumber(CurrentTransaction);
        }
        /// <summary>
        /// Suspends CurrentTransaction onto its table. It returns false when there is no
        /// transaction, an addition or divide-into is running, a mobile device cannot ping a server
        /// node, the plugin check stops it, credits cannot be sent, or SuspendTable fails. It
        /// returns true otherwise, including when the transaction has no table and nothing is done.
        /// An empty table transaction is not saved: on logout the table is cleared if this till
        /// created it, or unlocked if not, and then a new transaction starts.
        /// </summary>
        public bool ProcessSuspendTable(bool showTables, bool loggingOut = false)
        {
            if(CurrentTransaction == null)
                return false;
            if (CurrentTransaction.ResumeType.IsDenyAddItems())
            {
                MsgError(Trl.T("You cannot suspend if '{0}' in progress.", Trl.TrlEnum(CurrentTransaction.ResumeType)));
                return false;
            }

            if (MSM != null && MSM.DivideIntoInProgress)
            {
                MsgError(Trl.T("You cannot suspend if  'Divide into' in progress."));
                return false;
            }
            // Mobile devices must reach a Server node before anything is suspended.
            if (NodeType == MSPNodeType.MobileDevice && !TMS.Ping(MSPNodeType.Server, false, true))
            {
                MsgError(Trl.T("It's not possible to suspend the transaction\nbecause no Server till is reachable"));
                return false;
            }

            // Processed the supplement popup to check which have not been used, if any an error message is shown
            bool processTable = PM.BeforeSuspendTable(CurrentTransaction);
            // Supplements are discarded before the plugin result is acted on, so they are
            // discarded even when suspension is stopped.
            SupplementsManager.DiscardAllSupplements(CurrentTransaction, processTable);
            if (processTable)
                return false;


            if (CurrentTransaction.Table != null)
            {
                if (!CurrentTransaction.GetHasSaleItemsDefined(this))
                {
                    if (loggingOut)
                    {
                        if (CurrentTransaction.Table.Data.CreationTillID == DB.Till.ID)
                            DBM.Suspensions.ClearSuspendTable(CurrentTransaction.Table.Data, false, "ProcessSuspendTable");
                        else
                            DBM.Suspensions.UnlockSuspendedTable(CurrentTransaction.Table);
                    }
                    InitTransaction(false, true, false, true, "ProcessSuspendTable 1");
                }
                else
                {
                    try
                    {
                        // CriticalState covers the whole save. The finally block clears it and
                        // re-enables card and barcode readers on every exit, including the early
                        // return when SendCredits fails. Readers are disabled and re-enabled under
                        // the same LogoutInProgress condition.
                        CriticalState = true;
                        if (!DDM.SendCredits(CurrentTransaction))
                            return false;

                        if (!LogoutInProgress)
                        {
                            CoordinEvent(BLogicEvents.DisableCardReaders, null, null);
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);
                        }

                        // The order matters: promotions are calculated and production centers
                        // printed while promotions are still applied. Promotions are then
                        // deconstructed and custom attributes removed, so SuspendTable stores the
                        // deconstructed form.
                        PRM.CalculatePromotions(CurrentTransaction, false);

                        DBM.Suspensions.SaveTransactionLastOperationData(CurrentTransaction, true);

                        ProductionCentersManager pcm = new ProductionCentersManager(this, CurrentTransaction);
                        pcm.Print();

                        // Decostruct promotion adding addition to articles
                        PRM.RemovePromotions(CurrentTransaction, DbMenu.DeconstructionContext.NewTransaction);

                        RemoveCustomAttributes(CurrentTransaction);
                        // When SuspendTable fails, custom attributes are restored on every article
                        // and menu. The table data is put back from the SUSP_BACKUP_TABLEDATA
                        // custom field, and the transaction stays on screen, with an error shown
                        // only on mobile devices.
                        if (!DBM.Suspensions.SuspendTable(CurrentTransaction, true))
                        {
                            foreach (TransArticle ta in CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                                DB.RestoreCustomAttributes(ta);
                            foreach (TransMenu tm in CurrentTransaction.GetItems(TransItem.ItemTypes.TransMenu, true))
                                DB.RestoreCustomAttributes(tm);

                            if (NodeType == MSPNodeType.MobileDevice)
                                MsgError(Trl.T("Failed suspending table, transaction still on screen"));
                            else
                                Trace.Trc("Failed suspending table, transaction still on screen");
                            CurrentTransaction.Table.Data = (DbSuspendedTable)CurrentTransaction.GetCustomField("SUSP_BACKUP_TABLEDATA");
                            return false;
                        }
                        // After a successful suspension the backup table data is no longer needed.
                        CurrentTransaction.DeleteCustomField("SUSP_BACKUP_TABLEDATA");

                        // Logging suspended articles
                        string articlesSuspended = CurrentTransaction.GetTransactionItems<TransArticle>().FillStringBuilder((art) => Trl.TS("\n {0} (code:{1}, quantity:{2})", art.GetDescription(this), art.Data.Code, art.GetIsCountedArticle(this) ? art.GetQuantity(this) : art.GetNotCountedQty(this))).ToString();
                        // The journal lists each article with its quantity; counted articles use
                        // GetQuantity and others GetNotCountedQty. An operator that cannot be
                        // found is written as an empty description.
                        JM.JournalTime(this, Trl.TS("Table suspended:\n operator {0}, table code {1}, hall code {2}, bill num {3}\n List of items suspended on the table {4}: {5}",
                            DB.GetOperatorByID(CurrentTransaction.OperatorID)?.Description ?? string.Empty, CurrentTransaction.Table.Table.Code, CurrentTransaction.Table.Hall.Code, CurrentTransaction.Table.Data.BillNum, CurrentTransaction.Table.Table.Code, articlesSuspended)
                        );

                        // Tables refresh
                        CoordinEvent(BLogicEvents.SuspendedTablesChanged, false); // it is also reset the credits if needed
                        // CriticalState is cleared before the new transaction starts, and the
                        // tables panel follows the showTables argument, which is passed inverted
                        // as the fourth flag.
                        CriticalState = false;
                        InitTransaction(false, true, true, !showTables, "ProcessSuspendTable 2");
                    }
                    finally
                    {
                        CriticalState = false;
                        if (!LogoutInProgress)
                        {
                            CoordinEvent(BLogicEvents.EnableCardReaders, null, null);
                            CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
                        }
                    }

                    // After a successful suspension with fast logout active, the operator is
                    // logged out, unless this call is already part of a logout.
                    if (GetFastLogoutActive(CurrentTransaction) && !loggingOut)
                        OperatorLogout();
                }
            }
            return true;
        }
        
    }
}
