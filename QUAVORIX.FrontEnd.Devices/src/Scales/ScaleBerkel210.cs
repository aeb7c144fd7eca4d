using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    /// <summary>
    /// Berkel scale on a serial port, asked with "W": it answers STX, the weight in kg ("01.234")
    /// and CR while stable, or "?" and a status byte while moving or in error.
    /// </summary>
    public class ScaleBerkel210 : WeightPollingScale
    {
        private SerialPort port;

        public ScaleBerkel210(IniValue param) : this(param, "Scale Berkel 210")
        {
        }

        protected ScaleBerkel210(IniValue param, string deviceName)
        {
            port = new SerialPort(param.ValueOf("Port", null), deviceName, SerialPort.Handshaking.None);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
            StartPolling(port.DeviceName);
        }

        protected override bool ReadWeight(out decimal weight, out bool stable)
        {
            weight = 0;
            stable = false;
            port.Send("W");
            if (!port.Read(out string answer, 500, '\r'))
            {
                return false;
            }
            answer = answer.Trim('\x02', '\r', '\n', ' ');
            if (answer.StartsWith("?"))
            {
                return true;
            }
            stable = decimal.TryParse(answer, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out weight);
            return true;
        }

        protected override void CloseDevice()
        {
            port?.Close();
            port = null;
        }
    }
}
