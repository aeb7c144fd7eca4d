/*
 * Maps a package element with name and version attributes. A dependencies wrapper holds dependency
 * items, and an sql wrapper holds children that become typed Statement subclasses chosen by
 * element name. Equals compares name, version and then the two lists. GetHashCode hashes ToString,
 * which this class does not override, so all instances share one hash.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "package")]
    public class Package
    {
        [XmlArray("dependencies")]
        [XmlArrayItem("dependency")]
        public List<Dependency> Dependencies { get; set; }
        /// <summary>
        /// Each XmlArrayItem ties one child element name under sql to a Statement subclass, so the
        /// list holds mixed types in document order. A new statement kind needs its own entry here.
        /// </summary>
        [XmlArray("sql")]
        [XmlArrayItem(typeof(Table), ElementName = "table")]
        [XmlArrayItem(typeof(AlterTableAdd), ElementName = "alter-table-add")]
        [XmlArrayItem(typeof(AlterTableModify), ElementName = "alter-table-modify")]
        [XmlArrayItem(typeof(AlterTableDropconstraint), ElementName = "alter-table-dropconstraint")]
        [XmlArrayItem(typeof(AlterTableAddconstraint), ElementName = "alter-table-addconstraint")]
        [XmlArrayItem(typeof(Index), ElementName = "index")]
        [XmlArrayItem(typeof(SqlStatement), ElementName = "sql-statement")]
        [XmlArrayItem(typeof(Comment), ElementName = "comment")]
        public List<Statement> Statements { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        public override bool Equals(object obj)
        {
            var compare = obj as Package;
            if (compare == null)
            {
                return false;
            }

            if (Name != compare.Name)
            {
                return false;
            }

            if (Version != compare.Version)
            {
                return false;
            }

            // object.Equals returns true when both lists are null; otherwise it defers to
            // List.Equals, which List<T> inherits as reference equality.
            if (!object.Equals(Dependencies, compare.Dependencies))
            {
                return false;
            }

            // Statements.Equals is called directly, so a null Statements on this package throws,
            // and a non-null list matches only the same list instance.
            if (!Statements.Equals(compare.Statements))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
