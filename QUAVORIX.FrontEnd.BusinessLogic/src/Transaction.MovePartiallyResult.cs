namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        /// <summary>
        /// Set on both transactions of a split: the kind of split and which side this transaction
        /// was (the one items left or the one they went to).
        /// </summary>
        [System.Serializable]
        public class MovePartiallyResult
        {
            public enum SplitType
            {
                MoveItem,
                MoveAmount,
                DivideInto
            }

            public enum MoveDetail
            {
                MoveTransactionParent,
                MoveTransactionChild
            }

            public SplitType SplitOperationType;
            public MoveDetail MoveResult;

            public MovePartiallyResult(SplitType splitOperationType, MoveDetail moveResult)
            {
                SplitOperationType = splitOperationType;
                MoveResult = moveResult;
            }
        }
    }
}
