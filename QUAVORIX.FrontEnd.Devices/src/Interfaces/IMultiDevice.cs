/*
 * Declares a device that decides from an ini value whether it can be instantiated.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface IMultiDevice
    {
        bool CanInstantiate(IniValue param);
    }
}
