/*
 * Turns a small HTML-like receipt markup into calls on virtual printer hooks, which device
 * subclasses override to emit their own command bytes. Decode scans the text one character at a
 * time and collects plain text, flushing it through AddString whenever a tag starts. It then
 * splits each tag into an element name and quoted attributes and dispatches on the uppercased
 * name. Horizontal placement is worked out in pixels: columns use FontAWidth, the line is
 * FontAWidth times CharsPerLine, and text width comes from GetCharsWidth, which the font and size
 * tags keep current through FontWidth and WidthFactor. A NEWPAGE-close tag ends a pass early, and
 * the returned pointer lets the next pass resume after it.
 */
using QUAVORIX.Core.Debug;
namespace QUAVORIX.FrontEnd.Devices
{
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Xml;

    public abstract class PrinterBase
	{
		/// <summary>
		/// Supplies stored bitmaps for BITMAP tags that carry no inline image data.
		/// </summary>
		protected DevManager Owner;
		/// <summary>
		/// Decode will not start while this is false, and it stops partway through the text as soon
		/// as it becomes false.
		/// </summary>
		public bool Enabled = true;

		protected string Name;

		private float fontAWidth;
		private float fontBWidth;
		private float fontWidth;
		private int charsPerLine;
		private int widthFactor;
		/// <summary>
		/// -1 means no override; any other value replaces charsPerLine in CharsPerLine. A
		/// CHARSPERLINE tag sets it, and each Decode(string) call clears it again.
		/// </summary>
		internal int charsPerLineOverride = -1;

		#region event PrinterUnavailable
		public event EventHandler PrinterUnavailable;
		protected virtual void OnPrinterUnavailable()
		{
			if (PrinterUnavailable != null) PrinterUnavailable(this, EventArgs.Empty);
		}
		#endregion

		protected PrinterBase(DevManager owner)
		{
			this.Owner = owner;
		}

		public bool IsEnabled => Enabled;

		public virtual bool IsReady => true;

		public virtual bool NearPaperEnd => false;

		/// <summary>
		/// The default reports success without storing anything.
		/// </summary>
		public virtual bool StoreBitmaps(Bitmap[] bitmaps)
        {
            return true;
        }

        #region common font properties
		protected virtual float FontAWidth
		{
			get { return fontAWidth; }
			set { fontAWidth = value; }
		}
		protected virtual float FontBWidth
		{
			get { return fontBWidth; }
			set { fontBWidth = value; }
		}
		protected virtual float FontWidth
		{
			get { return fontWidth; }
			set { fontWidth = value; }
		}
		protected virtual int CharsPerLine
		{
			get { return charsPerLineOverride == -1 ? charsPerLine : charsPerLineOverride; }
			set { charsPerLine = value; }
		}
		protected virtual int WidthFactor
		{
			get { return widthFactor; }
			set { widthFactor = value; }
		}
		protected virtual float CursorPosition {get; set;}
		#endregion

		#region calculated properties
		/// <summary>
		/// Line width in pixels, always measured in font A; for example, 13 pixels times 44
		/// characters gives 572.
		/// </summary>
		protected int PixelsPerLine => Convert.ToInt32(FontAWidth * CharsPerLine);
		#endregion

		#region "core" print functions
		protected virtual void PageSetup(NameValueCollection attributes)
		{
		}
		protected virtual void StartDocument()
		{
		}
		protected virtual void EndDocument()
		{
		}
		protected virtual void StartPage()
		{
		}
		protected virtual void EndPage()
		{
		}
		public virtual void Reset()
		{
		}
		protected virtual void LineFeed()
		{
		}
		protected virtual void EmphasizedOn()
		{
		}
		protected virtual void EmphasizedOff()
		{
		}
		protected virtual void UnderlineOn()
		{
		}
		protected virtual void UnderlineOff()
		{
		}
		protected virtual void ReverseOn()
		{
		}
		protected virtual void ReverseOff()
		{
		}
		protected virtual void PrintRed()
		{
		}
		protected virtual void PrintBlack()
		{
		}
		protected virtual void SetTextColor(Color color)
		{
		}
		protected virtual void FontA()
		{
		}
		protected virtual void FontB()
		{
		}
		protected virtual void DoubleWidth()
		{
		}
		protected virtual void DoubleHeight()
		{
		}
		protected virtual void QuadrupleSize()
		{
		}
		protected virtual void NormalSize()
		{
		}
		/// <summary>
		/// Text width in pixels for the current font and size; for example, 4 characters at
		/// FontWidth 10 with WidthFactor 2 give 80.
		/// </summary>
		protected virtual float GetCharsWidth(string chars)
		{
			return chars.Length * WidthFactor * FontWidth;
		}
		protected virtual void SetPosition(float pixel)
		{
		}
		protected virtual void CutReceipt()
		{
		}
		protected virtual void PrintBarcode(NameValueCollection attributes, string barcode)
		{
		}
		protected virtual void PrintLogo(NameValueCollection attributes, int logoNumber)
		{
		}
		protected virtual void PrintBitmap(Bitmap bitmap, NameValueCollection attributes)
		{
		}
		#endregion

