/*
 * The handler gets the TransCustomer and may set ref removeCustomer.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterCustomerEvent(TransCustomer customer, ref bool removeCustomer);
}
