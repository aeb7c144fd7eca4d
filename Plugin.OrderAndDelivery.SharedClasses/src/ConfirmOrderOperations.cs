/*
 * Actions a confirm-order call can request: save, delete, or save together with a transaction.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public enum ConfirmOrderOperations
    {
        Save = 0,
        Delete = 1,
        SaveAndTransaction = 2
    }
}
