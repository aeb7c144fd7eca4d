/*
 * Deposit actions: add, modify or delete, numbered 0 to 2.
 */
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum DepositFunctions
    {
        AddDeposit = 0,
        ModifyDeposit = 1,
        DeleteDeposit = 2
    }
}
