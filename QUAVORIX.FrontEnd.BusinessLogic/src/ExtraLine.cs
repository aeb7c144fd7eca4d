/*
 * Models one extra printout line with bold, high and center flags, and writes it, and trees of
 * XmlElementContainer, through XmlStringWriter. A line becomes a "line" element with bold, high,
 * center and text children in that order, and a collection of lines is wrapped in one
 * "extra-lines" element. Container trees are written depth first: start tag, then every name/value
 * pair as a field, then each child recursively, so values always come before child elements.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class ExtraLine
    {
        public bool Bold { get; set; }
        public bool High { get; set; }
        public bool Center { get; set; }
        public string Text { get; set; }

        public ExtraLine()
        {
        }

        public ExtraLine(string text)
        {
            Text = text;
        }

        public ExtraLine(bool bold, bool high, bool center, string text)
        {
            Bold = bold;
            High = high;
            Center = center;
            Text = text;
        }

        public void XmlWrite(XmlStringWriter writer)
        {
            // The wrapper opens "line" here and writes its end tag when disposed, so the element
            // is closed even if a child write throws.
            using (XmlElementWriterWrapper wrapper = new XmlElementWriterWrapper(writer, "line"))
            {
                writer.WriteElement("bold", (object)Bold);
                writer.WriteElement("high", (object)High);
                writer.WriteElement("center", (object)Center);
                writer.WriteElement("text", (object)Text);
            }
        }
    }

    public static class XmlStringWriterExtension
    {
        /// <summary>
        /// An empty collection still writes an empty "extra-lines" element.
        /// </summary>
        public static void WriteElement(this XmlStringWriter writer, IEnumerable<ExtraLine> extraLineCollection)
        {
            using (new XmlElementWriterWrapper(writer, "extra-lines"))
            {
                foreach (ExtraLine extra in extraLineCollection)
                {
                    extra.XmlWrite(writer);
                }
            }
        }

        public static void WriteElement(this XmlStringWriter writer, XmlElementContainer element)
        {
            try
            {
                writer.WriteStartElement(element.Name);
                foreach (XmlElementContainer.ElementValue ev in element.Values)
                {
                    writer.WriteField(ev.Name, ev.Value);
                }
                foreach (XmlElementContainer sub in element.Childs)
                {
                    WriteElement(writer, sub);
                }
            }
            finally
            {
                // Running in finally keeps start and end tags paired when a nested value or child
                // write throws.
                writer.WriteEndElement();
            }
        }
    }
}
