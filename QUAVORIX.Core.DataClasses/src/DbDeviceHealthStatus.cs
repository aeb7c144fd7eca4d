namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Table 'device_health_status'
    /// Last health report of one device of a till (status, type and code as the till's device
    /// health numbers).
    /// </summary>
    [DbTable("device_health_status")]
    public class DbDeviceHealthStatus : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("till_id")]
        public int TillID;

        [DbField("device_name")]
        public string DeviceName;

        [DbField("device_type")]
        public int DeviceType;

        [DbField("device_status")]
        public int DeviceStatus;

        [DbField("health_status_code")]
        public string HealthStatusCode;

        [DbField("health_status_description")]
        public string HealthStatusDescription;
    }
}
