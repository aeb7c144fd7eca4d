/*
 * Renders print jobs on an installed Windows printer through System.Drawing.Printing for the
 * IPrinter and ISlipPrinter interfaces. The constructor resolves a configured name to an installed
 * printer and stores font, margin and width defaults. InternalPrint, under a lock, builds a
 * PrintDocument whose PrintPage handler creates a GDIPrinter for the page's Graphics. That handler
 * lets Decode consume the shared data buffer from bufferPosition. The formatting overrides forward
 * to that GDIPrinter, so they only work while a page is being decoded.
 */
using System;
using System.ComponentModel;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using System.Drawing;
using QUAVORIX.GraphicsHelper;
using System.Collections.Specialized;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Compression;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.IO.Ports;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class WindowsPrinter : PrinterBase, IPrinter, QUAVORIX.FrontEnd.Devices.Interfaces.ISlipPrinter
    {
        /// <summary>
        /// Null outside a print run: doc_PrintPage creates it for each page and clears it after the
        /// last one.
        /// </summary>
        private GDIPrinter printer;
        protected string printerName;
        protected float rightMargin;
        protected float defaultRightMargin;
        protected float leftMargin;
        protected float defaultLeftMargin;
        protected string fontAName;
        protected string defaultFontAName;
        protected string fontBName;
        protected string defaultFontBName;
        protected int defaultCharsPerLine;
        protected bool canDisable;
        /// <summary>
        /// dataBuffer and bufferPosition hold the job text and how far Decode has read;
        /// InternalPrint sets them and doc_PrintPage advances them page by page.
        /// </summary>
        private string dataBuffer;
        private int bufferPosition;
        /// <summary>
        /// Bitmap loaded from a file by PageSetup, kept so it can be disposed when replaced.
        /// </summary>
        private Bitmap fileBackground;
        /// <summary>
        /// These properties forward to printer, so they need a page in progress.
        /// </summary>
        protected override float FontAWidth
        {
            get
            {
                return this.printer.FontAWidth;
            }
            set
            {
                this.printer.FontAWidth = value;
            }
        }
        protected override float FontBWidth
        {
            get
            {
                return this.printer.FontBWidth;
            }
            set
            {
                this.printer.FontBWidth = value;
            }
        }
        protected override float FontWidth
        {
            get
            {
                return this.printer.FontWidth;
            }
            set
            {
                this.printer.FontWidth = value;
            }
        }
        protected override int WidthFactor
        {
            get
            {
                return this.printer.WidthFactor;
            }
            set
            {
                this.printer.WidthFactor = value;
            }
        }
        protected override float CursorPosition
        {
            get
            {
                return this.printer.CursorPosition;
            }
            set
            {
                this.printer.CursorPosition = value;
            }
        }
        protected override int CharsPerLine
        {
            get
            {
                return this.printer.CharsPerLine;
            }
            set
            {
                this.printer.CharsPerLine = value;
            }
        }
        /// <summary>
        /// Serializes InternalPrint so two jobs do not interleave their use of dataBuffer,
        /// bufferPosition and printer.
        /// </summary>
        private readonly object _instanceLocker = new object();

        public WindowsPrinter(DevManager owner, IniValue param)
            : base(owner)
        {
            // An empty name means the default printer, and at least one printer must be installed.
            this.printerName = param.ValueOf("Name", "");
            if (this.printerName == "")
            {
                if (PrinterSettings.InstalledPrinters.Count == 0)
                    throw new ArgumentException("No Windows printers present in this computer!");
                Name = Trl.T("Default Windows printer");
            }
            else
            {
                bool found = false;
                // Name may list candidates separated by ';'. Each is tried in turn as a
                // case-insensitive prefix of an installed printer name, and the first match
                // becomes printerName with the full installed name. Example: "Receipt;Office"
                // picks an installed "Receipt 80mm" if present, otherwise the first printer whose
                // name starts with "Office".
                foreach (string p in this.printerName.Split(';'))
                {
                    printerName = p;
                    try
                    {
                        for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                        {
                            string pn = PrinterSettings.InstalledPrinters[i];
                            Trace.Trc("Windows printer available: {0}", pn);
                            if (pn.ToUpper().StartsWith(printerName.ToUpper()))
                            {
                                printerName = pn;
                                found = true;
                                break;
                            }
                        }
                    }
                    catch (Win32Exception w32Ex)
                    {
                        Trace.LogException(w32Ex);
                        // A Win32Exception from the printer list ends the search with an
                        // ArgumentException; other exceptions are logged and the next candidate is
                        // tried.
                        throw new ArgumentException("No printers available - Please check if Print Spooler Service is running: " + w32Ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                    if (found) break;
                }
                if (!found)
                {
                    // printerName here holds the last candidate tried.
                    throw new ArgumentException("Windows printer " + this.printerName + " not present in this computer!");
                }
                Name = this.printerName;
            }
            this.defaultFontAName = param.ValueOf("FontA", "Lucida Console");
            this.defaultFontBName = param.ValueOf("FontB", "Courier New");
            // Convert parses these with the current culture; bad text throws and construction
            // fails.
            this.defaultRightMargin = Convert.ToSingle(param.ValueOf("RightMargin", "0"));
            this.defaultLeftMargin = Convert.ToSingle(param.ValueOf("LeftMargin", "0"));
            this.defaultCharsPerLine = Convert.ToInt32(param.ValueOf("CharsPerLine", "40"));
            if (param.ValueOf("CanDisable", "no").ToUpper() == "YES")
                this.canDisable = true;
            this.Enabled = true;
            Trace.Log("Added windows printer {0}", this.Name);
        }
        public void Close()
        {
        }
        /// <summary>
        /// Applies optional per-page attributes to printer; missing attributes keep earlier values,
        /// and unparsable numbers or a failing image load are silently ignored, while SetGraphics
        /// runs in every case.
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
                try
                {
                    printer.LeftMargin = Convert.ToSingle(s);
                }
                catch { }
            s = attributes["RightMargin"];
            if (s != null)
                try
                {
                    printer.RightMargin = Convert.ToSingle(s);
                }
                catch { }
            s = attributes["CharsPerLine"];
            if (s != null)
                try
                {
                    printer.CharsPerLine = Convert.ToInt32(s);
                }
                catch { }
            s = attributes["BackgroundImage"];
            if (s != null)
                try
                {
                    // An existing path is loaded and copied into a new Bitmap, so the file-backed
                    // bitmap is disposed at once and the file is not held open; the previous file
                    // image is disposed after the swap. Any other value is looked up by name
                    // through Owner.GetBitmap.
                    if (File.Exists(s))
                    {
                        Bitmap old = fileBackground;
                        using (Bitmap b = new Bitmap(s))
                            printer.BackgroundImage = fileBackground = new Bitmap(b);
                        if (old != null)
                            old.Dispose();
                    }
                    else 
                        printer.BackgroundImage = Owner.GetBitmap(s);
                }
                catch { }
            printer.SetGraphics();
        }
        /// <summary>
        /// Resets fonts, margins and characters per line to the configured defaults at every
        /// document start, so PageSetup changes from one job do not carry into the next.
        /// </summary>
        protected override void StartDocument()
        {
            this.fontAName = this.defaultFontAName;
            this.fontBName = this.defaultFontBName;
            this.rightMargin = this.defaultRightMargin;
            this.leftMargin = this.defaultLeftMargin;
            this.printer.FontAName = this.defaultFontAName;
            this.printer.FontBName = this.defaultFontBName;
            this.printer.RightMargin = this.defaultRightMargin;
            this.printer.LeftMargin = this.defaultLeftMargin;
            this.printer.CharsPerLine = this.defaultCharsPerLine;
            this.printer.StartDocument();
        }
        protected override void EndDocument()
        {
            this.printer.EndDocument();
        }
        protected override void StartPage()
        {
            this.printer.StartPage();
        }
        protected override void EndPage()
        {
            this.printer.EndPage();
        }
        protected override void SetPosition(float pixel)
        {
            this.printer.SetPosition(pixel);
        }
        protected override float GetCharsWidth(string chars)
        {
            return this.printer.GetCharsWidth(chars);
        }
        protected override void LineFeed()
        {
            this.printer.LineFeed();
        }
        protected override void EmphasizedOn()
        {
            this.printer.EmphasizedOn();
        }
        protected override void EmphasizedOff()
        {
            this.printer.EmphasizedOff();
        }
        protected override void ReverseOn()
        {
            this.printer.ReverseOn();
        }
        protected override void ReverseOff()
        {
            this.printer.ReverseOff();
        }
        protected override void UnderlineOn()
        {
            this.printer.UnderlineOn();
        }
        protected override void UnderlineOff()
        {
            this.printer.UnderlineOff();
        }
        protected override void PrintRed()
        {
            this.printer.PrintRed();
        }
        protected override void PrintBlack()
        {
            this.printer.PrintBlack();
        }
        protected override void SetTextColor(Color color)
        {
            this.printer.SetTextColor(color);
        }
        protected override void FontA()
        {
            this.printer.FontA();
        }
        protected override void FontB()
        {
            this.printer.FontB();
        }
        protected override void DoubleWidth()
        {
            this.printer.DoubleWidth();
        }
        protected override void DoubleHeight()
        {
            this.printer.DoubleHeight();
        }
        protected override void QuadrupleSize()
        {
            this.printer.QuadrupleSize();
        }
        protected override void NormalSize()
        {
            this.printer.NormalSize();
        }
        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            this.printer.PrintBarcode(attributes, barcode);
        }
        protected override void PrintBitmap(Bitmap bitmap, NameValueCollection attributes)
        {
            // Skipped when attributes or Owner are missing.
            if (attributes == null || this.Owner == null)
                return;
            this.printer.PrintBitmap(bitmap, attributes);
        }
        protected override void CutReceipt()
        {
        }
        protected override void AddString(ref string data)
        {
            ConvertAmp(ref data);
            this.printer.AddString(ref data);
        }

        /// <summary>
        /// Print and PrintSyncronous both call InternalPrint without preview, so both run the job
        /// on the calling thread.
        /// </summary>
        void IPrinter.Print(string data)
        {
            InternalPrint(data, false);
        }

        /// <summary>
        /// Reads the first Landscape= value and converts the text between the next two double
        /// quotes with Convert.ToBoolean, ignoring case, so Landscape="True" gives true. Without
        /// Landscape= it returns false. A value such as "yes" or broken quoting throws, is logged,
        /// and also gives false.
        /// </summary>
        public static bool IsPageParagraphTemplateLandscape(string xslTemplate)
        {
            try
            {
                if (!xslTemplate.Contains("Landscape=")) return false;
                int iStart = xslTemplate.IndexOf("Landscape=");
                int indexOfFirstQuote = xslTemplate.IndexOf('"', iStart);
                int indexOfSecondQuote = xslTemplate.IndexOf('"', indexOfFirstQuote + 1);
                return Convert.ToBoolean(xslTemplate.Substring(indexOfFirstQuote + 1, indexOfSecondQuote - indexOfFirstQuote - 1));
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                return false;
            }
        }

        private void InternalPrint(string data, bool preview)
        {
            // if _instanceLocker is locked, block access to current and all other threads.
            lock (_instanceLocker)
            {
                try
                {
                    // Each job starts reading from the beginning of its own data.
                    this.dataBuffer = data;
                    this.bufferPosition = 0;

                    // pd.Print raises PrintPage until doc_PrintPage sets HasMorePages false, which
                    // happens once bufferPosition reaches the end; the outer loop starts a new
                    // document if a run returns with data left. Empty data still goes through one
                    // PrintPage call.
                    do
                    {
                        PrintDocument pd = new PrintDocument();
                        if (this.printerName != "")
                            pd.PrinterSettings.PrinterName = this.printerName;

                        // StandardPrintController prints without the progress dialog of the
                        // default controller.
                        pd.PrintController = new StandardPrintController();

                        pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                        pd.PrintPage += new PrintPageEventHandler(this.doc_PrintPage);

                        // Orientation comes from the whole job text, the same for every page.
                        pd.DefaultPageSettings.Landscape = IsPageParagraphTemplateLandscape(data);

                        if (preview)
                        {
                            PrintPreviewDialog pp = new PrintPreviewDialog();
                            pp.Document = pd;
                            pp.ShowDialog();
                        }
                        else
                        {
                            pd.Print();
                        }
                    }
                    while (this.bufferPosition < this.dataBuffer.Length);
                }
                catch (Exception exc)
                {
                    // Errors are shown through Owner and logged, not thrown to the caller.
                    this.Owner.MsgError(Trl.T("Cannot print on Windows printer:\n{0}", exc.Message), null);
                    Trace.LogException(exc);
                }
            }
        }

        void IPrinter.PrintSyncronous(string data)
        {
            InternalPrint(data, false);
        }

        /// <summary>
        /// Each page has its own Graphics, so a GDIPrinter is built for every page. The first page
        /// uses the margin and font fields and defaultCharsPerLine. Later pages copy margins,
        /// fonts, background and characters per line from the previous page's instance, so
        /// PageSetup settings persist across pages.
        /// </summary>
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (this.printer == null)
            {
                this.printer = new GDIPrinter(e.Graphics, this.rightMargin, this.leftMargin, 0,
                    this.fontAName, this.fontBName, true);
                this.printer.CharsPerLine = this.defaultCharsPerLine;
            }
            else
            {
                GDIPrinter newPrinter = this.printer;
                this.printer = new GDIPrinter(e.Graphics, newPrinter.RightMargin, newPrinter.LeftMargin, 0,
                                              newPrinter.FontAName, newPrinter.FontBName, true);

                this.printer.BackgroundImage = newPrinter.BackgroundImage;
                this.printer.CharsPerLine = newPrinter.CharsPerLine;
            }
            // Decode reads from bufferPosition and moves it forward; once it reaches the end, the
            // run stops and printer is cleared for the next job.
            Decode(this.dataBuffer, ref this.bufferPosition);

            if (this.bufferPosition >= this.dataBuffer.Length)
            {
                e.HasMorePages = false;
                this.printer = null;
            }
            else
                e.HasMorePages = true;
        }



        public void Enable()
        {
            Enabled = true;
        }

        /// <summary>
        /// Returns true in every case, since InternalPrint reports its errors itself.
        /// </summary>
        bool Interfaces.ISlipPrinter.Print(SlipPrinterPrinterData data)
        {
            InternalPrint(data.Data, false);
            return true;
        }
    }
}
