using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction
{
    /// <summary>
    /// Used to delete/resume a transaction or his line.
    /// </summary>
    public interface IDeleteResume
    {
        /// <summary>
        /// Shortcut to DeleteOrResumeTransaction with  deleteActions = RefundType.CommercialTransactionToDelete | RefundType.PaidTransactionToDelete;
        /// Restores a transaction. Fills destTransaction with the restored transaction.
        /// </summary>
        /// <param name="destTransaction"></param>
        /// <param name="searchSolarDate"></param>
        /// <param name="transNum"></param>
        /// <param name="deleteOperatorId"></param>
        /// <param name="deleteTimeStamp"></param>
        /// <param name="transDate"></param>
        /// <param name="interactive"></param>
        /// <param name="externalRequest"></param>
        /// <param name="foundSplitNum"></param>
        /// <param name="tillId"></param>
        /// <param name="shopCode"></param>
        /// <param name="forceSingleShop"></param>
        /// <returns></returns>
        bool DeleteOrResumeTransaction(ref Transaction destTransaction, DateTime searchSolarDate, int transNum, 
            int deleteOperatorId, DateTime deleteTimeStamp, DateTime transDate, bool interactive, bool externalRequest, 
            int foundSplitNum, int tillId, string shopCode, bool forceSingleShop);
        /// <summary>
        /// Shortcut to DeleteOrResumeTransaction with  deleteActions = RefundType.CommercialTransactionToDelete | RefundType.PaidTransactionToDelete;
        /// Restores a transaction. Fills destTransaction with the restored transaction.
        /// </summary>
        /// <param name="destTransaction"></param>
        /// <param name="transactionToVoid"></param>
        /// <param name="deleteOperatorId"></param>
        /// <param name="deleteTimeStamp"></param>
        /// <param name="interactive"></param>
        /// <param name="externalRequest"></param>
        /// <returns></returns>
        bool DeleteOrResumeTransaction(ref Transaction destTransaction, Transaction transactionToVoid, 
            int deleteOperatorId, DateTime deleteTimeStamp, bool interactive, bool externalRequest);

        /// <summary>
        /// Try to find the transactions by the some given criteria
        /// </summary>
        /// <param name="searchSolarDate"></param>
        /// <param name="transNum"></param>
        /// <param name="deleteOperatorId"></param>
        /// <param name="deleteTimeStamp"></param>
        /// <param name="transDate"></param>
        /// <param name="interactive"></param>
        /// <param name="externalRequest"></param>
        /// <param name="splitNum"></param>
        /// <param name="tillID"></param>
        /// <param name="shopCode"></param>
        /// <param name="numSearchDays"></param>
        /// <param name="forceSingleShop"></param>
        /// <returns></returns>
        Transaction DeleteTransaction(DateTime searchSolarDate, int transNum, int deleteOperatorId, 
            DateTime deleteTimeStamp, DateTime transDate, bool interactive, bool externalRequest, int splitNum, int tillID, 
            string shopCode, int numSearchDays, bool forceSingleShop);

        /// <summary>
        /// Return the Delete Type
        /// </summary>
        TransactionResumeData.DeleteTypes DeleteType { get; }
        /// <summary>
        /// Return the Resume Type
        /// </summary>
        TransactionResumeData.DeleteTypes ResumeType { get; }
    }
}
