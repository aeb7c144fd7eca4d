// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using QUAVORIX.Admin;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Admin.AddForm puts a form into the ribbon page and group the form names, and adds its
	/// permission; AddRibbonPageGroup makes an empty group.
	/// </summary>
	public class AdminRibbonTests
	{
		[Fact]
		public void AddFormBuildsRibbonButtonAndPermission()
		{
			var ribbon = AdminTestHost.Run(host =>
			{
				bool vats = host.Admin.AddForm(typeof(VatsForm), true);
				bool costCenters = host.Admin.AddForm(typeof(CostCentersForm), true);
				host.Admin.AddRibbonPageGroup("Reports", "Sales");
				var rcMain = host.MainForm.rcMain;
				return new
				{
					vats,
					costCenters,
					Pages = rcMain.Pages.Cast<RibbonPage>().Select(p => p.Name + "/" + string.Join(",", p.Groups.Cast<RibbonPageGroup>().Select(g => g.Name))).ToList(),
					Items = rcMain.Items.Cast<BarItem>().Select(i => i.Name).ToList()
				};
			});

			Assert.True(ribbon.vats);
			Assert.True(ribbon.costCenters);
			Assert.Contains("Sale items/Sale items", ribbon.Pages);
			Assert.Contains("Environment/Customers", ribbon.Pages);
			Assert.Contains("Reports/Sales", ribbon.Pages);
			Assert.Contains("VatsForm", ribbon.Items);
			Assert.Contains("CostCentersForm", ribbon.Items);
			Assert.Contains(Admin.Admin.AdminPermissionList, p => p.FunctionName == "VatsForm" && !p.Boolean);
		}

		/// <summary>A group placed by the name of another, with no position set, comes after it.</summary>
		[Fact]
		public void AGroupPlacedRelativeToAnotherComesAfterIt()
		{
			var groups = AdminTestHost.Run(host =>
			{
				host.Admin.AddForm(typeof(QUAVORIX.Admin.StandardForms.Scheduler.SchedulerJobSets), true); // group "Jobs"
				host.Admin.AddForm(typeof(QUAVORIX.Admin.StandardForms.Scheduler.SchedulerParametersSet), true); // "Settings", by "Jobs"
				var page = host.MainForm.rcMain.Pages.Cast<RibbonPage>().Single(p => p.Name == "Scheduler");
				return page.Groups.Cast<RibbonPageGroup>().Select(g => g.Name).ToList();
			});

			Assert.Equal(new[] { "Jobs", "Settings" }, groups);
		}

		/// <summary>
		/// The reports the Admin loads stand on the Reports page, in the groups they name (a button
		/// group of a report, such as "Other Reports", inside its group).
		/// </summary>
		[Fact]
		public void ReportsStandOnTheReportsPageInTheirGroups()
		{
			var places = AdminTestHost.Run(host =>
			{
				var mainForm = host.LoggedInMainForm();
				var result = mainForm.rcMain.Pages.Cast<RibbonPage>().SelectMany(p => p.Groups.Cast<RibbonPageGroup>().SelectMany(g => Items(g.ItemLinks)
					.Where(i => i.Tag is System.Type t && typeof(QUAVORIX.Admin.Components.ReportParameterForm).IsAssignableFrom(t)).Select(i => i.Name + ": " + p.Name + "/" + g.Name))).ToList();
				mainForm.Dispose();
				return result;
			}, new[] { "1", "1234" });

			Assert.Contains("ActivityLogForm: Reports/Operators", places);
			Assert.Contains("ArticleCausalsReportForm: Reports/Sales", places);
			Assert.All(places, p => Assert.Contains(": Reports/", p));
		}

		/// <summary>
		/// Every entry of every page the logged-in Admin shows lies whole inside its group and, with the
		/// page scrolled by its arrow as far as needed, inside the ribbon between the arrows.
		/// </summary>
		[Fact]
		public void EveryRibbonEntryCanBeShownWhole()
		{
			var hidden = AdminTestHost.Run(host =>
			{
				var ribbon = host.LoggedInMainForm().rcMain;
				var content = AdminTestHost.Control<Control>(ribbon, "content");
				var arrows = new[] { "scrollBack", "scrollOn" }.Select(n => AdminTestHost.Control<Button>(ribbon, n)).ToArray();
				var missing = new System.Collections.Generic.List<string>();
				foreach (RibbonPage page in ribbon.Pages.Cast<RibbonPage>().Where(p => p.Visible).ToList())
				{
					ribbon.SelectedPage = page;
					var seen = new System.Collections.Generic.HashSet<ToolStripItem>();
					var all = new System.Collections.Generic.List<ToolStripItem>();
					for (int scrolls = 0; ; scrolls++)
					{
						Application.DoEvents();
						var view = content.RectangleToScreen(content.ClientRectangle);
						foreach (ToolStrip strip in content.Controls.Cast<Control>().SelectMany(b => b.Controls.OfType<ToolStrip>()))
							foreach (ToolStripItem item in strip.Items.Cast<ToolStripItem>().Where(i => i.Available && !(i is ToolStripSeparator)))
							{
								var r = strip.RectangleToScreen(item.Bounds);
								if (!all.Contains(item))
									all.Add(item);
								if (strip.Parent.RectangleToScreen(strip.Parent.ClientRectangle).Contains(r) && view.Contains(r) && !arrows.Any(a => a.Visible && a.RectangleToScreen(a.ClientRectangle).IntersectsWith(r)))
									seen.Add(item);
							}
						if (!arrows[1].Visible || seen.Count == all.Count || scrolls == 20)
							break;
						arrows[1].PerformClick();
					}
					missing.AddRange(all.Where(i => !seen.Contains(i)).Select(i => page.Text + "/" + i.Text));
				}
				return missing;
			}, new[] { "1", "1234" });
			Assert.Empty(hidden);
		}

		private static System.Collections.Generic.IEnumerable<BarItem> Items(BarItemLinkCollection links)
		{
			return links.Cast<BarItemLink>().SelectMany(l => l.Item is BarSubItem sub ? Items(sub.ItemLinks) : new[] { l.Item });
		}
	}
}
#endif
