/*
 * Declares a slip printer that prints structured slip data and returns a bool.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    public interface ISlipPrinter
    {
        bool Print(SharedInterfaces.SlipPrinterPrinterData data);
    }
}
