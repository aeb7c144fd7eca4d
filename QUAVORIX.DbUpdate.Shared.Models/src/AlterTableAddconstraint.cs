/*
 * Maps the alter-table-addconstraint element to a Statement that carries one nested constraint
 * child element.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "alter-table-addconstraint")]
    public class AlterTableAddconstraint : Statement
    {
        [XmlElement(ElementName = "constraint")]
        public Constraint Constraint { get; set; }
    }
}
