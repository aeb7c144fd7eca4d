// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Scheduler;
using Xunit;
using static QUAVORIX.Tests.AdminTestHost;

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
		/// The records the session added (table, ID), deleted when it ends.
		/// </summary>
		private static readonly List<Tuple<string, int>> added = new List<Tuple<string, int>>();

		/// <summary>
		/// Runs the work in a logged-in Admin with its main window and ribbon, as AdminFormsTests does
		/// (operator 1, or the operator of the code given, password 1234).
		/// </summary>
		private static AdminTestHost Session(Action<MainForm, AdminTestHost> work, string login = "1")
		{
			return AdminTestHost.Run(host =>
			{
				current = host;
				// The Admin's own version (the test runner is the entry assembly here).
				FieldInfo version = typeof(Globals).GetField("_softwareVersion", BindingFlags.Static | BindingFlags.NonPublic);
				object oldVersion = version.GetValue(null);
				version.SetValue(null, new QUAVORIX.Utilities.QUAVORIXVersion(1, 0));
				var mainForm = host.LoggedInMainForm();
				try
				{
					work(mainForm, host);
				}
				finally
				{
					mainForm.Dispose();
					version.SetValue(null, oldVersion);
					foreach (var record in Enumerable.Reverse(added))
						AdminTestHost.Execute("DELETE FROM " + record.Item1 + " WHERE id = " + record.Item2);
					added.Clear();
				}
				return host;
			}, new[] { login, "1234" });
		}

		/// <summary>
		/// A new record of the form (the one shown, or one the toolbar's insert makes) with the editors
		/// of the fields set (field, value, field, value ...), saved.
		/// </summary>
		private static int Add(FormBase form, params object[] fieldValues)
		{
			if (form.dbController.SelectedRecords.RecordCount != 1 || form.dbController.SelectedRecords.GetRecord(0).ID != 0)
				form.ActionInsert();
			Assert.True(form.dbController.SelectedRecords.RecordCount == 1, form.Name + " shows no new record: " + string.Join(" | ", current.Messages));
			Set(form, fieldValues);
			bool isNew = form.dbController.SelectedRecords.GetRecord(0).ID == 0;
			bool saved = form.ActionUpdate();
			int id = form.dbController.SelectedRecords.GetRecord(0).ID;
			if (isNew && id > 0)
				added.Add(Tuple.Create(form.dbController.DbTableName, id));
			Assert.True(saved, form.Name + " did not save: " + string.Join(" | ", current.Messages));
			return id;
		}

		/// <summary>
		/// Sets the editors of the fields (field, value, field, value ...).
		/// </summary>
		internal static void Set(FormBase form, params object[] fieldValues)
		{
			for (int i = 0; i < fieldValues.Length; i += 2)
				form.dbController.GetDbControls().First(c => string.Equals(c.DbFieldName, (string)fieldValues[i], StringComparison.OrdinalIgnoreCase)).DbValue = fieldValues[i + 1];
		}

		/// <summary>
		/// The form's search (as its toolbar button) and the IDs it lists.
		/// </summary>
		private static List<int> Search(FormBase form)
		{
			form.ActionSearch();
			var rows = (System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(form, "grdSearch").DataSource;
			Assert.True(rows != null, form.Name + " lists nothing: " + string.Join(" | ", current.Messages));
			return rows.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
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
			var host = Session((mainForm, h) =>
			{
				int policyID = Add(Open<PasswordsPoliciesForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test policy", "PASSWORD_LENGTH", 8);
				int profileID = Add(Open<PermissionProfilesForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test profile", "ACCESS_LEVEL", 5, "PASSWORD_POLICY_ID", policyID);
				Add(Open<OperatorsForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test operator", "PERMISSION_PROFILE_ID", profileID);
				Assert.Equal(8, Convert.ToInt32(Scalar("SELECT password_length FROM password_policies WHERE id = " + policyID)));
				Assert.Equal(policyID, Convert.ToInt32(Scalar("SELECT password_policy_id FROM permission_profiles WHERE id = " + profileID)));
				Assert.Equal("Test operator", Scalar("SELECT description FROM operators WHERE permission_profile_id = " + profileID));
			});
			// The new operator is asked for a password (the driver closes the dialog).
			Assert.Contains("New password", Assert.Single(host.Messages));
		}

		[Fact]
		public void AnOperatorsChangedPasswordIsTakenIntoItsShownRecord()
		{
			var host = Session((mainForm, h) =>
			{
				var operators = Open<OperatorsForm>(mainForm);
				int operatorID = Add(operators, "CODE", NewCode(), "DESCRIPTION", "Test operator");
				h.Messages.Clear(); // the new operator's password dialog
				// The password dialog filled in and confirmed as the operator does.
				AdminTestHost.Claim = f =>
				{
					if (!(f is ChangePasswordForm))
						return false;
					if (f.DialogResult != DialogResult.OK)
					{
						foreach (string field in new[] { "edNewPassword", "edNewPassword2" })
							((Control)typeof(ChangePasswordForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Text = "4711";
                        f.AcceptButton.PerformClick();
					}
					return true;
				};
				try
				{
					Control<DevExpress.XtraEditors.SimpleButton>(operators, "btnChangePassword").PerformClick();
				}
				finally { AdminTestHost.Claim = null; }
				object stored = Scalar("SELECT passwd FROM operators WHERE id = " + operatorID);
				Assert.True(QUAVORIX.Utilities.Encryption.VerifyHash("4711", (string)stored, operatorID));
				Assert.Equal(stored, operators.dbController.SelectedRecords.GetRecord(0)["PASSWD"]);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ANewProfilesMaxOccurrencesIsStoredAtItsFirstUpdate()
		{
			var host = Session((mainForm, h) =>
			{
				var profiles = Open<PermissionProfilesForm>(mainForm);
				profiles.ActionInsert();
				GridView till = (GridView)Control<DevExpress.XtraGrid.GridControl>(profiles, "grdTillPermissions").MainView;
				till.SetRowCellValue(till.LocateByValue("function_name", "ReprintTransaction"), "max_occurrences", 4);
				int profileID = Add(profiles, "CODE", NewCode(), "DESCRIPTION", "Test profile", "ACCESS_LEVEL", 5);
				Assert.Equal(4, Scalar("SELECT max_occurrences FROM till_permissions WHERE function_name = 'ReprintTransaction' AND permission_profile_id = " + profileID));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void APermissionCellClickedIsStoredAtUpdate()
		{
			var host = Session((mainForm, h) =>
			{
				var profiles = Open<PermissionProfilesForm>(mainForm);
				profiles.ActionInsert();
				GridView admin = (GridView)Control<DevExpress.XtraGrid.GridControl>(profiles, "grdAdminPermissions").MainView;
				// A click by the mouse on the Permission cell (the last column) of the menus: Full access becomes No access.
				var rows = AllControls(admin.GridControl).OfType<DataGridView>().Single();
				Rectangle cell = rows.GetCellDisplayRectangle(rows.ColumnCount - 1, admin.LocateByValue("function_name", "MenusForm"), false);
				foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
					typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0) });
				int profileID = Add(profiles, "CODE", NewCode(), "DESCRIPTION", "Test profile", "ACCESS_LEVEL", 5);
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT permission FROM admin_permissions WHERE function_name = 'MenusForm' AND permission_profile_id = " + profileID)));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void CustomerCompanyAndCostCentreAreSaved()
		{
			var host = Session((mainForm, h) =>
			{
				string code = NewCode().ToString();
				Add(Open<CompaniesForm>(mainForm), "CODE", code, "DESCRIPTION", "Test company", "FISCAL_VAT_NUMBER", "IT123");
				int costCentreID = Add(Open<CostCentersForm>(mainForm), "CODE", code, "DESCRIPTION", "Test cost centre", "IS_VALID", true);
				Add(Open<CustomersForm>(mainForm), "CODE", code, "CARD_NUM", "9" + code, "DESCRIPTION", "Rossi", "FIRST_NAME", "Mario", "CITY", "Roma");
				Assert.Equal("IT123", Scalar("SELECT fiscal_vat_number FROM companies WHERE code = '" + code + "'"));
				Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT is_valid FROM cost_centers WHERE id = " + costCentreID)));
				Assert.Equal("Roma", Scalar("SELECT city FROM customers WHERE code = '" + code + "' AND first_name = 'Mario'"));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void VisibilityCriterionWithItsLocationRegionAndShopTypeIsSaved()
		{
			var host = Session((mainForm, h) =>
			{
				string code = NewCode().ToString();
				int regionID = Add(Open<RegionsForm>(mainForm), "CODE", code, "DESCRIPTION", "Test region");
				int locationID = Add(Open<LocationsForm>(mainForm), "CODE", code, "DESCRIPTION", "Test location", "REGION_ID", regionID);
				Add(Open<ShopTypesForm>(mainForm), "CODE", code, "DESCRIPTION", "Test shop type");
				int criterionID = Add(Open<VisibilityCriteriaForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test criterion");
				Assert.Equal(regionID, Convert.ToInt32(Scalar("SELECT region_id FROM locations WHERE id = " + locationID)));
				Assert.Equal("Test shop type", Scalar("SELECT description FROM shop_types WHERE code = '" + code + "'"));
				Assert.Equal("Test criterion", Scalar("SELECT description FROM visibility_criteria WHERE id = " + criterionID));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void SmtpSettingsAndWithdrawalAreSaved()
		{
			var host = Session((mainForm, h) =>
			{
				int smtpID = Add(Open<SmtpSettingsForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test SMTP", "SMTP_SERVER", "mail.example.com", "SMTP_PORT", 587, "MAIL_SENDER", "till@example.com");
				var withdrawals = Open<WithdrawalsForm>(mainForm);
				withdrawals.ActionInsert();
				Assert.False(withdrawals.ActionUpdate()); // a withdrawal needs a payment
				Assert.Contains("at least one payment", h.Messages.Single());
				h.Messages.Clear();
				GridView items = Control<DbGrid>(withdrawals, "grdWithdrawalItems").MainView;
				items.AddNewRow();
				items.SetRowCellValue(items.FocusedRowHandle, "PAYMENT_ID", 1);
				items.UpdateCurrentRow();
				int withdrawalID = Add(withdrawals, "CODE", NewCode(), "DESCRIPTION", "Test withdrawal");
				Assert.Equal("mail.example.com", Scalar("SELECT smtp_server FROM smtp_settings WHERE id = " + smtpID));
				Assert.Equal(587, Convert.ToInt32(Scalar("SELECT smtp_port FROM smtp_settings WHERE id = " + smtpID)));
				Assert.Equal("Test withdrawal", Scalar("SELECT description FROM withdrawals WHERE id = " + withdrawalID));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT payment_id FROM withdrawal_items WHERE withdrawal_id = " + withdrawalID)));
			});
			Assert.Empty(host.Messages);
		}

		private const string Stylesheet = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\">Receipt</xsl:template></xsl:stylesheet>";

		[Fact]
		public void PrintoutAndReportTemplatesAndDrinkDispenserAreSaved()
		{
			var host = Session((mainForm, h) =>
			{
				var printouts = Open<PrintoutTemplatesForm>(mainForm);
				printouts.ActionInsert();
				Control<Control>(printouts, "edTemplate").Text = Stylesheet;
				int printoutID = Add(printouts, "CODE", NewCode(), "DESCRIPTION", "Test printout");
				var reports = Open<ReportTemplatesForm>(mainForm);
				reports.ActionInsert();
				Control<Control>(reports, "edTemplate").Text = Stylesheet;
				int reportID = Add(reports, "CODE", NewCode(), "DESCRIPTION", "Test report");
				int dispenserID = Add(Open<DrinkDispensersForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test dispenser");
				Assert.Equal(Stylesheet, Scalar("SELECT template FROM printout_templates WHERE id = " + printoutID));
				Assert.Equal(Stylesheet, Scalar("SELECT template FROM report_templates WHERE id = " + reportID));
				Assert.Equal("Test dispenser", Scalar("SELECT description FROM drink_dispensers WHERE id = " + dispenserID));
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>A drink dispenser with an article factor below 1 is not saved once the error was shown.</summary>
		[Fact]
		public void ADrinkDispenserWithAFactorBelowOneIsNotSaved()
		{
			var host = Session((mainForm, h) =>
			{
				var dispensers = Open<DrinkDispensersForm>(mainForm);
				dispensers.ActionInsert();
				Set(dispensers, "CODE", NewCode().ToString(), "DESCRIPTION", "Test dispenser");
				var view = Control<GridView>(dispensers, "vwDrinkDispenserArticles");
				view.AddNewRow();
				view.SetRowCellValue(view.FocusedRowHandle, "DISPENSER_ARTICLE_CODE", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "ARTICLE_ID", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "QUANTITY_FACTOR", 0);
				Assert.True(view.UpdateCurrentRow());
				bool saved = dispensers.ActionUpdate(); // the driver closes the error without a Yes
				int id = dispensers.dbController.SelectedRecords.GetRecord(0).ID;
				if (id > 0)
				{
					AdminTestHost.Execute("DELETE FROM drink_dispenser_articles WHERE drink_dispenser_id = " + id);
					added.Add(Tuple.Create("drink_dispensers", id));
				}
				Assert.False(saved, "a factor of 0 was saved");
				dispensers.Close();
			});
			Assert.Contains(host.Messages, m => m.Contains("Factor must be at least 1"));
		}

		/// <summary>A report template's till filter checked takes the shop filter with it; the shop filter unchecked drops both.</summary>
		[Fact]
		public void AReportTemplatesTillFilterTakesItsShopFilter()
		{
			var host = Session((mainForm, h) =>
			{
				var reports = Open<ReportTemplatesForm>(mainForm);
				reports.ActionInsert();
				var shop = Control<DbCheckEdit>(reports, "ckShopFilter");
				var till = Control<DbCheckEdit>(reports, "ckTillFilter");
				till.Checked = true;
				Assert.True(shop.Checked);
				shop.Checked = false;
				Assert.False(till.Checked || shop.Checked);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void DistributionSetAndPluginSetAreSaved()
		{
			var host = Session((mainForm, h) =>
			{
				int distributionID = Add(Open<DistributionSetsForm>(mainForm), "CODE", NewCode(), "DESCRIPTION", "Test distribution");
				var pluginSets = Open<PluginSetsForm>(mainForm);
				pluginSets.ActionInsert();
				// Each module the loaded plug-ins list gets its status, as a user gives it: a click on its "Enabled" cell.
				GridView modules = Control<GridView>(pluginSets, "vwPlugins");
				var cells = (DataGridView)modules.GetType().GetProperty("ViewControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(modules);
				int enabled = cells.Columns.Cast<DataGridViewColumn>().Single(c => c.Tag == Control<DevExpress.XtraGrid.Columns.GridColumn>(pluginSets, "colEnabled")).Index;
				MethodInfo click = typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
				for (int row = 0; row < modules.DataRowCount; row++)
					click.Invoke(cells, new object[] { new DataGridViewCellMouseEventArgs(enabled, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
				int pluginSetID = Add(pluginSets, "CODE", NewCode().ToString(), "DESCRIPTION", "Test plug-ins");
				Assert.NotEmpty((string)Scalar("SELECT subdirectory FROM distribution_sets WHERE id = " + distributionID)); // given by the front-end server
				Assert.Equal("Test plug-ins", Scalar("SELECT description FROM plugin_sets WHERE id = " + pluginSetID));
				Assert.Equal(modules.DataRowCount, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM pluginset_plugins WHERE enabled = 1 AND plugin_set_id = " + pluginSetID)));
				AdminTestHost.Execute("DELETE FROM pluginset_plugins WHERE plugin_set_id = " + pluginSetID);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void AFunctionSwitchedOffInANewPluginSetIsStored()
		{
			QUAVORIX.Admin.Admin.AddDeactivablePlugin("TestSwitchPlugin", "Test switch plug-in");
			QUAVORIX.Admin.Admin.AddDeactivablePluginFunction("TestSwitchPlugin", "Refund", "Refunds");
			QUAVORIX.Admin.Admin.AddDeactivablePluginFunction("TestSwitchPlugin", "Discount", "Discounts");
			try
			{
				var host = Session((mainForm, h) =>
				{
					var pluginSets = Open<PluginSetsForm>(mainForm);
					pluginSets.ActionInsert();
					// Each module enabled, then the test plug-in's Refund switched off, as the clicks on their cells leave them.
					var modules = (System.Data.DataTable)typeof(PluginSetsForm).GetField("_masterTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pluginSets);
					foreach (System.Data.DataRow module in modules.Rows)
						module["enabled"] = true;
					modules.Select("plugin_name = 'testswitchplugin'").Single().GetChildRows("MasterDetails").Single(f => (string)f["function_name"] == "Refund")["function_enabled"] = false;
					int pluginSetID = Add(pluginSets, "CODE", NewCode().ToString(), "DESCRIPTION", "Test functions");
					string functions = "SELECT string_agg(f.function_name || ' ' || CAST(f.enabled AS varchar), ', ' ORDER BY f.function_name) FROM pluginset_functions f JOIN pluginset_plugins p ON p.id = f.pluginset_plugin_id WHERE p.plugin_name = 'testswitchplugin' AND p.plugin_set_id = " + pluginSetID;
					object stored = Scalar(functions);
					AdminTestHost.Execute("DELETE FROM pluginset_functions WHERE pluginset_plugin_id IN (SELECT id FROM pluginset_plugins WHERE plugin_set_id = " + pluginSetID + ")");
					AdminTestHost.Execute("DELETE FROM pluginset_plugins WHERE plugin_set_id = " + pluginSetID);
					Assert.Equal("Discount 1, Refund 0", stored);
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				QUAVORIX.Admin.Admin.DeactivablePluginsList.Remove("testswitchplugin");
			}
		}

		[Fact]
		public void ReportSchedulingWithItsGroupRecipientsAndParametersIsSaved()
		{
			var host = Session((mainForm, h) =>
			{
				int groupID = Add(Open<ReportSchedulingGroupsForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test group");
				int recipientsID = Add(Open<ReportSchedulingRecipientsForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test recipients");
				int parametersID = Add(Open<ReportSchedulingParametersForm>(mainForm), "EMAIL_SUBJECT", "Test subject", "ATTACHMENT_NAME", "test.pdf");
				var scheduling = Open<ReportSchedulingForm>(mainForm);
				int schedulingID = Add(scheduling, "CODE", NewCode(), "DESCRIPTION", "Test scheduling", "HOST", "localhost");
				// Its Reports tab: a report picked by its name, its type following, then corrected.
				Control<DevExpress.XtraTab.XtraTabControl>(scheduling, "tabControl").SelectedTabPage = Control<DevExpress.XtraTab.XtraTabPage>(scheduling, "tabReports");
				GridView reports = Control<DbGrid>(scheduling, "grdDetails").MainView;
				foreach (var row in new[] { DevExpress.XtraGrid.GridControl.NewItemRowHandle, 0 })
				{
					reports.FocusedRowHandle = row;
					reports.FocusedColumn = reports.Columns["REPORT_NAME"];
					reports.ShowEditor();
					var report = (DevExpress.XtraEditors.ComboBoxEdit)reports.ActiveEditor;
					report.SelectedIndex = report.Properties.Items.IndexOf(row == 0 ? "SimpleList" : "Audit Log"); // from its list
					Assert.True(reports.CloseEditor() && reports.UpdateCurrentRow());
					Assert.True(scheduling.ActionUpdate(), string.Join(" | ", h.Messages));
				}
				Assert.Equal("SimpleList|Report.SimpleList.SimpleListReportForm", Scalar("SELECT report_name || '|' || report_type FROM report_scheduling_details WHERE report_scheduling_id = " + schedulingID));
				reports.DeleteRow(0);
				Assert.True(scheduling.ActionUpdate());
				Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM report_scheduling_details WHERE report_scheduling_id = " + schedulingID)));
				scheduling.Close();
				Assert.True(scheduling.IsDisposed);
				Assert.Equal("Test group", Scalar("SELECT description FROM report_ss_sched_groups WHERE id = " + groupID));
				Assert.Equal("Test recipients", Scalar("SELECT description FROM report_ss_recip_groups WHERE id = " + recipientsID));
				Assert.Equal("test.pdf", Scalar("SELECT attachment_name FROM report_ss_params WHERE id = " + parametersID));
				Assert.Equal("localhost", Scalar("SELECT host FROM report_scheduling WHERE id = " + schedulingID));
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>Unchecking the multiple country system clears the stored time zone at the save.</summary>
		[Fact]
		public void LeavingTheMultipleCountrySystemClearsTheTimeZone()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("UPDATE system_parameters SET multi_country = 1, timezone = 'UTC' WHERE id = 0");
			try
			{
				var host = Session((mainForm, h) =>
				{
					var parameters = Open<SystemParametersForm>(mainForm);
					Control<DbCheckEdit>(parameters, "cbMultiCountry").Checked = false; // as a click on it
					((DevExpress.XtraEditors.ComboBoxEdit)parameters.Controls.Find("cbSaleTypes", true).Single()).SelectedIndex = 0; // the RT printer plug-in's sale type, as a user picks it
					Assert.True(parameters.ActionUpdate(), "SystemParametersForm did not save: " + string.Join(" | ", h.Messages));
					Assert.Equal("", Convert.ToString(Scalar("SELECT timezone FROM system_parameters WHERE id = 0")));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("UPDATE system_parameters SET multi_country = 0, timezone = NULL WHERE id = 0");
			}
		}

		[Fact]
		public void SystemParametersAndPersistenceParametersAreSaved()
		{
			Globals.UsePersistencePrototype = true; // the persistence forms are in the ribbon only then
			try
			{
				var host = Session((mainForm, h) =>
				{
					var parameters = Open<SystemParametersForm>(mainForm);
					object traceDays = Scalar("SELECT trace_days FROM system_parameters WHERE id = 0");
					Assert.Equal(0, parameters.dbController.SelectedRecords.GetRecord(0).ID); // the form shows the one record
					Set(parameters, "TRACE_DAYS", 77);
					// The RT printer plug-in (053) asks for the sale type on its tab: a user picks "Beni".
					((DevExpress.XtraEditors.ComboBoxEdit)parameters.Controls.Find("cbSaleTypes", true).Single()).SelectedIndex = 0;
					Assert.True(parameters.ActionUpdate(), "SystemParametersForm did not save: " + string.Join(" | ", h.Messages));
					Assert.Equal(77, Convert.ToInt32(Scalar("SELECT trace_days FROM system_parameters WHERE id = 0")));
					Assert.Equal("1", Scalar("SELECT rt_sale_types FROM rt_setup"));
					Set(parameters, "TRACE_DAYS", traceDays);
					Assert.True(parameters.ActionUpdate(), "SystemParametersForm did not save: " + string.Join(" | ", h.Messages));
					Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM system_parameters")));

					var persistence = Open<PersistenceParametersForm>(mainForm);
					Control<Control>(persistence, "edPassword").Text = "Secret12";
					Assert.False(persistence.ActionUpdate()); // a new password must be confirmed (the driver does not)
					Assert.Contains("changing the encrypted password", h.Messages.Single());
					h.Messages.Clear();
					Control<Control>(persistence, "edPassword").Text = "";
					int persistenceID = Add(persistence, "USER_ADMIN", "couch");
					Assert.Equal("couch", Scalar("SELECT user_admin FROM persistence_parameters WHERE id = " + persistenceID));
					int definitionID = Add(Open<PersistenceDefinitionsForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test persistence");
					Assert.Equal("Test persistence", Scalar("SELECT description FROM persistences WHERE id = " + definitionID));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				Globals.UsePersistencePrototype = false;
			}
		}

		[Fact]
		public void TransactionsAndTheAdminLogAreListed()
		{
			var host = Session((mainForm, h) =>
			{
				// A transaction of the seeded till, as the front-end server writes it.
				int transactionID = Insert("transactions", "shop_id, till_id, operator_id, trans_num, total_amount, trans_date, bookkeeping_date", "1, 1, 1, 4711, 12.5, CURRENT_TIMESTAMP, CURRENT_DATE");
				var transactions = Open<TransactionsForm>(mainForm);
				List<int> listed = Search(transactions);
				Assert.Contains(transactionID, listed);
				var view = Control<GridView>(transactions, "vwSearch");
				view.ClearSelection();
				view.FocusedRowHandle = listed.IndexOf(transactionID);
				view.SelectRow(view.FocusedRowHandle);
				Assert.Equal(transactionID, transactions.dbController.SelectedRecords.GetRecord(0).ID);
				Assert.Equal(12.5m, Convert.ToDecimal(transactions.dbController.GetDbControls().First(c => c.DbFieldName == "TOTAL_AMOUNT").DbValue));

				// The cost centre added is in the log of the Admin's changes.
				Add(Open<CostCentersForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Logged cost centre");
				var log = Open<AdminLogForm>(mainForm);
				Set(log, "TABLE_NAME", "COST_CENTERS");
				Assert.Contains(Convert.ToInt32(Scalar("SELECT MAX(id) FROM admin_modification_log WHERE table_name = 'COST_CENTERS'")), Search(log));
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>The fiscal data confirmed for a receipt's customer take the company of the customer.</summary>
		[Fact]
		public void ReceiptFiscalDataTakeTheCustomersCompany()
		{
			var host = Session((mainForm, h) =>
			{
				int companyID = Insert("companies", "code, description", "'" + NewCode() + "', 'Test company'");
				int customerID = Insert("customers", "code, description, card_num, card_type, is_valid, visibility_criteria_id, fiscal_code, company_id", "'" + NewCode() + "', 'Test customer', '" + NewCode() + "', 4, 1, 1, 'RSSMRA80A01H501U', " + companyID);
				var form = new CustomerFiscalInfoForm(QUAVORIX.Admin.Admin.FrontEndServer.GetCustomerByID(Globals.DbAlias, customerID), QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.IT);
				typeof(CustomerFiscalInfoForm).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty }); // OK pressed
				Assert.Equal("Test company", form.TransactionCustomerFiscalInfo.Company);
				form.Dispose();
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void SqlFormListsASelectAndRunsNoChangeUnconfirmed()
		{
			var host = Session((mainForm, h) =>
			{
				var sql = Show<SQLForm>(mainForm);
				Control<Control>(sql, "meSQLInput").Text = "SELECT code, description FROM operators WHERE id = 1";
				Control<DevExpress.XtraEditors.SimpleButton>(sql, "btnExecute").PerformClick();
				var rows = (System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(sql, "grdData").DataSource;
				Assert.Equal(Scalar("SELECT description FROM operators WHERE id = 1"), Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["description"]);
				Assert.Empty(h.Messages);

				// A statement that changes data runs only when confirmed with Yes (the driver answers OK).
				Control<Control>(sql, "meSQLInput").Text = "UPDATE operators SET description = 'Changed' WHERE id = 1";
				Control<DevExpress.XtraEditors.SimpleButton>(sql, "btnExecute").PerformClick();
				Assert.Contains("can damage data", h.Messages.Single());
				Assert.NotEqual("Changed", Scalar("SELECT description FROM operators WHERE id = 1"));
				sql.Close();
			});
		}

		[Fact]
		public void OpenShiftIsListedWithItsTillAndItsClosingIsRequested()
		{
			var host = Session((mainForm, h) =>
			{
				// An open shift of the seeded till, as the front-end server writes it.
				int closingID = Insert("closings", "shop_id, till_id, operator_id, closing_type, closing_level, opening_date, bookkeeping_date", "1, 1, 1, 1, 1, CURRENT_TIMESTAMP, CURRENT_DATE");
				try
				{
					var status = Open<TillsStatusForm>(mainForm);
					status.ActionSearch();
					var tills = ((System.Data.DataTable)Control<DevExpress.XtraGrid.GridControl>(status, "grdData").DataSource).Rows.Cast<System.Data.DataRow>().ToList();
					Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tills")), tills.Count);
					Assert.Contains(tills, r => Convert.ToInt32(r["PRISHIFTOPEN"]) > 0);

					var opened = Open<OpenedTillsForm>(mainForm);
					opened.ActionSearch();
					Assert.True(Control<DevExpress.XtraEditors.SimpleButton>(opened, "btnForceClosing").Enabled); // the listed shift is focused, with no click
					GridView view = Control<DbGrid>(opened, "grdOpenedTills").MainView;
					int row = Enumerable.Range(0, view.RowCount).Single(r => Convert.ToInt32(view.GetRowCellValue(r, "ID")) == closingID);
					view.ClearSelection();
					view.FocusedRowHandle = row;
					view.SelectRow(row);
					Control<DevExpress.XtraEditors.SimpleButton>(opened, "btnForceClosing").PerformClick();
					Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ad_till_execfunction WHERE till_id = 1 AND function_code = 7 AND trans_num = " + closingID)));
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM ad_till_execfunction WHERE function_code = 7 AND trans_num = " + closingID);
				}
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ForcingTheClosingOfAShiftWithoutClosingTypeIsRefused()
		{
			var host = Session((mainForm, h) =>
			{
				// An open shift without closing type: the force button stays enabled for it.
				int closingID = Insert("closings", "shop_id, till_id, operator_id, closing_type, closing_level, opening_date, bookkeeping_date", "1, 1, 1, NULL, 1, CURRENT_TIMESTAMP, CURRENT_DATE");
				var opened = Open<OpenedTillsForm>(mainForm);
				opened.ActionSearch();
				GridView view = Control<DbGrid>(opened, "grdOpenedTills").MainView;
				int row = Enumerable.Range(0, view.RowCount).Single(r => Convert.ToInt32(view.GetRowCellValue(r, "ID")) == closingID);
				view.ClearSelection();
				view.FocusedRowHandle = row;
				view.SelectRow(row);
				Control<DevExpress.XtraEditors.SimpleButton>(opened, "btnForceClosing").PerformClick();
				Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ad_till_execfunction WHERE trans_num = " + closingID)));
			});
			Assert.Contains("Cannot force the closing", Assert.Single(host.Messages));
		}

		[Fact]
		public void SchedulerTimetableActionsAndRecipientsAreSavedAndAJobSetNeedsAJob()
		{
			var host = Session((mainForm, h) =>
			{
				// A scheduler service as it registers itself; the monitor lists it.
				int schedulerID = Insert("schedulers", "name, ip, port", "'Test scheduler', '127.0.0.1', 8090");
				Assert.Contains(schedulerID, Search(Open<SchedulerJobMonitor>(mainForm)));
				int timetableID = Add(Open<SchedulerTimetables>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test timetable");
				int recipientsID = Add(Open<SchedulerRecipientsGroups>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Test recipients");
				int smtpID = Add(Open<SmtpSettingsForm>(mainForm), "CODE", NewCode().ToString(), "DESCRIPTION", "Scheduler mail", "SMTP_SERVER", "mail.example.com");
				var actions = Open<SchedulerActionSets>(mainForm);
				actions.ActionInsert();
				Control<DevExpress.XtraEditors.CheckEdit>(actions, "ceActionSend").Checked = true; // mail the reports
				Control<DevExpress.XtraEditors.CheckEdit>(actions, "ceActionPrint").Checked = false;
				int actionsID = Add(actions, "CODE", NewCode().ToString(), "DESCRIPTION", "Test actions", "EMAIL_SUBJECT", "Report", "SMTP_SETTINGS_ID", smtpID);
				var jobSets = Open<SchedulerJobSets>(mainForm);
				jobSets.ActionInsert();
				Set(jobSets, "CODE", NewCode().ToString(), "DESCRIPTION", "Test job set", "SCHEDULER_ID", schedulerID);
				Assert.False(jobSets.ActionUpdate()); // a job set needs a job of the scheduler's plug-ins (the seed has none)
				Assert.Contains("at least one job", h.Messages.Single());
				h.Messages.Clear();
				Assert.Equal("Test timetable", Scalar("SELECT description FROM scheduler_timetables WHERE id = " + timetableID));
				Assert.Equal("Test recipients", Scalar("SELECT description FROM scheduler_recip_groups WHERE id = " + recipientsID));
				Assert.Equal(smtpID, Convert.ToInt32(Scalar("SELECT smtp_settings_id FROM scheduler_actionset WHERE id = " + actionsID)));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void JobMonitorSearchedAgainAsksNothing()
		{
			var host = Session((mainForm, h) =>
			{
				// Two scheduler services as they register themselves (the IP as text); nothing changed, no question.
				int first = Insert("schedulers", "name, ip, port", "'Monitor scheduler 1', '127.0.0.1', 8090");
				int second = Insert("schedulers", "name, ip, port", "'Monitor scheduler 2', '127.0.0.1', 8091");
				var monitor = Open<SchedulerJobMonitor>(mainForm);
				Assert.Subset(new HashSet<int>(Search(monitor)), new HashSet<int> { first, second });
				Search(monitor);
				Assert.Equal("127.0.0.1", Control<Control>(monitor, "edIp").Text);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void JobMonitorListsAJobSetWithItsStatusAndExpandsItToItsJobs()
		{
			int port = FrontEndServerFixture.FreePort();
			using (var service = new QUAVORIX.Stubs.SchedulerService.SchedulerService(port))
			{
				service.Start();
				var host = Session((mainForm, h) =>
				{
					// A scheduler at the stand-in with one job set of two jobs, each run once, the first job last.
					int schedulerID = Insert("schedulers", "name, ip, port", "'Stand-in scheduler', '127.0.0.1', " + port);
					int dllID = Insert("scheduler_dlls", "title, scheduler_id, status", "'Test job', " + schedulerID + ", 1");
					int jobSetID = Insert("scheduler_jobsets", "code, description, scheduler_id, status", "'JS1', 'Test job set', " + schedulerID + ", 1");
					int jobID = Insert("scheduler_jobset_details", "dll_id, jobset_id", dllID + ", " + jobSetID);
					int secondJobID = Insert("scheduler_jobset_details", "dll_id, jobset_id", dllID + ", " + jobSetID);
					AdminTestHost.Execute("INSERT INTO scheduler_job_history (execution, job_id, jobset_id, result) VALUES ('2998-01-01 00:00:00', " + secondJobID + ", " + jobSetID + ", '1')");
					AdminTestHost.Execute("INSERT INTO scheduler_job_history (execution, job_id, jobset_id, result) VALUES ('2999-01-01 00:00:00', " + jobID + ", " + jobSetID + ", '1')");
					try
					{
						var monitor = Open<SchedulerJobMonitor>(mainForm);
						Search(monitor);
						var jobSets = (GridView)Control<DevExpress.XtraGrid.GridControl>(monitor, "grdJobsStatus").MainView;
						for (int i = 0; i < 200 && jobSets.DataRowCount == 0; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
						Assert.True(jobSets.DataRowCount > 0, "no job set listed: " + string.Join(" | ", h.Messages));
						Assert.Equal("Active", jobSets.GetRowCellDisplayText(0, jobSets.Columns["STATUS"]));
						// A click on the job set's indicator shows its jobs.
						var rows = AllControls(jobSets.GridControl).OfType<DataGridView>().First();
						Rectangle indicator = rows.GetRowDisplayRectangle(0, false);
						foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
							typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Left, 1, indicator.X + 3, indicator.Y + 3, 0) });
						Application.DoEvents();
						var jobs = (GridView)jobSets.GetDetailView(0, 0);
						Assert.True(jobSets.GetMasterRowExpanded(0));
						Assert.Equal(2, jobs.DataRowCount); // each job with its own newest run
						Assert.Equal("Test job", jobs.GetRowCellDisplayText(0, jobs.Columns["TITLE"]));
						Assert.Equal("Success", jobs.GetRowCellDisplayText(0, jobs.Columns["RESULT"])); // the result as the scheduler stores it (1)
						// Suspend, On, then Reload: each request reaches the stand-in and the reload is told.
						foreach (string button in new[] { "btnSuspend", "btnOnOff", "btnReload" })
							Control<DevExpress.XtraEditors.SimpleButton>(monitor, button).PerformClick();
						for (int i = 0; i < 200 && h.Messages.Count == 0; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
						Assert.Equal("Configuration reload finished!", h.Messages.Single());
						h.Messages.Clear();
						// A change of state may be answered after the reload: none is left open when the form and the stand-in close.
						for (int i = 0; i < 220 && (service.Requests.Count < 5 || i < 20); i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
					}
					finally
					{
						AdminTestHost.Execute("DELETE FROM scheduler_job_history WHERE jobset_id = " + jobSetID);
					}
				});
				Assert.Contains("GET state/", service.Requests.First());
				Assert.Empty(host.Messages);
			}
		}

		[Fact]
		public void OnResumesASuspendedSchedulerRatherThanStoppingIt()
		{
			int port = FrontEndServerFixture.FreePort();
			using (var service = new QUAVORIX.Stubs.SchedulerService.SchedulerService(port))
			{
				service.Start();
				string resume = null;
				var host = Session((mainForm, h) =>
				{
					resume = "POST changeState/" + QUAVORIX.Admin.Components.Globals.DbAlias + "/1";
					new System.Net.WebClient().UploadString("http://127.0.0.1:" + port + "/changeState/" + QUAVORIX.Admin.Components.Globals.DbAlias + "/2", ""); // suspended
					Insert("schedulers", "name, ip, port", "'Suspended scheduler', '127.0.0.1', " + port);
					var monitor = Open<SchedulerJobMonitor>(mainForm);
					Search(monitor);
					Assert.Equal(port.ToString(), Control<Control>(monitor, "edPort").Text);
					var onOff = Control<DevExpress.XtraEditors.SimpleButton>(monitor, "btnOnOff");
					for (int i = 0; i < 200 && (onOff.Text != "On" || Control<Control>(monitor, "progressPanelStatus").Visible); i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
					Assert.Equal("On", onOff.Text); // the state the scheduler answered
					onOff.PerformClick();
					for (int i = 0; i < 100 && !service.Requests.Contains(resume) && h.Messages.Count == 0; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
				});
				Assert.Empty(host.Messages); // no "cannot be started again" question
				Assert.Contains(resume, service.Requests);
			}
		}

		[Fact]
		public void ADeletedSchedulerTakesItsOwnJobSetsAndModulesAlong()
		{
			var host = Session((mainForm, h) =>
			{
				string name = "Deleted scheduler " + NewCode();
				int schedulerID = Insert("schedulers", "name, ip, port", "'" + name + "', '127.0.0.1', 8090");
				int dllID = Insert("scheduler_dlls", "title, scheduler_id, status", "'Test job', " + schedulerID + ", 1");
				int jobSetID = Insert("scheduler_jobsets", "code, description, scheduler_id, status", "'JS1', 'Test job set', " + schedulerID + ", 1");
				int jobID = Insert("scheduler_jobset_details", "dll_id, jobset_id", dllID + ", " + jobSetID);
				AdminTestHost.Execute("INSERT INTO scheduler_job_history (execution, job_id, jobset_id, result) VALUES ('2999-01-01 00:00:00', " + jobID + ", " + jobSetID + ", '1')");
				var monitor = Open<SchedulerJobMonitor>(mainForm);
				Set(monitor, "NAME", name);
				Assert.Equal(new[] { schedulerID }, Search(monitor));
				// The scheduler service holds the job's history row while the delete is confirmed (Yes to both questions).
				using (var service = new Npgsql.NpgsqlConnection(TestDatabases.PostgresConnectionString))
				{
					service.Open();
					var writing = service.BeginTransaction();
					new Npgsql.NpgsqlCommand("SELECT * FROM scheduler_job_history WHERE job_id = " + jobID + " FOR UPDATE", service, writing).ExecuteNonQuery();
					AdminTestHost.Claim = f => { f.DialogResult = DialogResult.Yes; return true; };
					monitor.ActionDelete();
					AdminTestHost.Claim = null;
					writing.Commit();
				}
				string left = "SELECT (SELECT COUNT(*) FROM scheduler_jobsets WHERE scheduler_id = " + schedulerID + ") + (SELECT COUNT(*) FROM scheduler_dlls WHERE scheduler_id = " + schedulerID + ")";
				for (int i = 0; i < 100 && Convert.ToInt32(Scalar(left)) > 0; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM schedulers WHERE id = " + schedulerID)));
				Assert.Equal(0, Convert.ToInt32(Scalar(left)));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ADeletedSchedulerTakesTheHistoryOfAJobWithItsParameterSetAlong()
		{
			var host = Session((mainForm, h) =>
			{
				string name = "Deleted scheduler " + NewCode();
				int schedulerID = Insert("schedulers", "name, ip, port", "'" + name + "', '127.0.0.1', 8090");
				int jobSetID = Insert("scheduler_jobsets", "code, description, scheduler_id, status", "'JS1', 'Test job set', " + schedulerID + ", 1");
				int paramsID = Insert("scheduler_paramset", "code, description, scheduler_id, status", "'PS1', 'Test parameters', " + schedulerID + ", 1");
				int jobID = Insert("scheduler_jobset_details", "jobset_id, params_id", jobSetID + ", " + paramsID);
				AdminTestHost.Execute("INSERT INTO scheduler_job_history (execution, job_id, jobset_id, result) VALUES ('2999-01-01 00:00:00', " + jobID + ", " + jobSetID + ", '1')");
				var monitor = Open<SchedulerJobMonitor>(mainForm);
				Set(monitor, "NAME", name);
				Assert.Equal(new[] { schedulerID }, Search(monitor));
				AdminTestHost.Claim = f => { f.DialogResult = DialogResult.Yes; return true; };
				monitor.ActionDelete();
				AdminTestHost.Claim = null;
				for (int i = 0; i < 100 && Convert.ToInt32(Scalar("SELECT COUNT(*) FROM scheduler_jobsets WHERE id = " + jobSetID)) > 0; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM scheduler_job_history WHERE job_id = " + jobID)));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ASchedulerWhoseDeleteIsRefusedKeepsItsJobSetsAndModules()
		{
			var host = Session((mainForm, h) =>
			{
				string name = "Kept scheduler " + NewCode();
				int schedulerID = Insert("schedulers", "name, ip, port", "'" + name + "', '127.0.0.1', 8090");
				Insert("scheduler_dlls", "title, scheduler_id, status", "'Test job', " + schedulerID + ", 1");
				Insert("scheduler_jobsets", "code, description, scheduler_id, status", "'JS1', 'Test job set', " + schedulerID + ", 1");
				var monitor = Open<SchedulerJobMonitor>(mainForm);
				Set(monitor, "NAME", name);
				Assert.Equal(new[] { schedulerID }, Search(monitor));
				// Yes to the warning that the scheduler's data goes with it, No to deleting the record.
				AdminTestHost.Claim = f => { f.DialogResult = Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f)).Contains("all its data") ? DialogResult.Yes : DialogResult.No; return true; };
				monitor.ActionDelete();
				AdminTestHost.Claim = null;
				for (int i = 0; i < 40; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); } // the deletes run in the background
				Assert.Equal(3, Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM schedulers WHERE id = " + schedulerID + ") + (SELECT COUNT(*) FROM scheduler_jobsets WHERE scheduler_id = " + schedulerID + ") + (SELECT COUNT(*) FROM scheduler_dlls WHERE scheduler_id = " + schedulerID + ")")));
			});
			Assert.Empty(host.Messages);
		}

		/// <summary>
		/// A row as the front-end server or the Admin writes it (values for the columns after id), deleted at the end.
		/// </summary>
		private static int Insert(string table, string columns, string values)
		{
			int id = Convert.ToInt32(Scalar("SELECT nextval('seq_" + table + "')"));
			AdminTestHost.Execute("INSERT INTO " + table + " (id, " + columns + ") VALUES (" + id + ", " + values + ")");
			added.Add(Tuple.Create(table, id));
			return id;
		}

		[Fact]
		public void JournalsAreListedAndExportedAndConfigurationsWithdrawalsAndDevicesListed()
		{
			var host = Session((mainForm, h) =>
			{
				var zipped = new System.IO.MemoryStream();
				using (var zip = new System.IO.Compression.GZipStream(zipped, System.IO.Compression.CompressionMode.Compress))
					zip.Write(System.Text.Encoding.UTF8.GetBytes("Receipt 4711"), 0, 12);
				int journalID = Insert("electronic_journals", "till_id, file_date, compressed_file", "1, CURRENT_TIMESTAMP + INTERVAL '1 day', decode('" + BitConverter.ToString(zipped.ToArray()).Replace("-", "") + "', 'hex')");
				var journals = Open<JournalsLogsForm>(mainForm);
				Assert.Equal(journalID, Search(journals)[0]); // the newest first, shown
				Assert.Contains("Receipt 4711", Control<Control>(journals, "meJournalLog").Text);

				// The journals of a day exported to files.
				AdminTestHost.Execute("UPDATE electronic_journals SET file_date = CURRENT_DATE WHERE id = " + journalID);
				string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "journals-" + Guid.NewGuid().ToString("N"));
				var export = Show<ExportJournalsForm>(mainForm);
				Control<Control>(export, "edDirectory").Text = folder;
				Control<IDbControl>(export, "edDateFrom").DbValue = DateTime.Today;
				Control<IDbControl>(export, "edDateTo").DbValue = DateTime.Today;
				Control<DevExpress.XtraEditors.SimpleButton>(export, "btnExport").PerformClick();
				export.Close();
				try
				{
					Assert.Contains(System.IO.Directory.GetFiles(folder, "*", System.IO.SearchOption.AllDirectories), f => !f.EndsWith(".crc") && System.IO.File.ReadAllText(f) == "Receipt 4711");
				}
				finally
				{
					if (System.IO.Directory.Exists(folder))
						System.IO.Directory.Delete(folder, true);
				}
				Assert.Equal("Export terminated", h.Messages.Single());
				h.Messages.Clear();
				int configurationID = Insert("admin_configuration_log", "terminal_name, last_update_timestamp, configuration_data", "'TESTPC', CURRENT_TIMESTAMP, '<config/>'");
				Assert.Contains(configurationID, Search(Open<AdminConfigurationsForm>(mainForm)));
				int withdrawalID = Insert("withdrawal_transactions", "shop_id, till_id, operator_id, amount, withdrawal_date, bookkeeping_date", "1, 1, 1, 20, CURRENT_TIMESTAMP, CURRENT_DATE");
				Assert.Contains(withdrawalID, Search(Open<WithdrawalTransactionsForm>(mainForm)));
				Insert("device_health_status", "till_id, device_name, device_status, health_status_timestamp", "1, 'Test printer', 2, CURRENT_TIMESTAMP"); // 2: error, shown at first
				var dashboard = Open<QUAVORIX.Admin.DeviceDashboard.DeviceDashboardForm>(mainForm);
				dashboard.ActionSearch();
				var devices = ((System.Collections.IEnumerable)Control<DevExpress.XtraGrid.GridControl>(dashboard, "grdDevices").DataSource).Cast<QUAVORIX.Admin.DeviceDashboard.Model.TreeNodeLeaf>();
				Assert.Contains(devices, d => d.Name == "Test printer");
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void AConfigurationWithMoreColumnsShowsThemAfterAnother()
		{
			var host = Session((mainForm, h) =>
			{
				string row = "<Grouping>Till</Grouping><Type>Printer</Type><Information1>COM1</Information1><Information2>9600</Information2>";
				int first = Insert("admin_configuration_log", "terminal_name, last_update_timestamp, configuration_data", "'TESTPC1', CURRENT_TIMESTAMP, '<config><item>" + row + "</item></config>'");
				int second = Insert("admin_configuration_log", "terminal_name, last_update_timestamp, configuration_data", "'TESTPC2', CURRENT_TIMESTAMP, '<config><item>" + row + "<Information3>Epson</Information3></item></config>'");
				var form = Open<AdminConfigurationsForm>(mainForm);
				List<int> listed = Search(form);
				var search = Control<GridView>(form, "vwSearch");
				var view = Control<GridView>(form, "vwConfiguration");
				foreach (int id in new[] { first, second })
				{
					search.ClearSelection();
					search.FocusedRowHandle = listed.IndexOf(id);
					search.SelectRow(search.FocusedRowHandle);
				}
				Assert.Equal(second, form.dbController.SelectedRecords.GetRecord(0).ID);
				Assert.Equal("Epson", view.GetRowCellDisplayText(0, view.Columns["Information3"]));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void SearchFieldsToShowKeepAShowChoice()
		{
			AdminTestHost.Execute("DELETE FROM customer_show_fields");
			try
			{
				var host = Session((mainForm, h) =>
				{
					var form = Open<CustomerSearchFieldsForm>(mainForm);
					var view = Control<GridView>(form, "vwFieldsToShow");
					int row = Enumerable.Range(0, view.DataRowCount).First(i => Equals(view.GetDataRow(i)["FIELD_ID"], "CARD_NUM"));
					view.SetRowCellValue(row, "SHOW_FIELD", true);
					Assert.True(form.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT show_field FROM customer_show_fields WHERE field_identifier = 'CARD_NUM'")));
					form.Close();
					view = Control<GridView>(Open<CustomerSearchFieldsForm>(mainForm), "vwFieldsToShow");
					Assert.Equal(new[] { "CARD_NUM" }, Enumerable.Range(0, view.DataRowCount).Where(i => (bool)view.GetDataRow(i)["SHOW_FIELD"]).Select(i => view.GetDataRow(i)["FIELD_ID"]));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM customer_show_fields");
			}
		}

		[Fact]
		public void ASearchModeWhoseGdprWarningIsDeclinedIsNotSaved()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM customer_show_fields");
			try
			{
				var host = Session((mainForm, h) =>
				{
					var form = Open<CustomerSearchFieldsForm>(mainForm);
					var view = Control<GridView>(form, "vwFieldsToShow");
					view.FocusedRowHandle = Enumerable.Range(0, view.DataRowCount).First(i => Equals(view.GetDataRow(i)["FIELD_ID"], "CARD_NUM"));
					view.FocusedColumn = view.Columns["SEARCH_FIELD"];
					view.ShowEditor();
					AdminTestHost.Claim = f => { f.DialogResult = DialogResult.No; return true; }; // the warning answered No
					try { view.ActiveEditor.EditValue = "1"; } // Like
					finally { AdminTestHost.Claim = null; }
					view.CloseEditor();
					Assert.True(form.ActionUpdate(), string.Join(" | ", h.Messages));
					Assert.Equal(0, Convert.ToInt32(Scalar("SELECT search_field FROM customer_show_fields WHERE field_identifier = 'CARD_NUM'")));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM customer_show_fields");
			}
		}

		[Fact]
		public void CopyConfigurationConvertsAnOldTouchTillToEnhanced()
		{
			int tillID = 0;
			try
			{
				var host = Session((mainForm, h) =>
				{
					var tills = Open<TillsForm>(mainForm);
					tillID = Add(tills, "CODE", NewCode(), "DESCRIPTION", "Old touch till", "SHOP_ID", 1, "TILL_TYPE", 1, "TILL_TEMPLATE_ID", 1, "BUSINESS_CHANNEL", 1);
					// A grid key of the old till (layer 1, key 16: the top left cell) with its translation, as the old Admin kept it.
					int keyID = Insert("till_keys", "till_id, layer_num, key_num, function_num, data_id, key_text, expanded_x, expanded_y", tillID + ", 1, 16, 2, 1, 'Water', 0, 0");
					AdminTestHost.Execute("INSERT INTO lan_till_keys (key_id, language_id, key_text) VALUES (" + keyID + ", 1, 'Wasser')");
					bool copyShown = false;
					AdminTestHost.Claim = f =>
					{
						if (f is CopyConfigForm)
						{
							copyShown = true;
							f.DialogResult = DialogResult.Cancel;
							return true;
						}
						if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text) || !text.Contains("converted to enhanced"))
							return false;
						f.DialogResult = DialogResult.Yes;
						return true;
					};
					try
					{
						Control<DevExpress.XtraEditors.SimpleButton>(tills, "btnCopyConfig").PerformClick();
					}
					finally { AdminTestHost.Claim = null; }
					Assert.True(copyShown, string.Join(" | ", h.Messages));
					Assert.Equal(7, Convert.ToInt32(Scalar("SELECT till_type FROM tills WHERE id = " + tillID)));
					Assert.Equal(KeyboardConfig.TouchKeyboardLayers + 1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM till_layer_parameters WHERE till_id = " + tillID)));
					Assert.Equal("Water 0 0 80 70", Scalar("SELECT key_text || ' ' || location_x || ' ' || location_y || ' ' || width || ' ' || height FROM till_enhanced_keys WHERE till_id = " + tillID + " AND layer_num = 1"));
					Assert.Equal("Wasser", Scalar("SELECT l.key_text FROM lan_till_enhanced_keys l JOIN till_enhanced_keys k ON k.id = l.key_id WHERE k.till_id = " + tillID));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM lan_till_keys WHERE key_id NOT IN (SELECT id FROM till_keys)");
				AdminTestHost.Execute("DELETE FROM lan_till_enhanced_keys WHERE key_id IN (SELECT id FROM till_enhanced_keys WHERE till_id = " + tillID + ")");
				foreach (string table in new[] { "till_enhanced_keys", "till_layer_parameters", "till_info_texts" })
					AdminTestHost.Execute("DELETE FROM " + table + " WHERE till_id = " + tillID);
			}
		}

		[Fact]
		public void AShopManagerSeeingLocationOneListsItsTillsAndPicksItsShop()
		{
			// Operator "Shop manager" (access level 100) sees location 1 (shop 1), not a shop of location 2 with its till.
			AdminTestHost.Connect();
			int criterion = Insert("visibility_criteria", "code, description", NewCode() + ", 'Location 1'");
			AdminTestHost.Execute("INSERT INTO location_criteria (location_id, visibility_criteria_id) VALUES (1, " + criterion + ")");
			int shop = Insert("shops", "code, description, location_id", NewCode() + ", 'Elsewhere', " + Insert("locations", "code, description, region_id", NewCode() + ", 'Location 2', 1"));
			int till = Insert("tills", "code, description, shop_id, till_type", NewCode() + ", 'Elsewhere', " + shop + ", 1");
			int code = NewCode(), op = Insert("operators", "code, description, permission_profile_id, enabled, language, visibility_criteria_id",
				code + ", 'Shop manager', " + Insert("permission_profiles", "code, description, access_level, visibility_criteria_id", NewCode() + ", 'Shop manager', 100, 1") + ", 1, 0, " + criterion);
			AdminTestHost.Execute("UPDATE operators SET passwd = '" + QUAVORIX.Utilities.Encryption.ComputeHash("1234", op, QUAVORIX.Utilities.Algorithm.SHA256) + "' WHERE id = " + op);
			try
			{
				var host = Session((mainForm, h) =>
				{
					var tills = Open<TillsForm>(mainForm);
					List<int> ids = Search(tills);
					Assert.Contains(1, ids);
					Assert.DoesNotContain(till, ids);
					var shops = Control<DbSearchComboBox>(tills, "cbShop");
					shops.FillComboBox();
					List<int> offered = Enumerable.Range(0, shops.RecordCount).Select(i => Convert.ToInt32(shops.PopupControl.GetRecordID(i))).ToList();
					Assert.Contains(1, offered);
					Assert.DoesNotContain(shop, offered);
					shops.SelectRecord(offered.IndexOf(1));
					Assert.Equal(1, Convert.ToInt32(shops.DbValue));
				}, code.ToString());
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM location_criteria WHERE visibility_criteria_id = " + criterion);
			}
		}

		[Fact]
		public void AKioskTillChosenAfterTillOneIsLoaded()
		{
			var host = Session((mainForm, h) =>
			{
				int kioskID = Insert("tills", "code, description, shop_id, till_type, enabled, default_pricelevel_id, journal_template_id, login_mode", NewCode() + ", 'Kiosk', 1, 13, 1, 1, 1, 0");
				// Two SCO item display lines of its own: that grid, on a page hidden for both tills, focuses the second (till 1's 21 lines ended focused past it).
				Insert("sco_item_display", "hide_line, item_code, till_id", "0, '1', " + kioskID);
				Insert("sco_item_display", "hide_line, item_code, till_id", "0, '2', " + kioskID);
				var tills = Open<TillsForm>(mainForm);
				List<int> ids = Search(tills);
				GridView list = tills.GetSearchGridView();
				list.FocusedRowHandle = ids.IndexOf(1);
				list.FocusedRowHandle = ids.IndexOf(kioskID);
				Assert.Equal(kioskID, tills.dbController.SelectedRecords.GetRecord(0).ID);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void TheShopsOrderStatusCellShowsTheStatusByName()
		{
			var host = Session((mainForm, h) =>
			{
				Insert("ond_change_status_effects", "change_status, shop_id", "3, 1"); // 3: Prepared
				var shops = Open<ShopsForm>(mainForm);
				Assert.Contains(1, Search(shops));
				GridView view = AllControls(shops).OfType<DbGrid>().Single(g => g.Name == "grdOrderStatus").MainView; // 063's page
				Assert.Equal("Prepared", view.GetRowCellDisplayText(0, "CHANGE_STATUS"));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ADistributionGroupTakesAMediaTypeFromItsCombo()
		{
			var host = Session((mainForm, h) =>
			{
				var form = Open<MediaDistrGroupsForm>(mainForm);
				int id = Add(form, "CODE", NewCode(), "DESCRIPTION", "Videos", "AD_MEDIA_TYPE_ID", 2);
				Assert.Equal("2 Video", Control<DbComboBox>(form, "cbUsedByMediaType").Text);
				Assert.Equal(2, Convert.ToInt32(Scalar("SELECT ad_media_type_id FROM distribution_groups WHERE id = " + id)));
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void ANewsImageLoadedIntoItsGridIsStored()
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "news-image-" + NewCode(), "news.png");
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			new Bitmap(8, 8).Save(file, System.Drawing.Imaging.ImageFormat.Png);
			var host = Session((mainForm, h) =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "NewsManagementForm").PerformClick(); // 075's
				var form = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "NewsManagementForm");
				int id = Add(form, "CODE", "N" + NewCode(), "TITLE", "Summer menu", "VISIBILITY_CRITERIA_ID", 1);
				var grid = Control<QUAVORIXImagesGridControl>(form, "grdImages");
				// The image cell's Load Image, its file dialog answered as ALoadedPictureKeepsItsFileNameAsDescription does.
				var dialog = (OpenFileDialog)typeof(DevExpress.XtraEditors.XtraOpenFileDialog).GetField("dialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Control<object>(grid, "_openFileDialog"));
				dialog.InitialDirectory = System.IO.Directory.CreateDirectory(file + " folder").FullName;
				var window = (Form)typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				window.VisibleChanged += (sender, e) => { if (window.Visible) { ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = file; AllControls(window).OfType<Button>().First(b => b.Text == "Open").PerformClick(); } };
				AdminTestHost.Claim = f => f == window;
				try
				{
					grid.MainView.FocusedColumn = grid.MainView.Columns[0];
					typeof(QUAVORIXImagesGridControl).GetMethod("LoadImageRow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { null, EventArgs.Empty });
				}
				finally { AdminTestHost.Claim = null; }
				Assert.True(form.ActionUpdate(), string.Join(" | ", h.Messages));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zensaro_news_mgm_images WHERE zensaro_news_id = " + id)));
				AdminTestHost.Execute("DELETE FROM zensaro_news_mgm_images WHERE zensaro_news_id = " + id);
			});
			Assert.Empty(host.Messages);
		}

		[Fact]
		public void AnActiveOperatorIsListedInTheActiveOperatorsView()
		{
			AdminTestHost.Connect();
			// Operator 1 logged in at till 1, as the till records it (the view filters by the operator's permission profile).
			AdminTestHost.Execute("INSERT INTO ad_active_operators (operator_id, till_id, login_time) VALUES (1, 1, CURRENT_TIMESTAMP)");
			try
			{
				var host = Session((mainForm, h) =>
				{
					GridView view = Control<DbGrid>(Open<ActiveOperatorsForm>(mainForm), "grdActiveOperators").MainView;
					Assert.Equal(new[] { "1 Administrator|1 Till 1" }, Enumerable.Range(0, view.DataRowCount).Select(i => view.GetRowCellDisplayText(i, "OPERATOR_ID") + "|" + view.GetRowCellDisplayText(i, "TILL_ID")));
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM ad_active_operators WHERE till_id = 1");
			}
		}

		[Fact]
		public void TheActiveOperatorsViewsRefreshAddsNoRow()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM ad_active_operators WHERE till_id = 1"); // a till's login the server recorded
			AdminTestHost.Execute("INSERT INTO ad_active_operators (operator_id, till_id, login_time) VALUES (1, 1, CURRENT_TIMESTAMP)");
			try
			{
				var host = Session((mainForm, h) =>
				{
					var form = Open<ActiveOperatorsForm>(mainForm);
					typeof(ActiveOperatorsForm).GetMethod("tmActiveOperators_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty }); // its five seconds' refresh
					Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ad_active_operators WHERE till_id = 1")));
					Assert.Equal(1, Control<DbGrid>(form, "grdActiveOperators").MainView.DataRowCount);
				});
				Assert.Empty(host.Messages);
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM ad_active_operators WHERE till_id = 1");
			}
		}

		/// <summary>
		/// A till login in the Active Operators View: operator 1 logs in at till 1 through the
		/// front-end server's LoginOperator while the view is open; its next refresh lists the login
		/// with its operator and till, and the refresh after the till's logout no longer does.
		/// </summary>
		[Fact]
		public void ATillLoginInTheActiveOperatorsView()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM ad_active_operators WHERE till_id = 1");
			using (var server = new FrontEndServerFixture())
			{
				Assert.True(QUAVORIX.SharedLogic.ConnectionHelper.CreateFrontEndServerObject(new QUAVORIX.SharedLogic.ConnectionParameters(server.JsonConnection), null, out QUAVORIX.FrontEnd.Server.IFrontEndDbAccess till, out _, out string dbAlias));
				try
				{
					var host = Session((mainForm, h) =>
					{
						var form = Open<ActiveOperatorsForm>(mainForm);
						GridView view = Control<DbGrid>(form, "grdActiveOperators").MainView;
						MethodInfo refresh = typeof(ActiveOperatorsForm).GetMethod("tmActiveOperators_Tick", BindingFlags.Instance | BindingFlags.NonPublic); // its five seconds' refresh
						till.LoginOperator(dbAlias, 1, 1, DateTime.Now);
						refresh.Invoke(form, new object[] { null, EventArgs.Empty });
						Assert.Equal(new[] { "1 Administrator|1 Till 1" }, Enumerable.Range(0, view.DataRowCount).Select(i => view.GetRowCellDisplayText(i, "OPERATOR_ID") + "|" + view.GetRowCellDisplayText(i, "TILL_ID")));
						till.LogoutOperator(dbAlias, 1);
						refresh.Invoke(form, new object[] { null, EventArgs.Empty });
						Assert.Equal(0, view.DataRowCount);
						Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ad_active_operators WHERE till_id = 1")));
					});
					Assert.Empty(host.Messages);
				}
				finally
				{
					AdminTestHost.Execute("DELETE FROM ad_active_operators WHERE till_id = 1");
				}
			}
		}
	}
}
#endif
