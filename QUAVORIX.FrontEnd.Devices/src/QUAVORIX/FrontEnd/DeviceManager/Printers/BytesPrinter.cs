/*
 * Renders pseudo-HTML print markup into page images in memory and returns each page as BMP-encoded
 * bytes instead of sending it to a device. Print stores the markup and calls PrintSinglePage
 * repeatedly. Each call draws a fresh white bitmap through a new GDIPrinter while Decode consumes
 * markup for that page. Most PrinterBase overrides forward to the current GDIPrinter, so they work
 * only while a page is being decoded. Margins, fonts, characters per line and background carry
 * from page to page and are dropped once the whole buffer is consumed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.DeviceManager.Printers
{
    public class BytesPrinter : PrinterBase
    {
        private const double mmPerInch = 25.4;

        /// <summary>
        /// GDIPrinter for the page being drawn; it is rebuilt for every page and is null before the
        /// first page and after the buffer is finished.
        /// </summary>
        private GDIPrinter printer;

        private int _pageWidth;
        private int _pageHeight;
        /// <summary>
        /// Markup being printed and the index of the next unread character, shared by Print,
        /// PrintSinglePage and Decode.
        /// </summary>
        private string _dataBuffer;
        private int _bufferPosition;
        /// <summary>
        /// Background bitmap that PageSetup loaded from a file; this class owns it and disposes it
        /// when it is replaced or when printing finishes.
        /// </summary>
        private Bitmap _fileBackground;
        /// <summary>
        /// Serialises Print calls, because all pages share the buffer, position and printer fields.
        /// </summary>
        protected readonly object _lock;
        /// <summary>
        /// Page width and height are taken directly as pixel sizes.
        /// </summary>
        public BytesPrinter(int pageWidth, int pageHeight) : base(new DevManager())
        {
            _pageWidth = pageWidth;
            _pageHeight = pageHeight;
            _lock = new object();
        }

        public BytesPrinter() : base(new DevManager())
        {
            // Defaults to A4 at 300 dpi. The millimetres are rounded first, 210 and 297, then 210
            // / 25.4 * 300 ≈ 2480.3 → 2480 and 297 / 25.4 * 300 ≈ 3507.9 → 3508 pixels.
            var dpi = 300;
            _pageWidth = (int)Math.Round(Math.Round(GetPaperWidthInMillimeters(IsoASize.A4)) / mmPerInch * dpi, 0);
            _pageHeight = (int)Math.Round(Math.Round(GetPaperHeightInMillimeters(IsoASize.A4)) / mmPerInch * dpi, 0);
            _lock = new object();
        }

        public BytesPrinter(IsoASize size, int DPI) : base(new DevManager())
        {
            // Same conversion as the default constructor, for any ISO A size and resolution.
            _pageWidth = (int)Math.Round(Math.Round(GetPaperWidthInMillimeters(size)) / mmPerInch * DPI, 0);
            _pageHeight = (int)Math.Round(Math.Round(GetPaperHeightInMillimeters(size)) / mmPerInch * DPI, 0);
            _lock = new object();
        }
        
        public List<byte[]> Print(string pseudoHTML)
        {
            lock (_lock)
            {
                try
                {
                    var pages = new List<byte[]>();
                    _dataBuffer = pseudoHTML;
                    _bufferPosition = 0;
                    // Do-while means an empty string still yields one blank page; the loop relies
                    // on Decode moving _bufferPosition forward.
                    do
                    {
                        pages.Add(PrintSinglePage());
                    } while (_bufferPosition < _dataBuffer.Length);
                    return pages;
                }
                catch (Exception x)
                {
                    // On any failure the error is shown and null is returned, so pages already
                    // rendered are discarded.
                    Owner.MsgError(Trl.T("Cannot print on Bytes printer:\n{0}", x.Message), null);
                    Trace.LogException(x, false);
                }
                return null;
            }
        }

        /// <summary>
        /// Calculate paper width depending on the <see cref="IsoASize"/>.
        /// </summary>
        /// <param name="size">ISO A Size e.g A1 - A9</param>
        /// <returns>Paper width in millimeters.</returns>
        private double GetPaperWidthInMillimeters(IsoASize size)
        {
            // Only the second character of the enum name is parsed, so A4 gives 4.
            var aSizeSeries = int.Parse(size.ToString()[1].ToString());

            // ISO 216 series: A0 is 1 m² with sides in ratio √2, and each step halves it. Even n:
            // 1000/2^(1/4) ≈ 840.9, so A4 is 840.9 / 2^2 ≈ 210.2 mm. Odd n: A5 is 1189.2 / 2^3 ≈
            // 148.7 mm.
            if (aSizeSeries % 2 == 0)
            {
                return 1.0 / Math.Pow(2, aSizeSeries / 2.0) * (1000.0 / Math.Pow(2, 1.0 / 4.0));
            }

            return 1.0 / Math.Pow(2, (aSizeSeries + 1.0) / 2.0) * (1000.0 * Math.Pow(2, 1.0 / 4.0));

        }

        /// <summary>
        /// Calculate paper height depending on the <see cref="IsoASize"/>.
        /// </summary>
        /// <param name="size">ISO A Size e.g A1 - A9</param>
        /// <returns>Paper height in millimeters.</returns>
        private double GetPaperHeightInMillimeters(IsoASize size)
        {
            var aSizeSeries = int.Parse(size.ToString()[1].ToString());
            // Even n: A4 is 1189.2 / 2^2 ≈ 297.3 mm. Odd n: A5 is 840.9 / 2^2 ≈ 210.2 mm.
            if (aSizeSeries % 2 == 0)
            {
                return 1.0 / Math.Pow(2, aSizeSeries / 2.0) * (1000.0 * Math.Pow(2, 1.0 / 4.0));
            }

            return 1.0 / Math.Pow(2, (aSizeSeries - 1.0) / 2.0) * (1000.0 / Math.Pow(2, 1.0 / 4.0));

        }

        private byte[] PrintSinglePage()
        {
            // Each page gets its own bitmap of the configured pixel size, disposed after it is
            // encoded.
            using(var bitmap = new Bitmap(_pageWidth, _pageHeight)) { 
                using(Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);

                    if (printer == null)
                    {
                        // First page of a Print call starts from default margins and fonts.
                        printer = new GDIPrinter(g, 0, 0, 0, null, null, true);
                    }
                    else
                    {
                        // Later pages build a GDIPrinter over the new Graphics but keep the
                        // settings PageSetup gave the previous page.
                        var lastPrinter = printer;  //save last printer object

                        printer = new GDIPrinter(g, lastPrinter.RightMargin, lastPrinter.LeftMargin, 0, lastPrinter.FontAName, lastPrinter.FontBName, true);
                        printer.BackgroundImage = lastPrinter.BackgroundImage;
                        printer.CharsPerLine = lastPrinter.CharsPerLine;

                    }
                    // Decode draws markup onto this page and advances _bufferPosition through the
                    // ref argument.
                    Decode(_dataBuffer, ref _bufferPosition);

                    // Buffer exhausted: the printer is cleared so the next Print starts from
                    // defaults, and the file background is released.
                    if (_bufferPosition >= _dataBuffer.Length)
                    {
                        printer = null;
                        if (_fileBackground != null)
                        {
                            _fileBackground.Dispose();
                            _fileBackground = null;
                        }
                    }

                    g.Save();

                    using (var strm = new MemoryStream())
                    {
                        // The whole page is returned as BMP file bytes.
                        bitmap.Save(strm, ImageFormat.Bmp);
                        return strm.ToArray();
                    }
                }
            }
        }     
        
        /// <summary>
        /// These properties read and write the current page's GDIPrinter, so they are valid only
        /// while a page is being decoded.
        /// </summary>
        protected override int CharsPerLine
        {
            get { return printer.CharsPerLine; }
            set { printer.CharsPerLine = value; }
        }

        protected override float FontAWidth
        {
            get { return printer.FontAWidth; }
            set { printer.FontAWidth = value; }
        }

        protected override float FontBWidth
        {
            get { return printer.FontBWidth; }
            set { printer.FontBWidth = value; }
        }

        protected override float FontWidth
        {
            get { return printer.FontWidth; }
            set { printer.FontWidth = value; }
        }

        protected override int WidthFactor
        {
            get { return printer.WidthFactor; }
            set { printer.WidthFactor = value; }
        }

        protected override float CursorPosition
        {
            get { return printer.CursorPosition; }
            set { printer.CursorPosition = value; }
        }

        /// <summary>
        /// Attributes that are absent leave the current setting unchanged; numbers that fail to
        /// parse are silently ignored.
        /// </summary>
        protected override void PageSetup(NameValueCollection attributes)
        {
            string s = attributes["FontA"];
            if (s != null)
                printer.FontAName = s;
            s = attributes["FontB"];
            if (s != null)
                printer.FontBName = s;
            s = attributes["LeftMargin"];
            if (s != null)
                try { printer.LeftMargin = Convert.ToSingle(s); } catch { }
            s = attributes["RightMargin"];
            if (s != null)
                try { printer.RightMargin = Convert.ToSingle(s); } catch { }
            s = attributes["CharsPerLine"];
            if (s != null)
                try { printer.CharsPerLine = Convert.ToInt32(s); } catch { }
            s = attributes["BackgroundImage"];
            if (s != null)
                try
                {
                    // A path to an existing file is loaded and then copied so the file itself is
                    // not kept open. The copy replaces and disposes any earlier file background.
                    if (File.Exists(s))
                    {
                        using (var loaded = new Bitmap(s))
                        {
                            var copy = new Bitmap(loaded);
                            printer.BackgroundImage = copy;
                            if (_fileBackground != null)
                                _fileBackground.Dispose();
                            _fileBackground = copy;
                        }
                    }
                    else
                        printer.BackgroundImage = Owner.GetBitmap(s);
                }
                catch { }
            // Applied after all attributes so the new fonts and margins take effect together.
            printer.SetGraphics();
        }

        /// <summary>
        /// The document, page, position, style and size methods below pass straight through to the
        /// page's GDIPrinter.
        /// </summary>
        protected override void StartDocument()
        {
            printer.StartDocument();
        }

        protected override void EndDocument()
        {
            printer.EndDocument();
        }

        protected override void StartPage()
        {
            printer.StartPage();
        }

        protected override void EndPage()
        {
            printer.EndPage();
        }

        protected override void SetPosition(float pixel)
        {
            printer.SetPosition(pixel);
        }

        protected override float GetCharsWidth(string chars)
        {
            return printer.GetCharsWidth(chars);
        }

        protected override void LineFeed()
        {
            printer.LineFeed();
        }

        protected override void EmphasizedOn()
        {
            printer.EmphasizedOn();
        }

        protected override void EmphasizedOff()
        {
            printer.EmphasizedOff();
        }

        protected override void ReverseOn()
        {
            printer.ReverseOn();
        }

        protected override void ReverseOff()
        {
            printer.ReverseOff();
        }

        protected override void UnderlineOn()
        {
            printer.UnderlineOn();
        }

        protected override void UnderlineOff()
        {
            printer.UnderlineOff();
        }

        protected override void PrintRed()
        {
            printer.PrintRed();
        }

        protected override void PrintBlack()
        {
            printer.PrintBlack();
        }

        protected override void SetTextColor(Color color)
        {
            printer.SetTextColor(color);
        }

        protected override void FontA()
        {
            printer.FontA();
        }

        protected override void FontB()
        {
            printer.FontB();
        }

        protected override void DoubleWidth()
        {
            printer.DoubleWidth();
        }

        protected override void DoubleHeight()
        {
            printer.DoubleHeight();
        }

        protected override void QuadrupleSize()
        {
            printer.QuadrupleSize();
        }

        protected override void NormalSize()
        {
            printer.NormalSize();
        }
        
        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            printer.PrintBarcode(attributes, barcode);
        }

        protected override void PrintBitmap(Bitmap bitmap, NameValueCollection attributes)
        {
            // The bitmap is silently skipped when there are no attributes or no Owner.
            if (attributes != null && Owner != null)
                printer.PrintBitmap(bitmap, attributes);
        }

        protected override void AddString(ref string data)
        {
            // The text goes through ConvertAmp, in place, before the printer draws it.
            ConvertAmp(ref data);
            printer.AddString(ref data);
        }
    }
}
