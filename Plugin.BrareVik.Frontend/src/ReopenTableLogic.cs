/*
 * Reopens a table transaction from the current bookkeeping date. The operator picks it from a
 * choice list, the original is deleted through BL.DeleteOrResumeTransaction, and a copy is
 * suspended back onto its table. Managers may first have to pass the change-operator permission
 * check, and this step runs before the try block. Inside the try, barcode decoding is suspended.
 * The finally block resumes decoding and reinitialises the current transaction whatever the
 * outcome. SelectTransaction builds the choice list, and the two static strings are custom-field
 * keys that link the copy to its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;

namespace Plugin.BrareVik.Frontend
{
    public static class ReopenTableLogic
    {
        /// <summary>
        /// These keys are written on the reopened copy to record the parent's transaction date and
        /// till ID.
        /// </summary>
        public static string TransactionLinkParentTransDate = "restaurationfr-parent-trans-date";
        public static string TransactionLinkParentTillID = "restaurationfr-parent-till-id";

        public static void ProcessReopenTableKey(BLogic BL, RestaurationPlugin owner)
        {
            // A manager is asked for permission when ManagerCanPayTransaction is false or when
            // they answer yes; answering no skips the check, and non-managers never see it.
            if (SafeConvert.ToBoolean(BL.CurrentOperator["is_manager"]))
            {
                if (!owner.ManagerCanPayTransaction() || BL.MsgQuestion(Trl.T("Would you like to open the table of another operator?")))
                {
                    if(!owner.ProcessChangeOperatorMergePermission(1))
                    {
                        // This return comes before the try, so the barcode reader and the current
                        // transaction are not touched.
                        return;
                    }
                    owner.LogFunction(((int)LogActivity.ChangeOperatorOrMergeTable).ToString(), Trl.T("Get permission on table resume"));
                }
            }

            try
            {
                BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReader, BarcodeReaderCommand.SuspendDecoding);

                // The list covers the bookkeeping date and the current operator's ID, and the
                // filter keeps only transactions that have a table.
                List<TransactionListElement> transactions = BL.DB.GetTransactionsList(BL.BookkeepingDate, false, BL.CurrentOperator.ID, false, 0, 0, false, true);
                transactions = transactions.Where(i => i.Table != null).ToList();

                TransactionListElement selectedTrans = SelectTransaction(BL, transactions, BL.BookkeepingDate);

                // Null means the list was empty (a warning was already shown) or nothing was
                // chosen; returning here still runs the finally block.
                if(selectedTrans == null) return;

                Transaction trans = null;
                try
                {
                    // Any exception while retrieving the transaction is treated like a null result
                    // and leads to the error message below.
                    trans = BL.DB.Suspensions.RetrieveTransaction(selectedTrans.TransXmlFileName, true);
                }
                catch
                {
                    trans = null;
                }
                if(trans == null)
                {
                    BL.MsgError(Trl.T("Unable to retrieve transaction, operation aborted"));
                    return;
                }

                // The copy is changed and resuspended only if deleting the original succeeded.
                if (BL.DeleteOrResumeTransaction(TransactionResumeData.DeleteTypes.CancelUnconfirmedTransaction, selectedTrans.TransNum, selectedTrans.TransDate, selectedTrans.SplitNum, BL.DB.Till.ID, BL.DBM.ShopCode))
                {
                    // The number is reset and payments are removed so the copy reopens unpaid; the
                    // total is recalculated after the payments are gone.
                    trans.TransNum = 0;
                    trans.RemoveAllPayments(BL);

                    trans.CalculateTransTotal();
                    if (trans.Table != null)
                    {
                        // The table's suspension slot is cleared and its GUID dropped before the
                        // copy is suspended again.
                        BL.DB.Suspensions.ClearSuspendTable(trans.Table.Data, false, "");
                        trans.Table.Data.GUID = null;
                        // Example: with DefaultBillsNum 2 and BillNum 3, the bill number goes back
                        // to 1; a BillNum of 2 is kept.
                        if (trans.Table.Table.DefaultBillsNum < trans.Table.Data.BillNum)
                            trans.Table.Data.BillNum = 1;
                        trans.Table.Data.ConfirmClosing = false;
                    }
                    // The parent date comes from the list element, read before TransDate is
                    // overwritten with the system time below.
                    trans.SetCustomField(TransactionLinkParentTransDate, selectedTrans.TransDate);
                    trans.SetCustomField(TransactionLinkParentTillID, trans.TillID);

                    trans.VatDetails = null;
                    trans.PrintVatDetail = null;
 
                    trans.TransDate = BL.SystemTime;

                    // The original is already deleted at this point, so a failure here leaves no
                    // transaction on the table, as the message says.
                    if (!BL.DB.Suspensions.SuspendTable(trans, true, true))
                    {
                        BL.MsgError(Trl.T("Unable to resuspend the transaction on table, but the original transaction was anyway deleted"));
                        return;
                    }

                    // The table list is refreshed only when the resuspend succeeded.
                    BL.CoordinEvent(BLogic.BLogicEvents.RefreshTableList, false);
                }
                else
                {
                    BL.MsgError(Trl.T("Unable to delete original transaciton, operation aborted"));
                }
            }
            finally
            {
                BL.CoordinEvent(BLogic.BLogicEvents.BarcodeReader, BarcodeReaderCommand.ResumeDecoding);
                BL.InitTransaction(false, false, false);
            }

        }

        private static TransactionListElement SelectTransaction(BLogic BL, List<TransactionListElement> transactions, DateTime date)
        {
            // An empty list shows a warning with the date and returns null, so no dialog opens.
            if (transactions.Count == 0)
            {
                BL.MsgWarning(Trl.T("No transaction found for {0:d}", date));
                return null;
            }

            ChoiceListParameters param = new ChoiceListParameters(Trl.T("Select transaction"), true);

            param.CellLines = new List<ChoiceListLine>();
            param.ListFont = new System.Drawing.Font("Arial", 11, System.Drawing.FontStyle.Regular);
            param.CloseOnClick = false;
            param.Printable = false;

            ChoiceListLine header = new ChoiceListLine(null, false);
            header.AddCell(20, Trl.T("Date"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Num."), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Hall"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Table"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Bill"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Guests"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(10, Trl.T("Amount"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            header.AddCell(20, Trl.T("Operator"), System.Drawing.ContentAlignment.TopCenter, ChoiceListLineCellGrid.Center);
            param.Header = header;

            foreach (TransactionListElement selection in transactions)
            {
                // Each line carries its list element, which BL.ChoiceList returns when that line
                // is chosen.
                ChoiceListLine line = new ChoiceListLine(selection, true);

                string transNum = "";
                transNum = selection.TransNum.ToString();
                // Example: TransNum 57 with SplitNum 2 shows "57/2", and SplitNum 0 shows just
                // "57".
                if (selection.SplitNum > 0)
                    transNum += "/" + selection.SplitNum;

                line.AddCell(20, selection.TransDate.ToString("G", Trl.LocalFormat), ChoiceListLineCellGrid.Left);
                line.AddCell(10, transNum, System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);

                // Three empty cells keep the columns aligned when there is no table; in the reopen
                // flow the list is already filtered to entries that have a table.
                if (selection.Table == null)
                {
                    line.AddCell(10, "", System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                    line.AddCell(10, "", System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                    line.AddCell(10, "", System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                }
                else
                {
                    DbHall hall = BL.DB.GetHallByID(selection.Table.HallID);
                    // The hall column is left blank when no hall is found for the table's HallID.
                    line.AddCell(10, hall == null ? "" : hall.Code.ToString(), System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                    line.AddCell(10, selection.Table.Code, System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                    line.AddCell(10, selection.BillNum.ToString(), System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                }

                // A guest count of zero is shown as blank.
                line.AddCell(10, selection.GuestsNum > 0 ? selection.GuestsNum.ToString() : "", System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                line.AddCell(10, selection.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), System.Drawing.ContentAlignment.TopRight, ChoiceListLineCellGrid.Left);
                line.AddCell(20, selection.OperatorText);

                param.CellLines.Add(line);
            }

            ChoiceListLine footer = new ChoiceListLine(null, false);
            footer.AddCell(100, "", ChoiceListLineCellGrid.ClbCellLine);
            param.CellLines.Add(footer);

            Object invoke = BL.ChoiceList(param);
            // Any result that is not a TransactionListElement, including null, is treated as no
            // selection.
            if (invoke != null && invoke is TransactionListElement)
            {
                return (TransactionListElement)invoke;
            }
            return null;
        }
    }

}
