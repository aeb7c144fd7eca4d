/*
 * Maps a table element as a Statement. Besides the inherited members, it holds the sequence-cache
 * attribute string, an extra child, and repeated constraint and index children gathered into lists
 * without wrapper elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "table")]
    public class Table : Statement
    {
        [XmlAttribute(AttributeName = "sequence-cache")]
        public string SequenceCache { get; set; }
        [XmlElement(ElementName = "extra")]
        public Extra Extra { get; set; }
        [XmlElement(ElementName = "constraint")]
        public List<Constraint> Constraint { get; set; }
        [XmlElement(ElementName = "index")]
        public List<Index> Index { get; set; }
    }
}
