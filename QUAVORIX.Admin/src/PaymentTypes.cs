namespace QUAVORIX.Admin
{
    /// <summary>
    /// The payment types a withdrawal item can have; the values are payments.payment_type
    /// (the withdrawal lists only 1, 3, 4, 5 and 6).
    /// </summary>
    public enum PaymentTypes
    {
        Cash = 1,
        RemotePayment = 3,
        Voucher = 4,
        OtherPayment = 5,
        DirectCredit = 6
    }
}
