/*
 * Routes each request to delete or resume a transaction to a handler chosen by its delete type. A
 * static map ties four delete types to factories that build small DeleteResumeBase subclasses,
 * each handing one or two delete types to the base constructor; any other type falls back to a
 * plain DeleteResumeBase built with just that type. Each public entry point builds a fresh handler
 * per call, forwards its arguments unchanged and catches every exception, logging it and returning
 * false or null instead.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Data.SqlTypes;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction
{
    /// <summary>
    /// Handler for StornoPartialTransaction, built with that single delete type.
    /// </summary>
    internal class StornoPartialTransactionDeleteResume : DeleteResumeBase
    {
        public StornoPartialTransactionDeleteResume(BLogic bl) : base(bl, TransactionResumeData.DeleteTypes.StornoPartialTransaction) { }
    }

    internal class ResumeTransactionDeleteResume : DeleteResumeBase
    {
        /// <summary>
        /// Registered for ModifyTransaction but built with StornoTransaction ahead of
        /// ModifyTransaction.
        /// </summary>
        public ResumeTransactionDeleteResume(BLogic bl) : base(bl, TransactionResumeData.DeleteTypes.StornoTransaction, TransactionResumeData.DeleteTypes.ModifyTransaction) { }
    }

    internal class StornoTransactionDeleteResume : DeleteResumeBase
    {
        public StornoTransactionDeleteResume(BLogic bl) : base(bl, TransactionResumeData.DeleteTypes.StornoTransaction) { }
    }

    internal class ChangePaymentsDeleteResume : DeleteResumeBase
    {
        /// <summary>
        /// Registered for ChangePayment and built with StornoTransaction ahead of ChangePayment.
        /// </summary>
        public ChangePaymentsDeleteResume(BLogic bl) : base(bl, TransactionResumeData.DeleteTypes.StornoTransaction, TransactionResumeData.DeleteTypes.ChangePayment) { }
    }

    public static class DeleteResumeManager
    {
        /// <summary>
        /// Holds factories rather than instances, so every call gets a new handler bound to the
        /// caller's BLogic; the map is only read after static initialisation.
        /// </summary>
        private static readonly Dictionary<TransactionResumeData.DeleteTypes, Func<BLogic, IDeleteResume>> _deleteTypeDictionary = new Dictionary<TransactionResumeData.DeleteTypes, Func<BLogic, IDeleteResume>>
        {
            { TransactionResumeData.DeleteTypes.ChangePayment, (bl) => new ChangePaymentsDeleteResume(bl) },
            { TransactionResumeData.DeleteTypes.ModifyTransaction, (bl) => new ResumeTransactionDeleteResume(bl) },
            { TransactionResumeData.DeleteTypes.StornoTransaction, (bl) => new StornoTransactionDeleteResume(bl) },
            { TransactionResumeData.DeleteTypes.StornoPartialTransaction, (bl) => new StornoPartialTransactionDeleteResume(bl) }
        };

        /// <summary>
        /// destTransaction is passed by ref, so the handler can assign the caller's variable.
        /// </summary>
        public static bool DeleteOrResumeTransaction(BLogic bl, ref Transaction destTransaction, DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int foundSplitNum, int tillId, string shopCode, bool forceSingleShop)
        {
            try
            {
                if (_deleteTypeDictionary.ContainsKey(deleteType))
                    return _deleteTypeDictionary[deleteType](bl).DeleteOrResumeTransaction(ref destTransaction, searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, interactive, externalRequest, foundSplitNum, tillId, shopCode, forceSingleShop);

                // A delete type outside the four keys, for example any further enum member,
                // reaches the base handler with only that type.
                return new DeleteResumeBase(bl, deleteType).DeleteOrResumeTransaction(ref destTransaction, searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, interactive, externalRequest, foundSplitNum, tillId, shopCode, forceSingleShop);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            // Reached only after a logged exception, so a false here looks the same as a false
            // returned by the handler.
            return false;
        }

        /// <summary>
        /// Returns null when the handler throws. The forceSingleShop flag is passed through to the
        /// handler, so callers can request a single-shop search through this method.
        /// </summary>
        public static Transaction DeleteTransaction(BLogic bl, DateTime searchSolarDate, int transNum, int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, TransactionResumeData.DeleteTypes deleteType, bool interactive, bool externalRequest, int splitNum, int tillID, string shopCode, int numSearchDays, bool forceSingleShop)
        {
            try
            {
                if (_deleteTypeDictionary.ContainsKey(deleteType))
                    return _deleteTypeDictionary[deleteType](bl).DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, interactive, externalRequest, splitNum, tillID, shopCode, numSearchDays, forceSingleShop);

                // numSearchDays is forwarded only on this path and the mapped one above.
                return new DeleteResumeBase(bl, deleteType).DeleteTransaction(searchSolarDate, transNum, deleteOperatorId, deleteTimeStamp, transDate, interactive, externalRequest, splitNum, tillID, shopCode, numSearchDays, forceSingleShop);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            // Callers must check for null; the exception itself is only in the trace log.
            return null;
        }
    }
}
