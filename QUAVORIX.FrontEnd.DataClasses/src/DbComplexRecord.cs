namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using QUAVORIX.DbHelper;

    /// <summary>
    /// Helper class to send the SQL statements that must be executed before and after
    /// the INSERT statements for the records list.
    /// </summary>
    [Serializable]
    public class DbComplexRecord
    {
        /// <summary>
        /// The pre and post lists run around the record inserts. All four lists start empty, never
        /// null, so callers can add at once.
        /// </summary>
        public List<string> PreStatements;
        public List<LocalDBClassBase> Records;
        public List<string> PostStatements;
        /// <summary>
        /// Error types that must be ignored when the records are written.
        /// </summary>
        public List<DbException.ErrorTypes> IgnoredExceptions;

        public DbComplexRecord()
        {
            this.PreStatements = new List<string>();
            this.PostStatements = new List<string>();
            this.Records = new List<LocalDBClassBase>();
            this.IgnoredExceptions = new List<DbException.ErrorTypes>();
        }
    }
}
