// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Tests.Till;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The Admin against the front-end server program, which serves the Admin's DbAccess beside the
	/// tills' one: the Admin program run with SERVER alias@jhttp://... and alias@tcp://... logs in and
	/// saves a cost centre through its ribbon form; a plug-in's database packages go to the server
	/// over jhttp, the refused one is reported and the Db Update form lists the installed one.
	/// </summary>
	public class AdminServerTests : IClassFixture<FrontEndServerFixture>
	{
		private readonly FrontEndServerFixture server;

		public AdminServerTests(FrontEndServerFixture server)
		{
			this.server = server;
		}

		[Theory]
		[InlineData("jhttp")]
		[InlineData("tcp")]
		public void AdminLogsInAndSavesARecordThroughTheServer(string protocol)
		{
			string root = Path.Combine(Path.GetTempPath(), "quavorix-adminsrv-" + Guid.NewGuid().ToString("N"));
			string folder = Path.Combine(root, "Executables", "Debug");
			string ini = PlaceAdmin(folder, "SERVER " + (protocol == "jhttp" ? server.JsonConnection : server.RemotingConnection));
			string code = (20000000 + new Random(Guid.NewGuid().GetHashCode()).Next(9999999)).ToString();
			AppDomain domain = AppDomain.CreateDomain("admin-" + protocol, null, new AppDomainSetup { ApplicationBase = folder });
			try
			{
				var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
				string saved = driver.Run(Path.Combine(folder, "QUAVORIX.Admin.Runner.exe"), "/ini:" + ini, code);

				Assert.Equal("saved by a server client", saved);
				AdminTestHost.Connect();
				Assert.Equal("Cost centre " + code, AdminTestHost.Scalar("SELECT description FROM cost_centers WHERE code = '" + code + "'"));
				Assert.True(driver.Ended, "the Admin did not end when its main window closed");
			}
			finally
			{
				AdminTestHost.Connect();
				AdminTestHost.Execute("DELETE FROM cost_centers WHERE code = '" + code + "'");
				try { Directory.Delete(root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
		}

		/// <summary>
		/// The Admin's built folder copied to the folder (laid out as the AppStarter lays it out,
		/// <root>/Executables/<version>: over jhttp the Admin keeps its secret two folders above its
		/// program), its SERVER line replaced and its Plugins/ and Reports/ named; returns its ini.
		/// </summary>
		private static string PlaceAdmin(string folder, string serverLine, string moreLines = "")
		{
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
				program = program.Parent;
			CoordinatorFixture.CopyFolder(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug"), folder);
			File.WriteAllText(Path.Combine(folder, "dbaliases.config"), "QUAVORIX = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);
			string ini = Path.Combine(folder, "QUAVORIX.Admin.Runner.ini");
			File.WriteAllText(ini, File.ReadAllText(ini).Replace("\nSERVER QUAVORIX", "\n" + serverLine) + moreLines
				+ "\r\nPLUGINS Path=" + Path.Combine(folder, "Plugins") + "/\r\nREPORTS Path=" + Path.Combine(folder, "Reports") + "/\r\n");
			// The Admin keeps its cache beside the process's program, here the test runner.
			string cache = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Cache");
			if (Directory.Exists(cache))
				Directory.Delete(cache, true);
			return ini;
		}

		/// <summary>
		/// The Admin started after an update: the AppStarter left its backup and the stop file that
		/// stops the updater till the new version runs. The Admin, once in, removes both, and its
		/// updater (UPDATE line) gets the next version from the update server stand-in.
		/// </summary>
		[Fact]
		public void StartedAdminRemovesTheStopFileAndTheNextVersionArrives()
		{
			string root = Path.Combine(Path.GetTempPath(), "quavorix-adminupd-" + Guid.NewGuid().ToString("N"));
			string dist = Path.Combine(root, "dist");
			Directory.CreateDirectory(Path.Combine(dist, "Executables", "9.0.0"));
			File.WriteAllText(Path.Combine(dist, "versioninfo.config"), "<config><exe-name>QUAVORIX.Admin.Runner.exe</exe-name><version>9.0.0</version></config>");
			File.WriteAllText(Path.Combine(dist, "Executables", "9.0.0", "readme.txt"), "version 9");
			var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			port.Start();
			string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			string folder = Path.Combine(root, "Executables", "1.0.0");
			string ini = PlaceAdmin(folder, "SERVER QUAVORIX", "\r\nUPDATE Url=" + url + " InitialPollInterval=1 PollInterval=600\r\n");
			// As the AppStarter leaves them when it applied version 1.0.0.
			Directory.CreateDirectory(Path.Combine(root, "UpdateCache", "backup", "0.9.0"));
			new QUAVORIX.Update.Components.StopUpdateFile(Path.Combine(root, "UpdateCache", "StopUpdate.upd"))
				.Write(new QUAVORIX.Update.Components.StopUpdateFile.StopUpdateData { Version = "0.9.0", RemoveOnSucceededRestart = true });
			AppDomain domain = AppDomain.CreateDomain("admin-update", null, new AppDomainSetup { ApplicationBase = folder });
			try
			{
				using (var updateServer = new QUAVORIX.Stubs.UpdateServer.UpdateServer(dist, url))
				{
					updateServer.Start();
					var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
					string question = driver.Run(Path.Combine(folder, "QUAVORIX.Admin.Runner.exe"), "/ini:" + ini, null);

					Assert.Contains("A new version has been downloaded", question);
					Assert.True(driver.Ended, "the Admin did not end when its main window closed");
				}
				Assert.False(File.Exists(Path.Combine(root, "UpdateCache", "StopUpdate.upd")));
				Assert.False(Directory.Exists(Path.Combine(root, "UpdateCache", "backup")));
				Assert.Contains("<version>9.0.0</version>", File.ReadAllText(Path.Combine(root, "versioninfo.config.tpv4_upd")));
			}
			finally
			{
				try { Directory.Delete(root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
		}

		/// <summary>
		/// Lives in the Admin's domain: runs its Main on a thread of its own, answers its dialogs and,
		/// once operator 1 is in, adds a cost centre through its form (without a code: waits for the
		/// updater's question, answered No) and closes the main window.
		/// </summary>
		public sealed class Driver : MarshalByRefObject
		{
			public bool Ended;

			public override object InitializeLifetimeService() => null;

			public string Run(string exe, string ini, string code)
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
				string result = null;
				for (DateTime end = DateTime.Now.AddMinutes(3); result == null; Thread.Sleep(250))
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
						forms[0].Invoke(() =>
						{
							// Only from the main loop: a window closed inside a dialog's loop does not end Application.Run.
							bool inDialog = Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible);
							AdminTestHost.Answer(mainForm, logins, messages);
							if (mainForm != null && mainForm.Visible && Globals.Operator != null && !inDialog)
							{
								if (code != null)
									result = SaveCostCentre(mainForm, code, messages);
								else if ((result = messages.FirstOrDefault(m => m.Contains("new version has been downloaded"))) != null)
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
				return result;
			}

			private static string SaveCostCentre(MainForm mainForm, string code, List<string> messages)
			{
				// Dialogs the save may show are answered while it runs.
				var answer = new System.Windows.Forms.Timer { Interval = 200 };
				answer.Tick += (sender, e) => AdminTestHost.Answer(mainForm, new Queue<string[]>(), messages);
				answer.Start();
				try
				{
					var form = AdminTestHost.Open<CostCentersForm>(mainForm);
					if (form.dbController.SelectedRecords.RecordCount != 1 || form.dbController.SelectedRecords.GetRecord(0).ID != 0)
						form.ActionInsert();
					string[] fields = { "CODE", "DESCRIPTION", "IS_VALID" };
					object[] values = { code, "Cost centre " + code, true };
					for (int i = 0; i < fields.Length; i++)
						form.dbController.GetDbControls().First(c => string.Equals(c.DbFieldName, fields[i], StringComparison.OrdinalIgnoreCase)).DbValue = values[i];
					bool remote = Globals.Server is JsonDbAccess || RemotingServices.IsTransparentProxy(Globals.Server);
					return !form.ActionUpdate() ? "not saved: " + string.Join(" | ", messages) : remote ? "saved by a server client" : "saved in-process";
				}
				finally
				{
					answer.Stop();
					mainForm.Close();
				}
			}
		}

		private const string PluginSource = @"
namespace Sample.DbUpdate
{
	public class SamplePlugin : QUAVORIX.Admin.Plugins.IPlugin, QUAVORIX.Update.Components.IDbUpdate
	{
		public bool Register(QUAVORIX.Admin.Plugins.PluginManager PM, QUAVORIX.Admin.MainForm mainForm)
		{
			return false;
		}

		public string[] GetTsxsStrings()
		{
			return new[]
			{
				""<database sver='1'><package name='sample_installed' version='1.0.0'><dependencies /><sql><sql-statement>SELECT 1</sql-statement></sql></package></database>"",
				""<database sver='1'><package name='sample_refused' version='2.0.0'><dependencies><dependency><name>sample_missing</name><minver>1.0</minver></dependency></dependencies><sql><sql-statement>SELECT 1</sql-statement></sql></package></database>""
			};
		}
	}
}";

		[Fact]
		public void PluginPackagesGoToTheServerAndTheDbUpdateFormListsThem()
		{
			string plugins = Path.Combine(Path.GetTempPath(), "quavorix-dbupdate-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(plugins);
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			var parameters = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll" }, Path.Combine(plugins, "Sample.DbUpdate.Plugin.dll"));
			foreach (string reference in new[] { "QUAVORIX.Admin.dll", "QUAVORIX.Update.Components.dll", "DevExpress.dll" })
				parameters.ReferencedAssemblies.Add(Path.Combine(bin, reference));
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, PluginSource);
			Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>().Select(e => e.ToString())));
			try
			{
				var result = AdminTestHost.Run(host =>
				{
					var mainForm = host.LoggedInMainForm();
					try
					{
						// The front-end server of an Admin whose SERVER line names it over jhttp (Connect).
						Assert.True(QUAVORIX.SharedLogic.ConnectionHelper.CreateFrontEndServerObject(server.JsonConnection, out var feServer, out _));
						QUAVORIX.Admin.Admin.FrontEndServer = feServer;
						host.Call("LoadPluginsReportsDll", (object)new[] { Path.Combine(plugins, "Sample.DbUpdate.Plugin.dll") });
						var tab = AdminTestHost.Control<QUAVORIX.DbUpdate.AdDbVersionsTab>(AdminTestHost.Open<DbUpdateForm>(mainForm), "adDbVersionsTab");
						var versions = (DataTable)AdminTestHost.Control<DevExpress.XtraGrid.GridControl>(tab, "grdVersions").DataSource;
						return new { Listed = versions.Rows.Cast<DataRow>().Select(r => r["Component"] + " " + r["CurrentVersion"]).ToList(), host.Messages };
					}
					finally
					{
						mainForm.Dispose();
					}
				}, new[] { "1", "1234" });

				Assert.True(result.Listed.Contains("sample_installed 1.0.0"), string.Join(", ", result.Listed) + " | " + string.Join(" | ", result.Messages));
				Assert.DoesNotContain(result.Listed, c => c.StartsWith("sample_refused"));
				string refusal = Assert.Single(result.Messages);
				Assert.Contains("Sample.DbUpdate.Plugin.dll", refusal);
				Assert.Contains("sample_refused:2.0.0 (missing dependency: sample_missing)", refusal);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM ad_db_versions WHERE component LIKE 'sample_%'");
				try { Directory.Delete(plugins, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			}
		}
	}
}
#endif
