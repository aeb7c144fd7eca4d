/*
 * Shared base for invoice printing, invoice reprinting and bill preprinting functions.
 * PrintInvoice asks the operator for a transaction, checks its invoice, storno and treasury state
 * through the filter, then goes to the private print or reprint path. PreprintTransaction
 * recalculates promotions and refreshes the items before the preprint limit check. The constructor
 * subscribes to the plugin manager's after-reprint event and Dispose unsubscribes, so each
 * instance must be disposed after use, as FunctionsManager does with a using block.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.Translation;
using System;
using System.Diagnostics.CodeAnalysis;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal abstract class F3xBase : FunctionBase
    {
        /// <summary>
        /// Decides whether reprints reported while this instance is subscribed are written to the
        /// print-functions log.
        /// </summary>
        protected abstract bool _logFunction { get; }
        #region constructors

        /// <summary>
        /// The handler stays attached until Dispose; without it the plugin manager keeps
        /// referencing and calling this instance.
        /// </summary>
        internal F3xBase(BLogic bl, int functionKeyCode, int functionParameter) : base(bl, functionKeyCode, functionParameter)
        {
            //Attach event handlers
            _bl.PM.OnAfterReprintTransaction += BL_OnAfterReprintTransaction;
        }

        #endregion

        #region "Dispose"

        public override void Dispose()
        {
            //Remove event handlers
            _bl.PM.OnAfterReprintTransaction -= BL_OnAfterReprintTransaction;
            base.Dispose();
        }

        #endregion


        protected override bool IsFunctionParameterValid()
        {
            return true;
        }

        /// <summary>
        /// Returns false when the operator cancels the request, the transaction fails a state
        /// check, or printing fails; the out values keep what the request found even when a check
        /// then fails.
        /// </summary>
        protected bool PrintInvoice(bool isReprint, ITransactionFilter filter, Func<TransactionListElement, bool> filterDelegate, int printTemplateID, out int transactionNumber, out DateTime transactionDate)
        {
            string message = Trl.T("Enter transaction number");
            int tr = 0;
            transactionNumber = 0;
            transactionDate = DateTime.MinValue;

            if (_bl.RequestTransNum(message,
                                    false,
                                    false,
                                    false,
                                    true,
                                    out transactionNumber,
                                    out int foundSplit,
                                    out transactionDate,
                                    ref tr,
                                    false, true, false,
                                    out _, out _,
                                    filterDelegate,
                                    printTemplateID))
            {
                var invoiced = filter.IsTransactionInvoiced(transactionDate, transactionNumber);
                var treasuryMov = filter.IsTransactionTreasuryMovement(transactionDate, transactionNumber);
                var stornoed = filter.IsTransactionAStorno(transactionDate, transactionNumber);

                if (!invoiced & isReprint)
                {
                    _bl.MsgError(Trl.T("Transaction {0} is not invoiced ", transactionNumber));
                    return false;
                }
                
                // Binds as ((invoiced or stornoed) and not reprint) or treasury movement, so
                // treasury movements are refused in both modes. Example: a new invoice for a
                // stornoed transaction is refused, while a reprint of an invoiced, stornoed one
                // passes.
                if ((invoiced | stornoed) && !isReprint || treasuryMov)
                {
                    _bl.MsgError(Trl.T("Transaction {0} can not be invoiced", transactionNumber));
                    return false;
                }

                if (!isReprint)
                    return PrintInvoice(transactionNumber, foundSplit, transactionDate);
                else
                    return ReprintInvoice(transactionNumber, transactionDate);
            }
            return false;
        }

        protected bool PreprintTransaction(Transaction preprintTrs, bool printOnBill)
        {
            if (preprintTrs == null)
                return false;

            // With country code IT, a transaction whose menus are not fully specified cannot be
            // preprinted.
            if (_bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.IT && !preprintTrs.GetMenuFullySpecified(_bl))
            {
                _bl.MsgWarning(Trl.T("There are menu articles not specified, preprint is not allowed !"));
                return false;
            }

            int templateID = _bl.MC.PreprintTemplateIdentifier(_functionParameter);

            // Promotions are recalculated and the item view refreshed before the limit check and
            // the preprint use the transaction.
            preprintTrs.SetCalculateAllPromotions(_bl, true);
            RefreshTransactionItems(preprintTrs);

            if (_bl.CheckMaxPreprint(printOnBill, templateID, preprintTrs))
            {
                _bl.PreprintBill(preprintTrs, printOnBill, templateID);
                _bl.LogPrintFunctions(_functionKeyCode, preprintTrs);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The handler does not check which function started the reprint.
        /// </summary>
        private void BL_OnAfterReprintTransaction(Transaction reprintTransaction)
        {
            if (_logFunction)
                _bl.LogPrintFunctions(_functionKeyCode, reprintTransaction);
        }

        private bool PrintInvoice(int transNum, int splitNum, DateTime transDate)
        {
            int printOut = _functionParameter;
            if (printOut == 0)  // Parameter = 0 means standard invoice
                printOut = _bl.DB.Till.InvoiceTemplateID;

            // The XSLT template is looked up for the resolved template ID; for example, parameter
            // 0 on a till whose invoice template is 5 prints with template 5.
            string invTempl = _bl.MC.GetXsltInvoiceTemplate(_bl, printOut);

            return _bl.ReprintTransaction(transNum, splitNum, printOut, invTempl, BLogic.ReprintTransDocType.Invoice, 0, transDate);
        }

        private bool ReprintInvoice(int transNum, DateTime transDate)
        {
            bool transPrinted = false;

            // Lookup and validation failures are thrown as BusinessLogicException so the first
            // catch shows their message; any other exception shows a generic message and is
            // logged. Both paths return false.
            try
            {
                string transFileName = _bl.DB.FindTransaction(transNum, _bl.Training, true, transDate);

                if (string.IsNullOrEmpty(transFileName))
                    throw new BLogic.BusinessLogicException(Trl.T("Transaction {0} not found", transNum));

                Transaction trans = _bl.DBM.Suspensions.RetrieveTransaction(transFileName);

                if (trans == null)
                    throw new BLogic.BusinessLogicException(Trl.T("Unable to retrieve transaction {0}, please retry", transNum));

                // A plugin may veto the reprint; the method then returns false without a message.
                if (!_bl.PM.BeforeReprintTransaction(trans, BLogic.ReprintTransDocType.Invoice))
                    return false;

                // An InvoiceNum of 0 marks a transaction that has no invoice.
                if (trans.InvoiceNum == 0)
                    throw new BLogic.BusinessLogicException(Trl.T("Transaction {0} is not invoiced yet", transNum));

                // The raw function parameter selects the template here, without the mapping of 0
                // to the till default used for new invoices; the operator ID is null when no
                // operator is signed in.
                transPrinted = _bl.MC.ReprintInvoiceTransaction(_bl, trans, _functionParameter, _bl.CurrentOperator?.ID);
            }
            catch (BLogic.BusinessLogicException be)
            {
                _bl.MsgError(be.Message);
            }
            catch (Exception e)
            {
                _bl.MsgError(Trl.T("Transaction invoice {0} can not be printed", transNum));
                Trace.LogException(e);
            }
            return transPrinted;
        }
    }
}
