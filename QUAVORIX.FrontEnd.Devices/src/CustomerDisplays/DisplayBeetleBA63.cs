using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// Beetle BA63 customer display on a serial port, driven with ANSI escape sequences: the
    /// screen is cleared once, then each line is written at row 1 or 2, column 1.
    /// </summary>
    public class DisplayBeetleBA63 : IDisplay
    {
        SerialPort port;

        public DisplayBeetleBA63(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Display BA63", SerialPort.Handshaking.None);
            port.Send("\x1B[2J");
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~DisplayBeetleBA63()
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
            port.Send("\x1B[1;1H" + line1.PadRight(20).Substring(0, 20) + "\x1B[2;1H" + line2.PadRight(20).Substring(0, 20));
        }
    }
}
