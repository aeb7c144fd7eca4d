/*
 * Extends DbException for command timeouts and appends the SQL text of the command that timed out
 * to the error message built by the base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QUAVORIX.DbHelper
{
    [Serializable]
    public class DbTimeoutException : DbException
    {
	    public DbTimeoutException (GenericDbCommand cmd, Exception e):base(cmd, e)
	    {
		    // cmd.CommandText holds the text after ConvertSqlSyntax ran in the CommandText setter,
		    // so the message shows the provider-specific SQL that was actually sent.
		    this.errorMessage+=Environment.NewLine;
		    this.errorMessage+="SQL Statement that generated the timeout: " + cmd.CommandText;
	    }

        public DbTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
