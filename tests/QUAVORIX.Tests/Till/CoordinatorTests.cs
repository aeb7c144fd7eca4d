using System;
using System.IO;
using System.Linq;
using QUAVORIX.DbHelper;
using Xunit;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// The till program as it runs (CoordinatorFixture): its forms worked as the operator works them,
	/// with the central seed's operator 1 (password 1234) and till 1's template (Water, Total and
	/// Cash keys), the TEST printer writing the bill to the temp folder.
	/// </summary>
	public class CoordinatorTests : IClassFixture<CoordinatorFixture>
	{
		private readonly CoordinatorFixture _fixture;
		private CoordinatorFixture.Operator Till => _fixture.Till;

		public CoordinatorTests(CoordinatorFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void CashSalePrintedAndStoredCentrally()
		{
			DateTime start = DateTime.Now;
			long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
			int keypad = 0;
			foreach (string code in new[] { "1", "1234" })
			{
				int previous = keypad;
				// Login is pressed again when a message box that came up meanwhile took the press.
				for (int i = 0; keypad == previous && i < 6; i++)
				{
					if (previous == 0)
						_fixture.WaitFor(() => Till.Press("Login", "LogoForm") ? "" : null, "login button");
					keypad = (int)(_fixture.WaitFor(() => Till.Keypad is int k && k != 0 && k != previous ? (object)k : null, "keypad for " + code, 10, false) ?? previous);
				}
				foreach (char digit in code)
					Assert.True(Till.Press(digit.ToString(), "NumericKeypadForm"));
				Assert.True(Till.PressKeypadEnter());
			}
			_fixture.WaitFor(() => Till.LoggedIn ? "" : null, "operator logged in");
			_fixture.WaitFor(() => Till.Press("Water", "TouchKeyboardForm") ? "" : null, "Water key");
			_fixture.WaitFor(() => Till.SaleStarted() ? "" : null, "Water sold");
			Assert.True(Till.Press("Total", "TouchKeyboardForm"));
			_fixture.WaitFor(() => Till.Press("Cash", "TouchKeyboardForm") ? "" : null, "Cash key");
			int transNum = (int)_fixture.WaitFor(() => Till.ClosedSaleNumber is int n && n != 0 ? (object)n : null, "sale closed");

			string bill = _fixture.WaitFor(() => Directory.GetFiles(Path.GetTempPath(), "posprinter*.txt").Where(f => File.GetLastWriteTime(f) >= start.AddSeconds(-1))
				.FirstOrDefault(f => File.ReadAllText(f).Contains("Bill " + transNum + " ")), "bill printed");
			Assert.Contains("Water", File.ReadAllText(bill));
			File.Delete(bill);
			string sale = " FROM transactions t WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + transNum;
			_fixture.WaitFor(() => Scalar("SELECT t.id" + sale + " AND EXISTS (SELECT 1 FROM trans_articles a WHERE a.transaction_id = t.id AND a.article_id = 1)"), "transaction at the server");
			Assert.Equal(1.50m, Convert.ToDecimal(Scalar("SELECT t.total_amount" + sale)));
		}

		private static object Scalar(string sql)
		{
			using (var connection = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				connection.Open();
				using (var cmd = connection.CreateCommand())
				{
					cmd.CommandText = sql;
					object value = cmd.ExecuteScalar();
					return value == DBNull.Value ? null : value;
				}
			}
		}
	}
}
