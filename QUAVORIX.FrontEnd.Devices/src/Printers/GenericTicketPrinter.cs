/*
 * Ticket printer built on LinePrinterBase that ends lines with CR LF; Print clears the page
 * buffer, decodes the job and sends it, while GetStatus only checks serial readiness.
 */
using System;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class GenericTicketPrinter : LinePrinterBase, ITicketPrinter
    {
        public GenericTicketPrinter(DevManager owner, IniValue param)
            : base(owner, param, "Generic Ticket Printer")
        {
            lineFeed = new byte[] { 13, 10 };
        }

        public TicketPrinterStatus GetStatus()
        {
            TicketPrinterStatus status = new TicketPrinterStatus();
            if (serialPort != null)
                status.NotReady = !serialPort.IsReady();
            return status;
        }

        public bool Print(string job)
        {
            try
            {
                this.pagesBuffer.Clear();

                Decode(job);
                SendBuffer(true);

                // Read before the finally block re-enables the printer, so a job that leaves
                // Enabled false returns false while the next job starts enabled.
                return this.Enabled;
            }
            catch (Exception ex)
            {
                Trace.Trc("Generic ticket printer, cannot print ticket: {0}", ex);
                return false;
            }
            finally
            {
                this.Enabled = true;
            }

        }

    }
}
