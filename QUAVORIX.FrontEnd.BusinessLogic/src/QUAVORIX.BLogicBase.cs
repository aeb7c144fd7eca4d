/*
 * Lets the operator reopen a suspended table or customer transaction from a printable choice list,
 * and manage who may work on or owns the suspended tables they created. Suspended records are read
 * from DBM.Suspensions and filtered by table, hall and operator rights. They are shown through
 * ChoiceListParameters and ChoiceListLine cells, and the chosen value is passed on to
 * ProcessTable, AddCustomer, SetTableOwnership, SetTableOwnershipToCurrent or the assign methods.
 * The methods rely on shared state: CurrentTransaction, CurrentOperator and CurrentHall. Before
 * listing, the browse methods suspend the transaction in progress, so the one reopened can replace
 * it.
 */
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Adapters;
    using Adapters.Repositories;
    using Autofac;
    using Core.Configuration;
    using Core.Debug;
    using Managers.DatabaseManager;
    using Microsoft.Extensions.Configuration;
    using Promotion;
    using Transactions;
    using Translation;

    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Shows the suspended table bills the current operator may work on and reopens the picked
        /// one. When hallVisibility is 2, only tables in CurrentHall are kept. When it is 1, a hall
        /// column or hall prefix is shown and the empty-list message mentions no hall. Any other
        /// value filters nothing but lays out and words the list as for the current hall.
        /// </summary>
        private void ProcessSuspendedTransactionsByTable(int hallVisibility, Transaction transaction)
        {
            // The transaction in progress is dealt with first: if it has sale items it is
            // suspended, and if not it is cleaned, so it is not lost when another bill is loaded.
            if (transaction.Table != null)
            {
                if (transaction.GetHasSaleItemsDefined(this))
                {
                    // Pending multi-split data is cleared before suspending, so the suspended bill
                    // does not keep a partial split.
                    MultiSplitManager.CleanSuspendedMultiSplit(this);

                    // The first argument is the negation of GetFastLogoutActive for
                    // CurrentTransaction. If suspending fails, nothing is listed.
                    if (!ProcessSuspendTable(!GetFastLogoutActive(CurrentTransaction), false))
                        return;

                    // If the passed transaction still has sale items after suspending, it was not
                    // cleared, and opening another bill would overwrite it.
                    if (transaction.GetHasSaleItemsDefined(this))
                        return;
                }
                else
                {
                    CheckCleanEmptyTableTransaction(transaction);
                }
            }

            // Collects only the suspended bills that survive the filters below. Each entry is one
            // bill, so a table with several bills appears several times.
            List<DbSuspendedTable> tables = new List<DbSuspendedTable>();

            DbSuspendedTable[] dbtables;
            // GetSuspendedTables reports failure by returning false. The user then gets an error
            // and the list is not shown.
            if (!DBM.Suspensions.GetSuspendedTables(true, out dbtables))
            {
                MsgError(Trl.T("Problems retrieving tables data. Operation aborted. Please, try again"), int.MaxValue);
                return;
            }

            bool dishToBeServedFound = false;

            // A bill is skipped if its table no longer exists, if it belongs to another hall while
            // in current-hall mode, or if CanOperatorWorkOnTable refuses the current operator.
            foreach (DbSuspendedTable suspendedTable in dbtables)
            {
                DbTable table = DB.GetTableByID(suspendedTable.TableID);
                if (table == null)
                    continue;

                if (hallVisibility == 2 && CurrentHall.ID != table.HallID)
                    continue;

                if (!DBM.Suspensions.CanOperatorWorkOnTable(table.ID, CurrentOperator.ID, suspendedTable, false))
                    continue;

                // Set if any listed bill has DishToBeServed, which makes both layouts gain an
                // extra narrow "R." column for every row.
                dishToBeServedFound |= suspendedTable.DishToBeServed;

                tables.Add(suspendedTable);
            }

            // An empty result after filtering ends the method with a warning worded to match
            // hallVisibility.
            if (tables.Count == 0)
            {
                if (hallVisibility == 1)
                    MsgWarning(Trl.T("There are no suspended transactions"), int.MaxValue);
                else
                    MsgWarning(Trl.T("There are no suspended transactions in current hall"), int.MaxValue);
                return;
            }

            // Orders the rows by hall code, then by table code through AlphanumComparer, then by
            // bill number. For example, two bills on the same table with BillNum 2 and 1 give 1 -
            // 2 = -1, so bill 1 comes first. A pair whose table can't be found compares as equal.
            tables.Sort(delegate(DbSuspendedTable s1, DbSuspendedTable s2) {
                DbTable t1 = DB.GetTableByID(s1.TableID);
                DbTable t2 = DB.GetTableByID(s2.TableID);
                if (t1 == null || t2 == null) return 0;

                // GetHallByID is dereferenced directly, so every listed table must have a
                // resolvable hall.
                int h1 = DB.GetHallByID(t1.HallID).Code;
                int h2 = DB.GetHallByID(t2.HallID).Code;
               
                int c = h1 - h2;
                if (c == 0)
                {
                    c = AlphanumComparer.Instance.Compare(t1.Code, t2.Code);
                    if (c == 0)
                        c = s1.BillNum - s2.BillNum;
                }
                return c;
            });

            // Column widths shared by the header line and every data row, indexed by column
            // position. The pocket layout adds up to 100, and so does the desktop layout that has
            // a hall column.
            List<int> widths = new List<int>();
            decimal tot = (decimal) 0.0;

            // Returns the ChoiceList result only when a selectable line is clicked. CloseOnClick
            // is false, and Printable with PrintCaption lets the list be printed with its title.
            ChoiceListParameters p = new ChoiceListParameters(Trl.T("Suspended Tables"), true, "ProcessSuspendedTransactionsByTable") {
                HeightPercent = 200,
                CellLines = new List<ChoiceListLine>(), 
                ListFont = new Font("Arial", 11, FontStyle.Regular), 
                CloseOnClick = false, 
                Printable = true, 
                PrintCaption = true
            };

            // Header line. It carries no value and is built with false, unlike data rows, which
            // carry their DbSuspendedTable.
            ChoiceListLine cl0 = new ChoiceListLine(null, false);

            // Pocket devices get a compact four-column layout that merges hall with table and bill
            // with guests. Desktops get a separate column for each field.
            if (DB.Till.IsPocketPC)
            {
                if (hallVisibility == 1)
                {
                    // Both pocket branches use the same widths; only the first caption changes
                    // between "Hall/Table" and "Table".
                    widths.AddRange(new int[] { 22, 19, 24, 35 });
                    cl0.AddCell(widths[0], Trl.T("Hall/\nTable"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                }
                else
                {
                    widths.AddRange(new int[] { 22, 19, 24, 35 });
                    cl0.AddCell(widths[0], Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);            
                }
                if (dishToBeServedFound)
                {
                    // The "R." column is taken out of the operator column, so the total stays the
                    // same: 35 - 10 = 25 for operator plus 10 for R.
                    widths[3] -= 10;
                    widths.Add(10);
                }
                cl0.AddCell(widths[1], Trl.T("Bill/\nGuest"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[2], Trl.T("Total"), ContentAlignment.TopRight, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[3], Trl.T("Operator"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                if (dishToBeServedFound)
                    cl0.AddCell(widths[4], Trl.T("R."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All | ChoiceListLineCellGrid.Bottom);
            }
            else
            {
                if (hallVisibility == 1)
                {
                    // With all halls shown, the first column holds the hall code: 10 wide out of
                    // 100.
                    widths.AddRange(new int[] { 10, 10, 8, 10, 15, 23, 24 });
                    cl0.AddCell(widths[0], Trl.T("Hall"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                }
                else
                {
                    // In current-hall mode the hall column gets width 0 and no hall cell is added,
                    // either here or in the rows, so widths[0] is only a placeholder that keeps
                    // the indexes aligned.
                    widths.AddRange(new int[] { 0, 13, 12, 12, 18, 23, 23 });
                }
                cl0.AddCell(widths[1], Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[2], Trl.T("Bill"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                if (dishToBeServedFound)
                {
                    // On desktop the "R." column takes 6 from the operator column: 24 - 6 = 18, or
                    // 23 - 6 = 17 in current-hall mode.
                    widths[6] -= 6;
                    widths.Add(6);
                }
                cl0.AddCell(widths[3], Trl.T("Guests"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[4], Trl.T("Subtotal"), ContentAlignment.TopRight, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[5], Trl.T("Last Update"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
                cl0.AddCell(widths[6], Trl.T("Operator"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All | ChoiceListLineCellGrid.Bottom);
                if (dishToBeServedFound)
                    cl0.AddCell(widths[7], Trl.T("R."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All | ChoiceListLineCellGrid.Bottom);
            }

            p.CellLines.Add(cl0);

            // Each table is looked up again because the sorted list only holds suspended-bill
            // records. Rows whose table has vanished in the meantime are left out of both the list
            // and the total.
            foreach (DbSuspendedTable s in tables)
            {
                DbTable table = DB.GetTableByID(s.TableID);
                if (table == null) continue;

                DbOperator op = DB.GetOperatorByID(s.CreationOperatorID);
                // A GuestsNum of -1 is shown as an empty cell, not as a number.
                string Guests = (s.GuestsNum == -1) ? "" : s.GuestsNum.ToString();

                // The row carries its DbSuspendedTable, which is what ChoiceList returns when the
                // row is picked.
                ChoiceListLine cl = new ChoiceListLine(s, true);

                if (DB.Till.IsPocketPC)
                {
                    string pz;
                    
                    // The hall is always read on pocket devices, but its code is only shown when
                    // all halls are visible.
                    DbHall hall = DB.GetHallByID(table.HallID);
                    if (hallVisibility == 1)
                        pz = Trl.T("Hall: {0} - Table: {1}", hall.Code, table.Code);
                    else
                        pz = table.Code;
                    cl.AddCell(widths[0], pz, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    // The bill number and guest count share one cell. With no guests it reads
                    // "3/".
                    cl.AddCell(widths[1], s.BillNum + "/" + Guests, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    // This overload takes the raw decimal Subtotal as well as its text, formatted
                    // with the translator's currency format and culture.
                    cl.AddCell(widths[2], s.Subtotal, s.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.All);
                    if (op != null)
                        cl.AddCell(widths[3], string.Format("{0:8}", op.Description), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    else
                        cl.AddCell(widths[3], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);

                    // The "R." cell is added only when the column exists. Otherwise the row would
                    // have more cells than the header.
                    if (dishToBeServedFound)
                    {
                        if (s.DishToBeServed)
                            cl.AddCell(widths[4], "X", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                        else
                            cl.AddCell(widths[4], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    }
                }
                else
                {
                    // The hall cell appears only in all-halls mode, matching the header built
                    // above.
                    if (hallVisibility == 1)
                    {
                        DbHall hall = DB.GetHallByID(table.HallID);
                        cl.AddCell(widths[0], hall.Code.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    }
                    cl.AddCell(widths[1], table.Code, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    cl.AddCell(widths[2], s.BillNum.ToString(), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    cl.AddCell(widths[3], Guests, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    cl.AddCell(widths[4], s.Subtotal, s.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.All);
                    // The last operation time uses the short general date/time pattern "g" of
                    // Trl.LocalFormat.
                    cl.AddCell(widths[5], s.LastOperationTimestamp, s.LastOperationTimestamp.ToString("g", Trl.LocalFormat), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    // A missing creation operator leaves the operator cell blank instead of
                    // skipping the row.
                    if (op != null)
                        cl.AddCell(widths[6], op.Description, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    else
                        cl.AddCell(widths[6], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    if (dishToBeServedFound)
                    {
                        if (s.DishToBeServed)
                            cl.AddCell(widths[7], "X", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                        else
                            cl.AddCell(widths[7], "", ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                    }
                }

                // The footer total sums only the rows actually added to the list.
                tot += s.Subtotal;

                p.CellLines.Add(cl);
            }

            ChoiceListLine cl1 = new ChoiceListLine(null, false);
            // The footer spans width 100 and is built with null and false, like the header.
            cl1.AddCell(100, Trl.T("Total amount: {0:C}", tot));
            p.CellLines.Add(cl1);

            // add hall description if selected hall
            if (hallVisibility == 2)
            {
                ChoiceListLine cl2 = new ChoiceListLine(null, false);
                cl2.AddCell(100, Trl.T("Current hall: {0} - {1}", CurrentHall.Code, CurrentHall.Description),
                        ContentAlignment.TopCenter);
                p.CellLines.Add(cl2);
            }

            // ChoiceList returns the value of the chosen line, or null when the list is closed
            // without a choice.
            object selectedTable = ChoiceList(p);

            // The type check keeps the header and footer lines from ever being processed, since
            // they carry null.
            if (selectedTable != null && selectedTable is DbSuspendedTable)
            {
                DbSuspendedTable suspendedTable = selectedTable as DbSuspendedTable;
                // The table is fetched again by ID, and a table that is no longer found is
                // silently ignored.
                DbTable table = DB.GetTableByID(suspendedTable.TableID);
                if (table != null)
                    ProcessTable(table, suspendedTable.BillNum);
            }
        }


        /// <summary>
        /// Shows the suspended customer transactions and reopens the chosen one by adding its
        /// customer. If the current transaction has a customer and sale items, it is suspended
        /// first. That result is not checked, so the list is shown either way.
        /// </summary>
        private void ProcessSuspendedTransactionsByCustomer(Transaction transaction)
        {
            if (transaction.Customer != null && transaction.GetHasSaleItemsDefined(this))
            {
                ProcessSuspendCustomer(true, CurrentTransaction);
            }

            // Count is read directly, so GetSuspendedCustomers is expected to return a list even
            // when there are no suspended customers.
            List<Transaction> customers = DBM.Suspensions.GetSuspendedCustomers();
            if (customers.Count == 0)
            {
                MsgWarning(Trl.T("There are no suspended customers"), int.MaxValue);
                return;
            }

            customers.Sort(delegate(Transaction t1, Transaction t2)
            {
                // A null Customer.Data sorts first here; the loop below skips such entries.
                return String.Compare(t1.Customer.Data?.Description, t2.Customer.Data?.Description, StringComparison.Ordinal);
            });
   
            // HeightPercent is 100 here, half the value used for the table list.
            ChoiceListParameters p = new ChoiceListParameters(Trl.T("Suspended Customers"), true, "ProcessSuspendedTransactionsByCustomer")
            {
                CellLines = new List<ChoiceListLine>(), 
                ListFont = new Font("Arial", 11, FontStyle.Regular), 
                CloseOnClick = false, 
                Printable = true, 
                PrintCaption = true,
                HeightPercent = 100
            };

            // The four widths add up to 100: card number, name, subtotal and date.
            int[] widths = { 25, 30, 20, 25 };
            decimal tot = (decimal) 0.0;

            ChoiceListLine cl0 = new ChoiceListLine(null, false);

            cl0.AddCell(widths[0], Trl.T("Card Num"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
            cl0.AddCell(widths[1], Trl.T("Name"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
            cl0.AddCell(widths[2], Trl.T("Subtotal"), ContentAlignment.TopRight, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);
            cl0.AddCell(widths[3], Trl.T("Date"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Bottom | ChoiceListLineCellGrid.Right);

            p.CellLines.Add(cl0);

            // Each row carries its whole Transaction, and picking it returns that transaction.
            foreach (Transaction t in customers)
            {
                // Entries without customer data are skipped, so they add nothing to the total and
                // can't be selected.
                DbCustomer customer = t.Customer.Data;
                if (customer == null)
                    continue;

                ChoiceListLine cl = new ChoiceListLine(t, true);
                cl.AddCell(widths[0], customer.CardNum, ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
                cl.AddCell(widths[1], customer.Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.All);
                cl.AddCell(widths[2], t.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.All);
                cl.AddCell(widths[3], t.ModificationTimestamp.ToString("g", Trl.LocalFormat), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);

                // The customer list totals Transaction.Total, while the table list totals
                // Subtotal.
                tot += t.Total;

                p.CellLines.Add(cl);
            }

            ChoiceListLine cl1 = new ChoiceListLine(null, false);
            cl1.AddCell(100, Trl.T("Total amount: {0:C}", tot));
            p.CellLines.Add(cl1);

            object result = ChoiceList(p);

            // A returned Transaction always comes from a row added in the loop, so its
            // Customer.Data was non-null when the list was built.
            if (result != null && result is Transaction)
            {
                Transaction t = result as Transaction;
                // Reopening goes through AddCustomer with the customer's Info and card number, not
                // through a direct load of the stored transaction.
                AddCustomer(t.Customer.Info, t.Customer.Data.CardNum, true, true);
            }
        }


        //#########################################################################
        //# table and customers management
        #region table and customer management

        private void AssignOwnTablesToOperators()
        {
            // Lets the operator pick one or more operators and authorizes all of them on every
            // suspended table bill the current operator created. Bills created by others are left
            // untouched.
            DbOperator[] operators = null;

            if (ChooseOperatorsFromList(Trl.T("Choose operator(s) to be\nauthorized to work on tables"),
					DB.GetOperators(), true, out operators))
            {
                // The chosen operators are reduced to their IDs; every own bill gets the same
                // array.
                int[] opIDs = new int[operators.Length];

                for (int i=0; i < operators.Length; i++)
                    opIDs[i] = operators[i].ID;

                DbSuspendedTable[] tables;
                // If the suspended tables can't be read, nothing is assigned and an error is
                // shown.
                if (!DBM.Suspensions.GetSuspendedTables(true, out tables))
                {
                    MsgError(Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), int.MaxValue);
                    return;
                }

                foreach (DbSuspendedTable st in tables)
                {
                    // Only bills whose CreationOperatorID matches the current operator are
                    // changed.
                    if (st.CreationOperatorID == CurrentOperator.ID)
                    {
                        AssignOperatorsToTableTransaction(st.TableID, st.BillNum, opIDs);
		            }            
                }
            }
        }


        private void AssignOwnTablesToTableGroups()
        {
            // Lets the operator pick table groups and authorizes them on every suspended bill the
            // current operator created, in the same way as the operator variant above.
            ChoiceListParameters parms = new ChoiceListParameters(Trl.T("Choose table group(s) to be\nauthorized to work on tables"), false, "AssignOwnTablesToTableGroups");
 
            // With MultiSelect, ChoiceList returns an object[] holding the values of the chosen
            // items, here the group IDs.
            parms.MultiSelect = true;
            parms.HeightPercent = 200F;
            DbTableGroup[] tblgrps = DB.GetTableGroups();
            // With no groups defined, a warning is shown before any list is built.
            if (tblgrps.Length == 0)
            {
                MsgWarning(Trl.T("No table group defined for this till"), int.MaxValue);
                return;
            }
            foreach (DbTableGroup tblgrp in tblgrps)
                parms.AddItem(string.Format("{0} {1}", tblgrp.Code, tblgrp.Description), tblgrp.ID);

            object opsobj = ChoiceList(parms);
            if (opsobj != null && opsobj is object[])
            {
                object[] ops = opsobj as object[];
                // An empty selection ends the method without reading the suspended tables.
                if (ops.Length == 0)
                    return;
                int[] groupIDs = new int[ops.Length];
                for (int i = 0; i < ops.Length; i++)
                    groupIDs[i] = (int)ops[i];

                DbSuspendedTable[] tables;
                
                if (!DBM.Suspensions.GetSuspendedTables(true, out tables))
                {
                    MsgError(Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), int.MaxValue);
                    return;
                }

                foreach (DbSuspendedTable st in tables)
                {
                    if (st.CreationOperatorID == CurrentOperator.ID)
                    {
                        AssignTableGroupsToTableTransaction(st.TableID, st.BillNum, groupIDs);
						
                    }
                }
            }
        }


        /// <summary>
        /// Hands ownership of the current operator's suspended bills to another operator. With mode
        /// 0 every own bill is transferred after a confirmation. With mode 1 the operator picks the
        /// bills. Any other mode matches no case and transfers every own bill without asking.
        /// </summary>
        private void TransferOwnTablesOwnership(int transferTableMode)
        {

            DbSuspendedTable[] allTables;

            if (!DBM.Suspensions.GetSuspendedTables(true, out allTables))
            {
                MsgError(Trl.T("Problems retrieving local tables. Operation aborted. Please, try again"), int.MaxValue);
                return;
            }

            List<DbSuspendedTable> tables = new List<DbSuspendedTable>();
            // Only bills created by the current operator are candidates for transfer.
            tables.AddRange(allTables.Where(s => s.CreationOperatorID == CurrentOperator.ID));

            if (tables.Count == 0)
            {
                MsgInfo(Trl.T("No tables available for transfer."), int.MaxValue);
                return;
            }

            DbOperator destinationOperator;
            // The transfer stops if the operator chooser is cancelled or returns no operator.
            if (!ChooseOperatorFromList(Trl.T("Choose operator for\nown tables transfer"), DB.GetOperators(), out destinationOperator))
                return;
            if (destinationOperator == null)
                return;

            switch (transferTableMode)
            {
                case 0: // transfer all
                    if (!MsgQuestion(Trl.T("Confirm transfer of all tables to operator\n{0} {1}",
                        destinationOperator.Code, destinationOperator.Description), int.MaxValue))
                        return;
                    break;

                case 1: // show list of tables to be chosen
                    ChoiceListParameters parms = new ChoiceListParameters(Trl.T("Choose own tables for transfer"), false, "TransferOwnTablesOwnership");
                    parms.MultiSelect = true;
                    // Each item carries its DbSuspendedTable. A table that can't be found leaves
                    // the hall and table parts of the text empty instead of dropping the item.
                    foreach (DbSuspendedTable dbSuspendedTable in tables)
                    {
                        DbTable tbl = DB.GetTableByID(dbSuspendedTable.TableID);
                        DbHall hall = (tbl != null) ? DB.GetHallByID(tbl.HallID) : null;
                        string TabCode = (tbl != null) ? tbl.Code : null;

                        string txt;
                        // The guest count is added only when it is not negative, so -1 (unknown)
                        // omits it.
                        if (dbSuspendedTable.GuestsNum >= 0)
                        {
                            txt = Trl.T("Hall {0}/ Table {1}/ Bill {2}/ Guests {3}", hall?.Code, TabCode, dbSuspendedTable.BillNum, dbSuspendedTable.GuestsNum);
                        } 
                        else
                        {
                            txt = Trl.T("Hall {0}/ Table {1}/ Bill {2}", hall?.Code, TabCode, dbSuspendedTable.BillNum);
                        }
                        parms.AddItem(txt, dbSuspendedTable);
                    }

                    object result = ChoiceList(parms);

                    // A null result means the list was cancelled, and nothing is transferred.
                    if (result == null)
                        return;

                    // The candidate list is replaced by the selection, so only the chosen bills
                    // are transferred below.
                    tables.Clear();
                    foreach (object obj in (object[])result)
                    {
                        tables.Add(obj as DbSuspendedTable);
                    }
                    break;
            }

            bool reload = false;

            // The same reload flag is passed by reference to every SetTableOwnership call.
            foreach (DbSuspendedTable st in tables)
            {
                SetTableOwnership(st.TableID, st.BillNum, destinationOperator.ID, false, ref reload);
            }
            // One SuspendedTablesChanged event is raised after all transfers, not one per bill.
            CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
        }

        /// <summary>
        /// Lets the current operator take ownership of one bill on a table from any hall. The steps
        /// are: enter the table code, resolve the hall and master table, choose the bill, then call
        /// SetTableOwnershipToCurrent.
        /// </summary>
        private void GetTableOwnership() {
            DbTable table;

            if (CurrentHall == null) return;

            string tableCode;

            if (!InputTableCode(Trl.T("Table number?\n({0})", Trl.T("Any hall")), out tableCode)) {
                return;
            }

            // One code can match tables in several halls, as the "Any hall" prompt says. The hall
            // is chosen in the next step.
            DbTable[] tables = DB.GetTablesByCode(tableCode, 0);
            if (tables == null || tables.Length == 0) {
                MsgError(Trl.T("Table not found. Please enter a valid table number"), int.MaxValue);
                return;
            }

            // The hall chosen by the dialog is not needed here.
            if (!ShowTablesAndHallsDialog(tables, out table, out _))
                return;

            DbSuspendedTable[] suspendedTables;
            if (!DBM.Suspensions.GetSuspendedTables(true, out suspendedTables)) {
                MsgError(Trl.T("Error while retrieving suspended transaction. Operation aborted"), int.MaxValue);
                return;
            }

            // Bills are matched against the resolved table, which may be the master table and not
            // the one typed.
            DbSuspendedTable[] suspendedTablesFound = suspendedTables.Where(x => x.TableID == table.ID).ToArray();

            if (suspendedTablesFound.Length == 0)
            {
                MsgError(Trl.T("Cannot find any bill for table {0}", table.Code), int.MaxValue);
                return;
            }
            
            // tableNum holds the chosen bill number, which is passed as the second argument below.
            if (!ShowBillsDialog(suspendedTablesFound, out var tableNum))
                return;

            SetTableOwnershipToCurrent(table.ID, tableNum.Value, true);
        }

        /// <summary>
        /// Resolves the table code to a single table. If several tables share the code, the user
        /// picks one by hall. If there is one, it is taken directly. The array must not be empty,
        /// because tables[0] is read without a check.
        /// </summary>
        private bool ShowTablesAndHallsDialog(DbTable[] tables, out DbTable tableResult, out DbHall hallResult)
        {
            tableResult = null;
            hallResult = null;

            if (tables.Length > 1)
            {
                ChoiceListParameters parms = new ChoiceListParameters(Trl.T("Select the hall"), true, "ShowTablesAndHallsDialog");
                foreach (DbTable t in tables)
                {
                    DbHall hall = DB.GetHallByID(t.HallID);
                    parms.AddItem(string.Format("{0} {1}", hall.Code, hall.Description), t);
                }

                // Cancelling the hall list makes the method return false, with both outputs null.
                tableResult = ChoiceList(parms) as DbTable;

                if (tableResult == null)
                    return false;
            }
            else tableResult = tables[0];


            // If the table is linked to a master table, the master is returned in its place, so
            // later lookups use the master's ID.
            DbTable mastertable = DBM.Suspensions.GetMasterTable(tableResult.ID);
            if (mastertable != null)
                tableResult = mastertable;

            // The hall returned is the hall of the final table, so it follows the master table
            // when one was substituted.
            hallResult = DB.GetHallByID(tableResult.HallID);

            return true;
        }

        /// <summary>
        /// Picks a bill number from the given suspended bills. A single bill is returned without
        /// asking. Several bills prompt for the number on the numeric keypad. An empty array or a
        /// cancelled keypad returns false with a null result.
        /// </summary>
        private bool ShowBillsDialog(DbSuspendedTable[] suspendedTables, out int? billNumberResult)
        {
	        billNumberResult = null;

	        if (suspendedTables.Length == 1)
	        {
		        billNumberResult = suspendedTables[0].BillNum;
                return true;
	        }

	        if (suspendedTables.Length > 1)
	        {
		        KeypadParameters p = new KeypadParameters(Trl.T("Bill number?"), 4);

		        KeypadResult res;

                if (NumericKeypad(p, out res))
                {
                    // The typed value is returned as entered and is not matched against the bills
                    // in the array here.
                    billNumberResult = res.IntValue;
                    return true;
                }
	        }

	        return false;
        }


        #endregion table and customer management
    }
}
