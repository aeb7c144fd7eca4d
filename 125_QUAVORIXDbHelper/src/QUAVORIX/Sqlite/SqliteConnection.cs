using System;
using System.Collections.Generic;
using System.Data.Common;

namespace QUAVORIX.Sqlite
{
	/// <summary>
	/// A Microsoft.Data.Sqlite connection that takes the connection-string keywords the code
	/// writes: Data Source, Password and Mode go to the driver; Synchronous, Journal Mode and
	/// Cache Size become PRAGMAs run at each Open; Version, Create and Pooling are dropped (a
	/// missing file is always created).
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
			"Data Source", "DataSource", "Filename", "Password", "Mode", "Cache", "Foreign Keys", "Default Timeout", "Recursive Triggers"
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
				var driver = new DbConnectionStringBuilder();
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
