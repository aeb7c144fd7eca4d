namespace QUAVORIX.DbHelper.Xml {
    // these classes represent the structure of the tables as read from the XML file
    internal class Extra {
        #region Fields and Properties

        /// <summary>
        /// Raw SQL text attached to a table, constraint, index or trigger.
        /// </summary>
        public string ExtraText;
        /// <summary>
        /// Empty by default; AllowedDatabases is kept as written.
        /// </summary>
        public string AllowedDatabases = "";

        #endregion
    }

    // these classes represent the structure of the tables as read from the XML file
    internal class SqlStatement {
        #region Fields and Properties

        public string AllowedDatabases;
        public string SqlText;

        #endregion
    }

    // these classes represent the structure of the tables as read from the XML file
    internal class CommentLine {
        #region Fields and Properties

        public string Comment;

        #endregion

        #region Constructors

        public CommentLine(string s) {
            this.Comment = s;
        }

        #endregion
    }
}
