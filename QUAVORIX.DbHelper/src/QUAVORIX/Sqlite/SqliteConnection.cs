using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;

namespace QUAVORIX.Sqlite
{
	/// <summary>
	/// A Microsoft.Data.Sqlite connection that takes the connection-string keywords the code
	/// writes: Data Source, Password and Mode go to the driver; Synchronous, Journal Mode and
	/// Cache Size become PRAGMAs run at each Open; Version and Create are dropped (a missing file
	/// is always created). Connections are pooled only with Pooling=True, as with the older
	/// driver: a pooled handle keeps a deleted file open and answers for the next file of that
	/// name. Its commands take positional "?" parameters, as the older driver did.
	/// </summary>
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		private static readonly Dictionary<string, string> PragmaKeywords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Synchronous", "synchronous" },
			{ "Journal Mode", "journal_mode" },
			{ "Cache Size", "cache_size" },
			{ "Page Size", "page_size" }
		};

		private static readonly HashSet<string> DriverKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"Data Source", "DataSource", "Filename", "Password", "Mode", "Cache", "Foreign Keys", "Default Timeout", "Recursive Triggers", "Pooling"
		};

		private List<string> pragmas = new List<string>();

		public SqliteConnection()
		{
		}

		public SqliteConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		/// <summary>
		/// The flag of the older driver's constructor is taken and has no effect here.
		/// </summary>
		public SqliteConnection(string connectionString, bool parseViaFramework) : this(connectionString)
		{
		}

		public override string ConnectionString
		{
			get { return base.ConnectionString; }
			set
			{
				var given = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
				var driver = new DbConnectionStringBuilder { { "Pooling", false } };
				var statements = new List<string>();
				foreach (string key in given.Keys)
				{
					if (PragmaKeywords.TryGetValue(key, out var pragma))
						statements.Add($"PRAGMA {pragma}={given[key]}");
					else if (DriverKeywords.Contains(key))
						driver[key] = given[key];
				}
				pragmas = statements;
				base.ConnectionString = driver.ConnectionString;
			}
		}

		public override Microsoft.Data.Sqlite.SqliteCommand CreateCommand()
		{
			var template = base.CreateCommand();
			return new PositionalCommand { Connection = this, CommandTimeout = template.CommandTimeout, Transaction = template.Transaction };
		}

		/// <summary>
		/// Binds parameters named "?" by position: before each run the n-th bare ? of the text
		/// (outside literals and comments) becomes ?n and the n-th "?" parameter is named ?n.
		/// </summary>
		private sealed class PositionalCommand : Microsoft.Data.Sqlite.SqliteCommand
		{
			public override SqliteDataReader ExecuteReader(CommandBehavior behavior)
			{
				var positional = Parameters.Cast<SqliteParameter>().Where(p => p.ParameterName == "?").ToList();
				if (positional.Count > 0)
				{
					string text = CommandText;
					var sql = new StringBuilder(text.Length + 16);
					int number = 0;
					char close = '\0';
					for (int i = 0; i < text.Length; i++)
					{
						char c = text[i];
						char next = i + 1 < text.Length ? text[i + 1] : '\0';
						if (close != '\0')
						{
							if (c == close && (close != '*' || next == '/'))
								close = '\0';
						}
						else if (c == '\'' || c == '"' || c == '`')
							close = c;
						else if (c == '[')
							close = ']';
						else if (c == '-' && next == '-')
							close = '\n';
						else if (c == '/' && next == '*')
						{
							sql.Append(c);
							c = text[++i];
							close = '*';
						}
						else if (c == '?' && !char.IsDigit(next))
						{
							sql.Append('?').Append(++number);
							continue;
						}
						sql.Append(c);
					}
					CommandText = sql.ToString();
					for (int i = 0; i < positional.Count; i++)
						positional[i].ParameterName = "?" + (i + 1);
				}
				return base.ExecuteReader(behavior);
			}
		}

		/// <summary>
		/// The whole database as the bytes of a database file (written by VACUUM INTO, so an
		/// in-memory database works too). The driver encrypts nothing, so the key is not applied.
		/// </summary>
		public byte[] GetDBBytes(string key)
		{
			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");
			try
			{
				using (var command = CreateCommand())
				{
					command.CommandText = "VACUUM INTO '" + fileName.Replace("'", "''") + "'";
					command.ExecuteNonQuery();
				}
				return System.IO.File.ReadAllBytes(fileName);
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
		}

		public override void Open()
		{
			base.Open();
			foreach (var pragma in pragmas)
			{
				using (var command = CreateCommand())
				{
					command.CommandText = pragma;
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
