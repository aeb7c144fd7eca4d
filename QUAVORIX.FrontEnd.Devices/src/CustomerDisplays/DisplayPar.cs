using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
    /// <summary>
    /// PAR customer display on a serial port: the command set of DisplayParEverserv, with the
    /// display's own character table.
    /// </summary>
    public class DisplayPar : IDisplay
    {
        SerialPort port;

        public DisplayPar(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Display Par", SerialPort.Handshaking.None);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~DisplayPar()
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
            port.Send(string.Format("\x1BP\x01\x01\x1B_\x00{0}{1}", line1.PadRight(20).Substring(0, 20), line2.PadRight(20).Substring(0, 20)));
        }
    }
}
