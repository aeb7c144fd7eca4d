namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    /// <summary>
    /// Contract for a ticket printer that can report its status.
    /// </summary>
    public interface ITicketPrinter
    {
        void Close();

        /// <summary>
        /// Print
        /// </summary>
        bool Print(string job);

        /// <summary>
        /// Returns some information about the printer status.
        /// </summary>
        TicketPrinterStatus GetStatus();
    }
}
