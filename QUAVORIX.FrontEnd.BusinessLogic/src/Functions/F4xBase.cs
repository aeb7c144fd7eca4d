/*
 * Shared flow for functions that find an earlier transaction and void, resume or change it through
 * a DeleteResumeBase handler. ExecuteFunction runs the function and fiscal checks, asks the
 * operator for a transaction, loads it for reverting, and lets subclasses refuse it. It then calls
 * DeleteOrResume, which delegates to the handler and writes an audit entry on success. Subclasses
 * supply the prompt text and may override the checks, the refusal hook and the delete step; the
 * handler fixes the delete type, the resume type and the permissions tied to them.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Functions
{
    internal abstract class F4xBase : FunctionBase
    {
        /// <summary>
        /// Set by subclasses to use the single-shop request even when multi-shop search is enabled.
        /// </summary>
        internal bool _forceSingleShop;
        
        /// <summary>
        /// Supplies the delete and resume types and performs the operation; subclasses attach to
        /// its after-resume event.
        /// </summary>
        protected DeleteResumeBase _deleteResumeObj;

        /// <summary>
        /// Passed through to the handler; the constructor sets it true.
        /// </summary>
        protected bool _requestEftCard;

        protected F4xBase(BLogic bl, int functionKeyCode, int functionParameter, DeleteResumeBase deleteResume) : base(bl, functionKeyCode, functionParameter)
        {
            _deleteResumeObj = deleteResume;
            _requestEftCard = true;
        }

        protected abstract string _messageGetTransaction { get; }

        protected override bool IsFunctionParameterValid()
        {
            return true;
        }

        protected override bool ExecuteFunction(ref Transaction transaction)
        {
            if (!CheckAdditionalFunctionConditions())
                return false;

            Trace.Log("Find Transaction and Storno Transaction");

            // A cancelled request aborts any running macro; a transaction that cannot be loaded
            // only logs and returns false.
            if (!AskForTransaction(out int transId, out DateTime transSolarDate, out DateTime transBookkeepingDate, out int splitNum, out string SourceShopCode, out int sourceTillId))
            {
                _bl.AbortMacro = true;
                return false;
            }

            // The dates come from the split in AskForTransaction, with the unused one at
            // DateTime.MinValue; the last argument is true when multi-shop search is off.
            var transactionToVoid = _bl.GetTransactionToRevert(transBookkeepingDate, transId, _bl.CurrentOperator.ID, transSolarDate, _deleteResumeObj.DeleteType, true, false, splitNum, sourceTillId, SourceShopCode, _bl.DB.SystemParameters.TransactionDays, !_bl.SearchMultiShopForResumeAndDelete(false));

            if (transactionToVoid == null)
            {
                Trace.Log("Transaction {0} not found", transId);
                return false;
            }

            // The base accepts every transaction; subclasses can refuse one here before anything
            // is changed.
            if (!CanContinueWithTransaction(transactionToVoid))
                return false;

            return DeleteOrResume(ref transaction, transactionToVoid);
        }

        protected virtual bool CanContinueWithTransaction(Transaction transactionToVoid)
        {
            return true;
        }

        protected virtual bool DeleteOrResume(ref Transaction destTransaction, Transaction transactionToVoid)
        {
            if (transactionToVoid == null)
                return false;

            bool retVal = true;

            // Failure aborts any running macro; on success the audit entry is written only when a
            // till is loaded, with its note built from the resume type.
            if (!_deleteResumeObj.DeleteOrResumeTransaction(ref destTransaction, transactionToVoid, _bl.CurrentOperator.ID, _bl.SystemTime, _requestEftCard, false))
            {
                _bl.AbortMacro = true;
                retVal = false;
            }
            else
            {
                var logMessage = _bl.MC.ActivityNoteOnDeleteTransaction(_bl, _deleteResumeObj.ResumeType);

                if (_bl.DB.Till != null)
                {
                    _bl.AuditLogManager.Log(null, transactionToVoid.TransNum, transactionToVoid.GetTransDate(_bl), QUAVORIX.Core.DataClasses.LogActivityType.FrontEnd, QUAVORIX.Core.DataClasses.LogActivity.DeleteTransation, logMessage, _bl.CurrentOperator?.ID, _bl.GetProductVersion());
                }
            }

            return retVal;
        }


        /// <summary>
        /// Checks run in order and stop at the first failure: fiscal printer support for the
        /// function, whether payments and closing are allowed, whether MC allows this resume type,
        /// and fiscal support for the delete mode.
        /// </summary>
        protected virtual bool CheckAdditionalFunctionConditions()
        {
            if (!CheckFunctionsFiscalManagement())
                return false;

            if (!_bl.CanManagePaymentsAndCloseTransactions(true, true))
            {
                return false;
            }

            if (!_bl.MC.IsTransactionResumeDataAllowed(_deleteResumeObj.ResumeType))
            {
                _bl.MsgError(Trl.T("You are not allowed to use this function in {0}", _bl.MC.Name));
                return false;
            }

            if (!CheckDeleteOperatorFiscalManagement())
                return false;

            return true;
        }

        protected virtual bool CheckFunctionsFiscalManagement()
        {
            QUAVORIXFunctionsFiscalManagement stornoFeatureFiscalManagement = new QUAVORIXFunctionsFiscalManagement(_functionKeyCode, _functionParameter, 0, Trl.T("This function is not available with fiscal printers"));

            // The event result is cast to bool, so the event must return one.
            bool done = (bool)_bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterManagesFunction, stornoFeatureFiscalManagement);

            // Not being managed fails only when a message is present; an empty message lets the
            // function run.
            if (!done && !string.IsNullOrEmpty(stornoFeatureFiscalManagement.ErrorMessageNotManaged))
            {
                _bl.MsgWarning(stornoFeatureFiscalManagement.ErrorMessageNotManaged);
                return false;
            }
            return true;
        }

        protected virtual bool CheckDeleteOperatorFiscalManagement()
        {
            DeleteOperationsFiscalManagement deleteOperatorFiscalManagement = new DeleteOperationsFiscalManagement(_deleteResumeObj.ResumeType.ToFiscalDeleteType(), Trl.T("It is not possible to use the function '{0}'\nwhen a fiscal printer is present.", Trl.TrlEnum(_deleteResumeObj.ResumeType)));

            bool done = (bool)_bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterManagesDeleteMode, deleteOperatorFiscalManagement);

            // Unlike the function check, not being managed always fails here; the message is shown
            // only when present.
            if (!done)
            {
                if (!string.IsNullOrEmpty(deleteOperatorFiscalManagement.ErrorMessageNotManaged))
                {
                    _bl.MsgError(deleteOperatorFiscalManagement.ErrorMessageNotManaged);
                }
                return false;
            }

            return true;
        }

        [Obsolete("Please use overloaded versions")]
        protected virtual bool AskForTransaction(out int transNum,
                                                 out DateTime transDate,
                                                 out int foundSplitNum,
                                                 out string shopCode,
                                                 out int tillId)
        {
            // tillId is 0 when the operator holds StornoOtherTillTransaction, otherwise the
            // current till's ID.
            tillId = _bl.CheckPermission("StornoOtherTillTransaction", true) ? 0 : _bl.DB.Till.ID;

            // True when the operator lacks the DeleteOtherTransaction permission.
            bool selfTransactionFlag = !_bl.CheckPermission("DeleteOtherTransaction", true);  // Self transaction

            bool lastTransFlag = _bl.CheckPermission(_deleteResumeObj.ResumeType.GetOldTransactionsPermission(), true);

            // The single-shop request is used when multi-shop search is off or forced; its
            // found-last-transaction result is discarded.
            if (!_bl.SearchMultiShopForResumeAndDelete(true) || _forceSingleShop)
            {
                bool foundLastTrans;
                return _bl.RequestTransNum(_messageGetTransaction, selfTransactionFlag, true, false, lastTransFlag, out transNum, out foundSplitNum, out transDate, ref tillId, false, false, true, out foundLastTrans, out shopCode, null, _functionParameter);
            }

            return _bl.RequestTransNumMultishop(_messageGetTransaction, lastTransFlag, out transNum, out foundSplitNum, out transDate, out shopCode, ref tillId);
        }

        protected virtual bool AskForTransaction(out int transNum,
                                                 out DateTime transBookkeepingDate,
                                                 out DateTime transSolarDate,
                                                 out int foundSplitNum,
                                                 out string shopCode,
                                                 out int tillId)
        {

            DateTime transDate;

            var res = AskForTransaction(out transNum, out transDate, out foundSplitNum, out shopCode, out tillId);

            // A value with no time of day becomes the bookkeeping date and a value with a time
            // becomes the solar date; the other one is set to MinValue.
            if (transDate == transDate.Date)
            {
                transSolarDate = DateTime.MinValue;
                transBookkeepingDate = transDate;
            }
            else
            {
                transSolarDate = transDate;
                transBookkeepingDate = DateTime.MinValue;
            }
            return res;
        }
    }
}
