#region Using directives

using System.Collections.Generic;

#endregion

namespace QUAVORIX.DbHelper.Xml {
    // these classes represent the structure of the tables as read from the XML file
    internal class Constraint {
        #region Fields and Properties

        public List<Extra> Extras = new List<Extra>(); // optional extra code

        /// <summary>
        /// Exactly one owner is set: the table for table constraints, the field for column
        /// constraints.
        /// </summary>
        private readonly Table table; // set IFF this is a table constraint
        public Field Field; // set IFF this is a column constraint
        private string name;
        /// <summary>
        /// A column constraint takes its table from its field, so it stays correct if Field.Table
        /// is reassigned.
        /// </summary>
        public Table Table => this.Field != null ? this.Field.Table : this.table; // the underlying table

        public string Name {
            // Primary keys are always named "pk_<table>", even if a name was set. An unnamed
            // unique constraint becomes "unq_<table>", so two unnamed unique constraints on one
            // table get the same name.
            get {
                if (this.IsPrimaryKey)
                    return "pk_" + this.Table.Name;
                else if (this.IsUnique && string.IsNullOrEmpty(this.name))
                    return "unq_" + this.Table.Name;
                return this.name;
            }
            set { this.name = value; }
        }
        public string Type;
        /// <summary>
        /// Kind checks compare Type exactly, so other casing or spacing matches none of them.
        /// </summary>
        public bool IsPrimaryKey => this.Type == "PRIMARY KEY";

        public bool IsUnique => this.Type == "UNIQUE";

        public bool IsForeignKey => this.Type == "REFERENCES";
        public string Conditions; // optional conditions for update 
        public bool OnDeleteCascade; // relevant only for foreign key
        public bool OnDeleteSetNull; // relevant only for foreign key
        #endregion

        #region Constructors

        public Constraint(Table owner) {
            this.table = owner;
        }

        public Constraint(Field owner) {
            this.Field = owner;
        }

        #endregion
    }
}
