/*
 * The handler gets the new and template customers plus the input result and may set ref
 * abortCreation.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCreateNewCustomerEvent(DbCustomer customer, DbCustomer templateCustomer,
    CustomerInputResult result, ref bool abortCreation);
}
