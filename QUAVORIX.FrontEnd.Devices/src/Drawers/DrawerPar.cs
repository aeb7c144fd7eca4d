using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    /// <summary>
    /// PAR cash drawer on a serial port: BEL (0x07) fires the drawer, CTS reports it open.
    /// </summary>
    public class DrawerPar : IDrawer
    {
        private SerialPort port;
        private readonly int numDrawers;

        public DrawerPar(IniValue param) : this(param, "Drawer Par")
        {
        }

        protected DrawerPar(IniValue param, string deviceName)
        {
            port = new SerialPort(param.ValueOf("Port", null), deviceName, SerialPort.Handshaking.None);
            numDrawers = Convert.ToInt32(param.ValueOf("Drawers", "1"));
            Trace.Log("{0} created on {1} with {2} drawers", port.DeviceName, port.PortParameters, numDrawers);
        }

        public int NumDrawers
        {
            get { return numDrawers; }
        }

        public bool IsOpen()
        {
            return port != null && port.CTS;
        }

        public void Open(int drawerNum)
        {
            Trace.Log("{0} {1} opened", port.DeviceName, drawerNum);
            port.Send(0x07);
        }

        public void Close()
        {
            port?.Close();
            port = null;
        }
    }
}
