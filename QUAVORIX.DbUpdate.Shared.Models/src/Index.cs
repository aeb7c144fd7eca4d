/*
 * Maps an index element as a Statement with an optional extra child. Table-name, unique and fields
 * are plain attribute strings, so fields is not split into column names here.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "index")]
    public class Index : Statement
    {
        [XmlElement(ElementName = "extra")]
        public Extra Extra { get; set; }
        [XmlAttribute(AttributeName = "table-name")]
        public string TableName { get; set; }
        [XmlAttribute(AttributeName = "unique")]
        public string Unique { get; set; }
        [XmlAttribute(AttributeName = "fields")]
        public string Fields { get; set; }
    }
}
