using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised when a waiter key is read; setting processed skips the standard login.
    /// </summary>
    public delegate void WaiterKeyReadEvent(WaiterKeyInfo info, ref bool processed);
}
