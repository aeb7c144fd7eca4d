// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.CSharp;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The Admin finds a plug-in in a Plugins folder (*Plugin*.dll: its event catcher registered,
	/// its form in the ribbon) and a report in a Reports folder (*Report*.dll: the report form in
	/// the ribbon), as CreateMainForm loads them. Both assemblies are compiled here.
	/// </summary>
	public class AdminPluginLoadingTests
	{
		private const string PluginSource = @"
namespace Sample.Admin
{
	public class SamplePlugin : QUAVORIX.Admin.Plugins.IPlugin
	{
		public static bool Registered;
		public bool Register(QUAVORIX.Admin.Plugins.PluginManager PM, QUAVORIX.Admin.MainForm mainForm)
		{
			Registered = true;
			return false;
		}
	}

	public class SamplePluginForm : QUAVORIX.Admin.Components.FormBase
	{
		public SamplePluginForm()
		{
			Name = ""SamplePluginForm"";
			MenuText = ""Sample plug-in form"";
			RibbonPageName = ""Sample"";
			RibbonPageGroupName = ""Plug-ins"";
		}
	}
}";

		private const string ReportSource = @"
namespace Sample.Reports
{
	public class SampleReport : QUAVORIX.Admin.Components.ReportParameterForm
	{
		public SampleReport()
		{
			Name = ""SampleReport"";
			MenuText = ""Sample report"";
			RibbonPageName = ""Reports"";
			RibbonPageGroupName = ""Sales"";
		}
	}
}";

		private static void Compile(string source, string output)
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			var parameters = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll" }, output);
			foreach (string reference in new[] { "QUAVORIX.Admin.dll", "QUAVORIX.Admin.Components.dll", "DevExpress.dll" })
				parameters.ReferencedAssemblies.Add(Path.Combine(bin, reference));
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
			Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>().Select(e => e.ToString())));
		}

		[Fact]
		public void PluginAndReportAreFoundAndRegistered()
		{
			string root = Path.Combine(Path.GetTempPath(), "quavorix-admin-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Plugins"));
			Directory.CreateDirectory(Path.Combine(root, "Reports"));
			Compile(PluginSource, Path.Combine(root, "Plugins", "Sample.Admin.Plugin.dll"));
			Compile(ReportSource, Path.Combine(root, "Reports", "Sample.Report.dll"));

			var items = AdminTestHost.Run(host =>
			{
				host.Call("LoadPlugins", new StringCollection { Path.Combine(root, "Plugins") + "/" }, "*Plugin*.dll");
				host.Call("LoadReports", new StringCollection { Path.Combine(root, "Reports") + "/" });
				return host.MainForm.rcMain.Items.Cast<BarItem>().Select(i => i.Name).ToList();
			});

			Assert.True(Globals.PluginInfos.ContainsKey("Sample.Admin.Plugin"));
			Assert.True(Globals.PluginInfos.ContainsKey("Sample.Report"));
			Assert.True((bool)AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "Sample.Admin.Plugin").GetType("Sample.Admin.SamplePlugin").GetField("Registered").GetValue(null));
			Assert.Contains("SamplePluginForm", items);
			Assert.Contains("SampleReport", items);
		}

		/// <summary>A plug-in's form, opened from its ribbon button.</summary>
		private static FormBase Open(MainForm mainForm, string name)
		{
			mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == name).PerformClick();
			Application.DoEvents();
			return (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == name);
		}

		[Fact]
		public void AUnionFormFindsATypedToken()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM sp_tokens WHERE token = 'TOKA2'");
			AdminTestHost.Execute("INSERT INTO sp_tokens (id, token) VALUES ((SELECT COALESCE(MAX(id), 0) + 1 FROM sp_tokens), 'TOKA2')");
			int found = 0;
			var problems = AdminPluginFormsTests.WithPlugins(mainForm =>
			{
				var tokens = Open(mainForm, "SPTokensForm");
				AdminTestHost.Control<Control>(tokens, "edToken").Text = "oka2"; // SPTokensForm's search is a union
				tokens.ActionSearch();
				found = tokens.dbController.SelectedRecords.RecordCount;
			}, "Plugin.Satispay.Admin.dll");
			Assert.Empty(problems);
			Assert.Equal(1, found);
		}

		[Fact]
		public void ADerivedTableLookupShowsItsText()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("UPDATE tills SET business_channel = 2 WHERE id = 1");
			string channel = null;
			var problems = AdminPluginFormsTests.WithPlugins(mainForm =>
			{
				var dashboard = Open(mainForm, "DashboardTillForm");
				dashboard.ActionSearch();
				var view = (ColumnView)AdminTestHost.Control<GridControl>(dashboard, "grdDashboard").MainView;
				channel = view.GetRowCellDisplayText(view.LocateByValue("ID", 1), view.Columns["BUSINESS_CHANNEL"]); // FROM (SELECT 1 as id … UNION …) business_channels
			}, "Plugin.Calrafen.TransactionExtension.Admin.dll");
			AdminTestHost.Execute("UPDATE tills SET business_channel = NULL WHERE id = 1");
			Assert.Empty(problems);
			Assert.Equal("TakeAway", channel);
		}

		[Fact]
		public void AGroupBoxIsInjectedIntoAPanel()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM qsra_destinations WHERE id = 901");
			AdminTestHost.Execute("INSERT INTO qsra_destinations (id, code, description) VALUES (901, 'D901', 'Kitchen')");
			AdminTestHost.Execute("DELETE FROM transaction_causals WHERE id = 901");
			AdminTestHost.Execute("INSERT INTO transaction_causals (id, code, description) VALUES (901, 901, 'Waste')");
			var problems = AdminPluginFormsTests.WithPlugins(mainForm =>
			{
				var causals = AdminTestHost.Open<TransactionCausalsForm>(mainForm);
				causals.dbController.LoadRecords(new[] { 901 });
				causals.dbController.GetDbControls().First(c => c.DbFieldName == "QSR_DESTINATION_ID").DbValue = 901; // 078's group box in the causals' panel
				Assert.True(causals.ActionUpdate());
			}, "Plugin.EInvoice.Admin.dll");
			Assert.Empty(problems);
			Assert.Equal(901, Convert.ToInt32(AdminTestHost.Scalar("SELECT qsr_destination_id FROM transaction_causals WHERE id = 901")));
		}

		[Fact]
		public void AGroupedViewShowsGroupRowsAndStatusTexts()
		{
			AdminTestHost.Connect();
			if (AdminTestHost.Scalar("SELECT COUNT(*) FROM zensaro_push_notif_param").ToString() == "0")
				AdminTestHost.Execute("INSERT INTO zensaro_push_notif_param (id, polling_seconds) VALUES (1, 30)");
			var groups = new System.Collections.Generic.List<string>();
			string status = null;
			var problems = AdminPluginFormsTests.WithPlugins(mainForm =>
			{
				var push = Open(mainForm, "TcAppPushNotificationForm");
				push.ActionSearch();
				var grid = AdminTestHost.Control<GridControl>(push, "grdPushToBeNotified");
				var view = (GridView)grid.MainView;
				view.CustomDrawGroupRow += (s, e) => groups.Add(((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo)e.Info).GroupText); // after the form's, which names the event
				var shown = AdminTestHost.AllControls(grid).OfType<DataGridView>().First();
				using (var bitmap = new Bitmap(shown.Width, shown.Height))
					shown.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
				status = view.GetRowCellDisplayText(0, "ITEM_STATUS");
			}, "Plugin.WebOrderAndDelivery.Admin.dll", "Plugin.OrderAndDelivery.SharedClasses.dll");
			Assert.Empty(problems);
			Assert.NotEmpty(groups);
			Assert.DoesNotContain(":", groups[0]); // the event's name, not "Event Type: 1"
			Assert.False(int.TryParse(status, out int number), status);
		}
	}
}
#endif
