using System.Drawing;
using QUAVORIX.GraphicsHelper;
using ZXing;
using Xunit;

namespace QUAVORIX.Tests
{
    public class BarcodeTests
    {
        [Theory]
        [InlineData(BarcodeTypes.EAN13, "5901234123457", BarcodeFormat.EAN_13)]
        [InlineData(BarcodeTypes.QR, "SHOP1;TILL2;https://127.0.0.1/", BarcodeFormat.QR_CODE)]
        public void EncodedSymbolReadsBackAsItsData(BarcodeTypes type, string data, BarcodeFormat format)
        {
            var generator = new BarcodeGenerator(data, type) { BarsWidth = 3, BarcodeHeight = type == BarcodeTypes.QR ? 200 : 60 };
            generator.Encode();
            var label = generator.GenerateLabel(true);

            Assert.Same(label, generator.EncodedImage);
            var result = new BarcodeReader { Options = { TryHarder = true } }.Decode((Bitmap)label);
            Assert.NotNull(result);
            Assert.Equal(format, result.BarcodeFormat);
            Assert.Equal(data, result.Text);
        }
    }
}
