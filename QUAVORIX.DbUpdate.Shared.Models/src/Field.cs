/*
 * Maps a field element of a statement. Type, name, db-type, size, notnull and default are read
 * from attributes as plain strings. A single comment child becomes a Comment statement.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "field")]
    public class Field
    {
        /// <summary>
        /// Because XmlElement sits on a list, each constraint element directly under field is added
        /// to this list, with no wrapper element expected.
        /// </summary>
        [XmlElement(ElementName = "constraint")]
        public List<Constraint> Constraint { get; set; }
        [XmlElement(ElementName = "comment")]
        public Comment Comment { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "db-type")]
        public string Dbtype { get; set; }
        [XmlAttribute(AttributeName = "size")]
        public string Size { get; set; }
        [XmlAttribute(AttributeName = "notnull")]
        public string Notnull { get; set; }
        [XmlAttribute(AttributeName = "default")]
        public string Default { get; set; }
    }
}
