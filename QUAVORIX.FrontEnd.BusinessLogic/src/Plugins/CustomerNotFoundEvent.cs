using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is fired when a customer is not found and allows customized software to
    /// automatically register it, before processing the card and showing the information dialog
    /// </summary>
    public delegate void CustomerNotFoundEvent(string cardNumber, CardInfo info, ref DbCustomer customer, ref bool processed);
}
