/*
 * Maps a dependency element. Its name and minver child elements stay as strings, and minver is not
 * parsed into a version here.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "dependency")]
    public class Dependency
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "minver")]
        public string Minver { get; set; }

    }
}
