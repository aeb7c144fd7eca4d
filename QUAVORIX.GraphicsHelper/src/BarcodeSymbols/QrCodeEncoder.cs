/*
 * Stores the string passed to the constructor and hands it back unchanged whenever GetEncodedValue
 * is called.
 */
namespace QUAVORIX.GraphicsHelper.BarcodeSymbols
{
    public class QrCodeEncoder : IBarcodeEncoder
    {
        private readonly string qrCodeData;

        public QrCodeEncoder(string input)
        {
            qrCodeData = input;
        }

        public string GetEncodedValue()
        {
            return qrCodeData;
        }
    }
}
