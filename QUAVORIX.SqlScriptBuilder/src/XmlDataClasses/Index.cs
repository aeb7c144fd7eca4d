/*
 * Builds one CREATE [UNIQUE] INDEX name ON table(fields) command, appends any matching extras on
 * new lines, and returns it through XmlParser.WriteStmt as a single-entry list.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class Index : Statement
	{
		public string TableName;
		public string Name;
		public bool Unique;
		public string Fields;
		public List<Extra> Extras = new List<Extra>();

		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			StringBuilder output = new StringBuilder();
			string command = "CREATE " + (Unique ? "UNIQUE " : "") + "INDEX " + Name + " ON " + TableName + "(" + Fields + ")";

			foreach (var extra in Extras)
			{
				// An extra applies when its AllowedDatabases text contains the lower-cased enum
				// name, such as postgres, as a substring.
				if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
					command += "\n" + extra.ExtraText;
			}

			output.Append(XmlParser.WriteStmt(command, isBatchFile));
			output.AppendLine();

			return new List<string> { output.ToString() };
		}
	}	// class Index
}
