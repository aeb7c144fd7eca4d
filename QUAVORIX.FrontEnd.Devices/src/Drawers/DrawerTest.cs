/*
 * Simulates a cash drawer for testing: Open only records the time, and IsOpen reports open while
 * an optional serial port's CTS line is high or, when OpenTimeout is positive, for that many
 * seconds after the last Open.
 */
using System;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;

namespace QUAVORIX.FrontEnd.Devices.Drawers
{
    public class DrawerTest : IDrawer
    {
        public DrawerTest(IniValue param)
        {
            string s = param.ValueOf("Port", null);
            // Drawers defaults to 0, and OpenTimeout defaults to 0 seconds, which turns the timed
            // open off.
            this.numDrawers = Int32.Parse(param.ValueOf("Drawers", "0"));
            this.openTimeout = Int32.Parse(param.ValueOf("OpenTimeout", "0"));
            if (s != null)
            {
                this.port = new SerialPort(s, "DrawerTest", SerialPort.Handshaking.None);
                Trace.Log("Test drawer created on port {0} with {1} drawers ", s, this.numDrawers);
            }
            else 
                Trace.Log("Test drawer created with {0} drawers ", this.numDrawers);

        }

        public void Close()
        {
            if (this.port != null)
                this.port.Close();
        }

        private readonly SerialPort port;
        private readonly int numDrawers;

        public int NumDrawers
        {
            get
            {
                return numDrawers;
            }
        }

        private readonly int openTimeout;
        /// <summary>
        /// Stays DateTime.MinValue until the first Open, so the timed case is false before then.
        /// </summary>
        private DateTime openTime;
        public bool IsOpen()
        {
            bool isOpen = false;
            if (this.port != null && this.port.CTS)
                isOpen = true;
            if (this.openTimeout > 0)
            {
                // Example: with OpenTimeout 5, IsOpen 3 s after Open returns true, and 6 s after
                // it returns false unless CTS is high.
                if ((DateTime.Now - this.openTime).TotalSeconds < this.openTimeout)
                    isOpen = true;
            }
            return isOpen;
        }

        public void Open(int drawerNum)
        {
            Trace.Log("Test drawer {0} opened", drawerNum);
            this.openTime = DateTime.Now;
        }


    }
}
