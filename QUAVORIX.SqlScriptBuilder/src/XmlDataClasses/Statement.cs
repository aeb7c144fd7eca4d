using System.Collections.Generic;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	/// <summary>Represents a full Create statement like "CREATE TABLE table" or "CREATE FUNCTION function"</summary>
	public abstract class Statement
	{
		/// <summary>
		/// Returns DDL commands or comments that are comments that will be wrote in an sql file
		/// </summary>
		/// <param name="dbType">Database type the commands are going to be used on</param>
		/// <param name="writeSqlComments">True to generate comments on queries (will generate comments like arguments and setComments. False to only generate queries.</param>
		/// <param name="isBatchFile">If true, generates a single string channing all queries and comments all together</param>
		/// <returns></returns>
		public abstract List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile);
	}	// class Statement
}
