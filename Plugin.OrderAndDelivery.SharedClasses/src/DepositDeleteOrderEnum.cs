/*
 * Deposit choices when deleting an order; each option's display text comes from its Trl_T
 * attribute.
 */
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum DepositDeleteOrderEnum
    {
        [Trl_T("Do not return the deposit")]
        DepositDoNotReturn = 0,
        [Trl_T("Void deposit transaction")]
        DepositVoid = 1
    }
}
