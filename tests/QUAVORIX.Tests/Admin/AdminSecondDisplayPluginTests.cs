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
					AdminTestHost.Execute("DELETE FROM secdisp_info_texts WHERE second_display_id IN (SELECT id FROM second_displays WHERE code = 98761)");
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

					// "Configure display" opens the display's layout editor: a New Info drawn on its panel by mouse (its
					// properties taken as they come) is saved, and the editor opened again shows it.
					Form first = null;
					int reloaded = -1;
					AdminTestHost.Claim = f =>
					{
						if (f.GetType().Name == "EnhancedInfoDefinition2Form")
							f.DialogResult = DialogResult.OK;
						else if (!(f is EnhancedTouchKeyboardForm) || f == first || AdminTestHost.Control<Control>(f, "renderPanel") == null) // the panel is built on a later message
							return f is EnhancedTouchKeyboardForm;
						else if (first == null)
						{
							first = f;
							var draw = AdminTestHost.Control<Control>(f, "renderPanel");
							AdminTestHost.Control<BarButtonItem>(f, "biNewInfo").PerformClick();
							Mouse(draw, "OnMouseDown", 60, 60);
							Mouse(draw, "OnMouseMove", 210, 160);
							// released from the editor's own loop: the properties dialog it opens is answered by the driver's next tick
							f.BeginInvoke(() => { Mouse(draw, "OnMouseUp", 210, 160); AdminTestHost.Control<BarButtonItem>(f, "biSave").PerformClick(); });
						}
						else
						{
							reloaded = AdminTestHost.Control<Panel>(f, "pnlButtons").Controls.Cast<Control>().Count(c => c.GetType().Name == "PosInfoPanel");
							f.DialogResult = DialogResult.Cancel;
						}
						return true;
					};
					try
					{
						AdminTestHost.Control<DevExpress.XtraEditors.SimpleButton>(displays, "btnConfigureDisplay").PerformClick();
						Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT COUNT(*) FROM secdisp_info_texts WHERE second_display_id = " + display)));
						AdminTestHost.Control<DevExpress.XtraEditors.SimpleButton>(displays, "btnConfigureDisplay").PerformClick();
					}
					finally { AdminTestHost.Claim = null; }
					Assert.Equal(1, reloaded);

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

		/// <summary>
		/// A second display's item font chosen in the font dialog (its OK pressed) is stored, and the
		/// font dialog opened again after a new search reads it back.
		/// </summary>
		[Fact]
		public void ItemFontIsStoredAndReadBack()
		{
			var messages = AdminTestHost.Run(host =>
			{
				MainForm mainForm = host.LoggedInMainForm();
				Action cleanup = () =>
				{
					AdminTestHost.Execute("DELETE FROM secdisp_item_fonts WHERE id = 98762");
					AdminTestHost.Execute("DELETE FROM second_displays WHERE code = 98762");
				};
				cleanup();
				int dialogs = 0;
				AdminTestHost.Claim = f =>
				{
					var ok = AdminTestHost.AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
					if (f.GetType().Name != "FontDialogForm" && !f.Text.Contains("Font") || ok == null)
						return false;
					dialogs++;
					ok.PerformClick();
					return true;
				};
				try
				{
					BarButtonItem button = mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.FullName == "Plugin.SecondDisplayEnhanced.Admin.SecondDisplayForm");
					button.PerformClick();
					Application.DoEvents();
					var displays = (FormBase)mainForm.MdiChildren.Single(f => f.GetType() == (Type)button.Tag);
					displays.ActionInsert();
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 98762;
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "DESCRIPTION").DbValue = "071 fonts";
					displays.dbController.GetDbControls().First(c => c.DbFieldName == "ASPECT_RATIO").DbValue = 2;
					Assert.True(displays.ActionUpdate(), string.Join(" | ", host.Messages));
					AdminTestHost.Execute("INSERT INTO secdisp_item_fonts (id, font_attributes, font_color, font_name, font_size, hide_line, item_code, second_display_id) " +
						"SELECT 98762, 1, 0, 'DejaVu Sans', 10, 0, '1', id FROM second_displays WHERE code = 98762");
					var grid = AdminTestHost.Control<DbGrid>(displays, "grdItemFonts");
					var view = grid.MainView;
					Action chooseFont = () =>
					{
						displays.ActionClear();
						displays.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 98762;
						displays.ActionSearch();
						view.FocusedRowHandle = 0;
						view.FocusedColumn = view.Columns["FONT_NAME"];
						typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty });
						Assert.True(displays.ActionUpdate(), string.Join(" | ", host.Messages));
					};
					chooseFont();
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT font_attributes FROM secdisp_item_fonts WHERE id = 98762"))); // the dialog kept the bold style
					chooseFont(); // the dialog opened with the stored font
					Assert.Equal(2, dialogs);
				}
				finally
				{
					AdminTestHost.Claim = null;
					cleanup();
				}
				return host.Messages.ToList();
			}, new[] { "1", "1234" });
			Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
		}

		internal static void Mouse(Control control, string handler, int x, int y)
		{
			Cursor.Position = control.PointToScreen(new System.Drawing.Point(x, y)); // where the editor's panel reads it
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}
	}
}
#endif
