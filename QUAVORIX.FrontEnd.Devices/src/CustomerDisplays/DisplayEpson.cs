using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// Epson customer display (ESC/POS) on a serial port: initialised with ESC @, each line
    /// written at its row with US $ (move cursor).
    /// </summary>
    public class DisplayEpson : IDisplay
    {
        SerialPort port;

        public DisplayEpson(IniValue param) : this(param, "Display Epson")
        {
        }

        protected DisplayEpson(IniValue param, string deviceName)
        {
            port = new SerialPort(param.ValueOf("Port", null), deviceName, SerialPort.Handshaking.None);
            port.SendBytes(0x1B, 0x40);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~DisplayEpson()
        {
            Close();
        }

        public void Close()
        {
            port?.Close();
            port = null;
        }

        public void Display(string line1, string line2)
        {
            port.Send("\x1F\x24\x01\x01" + line1.PadRight(20).Substring(0, 20) + "\x1F\x24\x01\x02" + line2.PadRight(20).Substring(0, 20));
        }
    }
}
