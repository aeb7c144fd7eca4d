namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Temporary helper struct
    /// </summary>
    public struct TmpPromosAmountItem
    {
        /// <summary>Quantity used</summary>
        public decimal QuantityUsed;
        /// <summary>Amount</summary>
        public decimal Amount;
    }
}
