/*
 * Maps the root database element, which holds one package child and the sver attribute. Equals
 * compares the package and sver. GetHashCode hashes ToString, which this class does not override,
 * so every instance shares one hash and stays consistent with Equals.
 */
using System.Xml.Serialization;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    [XmlRoot(ElementName = "database")]
    public class Database
    {
        [XmlElement(ElementName = "package")]
        public Package Package { get; set; }
        [XmlAttribute(AttributeName = "sver")]
        public string Sver { get; set; }

        public override bool Equals(object obj)
        {
            var compare = obj as Database;
            if (compare == null)
            {
                return false;
            }

            // Package.Equals runs first, so a null Package on this instance throws
            // NullReferenceException instead of returning false.
            return this.Package.Equals(compare.Package) && this.Sver == compare.Sver;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
