// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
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
			string folder = Path.Combine(Path.GetTempPath(), "quavorix-adminexe-" + Guid.NewGuid().ToString("N"));
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
				program = program.Parent;
			CoordinatorFixture.CopyFolder(Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug"), folder);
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
			var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
			string[] ribbon = driver.Run(Path.Combine(folder, "QUAVORIX.Admin.Runner.exe"), "/ini:" + ini);

			Assert.Contains("QUAVORIX.Admin.ArticlesForm", ribbon);
			Assert.Contains("Plugin.PricelevelsDeployer.Admin.Forms.PricelistExportForm", ribbon);
			Assert.Contains("Plugin.SelfCheckout.Admin.SCOParametersForm", ribbon);
			Assert.Contains(ribbon, f => f.StartsWith("Report."));
			Assert.Contains("renranixiqsr", driver.Deactivable);
			Assert.True(driver.Ended, "the Admin did not end when its main window closed");
		}

		/// <summary>
		/// Lives in the Admin's domain: runs its Main on a thread of its own and answers its dialogs.
		/// </summary>
		public sealed class Driver : MarshalByRefObject
		{
			public bool Ended;
			public string[] Deactivable;

			public override object InitializeLifetimeService() => null;

			public string[] Run(string exe, string ini)
			{
				Exception failure = null;
				var main = new Thread(() =>
				{
					try { AppDomain.CurrentDomain.ExecuteAssembly(exe, new[] { ini, "/nosplash" }); }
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
						forms[0].Invoke((Action)(() =>
						{
							AdminTestHost.Answer(mainForm, logins, messages);
							if (mainForm != null && mainForm.Visible && QUAVORIX.Admin.Components.Globals.Operator != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible))
							{
								ribbon = mainForm.rcMain.Items.OfType<BarButtonItem>().Select(b => (b.Tag as Type)?.FullName).Where(n => n != null).ToArray();
								Deactivable = QUAVORIX.Admin.Admin.DeactivablePluginsList.Keys.ToArray();
								mainForm.Close();
							}
						}));
					}
					catch (Exception ex) when (ex is InvalidOperationException || ex is ObjectDisposedException)
					{
						// the form closed meanwhile (the login form once answered)
					}
				}
				Ended = main.Join(TimeSpan.FromMinutes(1));
				return ribbon;
			}
		}
	}
}
#endif
