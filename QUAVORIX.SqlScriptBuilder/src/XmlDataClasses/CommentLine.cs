/*
 * Emits a free-text comment as SQL lines starting with "--", framed by blank lines, or a single
 * empty string when writeSqlComments is false.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class CommentLine : Statement
	{
		public string Comment;

		public CommentLine(string s)
		{
			Comment = s;
		}

		public override List<string> WriteStatement(DbTypes dbType, bool writeSqlComments, bool isBatchFile)
		{
			StringBuilder output = new StringBuilder();
			if (writeSqlComments)
			{
				output.AppendLine();
				if (Comment.Contains("\\n"))
				{
					// Splits on the literal two characters \n, not on a newline, and drops empty
					// pieces, so a\nb yields --a and --b.
					var lines = Comment.Split(new[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var line in lines)
						output.AppendLine("--" + line);
				}
				else
				{
					output.AppendLine("--" + Comment);
				}

				output.AppendLine();
			}

			return new List<string> { output.ToString() };
		}
	}
}
