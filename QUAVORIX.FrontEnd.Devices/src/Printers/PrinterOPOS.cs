/*
 * Turns formatted print data into OPOS escape-sequence text, one string per page, and sends it to
 * an OPOS receipt printer. Print and PrintSyncronous run Decode under renderLock. The rendering
 * overrides build pagesBuffer: StartDocument creates it, StartPage adds a page, and AddString,
 * WriteCommand and the attribute methods append to the last page. The finished list is detached
 * and handed to SendBuffer, which holds printerLock, waits on CheckError until the device is
 * ready, and retries a page until it prints or the printer is disabled. For service objects below
 * 1.10, or whose description mentions IBM or Toshiba, barcode sequences are cut out of the text
 * and printed through PrintBarcode.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class PrinterOPOS : PrinterBase, IPrinter
    {
        /// <summary>
        /// Prefix of every OPOS escape sequence built here: ESC and '|', then parameters and a
        /// command letter.
        /// </summary>
        private const string esc = "\x1b|";
        /// <summary>
        /// Resets all attributes at once; ResetTextAttributes follows it by re-sending each
        /// attribute whose flag is still set.
        /// </summary>
        private const string escNormal = "\x1b|N";

        /// <summary>
        /// True only when the "CanDisable" ini value is "yes" in any case. InitPrinter uses it to
        /// choose between asking to retry and an endless error loop, and CheckError uses it to
        /// offer the "Disable printer" button.
        /// </summary>
        private readonly bool canDisable;
        /// <summary>
        /// Number of line feeds after the dashed separator that CutReceipt prints when the device
        /// has no cutter.
        /// </summary>
        private readonly int cutPaperLines;
        /// <summary>
        /// Cut percentage written into the ESC|&lt;n&gt;P cut sequence; defaults to 90.
        /// </summary>
        private readonly int _cutPercent;
        /// <summary>
        /// Blank lines fed at the end of each page before the cut.
        /// </summary>
        private readonly int endPageSkipLines;
        /// <summary>
        /// Font numbers placed into ESC|&lt;n&gt;fT by FontA and FontB, for example 0 gives
        /// ESC|0fT.
        /// </summary>
        private readonly int fontAnum;
        private readonly int fontBnum;
        private readonly string _className;
        private readonly string _deviceName;
        /// <summary>
        /// renderLock guards pagesBuffer while a document is decoded. printerLock serializes device
        /// access in StoreBitmaps and SendBuffer, so one document can be rendered while another is
        /// being sent.
        /// </summary>
        private readonly object renderLock = new object();
        private readonly object printerLock = new object();
        /// <summary>
        /// Attribute flags are kept so that switching one attribute off, which resets all of them,
        /// can restore the others.
        /// </summary>
        private bool emphasizedOn;

        /// <summary>
        /// One StringBuilder per page; it is null between documents, once Print has detached it.
        /// </summary>
        private List<StringBuilder> pagesBuffer;
        protected OPOSPrinter printer;
        private bool reverseOn;
        private bool secondColorOn;
        private bool underlineOn;

        /// <summary>
        /// _className, _deviceName and canDisable are read before InitPrinter because
        /// OPOSPrinterFactory and the retry logic use them. The remaining settings are read
        /// afterwards because the CharsPerLine default needs the open printer. A non-numeric
        /// numeric ini value makes Convert.ToInt32 throw.
        /// </summary>
        public PrinterOPOS(DevManager owner, IniValue param) : base(owner)
        {
            if (param.ValueOf("CanDisable", "no").ToUpper() == "YES")
            {
                canDisable = true;
            }
            _className = param.ValueOf("Class", "OPOS.POSPrinter");
            _deviceName = param.ValueOf("Name", null);

            InitPrinter();
            FontAWidth = 1;
            FontBWidth = 1;
            // A RecLineChars of 0 falls back to 40 columns.
            int defaultSize = printer.RecLineChars == 0 ? 40 : printer.RecLineChars;
            CharsPerLine = Convert.ToInt32(param.ValueOf("CharsPerLine", defaultSize.ToString()));
            endPageSkipLines = Convert.ToInt32(param.ValueOf("EndPageLines", "5"));
            cutPaperLines = Convert.ToInt32(param.ValueOf("CutPaperLines", "1"));
            _cutPercent = Convert.ToInt32(param.ValueOf("CutPercent", "90"));

            // A codepage of 0 leaves the device's current character set unchanged.
            var codepage = Convert.ToInt32(param.ValueOf("Codepage", "0"));
            if (codepage != 0)
            {
                printer.CharacterSet = codepage;
            }
            printer.BinaryConversion = param.ValueOf("ConvertChars", "").ToUpper() == "YES";
            fontAnum = Convert.ToInt32(param.ValueOf("FontACode", "0"));
            fontBnum = Convert.ToInt32(param.ValueOf("FontBCode", "1"));

            Trace.Log("OPOS Printer {0}, class {1} created with charset {2}, available charsets={3}, CutPercent={4}",
                printer.DeviceName, printer.ClassName, printer.CharacterSet, printer.CharacterSetList, _cutPercent);
        }

        protected string ClassName
        {
            get { return _className; }
        }

        protected string DeviceName
        {
            get { return _deviceName; }
        }

        #region IPrinter Members

        /// <summary>
        /// Setting the field to null makes a second call, for example from the finalizer after an
        /// explicit Close, do nothing.
        /// </summary>
        public void Close()
        {
            if (printer != null)
            {
                printer.ReleaseAndClose();
                printer = null;
            }
        }

        /// <summary>
        /// Bitmap i is stored in device slot i+1, which is the number PrintLogo writes into
        /// ESC|&lt;n&gt;B. The first exception stops the remaining uploads and the method returns
        /// false.
        /// </summary>
        public override bool StoreBitmaps(Bitmap[] bitmaps)
        {
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Locking printerLock keeps logo uploads from interleaving with page sends
                // in SendBuffer.
                lock (printerLock)
                {
                    for (int i = 0; i < bitmaps.Length; i++)
                    {
                        // Restarting per bitmap makes the traced time cover that one upload only.
                        stopWatch.Restart();
                        var bitmap = bitmaps[i];
                        printer.SetBitmap(i + 1, bitmap);
                        Trace.Trc("Printer logo {0} transmitted in {1}ms", i + 1, stopWatch.ElapsedMilliseconds);
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The page list is taken and cleared under renderLock so the next document starts fresh,
        /// and sending happens after that lock is released.
        /// </summary>
        void IPrinter.Print(string data)
        {
            List<StringBuilder> pb;
            lock (renderLock)
            {
                Decode(data);
                pb = pagesBuffer;
                pagesBuffer = null;
            }
            SendBuffer(pb);
        }

        /// <summary>
        /// Follows exactly the same render-then-send steps as Print, on the calling thread.
        /// </summary>
        void IPrinter.PrintSyncronous(string data)
        {
            List<StringBuilder> pb;
            lock (renderLock)
            {
                Decode(data);
                pb = pagesBuffer;
                pagesBuffer = null;
            }
            SendBuffer(pb);
        }

        public void Enable()
        {
            Enabled = true;
        }

        #endregion

        public override bool NearPaperEnd
        {
            get { return printer.RecNearEnd; }
        }

        /// <summary>
        /// Ready means cover closed, paper present and CheckHealth returning 0; CheckError relies
        /// on this before sending each page.
        /// </summary>
        public override bool IsReady
        {
            get { return !printer.CoverOpen && !printer.RecEmpty && printer.CheckHealth() == 0; }
        }

        /// <summary>
        /// Loops until the factory returns a printer. With canDisable the user is asked to retry,
        /// and answering no rethrows the original exception to the caller, including the
        /// constructor. Without canDisable it shows an error and tries again with no exit.
        /// </summary>
        private void InitPrinter()
        {
            do
            {
                try
                {
                    printer = OPOSPrinterFactory();
                }
                catch (Exception e)
                {
                    if (canDisable)
                    {
                        if (!Owner.MsgQuestion(Trl.T("The printer is not working properly:\n{0}\nCheck paper, cover and cables.\nDo you want to retry?", e.Message)))
                            throw;
                    }
                    else
                    {
                        Owner.MsgError(Trl.T("The printer is not working properly:\n{0}\nCheck paper, cover and cables.", e.Message));
                    }
                }
            } while (printer == null);
        }

        /// <summary>
        /// Virtual so a derived class can supply a differently built OPOSPrinter; the default uses
        /// the configured class and device names.
        /// </summary>
        protected virtual OPOSPrinter OPOSPrinterFactory()
        {
            Trace.Trc("protected virtual OPOSPrinter OPOSPrinterFactory()");
            return new OPOSPrinter(_className, _deviceName);
        }

        /// <summary>
        /// Releases the device if the object is collected without Close.
        /// </summary>
        ~PrinterOPOS() { Close(); }

        #region Printing functions

        /// <summary>
        /// AppendString writes to the last page, so StartPage must run before anything is written
        /// to a new document.
        /// </summary>
        protected override void StartDocument()
        {
            pagesBuffer = new List<StringBuilder>();
        }

        /// <summary>
        /// Each Off and PrintBlack call appends escNormal and re-sends the flags still set, so the
        /// page begins with plain text in font A at normal size and column 0.
        /// </summary>
        protected override void StartPage()
        {
            pagesBuffer.Add(new StringBuilder());
            FontWidth = FontAWidth;
            WidthFactor = 1;
            EmphasizedOff();
            ReverseOff();
            UnderlineOff();
            PrintBlack();
            FontA();
            NormalSize();
            CursorPosition = 0;
        }

        /// <summary>
        /// Raw command bytes are decoded with code page 1252 and stored in the page text with the
        /// rest of the output.
        /// </summary>
        protected override void WriteCommand(params byte[] command)
        {
            AppendString(Encoding.GetEncoding(1252).GetString(command));
        }

        protected override void EndPage()
        {
            for (int i = 0; i < endPageSkipLines; i++) LineFeed();
            CutReceipt();
        }

        /// <summary>
        /// Pads with spaces, one column per space. For example, with CursorPosition 3 and pixel 6.0
        /// the target becomes 5.999, three spaces are added and the cursor ends at 6. If the cursor
        /// is already past the target, nothing is added.
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            pixel -= 0.001f; //avoid setting to "less than current" because of rounding errors
            while (CursorPosition < pixel)
            {
                AppendString(" ");
                CursorPosition++; // font width is always one
            }
        }

        protected override void LineFeed()
        {
            AppendString("\n");
            CursorPosition = 0;
        }

        /// <summary>
        /// Needed because the attribute sequences used here have no individual off form: everything
        /// is reset, then the still-active flags are replayed.
        /// </summary>
        private void ResetTextAttributes()
        {
            AppendString(escNormal);
            if (emphasizedOn) EmphasizedOn();
            if (underlineOn) UnderlineOn();
            if (reverseOn) ReverseOn();
            if (secondColorOn) PrintRed();
        }

        /// <summary>
        /// When the device reports no bold capability nothing is written and the flag stays false,
        /// so later resets will not try to restore it.
        /// </summary>
        protected override void EmphasizedOn()
        {
            if (printer.CapRecBold)
            {
                AppendString(esc + "bC");
                emphasizedOn = true;
            }
        }

        /// <summary>
        /// The flag is cleared before the reset so emphasis is not replayed.
        /// </summary>
        protected override void EmphasizedOff()
        {
            emphasizedOn = false;
            ResetTextAttributes();
        }

        /// <summary>
        /// Reverse support is checked by asking the service object to validate the sequence; 0
        /// means accepted.
        /// </summary>
        protected override void ReverseOn()
        {
            if (printer.ValidateData(esc + "rvC") == 0)
            {
                AppendString(esc + "rvC");
                reverseOn = true;
            }
        }

        protected override void ReverseOff()
        {
            reverseOn = false;
            ResetTextAttributes();
        }

        protected override void UnderlineOn()
        {
            if (printer.CapRecUnderline)
            {
                AppendString(esc + "uC");
                underlineOn = true;
            }
        }


        protected override void UnderlineOff()
        {
            underlineOn = false;
            ResetTextAttributes();
        }

        /// <summary>
        /// Second color is used only when the receipt station reports two-color capability.
        /// </summary>
        protected override void PrintRed()
        {
            if (printer.CapRec2Color)
            {
                AppendString(esc + "rC");
                secondColorOn = true;
            }
        }

        protected override void PrintBlack()
        {
            secondColorOn = false;
            ResetTextAttributes();
        }

        protected override void FontA()
        {
            AppendString(esc + fontAnum + "fT");
        }

        protected override void FontB()
        {
            AppendString(esc + fontBnum + "fT");
        }

        /// <summary>
        /// WidthFactor 2 makes AddString count each character as two columns. Double height keeps
        /// factor 1 because the line width is unchanged.
        /// </summary>
        protected override void DoubleWidth()
        {
            if (printer.CapRecDwide)
            {
                AppendString(esc + "2C");
                WidthFactor = 2;
            }
        }

        protected override void DoubleHeight()
        {
            if (printer.CapRecDhigh)
            {
                AppendString(esc + "3C");
                WidthFactor = 1;
            }
        }

        protected override void QuadrupleSize()
        {
            if (printer.CapRecDwideDhigh)
            {
                AppendString(esc + "4C");
                WidthFactor = 2;
            }
        }

        protected override void NormalSize()
        {
            AppendString(esc + "1C");
            WidthFactor = 1;
        }

        /// <summary>
        /// A logo always starts on its own line; logoNumber refers to a slot filled by
        /// StoreBitmaps.
        /// </summary>
        protected override void PrintLogo(NameValueCollection attributes, int logoNumber)
        {
            if (CursorPosition > 0) LineFeed();
            AppendString(esc + logoNumber + "B");
        }

        /// <summary>
        /// Without a "type" attribute the symbology is guessed from length: 7 or 8 gives ean8, 12
        /// or 13 gives ean13, 11 gives upc, anything else code-39. Code-39 and any unknown keyword
        /// fall to the default case.
        /// </summary>
        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            if (CursorPosition > 0) LineFeed();
            string barcodekw = attributes["type"];
            if (barcodekw == null)
            {
                int len = barcode.Length;
                if (len == 7 || len == 8)
                    barcodekw = "ean8";
                else if (len == 12 || len == 13)
                    barcodekw = "ean13";
                else if (len == 11)
                    barcodekw = "upc";
                else
                    barcodekw = "code-39";
            }
            else
                barcodekw = barcodekw.ToLower().Trim();
            int opossymbology;
            switch (barcodekw)
            {
                case "upc": //opos 101
                    opossymbology = 101;
                    break;
                case "ean8":
                    opossymbology = 103;
                    break;
                case "ean13":
                    opossymbology = 104;
                    break;
                case "itf":
                    opossymbology = 106;
                    break;
                case "qr":
                    opossymbology = 204;
                    break;
                default: //opos 108
                    opossymbology = 108;
                    break;
            }
            string sheight = attributes["height"];
            // Height defaults to 100 and width to 1; a non-numeric attribute makes Convert.ToInt32
            // throw.
            int height = sheight == null ? 100 : Convert.ToInt32(sheight);
            string swidth = attributes["width"];
            int width = swidth == null ? 1 : Convert.ToInt32(swidth);
            string salignment = attributes["alignment"];
            int alignment;
            if (salignment == null)
                alignment = -2; //left;
            else
                alignment = Convert.ToInt32(salignment); // OPOS Constants Alignment
            string stextposition = attributes["textposition"];
            int textposition;
            if (stextposition == null)
                textposition = -13; // not printed
            else
                textposition = Convert.ToInt32(stextposition); // OPOS Constants Barcode Text Position
            // For "12345678" with no attributes the parameters are "s103h100w1a-2t-13d12345678e",
            // 27 characters. The leading count lets ParseBarcode find where the parameters end.
            string sqsparams = String.Format("s{0}h{1}w{2}a{3}t{4}d{5}e",
                opossymbology, height, width, alignment, textposition, barcode);
            // ServiceObjectVersion 1013000 is version 1.13, so newer service objects get
            // ESC|*27R... and older ones ESC|27R....
            string sqs = String.Format("{0}{1}{2}R{3}", esc,
                printer.ServiceObjectVersion >= 1013000 ? "*" : "", sqsparams.Length, sqsparams);
            AppendString(sqs);
        }

        /// <summary>
        /// With a cutter this writes ESC|&lt;percent&gt;P. Without one it draws a dashed line
        /// CharsPerLine long in font A at normal size, so the dashes fit the line, and then feeds
        /// cutPaperLines lines.
        /// </summary>
        protected override void CutReceipt()
        {
            if (printer.CapRecPaperCut)
            {
                AppendString(esc + _cutPercent.ToString(CultureInfo.InvariantCulture) + "P");
            }
            else
            {
                FontA();
                NormalSize();
                LineFeed();
                AppendString(new string('-', CharsPerLine));
                for (var i = 0; i < cutPaperLines; i++) LineFeed();
            }
        }

        /// <summary>
        /// Throws NullReferenceException when no document is started and
        /// ArgumentOutOfRangeException when the document has no page yet.
        /// </summary>
        private void AppendString(string data)
        {
            pagesBuffer[pagesBuffer.Count - 1].Append(data);
        }

        /// <summary>
        /// The cursor advances by length times FontWidth times WidthFactor, so "ABC" in double
        /// width with FontWidth 1 moves 6 columns. data is emptied through ref so the caller sees
        /// it as consumed.
        /// </summary>
        protected override void AddString(ref string data)
        {
            ConvertAmp(ref data);
            AppendString(data);
            CursorPosition += data.Length * FontWidth * WidthFactor;
            data = "";
        }

        #endregion

        /// <summary>
        /// When the printer is disabled the pages are dropped. Each page waits until CheckError
        /// reports ready, and the method returns mid-document if the user disables the printer
        /// there. A failed send shows the reprint prompt and sends the whole page again.
        /// </summary>
        private void SendBuffer(object state)
        {
            var pb = (List<StringBuilder>)state;
            if (Enabled)
            {
                lock (printerLock)
                {
                    foreach (StringBuilder pageBuf in pb)
                    {
                        while (! CheckError(false))
                            if (!Enabled) return;
                        String buf = pageBuf.ToString();
                        int objVersion = printer.ServiceObjectVersion;
                        bool ok = true;
                        do
                        {
                            // The description is read on every attempt, and CheckError may have
                            // replaced the printer object in between.
                            bool isIbm = printer.ServiceObjectDescription.ToLower().Contains("ibm")
                                || printer.ServiceObjectDescription.ToLower().Contains("toshiba");
                            // On this path the page, with any inline barcode sequences, goes to
                            // the device in a single Print call.
                            if (objVersion >= 1010000 && !isIbm)
                            {
                                ok = printer.Print(buf);
                            }
                            else
                            {
                                Trace.Trc("OPOS driver version {0}, we use the old version of the barcode print", objVersion);
                                var sb = new StringBuilder();
                                // Lines are split on '\n' and rebuilt with "\r\n"; the last
                                // segment also gets one.
                                foreach (string s in buf.Split('\n'))
                                {
                                    // Matches the start of a sequence written by PrintBarcode,
                                    // with or without the '*', anywhere in the line.
                                    Match bcMatch = Regex.Match(s, @"\x1b\|\*?\d{1,4}R[s]\d{1,10}[h]\d{1,10}[w]\d{1,10}[a]");
                                    if (bcMatch.Success)
                                    {
                                        // Text before the barcode is added to the pending text and
                                        // flushed first, so output keeps its order.
                                        sb.Append(s.Substring(0, bcMatch.Index));
                                        //print the accumulated text, then the barcode
                                        if (sb.Length > 0)
                                        {
                                            ok = printer.Print(sb.ToString());
                                            sb.Length = 0;
                                        }
                                        if (ok)
                                        {
                                            string bc, para;
                                            NameValueCollection opossprops;
                                            // Text that followed the sequence on the same line is
                                            // returned and queued to print after the barcode.
                                            para = ParseBarcode(s.Substring(bcMatch.Index), out opossprops, out bc);
                                            ok = printer.PrintBarcode(opossprops, bc);
                                            if (para.Length > 0)
                                            {
                                                sb.Append(para + "\r\n");
                                            }
                                        }
                                        if (!ok)
                                        {
                                            break;
                                        }
                                        // The line has been handled, so the plain-text append
                                        // below is skipped.
                                        continue;
                                    }
                                    sb.Append(s + "\r\n");
                                }
                                // Sends whatever text is still pending after the last barcode.
                                if (ok && sb.Length > 0) ok = printer.Print(sb.ToString());
                            }
                            // The reprint prompt cuts the paper if the device is ready, then the
                            // loop sends the page again.
                            if (!ok) CheckError(true);
                        } while (!ok && Enabled);
                    }
                }
            }
        }

        //do the opposite of std print barcode
        private string ParseBarcode(string sbarcode, out NameValueCollection attributes, out string barcode)
        {
            //this is a poor man's parsing!
            //the string is ESC + <number of characters in parameters*> + R then
            //the parameters, encoded in this way: <initial>initial value<delimiter> for each one.
            //* = to be added just for OPOS ver 1.13+
            string para = "";
            // Reverses PrintBarcode. For "\x1b|27Rs103h100w1a-2t-13d12345678e" the characters
            // between '|' and the first 'R' give 27, the next 27 characters are the parameters,
            // and each value lies between two letters. The barcode is everything from after 'd' up
            // to the final 'e'. If the count does not parse, empty attributes, barcode and text
            // are returned.
            attributes = new NameValueCollection();
            barcode = "";
            int pos = sbarcode.IndexOf('R');
            int pceCount;
            // Substring(2, ...) skips ESC and '|'; TrimStart removes the optional '*' of the newer
            // form.
            int.TryParse(sbarcode.Substring(2, pos - 2).TrimStart('*'), out pceCount);
            if (pceCount > 0)
            {
                string parameters = sbarcode.Substring(pos + 1, pceCount);
                para = sbarcode.Substring(pos + pceCount + 1);
                int start = 1;
                pos = parameters.IndexOf('h', start);
                string value = parameters.Substring(start, pos - start);
                attributes.Add("symbology", value);
                start = pos + 1;
                pos = parameters.IndexOf('w', start);
                value = parameters.Substring(start, pos - start);
                attributes.Add("height", value);
                start = pos + 1;
                pos = parameters.IndexOf('a', start);
                value = parameters.Substring(start, pos - start);
                attributes.Add("width", value);
                start = pos + 1;
                pos = parameters.IndexOf('t', start);
                value = parameters.Substring(start, pos - start);
                attributes.Add("alignment", value);
                start = pos + 1;
                pos = parameters.IndexOf('d', start);
                value = parameters.Substring(start, pos - start);
                attributes.Add("textposition", value);
                start = pos + 1;
                // The final character dropped here is the closing 'e'.
                barcode = parameters.Substring(start, parameters.Length - start - 1);
            }
            return para;
        }

        /// <summary>
        /// Returns true only when the printer is ready and this is not a reprint; in every other
        /// case it prompts and returns false so SendBuffer loops and checks again.
        /// </summary>
        private bool CheckError(bool reprint)
        {
            if (IsReady && !reprint)
            {
                return true;
            }

            var isRdy1 = string.Format("PRINTER OPOS ERROR: printer.CoverOpen={0} printer.RecEmpty={1} printer.CheckHealth()={2}\n",
                printer.CoverOpen, printer.RecEmpty, printer.CheckHealth());

            var isRdy2 = string.Format("PRINTER OPOS ERROR:CapRecEmptySensor={0} DeviceEnabled={1} FreezeEvents={2}",
                printer.DebugProperty("CapRecEmptySensor"), printer.DebugProperty("DeviceEnabled"),
                printer.DebugProperty("FreezeEvents"));

            Trace.Log(isRdy1 + isRdy2);

            var msg = new MessageBoxParameters(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));
            msg.ErrorCode = QUAVORIX.SharedData.ErrorMessage.GetErrorCode("OPOSPrinter", 1u);
            msg.ButtonsText.Clear();
            msg.ButtonsText.Add(reprint ? Trl.T("Print again") : Trl.T("Retry"));
            if (canDisable)
                msg.ButtonsText.Add(Trl.T("Disable printer"));
            // The result is used as the index of the pressed button: 0 is Retry or Print again, 1
            // is Disable, which appears only when canDisable is set.
            int answer = Convert.ToInt32(Owner.MessageBox(msg));
            switch (answer)
            {
                case 0: //retry
                    if (reprint)
                    {
                        // On reprint the paper is cut only if the device looks ready, separating
                        // the partial output from the repeated page.
                        if (!(printer.RecEmpty || printer.CoverOpen || printer.CheckHealth() != 0))
                            printer.CutPaper(); //avoid merging the output
                    }
                    break;
                case 1: //disable
                    if (Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                    {
                        Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                        Enabled = false;
                    }
                    break;
            }

            // If the device has dropped out of the enabled state it is closed and reopened;
            // InitPrinter may block in its own retry loop.
            if (!printer.DebugProperty("DeviceEnabled"))
            {
                Trace.Log("PRINTER OPOS ERROR: DeviceEnabled is false. printer.ReleaseAndClose");
                printer.ReleaseAndClose();
                printer = null;
                Trace.Log("PRINTER OPOS ERROR: DeviceEnabled is false. printer.InitPrinter");
                InitPrinter();
            }
            return false;
        }
    }
}
