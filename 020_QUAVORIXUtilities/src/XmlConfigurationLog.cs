using System.IO;
using System.Text;
using System.Xml;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Builds the configuration log of a program as XML: one element per section ("1.System",
    /// "2.Devices", ...) holding one Line element per logged item, with its name, value and
    /// additional information. CloseAndGetArray ends the document and gives its UTF-8 bytes.
    /// </summary>
    public class XmlConfigurationLog
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly XmlWriter writer;
        private string currentSection;
        private readonly string rootName;

        public XmlConfigurationLog()
            : this("Configuration")
        {
        }

        public XmlConfigurationLog(string rootName)
        {
            this.rootName = rootName;
            writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
            writer.WriteStartElement(rootName);
        }

        /// <summary>
        /// Adds a line to <paramref name="section"/>; lines of one section are expected together.
        /// </summary>
        public void LogConfigurationLine(string section, string name, string value, string additionalInfo = "")
        {
            if (currentSection != section)
            {
                if (currentSection != null)
                {
                    writer.WriteEndElement();
                }
                writer.WriteStartElement("Section");
                writer.WriteAttributeString("Name", section);
                currentSection = section;
            }
            writer.WriteStartElement("Line");
            writer.WriteAttributeString("Name", name ?? "");
            writer.WriteAttributeString("Value", value ?? "");
            writer.WriteAttributeString("Info", additionalInfo ?? "");
            writer.WriteEndElement();
        }

        /// <summary>
        /// One line a plug-in adds to the configuration log.
        /// </summary>
        public class ConfigurationLogData
        {
            public string Section;
            public string Name;
            public string Value;
            public string AdditionalInfo;
        }

        /// <summary>
        /// The document logged so far as text, with its open elements closed; logging can go on.
        /// </summary>
        public string GetString()
        {
            writer.Flush();
            var text = new StringBuilder(Encoding.UTF8.GetString(stream.ToArray()));
            if (currentSection != null)
            {
                text.Append("</Section>");
            }
            return text.Append("</" + rootName + ">").ToString();
        }

        public byte[] CloseAndGetArray()
        {
            writer.WriteEndDocument();
            writer.Flush();
            return stream.ToArray();
        }
    }
}
