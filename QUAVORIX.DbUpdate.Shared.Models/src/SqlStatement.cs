/*
 * Maps an sql-statement element whose SQL body is written and read as a CDATA section. Content
 * holds the text and is skipped by the serializer. CDataContent is the XML-facing view: on write
 * it wraps Content in a fresh CDATA node, and on read it copies the node's value back.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "sql-statement")]
    public class SqlStatement : Statement
    {
        [XmlAttribute(AttributeName = "db-type")]
        public string DbType { get; set; }
        [XmlIgnore()]
        public string Content { get; set; }
        [XmlText()]
        public XmlNode[] CDataContent
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                return new XmlNode[] { doc.CreateCDataSection(Content) };
            }
            set
            {
                if (value == null)
                {
                    Content = null;
                    return;
                }

                // The setter accepts exactly one text node. A body that arrives as several nodes,
                // or as none, throws here.
                if (value.Length != 1)
                {
                    throw new InvalidOperationException(string.Format(
                        "Invalid array length {0}", value.Length));
                }

                XmlNode node = value[0];

                if (node == null)
                {
                    throw new InvalidOperationException("Invalid node type");
                }

                Content = node.Value;
            }
        }
    }
}
