/*
 * Maps the alter-table-dropconstraint element to a Statement that carries one nested constraint
 * child element.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "alter-table-dropconstraint")]
    public class AlterTableDropconstraint : Statement
    {
        [XmlElement(ElementName = "constraint")]
        public Constraint Constraint { get; set; }
    }
}
