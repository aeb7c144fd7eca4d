/*
 * Declares a Swedish fiscal unit that writes transaction data and requests merchant and unit
 * codes, both taking the same data type and returning bool.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

    public interface ISwedishFiscalUnit
    {
        bool WriteTransaction(SwedishFiscalUnitTransactionData data);

        bool GetMerchantAndUnitCode(SwedishFiscalUnitTransactionData data);

        void Close();
    }
}
