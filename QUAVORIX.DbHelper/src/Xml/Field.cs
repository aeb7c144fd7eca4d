#region Using directives

using System.Collections.Generic;

#endregion

namespace QUAVORIX.DbHelper.Xml {
    // these classes represent the structure of the tables as read from the XML file
    internal class Field {
        #region Fields and Properties

        /// <summary>
        /// Back reference used by Constraint.Table for column constraints.
        /// </summary>
        public Table Table;
        public List<Constraint> Constraints = new List<Constraint>();

        public string Name; // the name of the field
        public string Comment; // the comment for the field
        public string Type; // the type of the field

        // ReSharper disable CSharpWarnings::CS1591
        public string Size; // the size of the field in the database design
        public string Default; // the default value of the field in case of INSERT command
        public bool NotNull; // true if the database may not store null here
        /// <summary>
        /// Distinguishes an explicit NotNull=false from a value that was never given.
        /// </summary>
        public bool NotNullSpecified;

        // ReSharper restore CSharpWarnings::CS1591
        public bool IsPrimaryKey {
            // True if any column constraint is a primary key; table-level constraints in
            // Table.Constraints are not consulted.
            get {
                foreach (Constraint c in this.Constraints) {
                    if (c.IsPrimaryKey)
                        return true;
                }
                return false;
            }
        }

        public bool IsUnique {
            get {
                foreach (Constraint c in this.Constraints) {
                    if (c.IsUnique)
                        return true;
                }
                return false;
            }
        }

        public bool IsForeignKey {
            get {
                foreach (Constraint c in this.Constraints) {
                    if (c.IsForeignKey)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region Constructors

        public Field(Table owner) {
            this.Table = owner;
        }

        #endregion
    }
}