		#region "help"-functions
		/// <summary>
		/// Parses comma-separated decimal byte values, so "27,64" gives {27, 64}. byte.Parse throws
		/// on non-numeric entries or values outside 0 to 255, and the ESC case catches that.
		/// </summary>
		protected byte[] ConvertSequence(string sequence)
		{
			string[] a = sequence.Split(new[]{','});
			byte[] buffer = new byte[a.Length];
			for (int i=0; i<a.Length; i++)
			{
				buffer[i] = byte.Parse(a[i]);
			}
			return buffer;
		}

		/// <summary>
		/// Decodes the five predefined XML entities in place; text without an '&amp;' is left as it
		/// is.
		/// </summary>
		protected void ConvertAmp(ref string data)
		{
			if (data.IndexOf("&")>=0)
			{
				data = data.Replace("&lt;", "<");
				data = data.Replace("&gt;", ">");
				data = data.Replace("&quot;", "\"");
				data = data.Replace("&apos;", "'");
				// &amp; is replaced last so that &amp;lt; becomes &lt; and not <.
				data = data.Replace("&amp;", "&");
			}
		}

		/// <summary>
		/// Called with endIndex on the '&gt;' of an opening tag. It returns the text up to the next
		/// '&lt;' and leaves endIndex on the '&gt;' of the closing tag, so Decode resumes after the
		/// whole element; for "&lt;RIGHT&gt;9.50&lt;/RIGHT&gt;" it returns "9.50".
		/// </summary>
		private string GetElementValue(string data, ref int endIndex)
		{
			int startIndex = endIndex + 1;
			endIndex = data.IndexOf('<', endIndex);
			string value = data.Substring(startIndex, endIndex - startIndex);
			endIndex = data.IndexOf('>', endIndex);
			return value;
		}

