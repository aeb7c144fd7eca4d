/*
 * Shows transactions in a choice dialog and returns the one picked, finds a transaction to reverse
 * or resume, and routes bill reprints through a chain of ReprintTransaction overloads.
 * SelectTransactionFromScreen builds a ChoiceListParameters object and fills its rows with
 * FillTransactionList or FillTableList, depending on the header type. It then opens the dialog
 * through ChoiceList and returns the element attached to the chosen line. GetTransactionToRevert
 * narrows the search window when the operator lacks permission, then hands off to GetTransaction.
 * GetTransaction looks centrally when SearchMultiShopForResumeAndDelete allows it, and otherwise
 * looks locally or on another till. ReprintBill resolves the template before reprinting, and the
 * other overloads supply defaults such as 30 search days and no signing operator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, ITransactionLogic, IBarcodeLogic, QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories.IVersionRepository
    {
        /// <summary>
        /// Returns null in three cases: the list is empty, the picked line carries no transaction,
        /// or evaluateItemPrinting is set and the user used the print/preview button. In that last
        /// case itemWasPrinted is true, so the caller can reload the list and show it again.
        /// Because CloseOnClick is false, clicking a line does not close the dialog by itself.
        /// </summary>
        internal LocalDB.TransactionListElement SelectTransactionFromScreen(List<LocalDB.TransactionListElement> transactions,
            DateTime date, bool showPreviewButton, bool evaluateItemPrinting, out bool itemWasPrinted, HeaderListTypes headerListType = HeaderListTypes.Transactions)
        {
            // The out parameter must be set before the early return for an empty list below.
            itemWasPrinted = false;
            if (transactions.Count == 0)
            {
                // The warning shows the searched date in short date form ({0:d}), and the method
                // returns without opening any dialog.
                MsgWarning(Trl.T("No transaction found for {0:d}", date), int.MaxValue);
                return null;
            }

            ChoiceListParameters choiceListF = new ChoiceListParameters(
               Trl.T("Select transaction"), true, "SelectTransactionFromScreen")
            {
                CellLines = new List<ChoiceListLine>(),
                ListFont = new Font("Arial", 11, FontStyle.Regular),
                CloseOnClick = false,
                UseExtendedList = true
            };
            // Only with the preview button are clicks on the print icon sent to
            // TransactionListPrint; otherwise printing is turned off for the list.
            if (showPreviewButton)
            {
                choiceListF.Printable = true;
                choiceListF.PrintButtonIcon = ChoiceListParameters.ButtonIconTypes.Preview;
                choiceListF.ItemPrintHandler = this.TransactionListPrint;
            }
            else
            {
                choiceListF.Printable = false;
            }

            // Any other HeaderListTypes value adds no header and no rows, so the dialog would show
            // only the blank line added below.
            if (headerListType == HeaderListTypes.Transactions)
            {
                FillTransactionList(choiceListF, transactions);
            }
            else if (headerListType == HeaderListTypes.Tables)
            {
                FillTableList(choiceListF, transactions);
            }

            // This full-width (100) blank line has no grid and carries no transaction object, so
            // picking it can never produce a returned element.
            ChoiceListLine line = new ChoiceListLine(null, false);
            line.AddCell(100, "", ChoiceListLineCellGrid.None);
            choiceListF.CellLines.Add(line);

            // Anything ChoiceList returns that is not a TransactionListElement, including null,
            // becomes null through the as cast.
            object BillChoice = ChoiceList(choiceListF);

            LocalDB.TransactionListElement tle = null;
            LocalDB.TransactionListElement selectedTransaction = BillChoice as LocalDB.TransactionListElement;
            if (selectedTransaction != null)
                tle = selectedTransaction;

            // The print flag is copied out even when evaluateItemPrinting is false; in that case a
            // selection is still returned.
            itemWasPrinted = choiceListF.ItemWasPrinted;
            if (evaluateItemPrinting && choiceListF.ItemWasPrinted)
            {
                //return from here,reload and display the choice again
                return null;
            }

            return tle;
        }

        /// <summary>
        /// Builds a header line plus one selectable line per transaction, each line carrying its
        /// element. A portrait device gets four columns at most, with the details packed into one
        /// multi-line cell. Other devices get one column per field. The Table column appears only
        /// when DB.TablesDefined is set, and the header and the rows must test the same condition
        /// so the cells stay aligned.
        /// </summary>
        private void FillTransactionList(ChoiceListParameters choiceListParameters,
            List<LocalDB.TransactionListElement> transactions)
        {
            // These are the landscape widths. They add up to 92 with or without the Table column,
            // because the Customer column gives up exactly customerWidth when the table column is
            // added.
            int walkInWidth = 12; int tableWidth = 15; int numWidth = 8; int amountWidth = 12; int customerWidth = 8;

            int operatorWidth = 15; int paymentWidth = 15;
            if (UserInterfaceHelper.IsPortraitDevice)
            {
                // Portrait widths add up to 100: 60 + 20 + 20 without tables, or 45 + 15 + 20 + 20
                // when the transaction cell gives 15 to the Table column.
                walkInWidth = 60;
                customerWidth = 15; numWidth = 20; amountWidth = 20;
                if (DB.TablesDefined)
                    walkInWidth -= customerWidth;
                ChoiceListLine firstLine = new ChoiceListLine(null, false);
                firstLine.AddCell(walkInWidth, Trl.T("Transaction"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                if (DB.TablesDefined)
                    firstLine.AddCell(customerWidth, Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(numWidth, Trl.T("Num."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None
                    );
                firstLine.AddCell(amountWidth, Trl.T("Amount"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );

                choiceListParameters.CellLines.Add(firstLine);

                foreach (LocalDB.TransactionListElement tle in transactions)
                {
                    ChoiceListLine line = new ChoiceListLine(tle, true);

                    string transNumText;
                    // Worked example: TransNum 123, SignatureTransNum 45 and SplitNum 2 give "123
                    // (45)/2". With SignatureTransNum 0 the same split gives "123/2", and with
                    // SplitNum 0 the suffix is left out.
                    if (tle.SignatureTransNum > 0)
                    {
                        transNumText = string.Format("{0} ({1})", tle.TransNum, tle.SignatureTransNum);
                    }
                    else
                    {
                        transNumText = tle.TransNum.ToString();
                    }

                    if (tle.SplitNum > 0) { transNumText += "/" + tle.SplitNum.ToString(); }
                    // The date uses the general "G" pattern in the local culture. The customer
                    // line is added only when CustomerText is non-empty, so rows without a
                    // customer stay four lines tall.
                    string Ftext = Trl.T("Date: {0} \r\nTill: {1}\r\nOperator: {2}\r\nPayment: {3}", tle.TransDate.ToString("G", Trl.LocalFormat), tle.TillText, tle.OperatorText, tle.PaymentText);
                    if (!string.IsNullOrEmpty(tle.CustomerText))
                    {
                        Ftext += "\n" + Trl.T("Customer:") + tle.CustomerText;
                    }
                    line.AddCell(walkInWidth, Ftext, ChoiceListLineCellGrid.Top);
                    // The table code cell is left empty for transactions that have no Table.
                    if (DB.TablesDefined)
                        line.AddCell(customerWidth, tle.Table == null ? "" : tle.Table.Code, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                    line.AddCell(numWidth, transNumText, transNumText, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                    line.AddCell(amountWidth, tle.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight);

                    choiceListParameters.CellLines.Add(line);
                }
            }
            else
            {
                // The header order Date, Till, Num., Amount, [Table], Customer, Operator, Payment
                // must match the order in which each row adds its cells below.
                ChoiceListLine firstLine = new ChoiceListLine(null, false);
                firstLine.AddCell(walkInWidth, Trl.T("Date"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(tableWidth, Trl.T("Till"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(numWidth, Trl.T("Num."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(amountWidth, Trl.T("Amount"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                if (DB.TablesDefined)
                {
                    firstLine.AddCell(customerWidth, Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                        );
                    // With tables defined, the Customer column shrinks from 15 to 7 so the Table
                    // column's 8 fits into the same total.
                    operatorWidth -= customerWidth;
                }
                // The Customer column is sized by operatorWidth, and the Operator and Payment
                // columns both use paymentWidth, so changing one of these variables resizes a
                // column other than the one its name suggests.
                firstLine.AddCell(operatorWidth, Trl.T("Customer"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(paymentWidth, Trl.T("Operator"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All
                    );
                firstLine.AddCell(paymentWidth, Trl.T("Payment"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.None
                    );

                choiceListParameters.CellLines.Add(firstLine);

                foreach (LocalDB.TransactionListElement tle in transactions)
                {
                    ChoiceListLine line = new ChoiceListLine(tle, true);

                    string transNumText;
                    if (tle.SignatureTransNum > 0)
                    {
                        transNumText = string.Format("{0} ({1})", tle.TransNum, tle.SignatureTransNum);
                    }
                    else
                    {
                        transNumText = tle.TransNum.ToString();
                    }

                    if (tle.SplitNum > 0) { transNumText += "/" + tle.SplitNum.ToString(); }

                    // The date and amount cells receive the raw value together with the formatted
                    // text, while the other cells receive text only.
                    line.AddCell(walkInWidth, tle.TransDate, tle.TransDate.ToString("G", Trl.LocalFormat), ChoiceListLineCellGrid.Top);
                    line.AddCell(tableWidth, tle.TillText, tle.TillText, ChoiceListLineCellGrid.Top);
                    line.AddCell(numWidth, transNumText, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                    line.AddCell(amountWidth, tle.Amount, tle.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                    if (DB.TablesDefined)
                        line.AddCell(customerWidth, tle.Table == null ? "" : tle.Table.Code, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                    line.AddCell(operatorWidth, tle.CustomerText, ChoiceListLineCellGrid.Top);
                    line.AddCell(paymentWidth, tle.OperatorText, ChoiceListLineCellGrid.Top);
                    line.AddCell(paymentWidth, tle.PaymentText);

                    choiceListParameters.CellLines.Add(line);
                }
            }
        }

        /// <summary>
        /// Builds a table-oriented list in which the header line goes into the Header property
        /// rather than into CellLines, unlike FillTransactionList. Each row reads tle.Table.Code
        /// directly, so every element passed in must have a Table set.
        /// </summary>
        private void FillTableList(ChoiceListParameters choiceListParameters,
            List<LocalDB.TransactionListElement> transactions)
        {
            int tableCodeWidth = 12; int billNumWidth = 5; int dateWidth = 30; int amountWidth = 12; int customerWidth = 22;

            int operatorWidth = 21;

            ChoiceListLine firstLine = new ChoiceListLine(null, false);
            firstLine.AddCell(tableCodeWidth, Trl.T("Table Num."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
            firstLine.AddCell(billNumWidth, Trl.T("Bill Num."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
            firstLine.AddCell(dateWidth, Trl.T("Date"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
            firstLine.AddCell(amountWidth, Trl.T("Amount"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
            firstLine.AddCell(customerWidth, Trl.T("Customer"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);
            firstLine.AddCell(operatorWidth, Trl.T("Operator"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.All);

            choiceListParameters.Header = firstLine;
            foreach (LocalDB.TransactionListElement tle in transactions)
            {
                ChoiceListLine line = new ChoiceListLine(tle, true);
                line.AddCell(tableCodeWidth, tle.Table.Code, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                line.AddCell(billNumWidth, tle.BillNum.ToString(), ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                line.AddCell(dateWidth, tle.TransDate, tle.TransDate.ToString("G", Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                line.AddCell(amountWidth, tle.Amount, tle.Amount.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                line.AddCell(customerWidth, tle.CustomerText, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);
                line.AddCell(operatorWidth, tle.OperatorText, ContentAlignment.TopRight, ChoiceListLineCellGrid.Top);

                choiceListParameters.CellLines.Add(line);
            }
        }

        /// <summary>
        /// Reprints with alsoTransSign true and no shop code; the next overloads add a 30-day
        /// search window.
        /// </summary>
        private bool ReprintBill(int transNum, int splitNum, int templateID, int tillID, DateTime transDate)
        {
            return ReprintBill(transNum, splitNum, templateID, tillID, transDate, true);
        }

        /// <summary>
        /// Passes a null shop code and keeps the default interactive behaviour.
        /// </summary>
        private bool ReprintBill(int transNum, int splitNum, int templateID, int tillID, DateTime transDate, bool alsoTransSign)
        {
            return ReprintBill(transNum, splitNum, templateID, tillID, transDate, alsoTransSign, null);
        }

        /// <summary>
        /// Fixes the search window at 30 days before calling the overload that resolves the
        /// template.
        /// </summary>
        internal bool ReprintBill(int transNum, int splitNum, int templateID, int tillID, DateTime transDate, bool alsoTransSign, string shopCode, bool interactive = true, bool reprintLastIfNonInteractive = false)
        {
            return ReprintBill(transNum, splitNum, templateID, tillID, transDate, alsoTransSign, shopCode, 30, interactive, reprintLastIfNonInteractive);
        }

        internal bool ReprintBill(int transNum, int splitNum, int templateID, int tillID, DateTime transDate, bool alsoTransSign, string shopCode, int numSearchDays, bool interactive = true, bool reprintLastIfNonInteractive = false)
        {
            // A templateID of 0 means the current till's bill template is used, and that resolved
            // ID is also what gets passed on.
            if (templateID == 0)
            {
                templateID = DB.Till.BillTemplateID;
            }
            // The template is fetched by ID, with "BillTemplate.xslt" given as the file
            // alternative.
            string xslTemplate = DB.GetTemplateByIDOrFile(templateID, "BillTemplate.xslt");
            // Note the argument order: numSearchDays moves to the last position in this call.
            return ReprintTransaction(transNum, splitNum, templateID, xslTemplate, ReprintTransDocType.Bill, tillID, transDate, alsoTransSign, shopCode, interactive, reprintLastIfNonInteractive, numSearchDays);
        }

        /// <summary>
        /// Returns true only when the "DeleteResumeMultishop" permission check passes, both system
        /// parameters are enabled, and DBM.Online is set. In every other case the search stays
        /// local.
        /// </summary>
        internal bool SearchMultiShopForResumeAndDelete(bool showWarning)
        {

            if (!CheckPermission("DeleteResumeMultishop", true))
            {
                return false;
            }

            bool multiShop = false;
            if (DB.SystemParameters.DeleteAndResumeMultishop && DB.SystemParameters.SaveSerializedTrans)
            {
                // When the till is offline, the result stays false; the warning explains the local
                // fallback only when showWarning is set.
                if (DBM.Online)
                {
                    multiShop = true;
                }
                else
                {
                    if (showWarning)
                    {
                        MsgWarning(Trl.T("Till is offline, transaction will be searched locally"), int.MaxValue);
                    }
                }
            }

            return multiShop;

        }

        /// <summary>
        /// Interactive callers without the old-transactions permission for this delete type are
        /// limited to a one-day search on today's BookkeepingDate, with the solar date cleared.
        /// Non-interactive callers skip the check and keep their dates. The storno flag passed on
        /// is the negation of deleteType.IsStorno().
        /// </summary>
        internal Transaction GetTransactionToRevert(DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays, bool forceSingleShop, bool returnLastIfNonInteractive = false)
        {
            if (interactive && !CheckPermission(deleteType.GetOldTransactionsPermission(), true))
            {
                numSearchDays = 1;
                transDate = BookkeepingDate;
                searchSolarDate = DateTime.MinValue;
            }

            return GetTransaction(searchSolarDate, transNum, transDate, interactive, externalRequest, splitNum, tillID, shopCode, numSearchDays, forceSingleShop, !deleteType.IsStorno(), returnLastIfNonInteractive);
        }

        /// <summary>
        /// Returns the transaction or null, and reports an error in most failure paths. If the
        /// central lookup finds nothing for a positive transNum with no date set, it returns null
        /// without a message.
        /// </summary>
        private Transaction GetTransaction(DateTime searchSolarDate, int transNum, DateTime transDate, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays, bool forceSingleShop, bool getStornoTransaction, bool returnLastIfNonInteractive = false)
        {
            // The selectable list of available transactions is offered to the local search only
            // for interactive requests that are not external.
            bool showF5AvailableTrans = interactive && !externalRequest;
            Transaction transToRevert = null;

            // Only one of the two dates survives. If transDate equals searchSolarDate, only the
            // solar date is kept. A different non-MinValue transDate replaces the solar date. If
            // transDate is MinValue, the solar date is used as given.
            if (transDate == searchSolarDate)
            {
                transDate = DateTime.MinValue;
            }
            else if (transDate != DateTime.MinValue)
            {
                searchSolarDate = DateTime.MinValue;
            }

            // The central lookup runs only when single-shop is not forced and the multishop
            // conditions hold. The offline warning is suppressed here.
            if (!forceSingleShop && SearchMultiShopForResumeAndDelete(false))
            {
                transToRevert = FindTransactionOnCentralDB(transNum, searchSolarDate, transDate, shopCode, tillID, getStornoTransaction, returnLastIfNonInteractive);
                if (transToRevert == null)
                {
                    if (transNum > 0)
                    {
                        if (transDate != DateTime.MinValue || searchSolarDate != DateTime.MinValue)
                        {
                            // The message shows whichever of the two dates is still set after the
                            // normalisation above.
                            MsgError(Trl.T("Transaction {0} of date {1:d} not found", transNum, transDate == DateTime.MinValue ? searchSolarDate : transDate), !interactive);
                        }
                    }
                    else
                    {
                        MsgError(Trl.T("Transactions of date {0:d} not found", transDate == DateTime.MinValue ? searchSolarDate : transDate), !interactive);
                    }

                    return null;
                }
            }
            else
            {
                // A tillID that is zero, negative, or equal to this till's ID means a local
                // database search; any other ID is fetched from that till.
                if (tillID == DB.Till.ID || tillID <= 0)
                {
                    bool multipleSelected;
                    string transXml = DB.FindTransaction(transNum, Training, numSearchDays, splitNum, searchSolarDate, showF5AvailableTrans, transDate, true, out multipleSelected, returnLastIfNonInteractive);
                    if (transXml != null)
                    {
                        // The local search returns XML, which is turned into a Transaction here; a
                        // null result drops through to the generic not-found message below.
                        transToRevert = DBM.Suspensions.RetrieveTransaction(transXml, false);
                    }
                }
                else
                {
                    // Data from the remote till comes back as XML; an empty or null string is
                    // treated as not found or till unavailable.
                    string transXml = MSP.GetTransactionData(tillID, transDate, numSearchDays, transNum, 0);
                    if (string.IsNullOrEmpty(transXml))
                    {
                        DbTill t = DB.GetTillByID(tillID);
                        // The till code is left blank when the till ID is unknown to the local
                        // database.
                        MsgError(Trl.T("Transaction {0} of date {1:d} not found on till {2}\nor till not available.", transNum, transDate, t == null ? "" : t.Code.ToString()), int.MaxValue);
                        return null;
                    }
                    transToRevert = QUAVORIX.Serialization.XMLs.Serializator.DeserializeString<Transaction>(transXml);
                    // The deserialized transaction has AfterDeserialization run on it with this
                    // instance before any of its fields are checked.
                    transToRevert.AfterDeserialization(this, false);
                    // A one-day window, such as the one GetTransactionToRevert forces without
                    // permission, rejects a remote transaction whose bookkeeping date is not
                    // today's.
                    if (numSearchDays == 1 && transToRevert.BookkeepingDate != BookkeepingDate)
                    {
                        MsgError(Trl.T("You don't have the permission to resume this transaction:\nit was not made today"), int.MaxValue);
                        return null;
                    }
                }
            }

            // Only the local lookup can still reach this point with null, because the central and
            // remote paths return earlier when nothing is found.
            if (transToRevert == null)
            {
                MsgError(GetErrorMessageWhenGetTransactionNotFound(forceSingleShop, transNum, numSearchDays), !interactive);
                return null;
            }
            return transToRevert;
        }

        /// <summary>
        /// The message differs only in saying "on this till" when single-shop was forced. Both
        /// versions show the number and the day count that were searched.
        /// </summary>
        private string GetErrorMessageWhenGetTransactionNotFound(bool forceSingleShop, int transNum, int numSearchDays)
        {
            if (forceSingleShop)
                return Trl.T("Transaction {0} not found on this till.\nSearch performed on last {1} days", transNum, numSearchDays);
            else
                return Trl.T("Transaction {0} not found.\nSearch performed on last {1} days", transNum, numSearchDays);
        }

        /// <summary>
        /// The operation type and print number are discarded. No signing operator is passed, and
        /// the further overloads supply the 30-day window.
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, bool alsoTransSign = true, string shopCode = null, bool interactive = true)
        {
            SignatureOperationType newOpType;
            int newPrintNum;
            return ReprintTransaction(transNum, splitNum, templateID, xslTemplate, docType, tillID,
            transDate, null, out newOpType, out newPrintNum, alsoTransSign, shopCode, interactive);

        }

        /// <summary>
        /// This is the same as the previous overload but takes an explicit search window instead of
        /// the default.
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, int numSearchDays, bool alsoTransSign = true, string shopCode = null, bool interactive = true)
        {
            SignatureOperationType newOpType;
            int newPrintNum;
            return ReprintTransaction(transNum, splitNum, templateID, xslTemplate, docType, tillID,
            transDate, null, out newOpType, out newPrintNum, numSearchDays, alsoTransSign, shopCode, interactive);

        }
        /// <summary>
        /// Kept just for compatibility reason. Do not use for new features
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, bool alsoTransSign, string shopCode, bool interactive, bool reprintLastIfNonInteractive)
        {
            // Passes a 30-day search window.
            return ReprintTransaction(transNum, splitNum, templateID, xslTemplate, docType, tillID,
            transDate, alsoTransSign, shopCode, interactive, reprintLastIfNonInteractive, 30);
        }

        /// <summary>
        /// Kept just for compatibility reason. Do not use for new features
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, bool alsoTransSign, string shopCode, bool interactive, bool reprintLastIfNonInteractive, int numSearchDays)
        {
            // Calls the full by-ref overload with skipPrinting false. The out values are thrown
            // away, so callers cannot see the resulting operation type.
            SignatureOperationType newOpType;
            int newPrintNum;
            return ReprintTransaction(transNum, splitNum, templateID, ref xslTemplate, docType, tillID,
            transDate, null, out newOpType, out newPrintNum, alsoTransSign, shopCode, interactive,
            false, reprintLastIfNonInteractive, numSearchDays);
        }

        /// <summary>
        /// The operation type is returned as its character string, or null when it is Undefined.
        /// </summary>
        [Obsolete("Please use overloaded versions of this method")]
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, int? signingOperatorID, out string newOpType, out int newPrintNum, bool alsoTransSign = true, string shopCode = null, bool interactive = true, bool skipPrinting = false)
        {
            SignatureOperationType optype;
            var res = ReprintTransaction(transNum, splitNum, templateID, xslTemplate, docType, tillID, transDate, signingOperatorID, out optype, out newPrintNum, alsoTransSign, shopCode, interactive, skipPrinting);
            newOpType = optype == SignatureOperationType.Undefined ? null : optype.ToCharString();
            return res;
        }

        /// <summary>
        /// The last arguments fix reprintLastIfNonInteractive to false and the search window to 30
        /// days.
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, int? signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum, bool alsoTransSign = true, string shopCode = null, bool interactive = true, bool skipPrinting = false)
        {
            return ReprintTransaction(transNum, splitNum, templateID, ref xslTemplate, docType, tillID,
transDate, signingOperatorID, out newOpType, out newPrintNum, alsoTransSign, shopCode, interactive,
skipPrinting, false, 30);
        }

        /// <summary>
        /// The caller's numSearchDays is used, and reprintLastIfNonInteractive stays false.
        /// </summary>
        public bool ReprintTransaction(int transNum, int splitNum, int templateID, string xslTemplate, ReprintTransDocType docType, int tillID,
            DateTime transDate, int? signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum, int numSearchDays, bool alsoTransSign = true, string shopCode = null, bool interactive = true, bool skipPrinting = false)
        {
            return ReprintTransaction(transNum, splitNum, templateID, ref xslTemplate, docType, tillID,
transDate, signingOperatorID, out newOpType, out newPrintNum, alsoTransSign, shopCode, interactive,
skipPrinting, false, numSearchDays);
        }
    }
}
