using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.DbUpdate.Shared.Models
{
    /// <summary>
    /// Identifies a component by name and version, and carries the dependencies that kept it from
    /// being installed.
    /// </summary>
    [Serializable]
    public class ComponentVersion
    {
        public readonly string Name;
        public readonly Version Version;
        /// <summary>
        /// This is always non-null after construction, which GetErrorMessage relies on when it
        /// calls Any().
        /// </summary>
        public List<ComponentVersion> MissingDependencies;

        /// <summary>
        /// For the serializer (019's makes the object first and then sets its fields).
        /// </summary>
        public ComponentVersion() : this(null, null)
        {
        }

        public ComponentVersion(string name, Version version)
        {
            Name = name;
            Version = version;
            MissingDependencies = new List<ComponentVersion>();
        }

        public override bool Equals(object obj)
        {
            var compare = obj as ComponentVersion;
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

            // The lists are compared element by element, so separately built lists with the same
            // contents are equal.
            if (!MissingDependencies.SequenceEqual(compare.MissingDependencies))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // MissingDependencies is left out of the hash. Equal objects still hash the same.
            return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ (Version != null ? Version.GetHashCode() : 0);
        }
    }
}