		/// <summary>
		/// The name is uppercased because Decode stores attribute names in upper case. A value with
		/// a leading or trailing '%' is taken as a percentage of CharsPerLine using integer
		/// division, so "70%" on a 42-character line gives 29. A value that cannot be parsed yields
		/// the default.
		/// </summary>
		private int GetAttributeInt(NameValueCollection attributes, string attributeName, int defaultValue)
		{
			string a = attributes[attributeName.ToUpper()];
			if (a == null) return defaultValue;

			// check for percentual values like 70%
			bool perc = a.StartsWith("%") || a.EndsWith("%");
			a = a.Trim(new[]{'%'});

			try
			{
				int val = Convert.ToInt32(a);
				return perc ? (CharsPerLine * val / 100) : val;
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Rebuilds one element from its name, attributes and inner text, lowercasing the attribute
		/// names; values and text are inserted exactly as given.
		/// </summary>
		protected string RebuildXml(string elementName, NameValueCollection attributes, string innerText)
		{
			string xml = "<" + elementName;
			foreach (string key in attributes.Keys)
			{
				xml += $" {key.ToLower()}=\"{attributes[key]}\"";
			}
			xml += $">{innerText}</{elementName}>";
			return xml;
		}

		/// <summary>
		/// Parses one well-formed element through XmlDocument instead of Decode's own tag
		/// splitting; LoadXml throws on malformed input, and attribute names keep their original
		/// case.
		/// </summary>
		protected void ParseXml(string xml, out NameValueCollection attributes, out string innerText)
		{
			attributes = new NameValueCollection();
			innerText = "";
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			if (doc.DocumentElement != null)
			{
				foreach (XmlAttribute att in doc.DocumentElement.Attributes)
				{
					attributes.Add(att.Name, att.Value);
				}
				innerText = doc.DocumentElement.InnerText;
			}
		}

		/// <summary>
		/// Receives the plain text collected so far; Decode goes on appending to the same string
		/// after each flush, so an override has to empty it.
		/// </summary>
		protected virtual void AddString(ref string data)
		{
		}

		/// <summary>
		/// Receives raw command bytes, both from the ESC tag here and from subclass overrides.
		/// </summary>
		protected virtual void WriteCommand(params byte[] command)
		{
		}
		#endregion

		#region public functions of this implementation
		/// <summary>
		/// Runs decoding passes until one finishes without a page break, so text with two
		/// NEWPAGE-close tags takes three passes.
		/// </summary>
		public virtual void Decode(string data)
		{
			int ptr = 0;
			charsPerLineOverride = -1;		// reset the charsPerLineOverride
			while(Decode(data, ref ptr));
		}

		public virtual bool Decode(string data, ref int textPtr)
		{
			if (!Enabled)
			{
				return false;
			}
			// The document starts only on the first pass; later passes that resume after a page
			// break just open a new page.
			if (textPtr == 0) StartDocument();
			StartPage();
			bool forceStop = false;

			int i = textPtr;
			string s = "";
			for (; Enabled && !forceStop && i<data.Length; i++)
			{
				// skip newlines and carriage return, we do our own
				if (data[i] == '\n' || data[i] == '\r') continue;
				if (data[i] == '<')				// we found a new tag
				{
					AddString(ref s);
					// If no '>' follows, endPos is -1 and the '<' is kept as plain text.
					int endPos = data.IndexOf('>', i);
					if (endPos > 0)
					{
						string elName = data.Substring(i+1,endPos-i-1).Trim();
						string element = elName;
						NameValueCollection attList = new NameValueCollection();
						int attPos = elName.IndexOf(" ", StringComparison.Ordinal);
						// Attributes are read as name="value" pairs. Text without an '=' ends
						// attribute parsing, and a value without quotes adds nothing.
						if (attPos > 0)
						{
							element = elName.Substring(0,attPos);
							elName = elName.Substring(attPos).Trim();
							while (elName != "")
							{
								attPos = elName.IndexOf("=", StringComparison.Ordinal);
								if (attPos > 0)
								{
									string attrname = elName.Substring(0,attPos).Trim().ToUpper();
									elName = elName.Substring(attPos+1).Trim();
									attPos = elName.IndexOf("\"", StringComparison.Ordinal);
									if (attPos >= 0)
									{
										elName = elName.Substring(attPos+1).Trim();
										attPos = elName.IndexOf("\"", StringComparison.Ordinal);
										if (attPos >= 0)
										{
											string attrvalue = elName.Substring(0,attPos);
											attList.Add(attrname, attrvalue);
											elName = elName.Substring(attPos+1).Trim();
										}
									}
								}
								else
									elName = "";
							}
						}
						switch (element.ToUpper())
						{
							// some elements marker that can be skipped...
							case "/SETUP":
							case "HTML":
							case "/HTML":
							case "/CENTER":
							case "NEWPAGE":
								break;
							
							case "SETUP":
								PageSetup(attList);
								break;

							// standard html
							case "BR":
							case "BR /":
								LineFeed();
								break;
							
							// logical font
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
								Color c = Color.FromArgb(GetAttributeInt(attList, "r", 0),
									GetAttributeInt(attList, "g", 0), GetAttributeInt(attList, "b", 0));
								SetTextColor(c);
								break;
							case "/COLOR":
								SetTextColor(Color.Black);
								break;

							// physical font
							case "FONTB":
								// Only FontWidth changes here; column positions still use
								// FontAWidth.
								FontB();
								FontWidth = FontBWidth;
								break;
							case "/FONTB":
								FontA();
								FontWidth = FontAWidth;
								break;

							// Double height keeps single-width spacing, so WidthFactor goes back
							// to 1, while WIDE and BIG double it.
							case "HIGH":
								DoubleHeight();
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

							// ESC-x escape sequence
							case "ESC":
								// The inner text is the byte list, for example <ESC>27,64</ESC>; a
								// list that cannot be converted is traced and otherwise ignored.
								string sv = GetElementValue(data, ref endPos);
								try
								{
									WriteCommand(ConvertSequence(sv));
								}
								catch (Exception)
								{
									Trace.Trc("Error converting escape sequence: ESC {0}", sv);
								}
								break;

							// text positioning commands
							case "CENTER":
								// With a col attribute the text is centred on that column,
								// otherwise on the whole line. At FontAWidth 10, 42 characters per
								// line and a 40-pixel text, col 20 gives 200 - 20 = 180, and no
								// col gives (420 - 40) / 2 = 190.
								s = GetElementValue(data, ref endPos);
								float xpos = GetAttributeInt(attList, "col", -1);
								if (xpos >= 0)
									xpos = xpos * FontAWidth - GetCharsWidth(s)/2;
								else
									xpos = (PixelsPerLine - GetCharsWidth(s)) / 2;
								SetPosition(xpos);
								AddString(ref s);
								break;
							case "RIGHT":
								s = GetElementValue(data, ref endPos);
								SetPosition(PixelsPerLine - GetCharsWidth(s));
								AddString(ref s);
								break;
							case "RTAB":
								s = GetElementValue(data, ref endPos);
								// col is the column where the text ends and defaults to the end of
								// the line; columns past the line are clamped to PixelsPerLine.
								// Both sides are rounded to one decimal so that float noise on the
								// last column does not trigger the clamp.
								xpos = FontAWidth * GetAttributeInt(attList, "col", CharsPerLine);
								if (Math.Round(xpos,1) > Math.Round(CharsPerLine * FontAWidth,1))
									xpos = PixelsPerLine;
								xpos -= GetCharsWidth(s);
								SetPosition(xpos);
								AddString(ref s);
								break;
							case "LTAB":
								s = GetElementValue(data, ref endPos);
								// Columns are 1-based here, so col 1 places text at pixel 0 and
								// col 5 at 4 times FontAWidth.
								xpos = FontAWidth * (GetAttributeInt(attList, "col", 1)-1);
								SetPosition(xpos);
								AddString(ref s);
								break;

							case "BARCODE":
								string barcode = GetElementValue(data, ref endPos);
								ConvertAmp(ref barcode);
								PrintBarcode(attList, barcode);
								break;

							case "LOGO":
								string s2 = GetElementValue(data, ref endPos);
								int logo;
								int.TryParse(s2, out logo);
								// Non-numeric text parses to 0, so anything that cannot be parsed,
								// or is outside 1 to 255, prints logo 1.
								if (logo < 1 || logo > 255) logo = 1;
								PrintLogo(attList, logo);
								break;

							case "BITMAP":
								Bitmap b = null;
								string bitmap = GetElementValue(data, ref endPos);
								// Inline base64 image data takes precedence. Empty content loads
								// the bitmap named by the code attribute from Owner, and a null
								// result prints nothing.
								if (bitmap != "")
								{
									byte[] buffer = Convert.FromBase64String(bitmap);
									var ms = new MemoryStream(buffer);
									b = new Bitmap(ms);
								}
								else
								{
									b = Owner.GetBitmap(Convert.ToString(attList["code"]));
								}
								if (b != null)
								{
									PrintBitmap(b, attList);
								}
								break;

							// break printing to next will occure...
							case "/NEWPAGE":
							case "NEWPAGE/":
								// Leaves the loop after this tag; EndDocument is skipped and the
								// caller resumes at the next character.
								forceStop = true;
								break;

							// allows to override CharsPerLine on the fly
							case "CHARSPERLINE":
								charsPerLineOverride = Convert.ToInt32(GetElementValue(data, ref endPos));
								break;

							case "HR":
							case "HR/":
								// Builds a rule of CharsPerLine copies of the first HRCHAR
								// character, or of '-' when HRCHAR is missing or blank.
								string chars = new string(attList.AllKeys.Any(k => k == "HRCHAR") && !string.IsNullOrWhiteSpace(attList["HRCHAR"]) ? attList["HRCHAR"][0] : '-', CharsPerLine);
								AddString(ref chars);
								LineFeed();
								break;

							// element seems not to be valid
							default:
								// An unknown element resets endPos, so its '<' is printed as text
								// and scanning continues with the next character, printing the tag
								// name literally.
								endPos = 0;
								break;
						}
					}
					if (endPos > 0)
						i = endPos;
					else
						s += "<";			// element not processed, accept '<' as plain text...
				}
				else
				{
					s += data[i];
				}
			}
			// Flushes any text after the last tag before the page is closed.
			AddString(ref s);
			EndPage();
			if (!forceStop)
				EndDocument();

			// After a page break, i is one past the tag's '>', because the loop increments i
			// before it tests forceStop.
			textPtr = i;
			return forceStop;
		}
		#endregion

	}
}
