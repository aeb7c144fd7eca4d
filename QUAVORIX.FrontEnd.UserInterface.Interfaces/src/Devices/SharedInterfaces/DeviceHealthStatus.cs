/*
 * Pairs a device with a health status code and derives a description and a severity from that
 * code. The description falls back to translating the code whenever none has been set. The
 * severity is recomputed from the code on every read.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	public class DeviceHealthStatus
	{
		public DeviceHealthStatus(IDeviceHealth device)
		{
			this.Device = device;
		}
		
		public DeviceHealthStatusCodes StatusCode { get; set; }

		private string _statusDescription = null;
		public string StatusDescription
		{
			get
			{
				// Assigning null brings back the translated default.
				return _statusDescription ?? Trl.TrlEnum(this.StatusCode);
			}
			set
			{
				_statusDescription = value;
			}
		}

		public string OriginalCode { get; set; }

		public string OriginalDescription { get; set; }

		public IDeviceHealth Device { get; set; }

		public int UnknownDeviceType { get; set; }

		public DeviceHealthStatusType StatusType
        {
			get
            {
				if (StatusCode == DeviceHealthStatusCodes.Ok)
                {
					return DeviceHealthStatusType.Ok;
                }
				else if (StatusCode == DeviceHealthStatusCodes.Disabled)
                {
					return DeviceHealthStatusType.Disabled;
                }
				else if (StatusCode < DeviceHealthStatusCodes.FiscalPrinterFirmwareError)
                {
					return DeviceHealthStatusType.Warning;
                }
                else
                {
					return DeviceHealthStatusType.Error;
                }
            }
        }
	}
}
