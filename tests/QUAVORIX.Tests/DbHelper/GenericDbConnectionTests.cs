using System;
using System.Data;
using System.IO;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests
{
	public class GenericDbConnectionTests
	{
		[Fact]
		public void SqliteRoundTrip()
		{
			string file = TestDatabases.NewSqliteFile();
			try
			{
				using (var connection = new GenericDbConnection(ProviderType.SQLite, "Data Source=" + file + ";Synchronous=Off;Create=true"))
				{
					connection.Open();
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = "CREATE TABLE ad_sequences (table_name VARCHAR(50), currval INTEGER)";
						cmd.ExecuteNonQuery();
					}
					RoundTrip(connection);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void PostgresRoundTrip()
		{
			var connection = TestDatabases.OpenPostgresSchema(out string schema);
			try
			{
				using (connection)
				{
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = "CREATE SEQUENCE seq_test_items";
						cmd.ExecuteNonQuery();
					}
					RoundTrip(connection);
				}
			}
			finally
			{
				TestDatabases.DropPostgresSchema(schema);
			}
		}

		[Fact]
		public void SqliteKeyFailureIsNotKeyOne()
		{
			string file = TestDatabases.NewSqliteFile();
			try
			{
				// No ad_sequences table: the key cannot be read, and no key is handed out.
				using (var connection = new GenericDbConnection(ProviderType.SQLite, "Data Source=" + file + ";Synchronous=Off;Create=true"))
				{
					connection.Open();
					Assert.Throws<ApplicationException>(() => connection.SelectNextval("test_items"));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void RecordReaderReadsAJoinThatRepeatsAColumnName()
		{
			string file = TestDatabases.NewSqliteFile();
			try
			{
				using (var connection = new GenericDbConnection(ProviderType.SQLite, "Data Source=" + file + ";Synchronous=Off;Create=true"))
				{
					connection.Open();
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = "CREATE TABLE shops (id INTEGER, name VARCHAR(40))";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "CREATE TABLE tills (id INTEGER, shop_id INTEGER)";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "INSERT INTO shops VALUES (1, 'Main street')";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "INSERT INTO tills VALUES (7, 1)";
						cmd.ExecuteNonQuery();
						// Both tables' id, as a join selects them.
						using (var reader = new RecordReader<ShopRow>("SELECT s.id, s.name, t.id FROM shops s JOIN tills t ON t.shop_id = s.id", new DbDataAccess(cmd)))
						{
							Assert.Equal("Main street", reader.GetNext().Name);
							Assert.Null(reader.GetNext());
						}
					}
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		public class ShopRow
		{
			[QUAVORIX.Core.DataClasses.DbField("id")]
			public int ID;
			[QUAVORIX.Core.DataClasses.DbField("name")]
			public string Name;
		}

		/// <summary>
		/// Keys from SelectNextval, an insert and a select with parameters, and an insert rolled back.
		/// </summary>
		private static void RoundTrip(GenericDbConnection connection)
		{
			using (var cmd = connection.CreateCommand())
			{
				cmd.CommandText = "CREATE TABLE test_items (id INTEGER PRIMARY KEY, name VARCHAR(40), price NUMERIC(15,3), created TIMESTAMP)";
				cmd.ExecuteNonQuery();
			}

			int first = connection.SelectNextval("test_items");
			int second = connection.SelectNextval("test_items");
			Assert.True(first > 0);
			Assert.Equal(first + 1, second);

			var created = new DateTime(2024, 3, 1, 12, 30, 0);
			Insert(connection, null, first, "Espresso", 1.5m, created);
			Insert(connection, null, second, "Cappuccino", 2.25m, created);

			using (var cmd = connection.CreateCommand())
			{
				cmd.CommandText = "SELECT id, name, price FROM test_items WHERE name = " + cmd.CreateAndAddParameter("name", DbType.String) +
				                  " AND created >= TO_DATE('2024-03-01','yyyy-mm-dd')";
				cmd.GetParameter(0).Value = "Cappuccino";
				using (var reader = cmd.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal(second, Convert.ToInt32(reader.GetValue(0)));
					Assert.Equal("Cappuccino", reader.GetString(1));
					Assert.Equal(2.25m, Convert.ToDecimal(reader.GetValue(2)));
					Assert.False(reader.Read());
				}

				cmd.ClearParameters();
				cmd.CommandText = "SELECT name FROM test_items WHERE price > " + cmd.CreateAndAddParameter("price", DbType.Decimal) + " ORDER BY id";
				cmd.GetParameter(0).Value = 1m;
				DataTable table = cmd.ExecuteDataTable();
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("Espresso", table.Rows[0]["name"]);
			}

			var transaction = connection.BeginTransaction();
			Insert(connection, transaction, connection.SelectNextval(transaction, "test_items"), "Mocha", 3m, created);
			Assert.Equal(3, Count(connection, transaction));
			transaction.Rollback();
			Assert.Equal(2, Count(connection, null));
		}

		private static void Insert(GenericDbConnection connection, GenericDbTransaction transaction, int id, string name, decimal price, DateTime created)
		{
			using (var cmd = connection.CreateCommand())
			{
				cmd.Transaction = transaction;
				string idParam = cmd.CreateAndAddParameter("id", DbType.Int32);
				string nameParam = cmd.CreateAndAddParameter("name", DbType.String);
				string priceParam = cmd.CreateAndAddParameter("price", DbType.Decimal);
				string createdParam = cmd.CreateAndAddParameter("created", DbType.DateTime);
				cmd.GetParameter(0).Value = id;
				cmd.GetParameter(1).Value = name;
				cmd.GetParameter(2).Value = price;
				cmd.GetParameter(3).Value = created;
				cmd.CommandText = $"INSERT INTO test_items (id, name, price, created) VALUES ({idParam}, {nameParam}, {priceParam}, {createdParam})";
				Assert.Equal(1, cmd.ExecuteNonQuery());
			}
		}

		private static int Count(GenericDbConnection connection, GenericDbTransaction transaction)
		{
			using (var cmd = connection.CreateCommand())
			{
				cmd.Transaction = transaction;
				cmd.CommandText = "SELECT COUNT(*) FROM test_items";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}
	}
}
