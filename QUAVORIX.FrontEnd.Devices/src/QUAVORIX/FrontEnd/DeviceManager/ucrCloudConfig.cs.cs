using SharedInterfaces = QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.DeviceManager
{
    /// <summary>
    /// Plugin for checking the connection to the db.
    /// If online or onlinesend is true then this is considered ok;
    /// If not, a cloud connection error is reported.
    /// </summary>
    public class DbConnectionHealth : SharedInterfaces.IDeviceHealth
    {
        public string DeviceName => "DbConnection";

        public SharedInterfaces.DeviceHealthStatusCodes StatusCode { get; set; }

        /// <summary>
        /// Healthy when either flag is true; only both false reports a cloud connection error.
        /// </summary>
        public void SetStatusCode(bool online, bool onlineSend)
        {
            StatusCode = online || onlineSend ? 0 : SharedInterfaces.DeviceHealthStatusCodes.DbConnectionError;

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
