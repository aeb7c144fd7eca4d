/*
 * Builds one command that enables or disables either a single named trigger or every trigger of a
 * table, in the syntax of the chosen database. Matching extras are then appended and the result
 * goes through XmlParser.WriteStmt.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class TriggerCommand : Statement
	{
		public string TableName;
		public string TriggerName;
		public TriggerAction Action;  // Enable or Disable
		public List<Extra> Extras = new List<Extra>();

		/// <summary>
		/// Trigger Action enum
		/// </summary>
		public enum TriggerAction { Enable, Disable }

		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			StringBuilder output = new StringBuilder();

			string command;
			// With no trigger name the whole table is targeted: Oracle gets ALTER TABLE t DISABLE
			// ALL TRIGGERS and the others get ALTER TABLE t DISABLE TRIGGER ALL.
			if (string.IsNullOrWhiteSpace(TriggerName))
			{
				command = "ALTER TABLE " + TableName + " " + Action.ToString().ToUpper() + " ";
				command += dbType == DbTypes.Oracle ? "ALL TRIGGERS " : "TRIGGER ALL ";
			}
			else
			{
				switch (dbType)
				{
					case DbTypes.Oracle:
						command = "ALTER TRIGGER " + TriggerName + " " + Action.ToString().ToUpper() + " ";
						break;
					case DbTypes.SqlServer:
						command = Action.ToString().ToUpper() + " TRIGGER " + TriggerName + " ON " + TableName + " ";
						break;
					case DbTypes.Postgres:
						command = "ALTER TABLE " + TableName + " " + Action.ToString().ToUpper() + " TRIGGER " + TriggerName + " ";
						break;
					// DB2, SqLite and NotDefined get no command text here, so only matching extras
					// remain.
					default:
						command = "";
						break;
				}
			}

			foreach (var extra in Extras)
			{
				if (extra.AllowedDatabases.Contains(dbType.ToString().ToLower()))
					command += "\n" + extra.ExtraText;
			}

			output.Append(XmlParser.WriteStmt(command, isBatchFile));
			output.AppendLine();

			return new List<string> { output.ToString() };
		}
	} // class TriggerCommand
}
