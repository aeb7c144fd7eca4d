/*
 * Base class of the statement types that a package lists under sql. It gives each one a name
 * attribute, an optional comment child and repeated field children collected into one list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    public class Statement
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "comment")]
        public Comment Comment { get; set; }
        [XmlElement(ElementName = "field")]
        public List<Field> Field { get; set; }
    }
}
