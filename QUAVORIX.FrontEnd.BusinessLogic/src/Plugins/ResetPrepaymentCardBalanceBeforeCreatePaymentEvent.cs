namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before the payment that resets a prepayment card is created; returns whether the standard action goes on.
    /// </summary>
    public delegate bool ResetPrepaymentCardBalanceBeforeCreatePaymentEvent(TransCustomer customer, ref decimal amount, ref int paymentID);
}
