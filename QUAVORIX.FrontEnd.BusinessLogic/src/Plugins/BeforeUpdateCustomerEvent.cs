using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeUpdateCustomerEvent(DbCustomer customer, CustomerInputResult result, ref bool cancel);
}
