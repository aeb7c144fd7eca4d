using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.Data.Sqlite;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.SharedLogic;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// A till talks to the running front-end server as the till does, through
	/// ConnectionHelper.CreateFrontEndServerObject and the SERVER line of its ini file.
	/// </summary>
	public class FrontEndServerTests : IClassFixture<FrontEndServerFixture>
	{
		private readonly FrontEndServerFixture _server;

		public FrontEndServerTests(FrontEndServerFixture server)
		{
			_server = server;
		}

		private static IFrontEndDbAccess Connect(string serverLine, out ServerConnectionTypes connectionType, out string dbAlias)
		{
			Assert.True(ConnectionHelper.CreateFrontEndServerObject(new ConnectionParameters(serverLine), null, out IFrontEndDbAccess server, out connectionType, out dbAlias));
			return server;
		}

		private static List<object[]> Central(string sql)
		{
			var rows = new List<object[]>();
			using (var connection = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				connection.Open();
				using (var cmd = connection.CreateCommand())
				{
					cmd.CommandText = sql;
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var row = new object[reader.FieldCount];
							reader.GetValues(row);
							rows.Add(row);
						}
					}
				}
			}
			return rows;
		}

		[Fact]
		public void DatabaseUtcDateOverJsonRpc()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out ServerConnectionTypes type, out string dbAlias);
			Assert.Equal(ServerConnectionTypes.JSonConnection, type);
			Assert.Equal("quavorix", dbAlias);
			server.GetDatabaseUtcDate(dbAlias, out DateTime utcTime, out DateTime localTime);
			Assert.InRange((utcTime - DateTime.UtcNow).TotalMinutes, -5, 5);
			Assert.InRange((localTime - DateTime.Now).TotalMinutes, -5, 5);
		}

		[Fact]
		public void PlainGetAnsweredBadRequestAndServerGoesOn()
		{
			var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + _server.JsonPort + "/QUAVORIX.FrontEndRPC/");
			var error = Assert.Throws<WebException>(() => request.GetResponse().Dispose());
			Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)error.Response).StatusCode);
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			server.GetDatabaseUtcDate(dbAlias, out DateTime utcTime, out _);
			Assert.InRange((utcTime - DateTime.UtcNow).TotalMinutes, -5, 5);
		}

		[Fact]
		public void LicenceCheckRefusesAnInstallationWithoutASignedLicence()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			CheckLicenseResult result = server.CheckLicense2(dbAlias, out CheckCurrentNumbers numbers);
			Assert.NotEqual(CheckLicenseResult.LicenseOK, result);
		}

		[Fact]
		public void DatabaseUtcDateOverRemoting()
		{
			IFrontEndDbAccess server = Connect(_server.RemotingConnection, out ServerConnectionTypes type, out string dbAlias);
			Assert.Equal(ServerConnectionTypes.RemotingConnection, type);
			server.GetDatabaseUtcDate(dbAlias, out DateTime utcTime, out DateTime localTime);
			Assert.InRange((utcTime - DateTime.UtcNow).TotalMinutes, -5, 5);
		}

		[Fact]
		public void SnapshotOpensAsTheTillsLocalDatabase()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			string shopCode = Convert.ToString(Central("SELECT s.code FROM tills t JOIN shops s ON s.id = t.shop_id WHERE t.id = 1")[0][0]);
			string tillCode = Convert.ToString(Central("SELECT code FROM tills WHERE id = 1")[0][0]);
			byte[] snapshot = server.Snapshot(new SnapshotRequest { DbAlias = dbAlias, ShopCode = shopCode, TillCode = tillCode, TillDate = DateTime.Today });
			Assert.True(snapshot.Length > 512);

			// The compressed database is followed by the encryption key padded to 512 characters
			// (empty: the shop's local database is not encrypted).
			string file = TestDatabases.NewSqliteFile();
			using (var gzip = new GZipStream(new MemoryStream(snapshot, 0, snapshot.Length - 512), CompressionMode.Decompress))
			using (var target = File.Create(file))
				gzip.CopyTo(target);
			try
			{
				var expected = Central("SELECT code FROM articles WHERE is_valid = 1 ORDER BY code").Select(r => Convert.ToString(r[0])).ToList();
				Assert.NotEmpty(expected);
				var local = new List<string>();
				using (var connection = new SqliteConnection("Data Source=" + file))
				{
					connection.Open();
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = "SELECT CODE FROM ARTICLES ORDER BY CODE";
						using (var reader = cmd.ExecuteReader())
							while (reader.Read())
								local.Add(Convert.ToString(reader[0]));
						cmd.CommandText = "SELECT COUNT(*) FROM TILLS WHERE ID = 1";
						Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
					}
				}
				Assert.Equal(expected, local);
			}
			finally
			{
				SqliteConnection.ClearAllPools();
				File.Delete(file);
			}
		}

		[Fact]
		public void TransactionSentOverJsonRpcIsStoredCentrally()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			int transNum = 700000 + new Random().Next(100000);
			DateTime transDate = DateTime.Now.AddSeconds(1);
			int articleId = Convert.ToInt32(Central("SELECT MIN(id) FROM articles")[0][0]);
			string date = transDate.ToString("yyyyMMdd'T'HHmmss");
			string xml = "<transaction><transactions>" +
				"<till_id type=\"int\">1</till_id><shop_id type=\"int\">1</shop_id><operator_id type=\"int\">1</operator_id>" +
				"<trans_num type=\"int\">" + transNum + "</trans_num><trans_date type=\"date\">" + date + "</trans_date>" +
				"<bookkeeping_date type=\"date\">" + transDate.ToString("yyyyMMdd") + "</bookkeeping_date>" +
				"<total_amount type=\"decimal\">4.5</total_amount>" +
				"</transactions><trans_articles>" +
				"<article_id type=\"int\">" + articleId + "</article_id><qty_weight type=\"decimal\">1</qty_weight><price type=\"decimal\">4.5</price>" +
				"</trans_articles></transaction>";
			try
			{
				InsertResult result = server.SaveTransaction2(dbAlias, Encoding.UTF8.GetBytes(xml), false, out InsertSignatureError signatureError);
				Assert.Equal(InsertResult.Inserted, result);
				Assert.Equal(InsertSignatureError.NoError, signatureError);

				var stored = Central("SELECT id, total_amount FROM transactions WHERE till_id = 1 AND trans_num = " + transNum);
				Assert.Single(stored);
				Assert.Equal(4.5m, Convert.ToDecimal(stored[0][1]));
				var articles = Central("SELECT article_id, price FROM trans_articles WHERE transaction_id = " + stored[0][0]);
				Assert.Single(articles);
				Assert.Equal(articleId, Convert.ToInt32(articles[0][0]));

				// Sent again, the same transaction is recognised and not stored twice.
				Assert.Equal(InsertResult.Duplicated, server.SaveTransaction2(dbAlias, Encoding.UTF8.GetBytes(xml), false, out _));
				Assert.Single(Central("SELECT id FROM transactions WHERE till_id = 1 AND trans_num = " + transNum));

				// The till rebuilds its counters from the central database.
				var counters = new LocalCountersData();
				Assert.True(server.GetLastCountersForTill(dbAlias, 1, ref counters));
				Assert.Equal(transNum, counters.LastTransNum);
			}
			finally
			{
				Central("DELETE FROM trans_articles WHERE transaction_id IN (SELECT id FROM transactions WHERE till_id = 1 AND trans_num = " + transNum + ") RETURNING 1");
				Central("DELETE FROM transactions WHERE till_id = 1 AND trans_num = " + transNum + " RETURNING 1");
			}
		}

		/// <summary>
		/// A shift the till sends twice (UpdateShift: with its initial count, then with its final
		/// count too) keeps the items and their currency details of its current counts only.
		/// </summary>
		[Fact]
		public void ShiftUpdatedTwiceKeepsOnlyTheItemsOfItsCurrentCounts()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			DateTime opening = DateTime.Today.AddYears(-1).AddSeconds(new Random().Next(86400));
			DbDrawerCountItem Item(decimal value) => new DbDrawerCountItem { Type = DbDrawerCountItem.CountType.Currencies, CurrencyID = 1, NewQuantity = 1, NewValue = value,
				CurrenciesDetails = { new DbDrawerCountItemsCurrencies { CountID = 1, NewQuantity = 1, NewValue = value } } };
			var shift = new DbShift { Type = DbShift.ClosingType.ByTill, Level = DbShift.ShiftLevel.Primary, OpeningDate = opening, ShopID = 1, TillID = 1, OperatorID = 1,
				InitialDrawerCount = new DbDrawerCount { IsInitDrawerCount = true, OperatorID = 1, TimeStamp = opening } };
			shift.InitialDrawerCountItems.Add(Item(50));
			try
			{
				server.UpdateShift(dbAlias, ref shift, out _);
				string items = "SELECT i.id FROM drawer_count_items i JOIN drawer_counts d ON d.id = i.drawer_count_id WHERE d.closing_id = " + shift.ID;
				string firstItems = string.Join(",", Central(items).Select(r => r[0]));
				shift.FinalDrawerCount = new DbDrawerCount { OperatorID = 1, TimeStamp = opening.AddHours(1) };
				shift.FinalDrawerCountItems.Add(Item(20));
				server.UpdateShift(dbAlias, ref shift, out _);

				Assert.Equal(2, Central(items).Count);
				Assert.Equal(2, Central("SELECT c.id FROM drawer_count_items_curr c WHERE c.drawer_count_items_id IN (" + items + ")").Count);
				Assert.Empty(Central("SELECT id FROM drawer_count_items WHERE id IN (" + firstItems + ")"));
				Assert.Empty(Central("SELECT id FROM drawer_count_items_curr WHERE drawer_count_items_id IN (" + firstItems + ")"));
			}
			finally
			{
				Central("DELETE FROM drawer_counts WHERE closing_id = " + shift.ID + " RETURNING 1");
				Central("DELETE FROM closings WHERE id = " + shift.ID + " RETURNING 1");
			}
		}

		/// <summary>
		/// A server whose allow-execute-statements is false refuses a till's statement, with
		/// parameters as without.
		/// </summary>
		[Fact]
		public void StatementsRefusedWhenTheServerDisallowsThem()
		{
			using (var locked = new FrontEndServerFixture("allow-execute-statements", "false"))
			{
				IFrontEndDbAccess server = Connect(locked.JsonConnection, out _, out string dbAlias);
				string sql = "UPDATE tills SET code = code WHERE id = 1";
				Assert.Contains("disabled for security reasons", Assert.ThrowsAny<Exception>(() => server.ExecuteNonQuery(dbAlias, sql)).Message);
				Assert.Contains("disabled for security reasons", Assert.ThrowsAny<Exception>(() => server.ExecuteParametrizedNonQuery(dbAlias, sql, new Dictionary<string, object>())).Message);
			}
		}

		/// <summary>
		/// Each shop's operator shifts are merged by its own closing period: a shop that merges
		/// none (period 0) keeps its two shifts of today when a shop merging by day follows it.
		/// </summary>
		[Fact]
		public void DefragmentationKeepsTheShiftsOfAShopWithoutClosingPeriod()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			int id = 900000 + new Random().Next(10000);
			Central("INSERT INTO shops (id, code, description, operator_closings_period, end_of_day_offset) VALUES (" + id + ", '" + id + "', 'none', 0, 0), (" +
				(id + 1) + ", '" + (id + 1) + "', 'day', 1, 0) RETURNING 1");
			for (int i = 0; i < 2; i++)
				Central("INSERT INTO closings (id, closing_type, closing_level, shop_id, operator_id, opening_date, closing_date) VALUES (" + (id + i) + ", 3, 6, " + id + ", 1, '" +
					DateTime.Today.AddMinutes(10 + 20 * i).ToString("yyyy-MM-dd HH:mm:ss") + "', '" + DateTime.Today.AddMinutes(20 + 20 * i).ToString("yyyy-MM-dd HH:mm:ss") + "') RETURNING 1");
			try
			{
				server.DefragmentOperatorShifts(dbAlias);
				Assert.Equal(2, Central("SELECT id FROM closings WHERE shop_id = " + id).Count);
			}
			finally
			{
				Central("DELETE FROM closings WHERE shop_id = " + id + " RETURNING 1");
				Central("DELETE FROM shops WHERE id IN (" + id + ", " + (id + 1) + ") RETURNING 1");
			}
		}

		/// <summary>
		/// A record of a complex record whose duplicate key is ignored does not keep the records
		/// after it from being inserted.
		/// </summary>
		[Fact]
		public void ComplexRecordInsertsTheRecordsAfterAnIgnoredDuplicate()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			int num = 900000 + new Random().Next(10000);
			DateTime date = DateTime.Today.AddYears(-1);
			DbWithdrawalTransaction Withdrawal(int withdrawalNum) => new DbWithdrawalTransaction { TillID = 1, ShopID = 1, OperatorID = 1, WithdrawalNum = withdrawalNum, WithdrawalID = 1,
				WithdrawalDate = date, BookkeepingDate = date, WithdrawalType = DbWithdrawalTransaction.Types.Withdrawal, Amount = 5m };
			var record = new DbComplexRecord();
			record.IgnoredExceptions.Add(DbException.ErrorTypes.DuplicateKey);
			record.Records.Add(Withdrawal(num));
			record.Records.Add(Withdrawal(num + 1));
			Central("INSERT INTO withdrawal_transactions (id, till_id, withdrawal_num, withdrawal_date) VALUES (" + num + ", 1, " + num + ", '" + date.ToString("yyyy-MM-dd") + "') RETURNING 1");
			try
			{
				server.InsertComplexRecord(dbAlias, record, true);
				Assert.Single(Central("SELECT id FROM withdrawal_transactions WHERE till_id = 1 AND withdrawal_num = " + (num + 1)));
			}
			finally
			{
				Central("DELETE FROM withdrawal_transactions WHERE till_id = 1 AND withdrawal_num IN (" + num + ", " + (num + 1) + ") RETURNING 1");
			}
		}

		[Fact]
		public void SharedCounterOverJsonRpc()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			int id = 900000 + new Random().Next(10000);
			Central("INSERT INTO shared_counters (id, code, description, last_value, max_value, cyclic_reset_value, reset_value) VALUES (" + id + ", " + id + ", 'test', 41, 43, 1, 0) RETURNING 1");
			try
			{
				// Each call takes the next number; the counter wraps after its maximum.
				Assert.Equal(41, server.GetSharedCounterByID(dbAlias, id).LastValue);
				Assert.Equal(42, server.GetSharedCounterByID(dbAlias, id).LastValue);
				Assert.Equal(0, server.GetSharedCounterByID(dbAlias, id).LastValue);
				server.UpdateSharedCounterValue(dbAlias, id, 10);
				Assert.Equal(10, Convert.ToInt32(Central("SELECT last_value FROM shared_counters WHERE id = " + id)[0][0]));
			}
			finally
			{
				Central("DELETE FROM shared_counters WHERE id = " + id + " RETURNING 1");
			}
		}
	

		/// <summary>
		/// A till without a P2P address (no P2P network configured) logs only its IP addresses in
		/// its configuration log; the server keeps them as the till's addresses.
		/// </summary>
		[Fact]
		public void ConfigurationLogWithoutP2PAddressKeepsTheTillsIPAddresses()
		{
			IFrontEndDbAccess server = Connect(_server.JsonConnection, out _, out string dbAlias);
			bool hadConfiguration = Central("SELECT till_id FROM ad_till_configurations WHERE till_id = 2").Count > 0;
			var log = new QUAVORIX.Utilities.XmlConfigurationLog();
			log.LogConfigurationLine("1.System", "IP Address", "192.0.2.17");
			try
			{
				server.SaveConfigurationLog(dbAlias, 2, "1.0", log.CloseAndGetArray(), DateTime.Now);
				Assert.Equal("192.0.2.17", Convert.ToString(Assert.Single(Central("SELECT ip_address FROM ad_till_ip_addresses WHERE till_id = 2"))[0]));
			}
			finally
			{
				Central("DELETE FROM ad_till_ip_addresses WHERE till_id = 2 RETURNING 1");
				if (!hadConfiguration)
					Central("DELETE FROM ad_till_configurations WHERE till_id = 2 RETURNING 1");
			}
		}

		/// <summary>
		/// A subsidy's time slot may run over midnight (22:00 to 06:00): a passage at noon is not
		/// in it.
		/// </summary>
		[Fact]
		public void SubsidyTimeSlotOverMidnightLeavesOutAPassageAtNoon()
		{
			IFrontEndDbAccess server = Connect(_server.RemotingConnection, out _, out string dbAlias);
			int id = 900000 + new Random().Next(10000);
			string cardNum = "SUB" + id;
			DateTime day = DateTime.Today.AddDays(-1);
			Central("INSERT INTO transactions (id, till_id, shop_id, operator_id, trans_num, trans_date, bookkeeping_date, card_num) VALUES (" + id + ", 1, 1, 1, " + id +
				", '" + day.AddHours(12).ToString("yyyy-MM-dd HH:mm:ss") + "', '" + day.ToString("yyyy-MM-dd") + "', '" + cardNum + "') RETURNING 1");
			Central("INSERT INTO trans_subsidies (transaction_id, subsidy_id, subsidy_amount, num_subsidies) VALUES (" + id + ", " + id + ", 2.5, 1) RETURNING 1");
			try
			{
				int passages = 0;
				decimal amount = 0;
				server.GetSubsidyPassagesSpentInTimeSlot2(dbAlias, id, cardNum, day, day, 11 * 3600, 3600, ref passages, ref amount);
				Assert.Equal(1, passages);
				server.GetSubsidyPassagesSpentInTimeSlot2(dbAlias, id, cardNum, day, day, 22 * 3600, 6 * 3600, ref passages, ref amount);
				Assert.Equal(0, passages);
				Assert.Equal(0m, amount);
			}
			finally
			{
				Central("DELETE FROM trans_subsidies WHERE transaction_id = " + id + " RETURNING 1");
				Central("DELETE FROM transactions WHERE id = " + id + " RETURNING 1");
			}
		}
	}
}
