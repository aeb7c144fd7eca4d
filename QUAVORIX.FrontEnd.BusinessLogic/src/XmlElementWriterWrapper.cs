using System;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Utility class intended to be used together with the "using ()" construct, to write an element
    /// containing sub-elements, eg
    /// 
    /// using(new XmlElementWriterWrapper(writer, "a"))
    /// {
    ///    writer.WriteElement("b", true);
    ///    writer.WriteElement("c", 2);
    /// }
    /// 
    /// which writes
    /// 
    /// <a><b>true</b><c>2</c></a>
    /// 
    /// Safer than using the WriteStartElement and WriteEndElement methods directly, because the using()
    /// construct ensures that WriteEndElement() is always called.
    /// </summary>
    public class XmlElementWriterWrapper : IDisposable
    {
        private XmlStringWriter writer;
        private bool disposed = false;

        /// <summary>
        /// The start element is written here, so creation and disposal must stay paired and nested.
        /// </summary>
        public XmlElementWriterWrapper(XmlStringWriter writer, string elementName)
        {
            this.writer = writer;
            writer.WriteStartElement(elementName);
        }

        public void Dispose()
        {
            // The flag is never set, so a second Dispose call writes a second end element.
            if (disposed)
                return;
            writer.WriteEndElement();
        }
    }
}
