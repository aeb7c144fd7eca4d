// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System.Linq;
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
	}
}
#endif
