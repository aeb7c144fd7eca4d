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

		/// <summary>
		/// The seed dates its sales, orders, withdrawal, shift and activity on the day the database is made
		/// (db/central/03_seed.sql), where the reports and searches look for today's; a run that passes
		/// midnight moves those rows to the new day.
		/// </summary>
		public static void KeepSeedOfToday()
		{
			Execute(new GenericDbConnection(ProviderType.Postgres, PostgresConnectionString), @"DO $$
DECLARE d interval := make_interval(days => CURRENT_DATE - (SELECT CAST(bookkeeping_date AS date) FROM transactions WHERE id = 9001));
BEGIN
  IF d <> interval '0' THEN
    UPDATE activity_log SET activity_timestamp = activity_timestamp + d WHERE id = 1;
    UPDATE admin_usage_log SET login_timestamp = login_timestamp + d, logout_timestamp = logout_timestamp + d WHERE id = 1;
    UPDATE withdrawal_transactions SET bookkeeping_date = bookkeeping_date + d, withdrawal_date = withdrawal_date + d WHERE id = 1;
    UPDATE drink_dispenser_errors SET error_date = error_date + d WHERE id = 1;
    UPDATE transactions SET bookkeeping_date = bookkeeping_date + d, trans_date = trans_date + d, delete_timestamp = delete_timestamp + d, invoice_date = invoice_date + d WHERE id IN (1, 9001, 9002);
    UPDATE closings SET bookkeeping_date = bookkeeping_date + d, opening_date = opening_date + d, closing_date = closing_date + d WHERE id = 1;
    UPDATE drawer_counts SET timestamp = timestamp + d WHERE id = 1;
    UPDATE ond_transactions SET order_datetime = order_datetime + d WHERE id = 1;
    UPDATE trans_payments SET payment_timestamp = payment_timestamp + d WHERE transaction_id = 1;
    UPDATE trans_tables SET opening_time = opening_time + d WHERE transaction_id = 1;
    UPDATE trans_point_campaigns SET trans_date = trans_date + d, points_expiration_date = points_expiration_date + d WHERE transaction_id = 1;
  END IF;
END $$");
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
