/*
 * Drives a two-line, 20-column customer display over a serial port. The constructor opens the port
 * named by the "Port" setting and reads the "Codepage" setting (default 437). It maps that setting
 * to a one-byte command and, for any value but 437, sends that command in a five-byte frame.
 * Display then writes both lines in one send. Close releases the port, and the finalizer also runs
 * it; after Close, port is null and Display would throw.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using Interfaces =  QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.CustomerDisplays
{
	public class DisplayParEverserv : IDisplay {

 		SerialPort port;

        public DisplayParEverserv(IniValue param)
        {

            port = new SerialPort(param.ValueOf("Port", null), "Display Par Everserv", SerialPort.Handshaking.None);

            // Convert.ToInt32 throws on a non-numeric setting, so a bad value stops construction
            // before anything is sent.
            var codepage = Convert.ToInt32(param.ValueOf("Codepage", "437"));
            byte cmd = 0x30;

            switch (codepage)
            {
                // Example: 1252 selects 0x45, so the port gets 02 05 53 45 03 and later text is
                // encoded as Windows-1252.
                case 860:  cmd = 0x3d; break;
                case 852:  cmd = 0x3f; break;
                case 863:  cmd = 0x41; break;
                case 865:  cmd = 0x42; break;
                case 866:  cmd = 0x43; break;
                case 1251: cmd = 0x44; break;
                case 1252: cmd = 0x45; break;
                case 1257: cmd = 0x47; break;
                case 1253: cmd = 0x48; break;
                case 1250: cmd = 0x49; break;
            };

            // Codepage 437 sends no command and keeps the port's encoder. Any other listed value also
            // switches the encoder, so the text bytes match the display table. Unlisted codepages
            // send 0x30 and keep the port's encoder.
            if (codepage != 437)
            {
                //Set Codepage Command
                port.SendBytes(new byte[] { 0x02, 0x05, 0x53, cmd, 0x03 });

                //Configure target codepage on Windows
                if (cmd != 0x30)
                    port.TextEncoder = System.Text.Encoding.GetEncoding(codepage);
            }

            Trace.Log("{0} created on {1} with codepage {2}",new object[] { port.DeviceName, port.PortParameters, codepage });

        }

        ~DisplayParEverserv()
        {
            // Close can run twice, explicitly and here; the null check in Close makes the second
            // call do nothing.
            Close();
        }

     	public void Close()
        {

            if (port != null)
            {
                port.Close();
            }

            port = null;

        }

        public void Display(string line1, string line2)
        {
            // Each line is padded with spaces to 20 and then cut to 20. For example, "Total" gains
            // 15 spaces, and a 25-character line loses its last 5. A null line throws.
            port.Send(string.Format("\x1BP\x01\x01\x1B_\x00{0}{1}", line1.PadRight(20).Substring(0, 20), line2.PadRight(20).Substring(0, 20)));
        }


    }
}
