/*
 * Holds one constraint element. Type, name, conditions and notnull come from attributes, while
 * extra and comment come from child elements. Every value keeps the raw string read from XML, so
 * notnull is not parsed into a boolean.
 */
using System;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "constraint")]
    public class Constraint
    {
        [XmlElement(ElementName = "extra")]
        public Extra Extra { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "conditions")]
        public string Conditions { get; set; }
        [XmlAttribute(AttributeName = "notnull")]
        public string Notnull { get; set; }
        [XmlElement(ElementName = "comment")]
        public string Comment { get; set; }
    }
}
