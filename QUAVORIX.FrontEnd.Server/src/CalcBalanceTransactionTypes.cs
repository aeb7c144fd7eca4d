namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// This enum defines the calc balance transactions types.
    /// </summary>
    public enum CalcBalanceTransactionTypes
    {
        /// <summary>
        /// Credit.
        /// </summary>
        Credit    = 0,
        /// <summary>
        /// Prepayment.
        /// </summary>
        Prepayment,
        /// <summary>
        /// Both.
        /// </summary>
        Both,
        /// <summary>
        /// None.
        /// </summary>
        None,
        CreditOnly = Credit,
        PrepaymentOnly = Prepayment,
        CreditAndPrepayment = Both
    }
}
