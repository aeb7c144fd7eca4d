using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void OperatorLoginEvent(CardInfo info, ref bool loginCustomer, ref bool processed);
}
