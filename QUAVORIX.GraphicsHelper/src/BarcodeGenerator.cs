using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QUAVORIX.GraphicsHelper.BarcodeSymbols;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;

namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// Draws a barcode as an image, a linear code BarsWidth pixels a module, with ZXing doing the encoding.
    /// Encode keeps the symbol in EncodedImage so that GenerateLabel can add its human readable
    /// text below it.
    /// </summary>
    public class BarcodeGenerator
    {
        private Color foreColor = Color.Black;
        private Color backColor = Color.White;

        public BarcodeGenerator()
        {
        }

        public BarcodeGenerator(string data, BarcodeTypes type)
        {
            RawData = data;
            BarcodeType = type;
        }

        public BarcodeTypes BarcodeType { get; set; } = BarcodeTypes.CODE128;

        public string RawData { get; set; }

        public int BarsWidth { get; set; } = 1;

        public Image EncodedImage { get; private set; }

        /// <summary>
        /// Height in pixels of the image Encode() makes; 0 gives a QR or PDF417 symbol its own size
        /// and a linear code 50 pixels.
        /// </summary>
        public int BarcodeHeight { get; set; }

        public Image Encode()
        {
            return Encode(BarcodeType, RawData, foreColor, backColor, null);
        }

        /// <summary>
        /// The error correction level (L, M, Q, H) applies to QR codes; M when not given.
        /// </summary>
        public Image Encode(BarcodeTypes barcodeType, string barcodeData, Color fore, Color back, string errorCorrectionLevel)
        {
            BarcodeType = barcodeType;
            RawData = barcodeData;
            foreColor = fore;
            backColor = back;
            var options = new EncodingOptions { PureBarcode = true, Height = BarcodeHeight, Width = BarcodeHeight };
            string content = RawData;
            switch (BarcodeType)
            {
                case BarcodeTypes.QR:
                    content = new QrCodeEncoder(RawData).GetEncodedValue();
                    options.Hints[EncodeHintType.ERROR_CORRECTION] = ErrorCorrectionLevel(errorCorrectionLevel);
                    options.Hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
                    break;
                case BarcodeTypes.PDF417:
                    content = new Pdf417Encoder(RawData).GetEncodedValue();
                    break;
                default:
                    options.Width = 0;
                    options.Height = BarcodeHeight > 0 ? BarcodeHeight : 50;
                    break;
            }
            var matrix = new MultiFormatWriter().encode(content, Format(BarcodeType), options.Width, options.Height, options.Hints);
            EncodedImage = Draw(matrix);
            return EncodedImage;
        }

        /// <summary>
        /// The encoded symbol with its text below it; with replaceEncodedImage the label becomes
        /// the EncodedImage.
        /// </summary>
        public Image GenerateLabel(bool replaceEncodedImage)
        {
            var symbol = EncodedImage;
            if (symbol == null)
                return null;
            using (var font = new Font(FontFamily.GenericMonospace, 8))
            {
                int textHeight = font.Height;
                var label = new Bitmap(symbol.Width, symbol.Height + textHeight);
                using (var g = Graphics.FromImage(label))
                using (var brush = new SolidBrush(foreColor))
                {
                    g.Clear(backColor);
                    g.DrawImage(symbol, 0, 0, symbol.Width, symbol.Height);
                    var format = new StringFormat { Alignment = StringAlignment.Center };
                    g.DrawString(RawData, font, brush, new RectangleF(0, symbol.Height, symbol.Width, textHeight), format);
                }
                if (replaceEncodedImage)
                    EncodedImage = label;
                return label;
            }
        }

        public static string DoQrCodeEncodeBase64(string qrCode, int qrCodeHeight)
        {
            return ToBase64(new BarcodeGenerator(qrCode, BarcodeTypes.QR) { BarcodeHeight = qrCodeHeight }.Encode());
        }

        /// <summary>
        /// The symbology follows the data as the printer guesses it: EAN13, EAN8 or UPCA by length
        /// for digits, else CODE128.
        /// </summary>
        public static string DoBarcodeEncodeBase64(string barcode, int barcodeHeight)
        {
            var barcodeType = BarcodeTypes.CODE128;
            if (barcode.Length > 0 && barcode.Trim().Length == barcode.Length && long.TryParse(barcode, out _))
            {
                if (barcode.Length == 13)
                    barcodeType = BarcodeTypes.EAN13;
                else if (barcode.Length == 8)
                    barcodeType = BarcodeTypes.EAN8;
                else if (barcode.Length == 12)
                    barcodeType = BarcodeTypes.UPCA;
            }
            return ToBase64(new BarcodeGenerator(barcode, barcodeType) { BarcodeHeight = barcodeHeight }.Encode());
        }

        private static string ToBase64(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        private static BarcodeFormat Format(BarcodeTypes barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeTypes.CODE128: return BarcodeFormat.CODE_128;
                case BarcodeTypes.EAN13: return BarcodeFormat.EAN_13;
                case BarcodeTypes.EAN8: return BarcodeFormat.EAN_8;
                case BarcodeTypes.UPCA: return BarcodeFormat.UPC_A;
                case BarcodeTypes.Interleaved2of5: return BarcodeFormat.ITF;
                case BarcodeTypes.QR: return BarcodeFormat.QR_CODE;
                case BarcodeTypes.PDF417: return BarcodeFormat.PDF_417;
                default: return BarcodeFormat.CODE_39;
            }
        }

        private static ErrorCorrectionLevel ErrorCorrectionLevel(string level)
        {
            switch ((level ?? "").Trim().ToUpperInvariant())
            {
                case "L": return ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                case "Q": return ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                case "H": return ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                default: return ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
            }
        }

        private Bitmap Draw(BitMatrix matrix)
        {
            int module = BarcodeType == BarcodeTypes.QR || BarcodeType == BarcodeTypes.PDF417 ? 1 : Math.Max(BarsWidth, 1);
            var bitmap = new Bitmap(matrix.Width * module, Math.Max(matrix.Height, 1));
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    bitmap.SetPixel(x, y, matrix[x / module, Math.Min(y, matrix.Height - 1)] ? foreColor : backColor);
            return bitmap;
        }
    }
}
