using SharedInterfaces = QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.DeviceManager
{
    /// <summary>
    /// Health of the connection to the other tills (peer to peer), kept like DbConnectionHealth:
    /// connected is ok, otherwise a peer-to-peer error is reported.
    /// </summary>
    public class Peer2PeerHealth : SharedInterfaces.IDeviceHealth
    {
        public string DeviceName => "Peer2Peer";

        public SharedInterfaces.DeviceHealthStatusCodes StatusCode { get; set; }

        public void SetStatusCode(bool connected)
        {
            StatusCode = connected ? SharedInterfaces.DeviceHealthStatusCodes.Ok : SharedInterfaces.DeviceHealthStatusCodes.Peer2PeerError;
        }

        /// <summary>
        /// Returns the last value set; it performs no check of its own.
        /// </summary>
        public SharedInterfaces.DeviceHealthStatus HealthCheck(SharedInterfaces.DeviceHealthType type)
        {
            return new SharedInterfaces.DeviceHealthStatus(this) { StatusCode = StatusCode };
        }
    }
}
