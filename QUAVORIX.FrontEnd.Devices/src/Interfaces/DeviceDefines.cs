/*
 * Defines delegate signatures for gathering devices to health-check, reporting device health
 * status, forcing a health check and broadcasting a command to devices.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public delegate void DeviceHealthToCheckHandler(List<KeyValuePair<DeviceHealthType, IDeviceHealth>> devices);

    public delegate void DevicesHealthHandler(IEnumerable<DeviceHealthStatus> health);

    /// <summary>
    /// Because force is passed by ref, a handler can change the flag and the raiser sees the new
    /// value after the call.
    /// </summary>
    public delegate void ForceHealthCheckHandler(ref bool force);

    public delegate void DeviceExecuteBroadcastCommandHandler(object sender, object data);
}
