/*
 * The handler gets the customer and card info and may set ref discardCustomer and mergeSuspended.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCustomerEvent(DbCustomer customer, CardInfo info, ref bool discardCustomer, ref bool mergeSuspended);
}
