// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// 071 (SecondDisplayEnhanced) loaded by the Admin from a Plugins folder as it loads its
	/// plug-ins: its second display form adds a display and opens its layout editor, and the tills form shows its "Second
	/// display" tab for the seed's touch till and saves the display chosen there on the till.
	/// </summary>
	public class AdminSecondDisplayPluginTests
	{
		[Fact]
		public void SecondDisplayIsAddedAndGivenToTheTouchTill()
		{
			var messages = AdminTestHost.Run(host =>
			{
				MainForm mainForm = host.LoggedInMainForm();
				Action cleanup = () =>
				{
					AdminTestHost.Execute("UPDATE tills SET second_display_id = NULL, business_channel = NULL WHERE id = 1");
					AdminTestHost.Execute("DELETE FROM second_displays WHERE code = 98761");
				};
				cleanup();
				try
				{
					BarButtonItem button = mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.FullName == "Plugin.SecondDisplayEnhanced.Admin.SecondDisplayForm");
					button.PerformClick();
					Application.DoEvents();
					var displays = (FormBase)mainForm.MdiChildren.Single(f => f.GetType() == (Type)button.Tag);
					displays.ActionInsert();
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 98761;
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "DESCRIPTION").DbValue = "071 display";
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "ASPECT_RATIO").DbValue = 2; // 16:9
					Assert.True(displays.ActionUpdate(), "the second display form saved nothing: " + string.Join(" | ", host.Messages));
					int display = Convert.ToInt32(AdminTestHost.Scalar("SELECT id FROM second_displays WHERE code = 98761"));

					// "Configure display" opens the display's layout editor (closed here as it came).
					Form editor = null;
					AdminTestHost.Claim = f =>
					{
						if (!(f is EnhancedTouchKeyboardForm))
							return false;
						editor = f;
						f.DialogResult = DialogResult.Cancel;
						return true;
					};
					try { AdminTestHost.Control<DevExpress.XtraEditors.SimpleButton>(displays, "btnConfigureDisplay").PerformClick(); }
					finally { AdminTestHost.Claim = null; }
					Assert.NotNull(editor);

					TillsForm tills = AdminTestHost.Open<TillsForm>(mainForm);
					tills.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 1;
					tills.ActionSearch();
					XtraTabPage tab = AdminTestHost.Control<XtraTabControl>(tills, "tabControl").TabPages.Single(p => p.Name == "tabSecondDisplay");
					Assert.True(tab.PageVisible);
					((IDbControl)tab.Controls["cbSecondDisplay"]).DbValue = display;
					tills.dbController.GetDbControls().First(c => c.DbFieldName == "BUSINESS_CHANNEL").DbValue = 1; // 050's Calrafen tab asks it of every till
					Assert.True(tills.ActionUpdate(), "the tills form saved nothing: " + string.Join(" | ", host.Messages));
					Assert.Equal(display, Convert.ToInt32(AdminTestHost.Scalar("SELECT second_display_id FROM tills WHERE id = 1")));
				}
				finally
				{
					cleanup();
				}
				return host.Messages.ToList();
			}, new[] { "1", "1234" });
			Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
		}
	}
}
#endif
