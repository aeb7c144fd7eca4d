/*
 * Result codes for confirming an order; the values are explicit and skip 5 and 6.
 */
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum ConfirmOrderResults
    {
        OK = 0,
        OrderNotFound = 1,
        PaymentNotFound = 2,
        GenericError = 3,
        WrongStatus = 4,
        DepositError = 7,
        TableIsLocked = 8
    }
}
