// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// An Admin connected to the central database (the QUAVORIX_DB_* variables, through an alias
	/// file in the temp folder) with its main window and plug-in manager, as ApplicationStart makes
	/// them; and a driver that answers the Admin's dialogs while a call runs on a UI thread.
	/// </summary>
	internal sealed class AdminTestHost
	{
		private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public readonly Admin.Admin Admin;
		public readonly MainForm MainForm;

		/// <summary>
		/// Texts of the message boxes the driver closed.
		/// </summary>
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// A test's own handling of a dialog it opened: true leaves the form to it, not to the driver.
		/// </summary>
		internal static Func<Form, bool> Claim;

		private AdminTestHost(Admin.Admin admin, MainForm mainForm)
		{
			Admin = admin;
			MainForm = mainForm;
		}

		public static void Connect()
		{
			string aliasFile = Path.Combine(Path.GetTempPath(), "quavorix-admin-test-aliases-" + (Environment.GetEnvironmentVariable("QUAVORIX_DB_NAME") ?? "quavorix") + ".config");
			File.WriteAllText(aliasFile, "QUAVORIX = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);
			AliasManager.DbAliasesFilename = aliasFile;
			Globals.ConnectionParameter = new ConnectionParameters("SERVER QUAVORIX");
			Globals.BatchMode = false;
			Globals.BaseDirectory = AppDomain.CurrentDomain.BaseDirectory; // as ApplicationStart sets it
		}

		/// <summary>
		/// Runs the work on a new UI thread with the Admin (made there) and answers its dialogs:
		/// the login form gets each pair of the logins in turn (code and password), and is
		/// cancelled when none is left; every other window is closed with OK after its text is
		/// kept in Messages.
		/// </summary>
		public static T Run<T>(Func<AdminTestHost, T> work, params string[][] logins)
		{
			TestDatabases.KeepSeedOfToday();
			T result = default(T);
			Exception error = null;
			var thread = new Thread(() =>
			{
				try
				{
					// Mono posts every continuation (a BackgroundWorker's completion) through one control, of the
					// thread that first made a control in the domain: the Admin makes it on its main thread, here
					// an earlier test's thread, ended, did. This thread takes it.
					var invokeControl = new Control();
					invokeControl.CreateControl();
					typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, invokeControl);
					Connect();
					var admin = new Admin.Admin(false) { ConnectionParameter = Globals.ConnectionParameter };
					typeof(Admin.Admin).GetProperty("CurrentApp").SetValue(null, admin); // as ApplicationStart sets it
					var mainForm = new MainForm(false);
					typeof(Admin.Admin).GetField("mainForm", Instance).SetValue(admin, mainForm);
					QUAVORIX.Admin.Admin.PM = new PluginManager();
					var host = new AdminTestHost(admin, mainForm);
					var pending = new Queue<string[]>(logins);
					var timer = new System.Windows.Forms.Timer { Interval = 200 };
					timer.Tick += (sender, e) => Answer(host.MainForm, pending, host.Messages);
					timer.Start();
					result = work(host);
					timer.Stop();
					mainForm.Dispose();
				}
				catch (Exception ex)
				{
					error = ex;
				}
				finally
				{
					// This run's plug-ins leave Globals' static events (as the Admin's plug-in loading detaches the
					// manager it replaces), so no later form, of this host or not, gets their tabs again.
					foreach (string name in QUAVORIX.Admin.Admin.PM == null ? new string[0] : new[] { "ModifyFillComboSQL", "FormBaseInitialized", "NonMDIFormInitialized" })
						typeof(Globals).GetEvent("On" + name).RemoveEventHandler(null, Delegate.CreateDelegate(typeof(Globals).GetEvent("On" + name).EventHandlerType, QUAVORIX.Admin.Admin.PM, typeof(PluginManager).GetMethod(name, Instance)));
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			if (!thread.Join(TimeSpan.FromMinutes(10)))
				throw new TimeoutException("The Admin did not finish");
			if (error != null)
				throw new Exception("The Admin failed", error);
			return result;
		}

		/// <summary>
		/// Answers the open dialogs once, as Run's driver does (the main window is left alone).
		/// </summary>
		internal static void Answer(Form mainForm, Queue<string[]> pending, List<string> messages)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (form == mainForm || !form.Visible || !form.Modal || Claim?.Invoke(form) == true)
					continue;
				if (form.GetType().Name == "LoginForm")
				{
					if (pending.Count == 0)
					{
						form.DialogResult = DialogResult.Cancel;
						continue;
					}
					string[] login = pending.Dequeue();
					var edits = AllControls(form).OfType<TextBox>().Where(t => t.Visible && !t.ReadOnly).ToList();
					edits.First(t => t.PasswordChar == '\0' && !t.UseSystemPasswordChar).Text = login[0];
					edits.First(t => t.PasswordChar != '\0' || t.UseSystemPasswordChar).Text = login[1];
					if (form.AcceptButton != null)
						form.AcceptButton.PerformClick();
					else
						form.DialogResult = DialogResult.OK;
				}
				else
				{
					// Mono's message box draws its text itself: it stands in the form's msgbox_text field.
					string text = form.GetType().GetField("msgbox_text", Instance)?.GetValue(form) as string;
					messages.Add(text ?? string.Join(" ", AllControls(form).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
					form.DialogResult = DialogResult.OK;
				}
			}
		}

		internal static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in AllControls(control))
					yield return child;
			}
		}

		/// <summary>
		/// A private method of the Admin.
		/// </summary>
		public object Call(string method, params object[] args)
		{
			return typeof(Admin.Admin).GetMethod(method, Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(Admin, args);
		}

		public static int Execute(string sql)
		{
			return Globals.Server.ExecuteSql(Globals.DbAlias, sql);
		}

		public static object Scalar(string sql)
		{
			return Globals.Server.ExecuteScalar(Globals.DbAlias, sql);
		}

		/// <summary>
		/// The main window as ApplicationStart and Connect make it (the front-end server of the
		/// connection string, the country codes, the plug-ins and reports of the Admin's built
		/// folder, as the program loads them), after the login (the driver answers it).
		/// </summary>
		public MainForm LoggedInMainForm()
		{
			FieldInfo mainFormField = typeof(Admin.Admin).GetField("mainForm", Instance);
			mainFormField.SetValue(Admin, null);
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
				program = program.Parent;
			string programFolder = Path.Combine(program.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug");
			// Plug-ins read the program's folder from the entry assembly (062): the test domain, which
			// has none, gets one as a program's domain does, by running an empty program (of the
			// program's version, which the Admin reads from it) in it.
			if (Assembly.GetEntryAssembly() == null)
			{
				string entry = Path.Combine(Path.GetTempPath(), "quavorix-admin-test-entry-" + Guid.NewGuid().ToString("N") + ".exe");
				string version = System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(programFolder, "QUAVORIX.Admin.Runner.exe")).ProductVersion;
				Xunit.Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = entry, GenerateExecutable = true },
					"[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")] static class Entry { static void Main() { } }").Errors.HasErrors);
				AppDomain.CurrentDomain.ExecuteAssembly(entry);
				foreach (string tables in Directory.GetFiles(programFolder, "UserTables*.xml")) // read by the in-process front-end server beside the entry program
					File.Copy(tables, Path.Combine(Path.GetTempPath(), Path.GetFileName(tables)), true);
			}
			((System.Collections.Specialized.StringCollection)typeof(Admin.Admin).GetField("_pluginsDirectories", Instance).GetValue(Admin)).Add(Path.Combine(programFolder, "Plugins") + "/");
			Admin.ReportsDirectories.Add(Path.Combine(programFolder, "Reports") + "/");
			if (QUAVORIX.SharedLogic.ConnectionHelper.CreateFrontEndServerObject(Globals.ConnectionParameter.ConnectionString, out var feServer, out _))
				QUAVORIX.Admin.Admin.FrontEndServer = feServer;
			Globals.RefreshLanguages(); // the languages of the texts and their macros, as Run sets them
			Call("RefreshLanguageMacro", false);
			QUAVORIX.Admin.Admin.InitializeCountriesCodes();
			QUAVORIX.Admin.Admin.InitializeAvailableCountriesCodes();
			Call("CreateMainForm", System.Drawing.Rectangle.Empty);
			var mainForm = (MainForm)mainFormField.GetValue(Admin);
			Xunit.Assert.True(Admin.Login(false));
			Messages.Clear();
			return mainForm;
		}

		/// <summary>
		/// The data form its ribbon button opens.
		/// </summary>
		public static T Open<T>(MainForm mainForm) where T : Form
		{
			mainForm.rcMain.Items.OfType<DevExpress.XtraBars.BarButtonItem>().First(b => Equals(b.Tag, typeof(T))).PerformClick();
			Application.DoEvents();
			return mainForm.MdiChildren.OfType<T>().Single();
		}

		/// <summary>
		/// A form of the ribbon that is not a data form, opened as its button does but not modal
		/// (the driver would close a modal one).
		/// </summary>
		public static T Show<T>(MainForm mainForm) where T : Form, new()
		{
			Xunit.Assert.Contains(mainForm.rcMain.Items.OfType<DevExpress.XtraBars.BarButtonItem>(), b => Equals(b.Tag, typeof(T)));
			var form = new T();
			Globals.NonMDIFormInitialized(form);
			form.Show(mainForm);
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// A control of the form by its field name.
		/// </summary>
		public static T Control<T>(Control form, string name)
		{
			for (Type type = form.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(form);
			}
		}
	}
}
#endif
