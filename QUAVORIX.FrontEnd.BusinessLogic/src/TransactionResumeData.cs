using System;
using QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// One resume of a stored transaction into the current one: how it was resumed (deleted,
    /// cancelled, modified ...) and which transaction it was. A transaction keeps one per resume in
    /// its ResumeInformation list.
    /// </summary>
    [Serializable]
    public class TransactionResumeData
    {
        /// <summary>
        /// How a stored transaction is deleted or resumed. The Properties attribute states how it
        /// comes back (as it was, as its storno, or not at all), what may be changed and how it is
        /// cancelled; PermissionOldTrs names the permission needed on transactions of past days.
        /// </summary>
        public enum DeleteTypes
        {
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.AddItems)]
            None,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            Deleted,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems)]
            [PermissionOldTrs("DeleteOrResumeTransaction")]
            ResumedAndDeleted,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyPayments)]
            [PermissionOldTrs("DeleteOrResumeTransaction")]
            ChangePayment,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems)]
            [PermissionOldTrs("DeleteOrResumeTransaction")]
            ModifyTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            StornoTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            StornoTransactionBackground,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyPayments, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            StornoTransactionChangePayment,
            [Properties(PropertiesAttribute.ResumeTrsType.AsStorno, PropertiesAttribute.ModifyTrsType.OnlyQuantitiesAndPayments, PropertiesAttribute.StornoTrsType.Partial)]
            [PermissionOldTrs("StornoTransaction")]
            StornoPartialTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.AsStorno, PropertiesAttribute.ModifyTrsType.OnlyPayments, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            ReverseAndChangePayment,
            [Properties(PropertiesAttribute.ResumeTrsType.AsStorno, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            ReverseTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.AsStorno, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("StornoTransaction")]
            StornoAndReverseTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("DeleteOrResumeTransaction")]
            DeleteAndResumeTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems, PropertiesAttribute.StornoTrsType.Full)]
            [PermissionOldTrs("DeleteOrResumeTransaction")]
            SplitAndResumeTransactionWithReversebook,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyPayments)]
            PaymentOnlyChange,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems)]
            ResumeFromWaiter,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.AddItems)]
            RestFromTableplan,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            DeleteSuspendedTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            SuspendedCustomerDeleted,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            DeleteTransactionWithFullFeedback,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            DeleteTransactionWithPartialFeedback,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            DeleteTransactionWithoutFeedback,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            ProductionCenterForceDelete,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            CancelUnconfirmedTransaction,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyPayments)]
            CancelChangeCustomer,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            CancelReceiptCopy,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            UnChargeFromOfflineDevice,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            MoveRevenueToMainDays,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyQuantitiesAndPayments)]
            PartialClosing,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyQuantitiesAndPayments)]
            CloseOneArticleGroup,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            MinimumReceiverTransactionRelease,
            Closed,
            Save,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            Storno,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None)]
            HOLD,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            DELETE,
            [Properties(PropertiesAttribute.ResumeTrsType.None, PropertiesAttribute.ModifyTrsType.None, PropertiesAttribute.StornoTrsType.Full)]
            STORNO,
            [Properties(PropertiesAttribute.ResumeTrsType.AsOriginal, PropertiesAttribute.ModifyTrsType.OnlyPayments)]
            TOTALIZED,
            /// <summary>Named by the points plug-in (067); the till sets neither.</summary>
            EditItem,
            ReopenTransaction
        }

        public DeleteTypes ResumeType;
        public int ResumedTransactionNum;
        public int ResumedSplitNum;
        public int ResumedTillID;
        public DateTime ResumedTransactionDate;
        public string ResumedPaymentsHash;

        public TransactionResumeData()
        {
        }

        public TransactionResumeData(DeleteTypes resumeType, Transaction resumedTransaction, DateTime resumedTransactionDate, string resumedPaymentsHash)
        {
            ResumeType = resumeType;
            ResumedTransactionNum = resumedTransaction.TransNum;
            ResumedSplitNum = resumedTransaction.SplitNum;
            ResumedTillID = resumedTransaction.TillID;
            ResumedTransactionDate = resumedTransactionDate;
            ResumedPaymentsHash = resumedPaymentsHash;
        }

        /// <summary>
        /// True when the resume brings the transaction back as its storno, so its amounts are
        /// negative.
        /// </summary>
        public bool IsNegativeTransaction => ResumeType.IsResumeAsStorno();

        public TransactionResumeData Clone()
        {
            return (TransactionResumeData)MemberwiseClone();
        }

        /// <summary>
        /// Writes the resume as a "resume-info" element of the printed transaction.
        /// </summary>
        public void SerializeToPrinter(XmlStringWriter writer)
        {
            writer.WriteStartElement("resume-info");
            writer.WriteElement("resume-type", ResumeType.ToString());
            writer.WriteElement("trans-num", ResumedTransactionNum);
            writer.WriteElement("split-num", ResumedSplitNum);
            writer.WriteElement("till-id", ResumedTillID);
            writer.WriteElement("trans-date", ResumedTransactionDate);
            writer.WriteEndElement();
        }
    }
}
