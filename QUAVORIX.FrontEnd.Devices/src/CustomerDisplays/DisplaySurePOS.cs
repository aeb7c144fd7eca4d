/*
 * Drives a two-line customer display and the cash drawers wired to it, all over one serial port.
 * The constructor reads the "Port", "Drawers" and "CodePage" settings. When the codepage is in the
 * map, it sends a selection sequence, and Display later encodes text with that codepage; otherwise
 * Display sends plain strings. IsOpen and Open share the same port as Display.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using Interfaces = QUAVORIX.FrontEnd.Devices.Interfaces;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{ //allow cash drawers to be connected as virtual devices
	public class DisplaySurePOS : IDisplay, Interfaces.IDrawer
    {
        /// <summary>
        /// Maps a codepage number to the byte sent after the 00 01 02 prefix. Only these codepages
        /// switch the device table and the text encoding.
        /// </summary>
        Dictionary<int, byte> _codePageMap = new Dictionary<int, byte>()
        {
            {437, 0x00 },
            {858, 0x02 },
            {852, 0x03 },
            {855, 0x04 },
            {857, 0x05 },
            {862, 0x06 },
            {863, 0x07 },
            {864, 0x08 },
            {865, 0x09 },
            {869, 0x0b }
        };
        private SerialPort port;
        /// <summary>
        /// Taken from the "Drawers" setting (default 0) and only reported through NumDrawers; Open
        /// does not check drawer numbers against it.
        /// </summary>
        private readonly int numDrawers;
        private readonly int _codepage;
           
        public DisplaySurePOS(IniValue param)
        {
			port = new SerialPort(param.ValueOf("Port", null), "Display SurePOS", SerialPort.Handshaking.None);
			numDrawers = Convert.ToInt32(param.ValueOf("Drawers", "0"));
            // The default 0 is not in the map, so no codepage sequence is sent and Display sends
            // plain strings.
            _codepage = Convert.ToInt32(param.ValueOf("CodePage", "0"));
			Trace.Log("{0} created on {1} with {2} drawers", port.DeviceName, port.PortParameters, numDrawers);

            SetCodepage(_codepage);
		}

        ~DisplaySurePOS()
        {
            Close();
        }

        public void Close()
        {
            if (port != null) 
                port.Close();

            port = null;
        }
        
        private void SetCodepage(int codepage)
        {
            // An unmapped codepage sends nothing. Example: 852 sends 00 01 02 03.
            if (!_codePageMap.ContainsKey(codepage))
                return;

            port.Send(0x00);
            port.Send(0x01);
            port.Send(0x02);

            port.Send(_codePageMap[codepage]);
        }

	    public void Display(string line1, string line2)
        {

            // Pads or cuts the text to 20 characters. Example: with 858, the text is sent as the
            // bytes from Encoding.GetEncoding(858), not through the port's string encoder.
            void Sendstring(string str)
            {
                string toSend = str.PadRight(20).Substring(0, 20);
                if (_codePageMap.ContainsKey(_codepage))
                {
                    byte[] bytes2France = System.Text.Encoding.GetEncoding(_codepage).GetBytes(toSend);
                    port.Send(bytes2France);
                    return;
                }
                port.Send(toSend);
            }

            // After Close, Display silently does nothing, whereas IsOpen and Open would throw on
            // the null port.
            if (port != null)
            {
                port.Send(0x14); // clear screen
                port.Send(0x11); // clear screen
                port.Send(0x10); // Select LCD
                port.Send(0x00); // First line
                Sendstring(line1);
                port.Send(0x10); // Select LCD
                port.Send(0x14); // Second line
                Sendstring(line2);
            }

		}

		public int NumDrawers
		{
			get { return numDrawers; }
		}

		public bool IsOpen()
		{
			byte status;

			bool isOpen = false;

			// Sends 0x06 and waits for one status byte with a timeout argument of 100. The result
			// is true only if a byte arrives with a bit of 0x60 set; no reply counts as closed.
			port.Send(0x06);

			if (port.Read(out status, 100))
			{
				if ((status & 0x60)!=0) isOpen=true;		
			}

			return isOpen;

		}


		public void Open(int drawerNum)
		{

			// in case there are more drawers in a SurePOS, additional connectors are used
			if (drawerNum == 0)
				port.Send(0x07);
			else
			{
				port.Send(0x1b);
				port.Send(0x07);
			}

        }
    }
}
