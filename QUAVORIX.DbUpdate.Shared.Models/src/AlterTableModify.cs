/*
 * Maps the alter-table-modify XML element onto a Statement without adding members.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "alter-table-modify")]
    public class AlterTableModify : Statement
    {
    }
}
