#region Using directives

using System.Collections.Generic;

#endregion

namespace QUAVORIX.DbHelper.Xml {
    // these classes represent the structure of the tables as read from the XML file
    internal class AlterTable {
        #region Fields and Properties

        /// <summary>
        /// Selects how Table's contents are applied as an ALTER TABLE change.
        /// </summary>
        public AlterTableTypes AlterType;
        public Table Table;

        public enum AlterTableTypes {
            Add,
            Modify,
            AddConstraint,
            DropConstraint
        }
        #endregion

        #region Constructors

        public AlterTable(AlterTableTypes alterType) {
            this.AlterType = alterType;
        }

        #endregion
    }

    // these classes represent the structure of the tables as read from the XML file
    internal class Index {
        #region Fields and Properties

        public string TableName; // the name of the table
        public string Name; // the name of the index
        public bool Unique; // true if the index is unique
        /// <summary>
        /// Raw column list, such as "a, b desc", used as written.
        /// </summary>
        public string Fields; // the definition of the index, the fields separated by comma + opt. asc/desc keyword
        public List<Extra> Extras = new List<Extra>();

        #endregion
    }

    // these classes represent the structure of the tables as read from the XML file
    internal class TriggerCommand {
        #region Fields and Properties

        public string TableName; // the name of the table
        public string TriggerName; // the name of the trigger
        public TriggerAction Action; // the action to be performed
        public List<Extra> Extras = new List<Extra>();

        #endregion

        #region Nested Types

        public enum TriggerAction {
            Enable,
            Disable
        }
        #endregion
    }
}
