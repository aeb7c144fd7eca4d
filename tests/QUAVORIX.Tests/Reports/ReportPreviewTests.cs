// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Tests.Till;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Every report the Admin loads (its Reports/ and its plug-ins' reports) runs from its ribbon
	/// entry, with the parameters its form starts with, in the Admin program as its user starts it
	/// (its built folder, as AdminProgramTests runs it), over the central database holding a sale
	/// the till made: its preview has a page and shows the first row of the data the report prints.
	/// </summary>
	public class ReportPreviewTests : IClassFixture<ReportPreviewTests.AdminWithSale>
	{
		/// <summary>
		/// A sale closed at the till (Water, Coffee and a Sandwich paid in cash) and sent to the
		/// central database as the till sends it; then the Admin started and operator 1 logged in.
		/// </summary>
		public sealed class AdminWithSale : IDisposable
		{
			public readonly Driver Admin;
			private readonly AppDomain _domain;

			public AdminWithSale()
			{
				using (var till = new TillFixture())
				{
					till.UI.KeypadAnswers.Enqueue("1");
					till.UI.KeypadAnswers.Enqueue("1234");
					till.BL.OperatorLogin();
					foreach (int article in new[] { 1, 2, 3 })
						till.BL.ProcessKey(new KeyData(KeyData.KeyArticle, article) { ArticleCode = article.ToString() });
					till.BL.ProcessKey(new KeyData(KeyData.KeyTotal));
					foreach (char c in "20")
						till.BL.ProcessKey(new KeyData(KeyData.KeyChar) { Chars = c.ToString() });
					till.BL.ProcessKey(new KeyData(KeyData.KeyPayment, 1));
				}

				string folder = Path.Combine(Path.GetTempPath(), "quavorix-reports-" + Guid.NewGuid().ToString("N"));
				var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!File.Exists(Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
					program = program.Parent;
				CoordinatorFixture.CopyFolder(Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug"), folder);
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
		[InlineData("Report.ArticleAnalysis.ArticleAnalysisForm")]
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
			Assert.Null(_admin.Admin.Preview(formName));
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
				for (DateTime end = DateTime.Now.AddMinutes(3); _mainForm == null; Thread.Sleep(250))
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
						forms[0].Invoke((Action)(() =>
						{
							AdminTestHost.Answer(mainForm, _logins, _messages);
							if (mainForm != null && mainForm.Visible && QUAVORIX.Admin.Components.Globals.Operator != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible))
								_mainForm = mainForm;
						}));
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
			public string Preview(string formName)
			{
				string result = null;
				bool done = false;
				_messages.Clear();
				_mainForm.BeginInvoke((Action)(() =>
				{
					try { result = PreviewOnUiThread(formName); }
					catch (Exception ex) { result = ex.ToString(); }
					done = true;
				}));
				for (DateTime end = DateTime.Now.AddMinutes(3); !done; Thread.Sleep(250))
				{
					if (DateTime.Now > end)
						return "no answer in time: " + string.Join(" | ", _messages);
					_mainForm.Invoke((Action)(() => AdminTestHost.Answer(_mainForm, _logins, _messages)));
				}
				return result == null ? null : result + (_messages.Count == 0 ? "" : "\nmessages: " + string.Join(" | ", _messages));
			}

			private string PreviewOnUiThread(string formName)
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
					AdminTestHost.Control<IButtonControl>(form, "btnStart").PerformClick();
					Application.DoEvents();
					Form preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ReportPreviewForm");
					if (preview == null)
						return "no preview";
					var report = (XtraReport)preview.GetType().GetField("report", Instance).GetValue(preview);
					preview.Close();
					if (report.PageCount == 0)
						return "no page";
					DataRow first = FirstRow(report);
					if (first == null)
						return "no data row";
					string text;
					using (var csv = new MemoryStream())
					{
						report.ExportToCsv(csv);
						text = Encoding.UTF8.GetString(csv.ToArray());
					}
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
			/// The first row of the table the report prints (its data member, else the first filled table).
			/// </summary>
			private static DataRow FirstRow(XtraReport report)
			{
				var data = report.DataSource as DataSet;
				if (data == null)
					return (report.DataSource as DataTable)?.Rows.Cast<DataRow>().FirstOrDefault();
				DataTable table = string.IsNullOrEmpty(report.DataMember) ? null : data.Tables[report.DataMember];
				return (table ?? data.Tables.Cast<DataTable>().FirstOrDefault(t => t.Rows.Count > 0))?.Rows.Cast<DataRow>().FirstOrDefault();
			}

			public void Stop()
			{
				_mainForm.Invoke((Action)(() => _mainForm.Close()));
				_main.Join(TimeSpan.FromMinutes(1));
			}
		}
	}
}
#endif
