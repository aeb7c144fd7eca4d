// Stands in for a scale: a device plug-in of the till (SCALE Type=DeviceStandIns.dll Weight=0.456)
// holding a weight in kg. While enabled it reports that weight once it is above the tare, as a
// stable weighing; the weight can be changed while the till runs (Weight property).
using System.Globalization;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace DeviceStandIns
{
    public class ScaleStandIn : IScale
    {
        private readonly Timer timer;
        private bool enabled;
        private decimal tare = decimal.MaxValue;

        /// <summary>The weight on the last stand-in scale created, in kg.</summary>
        public static decimal Weight { get; set; }

        public event ScaleEvent ScaleEvent;

        public ScaleStandIn(DevManager owner, IniValue param)
        {
            Weight = decimal.Parse(param.ValueOf("Weight", "0"), CultureInfo.InvariantCulture);
            timer = new Timer(Poll, null, 100, 100);
            Trace.Log("Scale stand-in created with {0} kg", Weight);
        }

        public decimal Tare
        {
            set { tare = value; }
        }

        public decimal KgPrice { get; set; }

        public WeightInfo Enable(string articleDescription)
        {
            enabled = true;
            return null;
        }

        public void Disable()
        {
            enabled = false;
            tare = decimal.MaxValue;
        }

        public void ResetTare()
        {
        }

        public void Close()
        {
            timer.Dispose();
        }

        /// <summary>
        /// One weighing per Enable, as soon as the weight is above the tare.
        /// </summary>
        private void Poll(object state)
        {
            decimal weight = Weight;
            if (enabled && weight - tare > 0.001M)
            {
                enabled = false;
                ScaleEvent?.Invoke(new WeightInfo(tare, KgPrice, weight, decimal.MinValue));
            }
        }
    }
}
