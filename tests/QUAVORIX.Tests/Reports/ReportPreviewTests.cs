// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Tests.Till;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Every report the Admin loads (its Reports/ and its plug-ins' reports) runs from its ribbon
	/// entry, with the parameters its form starts with, in the Admin program as its user starts it
	/// (its built folder, as AdminProgramTests runs it), over the central database holding sales
	/// the till made: its preview has a page and shows the first row of the data the report prints.
	/// </summary>
	public class ReportPreviewTests : IClassFixture<ReportPreviewTests.AdminWithSale>
	{
		/// <summary>
		/// Sales closed at the till and sent to the central database as the till sends them (Water,
		/// Coffee and a Sandwich given the 10% discount, paid in cash; a Coffee sold to customer 1, card 100;
		/// a Water and a Coffee offered to the guest, paid by card) and a Sandwich suspended on the customer's card, the
		/// last two sales the bills of two tables of 3 and 2 guests; then the Admin started and operator 1
		/// logged in.
		/// </summary>
		public sealed class AdminWithSale : IDisposable
		{
			public readonly Driver Admin;
			private readonly AppDomain _domain;

			public AdminWithSale()
			{
				using (var till = new TillFixture())
				{
					void Key(int function, int parameter = 0) => till.BL.ProcessKey(new KeyData(function, parameter) { ArticleCode = function == KeyData.KeyArticle ? parameter.ToString() : null });
					void Type(string chars)
					{
						foreach (char c in chars)
							till.BL.ProcessKey(new KeyData(KeyData.KeyChar) { Chars = c.ToString() });
					}
					till.UI.KeypadAnswers.Enqueue("1");
					till.UI.KeypadAnswers.Enqueue("1234");
					till.BL.OperatorLogin();
					Key(KeyData.KeyArticle, 1);
					Key(KeyData.KeyArticle, 2);
					Key(KeyData.KeyArticle, 3);
					Key(KeyData.KeyDiscount, 1);
					Key(KeyData.KeyTotal);
					Type("20");
					Key(KeyData.KeyPayment, 1);
					// A sale to customer 1 (card 100), and one suspended on the customer's card.
					Type("100");
					Key(KeyData.KeyCardNumber);
					Key(KeyData.KeyArticle, 2);
					Key(KeyData.KeyTotal);
					Type("5");
					Key(KeyData.KeyPayment, 1);
					// A Coffee offered to the guest (article causal 1) beside a Water, paid by card (payment 2).
					Key(KeyData.KeyArticle, 1);
					Key(KeyData.KeyArticle, 2);
					Key(KeyData.KeyOfferLastArticle, 1);
					Key(KeyData.KeyTotal);
					Key(KeyData.KeyPayment, 2);
					Key(KeyData.KeyArticle, 3);
					Type("100");
					Key(KeyData.KeyCardNumber);
					Key(KeyData.KeySuspendCustomer, 1);
				}

				TestDatabases.KeepSeedOfToday();
				// The till fixture seats no table: its last two sales are given theirs (table 99) as a table's bill has them.
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
					"INSERT INTO trans_tables (transaction_id, table_num, hall_num, bill_num) SELECT id, '99', 1, 1 FROM transactions WHERE delete_operator_id IS NULL ORDER BY id DESC LIMIT 2",
					"UPDATE transactions SET guests_num = CASE WHEN id = (SELECT MAX(transaction_id) FROM trans_tables WHERE table_num = '99') THEN 3 ELSE 2 END WHERE id IN (SELECT transaction_id FROM trans_tables WHERE table_num = '99')");
				string folder = Path.Combine(Path.GetTempPath(), "quavorix-reports-" + Guid.NewGuid().ToString("N"));
				var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!File.Exists(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
					program = program.Parent;
				CoordinatorFixture.CopyFolder(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug"), folder);
				File.WriteAllText(Path.Combine(folder, "dbaliases.config"), "QUAVORIX = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);
				string ini = Path.Combine(folder, "QUAVORIX.Admin.Runner.ini");
				File.AppendAllText(ini, "\r\nPLUGINS Path=" + Path.Combine(folder, "Plugins") + "/\r\nREPORTS Path=" + Path.Combine(folder, "Reports") + "/\r\n");
				string cache = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Cache");
				if (Directory.Exists(cache))
					Directory.Delete(cache, true);
				_domain = AppDomain.CreateDomain("admin-reports", null, new AppDomainSetup { ApplicationBase = folder });
				Admin = (Driver)_domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
				Admin.Start(Path.Combine(folder, "QUAVORIX.Admin.Runner.exe"), "/ini:" + ini);
			}

			public void Dispose()
			{
				Admin.Stop();
				// The Sandwich suspended on card 100 is not left for the till tests that resume that card.
				using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
					TestDatabases.Execute(central, "DELETE FROM su_customers WHERE card_num = '100'",
						"UPDATE transactions SET guests_num = NULL WHERE id IN (SELECT transaction_id FROM trans_tables WHERE table_num = '99')", "DELETE FROM trans_tables WHERE table_num = '99'");
			}
		}

		private readonly AdminWithSale _admin;

		public ReportPreviewTests(AdminWithSale admin)
		{
			_admin = admin;
		}

		[Theory]
		[InlineData("Plugin.PointsManagement.Admin.PointsBalanceReportForm")]
		[InlineData("Plugin.PointsManagement.Admin.ReservedPrizesReportForm")]
		[InlineData("Report.ActivityLog.ActivityLogForm")]
		[InlineData("Report.ArticleAnalisys.ProfitCenter.ArticleAnalisysForm")]
		[InlineData("Report.ArticleAnalysis.ArticleAnalysisForm", Skip = "its cells ask gdi32 (Windows) which characters their font has; under Mono the call fails and its GDI+ object, left busy, ends the process in its finalizer")]
		[InlineData("Report.ArticleCausals.ArticleCausalsReportForm")]
		[InlineData("Report.AuditLog.AuditLogParametersForm")]
		[InlineData("Report.BestWorstArticle.BestWorstArticle")]
		[InlineData("Report.BestWorstCustomer.BestWorstCustomer")]
		[InlineData("Report.CostCenterAnalysis.ReportCostCenter")]
		[InlineData("Report.CreditCards.CreditCardsReportForm")]
		[InlineData("Report.DailyTurnover.DailyTurnoverParametersForm")]
		[InlineData("Report.DeletedTransactions.DeletedTransactionsForm")]
		[InlineData("Report.DrawerCount.DrawerCountsParametersForm")]
		[InlineData("Report.DrinkDispenser.DrinkDispenserParametersForm")]
		[InlineData("Report.FinancialOverview1.FinancialOverview1Form")]
		[InlineData("Report.FinancialOverview1.ProfitCenter.FinancialOverview1Form")]
		[InlineData("Report.GroupAnalisys.ProfitCenter.GroupAnalisysForm")]
		[InlineData("Report.Invoices.ReportInvoicesParametersForm")]
		[InlineData("Report.KeyPlaceHolders.ParametersForm")]
		[InlineData("Report.Menu.MenuAnalysisForm")]
		[InlineData("Report.MoneyOnTheFly.MoneyOnTheFlyForm")]
		[InlineData("Report.OperatorControl.OperatorControl")]
		[InlineData("Report.OrderAndDelivery.Drivers.DriversReportForm")]
		[InlineData("Report.OrderAndDelivery.OrderPaymentsReportForm")]
		[InlineData("Report.OrderAndDelivery.OrdersReportForm")]
		[InlineData("Report.OrderAndDelivery.Turnover.TurnoverReportForm")]
		[InlineData("Report.PointsManagement.Admin.Reports.ReportParameterForm")]
		[InlineData("Report.ProfilePermissions.ProfilePermissionParameterForm")]
		[InlineData("Report.ProfitCentersOverview.ProfitCentersOverviewForm")]
		[InlineData("Report.SetupQRCode.ReportSetupQRCodeParametersForm")]
		[InlineData("Report.SimpleList.SimpleListReportForm")]
		[InlineData("Report.SubsidyInvoicing.SubsidyInvoicingForm")]
		[InlineData("Report.SuspendedTransactionsByCustomer.ReportSuspTransParametersForm")]
		[InlineData("Report.SystemConfiguration.SystemConfigurationForm")]
		[InlineData("Report.Tables.TablesReportForm")]
		[InlineData("report.test.HoursDetailReportParametersForm")]
		[InlineData("Report.TransactionList.TransactionsListForm")]
		[InlineData("Report.TransactionTime.TransactionTimeForm")]
		[InlineData("Report.Turnover.MicrosUmsatzberichtForm")]
		[InlineData("Report.WithdrawalTrans.WithdrawalForm")]
		public void PreviewShowsItsFirstRow(string formName)
		{
			string failure = _admin.Admin.Preview(formName);
			Assert.True(failure == null, failure);
		}

		/// <summary>
		/// The final count of till 1 (seed: one note of 50.00) lists its count line and total under
		/// "Drawer counting" (its cash band was bound to the layout's own empty data set).
		/// </summary>
		[Fact]
		public void DrawerCountListsItsCountLines()
		{
			string failure = _admin.Admin.Preview("Report.DrawerCount.DrawerCountsParametersForm");
			Assert.True(failure == null, failure);
			Assert.Matches(@"(?m)^.*\b1\b.*\bx\b.*50[.,]00.*=.*50[.,]00", _admin.Admin.Text);
			Assert.Matches(@"(?m)^.*Total cash.*50[.,]00", _admin.Admin.Text);
		}

		/// <summary>
		/// 114's Turnover and Totals parts show the turnover (the net amount of the turnover
		/// articles before their discounts) and the average net amount per transaction of this
		/// month's sales in the database, its Tables and Averages parts the closed tables and their
		/// averages, its Payment totals the Payments part's total; all its parts on its first page.
		/// </summary>
		[Fact]
		public void TurnoverShowsItsFiguresOnItsFirstPage()
		{
			string failure = _admin.Admin.Preview("Report.Turnover.MicrosUmsatzberichtForm");
			Assert.True(failure == null, failure);
			using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
			{
				central.Open();
				using (var cmd = central.CreateCommand())
				{
					// The lines neither deleted nor given a causal, of the transactions in the statistics.
					cmd.CommandText = "SELECT SUM(CASE WHEN a.article_type = 1 THEN ta.price + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) ELSE 0 END), " +
						"SUM(COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)), COUNT(DISTINCT t.id) FROM transactions t " +
						"JOIN trans_articles ta ON ta.transaction_id = t.id JOIN articles a ON a.id = ta.article_id LEFT JOIN transaction_causals c ON c.id = t.transaction_causal_id " +
						"WHERE t.delete_operator_id IS NULL AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL AND COALESCE(c.in_statistics, 1) = 1 " +
						"AND t.bookkeeping_date BETWEEN date_trunc('month', current_date) AND current_date";
					using (var reader = cmd.ExecuteReader())
					{
						Assert.True(reader.Read());
						decimal net = Convert.ToDecimal(reader[0]), discounts = Convert.ToDecimal(reader[1]);
						string figures = "(?m)^\\W*" + (net - discounts).ToString("n2") + "\\W+" + discounts.ToString("n2") + "\\W+" + net.ToString("n2");
						// The Turnover part (turnover, discounts, net, ..., transactions, average) and the Totals part.
						Assert.Matches(figures + "\\W.*\\W" + reader[2] + "\\W+" + (net / Convert.ToInt64(reader[2])).ToString("n2") + "(\\W|$)", _admin.Admin.Text);
						Assert.Matches(figures + "\\W*$", _admin.Admin.Text);
					}
					// The closed tables of the Tables part, their amount, guests and averages per table and per guest.
					cmd.CommandText = "SELECT COUNT(t.id), SUM(t.total_amount), SUM(t.guests_num) FROM transactions t JOIN trans_tables tt ON tt.transaction_id = t.id " +
						"LEFT JOIN transaction_causals c ON c.id = t.transaction_causal_id WHERE t.delete_operator_id IS NULL AND COALESCE(c.in_statistics, 1) = 1 " +
						"AND t.bookkeeping_date BETWEEN date_trunc('month', current_date) AND current_date";
					using (var reader = cmd.ExecuteReader())
					{
						Assert.True(reader.Read());
						decimal amount = Convert.ToDecimal(reader[1]), perTable = amount / Convert.ToInt64(reader[0]), perGuest = amount / Convert.ToInt64(reader[2]);
						Assert.Matches("\\W" + reader[0] + "\\W+" + amount.ToString("n2") + "\\W.*\\W" + reader[2] + "\\W+" + perTable.ToString("n2") + "\\W+" + perGuest.ToString("n2") + "(\\W|$)", _admin.Admin.Text);
						Assert.Matches("(?m)^\\W*" + perTable.ToString("n2") + "\\W+" + perGuest.ToString("n2") + "\\W*$", _admin.Admin.Text);
					}
					// The Payments part's total: the cash, cheques, vouchers and currencies paid; then the totals of
					// credit cards, currencies, other payments and to deposit, each a figure (0.00 over no rows).
					cmd.CommandText = "SELECT SUM(tp.amount) FROM trans_payments tp JOIN payments p ON p.id = tp.payment_id JOIN transactions t ON t.id = tp.transaction_id " +
						"LEFT JOIN transaction_causals c ON c.id = t.transaction_causal_id WHERE t.delete_operator_id IS NULL AND COALESCE(c.in_statistics, 1) = 1 AND p.payment_type IN (1, 4, 5) " +
						"AND t.bookkeeping_date BETWEEN date_trunc('month', current_date) AND current_date";
					Assert.Matches("(?m)^\\W*" + Convert.ToDecimal(cmd.ExecuteScalar()).ToString("n2") + "(,+\"?-?[\\d,]*\\.\\d\\d\"?){4}", _admin.Admin.Text);
				}
			}
			// Its parts stand where the main report places them, all on its first page.
			Assert.Equal(1, _admin.Admin.Pages);
		}

		/// <summary>
		/// 114's currencies part, with as many currencies paid as it shows (4), lists each under its
		/// own description: the last is not named as the others folded into it.
		/// </summary>
		[Fact]
		public void TurnoverListsAFullCurrenciesPartUnderTheirOwnNames()
		{
			TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
				"INSERT INTO currencies (id, code, description) SELECT n, 'C' || n, 'Currency ' || n FROM generate_series(98901, 98904) n",
				"INSERT INTO trans_payments (transaction_id, payment_id, hash_code, amount, currency_id, currency_amount, currency_ratio, operator_id, payment_timestamp) " +
				"SELECT transaction_id, payment_id, 'CURRENCY', 98905 - n, n, 98905 - n, 1, operator_id, payment_timestamp FROM trans_payments, generate_series(98901, 98904) n WHERE transaction_id = 1 AND hash_code = 'P1'");
			try
			{
				string failure = _admin.Admin.Preview("Report.Turnover.MicrosUmsatzberichtForm");
				Assert.True(failure == null, failure);
				Assert.Contains("Currency 98904", _admin.Admin.Text);
				Assert.DoesNotContain("Other currencies", _admin.Admin.Text);
			}
			finally
			{
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString), "DELETE FROM trans_payments WHERE hash_code = 'CURRENCY'", "DELETE FROM currencies WHERE id BETWEEN 98901 AND 98904");
			}
		}

		/// <summary>
		/// 096's group, profit centre and grand totals give their Discount % as its rows do: the
		/// discounted amount in percent of the gross amount (the first sale has the 10% discount).
		/// </summary>
		[Fact]
		public void GroupAnalysisTotalsGiveTheirDiscountPercentAsTheRows()
		{
			string failure = _admin.Admin.Preview("Report.GroupAnalisys.ProfitCenter.GroupAnalisysForm");
			Assert.True(failure == null, failure);
			string[] totals = _admin.Admin.Text.Split('\n').Where(l => Regex.IsMatch(l, "^(Group|Profit center|Grand) total,")).ToArray();
			Assert.Contains(totals, t => t.StartsWith("Grand total,"));
			foreach (string total in totals)
			{
				decimal[] figures = Regex.Matches(total, @"-?\d{1,3}(,\d{3})*\.\d\d").Cast<Match>().Select(m => decimal.Parse(m.Value)).ToArray();
				Assert.Equal((figures[figures.Length - 2] * 100 / figures[0]).ToString("n2"), figures[figures.Length - 1].ToString("n2"));
			}
		}

		/// <summary>
		/// 080's grand total gives its average price as its group totals do, the gross amount over
		/// the pieces: 30.00 gross (27.00 net) over 3 pieces gives 10.00. Its preview does not run
		/// under Mono (see above): its grand total cell is printed over such totals.
		/// </summary>
		[Fact]
		public void ArticleAnalysisGrandAveragePriceIsTheGrossOverThePieces()
		{
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "Reports", "Report.ArticleAnalysis.dll")))
				program = program.Parent;
			Type type = Assembly.LoadFrom(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "Reports", "Report.ArticleAnalysis.dll")).GetType("Report.ArticleAnalysis.ArticleAnalysisReport");
			var report = (XtraReport)Activator.CreateInstance(type);
			XRLabel Cell(string name) => (XRLabel)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);
			foreach (var (cell, total) in new[] { ("xrcGrossAmountGrandTotal", 30m), ("xrcNetAmountGrandTotal", 27m), ("xrcPiecesGrandTotal", 3m) })
				typeof(XRSummary).GetProperty("Result", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Cell(cell).Summary, total);
			type.GetMethod("xrcAveragePriceGrand_BeforePrint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(report, new object[] { Cell("xrcAveragePriceGrand"), new System.Drawing.Printing.PrintEventArgs() });
			Assert.Equal(10m.ToString("N"), Cell("xrcAveragePriceGrand").Text);
		}

		/// <summary>
		/// 096 grouped by profit center (as it opens), with the menu's Coffee of 1.20 booked to a
		/// profit center of its own (its transaction's none), lists that Coffee alone under it: its
		/// row is not filed under the key of the other Coffees, all of them then shown under it.
		/// </summary>
		[Fact]
		public void GroupAnalysisByProfitCenterKeepsALineOfItsOwnCenter()
		{
			TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
				"INSERT INTO profit_centers (id, code, description) VALUES (98901, 98901, 'Terrace')",
				"UPDATE trans_articles SET profit_center_id = 98901 WHERE transaction_id = 1 AND hash_code = 'A1'");
			try
			{
				string failure = _admin.Admin.Preview("Report.GroupAnalisys.ProfitCenter.GroupAnalisysForm");
				Assert.True(failure == null, failure);
				// The centre's heading, its group's, the titles, then its one article.
				Assert.Matches(@"(?m)^Profit center,+98901,+Terrace,.*\n.*\n.*\n2,Coffee,+1\.20,", _admin.Admin.Text);
			}
			finally
			{
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
					"UPDATE trans_articles SET profit_center_id = NULL WHERE transaction_id = 1 AND hash_code = 'A1'", "DELETE FROM profit_centers WHERE id = 98901");
			}
		}

		/// <summary>
		/// 096 with only the selected period shown reads no previous-year amount (it read all the
		/// history, today's sales too): each article's difference to the previous year is minus its share.
		/// </summary>
		[Fact]
		public void GroupAnalysisOfTheSelectedPeriodOnlyReadsNoPreviousYear()
		{
			string failure = _admin.Admin.Preview("Report.GroupAnalisys.ProfitCenter.GroupAnalisysForm", "chkShowOnlyDataSelectedPeriod");
			Assert.True(failure == null, failure);
			// An article's code, description, amount, pieces, share of its group and difference.
			MatchCollection rows = Regex.Matches(_admin.Admin.Text, @"(?m)^\d+,+[A-Z][^,\r\n]*,+-?\d+\.\d\d,+-?[\d.]+,+(-?\d+\.\d\d),+(-?\d+\.\d\d),");
			Assert.True(rows.Count > 0, _admin.Admin.Text);
			foreach (Match row in rows)
				Assert.Equal(-decimal.Parse(row.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), decimal.Parse(row.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Each title stands as its column's values do (a title aligned left over figures aligned
		/// right read as the column left of it), and nothing runs past the page's right margin;
		/// the financial overviews with their VAT and payments parts ticked.
		/// </summary>
		[Theory]
		[InlineData("Report.DailyTurnover.DailyTurnoverParametersForm", "")]
		[InlineData("Report.FinancialOverview1.FinancialOverview1Form", "chkVATReport chkPaymentReport")]
		[InlineData("Report.FinancialOverview1.ProfitCenter.FinancialOverview1Form", "chkVATReport")]
		[InlineData("Report.OperatorControl.OperatorControl", "")]
		[InlineData("Report.TransactionList.TransactionsListForm", "")]
		[InlineData("Report.OrderAndDelivery.OrdersReportForm", "")]
		[InlineData("Report.Turnover.MicrosUmsatzberichtForm", "")]
		[InlineData("Report.ArticleAnalisys.ProfitCenter.ArticleAnalisysForm", "")]
		public void TitlesStandOverTheirValuesOnThePage(string formName, string ticked)
		{
			string failure = _admin.Admin.Preview(formName, ticked.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			Assert.True(failure == null, failure);
			Assert.Empty(_admin.Admin.Misplaced);
		}

		/// <summary>
		/// The daily turnover printed as the Admin prints a report, on CUPS' printer PDF (cups-pdf,
		/// as .ci/run sets it up), holds as text a column title and a figure its preview shows.
		/// </summary>
		[PdfPrinterFact]
		public void PrintedReportHoldsTheTextsAndFiguresOfItsPreview()
		{
			string failure = _admin.Admin.Preview("Report.DailyTurnover.DailyTurnoverParametersForm");
			Assert.True(failure == null, failure);
			string printed = Printed(out _);
			string figure = Regex.Match(_admin.Admin.Text, @"(?<![\d.])[1-9]\d*\.\d\d(?![\d.])").Value;
			Assert.True(printed.Contains("Turnover") && figure.Length > 0 && printed.Contains(figure), "the print lacks the title Turnover or the figure " + figure + ":\n" + printed);
		}

		/// <summary>
		/// The simple list of 96 articles, Landscape chosen, printed on PDF: its 3 pages landscape A4,
		/// unturned and whole (pages 2 and 3 came turned portrait, their numbers 2/3 and 3/3 cut off).
		/// </summary>
		[PdfPrinterFact]
		public void PrintedLandscapeReportHasItsPagesWhole()
		{
			using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
				TestDatabases.Execute(central, "INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, " +
					"visibility_criteria_id, is_addition, is_container, is_supplement) SELECT n, CAST(n AS VARCHAR(10)), 'Article ' || n, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0 FROM generate_series(1001, 1090) n");
			try
			{
				string failure = _admin.Admin.Preview("Report.SimpleList.SimpleListReportForm", "dbCbArticle", "rdGroupLandscape");
				Assert.True(failure == null, failure);
				string printed = Printed(out string info);
				Assert.True(Regex.Matches(info, @"size: +841\S* x 595\S* .*\n.*rot: +0\n").Count == 3 && printed.Contains("2/3") && printed.Contains("3/3"), info + printed);
			}
			finally
			{
				using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
					TestDatabases.Execute(central, "DELETE FROM articles WHERE id BETWEEN 1001 AND 1090");
			}
		}

		/// <summary>The last preview's report printed on CUPS' printer PDF: its text, and its pages' sizes (pdfinfo).</summary>
		private string Printed(out string info)
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			Directory.CreateDirectory(folder);
			string[] before = Directory.GetFiles(folder, "*.pdf");
			_admin.Admin.Print("PDF");
			for (DateTime end = DateTime.Now.AddMinutes(1); Run("lpstat", "-o PDF").Length > 0 && DateTime.Now < end; Thread.Sleep(500)) { }
			string pdf = Directory.GetFiles(folder, "*.pdf").Except(before).OrderBy(File.GetLastWriteTimeUtc).LastOrDefault();
			Assert.True(pdf != null, "no PDF printed in " + folder);
			info = Run("pdfinfo", "-l 9 \"" + pdf + "\"");
			string printed = Run("pdftotext", "\"" + pdf + "\" -");
			File.Delete(pdf);
			return printed;
		}

		/// <summary>The simple list's preview has portrait pages with Portrait chosen and landscape ones with Landscape (as its form opens).</summary>
		[Fact]
		public void PreviewPagesTakeTheChosenOrientation()
		{
			foreach (string choice in new[] { "rdGroupPortrait", "rdGroupLandscape" })
			{
				string failure = _admin.Admin.Preview("Report.SimpleList.SimpleListReportForm", "dbCbArticle", choice);
				Assert.True(failure == null, failure);
				Assert.True(_admin.Admin.PageSize.Width > _admin.Admin.PageSize.Height == (choice == "rdGroupLandscape"), choice + ": " + _admin.Admin.PageSize);
			}
		}

		/// <summary>A fact run where CUPS has a printer named PDF.</summary>
		public sealed class PdfPrinterFactAttribute : FactAttribute
		{
			public PdfPrinterFactAttribute()
			{
				if (!Run("lpstat", "-p PDF").StartsWith("printer PDF "))
					Skip = "no CUPS printer named PDF (lpstat -p PDF)";
			}
		}

		/// <summary>What a command writes out; nothing where it is not installed.</summary>
		internal static string Run(string command, string arguments)
		{
			try
			{
				using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
					return process.StandardOutput.ReadToEnd();
			}
			catch (Win32Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// With its bar chart ticked, the best articles list draws a bar per article (the chart reads
		/// the table its data member names in the data set the form gives it), not only its axes.
		/// </summary>
		[Fact]
		public void BestArticlesChartDrawsItsBars()
		{
			string failure = _admin.Admin.Preview("Report.BestWorstArticle.BestWorstArticle", "chkBestAmountBarChart");
			Assert.True(failure == null, failure);
			int bars = _admin.Admin.PixelsOf(System.Drawing.Color.FromArgb(91, 155, 213));
			Assert.True(bars > 1000, "pixels of the bars' colour: " + bars);
		}

		/// <summary>
		/// The best quantity chart draws the pieces sold its summary function names (not the net
		/// amounts every chart of the list is bound to): its bars stand as the pieces of its rows.
		/// </summary>
		[Fact]
		public void BestQuantityChartDrawsThePiecesSold()
		{
			string failure = _admin.Admin.Preview("Report.BestWorstArticle.BestWorstArticle", "chkBestQuantiytBarChart");
			Assert.True(failure == null, failure);
			List<double> pieces = _admin.Admin.ChartValues("pieces_sold").OrderByDescending(p => p).ToList();
			List<int> bars = _admin.Admin.BarHeights(System.Drawing.Color.FromArgb(91, 155, 213));
			Assert.True(pieces.Count > 1 && bars.Count > pieces.Count, "pieces " + string.Join(", ", pieces) + "; bars " + string.Join(", ", bars));
			for (int i = 1; i < pieces.Count; i++)
				Assert.True(Math.Abs(bars[i] - bars[0] * pieces[i] / pieces[0]) <= 2, "pieces " + string.Join(", ", pieces) + "; bars " + string.Join(", ", bars));
		}

		/// <summary>
		/// Lives in the Admin's domain: runs its Main on a thread of its own, answers its dialogs
		/// and runs a report as its user does.
		/// </summary>
		public sealed class Driver : MarshalByRefObject
		{
			private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			private readonly Queue<string[]> _logins = new Queue<string[]>(new[] { new[] { "1", "1234" } });
			private readonly List<string> _messages = new List<string>();
			private Thread _main;
			private MainForm _mainForm;

			public override object InitializeLifetimeService() => null;

			/// <summary>The last preview's text (as CSV) and what stood misplaced on its pages.</summary>
			public string Text { get; private set; }
			public List<string> Misplaced { get; } = new List<string>();
			private XtraReport _report;

			public void Start(string exe, string ini)
			{
				Exception failure = null;
				_main = new Thread(() =>
				{
					try { AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { ini, "/nosplash" }); }
					catch (Exception ex) { failure = ex; }
				}) { IsBackground = true };
				_main.SetApartmentState(ApartmentState.STA);
				_main.Start();
				for (DateTime end = DateTime.Now.AddMinutes(5); _mainForm == null; Thread.Sleep(250))
				{
					if (!_main.IsAlive || DateTime.Now > end)
						throw new InvalidOperationException("The Admin has no main window after the login:\n" + string.Join("\n", _messages) + "\n" + failure);
					Form[] forms;
					try { forms = Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToArray(); } catch (InvalidOperationException) { continue; }
					if (forms.Length == 0)
						continue;
					MainForm mainForm = forms.OfType<MainForm>().FirstOrDefault();
					try
					{
						forms[0].Invoke(() =>
						{
							AdminTestHost.Answer(mainForm, _logins, _messages);
							if (mainForm != null && mainForm.Visible && QUAVORIX.Admin.Components.Globals.Operator != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible))
								_mainForm = mainForm;
                        });
					}
					catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
					{
						// the form closed meanwhile (the login form once answered)
					}
				}
			}

			/// <summary>
			/// Opens the report form from its ribbon button and presses its start button, answering
			/// the dialogs meanwhile; null when the preview shows a page and the first data row,
			/// else what went wrong.
			/// </summary>
			public string Preview(string formName, params string[] ticked)
			{
				string result = null;
				bool done = false;
				_messages.Clear();
				_mainForm.BeginInvoke(() =>
				{
					try { result = PreviewOnUiThread(formName, ticked); }
					catch (Exception ex) { result = ex.ToString(); }
					done = true;
                });
				for (DateTime end = DateTime.Now.AddMinutes(3); !done; Thread.Sleep(250))
				{
					if (DateTime.Now > end)
						return "no answer in time: " + string.Join(" | ", _messages);
					_mainForm.Invoke(() => AdminTestHost.Answer(_mainForm, _logins, _messages));
				}
				return result == null ? null : result + (_messages.Count == 0 ? "" : "\nmessages: " + string.Join(" | ", _messages));
			}

			private string PreviewOnUiThread(string formName, string[] ticked)
			{
				BarButtonItem button = _mainForm.rcMain.Items.OfType<BarButtonItem>().FirstOrDefault(b => (b.Tag as Type)?.FullName == formName);
				if (button == null)
					return "no ribbon entry";
				button.PerformClick();
				Application.DoEvents();
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == formName);
				if (form == null)
					return "not shown";
				try
				{
					// Its Start button stands within the form (080 left it below).
					var start = (Control)AdminTestHost.Control<IButtonControl>(form, "btnStart");
					if (!form.ClientRectangle.Contains(form.RectangleToClient(start.RectangleToScreen(start.ClientRectangle))))
						return "its Start button is out of the form: " + start.Bounds;
					// A report printing what is chosen in the list its search fills (the drawer
					// counts) is searched first, its first row found left chosen.
					foreach (var tick in All(form).OfType<DevExpress.XtraEditors.CheckEdit>().Where(b => ticked.Contains(b.Name)))
						tick.Checked = true;
					All(form).OfType<IButtonControl>().FirstOrDefault(b => ((Control)b).Name == "btnSearch")?.PerformClick();
					AdminTestHost.Control<IButtonControl>(form, "btnStart").PerformClick();
					Application.DoEvents();
					Form preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ReportPreviewForm");
					for (int attempt = 0; attempt < 2 && preview == null && _messages.Count > 0; attempt++)
					{
						// A report that runs only for what is chosen (a profile, a placeholder, a
						// dispenser) says so: the first item of each list and combo left empty is
						// chosen, as its user does (twice: a list may fill from another's choice).
						// A list raises its check event on the message loop: the lists it fills are ticked after.
						for (int pass = 0; pass < 2; pass++, Application.DoEvents())
							foreach (var list in All(form).OfType<QUAVORIX.Admin.Components.DbCheckedListBox>().Where(l => l.GetSelectedItemsIDs().Count == 0))
							{
								if (list.ItemCount == 0 && list.ListFillSql != null)
									list.FillListBox();
								if (list.ItemCount > 0)
									list.SetItemChecked(0, true);
							}
						foreach (var combo in All(form).OfType<QUAVORIX.Admin.Components.DbSearchComboBox>().Where(c => c.DbValue is DBNull && c.ComboFillSql != null))
						{
							combo.FillComboBox();
							combo.SelectRecord(0);
						}
						AdminTestHost.Control<IButtonControl>(form, "btnStart").PerformClick();
						Application.DoEvents();
						preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ReportPreviewForm");
					}
					if (preview == null)
						return "no preview";
					var report = (XtraReport)preview.GetType().GetField("report", Instance).GetValue(preview);
					preview.Close();
					var box = All(form).OfType<QUAVORIX.Admin.Components.DbCheckEdit>().FirstOrDefault();
					if (FirstRow(report) == null && box != null && !box.Checked)
					{
						// A report that prints only what is ticked (107's lists) prints nothing at first: its first box is ticked.
						box.Checked = true;
						AdminTestHost.Control<IButtonControl>(form, "btnStart").PerformClick();
						Application.DoEvents();
						preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ReportPreviewForm");
						if (preview == null)
							return "no preview";
						report = (XtraReport)preview.GetType().GetField("report", Instance).GetValue(preview);
						preview.Close();
					}
					if (report.PageCount == 0)
						return "no page";
					DataRow first = FirstRow(report);
					if (first == null)
						return "no data row in " + report.DataMember + " (" + string.Join(", ", (report.DataSource as DataSet)?.Tables.Cast<DataTable>().Select(t => t.TableName + " " + t.Rows.Count) ?? new string[0]) + ")";
					string text;
					using (var csv = new MemoryStream())
					{
						report.ExportToCsv(csv);
						text = Text = Encoding.UTF8.GetString(csv.ToArray());
					}
					Misplace(_report = report);
					string[] values = first.ItemArray.OfType<string>().Select(v => v.Trim()).Where(v => v.Length > 1).ToArray();
					if (!values.Any(text.Contains))
						return "first row (" + string.Join(", ", values) + ") not in the preview:\n" + text;
					return null;
				}
				finally
				{
					form.Close();
					Application.DoEvents();
				}
			}

			/// <summary>
			/// Notes the texts past the right margin of their page, and the columns (texts of one
			/// left and width) whose texts are aligned in more than one way.
			/// </summary>
			private void Misplace(XtraReport report)
			{
				object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);
				Misplaced.Clear();
				object document = typeof(XtraReport).GetProperty("Document", Instance).GetValue(report);
				foreach (object page in (System.Collections.IEnumerable)Field(document, "Pages"))
				{
					float edge = ((System.Drawing.SizeF)Field(page, "Size")).Width - report.Margins.Right * 100f / report.Dpi;
					var texts = ((System.Collections.IEnumerable)Field(page, "Items")).Cast<object>()
						.Where(i => !string.IsNullOrWhiteSpace(Field(i, "Text") as string))
						.Select(i => new { Rect = (System.Drawing.RectangleF)Field(i, "Rect"), Text = (string)Field(i, "Text"), Align = Field(i, "Alignment").ToString().Replace("Top", "").Replace("Middle", "").Replace("Bottom", "") }).ToList();
					Misplaced.AddRange(texts.Where(t => t.Rect.Right > edge + 1).Select(t => "past the margin: " + t.Text));
					Misplaced.AddRange(texts.GroupBy(t => new { X = Math.Round(t.Rect.X), W = Math.Round(t.Rect.Width) }).Where(g => g.Select(t => t.Align).Distinct().Count() > 1)
						.Select(g => "aligned apart: " + string.Join(", ", g.Select(t => t.Text + " (" + t.Align + ")").Distinct())));
				}
			}

			/// <summary>
			/// Opens the report form from its ribbon button and clicks the drop-down button of its
			/// report layout box: the layouts its list then shows (none without the button).
			/// </summary>
			public string[] LayoutChoices(string formName)
			{
				string[] result = null;
				_mainForm.Invoke(() =>
				{
					_mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.FullName == formName).PerformClick();
					Application.DoEvents();
					Form form = Application.OpenForms.Cast<Form>().First(f => f.GetType().FullName == formName);
					var box = All(form).OfType<QUAVORIX.Admin.Components.CustomizedReports.Views.DbCustomReportsManager>().First();
					var combo = All(box).OfType<DevExpress.XtraEditors.ComboBoxEdit>().First();
					Control drop = All(combo).FirstOrDefault(c => (c.Tag as DevExpress.XtraEditors.Controls.EditorButton)?.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo);
					if (drop != null)
						typeof(Control).GetMethod("OnClick", Instance).Invoke(drop, new object[] { EventArgs.Empty });
					result = combo.IsPopupOpen ? combo.Properties.Items.Cast<object>().Select(i => i.ToString()).ToArray() : new string[0];
					form.Close();
					Application.DoEvents();
                });
				return result;
			}

			/// <summary>Prints the last preview's report as the Admin prints one (ReportParameterForm.ExecuteReport).</summary>
			public void Print(string printer) => _mainForm.Invoke(() => _report.Print(printer));

			public int Pages => _report.PageCount;

			/// <summary>The size of the last preview's first page.</summary>
			public System.Drawing.SizeF PageSize
			{
				get
				{
					object document = typeof(XtraReport).GetProperty("Document", Instance).GetValue(_report);
					object page = ((System.Collections.IList)document.GetType().GetField("Pages").GetValue(document))[0];
					return (System.Drawing.SizeF)page.GetType().GetField("Size").GetValue(page);
				}
			}

			/// <summary>A field of the rows the visible charts of the last preview's parts draw.</summary>
			public List<double> ChartValues(string field)
			{
				return _report.Bands.Cast<Band>().SelectMany(b => b.AllControls<XRSubreport>()).SelectMany(s => s.ReportSource.Bands.Cast<Band>().SelectMany(b => b.AllControls<XRChart>()))
					.Where(c => c.Visible && c.Band.Visible && c.DataSource is DataSet)
					.SelectMany(c => ((DataSet)c.DataSource).Tables[c.DataMember].Rows.Cast<DataRow>()).Select(r => Convert.ToDouble(r[field])).ToList();
			}

			/// <summary>A field of the rows of a table the last preview's parts print.</summary>
			public List<decimal> Values(string table, string field)
			{
				return _report.Bands.Cast<Band>().SelectMany(b => b.AllControls<XRSubreport>()).Select(s => s.ReportSource.DataSource).OfType<DataSet>().Where(d => d.Tables.Contains(table))
					.SelectMany(d => d.Tables[table].Rows.Cast<DataRow>()).Select(r => Convert.ToDecimal(r[field])).ToList();
			}

			/// <summary>The heights of the runs of columns of a colour (bars, then legend marks) in the pictures of the last preview, left to right.</summary>
			public List<int> BarHeights(System.Drawing.Color colour)
			{
				var heights = new List<int>();
				foreach (System.Drawing.Bitmap image in Images())
					for (int x = 0, last = 0; x < image.Width; x++)
					{
						int count = Enumerable.Range(0, image.Height).Count(y => image.GetPixel(x, y).ToArgb() == colour.ToArgb());
						if (count > 0 && last == 0)
							heights.Add(0);
						if (count > 0)
							heights[heights.Count - 1] = Math.Max(heights[heights.Count - 1], count);
						last = count;
					}
				return heights;
			}

			/// <summary>The pixels of a colour in the pictures (charts, logos) of the last preview's pages.</summary>
			public int PixelsOf(System.Drawing.Color colour)
			{
				int count = 0;
				foreach (System.Drawing.Bitmap image in Images())
					for (int x = 0; x < image.Width; x++)
						for (int y = 0; y < image.Height; y++)
							count += image.GetPixel(x, y).ToArgb() == colour.ToArgb() ? 1 : 0;
				return count;
			}

			private IEnumerable<System.Drawing.Bitmap> Images()
			{
				object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);
				object document = typeof(XtraReport).GetProperty("Document", Instance).GetValue(_report);
				foreach (object page in (System.Collections.IEnumerable)Field(document, "Pages"))
					foreach (var image in ((System.Collections.IEnumerable)Field(page, "Items")).Cast<object>().Select(i => Field(i, "Image")).OfType<System.Drawing.Bitmap>())
						yield return image;
			}

			private static IEnumerable<Control> All(Control parent)
			{
				foreach (Control control in parent.Controls)
				{
					yield return control;
					foreach (Control child in All(control))
						yield return child;
				}
			}

			/// <summary>
			/// The first row with a text of the tables the report prints: its data member's (else
			/// its first filled table's), then its detail reports' and subreports' (a report whose
			/// own row only holds figures prints its rows there).
			/// </summary>
			private static DataRow FirstRow(XtraReportBase report)
			{
				return Rows(report, null).FirstOrDefault(r => r.ItemArray.OfType<string>().Any(v => v.Trim().Length > 1));
			}

			private static IEnumerable<DataRow> Rows(XtraReportBase report, object parentData)
			{
				object source = report.DataSource ?? parentData;
				DataTable table = source as DataTable;
				if (source is DataSet data)
					table = string.IsNullOrEmpty(report.DataMember) ? data.Tables.Cast<DataTable>().FirstOrDefault(t => t.Rows.Count > 0) : data.Tables[report.DataMember];
				if (table != null && table.Rows.Count > 0)
					yield return table.Rows[0];
				foreach (Band band in report.Bands)
				{
					// What stands in the detail band prints once a row of the report's own table.
					if (band is DetailBand && table != null && table.Rows.Count == 0)
						continue;
					if (band is DetailReportBand detail)
						foreach (DataRow row in Rows(detail, source))
							yield return row;
					foreach (XRSubreport sub in band.AllControls<XRSubreport>().Where(r => r.ReportSource != null))
						foreach (DataRow row in Rows(sub.ReportSource, source))
							yield return row;
				}
			}

			public void Stop()
			{
				_mainForm.Invoke(() => _mainForm.Close());
				_main.Join(TimeSpan.FromMinutes(1));
			}
		}

		/// <summary>
		/// The financial overview with its offered and discarded articles by till and by operator
		/// ticked (their queries carried a line break written as the two characters \n) lists the
		/// Coffee offered at till 1.
		/// </summary>
		[Fact]
		public void FinancialOverviewListsOfferedArticlesByTillAndOperator()
		{
			string failure = _admin.Admin.Preview("Report.FinancialOverview1.FinancialOverview1Form", "chkArticleCausalsReport", "chkTillsReport", "chkOperatorReport");
			Assert.True(failure == null, failure);
			Assert.Matches(@"(?m)^Offered and discarded articles by till,+\r?\n.*\r?\n1,+1,+Till 1,+[1-9]\d*,+\d+\.\d\d", _admin.Admin.Text);
			Assert.Matches(@"(?m)^Offered and discarded articles by operator,+\r?\n.*\r?\n1,+1,+Administrator,+[1-9]\d*,+\d+\.\d\d", _admin.Admin.Text);
		}

		/// <summary>
		/// Its offered articles in local currency are rounded by operator as by till: a half kilo
		/// weighed at 2.51 offered beside the Coffee gives both the same amount.
		/// </summary>
		[Fact]
		public void FinancialOverviewRoundsOfferedArticlesByOperatorAsByTill()
		{
			TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
				"INSERT INTO trans_articles (transaction_id, article_id, causal_id, causal_operator_id, hash_code, qty_weight, price, pricelevel_id, vat_id, vat_percent) " +
				"SELECT transaction_id, article_id, causal_id, causal_operator_id, 'WEIGHED', 0.5, 1.255, pricelevel_id, vat_id, vat_percent FROM trans_articles WHERE causal_id IS NOT NULL LIMIT 1");
			try
			{
				string failure = _admin.Admin.Preview("Report.FinancialOverview1.FinancialOverview1Form", "chkArticleCausalsReport", "chkTillsReport", "chkOperatorReport");
				Assert.True(failure == null, failure);
				Assert.Equal(_admin.Admin.Values("till_artcausals_data", "offer_amount"), _admin.Admin.Values("op_artcausals_data", "offer_amount"));
			}
			finally
			{
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString), "DELETE FROM trans_articles WHERE hash_code = 'WEIGHED'");
			}
		}

		/// <summary>
		/// 101's Netto of each operator is its brutto with the discounts and promotions (stored
		/// negative) taken off; its query gives the column as 0.
		/// </summary>
		[Fact]
		public void OperatorControlGivesEachOperatorsNetto()
		{
			string failure = _admin.Admin.Preview("Report.OperatorControl.OperatorControl");
			Assert.True(failure == null, failure);
			Match row = Regex.Match(_admin.Admin.Text, @"(?m)^1,Administrator,(-?\d+\.\d\d),(-?\d+\.\d\d),(-?\d+\.\d\d),+(-?\d+\.\d\d),");
			Assert.True(row.Success, _admin.Admin.Text);
			decimal[] figures = Enumerable.Range(1, 4).Select(i => decimal.Parse(row.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Assert.NotEqual(0m, figures[0]);
			Assert.Equal(figures[0] + figures[1] + figures[2], figures[3]);
		}

		/// <summary>
		/// 102's order turnover grouped by payment (its query named the payments p without joining
		/// them) lists the card sale under its card payment and the cash sales under cash.
		/// </summary>
		[Fact]
		public void OrderTurnoverGroupsItsSalesByPayment()
		{
			string failure = _admin.Admin.Preview("Report.OrderAndDelivery.Turnover.TurnoverReportForm", "chkGroupByPayments");
			Assert.True(failure == null, failure);
			Assert.Matches(@"(?m)^Payment: Card,+\r?\n.*\r?\n.*,0\.00,[1-9]\d*\.\d\d,0\.00,0\.00\r?$", _admin.Admin.Text);
			Assert.Matches(@"(?m)^Payment: Cash,+\r?\n.*\r?\n.*,[1-9]\d*\.\d\d,0\.00,0\.00,0\.00\r?$", _admin.Admin.Text);
		}

		/// <summary>
		/// The drivers report grouped by payment gives the delivered order paid 1.50 in cash and 2.00
		/// by card each payment's amount, in its row and its group's total, and the report's total
		/// the order's 3.50.
		/// </summary>
		[Fact]
		public void DriversReportGivesEachPaymentItsAmount()
		{
			TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString), "UPDATE trans_payments SET amount = 1.50 WHERE transaction_id = 1 AND hash_code = 'P1'",
				"INSERT INTO trans_payments (transaction_id, payment_id, hash_code, amount, currency_ratio, operator_id, payment_timestamp) SELECT transaction_id, 2, 'P2', 2.00, 1, 1, payment_timestamp FROM trans_payments WHERE transaction_id = 1 AND hash_code = 'P1'");
			try
			{
				string failure = _admin.Admin.Preview("Report.OrderAndDelivery.Drivers.DriversReportForm", "chkGroupByPayments");
				Assert.True(failure == null, failure);
				Assert.Equal(new[] { 1.50m, 1.50m, 2.00m, 2.00m, 3.50m }, Regex.Matches(_admin.Admin.Text, @"(?m)^.*9001.*,(\d+\.\d\d)\r?$|^,+(\d+\.\d\d)\r?$").Cast<Match>().Select(m => decimal.Parse(m.Groups[1].Value + m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
			}
			finally
			{
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString), "DELETE FROM trans_payments WHERE transaction_id = 1 AND hash_code = 'P2'", "UPDATE trans_payments SET amount = 3.50 WHERE transaction_id = 1 AND hash_code = 'P1'");
			}
		}

		/// <summary>
		/// 110 runs beside a server service whose configuration was stored empty (it adds no rows).
		/// </summary>
		[Fact]
		public void SystemConfigurationRunsBesideAnEmptyConfiguration()
		{
			TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString),
				"INSERT INTO ad_service_configurations (id, configuration_data, last_update_timestamp, server_name) VALUES (-9, '', LOCALTIMESTAMP, 'Empty')");
			try
			{
				string failure = _admin.Admin.Preview("Report.SystemConfiguration.SystemConfigurationForm");
				Assert.True(failure == null, failure);
			}
			finally
			{
				TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString), "DELETE FROM ad_service_configurations WHERE id = -9");
			}
		}

		/// <summary>
		/// A report's layout box drops down the layouts saved for the report (its + and - buttons
		/// stand beside its drop-down button, they did not replace it).
		/// </summary>
		[Fact]
		public void ReportLayoutBoxListsTheSavedLayouts()
		{
			using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
				TestDatabases.Execute(central, "INSERT INTO customized_reports (id, description, report_name, report) SELECT COALESCE(MAX(id), 0) + 1, 'Layout of the test', 'Best / Worst Article', '' FROM customized_reports");
			try
			{
				Assert.Contains("Layout of the test", _admin.Admin.LayoutChoices("Report.BestWorstArticle.BestWorstArticle"));
			}
			finally
			{
				using (var central = new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString))
					TestDatabases.Execute(central, "DELETE FROM customized_reports WHERE description = 'Layout of the test'");
			}
		}
	}
}
#endif
