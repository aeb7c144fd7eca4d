// Stand-in for DevExpress.XtraPrinting.BarCode: bar code symbologies; the QR code is encoded by the QRCoder package and drawn with System.Drawing.
using System.Drawing;

namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeCompactionMode { AlphaNumeric, Numeric, Byte }
    public enum QRCodeErrorCorrectionLevel { L, M, Q, H }

    /// <summary>Turns a text into the picture of a bar code.</summary>
    public abstract class BarCodeGeneratorBase
    {
        public abstract Image CreateImage(string text);
    }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;

        /// <summary>Draws the QR code of the text, four pixels a module, with its quiet zone.</summary>
        public override Image CreateImage(string text)
        {
            var level = (QRCoder.QRCodeGenerator.ECCLevel)(int)ErrorCorrectionLevel;
            using (var gen = new QRCoder.QRCodeGenerator())
            using (QRCoder.QRCodeData data = gen.CreateQrCode(text ?? "", level, CompactionMode == QRCodeCompactionMode.Byte))
            {
                const int px = 4;
                int n = data.ModuleMatrix.Count;
                var bmp = new Bitmap(n * px, n * px);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < n; y++)
                        for (int x = 0; x < n; x++)
                            if (data.ModuleMatrix[y][x]) g.FillRectangle(Brushes.Black, x * px, y * px, px, px);
                }
                return bmp;
            }
        }
    }
}
