/*
 * Keeps the constructor's input string and returns it unchanged from GetEncodedValue; no encoding
 * is applied.
 */
namespace QUAVORIX.GraphicsHelper.BarcodeSymbols
{
    public class Pdf417Encoder : IBarcodeEncoder
    {
        private readonly string pdf417Data;

        public Pdf417Encoder(string input)
        {
            pdf417Data = input;
        }

        public string GetEncodedValue()
        {
            return pdf417Data;
        }

    }
}
