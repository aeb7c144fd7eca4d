using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before showing the customer items list is shown and allows
    /// to remove or add other items to the ListBox
    ///</summary>
    public delegate void CustomiseCustomerInfoScreenEvent(DbCustomer customer, TransSubsidy subsidy, DbCostCenter costCenter, ChoiceListParameters p, out bool suppressInfoScreen);
}
