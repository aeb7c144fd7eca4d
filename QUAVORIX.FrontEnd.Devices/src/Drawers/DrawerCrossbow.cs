/*
 * Drives a cash drawer through port I/O on ports 0 and 1. IsOpen and Open both begin with the same
 * five writes. IsOpen then reads bit 4 of port 1. Open instead pulses port 1 with a
 * drawer-dependent value for 200 ms and then applies the same bit 6/7 rewrite of port 0 as the
 * Beetle driver.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using System.Threading;
using QUAVORIX.Win32Api;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    public class DrawerCrossbow : IDrawer
    {
        private readonly int numDrawers;

        public DrawerCrossbow(IniValue param)
        {
            this.numDrawers = Int32.Parse(param.ValueOf("Drawers", "1"));
            // Model is matched case-insensitively against Models, whose only member is H8000; any
            // other text makes Enum.Parse throw.
            this.model = (Models)Enum.Parse(typeof(Models), param.ValueOf("Model", "H8000"), true);
            // Runs the port sequence once at construction; the result is only logged.
            this.IsOpen();
            Trace.Log("Crossbow drawer model {0} created with {1} drawers ", this.model, this.numDrawers);
        }

        public void Close()
        {
        }

        public int NumDrawers
        {
            get
            {
                return this.numDrawers;
            }
        }

        enum Models
        {
            H8000
        }

        private readonly Models model;

        public bool IsOpen()
        {
            Win32.PortOutp(0, 0x87);
            Win32.PortOutp(0, 0x87);
            Win32.PortOutp(0, 7);
            Win32.PortOutp(1, 7);
            Win32.PortOutp(0, 0xF1);
            bool isOpened = (Win32.PortInp(1) & 0x10) > 0;
            Trace.Log("Crossbow drawer opened={0}", isOpened);
            return isOpened;
        }

        public void Open(int drawerNum)
        {
            Trace.Log("Crossbow drawer {0} opened", drawerNum);
            Win32.PortOutp(0, 0x87);
            Win32.PortOutp(0, 0x87);
            Win32.PortOutp(0, 7);
            Win32.PortOutp(1, 7);
            Win32.PortOutp(0, 0xF1);
            // Drawer 1 writes 2 and drawer 2 writes 3; port 1 is reset to 0 after the 200 ms wait,
            // which blocks the caller.
            Win32.PortOutp(1, (byte)(0x01 + drawerNum));
            Thread.Sleep(200);
            Win32.PortOutp(1, 0);
            byte b = Win32.PortInp(0);
            b &= 0x2F;
            if (drawerNum == 1)
                b |= 0x80; // bit 7
            else
                b |= 0x40; // bit 6
            Win32.PortOutp(0, b);
        }


    }
}
