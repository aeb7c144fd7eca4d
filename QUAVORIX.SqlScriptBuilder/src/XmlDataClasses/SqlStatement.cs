/*
 * Emits raw SQL only for the listed databases and, unless it is writing a batch file, splits it
 * into separately runnable commands. The text always goes through WriteStmt with batch set to
 * true. It is then split per database: Oracle by "/" lines and semicolons, SQL Server by GO, and
 * Postgres by "sql;" and semicolons. SqLite always yields one empty string, and text that is empty
 * or filtered out yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class SqlStatement : Statement
	{
		public string AllowedDatabases;
		public string SqlText;

		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			var output = new StringBuilder();
			// An empty AllowedDatabases lets every database through; otherwise it must contain the
			// lower-cased enum name as a substring.
			if (string.IsNullOrEmpty(AllowedDatabases) || AllowedDatabases.Contains(dbType.ToString().ToLower()))
			{
				if (writeSqlComments)
					output.AppendLine("--****************************************************************************");

				output.Append(XmlParser.WriteStmt(SqlText, true));
				output.AppendLine();
			}

			var arrayCommandsToExecute = new List<string>();

			if (dbType == DbTypes.SqLite) { // Don't write sql created by application, SqLite does not use it
				arrayCommandsToExecute.Add(string.Empty);
				return arrayCommandsToExecute;
			}

			string originalCommand = output.ToString();

			if (!string.IsNullOrWhiteSpace(originalCommand))
			{
				if (isBatchFile == false)
					switch (dbType)
					{
						// Nothing is added for these types, so the list comes back empty.
						case DbTypes.NotDefined:
						case DbTypes.DB2:
							break;
						case DbTypes.Oracle:
							originalCommand = originalCommand.Replace("SHOW ERRORS", "");  // remove SHOW ERRORS from statement
							// COMMIT; is removed together with its semicolon first, and then any
							// COMMIT left over as a whole word.
							originalCommand = Regex.Replace(originalCommand, @"\bCOMMIT;", "");  // remove COMMIT from statement
							originalCommand = Regex.Replace(originalCommand, @"\bCOMMIT\b", "");  // remove COMMIT from statement
							var blocksM = originalCommand.Split(new[] { "/\r\n" }, StringSplitOptions.RemoveEmptyEntries);
							var temp = new List<string>();
							foreach (var item in blocksM)   // item eh um bloco de codigo
							{
								string tempItem = item.Trim();
								// Named PL/SQL units and anonymous blocks stay whole, because
								// their inner semicolons are part of the code.
								if (tempItem.StartsWith("CREATE OR REPLACE FUNCTION") ||
									tempItem.StartsWith("CREATE OR REPLACE PROCEDURE") ||
									tempItem.StartsWith("CREATE OR REPLACE TRIGGER") ||
									tempItem.StartsWith("DECLARE") ||
									tempItem.StartsWith("BEGIN"))
								{
									arrayCommandsToExecute.Add(tempItem);
									continue;
								}

								var comandos = tempItem.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
								for (int i = 0; i < comandos.Length; i++)   // item eh um bloco de codigo
								{
									// The last piece of each split block gets a newline; empty
									// pieces were already dropped by the split.
									if (i == comandos.Length - 1)
									{
										temp.Add(comandos[i].TrimEnd() + Environment.NewLine);
									}
									else
									{
										temp.Add(comandos[i].TrimEnd());
									}
								}
							}
							foreach (var item in temp)
							{
								// EXEC calls are wrapped as anonymous blocks, so EXEC p(1) becomes
								// BEGIN p(1); END;.
								if (item.StartsWith("EXEC "))
								{
									arrayCommandsToExecute.Add("BEGIN " + item.Replace("EXEC ", "") + "; END;");
								}
								else
								{
									arrayCommandsToExecute.Add(item);
								}
							}
							break;
						case DbTypes.SqlServer:
							// Splits on "GO" as a whole word, including one inside strings.
							arrayCommandsToExecute.AddRange(Regex.Split(originalCommand, @"\bGO\b").Where(c => c.Length > 0));
							break;
						case DbTypes.Postgres:
							// Splitting on "sql;" cuts function text ending in LANGUAGE sql; or
							// plpgsql; only at its end, and the marker is restored on the pieces
							// that hold functions.
							var temporaryCommandList = originalCommand.Split(new[] {"sql;"}, StringSplitOptions.RemoveEmptyEntries);
							var splitCommands = new List<string>();
							foreach (var temporaryCommand in temporaryCommandList)
							{
								var item = temporaryCommand.TrimStart();
								if (item.StartsWith("CREATE OR REPLACE FUNCTION"))
								{
									arrayCommandsToExecute.Add(item + "sql;");
								}
								else
								{
									// Each piece is split on every semicolon and trimmed, and
									// empty pieces are kept.
									var comandos = item.Split(new[] { ';' });
									foreach (string comando in comandos)
									{
										splitCommands.Add(comando.Trim());
									}
								}
							}

							foreach (var item in splitCommands)
							{
								if (item.StartsWith("EXEC "))
								{
									arrayCommandsToExecute.Add("BEGIN " + item.Replace("EXEC ", "") + "; END;");
								}
								else
								{
									arrayCommandsToExecute.Add(item);
								}
							}
							break;
						default:
							// SqLite returned earlier, so only values outside the enum reach this
							// line.
							throw new ArgumentOutOfRangeException(nameof(dbType), dbType, null);
					}
				else
				{
					arrayCommandsToExecute.Add(originalCommand);
				}


			}
			return arrayCommandsToExecute;
		}
	}
}
