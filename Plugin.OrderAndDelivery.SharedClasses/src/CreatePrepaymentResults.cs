/*
 * Result codes for creating a prepayment, numbered consecutively from OK at 0 to GenericError at
 * 7.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum CreatePrepaymentResults
    {
        OK = 0,
        PaymentNotSupported = 1,
        PaymentNotFound = 2,
        CustomerNotFound = 3,
        CustomerTypeInvalid = 4,
        CustomerHasBalanceOnCard = 5,
        ErrorCreatingTransaction = 6,
        GenericError = 7
    }
}
