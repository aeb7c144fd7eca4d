/*
 * Maps a comment element to a Statement whose text content becomes Text.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "comment")]
    public class Comment : Statement
    {
        [XmlText()]
        public string Text { get; set; }
    }
}
