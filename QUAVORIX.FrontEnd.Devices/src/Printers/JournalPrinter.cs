/*
 * Produces a plain-text copy of a receipt. Each character counts as one unit of width on a
 * 40-column line; formatting calls append text, spaces, line breaks or a dashed cut line to a
 * StringBuilder, and Print returns its contents after decoding.
 */
using System.Text;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class JournalPrinter : PrinterBase
    {
        private readonly StringBuilder outputBuffer;

        public JournalPrinter(DevManager owner) : base(owner)
        {
            outputBuffer = new StringBuilder();

            FontAWidth = FontBWidth = FontWidth = 1;

            WidthFactor = 1;
            CharsPerLine = 40;
            Enabled = true;
        }

        protected override void LineFeed()
        {
            outputBuffer.Append("\r\n");
            CursorPosition = 0;
        }

        protected override void SetPosition(float pixel)
        {
            // Pads with spaces up to the target column and never moves back. The small subtraction
            // keeps a target a hair above a whole number from adding an extra space; for example,
            // cursor 3 and target 5 give exactly two spaces.
            pixel -= 0.001f;

            while (CursorPosition < pixel)
            {
                outputBuffer.Append(' ');
                CursorPosition++;
            }
        }

        protected override void CutReceipt()
        {
            // A 40-dash line marks the cut, ending with a bare newline, unlike LineFeed's carriage
            // return and newline.
            outputBuffer.Append(new string('-', 40) + "\n");
            CursorPosition = 0;
        }

        protected override void StartDocument()
        {
            outputBuffer.Length = 0;
        }

        protected override void AddString(ref string data)
        {
            ConvertAmp(ref data);
            outputBuffer.Append(data);
            CursorPosition += data.Length;
            data = "";
        }

        /// <summary>
        /// Returns everything in outputBuffer after decoding; the buffer is emptied only in
        /// StartDocument.
        /// </summary>
        public string Print(string data)
        {
            Decode(data);

            return outputBuffer.ToString();
        }
    }
}
