/*
 * Maps the alter-table-add XML element onto a Statement without adding members.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "alter-table-add")]
    public class AlterTableAdd : Statement
    {
    }
}
