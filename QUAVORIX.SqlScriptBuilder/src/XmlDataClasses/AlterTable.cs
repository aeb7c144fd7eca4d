/*
 * Turns one ALTER TABLE request into SQL for the chosen database: dropping or adding a constraint,
 * or adding or modifying a column. WriteStatement reads the first constraint or field of the
 * attached Table and builds text for that dialect. It returns that text, followed by the first
 * field's comment when the table has fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class AlterTable : Statement
	{
		public enum AlterTableTypes { Add, Modify, AddConstraint, DropConstraint }

		public Table Table;
		public AlterTableTypes AlterType;

		public AlterTable(AlterTableTypes alterType)
		{
			AlterType = alterType;
		}

		/// <summary>
		/// Counts the user_constraints rows that match both upper-cased names and runs the drop
		/// through EXECUTE IMMEDIATE only when the count is above zero, so a missing constraint
		/// does not stop the script.
		/// </summary>
		private static string OracleDropConstraint(string tableName, string constraintName, bool isBatchFile)
		{
			// Oracle nao tem if exists
			string sql =
@"
DECLARE
  cnt INTEGER;
BEGIN
  SELECT COUNT(*) INTO cnt FROM user_constraints
    WHERE UPPER(constraint_name) = '" + constraintName.ToUpper() + "' AND UPPER(table_name) = '" + tableName.ToUpper() + @"';
  IF cnt > 0 THEN
    EXECUTE IMMEDIATE 'ALTER TABLE " + tableName + " DROP CONSTRAINT " + constraintName + @"';
  END IF;
END";
			// A batch file needs the terminating semicolon and slash to run the block; when
			// commands run one by one, only the closing semicolon is added.
			if (isBatchFile)
				return sql + ";\r\n/\r\nSHOW ERRORS";
			return sql + ";";
		}

		/// <summary>
		/// The drop runs only under IF EXISTS, with both names compared upper-cased.
		/// </summary>
		private static string SqlServerDropConstraint(string tableName, string constraintName)
		{
			// Tem que usar o information schema pois constraint name NAO eh unico no script inteiro. O parametro table eh necessario pois constraints eh unica DENTRO da tabela
			return @"
IF EXISTS(SELECT * FROM information_schema.constraint_table_usage
  WHERE UPPER(table_name) = '" + tableName.ToUpper() + "' AND UPPER(constraint_name) = '" + constraintName.ToUpper() + @"')
BEGIN
  ALTER TABLE " + tableName + " DROP CONSTRAINT " + constraintName + @"
END";
		}


		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			List<string> result = new List<string>();
			bool oracleCommandTerm = false;
			StringBuilder output = new StringBuilder();
			List<string> alterTableFields = new List<string>();

			if (AlterType == AlterTableTypes.DropConstraint)
			{
				// Only the first constraint is used, so Table.Constraints must hold at least one
				// entry; Table.Name does not go through CheckDbIdentifierName.
				string constraintName = XmlParser.CheckDbIdentifierName(Table.Constraints[0].Name);
				switch (dbType)
				{
				case DbTypes.Postgres:
					output.AppendFormat("ALTER TABLE {0} DROP CONSTRAINT IF EXISTS {1}", Table.Name, constraintName);
					break;
				case DbTypes.SqlServer:
					output.Append(SqlServerDropConstraint(Table.Name, constraintName));
					break;
				case DbTypes.Oracle:
					output.Append(OracleDropConstraint(Table.Name, constraintName, isBatchFile));
					// That block already carries its own terminator, so this flag makes the final
					// step skip WriteStmt and only end the line.
					if (isBatchFile) oracleCommandTerm = true;
					break;
				default:
					output.AppendFormat("ALTER TABLE {0} DROP CONSTRAINT {1}", Table.Name, constraintName);
					break;
				}
			}
			else if (AlterType == AlterTableTypes.AddConstraint)
			{
				if (dbType != DbTypes.SqLite)
				{
					output.AppendFormat("ALTER TABLE {0} ADD CONSTRAINT {1} {2} {3}", Table.Name,
						XmlParser.CheckDbIdentifierName(Table.Constraints[0].Name),
					    Table.Constraints[0].Type,
					    Table.Constraints[0].Conditions);
				}
			}
			else
			{
				// Add ou Modify
				if (AlterType == AlterTableTypes.Add)
				{
					output.AppendFormat("ALTER TABLE {0} ADD \r\n", Table.Name);
				}
				else if (AlterType == AlterTableTypes.Modify)
				{
					// Other databases get no header here, only the field text.
					switch (dbType)
					{
					case DbTypes.Oracle:
						output.AppendFormat("ALTER TABLE {0} MODIFY \r\n", Table.Name);
						break;
					case DbTypes.SqlServer:
					case DbTypes.Postgres:
						output.AppendFormat("ALTER TABLE {0} ALTER COLUMN \r\n", Table.Name);
						break;
					}
				}

				// Index 0 writes only the first field; the two flags mark modify versus add, and
				// the text lands in alterTableFields.
				XmlParser.WriteField(Table, 0, (AlterType == AlterTableTypes.Modify), (AlterType == AlterTableTypes.Add), alterTableFields);
			}

			// For constraint statements alterTableFields stays empty, so WriteStmt receives an
			// empty string.
			if (!oracleCommandTerm)
				output.Append(XmlParser.WriteStmt(string.Join("\n", alterTableFields.ToArray()), isBatchFile));
			else
				output.AppendLine();
			output.AppendLine();
			result.Add(output.ToString());


			// Write field comment
			if (Table.Fields?.Count > 0)
			{
				// Only the first field's comment is added, as a separate list entry; a null Fields
				// list makes the test above false.
				string fieldComment = XmlParser.WriteFieldComment(Table.Fields[0], isBatchFile);
				result.Add(fieldComment);
				output.Append(fieldComment);
			}

			return result;
		}
	} // class AlterTable
}
