using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    /// <summary>
    /// Drawers of a SurePOS unit on its serial port, as DisplaySurePOS drives them: BEL opens
    /// drawer 0, ESC BEL the other connector, ACK asks the state (bits 0x60: open).
    /// </summary>
    public class DrawerSurePOS : IDrawer
    {
        private SerialPort port;
        private readonly int numDrawers;

        public DrawerSurePOS(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Drawer SurePOS", SerialPort.Handshaking.None);
            numDrawers = Convert.ToInt32(param.ValueOf("Drawers", "1"));
            Trace.Log("{0} created on {1} with {2} drawers", port.DeviceName, port.PortParameters, numDrawers);
        }

        public int NumDrawers
        {
            get { return numDrawers; }
        }

        public bool IsOpen()
        {
            port.Send(0x06);
            return port.Read(out byte status, 100) && (status & 0x60) != 0;
        }

        public void Open(int drawerNum)
        {
            if (drawerNum == 0)
                port.Send(0x07);
            else
                port.SendBytes(0x1b, 0x07);
        }

        public void Close()
        {
            port?.Close();
            port = null;
        }
    }
}
