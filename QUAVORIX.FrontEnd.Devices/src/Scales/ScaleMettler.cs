using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Scales
{
    /// <summary>
    /// Mettler Toledo scale speaking SICS on a serial port: "SI" asks for the weight at once and
    /// the answer "S S   1.234 kg" is stable, "S D ..." still moving.
    /// </summary>
    public class ScaleMettler : WeightPollingScale
    {
        private SerialPort port;

        public ScaleMettler(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Scale Mettler", SerialPort.Handshaking.None);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
            StartPolling(port.DeviceName);
        }

        protected override bool ReadWeight(out decimal weight, out bool stable)
        {
            weight = 0;
            stable = false;
            port.Send("SI\r\n");
            if (!port.Read(out string answer, 500, '\n'))
            {
                return false;
            }
            string[] fields = answer.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 4 || fields[0] != "S" || !decimal.TryParse(fields[2], NumberStyles.Number, NumberFormatInfo.InvariantInfo, out weight))
            {
                return fields.Length > 0 && fields[0] == "S";
            }
            if (fields[3] == "g")
            {
                weight /= 1000;
            }
            stable = fields[1] == "S";
            return true;
        }

        protected override void CloseDevice()
        {
            port?.Close();
            port = null;
        }
    }
}
