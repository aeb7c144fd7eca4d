/*
 * Declares a cheque reader that returns read cheque data and exposes a printer name.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface IChequeReader
    {
        ChequeData ReadCheque();

        string PrinterName
        { get; }
    }
}
