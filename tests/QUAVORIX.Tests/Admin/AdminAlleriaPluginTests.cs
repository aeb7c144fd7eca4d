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
	/// The Alleria plug-in (061), loaded with the Admin's other plug-ins from its Plugins folder: its tab in the
	/// tills form saves the loyalty flag of a new till of shop 1 into the central database.
	/// </summary>
	public class AdminAlleriaPluginTests
	{
		[Fact]
		public void LoyaltyFlagOfTheAlleriaTabIsSaved()
		{
			string code = (90000000 + new Random().Next(9999999)).ToString();
			var host = AdminTestHost.Run(h =>
			{
				var mainForm = h.LoggedInMainForm();
				try
				{
					var form = AdminTestHost.Open<TillsForm>(mainForm);
					form.ActionInsert();
					var controls = form.dbController.GetDbControls();
					controls.First(c => c.DbFieldName == "CODE").DbValue = code;
					controls.First(c => c.DbFieldName == "DESCRIPTION").DbValue = "Alleria till";
					controls.First(c => c.DbFieldName == "SHOP_ID").DbValue = 1;
					controls.First(c => c.DbFieldName == "TILL_TYPE").DbValue = 1;
					controls.First(c => c.DbFieldName == "TILL_TEMPLATE_ID").DbValue = 1;
					controls.First(c => c.DbFieldName == "BUSINESS_CHANNEL").DbValue = 1; // 050's, mandatory
					IDbControl loyalty = controls.First(c => c.DbFieldName == "IS_LOYALTY");
					Assert.Equal("tabAlleria", ((Control)loyalty).Parent.Name);
					loyalty.DbValue = true;
					Assert.True(form.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT is_loyalty FROM tills WHERE code = '" + code + "'")));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM tills WHERE code = '" + code + "'");
					mainForm.Dispose();
				}
				return h;
			}, new[] { "1", "1234" });
			Assert.Empty(host.Messages);
		}
	}
}
#endif
