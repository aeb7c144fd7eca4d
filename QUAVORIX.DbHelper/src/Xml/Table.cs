#region Using directives

using System.Collections.Generic;

#endregion

namespace QUAVORIX.DbHelper.Xml {
    // these classes represent the structure of the tables as read from the XML file
    internal class Table {
        #region Fields and Properties

        public string Name; // the name of the table
        public string PrimaryKeyName // the name of the primary key
        {
            // Returns the first field that has a PRIMARY KEY constraint, or "" if none. A
            // composite key reports only its first column.
            get {
                foreach (Field f in this.Fields) {
                    if (f.IsPrimaryKey)
                        return f.Name;
                }
                return "";
            }
        }
        public string Comment; // the comment for this table
        public List<Field> Fields = new List<Field>(); // all fields
        public List<Constraint> Constraints = new List<Constraint>(); // all constraints (PK only)
        public List<Index> Indexes = new List<Index>(); // all indexes
        public List<Extra> Extras = new List<Extra>(); // optional extra code
        public int SequenceCache;
        #endregion

    }
}
