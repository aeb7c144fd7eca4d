/*
 * Maps an extra element to its db-type attribute and its text content, keeping both as raw
 * strings.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "extra")]
    public class Extra
    {
        [XmlAttribute(AttributeName = "db-type")]
        public string Dbtype { get; set; }
        [XmlText()]
        public string Text { get; set; }
    }
}
