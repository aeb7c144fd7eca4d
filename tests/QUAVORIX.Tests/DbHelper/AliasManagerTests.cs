using System;
using System.IO;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
	public class AliasManagerTests
	{
		[Fact]
		public void AliasFileResolvesToPostgresAndSqlite()
		{
			string sqliteFile = TestDatabases.NewSqliteFile();
			string aliasFile = Path.GetTempFileName();
			string previous = AliasManager.DbAliasesFilename;
			try
			{
				File.WriteAllLines(aliasFile, new[]
				{
					"# test aliases",
					"CENTRAL = Provider=Postgres;" + TestDatabases.PostgresConnectionString + ";CommandTimeout=45",
					"; LOCAL = commented out",
					"Local = Provider=SQLite;Data Source=" + sqliteFile + ";Synchronous=Off;ReadOnly=true"
				});
				AliasManager.DbAliasesFilename = aliasFile;

				Assert.True(AliasManager.IsValidAlias("central"));
				Assert.False(AliasManager.IsValidAlias("missing"));
				Assert.Equal(new[] { "CENTRAL", "Local" }, AliasManager.GetAllAliases());
				Assert.Null(AliasManager.AliasResolution("missing"));

				var central = AliasManager.AliasResolution("Central");
				Assert.Equal(ProviderType.Postgres, central.Provider);
				Assert.Equal(45, central.CommandTimeout);
				Assert.DoesNotContain("Provider", central.ConnectionString, StringComparison.OrdinalIgnoreCase);

				using (var connection = new GenericDbConnection("CENTRAL"))
				{
					Assert.Equal(ProviderType.Postgres, connection.Provider);
					Assert.IsType<Npgsql.NpgsqlConnection>(connection.iConnection);
					connection.Open();
					using (var cmd = connection.CreateCommand())
					{
						Assert.Equal(45, cmd.CommandTimeout);
						cmd.CommandText = "SELECT 1+1 FROM DUAL";
						Assert.Equal(2, Convert.ToInt32(cmd.ExecuteScalar()));
					}
				}

				using (var connection = new GenericDbConnection("local"))
				{
					Assert.Equal(ProviderType.SQLite, connection.Provider);
					Assert.True(connection.ReadOnly);
					Assert.IsType<QUAVORIX.Sqlite.SqliteConnection>(connection.iConnection);
					connection.Open();
					Assert.True(File.Exists(sqliteFile));
				}
				Assert.Throws<DbException>(() => new GenericDbConnection("missing"));
			}
			finally
			{
				AliasManager.DbAliasesFilename = previous;
				File.Delete(aliasFile);
				File.Delete(sqliteFile);
			}
		}

		[Fact]
		public void SampleAliasFileNamesTheCentralDatabase()
		{
			string previous = AliasManager.DbAliasesFilename;
			try
			{
				AliasManager.DbAliasesFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dbaliases.config");
				Assert.Equal(new[] { "QUAVORIX" }, AliasManager.GetAllAliases());
				var alias = AliasManager.AliasResolution("quavorix");
				Assert.Equal(ProviderType.Postgres, alias.Provider);
				Assert.Contains("host=127.0.0.1", alias.ConnectionString, StringComparison.OrdinalIgnoreCase);
				Assert.Contains("database=quavorix", alias.ConnectionString, StringComparison.OrdinalIgnoreCase);
			}
			finally
			{
				AliasManager.DbAliasesFilename = previous;
			}
		}
	}
}
