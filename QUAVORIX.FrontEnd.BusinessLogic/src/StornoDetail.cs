using System;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Link between a cancelled (storno) transaction and the transaction that cancels it: which
    /// side this transaction is, and the other side's date, till and numbers.
    /// </summary>
    [Serializable]
    public class StornoDetail
    {
        public enum TransactionStornoType
        {
            Start,
            STORNO,
            SUSPENDED,
            StornoParent,
            StornoChild
        }

        public TransactionStornoType StornoType;
        public DateTime StornoTransactionDate;
        public int StornoTillID;
        public string StornoTillCode;
        public int StornoTransNum;
        public int StornoSplitNum;

        public StornoDetail()
        {
        }

        public StornoDetail(TransactionStornoType stornoType, DateTime stornoTransactionDate, int stornoTillID, string stornoTillCode, int stornoTransNum, int stornoSplitNum)
        {
            StornoType = stornoType;
            StornoTransactionDate = stornoTransactionDate;
            StornoTillID = stornoTillID;
            StornoTillCode = stornoTillCode;
            StornoTransNum = stornoTransNum;
            StornoSplitNum = stornoSplitNum;
        }
    }
}
