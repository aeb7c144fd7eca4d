using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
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
		private readonly CoordinatorFixture _till;

		public CoordinatorTests(CoordinatorFixture till)
		{
			_till = till;
		}

		[Fact]
		public void CashSalePrintedAndStoredCentrally()
		{
			DateTime start = DateTime.Now;
			long lastTransaction = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(id), 0) FROM transactions"));
			Form keypad = null;
			foreach (string code in new[] { "1", "1234" })
			{
				Form previous = keypad;
				// Login is pressed again when a message box that came up meanwhile took the press.
				for (int i = 0; keypad == previous && i < 6; i++)
				{
					if (previous == null)
						_till.Press(_till.WaitFor(() => _till.Button("Login", "LogoForm"), "login button"));
					keypad = _till.WaitFor(() => _till.OpenForm("NumericKeypadForm") is Form f && f != previous ? f : null, "keypad for " + code, 10, false) ?? previous;
				}
				foreach (char digit in code)
					_till.Press(_till.Button(digit.ToString(), "NumericKeypadForm"));
				_till.Press((IButtonControl)keypad.GetType().GetField("btnEnter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keypad));
			}
			_till.WaitFor(() => _till.BL.CurrentOperator, "operator logged in");
			_till.Press(_till.WaitFor(() => _till.Button("Water", "TouchKeyboardForm"), "Water key"));
			Transaction sale = _till.WaitFor(() => _till.BL.CurrentTransaction.GetTransactionItems<TransArticle>(false).Any() ? _till.BL.CurrentTransaction : null, "Water sold");
			_till.Press(_till.Button("Total", "TouchKeyboardForm"));
			_till.Press(_till.WaitFor(() => _till.Button("Cash", "TouchKeyboardForm"), "Cash key"));
			_till.WaitFor(() => _till.BL.CurrentTransaction != sale ? sale : null, "sale closed");

			string bill = _till.WaitFor(() => Directory.GetFiles(Path.GetTempPath(), "posprinter*.txt").Where(f => File.GetLastWriteTime(f) >= start.AddSeconds(-1))
				.FirstOrDefault(f => File.ReadAllText(f).Contains("Bill " + sale.TransNum + " ")), "bill printed");
			Assert.Contains("Water", File.ReadAllText(bill));
			File.Delete(bill);
			_till.WaitFor(() => Scalar("SELECT t.id FROM transactions t JOIN trans_articles a ON a.transaction_id = t.id WHERE t.id > " + lastTransaction +
				" AND t.till_id = 1 AND t.trans_num = " + sale.TransNum + " AND a.article_id = 1"), "transaction at the server");
			Assert.Equal(1.50m, Convert.ToDecimal(Scalar("SELECT t.total_amount FROM transactions t WHERE t.id > " + lastTransaction + " AND t.till_id = 1 AND t.trans_num = " + sale.TransNum)));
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
