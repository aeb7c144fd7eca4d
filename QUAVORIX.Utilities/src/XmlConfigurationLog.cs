using System.IO;
using System.Text;
using System.Xml;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Builds the configuration log of a program as XML, as the Admin reads it (a list of Detail
    /// under the root, TillConfiguration for a till): one Detail per logged item, with its section
    /// ("1.System", "2.Devices", ...) as Grouping, its name as Type, its value as Information1 and
    /// its additional information as Information2. CloseAndGetArray ends the document and gives its
    /// UTF-8 bytes.
    /// </summary>
    public class XmlConfigurationLog
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly XmlWriter writer;
        private readonly string rootName;

        public XmlConfigurationLog()
            : this("TillConfiguration")
        {
        }

        public XmlConfigurationLog(string rootName)
        {
            this.rootName = rootName;
            writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
            writer.WriteStartElement(rootName);
        }

        /// <summary>
        /// Adds a line to <paramref name="section"/>.
        /// </summary>
        public void LogConfigurationLine(string section, string name, string value, string additionalInfo = "")
        {
            writer.WriteStartElement("Detail");
            writer.WriteElementString("Grouping", section ?? "");
            writer.WriteElementString("Type", name ?? "");
            writer.WriteElementString("Information1", value ?? "");
            writer.WriteElementString("Information2", additionalInfo ?? "");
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
            return Encoding.UTF8.GetString(stream.ToArray()) + "</" + rootName + ">";
        }

        public byte[] CloseAndGetArray()
        {
            writer.WriteEndDocument();
            writer.Flush();
            return stream.ToArray();
        }
    }
}
