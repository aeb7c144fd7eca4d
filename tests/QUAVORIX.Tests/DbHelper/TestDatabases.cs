using System;
using System.IO;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The test databases: the central PostgreSQL from the QUAVORIX_DB_* variables (tables made in
	/// a throwaway schema, the dialect objects taken from public) and SQLite files in the temp folder.
	/// </summary>
	internal static class TestDatabases
	{
		private static string Env(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		public static string PostgresConnectionString =>
			$"Host={Env("QUAVORIX_DB_HOST", "127.0.0.1")};Port={Env("QUAVORIX_DB_PORT", "5432")};Database={Env("QUAVORIX_DB_NAME", "quavorix")};" +
			$"Username={Env("QUAVORIX_DB_USER", "quavorix")};Password={Env("QUAVORIX_DB_PASSWORD", "quavorix")};SSL Mode=Disable"; // TLS to this machine's server only slows Mono

		public static string NewSqliteFile()
		{
			return Path.Combine(Path.GetTempPath(), "quavorix-test-" + Guid.NewGuid().ToString("N") + ".db");
		}

		/// <summary>
		/// Makes a new schema and opens a connection whose search path puts it before public.
		/// </summary>
		public static GenericDbConnection OpenPostgresSchema(out string schema)
		{
			schema = "test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Execute(new GenericDbConnection(ProviderType.Postgres, PostgresConnectionString), "CREATE SCHEMA " + schema);
			var connection = new GenericDbConnection(ProviderType.Postgres, PostgresConnectionString + ";Search Path=" + schema + ",public");
			connection.Open();
			return connection;
		}

		public static void DropPostgresSchema(string schema)
		{
			Execute(new GenericDbConnection(ProviderType.Postgres, PostgresConnectionString), "DROP SCHEMA " + schema + " CASCADE");
		}

		public static void Execute(GenericDbConnection connection, params string[] statements)
		{
			using (connection)
			{
				connection.Open();
				using (var cmd = connection.CreateCommand())
				{
					foreach (string statement in statements)
					{
						cmd.CommandText = statement;
						cmd.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
