// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Tests.Till;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The Admin program as its user runs it: its built folder (its ini, plug-ins and reports) copied
	/// with an alias file for the test database, its Main run in an application domain of its own,
	/// where the program is the entry assembly; the driver there logs in as operator 1, answers the
	/// other dialogs with OK and reads the main window's ribbon before closing it.
	/// </summary>
	public class AdminProgramTests
	{
		[Fact]
		public void AdminStartsWithItsPluginsAndReports()
		{
			Driver driver = Start<Driver>(out string[] ribbon);
			Assert.Contains("QUAVORIX.Admin.ArticlesForm", ribbon);
			Assert.Contains("Plugin.PricelevelsDeployer.Admin.Forms.PricelistExportForm", ribbon);
			Assert.Contains("Plugin.SelfCheckout.Admin.SCOParametersForm", ribbon);
			Assert.Contains(ribbon, f => f.StartsWith("Report."));
			Assert.Contains("renranixiqsr", driver.Deactivable);
			Assert.True(driver.Ended, "the Admin did not end when its main window closed");
		}

		/// <summary>
		/// Started with its splash, the Admin runs a BackgroundWorker's completion on its window's thread:
		/// a new ABC's Select Articles, all of the seed's and 120 more, goes through the progress form to
		/// the ABC's grid, and Update stores them.
		/// </summary>
		[Fact]
		public void AnAdminStartedWithItsSplashAddsMoreThan100SelectedArticlesToAnAbc()
		{
			Func<QUAVORIX.DbHelper.GenericDbConnection> db = () => new QUAVORIX.DbHelper.GenericDbConnection(QUAVORIX.DbHelper.ProviderType.Postgres, TestDatabases.PostgresConnectionString);
			string[] cleanup = { "DELETE FROM abc_items WHERE abc_id IN (SELECT id FROM abc WHERE code = 'SPL1')", "DELETE FROM abc WHERE code = 'SPL1'", "DELETE FROM articles WHERE code LIKE 'SPL%'" };
			TestDatabases.Execute(db(), cleanup);
			TestDatabases.Execute(db(), "INSERT INTO articles (id, code, description, measure_unit_id, visibility_criteria_id, article_type, is_valid) SELECT 90000 + g, 'SPL' || g, 'Splash ' || g, 1, 1, 1, 1 FROM generate_series(1, 120) g");
			try
			{
				AbcDriver driver = Start<AbcDriver>(out _);
				Assert.True(driver.Stored == driver.Articles, driver.Stored + " of " + driver.Articles + " articles stored; " + driver.Problem);
			}
			finally
			{
				TestDatabases.Execute(db(), cleanup);
			}
		}

		/// <summary>
		/// The Admin's built folder run with its driver, which gives the ribbon it read.
		/// </summary>
		private static T Start<T>(out string[] ribbon) where T : Driver
		{
			string folder = Path.Combine(Path.GetTempPath(), "quavorix-adminexe-" + Guid.NewGuid().ToString("N"));
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
				program = program.Parent;
			CoordinatorFixture.CopyFolder(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug"), folder);
			File.WriteAllText(Path.Combine(folder, "dbaliases.config"), "QUAVORIX = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);
			// The program's folder is named through the ini: in a domain the program is not the process.
			string ini = Path.Combine(folder, "QUAVORIX.Admin.Runner.ini");
			File.AppendAllText(ini, "\r\nPLUGINS Path=" + Path.Combine(folder, "Plugins") + "/\r\nREPORTS Path=" + Path.Combine(folder, "Reports") + "/\r\n");
			// The Admin keeps its cache beside the process's program, here the test runner: an earlier
			// build's cache is dropped first, as build.sh drops the test folder's.
			string cache = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Cache");
			if (Directory.Exists(cache))
				Directory.Delete(cache, true);
			AppDomain domain = AppDomain.CreateDomain("admin", null, new AppDomainSetup { ApplicationBase = folder });
			var driver = (T)domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName);
			ribbon = driver.Run(Path.Combine(folder, "QUAVORIX.Admin.Runner.exe"), "/ini:" + ini);
			return driver;
		}

		/// <summary>
		/// Lives in the Admin's domain: runs its Main on a thread of its own and answers its dialogs.
		/// </summary>
		public class Driver : MarshalByRefObject
		{
			public bool Ended;
			public string[] Deactivable;

			public override object InitializeLifetimeService() => null;

			public string[] Run(string exe, string ini)
			{
				Exception failure = null;
				var main = new Thread(() =>
				{
					try { AppDomain.CurrentDomain.ExecuteAssembly(exe, Splash ? new[] { ini } : new[] { ini, "/nosplash" }); }
					catch (Exception ex) { failure = ex; }
				}) { IsBackground = true };
				main.SetApartmentState(ApartmentState.STA);
				main.Start();
				var logins = new Queue<string[]>(new[] { new[] { "1", "1234" } });
				var messages = new List<string>();
				string[] ribbon = null;
				for (DateTime end = DateTime.Now.AddMinutes(3); ribbon == null; Thread.Sleep(250))
				{
					if (!main.IsAlive || DateTime.Now > end)
						throw new InvalidOperationException("The Admin has no main window after the login:\n" + string.Join("\n", messages) + "\n" + failure);
					Form[] forms;
					try { forms = Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToArray(); } catch (InvalidOperationException) { continue; }
					MainForm mainForm = forms.OfType<MainForm>().FirstOrDefault();
					if (forms.Length == 0)
						continue;
					try
					{
						forms[0].Invoke(() => AdminTestHost.Answer(mainForm, logins, messages));
						// The work runs on the main window's thread: the splash, while still open, has its own.
						mainForm?.Invoke(() =>
						{
							if (mainForm != null && mainForm.Visible && QUAVORIX.Admin.Components.Globals.Operator != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible) && Work(mainForm))
							{
								ribbon = mainForm.rcMain.Items.OfType<BarButtonItem>().Select(b => (b.Tag as Type)?.FullName).Where(n => n != null).ToArray();
								Deactivable = QUAVORIX.Admin.Admin.DeactivablePluginsList.Keys.ToArray();
								mainForm.Close();
							}
                        });
					}
					catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
					{
						// the form closed meanwhile (the login form once answered)
					}
				}
				Ended = main.Join(TimeSpan.FromMinutes(1));
				return ribbon;
			}

			protected virtual bool Splash => false;

			/// <summary>
			/// The work on the main window once it is shown after the login, on its thread: true when
			/// it is done and the window may close.
			/// </summary>
			protected virtual bool Work(MainForm mainForm) => true;
		}

		/// <summary>
		/// Starts the Admin with its splash; in a new ABC selects all articles and, once the progress
		/// form has added them to its grid, stores it.
		/// </summary>
		public sealed class AbcDriver : Driver
		{
			public int Stored = -1, Articles;
			public string Problem;
			private AbcForm abc;

			protected override bool Splash => true;

			protected override bool Work(MainForm mainForm)
			{
				if (abc == null)
				{
					AdminTestHost.Claim = f => f is ProgressForm || f is ItemSelectionForm && SelectAll(f);
					abc = AdminTestHost.Open<AbcForm>(mainForm);
					abc.ActionInsert();
					foreach (var value in new Dictionary<string, object> { { "CODE", "SPL1" }, { "DESCRIPTION", "Splash abc" }, { "BUTTONS_GRID_X", 4 }, { "BUTTONS_GRID_Y", 3 }, { "VISIBILITY_CRITERIA_ID", 1 } })
						abc.dbController.GetDbControls().First(c => c.DbFieldName == value.Key).DbValue = value.Value;
					abc.BeginInvoke(() => AdminTestHost.Control<SimpleButton>(abc, "btnSelectArticles").PerformClick());
					return false;
				}
				var items = AdminTestHost.Control<QUAVORIX.Admin.Components.DbGrid>(abc, "grdAbcItems").DataSource;
				if (items == null || items.RecordCount == 0)
					return false; // the progress form still runs
				Problem = items.RecordCount + " rows in the grid";
				Articles = Convert.ToInt32(AdminTestHost.Scalar("SELECT COUNT(*) FROM articles"));
				if (abc.ActionUpdate())
					Stored = Convert.ToInt32(AdminTestHost.Scalar("SELECT COUNT(*) FROM abc_items WHERE abc_id = " + abc.dbController.SelectedRecords.GetRecord(0).ID));
				return true;
			}

			/// <summary>Searches with no filter, ticks Select all and confirms, once.</summary>
			private static bool SelectAll(Form form)
			{
				if (form.DialogResult == DialogResult.None)
				{
					AdminTestHost.Control<SimpleButton>(form, "btnSelectArticles").PerformClick();
					AdminTestHost.Control<CheckBox>(form, "chkSelectAll").Checked = true;
					form.DialogResult = DialogResult.OK;
				}
				return true;
			}
		}
	}
}
#endif
