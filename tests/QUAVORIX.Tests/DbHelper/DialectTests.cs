using System;
using System.IO;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
	public class DialectTests
	{
		private const string Statement =
			"SELECT SUBSTR(code,1,3) || '-' || UPPER(a.description) FROM articles a " +
			"WHERE a.created > TO_DATE('2024-01-02 10:00:00','yyyy-mm-dd hh24:mi:ss') AND ROWNUM <= 5";

		/// <summary>
		/// The statement as GenericDbCommand sends it; run it too when the connection can open.
		/// </summary>
		private static string Convert(GenericDbConnection connection, bool run)
		{
			using (connection)
			using (var cmd = connection.CreateCommand())
			{
				if (run)
				{
					connection.Open();
					cmd.CommandText = "CREATE TABLE articles (code VARCHAR(20), description VARCHAR(40), created TIMESTAMP)";
					cmd.ExecuteNonQuery();
					cmd.CommandText = "INSERT INTO articles (code, description, created) VALUES ('ESP01', 'espresso', TO_DATE('2024-02-01 08:00:00','yyyy-mm-dd hh24:mi:ss'))";
					cmd.ExecuteNonQuery();
				}
				cmd.CommandText = Statement;
				if (run)
					Assert.Equal("ESP-ESPRESSO", cmd.ExecuteScalar());
				return cmd.CommandText;
			}
		}

		[Fact]
		public void StatementConvertedForEachEngine()
		{
			Assert.Equal("SELECT TOP 5 SUBSTRING(code,1,3) + '-' + UPPER(a.description) FROM articles a WHERE a.created > {ts '2024-01-02 10:00:00'} ",
				Convert(new GenericDbConnection(ProviderType.SqlServer, "Server=127.0.0.1;Database=quavorix;User Id=quavorix;Password=quavorix"), false));

			var postgres = TestDatabases.OpenPostgresSchema(out string schema);
			try
			{
				Assert.Equal("SELECT SUBSTR(code,1,3) || '-' || UPPER(CAST(a.description AS VARCHAR)) FROM articles a WHERE a.created > TIMESTAMP '2024-01-02 10:00:00'   LIMIT 5",
					Convert(postgres, true));
			}
			finally
			{
				TestDatabases.DropPostgresSchema(schema);
			}

			string file = TestDatabases.NewSqliteFile();
			try
			{
				Assert.Equal("SELECT SUBSTR(code,1,3) || '-' || UPPER(a.description) FROM articles a WHERE a.created > '2024-01-02 10:00:00'  LIMIT 5",
					Convert(new GenericDbConnection(ProviderType.SQLite, "Data Source=" + file), true));
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>A report's time window past midnight runs its number into "OR" (114's ">=1320OR").</summary>
		[Fact]
		public void NumberRunIntoKeywordRunsOnPostgres()
		{
			using (var connection = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			using (var cmd = connection.CreateCommand())
			{
				connection.Open();
				cmd.CommandText = "SELECT COUNT(*) FROM dual WHERE 1=1 AND (DATE_MINUTES(GETDATE())>=1320OR DATE_MINUTES(GETDATE())<=1439)";
				Assert.Equal(1L, System.Convert.ToInt64(cmd.ExecuteScalar()));
			}
		}

		/// <summary>A page of a query for SQL Server before 2012 (wrapped around ROW_NUMBER) names a product of two columns and a CASE, not their last words.</summary>
		[Fact]
		public void PagedQueryNamesExpressionsEndingInAWord()
		{
			string paged = new SqlParser("SELECT price * qty, CASE WHEN qty > 1 THEN 1 ELSE 0 END FROM articles ORDER BY code").ConvertQueryToPaged(ProviderType.SqlServer, "10.50.1600", 0, 10);
			Assert.StartsWith("SELECT COLUMN_0,COLUMN_1", paged);
		}

		/// <summary>On SQL Server a TO_CHAR with the date-only format dd.mm.yyyy gives the date alone, and one with a time the date and time.</summary>
		[Fact]
		public void SqlServerToCharOfADateOnlyFormatGivesTheDate()
		{
			using (var connection = new GenericDbConnection(ProviderType.SqlServer, "Server=127.0.0.1;Database=quavorix;User Id=quavorix;Password=quavorix"))
			using (var cmd = connection.CreateCommand())
			{
				cmd.CommandText = "SELECT TO_CHAR(t.bookkeeping_date,'dd.mm.yyyy') FROM transactions t";
				Assert.Equal("SELECT DBO.DATE_TOCHAR(t.bookkeeping_date,0) FROM transactions t", cmd.CommandText);
				cmd.CommandText = "SELECT TO_CHAR(t.bookkeeping_date,'dd.mm.yyyy hh24:mi:ss') FROM transactions t";
				Assert.Equal("SELECT DBO.DATE_TOCHAR(t.bookkeeping_date,1) FROM transactions t", cmd.CommandText);
			}
		}
	}
}
