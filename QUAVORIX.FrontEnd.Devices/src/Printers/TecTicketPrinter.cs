/*
 * Drives a label printer over a COM port, or only logs jobs in "debug" mode. GetStatus waits for
 * the port, sends a status request and parses a numeric code and a remaining-ticket count from the
 * framed reply. CheckPrinterStatus repeats GetStatus while the printer reports printing and builds
 * a message from the flags. Print checks status, sends the job line by line and then polls until
 * printing ends.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using System.Text;
using System.Threading;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class TecTicketPrinter : ITicketPrinter
    {
        private readonly DevManager Owner;
        private readonly SerialPort port;
        private readonly bool debugMode;

        public TecTicketPrinter(DevManager DM, IniValue param)
        {
            this.Owner = DM;
            string s = param.ValueOf("Port", null);
            // Port is required; it is uppercased, so "com1" and "Debug" both match.
            if (s == null) throw new ApplicationException("Port parameter not specified");
            s = s.ToUpper();
            if (s.StartsWith("COM"))
            {
                this.port = new SerialPort(s, "Printer TEC", SerialPort.Handshaking.Hardware);
                // Text is encoded with code page 850.
                this.port.TextEncoder = Encoding.GetEncoding(850);
            }
            else if (s.ToLower() == "debug")
            {
                // Debug mode has no port; GetStatus and Print return before using it.
                this.debugMode = true;
                Trace.Trc("Tec on debug port (emulation");
            }
            else
                throw new ApplicationException(Trl.T("Invalid port type: it must be a COM port"));
            Trace.Log("Printer TEC added on port {0}", s);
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
            int numTries = 0;
            // Waits up to 20 × 100 ms, about 2 s, for the port to become ready.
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
            port.ClearBuffers();
            port.Send("{WS|}");
            byte b;
            string s;
            // The reply must bring byte 1 within 5 s, byte 2 within 1 s, and then text up to 0x03
            // within 5 s; missing any of these reports Timeout.
            if (!port.WaitFor(out b, 5000, new byte[] { 1 }) || !port.WaitFor(out b, 1000, new byte[] { 2 })
                || !port.Read(out s, 5000, new char[] { '\x03' }))
            {
                status.Timeout = true;
                return status;
            }
            // Three further bytes are read with 100 ms each and discarded.
            port.Read(out b, 100);
            port.Read(out b, 100);
            port.Read(out b, 100);
            int statusNum;
            // The first two characters are the status code and characters 3–6 are the ticket
            // count; unparsable text leaves 0. Example: a reply starting "02" with "0150" at index
            // 3 sets Printing and RemaningTickets 150.
            Int32.TryParse(s.Substring(0, 2), out statusNum);
            Int32.TryParse(s.Substring(3, 4), out status.RemaningTickets);
            Trace.Trc("TEC status: '{0}'", s);
            try
            {
                switch (statusNum)
                {
                    case 0: break;
                    case 1: status.HeadUp = true; break;
                    case 2: status.Printing = true; break;
                    case 4: status.Pause = true; break;
                    case 5: break;
                    case 40: break; // 40 - Printing Speed Set
                    case 41: break; // 41 - Printing Density Set
                    case 11:
                    case 13:
                    case 14: status.PaperOut = true; break;
                    case 15: status.HeadUp = true; break;
                    // Codes 0, 5, 40 and 41 set no flag; any code not listed sets NotReady.
                    default: status.NotReady = true; break;
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                status.Timeout = true;
            }
            return status;
        }

        private TicketPrinterStatus CheckPrinterStatus(out string statusString)
        {
            statusString = "";
            TicketPrinterStatus status;
            bool ready = false;
            // Loops only while the status is OK with Printing set, asking again every 200 ms; a
            // non-OK status appends one text per set flag and stops.
            do
            {
                status = GetStatus();
                if (!status.OK)
                {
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

        public bool Print(string job)
        {
            if (this.debugMode)
            {
                Trace.Log("Tec printer debug mode. Printing job: \n{0}", job);
                return true;
            }

            string status;
            if (!CheckPrinterStatus(out status).OK)
            {
                if (this.Owner == null)
                    Trace.Log("TEC printer, cannot print ticket:\n{0}", status);
                else
                    this.Owner.MsgError(Trl.T("Label printer, cannot print ticket:\n{0}", status));
                return false;
            }
            // Example: "A<BR> B\n\nC" is sent as three separate strings "A", "B" and "C"; blank
            // lines are skipped.
            string[] sa = job.Replace("<BR>", "\n").Split('\n');
            foreach (string l in sa)
            {
                string s = l.Trim();
                if (s == "") continue;
                port.Send(s);
            }
            // Polls up to 50 times at 100 ms, plus each GetStatus call's own waits, for printing
            // to end; the result is true even if it has not ended.
            for (int i = 0; i < 50; i++)
            {
                if (!GetStatus().Printing) break;
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
