using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Xml;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
	/// <summary>
	/// Base for receipt printers: Decode turns tag-marked text into calls on the virtual hooks
	/// below, which derived printers override; every hook does nothing by default.
	/// </summary>
	public abstract class PrinterBase
	{
        /// <summary>
        /// Whether or not the printer as the "NearPaperEnd" status.
        /// </summary>
        /// <value>True if near paper end, false otherwise.</value>
        /// <remarks>Currently, this is not always accurate (false negatives)</remarks>
        public virtual bool NearPaperEnd => false;

        /// <summary>
        /// Returns the state of this printer class i.e. is the printer enabled, paper available etc...
        /// </summary>
        /// <returns>If the printer is ready then returns true otherwise false</returns>
        public virtual bool IsReady => true;

        /// <summary>
        /// Stores the bitmap(s) to the printer so that it may be used later via a Print Logo command.
        /// </summary>
        /// <returns>Returns whether the bitmap was stored or not</returns>
        /// <remarks>
        /// Note: The printer may have a limit for the size of the bitmap. If no limit is known the bitmaps
        /// data should be limited to 32k bytes.
        /// Not all implementations support storing bitmaps.  If not supported then it returns false.
        /// 
        /// If the list of bitmaps is null, then the printer bitmap is cleared.
        /// </remarks>
        public virtual bool StoreBitmaps(Bitmap[] bitmaps)
        {
            // Returning true with nothing stored means a later LOGO tag reaches PrintLogo even
            // though no bitmap was kept.
            return true; // by default, we just pretend to be able to store (e.g. Windows printers)
        }

		/// <summary>
		/// returns whether the printer has been enabled or not by the FrontEnd's hardware config,
        /// but is otherwise unassociated with whether the printer is available to accept a print command (will this be
        /// false when paper is out?)
        /// 
        /// This shouldn't test for points of sale since the primary interface though does uses a shared printer instance and
        /// doesn't associate the config with the point of sale number.
        /// </summary>
		public bool IsEnabled {
			get {
				return Enabled;
			}
		}
		/// <summary>
		/// The name of the printer as seen to the FrontEnd operator.
		/// </summary>
		protected string Name;

		/// <summary>
		/// Decode returns false at once while this is false, and the scan loop stops as soon as it
		/// turns false mid-document.
		/// </summary>
		public bool Enabled = true;
	    /// <summary>
	    /// -1 means no override; a CHARSPERLINE tag sets it and each call to Decode(string) clears
	    /// it again.
	    /// </summary>
	    internal int charsPerLineOverride = -1;

		#region styling behavior attributes
		/// <summary>
		/// The width of one character in "graphics" units (72th of an inch).
		/// </summary>
		private float fontAWidth = 0.0f;
		protected virtual float FontAWidth
		{
			get { return fontAWidth; }
			set { fontAWidth = value; }
		}

		private float fontBWidth = 0.0f;
		protected virtual float FontBWidth
		{
			get { return fontBWidth; }
			set { fontBWidth = value; }
		}

		private float fontWidth = 0.0f;
		protected virtual float FontWidth
		{
			get { return fontWidth; }
			set { fontWidth = value; }
		}

		private int charsPerLine = 0;
		protected virtual int CharsPerLine
		{
			// An override from a CHARSPERLINE tag wins over the configured value for the rest of
			// the current document.
			get { return charsPerLineOverride == -1 ? charsPerLine : charsPerLineOverride; }
			set { charsPerLine = value; }
		}

        /// <summary>
        /// Starts at 1 (normal size); a size tag sets this to 1 or 2.
        /// </summary>
        private int widthFactor = 1;
        protected virtual int WidthFactor
        {
            get { return widthFactor; }
            set { widthFactor = value; }
        }

	    private float _cursorPosition = 0;

        protected virtual float CursorPosition
        {
	        get => _cursorPosition;
	        set => _cursorPosition = value;
	    }
        #endregion styling behavior attributes

        /// <summary>
        /// Event triggered if the printer is not available to process print requests.
        /// </summary>
        public event EventHandler PrinterUnavailable;

        protected virtual void OnPrinterUnavailable()
        {
            PrinterUnavailable?.Invoke(this, EventArgs.Empty);
        }

		/// <summary>
		/// Calculate and return the pixel width of a full line.
		/// </summary>
		protected int PixelsPerLine
		{
			// Width of a full line in Font A units, rounded; for example 42 chars at 12 units each
			// gives 504.
			get { return Convert.ToInt32(FontAWidth * CharsPerLine); }
		}

		#region protected replaceable methods
		protected virtual void PageSetup(NameValueCollection attributes) { }
		protected virtual void StartDocument() { }
		protected virtual void EndDocument() { }
		protected virtual void StartPage() { }
		protected virtual void EndPage() { }

		/// <summary>
		/// restores the printer to normal settings.
		/// </summary>
		public virtual void Reset()
		{
		}
		protected virtual void LineFeed() { }
		protected virtual void EmphasizedOn() { }
		protected virtual void EmphasizedOff() { }
		protected virtual void UnderlineOn() { }
		protected virtual void UnderlineOff() { }
		protected virtual void ReverseOn() { }
		protected virtual void ReverseOff() { }
		protected virtual void PrintRed() { }
		protected virtual void PrintBlack() { }
		protected virtual void SetTextColor(Color color) { }
		protected virtual void FontA() { }
		protected virtual void FontB() { }
		protected virtual void DoubleWidth() { }
		protected virtual void DoubleHeight() { }
		protected virtual void QuadrupleSize() { }
		protected virtual void NormalSize() { }
		/// <summary>
		/// Calculate and returns the pixel with of the passed char string using the
		/// current font with and multi-width factor.
		/// </summary>
		/// <param name="chars">The character string to calculate the pixel width for.</param>
		/// <returns>The pixel width of the passed string.</returns>
		protected virtual float GetCharsWidth(string chars)
		{
			// Widths scale with the size tag in force: 10 chars in a 12-unit font at factor 2
			// measure 240.
			return chars.Length * WidthFactor * FontWidth;
		}
		/// <summary>
		/// Position the printer at the passed pixel position.
		/// </summary>
		/// <param name="pixel">The pixel position.</param>
		protected virtual void SetPosition(float pixel) { }
        protected virtual void CutReceipt() { }
		protected virtual void PrintBarcode(NameValueCollection attributes, string barcode) { }
		protected virtual void PrintLogo(NameValueCollection attributes, int logoNumber) { }
		protected virtual void PrintBitmap(Bitmap bitmap, NameValueCollection attributes) { }
		#endregion protected replaceable methods

		#region protected helpers
		/// <summary>
		/// Takes a comma-separated list of decimal bytes such as "27,64"; a blank entry or a value
		/// outside 0-255 throws, and the ESC case catches that.
		/// </summary>
		protected byte[] ConvertSequence(string sequence)
		{
			string[] bytes = sequence.Split(',');
			byte[] result = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				result[i] = byte.Parse(bytes[i]);
			}
			return result;
		}

		protected void ConvertAmp(ref string data)
		{

            
			// "&amp;" is replaced last so that "&amp;lt;" becomes "&lt;" and is not taken on to
			// "<".
			if (data.IndexOf("&") >= 0)
			{
                // convert &xxx; to ASCII
				data = data.Replace("&lt;", "<");
				data = data.Replace("&gt;", ">");
				data = data.Replace("&quot;", "\"");
				data = data.Replace("&apos;", "'");
				data = data.Replace("&amp;", "&");
			}
		}

		/// <summary>
		/// On entry endIndex is on the '&gt;' of the opening tag. It returns the text up to the
		/// next '&lt;' and leaves endIndex on the '&gt;' of the closing tag, so Decode resumes
		/// after it. If no '&lt;' follows, IndexOf gives -1 and Substring throws.
		/// </summary>
		private string GetElementValue(string data, ref int endIndex)
		{
			int startIndex = endIndex + 1;
			endIndex = data.IndexOf('<', endIndex);
			string result = data.Substring(startIndex, endIndex - startIndex);
			endIndex = data.IndexOf('>', endIndex);
			return result;
		}
		/// <summary>
		/// Decode stores attribute names in upper case, hence the ToUpper here. A value with a
		/// leading or trailing '%' is taken as a share of CharsPerLine: "50%" on a 42-char line
		/// gives 21. Unparsable values fall back to the default.
		/// </summary>
		private int GetAttributeInt(NameValueCollection attributes, string attributeName, int defaultValue)
		{
			string value = attributes[attributeName.ToUpper()];
			if (value == null) return defaultValue;

			bool percentage = value.StartsWith("%") || value.EndsWith("%");
			value = value.Trim(new char[] { '%' });
			try
			{
				int result = Convert.ToInt32(value);
				return percentage ? (CharsPerLine * result) / 100 : result;
			}
			catch { }
			return defaultValue;
		}
		protected string RebuildXml(string elementName, NameValueCollection attributes, string innerText)
		{
			// construct the xml
			string xml = "<" + elementName;
			// Keys are written in lower case. This does not escape quotes or '<' in values or
			// inner text.
			foreach (string key in attributes.Keys)
				xml += string.Format(" {0}=\"{1}\"", key.ToLower(), attributes[key]);
			xml += string.Format(">{0}</{1}>", innerText, elementName);
			return xml;
		}
		protected void ParseXml(string xml, out NameValueCollection attributes, out string innerText)
		{
			// prepare for return values
			attributes = new NameValueCollection();
			innerText = "";

			// create an XML document from the text
			XmlDocument doc = new XmlDocument();
			// A null resolver keeps LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			if (doc.DocumentElement != null)
			{
				// copy all the attributes
				foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
					attributes.Add(attribute.Name, attribute.Value);

				// copy the inner text
				innerText = doc.DocumentElement.InnerText;
			}
		}

		#endregion protected helpers

		/// <summary>
		/// This method gets called for each string part and is the opportunity
		/// to translate the string if necessary.
		/// </summary>
		/// <param name="data">The string to adapt, translate, or otherwise deal with.</param>
		protected virtual void AddString(ref string data) { }

		/// <summary>
		/// Where derived classes need to write special data directly to the printer or buffers.
		/// </summary>
		/// <param name="command"></param>
		protected virtual void WriteCommand(params byte[] command) { }

		/// <summary>
		/// Implementation of the FrontEnd's expected printer class interface,
		/// this writes the tag encoded data directly to the your printer.
		/// </summary>
		/// <param name="data"></param>
		public virtual void Decode(string data)
		{
			// call the indepth decoding interface, passing in a static pointer for the starting scan of the data
			int dataPointer = 0;
			// Clears any CHARSPERLINE override left from the previous document before parsing
			// starts.
			charsPerLineOverride = -1;
			// Each pass prints one page; a true result means a NEWPAGE end tag stopped it, so the
			// loop calls again from the updated pointer.
			do { } while (Decode(data, ref dataPointer));
		}

        /// <summary>
        /// Parses from textPtr until the data ends or a page-break tag is hit, then writes the stop
        /// position back to textPtr. It returns true only when stopped by a page break.
        /// StartDocument runs only when textPtr is 0, and EndDocument only when the end of the data
        /// is reached.
        /// </summary>
        public virtual bool Decode(string data, ref int textPtr)
        {
            if (!Enabled)
                return false;

            // Printer needs initialization, this additional work is only needed the first time the printer is called.
            if (textPtr == 0)
                StartDocument();

            StartPage();
            var text = string.Empty; // "raw" text (minus tags)

            int dataPtr = textPtr; // pointer that is handed over from/to outside

            // check if print needs to stop due to a new page
            bool stopPrint = false;

            // The for increment moves dataPtr one past a tag's closing '>', because dataPtr is set
            // to that '>' below.
            for (; Enabled && !stopPrint && dataPtr < data.Length; dataPtr++)
            {
                // data may be a multi-line thing, but some of the tags are also multi-line so skip over those
                if (data[dataPtr] == '\n' || data[dataPtr] == '\r')
                    continue;

                // see if this starts or ends a "tag" and needs to be handled
                if (data[dataPtr] == '<')
                {
                    // FIRST store up the characters that have built up, until this point...
                    AddString(ref text);

                    var textDelimiterPtr = data.IndexOf('>', dataPtr);
                    // With no '>' after it, the '<' is kept as literal text.
                    if (textDelimiterPtr <= 0)
                    {
                        text += "<";
                        continue;
                    }

                    var tag = data.Substring(dataPtr + 1, textDelimiterPtr - dataPtr - 1).Trim();

                    // NOTE: This command does not parse special attributes.
                    var command = tag;

                    // parse the attributes
                    var attributes = new NameValueCollection();

                    // Attributes are parsed by hand, not as XML: only name="value" pairs are read,
                    // and parsing stops at the first token with no '='.
                    var pos = tag.IndexOf(" ", StringComparison.Ordinal);
                    if (pos > 0)
                    {
                        // otherwise we had attributes to pull apart
                        command = tag.Substring(0, pos);
                        tag = tag.Substring(pos).Trim();

                        while (tag != "")
                        {
                            pos = tag.IndexOf("=", StringComparison.Ordinal);
                            if (pos > 0)
                            {
                                var name = tag.Substring(0, pos).Trim().ToUpper();
                                tag = tag.Substring(pos + 1).Trim();
                                pos = tag.IndexOf("\"", StringComparison.Ordinal);
                                if (pos >= 0)
                                {
                                    tag = tag.Substring(pos + 1).Trim();
                                    pos = tag.IndexOf("\"", StringComparison.Ordinal);
                                    if (pos >= 0)
                                    {
                                        var value = tag.Substring(0, pos);
                                        attributes.Add(name, value);
                                        tag = tag.Substring(pos + 1).Trim();
                                    }
                                }
                            }
                            else
                            {
                                // attributes weren't in a valid AttributeName="val" so clear
                                // the syntax tags that we know how to parse
                                tag = "";
                            }
                        }
                    }

                    // see if this is a special tag and handle it
                    switch (command.ToUpper())
                    {
                        // commands that we can safely ignore
                        case "/SETUP":
                        case "HTML":
                        case "/HTML":
                        case "/CENTER":
                        case "NEWPAGE":

                            break;
                        case "SETUP":
                            PageSetup(attributes);
                            break;

                        // basic printer tags
                        case "BR":
                        // "BR /" reaches here only if the tag has no attributes; with a space,
                        // command is cut to "BR" anyway.
                        case "BR /":
                            LineFeed();
                            break;
                        case "B":
                        case "BOLD":
                            EmphasizedOn();
                            break;
                        case "/B":
                        case "/BOLD":
                            EmphasizedOff();
                            break;
                        case "U":
                        case "UNDERLINE":
                            UnderlineOn();
                            break;
                        case "/U":
                        case "/UNDERLINE":
                            UnderlineOff();
                            break;
                        case "R":
                        case "REVERSE":
                            ReverseOn();
                            break;
                        case "/R":
                        case "/REVERSE":
                            ReverseOff();
                            break;
                        case "RED":
                            PrintRed();
                            break;
                        case "/RED":
                            PrintBlack();
                            break;
                        case "COLOR":
                            var color = Color.FromArgb(
                                GetAttributeInt(attributes, "r", 0),
                                GetAttributeInt(attributes, "g", 0),
                                GetAttributeInt(attributes, "b", 0));
                            SetTextColor(color);
                            break;
                        case "/COLOR":
                            // reset to balck
                            SetTextColor(Color.Black);
                            break;
                        case "FONTB":
                            FontB();
                            // FontWidth follows the selected font so that later width measures use
                            // the matching glyph width.
                            FontWidth = FontBWidth;
                            break;
                        case "/FONTB":
                            FontA();
                            FontWidth = FontAWidth;
                            break;
                        case "HIGH":
                            DoubleHeight();
                            // HIGH makes glyphs taller, not wider, so the width factor stays 1.
                            WidthFactor = 1;
                            break;
                        case "WIDE":
                            WidthFactor = 2;
                            DoubleWidth();
                            break;
                        case "BIG":
                            WidthFactor = 2;
                            QuadrupleSize();
                            break;
                        case "/HIGH":
                        case "/WIDE":
                        case "/BIG":
                            NormalSize();
                            WidthFactor = 1;
                            break;

                        // ESCape Processor
                        case "ESC":
                            // ESC content is raw decimal bytes. A bad sequence is only traced, and
                            // parsing continues after the closing tag.
                            var sequence = GetElementValue(data, ref textDelimiterPtr);
                            try
                            {
                                WriteCommand(ConvertSequence(sequence));
                            }
                            catch (Exception)
                            {
                                Trace.Trc("Error converting escape sequence: ESC {0}", sequence);
                            }
                            break;

                        // tags used to position text on lines
                        case "CENTER":
                            text = GetElementValue(data, ref textDelimiterPtr);
                            // With a col attribute, text is centred on that column; without one,
                            // it is centred on the whole line. For example, on a 504-wide line, 10
                            // chars at 12 units and factor 1 start at (504-120)/2 = 192.
                            var x = (float)GetAttributeInt(attributes, "col", -1);
                            if (x >= 0)
                                x = (x * FontAWidth) - (GetCharsWidth(text) / 2);
                            else
                                x = (PixelsPerLine - GetCharsWidth(text)) / 2;
                            SetPosition(x);
                            AddString(ref text);
                            break;
                        case "RIGHT":
                            text = GetElementValue(data, ref textDelimiterPtr);
                            SetPosition(PixelsPerLine - GetCharsWidth(text));
                            AddString(ref text);
                            break;
                        case "RTAB":
                            text = GetElementValue(data, ref textDelimiterPtr);
                            x = FontAWidth * GetAttributeInt(attributes, "col", CharsPerLine);
                            // A column past the line's right edge, rounded to one decimal, is
                            // clamped to the full line width.
                            if (Math.Round(x, 1) > Math.Round(CharsPerLine * FontAWidth, 1)) x = PixelsPerLine;

                            x -= GetCharsWidth(text);
                            SetPosition(x);
                            AddString(ref text);
                            break;
                        case "LTAB":
                            text = GetElementValue(data, ref textDelimiterPtr);
                            // subtract a theoritical column
                            x = FontAWidth * (GetAttributeInt(attributes, "col", 1) - 1);

                            SetPosition(x);
                            AddString(ref text);
                            break;

                        // barcodes and logos
                        case "BARCODE":
                            var value = GetElementValue(data, ref textDelimiterPtr);
                            ConvertAmp(ref value);
                            PrintBarcode(attributes, value);
                            break;
                        case "LOGO":
                            // A missing, non-numeric or out-of-range logo number falls back to
                            // logo 1.
                            if (!int.TryParse(GetElementValue(data, ref textDelimiterPtr), out var logoNumber)
                                || logoNumber < 1 || logoNumber > 255)
                                logoNumber = 1;
                            PrintLogo(attributes, logoNumber);
                            break;
                        case "BITMAP":
                            Bitmap bitmap = null;
                            var imageConverted = GetElementValue(data, ref textDelimiterPtr);
                            if (imageConverted != "")
                            {
                                // Content is base64 image data; bad base64 or image data throws
                                // out of Decode.
                                bitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(imageConverted)));
                            }

                            if (bitmap != null)
                            {
                                PrintBitmap(bitmap, attributes);
                            }

                            break;

                        // special handling for newpage command
                        case "/NEWPAGE":
                        case "NEWPAGE/":
                            // Ends this pass; Decode(string) calls again from the current position
                            // for the next page.
                            stopPrint = true;
                            break;
                        case "CHARSPERLINE":
                            // Throws if the content is not an integer.
                            charsPerLineOverride = Convert.ToInt32(GetElementValue(data, ref textDelimiterPtr));
                            break;
                        case "HR":
                        case "HR/":
                            // The first character of HRCHAR, default '-', is repeated CharsPerLine
                            // times, then a line feed follows.
                            string hrLine = new string((attributes.AllKeys.Any(k => k == "HRCHAR") && !string.IsNullOrWhiteSpace(attributes["HRCHAR"])) ? attributes["HRCHAR"][0] : '-', CharsPerLine);
                            AddString(ref hrLine);
                            LineFeed();
                            break;
                        default:
                            // "unsave" special characters
                            textDelimiterPtr = 0;
                            break;
                    }
                    // if we didn't use this one, convert the < sign and just store the data away with the text
                    if (textDelimiterPtr > 0)
                    {
                        // remember the new position; we parsed a command
                        dataPtr = textDelimiterPtr;
                    }
                    else
                    {
                        // no special command: just store up the "<" and move on
                        text += "<";
                    }
                }
                else
                {
                    // NORMAL collection of the text
                    text += data[dataPtr].ToString();
                }
            }
            // we have some printing to do, otherwise it was all formatting commands
            AddString(ref text);
            // EndPage runs for every pass, while EndDocument runs only on the last one.
            EndPage();

            if (!stopPrint)
                EndDocument();

            // Points just past the page-break tag, or at data.Length when done.
            textPtr = dataPtr;

            return stopPrint;
        }
    }
}
