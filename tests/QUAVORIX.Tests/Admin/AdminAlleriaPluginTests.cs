// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The Alleria plug-in (061) as the Admin loads it from its Plugins folder: its tab in the
	/// tills form saves the loyalty flag of a new till of shop 1 into the central database.
	/// </summary>
	public class AdminAlleriaPluginTests
	{
		[Fact]
		public void LoyaltyFlagOfTheAlleriaTabIsSaved()
		{
			var program = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!Directory.Exists(Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug", "Plugins")))
				program = program.Parent;
			string plugins = Path.Combine(program.FullName, "002_QUAVORIXAdmin", "bin", "Debug", "Plugins");
			string code = (90000000 + new Random().Next(9999999)).ToString();
			var host = AdminTestHost.Run(h =>
			{
				var mainForm = h.LoggedInMainForm();
				var modules = QUAVORIX.Admin.Admin.DeactivablePluginsList.Keys.ToList();
				try
				{
					// 061 and the web-service profiles plug-in (077) it references, from the Admin's Plugins folder.
					h.Call("LoadPluginsReportsDll", (object)new[] { "Plugin.Alleria.Admin.dll", "Plugin.ZWebServiceSettingsProfiles.Admin.dll" }.Select(f => Path.Combine(plugins, f)).ToArray());
					var form = AdminTestHost.Open<TillsForm>(mainForm);
					form.ActionInsert();
					var controls = form.dbController.GetDbControls();
					controls.First(c => c.DbFieldName == "CODE").DbValue = code;
					controls.First(c => c.DbFieldName == "DESCRIPTION").DbValue = "Alleria till";
					controls.First(c => c.DbFieldName == "SHOP_ID").DbValue = 1;
					controls.First(c => c.DbFieldName == "TILL_TYPE").DbValue = 1;
					controls.First(c => c.DbFieldName == "TILL_TEMPLATE_ID").DbValue = 1;
					IDbControl loyalty = controls.First(c => c.DbFieldName == "IS_LOYALTY");
					Assert.Equal("tabAlleria", ((Control)loyalty).Parent.Name);
					loyalty.DbValue = true;
					Assert.True(form.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT is_loyalty FROM tills WHERE code = '" + code + "'")));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM tills WHERE code = '" + code + "'");
					// The plug-in leaves with this Admin (the later Admins of the run load no plug-ins): its form
					// handlers and the modules it made deactivable.
					typeof(QUAVORIX.Admin.Plugins.PluginManager).GetField("OnFormBaseInitialized", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(QUAVORIX.Admin.Admin.PM, null);
					foreach (string module in QUAVORIX.Admin.Admin.DeactivablePluginsList.Keys.Except(modules).ToList())
						QUAVORIX.Admin.Admin.DeactivablePluginsList.Remove(module);
					mainForm.Dispose();
				}
				return h;
			}, new[] { "1", "1234" });
			Assert.Empty(host.Messages);
		}
	}
}
#endif
