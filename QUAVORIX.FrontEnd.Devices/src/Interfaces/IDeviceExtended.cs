/*
 * Declares a generic device that runs an untyped command and exposes its device code.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface IDeviceExtended
    {
        object ExecuteCommand(object data);

        string DeviceCode
        { get; }
    }
}
