/*
 * Drives a cash drawer through direct port I/O on port 0: Open rewrites bits 6 and 7 of the byte
 * read there, and IsOpen reports open when either of those bits reads back set.
 */
using System;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Win32Api;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    public class DrawerBeetle : IDrawer
    {
        public DrawerBeetle(IniValue param)
        {
            // "Drawers" defaults to 1; a non-numeric value makes Int32.Parse throw, so
            // construction fails.
            this.numDrawers = Int32.Parse(param.ValueOf("Drawers", "1"));
            Win32.PortInp(0);
            Trace.Log("Beetle drawer created with {0} drawers ", this.numDrawers);

        }

        public void Close()
        {
        }

        private readonly int numDrawers;

        public int NumDrawers
        {
            get
            {
                return numDrawers;
            }
        }


        public bool IsOpen()
        {
            return (Win32.PortInp(0) & 0xC0) > 0;

        }

        public void Open(int drawerNum)
        {
            Trace.Log("Beetle drawer {0} opened", drawerNum);
            byte b = Win32.PortInp(0);
            // Read-modify-write: 0x2F keeps bits 0–3 and 5 and clears bits 4, 6 and 7, so a read
            // of 0xFF becomes 0x2F and then 0xAF for drawer 1; any number other than 1 selects bit
            // 6.
            b &= 0x2F;
            if (drawerNum == 1)
                b |= 0x80; // bit 7
            else
                b |= 0x40; // bit 6

            Win32.PortOutp(0, b);
        }


    }
}
