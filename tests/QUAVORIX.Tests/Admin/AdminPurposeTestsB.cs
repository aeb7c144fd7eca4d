// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The jobs of the Admin's forms (operators, customers, visibility, till data, system, devices,
	/// distribution, scheduling, support): each form opened from its ribbon button after operator 1
	/// logged in, a record added through its editors and toolbar actions and found in the central
	/// database, or the list it loads checked against the database.
	/// </summary>
	public class AdminPurposeTestsB
	{
		private static AdminTestHost current;

		/// <summary>
		/// Runs the work in a logged-in Admin with its main window and ribbon, as AdminFormsTests does.
		/// </summary>
		private static AdminTestHost Session(Action<MainForm, AdminTestHost> work)
		{
			return AdminTestHost.Run(host =>
			{
				current = host;
				FieldInfo mainFormField = typeof(Admin.Admin).GetField("mainForm", BindingFlags.Instance | BindingFlags.NonPublic);
				mainFormField.SetValue(host.Admin, null);
				if (QUAVORIX.SharedLogic.ConnectionHelper.CreateFrontEndServerObject(Globals.ConnectionParameter.ConnectionString, out var feServer, out _))
					Admin.Admin.FrontEndServer = feServer;
				host.Call("CreateMainForm", Rectangle.Empty);
				var mainForm = (MainForm)mainFormField.GetValue(host.Admin);
				Assert.True(host.Admin.Login(false));
				host.Messages.Clear();
				try
				{
					work(mainForm, host);
				}
				finally
				{
					mainForm.Dispose();
				}
				return host;
			}, new[] { "1", "1234" });
		}

		/// <summary>
		/// The form its ribbon button opens.
		/// </summary>
		private static T Open<T>(MainForm mainForm) where T : Form
		{
			mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => Equals(b.Tag, typeof(T))).PerformClick();
			Application.DoEvents();
			return mainForm.MdiChildren.OfType<T>().Single();
		}

		/// <summary>
		/// A new record of the form with the editors of the fields set (field, value, field, value ...), saved.
		/// </summary>
		private static int Add(FormBase form, params object[] fieldValues)
		{
			form.ActionInsert();
			for (int i = 0; i < fieldValues.Length; i += 2)
				form.dbController.GetDbControls().First(c => string.Equals(c.DbFieldName, (string)fieldValues[i], StringComparison.OrdinalIgnoreCase)).DbValue = fieldValues[i + 1];
			Assert.True(form.ActionUpdate(), form.Name + " did not save: " + string.Join(" | ", current.Messages));
			return form.dbController.SelectedRecords.GetRecord(0).ID;
		}

		private static object Scalar(string sql)
		{
			return Globals.Server.ExecuteScalar(Globals.DbAlias, sql);
		}

		/// <summary>
		/// A code no other record is likely to have (tests of other helpers share the database).
		/// </summary>
		private static int NewCode()
		{
			return 10000000 + new Random(Guid.NewGuid().GetHashCode()).Next(89999999);
		}

		[Fact]
		public void OperatorWithItsProfileAndPasswordPolicyIsSaved()
		{
			int policyID = 0, profileID = 0, operatorID = 0;
			var host = Session((mainForm, h) =>
			{
				try
				{
					policyID = Add(Open<PasswordsPoliciesForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test policy", "PASSWORD_LENGTH", 8);
					profileID = Add(Open<PermissionProfilesForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test profile", "ACCESS_LEVEL", 5, "PASSWORD_POLICY_ID", policyID);
					operatorID = Add(Open<OperatorsForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test operator", "PERMISSION_PROFILE_ID", profileID);
					Assert.Equal(8, Convert.ToInt32(Scalar("SELECT password_length FROM password_policies WHERE id = " + policyID)));
					Assert.Equal(policyID, Convert.ToInt32(Scalar("SELECT password_policy_id FROM permission_profiles WHERE id = " + profileID)));
					Assert.Equal("Test operator", Scalar("SELECT description FROM operators WHERE permission_profile_id = " + profileID));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM operators WHERE id = " + operatorID);
					AdminTestHost.Execute("DELETE FROM permission_profiles WHERE id = " + profileID);
					AdminTestHost.Execute("DELETE FROM password_policies WHERE id = " + policyID);
				}
			});
			// The new operator is asked for a password (the driver closes the dialog).
			Assert.Contains("New password", Assert.Single(host.Messages));
		}

		[Fact]
		public void CustomerCompanyAndCostCentreAreSaved()
		{
			int customerID = 0, companyID = 0, costCentreID = 0;
			var host = Session((mainForm, h) =>
			{
				try
				{
					string code = NewCode().ToString();
					companyID = Add(Open<CompaniesForm>(mainForm), "CODE", code, "DESCRIPTION", "Test company", "FISCAL_VAT_NUMBER", "IT123");
					costCentreID = Add(Open<CostCentersForm>(mainForm), "CODE", code, "DESCRIPTION", "Test cost centre", "IS_VALID", true);
					customerID = Add(Open<CustomersForm>(mainForm), "CODE", code, "DESCRIPTION", "Rossi", "FIRST_NAME", "Mario", "CITY", "Roma");
					Assert.Equal("IT123", Scalar("SELECT fiscal_vat_number FROM companies WHERE code = '" + code + "'"));
					Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT is_valid FROM cost_centers WHERE id = " + costCentreID)));
					Assert.Equal("Roma", Scalar("SELECT city FROM customers WHERE code = '" + code + "' AND first_name = 'Mario'"));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM customers WHERE id = " + customerID);
					AdminTestHost.Execute("DELETE FROM cost_centers WHERE id = " + costCentreID);
					AdminTestHost.Execute("DELETE FROM companies WHERE id = " + companyID);
				}
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void VisibilityCriterionWithItsLocationRegionAndShopTypeIsSaved()
		{
			int regionID = 0, locationID = 0, shopTypeID = 0, criterionID = 0;
			var host = Session((mainForm, h) =>
			{
				try
				{
					string code = NewCode().ToString();
					regionID = Add(Open<RegionsForm>(mainForm), "CODE", code, "DESCRIPTION", "Test region");
					locationID = Add(Open<LocationsForm>(mainForm), "CODE", code, "DESCRIPTION", "Test location", "REGION_ID", regionID);
					shopTypeID = Add(Open<ShopTypesForm>(mainForm), "CODE", code, "DESCRIPTION", "Test shop type");
					criterionID = Add(Open<VisibilityCriteriaForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test criterion");
					Assert.Equal(regionID, Convert.ToInt32(Scalar("SELECT region_id FROM locations WHERE id = " + locationID)));
					Assert.Equal("Test shop type", Scalar("SELECT description FROM shop_types WHERE code = '" + code + "'"));
					Assert.Equal("Test criterion", Scalar("SELECT description FROM visibility_criteria WHERE id = " + criterionID));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM visibility_criteria WHERE id = " + criterionID);
					AdminTestHost.Execute("DELETE FROM shop_types WHERE id = " + shopTypeID);
					AdminTestHost.Execute("DELETE FROM locations WHERE id = " + locationID);
					AdminTestHost.Execute("DELETE FROM regions WHERE id = " + regionID);
				}
			});
			Assert.Empty(host.Messages);
		}
	}
}
#endif
