/*
 * Drives a label printer over a COM port with XON/XOFF flow control, or only logs jobs in "debug"
 * mode. GetStatus sends "~HQES" and clears NotReady only when the framed reply has the expected
 * line layout; it reads the paper-out flag from a fixed position. Print checks status first and
 * may let the user disable the printer for this instance. It then sends the whole job as one
 * string.
 */
using System;
using System.Text;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class ZebraPrinter : ITicketPrinter
    {
        protected DevManager Owner;

        private readonly SerialPort port;
        private readonly bool debugMode;
        private readonly bool canDisable;

        /// <summary>
        /// Once false, Print returns false at once without contacting the printer.
        /// </summary>
        private bool Enabled = true;

        public ZebraPrinter(DevManager owner, IniValue param)
        {
            Owner = owner;

            string s = param.ValueOf("Port", null);
            if (s == null) throw new ApplicationException("Port parameter not specified");
            // Uppercased, so "debug" matches in any case; anything not starting with COM is
            // rejected.
            s = s.ToUpper();
            if (s.StartsWith("COM"))
            {
                this.port = new SerialPort(s, "Printer Zebra", SerialPort.Handshaking.XonXoff);
                this.port.TextEncoder = Encoding.GetEncoding(850);
            }
            else if (s.ToLower() == "debug")
            {
                this.debugMode = true;
                Trace.Trc("Zebra on debug port (emulation");
            }
            else
                throw new ApplicationException(Trl.T("Invalid port type: it must be a COM port"));
            // CanDisable is matched case-insensitively against YES; any other value leaves it off.
            if (param.ValueOf("CanDisable", "no").ToUpper() == "YES")
                this.canDisable = true;
            Trace.Log("Printer Zebra added on port {0}", s);
        }


        public void Close()
        {
            if (this.port != null)
                this.port.Close();
        }

        public TicketPrinterStatus GetStatus()
        {
            TicketPrinterStatus status = new TicketPrinterStatus();
            if (this.debugMode) return status;
            // Stale input is discarded before the ready wait of up to 20 × 100 ms.
            port.ClearBuffers();
            int numTries = 0;
            while (!this.port.IsReady() && numTries < 20)
            {
                numTries++;
                System.Threading.Thread.Sleep(100);
            }
            if (!port.IsReady())
            {
                status.NotReady = true;
                return status;
            }
            port.Send("~HQES");

            byte b;
            string s;
            // Expects byte 0x02 within 2 s and then text up to 0x03 within 1 s; otherwise the
            // status is Timeout.
            if (!port.WaitFor(out b, 2000, new byte[] { 0x02 }) || !port.Read(out s, 1000, new char[] { '\x03' }))
            {
                status.Timeout = true;
                return status;
            }
            // NotReady is the default and is only cleared when the reply splits into exactly six
            // lines whose fourth and fifth are 45 characters each.
            status.NotReady = true;
            Trace.Trc("Zebra check status return: {0}", s);
            string[] sa = s.Split('\n');

            if (sa.Length == 6 && sa[3].Length == 45 && sa[4].Length == 45)
            {
                status.NotReady = false;

                // Takes characters 30–37 of the fourth line; a "1" in the last of them, index 37,
                // sets PaperOut.
                string ss5 = sa[3].Substring(30, 8);

                if (ss5.Substring(7, 1).Equals("1"))
                {
                    status.PaperOut = true;
                }
            }
            return status;
        }

        private TicketPrinterStatus CheckPrinterStatus(out string statusString)
        {
            // Stays "-OK-" when the status is OK, and is reset to empty before flags are appended.
            statusString = "-OK-";
            TicketPrinterStatus status;
            bool ready = false;
            do
            {
                status = GetStatus();
                if (!status.OK)
                {
                    statusString = "";
                    if (status.NotReady)
                        statusString += "-Not ready-";
                    if (status.Timeout)
                        statusString += "-Not answering-";
                    if (status.PaperOut)
                        statusString += "-Out of paper-";
                    if (status.Pause)
                        statusString += "-Paused-";
                    if (status.HeadUp)
                        statusString += "-Printer head up-";
                    ready = true;
                }
                else if (status.Printing)
                {
                    System.Threading.Thread.Sleep(200);
                }
                else
                    ready = true;
            }
            while (!ready);
            return status;
        }

        /// <summary>
        /// Returns true in debug mode and after sending, and false when disabled or when the status
        /// check fails.
        /// </summary>
        public bool Print(string job)
        {
            if (this.debugMode)
            {
                Trace.Log("Zebra printer debug mode. Printing job: \n{0}", job);
                return true;
            }

            if (this.Enabled)
            {
                string status;
                if (!CheckPrinterStatus(out status).OK)
                {
                    if (Owner == null)
                        Trace.Log("Zebra printer, cannot print ticket:\n{0}", status);
                    else if (this.canDisable)
                    {
                        // Answering no falls through to the return below without an error message;
                        // answering yes disables only this instance.
                        if(this.Owner.MsgQuestion(Trl.T("Label printer, cannot print ticket:\n{0}\nDo you want to disable the printer?", status)))
                        {
                            this.Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                            this.Enabled = false;
                            return false;
                        }
                    }
                    else
                        Owner.MsgError(Trl.T("Label printer, cannot print ticket:\n{0}", status));
                    return false;
                }
                // The job goes out as one string, unlike the TEC driver's line-by-line send, and
                // the result is true once it is sent.
                this.port.Send(job);
                return true;
            }
            return false;
        }

    }
}
