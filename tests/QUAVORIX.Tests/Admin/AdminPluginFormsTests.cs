// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Tests.Till;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The articles, shops, tills, report scheduling and plug-in forms with the Admin's plug-ins that
	/// extend them, and the schema's defaults and required values, used as an operator does.
	/// </summary>
	public class AdminPluginFormsTests
	{
		private static readonly string AdminFolder = FindAdminFolder();

		private static string FindAdminFolder()
		{
			var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug", "QUAVORIX.Admin.Runner.exe")))
				dir = dir.Parent;
			return Path.Combine(dir.FullName, "QUAVORIX.Admin.Runner", "bin", "Debug");
		}

		/// <summary>
		/// The work after operator 1 logged in, with the Admin's plug-ins loaded by CreateMainForm (the
		/// named ones must be among them; their libraries are taken from the Plugins folder). The
		/// messages shown and the errors on the UI thread are returned.
		/// </summary>
		internal static List<string> WithPlugins(Action<MainForm> work, params string[] plugins)
		{
			string folder = Path.Combine(AdminFolder, "Plugins") + "/";
			ResolveEventHandler resolve = (s, e) => File.Exists(folder + new AssemblyName(e.Name).Name + ".dll") ? Assembly.LoadFrom(folder + new AssemblyName(e.Name).Name + ".dll") : null;
			AppDomain.CurrentDomain.AssemblyResolve += resolve;
			try
			{
				return AdminTestHost.Run(host =>
				{
					var problems = new List<string>();
					ThreadExceptionEventHandler caught = (s, e) => problems.Add(e.Exception.ToString());
					Application.ThreadException += caught;
					var deactivable = new HashSet<string>(Admin.Admin.DeactivablePluginsList.Keys);
					var mainForm = host.LoggedInMainForm();
					Assert.All(plugins, plugin => Assert.True(Globals.PluginInfos.ContainsKey(Path.GetFileNameWithoutExtension(plugin)), plugin + " not loaded"));
					try
					{
						work(mainForm);
					}
					finally
					{
						// The plug-ins' modules stay out of the tests that follow (the host takes their manager off the
						// Admin's events): the list of plug-ins that a plug-in set switches.
						foreach (string added in Admin.Admin.DeactivablePluginsList.Keys.Except(deactivable).ToList())
							Admin.Admin.DeactivablePluginsList.Remove(added);
					}
					Application.ThreadException -= caught;
					problems.AddRange(host.Messages);
					mainForm.Dispose();
					return problems;
				}, new[] { "1", "1234" });
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= resolve;
			}
		}

		private static void Set(FormBase form, string field, object value)
		{
			form.dbController.GetDbControls().First(c => c.DbFieldName == field).DbValue = value;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).First();
		}

		private static void AddRow(DbGrid grid, params object[] fieldsAndValues)
		{
			var view = (ColumnView)grid.MainView;
			view.AddNewRow();
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				view.SetRowCellValue(view.FocusedRowHandle, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
			Assert.True(view.UpdateCurrentRow());
		}

		[Fact]
		public void ANewArticleReadsItsAssortmentAndShopAvailability()
		{
			// 072 reads CAST(soa.is_valid as Bit), 063 the article's ond_article_shop_availblty.
			var problems = WithPlugins(mainForm =>
			{
				var articles = AdminTestHost.Open<ArticlesForm>(mainForm);
				articles.ActionInsert();
				// 009's tab keeps its designed widths as far as the tabs are wide (it had the 42 pixels of its own unshown form)
				var designed = Find<Control>((Control)Activator.CreateInstance(Type.GetType("Plugin.SelfCheckout.Admin.InjectedArticlesForm, Plugin.SelfCheckout.Admin")), "xtpSCOArticles");
				var page = Find<Control>(articles, "xtpSCOArticles");
				Assert.All(page.Controls.Cast<Control>(), c => Assert.True(c.Width >= Math.Min(designed.Controls[c.Name].Width, page.Parent.Width - c.Left - 6), c.Name + " " + c.Width));
			}, "Plugin.Renranix.Admin.dll", "Plugin.Renranix.SharedClasses.dll", "Plugin.OrderAndDelivery.Admin.dll", "Plugin.OrderAndDelivery.SharedClasses.dll", "Plugin.SelfCheckout.Admin.dll");
			Assert.Empty(problems);
		}

		[Fact]
		public void AClearedArticleSearchesAndANewOneTakesTheDefaultFlags()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM articles WHERE code = 'PF1'");
			int id = 0;
			var problems = WithPlugins(mainForm =>
			{
				var articles = AdminTestHost.Open<ArticlesForm>(mainForm);
				articles.ActionClear();
				articles.ActionSearch();
				articles.ActionInsert();
				Set(articles, "CODE", "PF1");
				Set(articles, "DESCRIPTION", "Plugin forms article");
				Set(articles, "VISIBILITY_CRITERIA_ID", 1);
				Find<DbComboBox>(articles, "cbArticleBehavior").EditValue = ArticlesForm.ArticleBehaviors.Normal;
				Assert.True(articles.ActionUpdate());
				id = articles.dbController.SelectedRecords.GetRecord(0).ID;
				articles.ActionClear();
				Set(articles, "CODE", "PF1");
				articles.ActionSearch();
			}, "Plugin.Renranix.Admin.dll", "Plugin.Renranix.SharedClasses.dll");
			Assert.Empty(problems);
			Assert.Equal("0 0 0", Convert.ToString(AdminTestHost.Scalar("SELECT is_addition || ' ' || is_container || ' ' || is_supplement FROM articles WHERE id = " + id)));
			AdminTestHost.Execute("DELETE FROM articles WHERE id = " + id);
		}

		[Fact]
		public void RenranixTellsARefusedProductSyncAndSendsAProductWithItsModifiedPrice()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("INSERT INTO shop_online_assortment (id, article_id, is_valid, pricelevel_id, shop_id) VALUES (9301, 1, 1, 1, 1)");
			AdminTestHost.Execute("INSERT INTO price_modifications (id, article_id, pricelevel_id, modification_date, new_price) VALUES (9301, 1, 1, CURRENT_DATE - 1, 7.25)");
			string url = "http://127.0.0.1:" + FrontEndServerFixture.FreePort() + "/";
			try
			{
				using (var listener = new HttpListener())
				{
					listener.Prefixes.Add(url);
					listener.Start();
					Task<string> sent = Task.Run(() =>
					{
						string body = null;
						foreach (int status in new[] { 500, 200 }) // the provider refuses the first sync
						{
							HttpListenerContext context = listener.GetContext();
							body = new StreamReader(context.Request.InputStream).ReadToEnd();
							byte[] answer = System.Text.Encoding.UTF8.GetBytes("{}");
							context.Response.StatusCode = status;
							context.Response.OutputStream.Write(answer, 0, answer.Length);
							context.Response.Close();
						}
						return body;
					});
					Assembly shared = Assembly.LoadFrom(Path.Combine(AdminFolder, "Plugins", "Plugin.Renranix.SharedClasses.dll"));
					object parameters = Activator.CreateInstance(shared.GetType("Plugin.Renranix.SharedClasses.DataClasses.STParameters"));
					object provider = Activator.CreateInstance(shared.GetType("Plugin.Renranix.SharedClasses.DataClasses.RenranixSetupProvider"));
					provider.GetType().GetProperty("Code").SetValue(provider, "P");
					provider.GetType().GetProperty("Url").SetValue(provider, url);
					((System.Collections.IList)parameters.GetType().GetProperty("Providers").GetValue(parameters)).Add(provider);
					object sync = Activator.CreateInstance(shared.GetType("Plugin.Renranix.SharedClasses.RenranixSync"), Globals.DbAlias, Globals.Server, null, parameters);
					object consumer = ((System.Collections.IDictionary)sync.GetType().GetField("_webOrderProviders", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sync))["P"];
					consumer.GetType().GetProperty("_token").SetValue(consumer, "token"); // as the provider's login leaves it
					Func<object> error = () =>
					{
						object response = sync.GetType().GetMethod("SyncProducts").Invoke(sync, new object[] { 1 });
						return response.GetType().GetProperty("Error").GetValue(response);
					};
					Assert.NotNull(error());
					Assert.Null(error());
					Assert.Contains("\"prezzo\":7.25", sent.Result); // the modification's price, not the price level's 1.5
				}
			}
			finally
			{
				AdminTestHost.Execute("DELETE FROM shop_online_assortment WHERE id = 9301");
				AdminTestHost.Execute("DELETE FROM price_modifications WHERE id = 9301");
			}
		}

		[Fact]
		public void AWebServiceProfileKeepsItsParametersWhenAKeyRepeats()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM zws_settings_profiles WHERE code = 'PF9'");
			var problems = WithPlugins(mainForm =>
			{
				var profiles = (FormBase)Activator.CreateInstance(Type.GetType("Plugin.ZWebServiceSettingsProfiles.Admin.Forms.ZWebServiceProfilesForm, Plugin.ZWebServiceSettingsProfiles.Admin"));
				profiles.MdiParent = mainForm;
				profiles.Show();
				Application.DoEvents();
				profiles.ActionInsert();
				Set(profiles, "CODE", "PF9");
				Set(profiles, "DESCRIPTION", "Plugin forms profile");
				var view = (ColumnView)Find<GridControl>(profiles, "quavorixGridControlAdditionalParameters").MainView;
				foreach (string[] row in new[] { new[] { "a", "1" }, new[] { "b", "2" }, new[] { "a", "3" } })
				{
					view.AddNewRow();
					view.SetRowCellValue(view.FocusedRowHandle, "Key", row[0]);
					view.SetRowCellValue(view.FocusedRowHandle, "Value", row[1]);
					Assert.True(view.UpdateCurrentRow());
				}
				Assert.True(profiles.ActionUpdate());
			}, "Plugin.ZWebServiceSettingsProfiles.Admin.dll");
			object stored = AdminTestHost.Scalar("SELECT additional_info FROM zws_settings_profiles WHERE code = 'PF9'");
			AdminTestHost.Execute("DELETE FROM zws_settings_profiles WHERE code = 'PF9'");
			Assert.Empty(problems);
			Assert.Equal("{\"a\":\"3\",\"b\":\"2\"}", Convert.ToString(stored));
		}

		[Fact]
		public void ANewShopGetsItsSelfCheckoutStatusesAndAShowsItsTokens()
		{
			int statuses = 0;
			var problems = WithPlugins(mainForm =>
			{
				var shops = AdminTestHost.Open<ShopsForm>(mainForm);
				shops.ActionInsert(); // 009 adds a row for each self-checkout status
				statuses = Find<DbGrid>(shops, "grdShopsStatusConfiguration").MainView.DataRowCount;
				shops.dbController.LoadRecords(new[] { 1 }); // 070's token grid of the shop (sp_tokens.shop_id=@#ID#@)
			}, "Plugin.SelfCheckout.Admin.dll", "Plugin.SelfCheckout.SharedClasses.dll", "Plugin.Satispay.Admin.dll");
			Assert.Empty(problems);
			Assert.True(statuses > 0);
		}

		[Fact]
		public void AShopKeepsTheGatewayAddressesTypedOnItsQsrAutomationsPage()
		{
			var stored = new List<object>();
			var problems = WithPlugins(mainForm =>
			{
				var shops = AdminTestHost.Open<ShopsForm>(mainForm);
				shops.dbController.LoadRecords(new[] { 1 });
				foreach (string[] typed in new[] { new[] { "edQSRAGatewayAddress", "192.168.1.20" }, new[] { "edQSRAGatewayAddress2", "kitchen-gw" } })
				{
					var editor = Find<DbTextEdit>(shops, typed[0]);
					editor.Text = typed[1];
					stored.Add(editor.DbValue); // what the update writes into the shop's varchar column
				}
			}, "Plugin.QSRAutomations.Admin.dll");
			Assert.Empty(problems);
			Assert.Equal(new object[] { "192.168.1.20", "kitchen-gw" }, stored);
		}

		[Fact]
		public void TheTillsFormOpensWithThePaymentsPlugin()
		{
			string lookup = null;
			var problems = WithPlugins(mainForm =>
			{
				var tills = AdminTestHost.Open<TillsForm>(mainForm);
				lookup = string.Join(" ", Find<DbGrid>(tills, "grdPrinterOverrides").DbColumns["PAYMENT_ID"].LookupSql);
				var label = Find<Control>(tills, "lblDescription"); // shown whole in a form narrower than designed
				Assert.True(label.Width >= TextRenderer.MeasureText(label.Text, label.Font).Width, label.Width.ToString());
				Assert.Equal(label.Parent.Parent.DisplayRectangle, label.Parent.Bounds); // the page leaves every row of headers shown
			}, "Plugin.Api.Admin.dll");
			Assert.Empty(problems);
			Assert.Contains("payments.is_valid = 1", lookup); // 049's lookup of valid payments
		}

		[Fact]
		public void ObrolixSettingsStoreTheReconnectionTimer()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM obrolix_settings");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "ObrolixSettingsForm").PerformClick();
				Application.DoEvents();
				var settings = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "ObrolixSettingsForm");
				settings.ActionInsert();
				Find<Control>(settings, "txtServiceUnavailable").Text = "7";
				Assert.True(settings.ActionUpdate());
			}, "Plugin.Obrolix.Admin.dll", "Plugin.Obrolix.SharedClasses.dll", "Plugin.OrderAndDelivery.SharedClasses.dll", "Plugin.ProfitCenters.dll");
			Assert.Empty(problems);
			Assert.Equal(420, Convert.ToInt32(AdminTestHost.Scalar("SELECT restore_connection_period FROM obrolix_settings")));
		}

		[Fact]
		public void ObrolixSettingsStoreFiveMinutesForAnEmptyTimer()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM obrolix_settings");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "ObrolixSettingsForm").PerformClick();
				Application.DoEvents();
				var settings = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "ObrolixSettingsForm");
				settings.ActionInsert();
				Find<Control>(settings, "txtServiceUnavailable").Text = "";
				Assert.True(settings.ActionUpdate());
			}, "Plugin.Obrolix.Admin.dll", "Plugin.Obrolix.SharedClasses.dll", "Plugin.OrderAndDelivery.SharedClasses.dll", "Plugin.ProfitCenters.dll");
			Assert.Empty(problems);
			Assert.Equal(300, Convert.ToInt32(AdminTestHost.Scalar("SELECT restore_connection_period FROM obrolix_settings")));
		}

		[Fact]
		public void MeldaniaInvoiceBoxesFollowTheCardInATransactionsFormOpenedAgain()
		{
			var problems = WithPlugins(mainForm =>
			{
				AdminTestHost.Open<TransactionsForm>(mainForm).Close();
				Application.DoEvents();
				var form = AdminTestHost.Open<TransactionsForm>(mainForm);
				Find<Control>(form, "codeInvoice").Text = "1";
				Find<Control>(form, "cardnumInvoice").Text = "100";
				Assert.Equal("Customer 1", Find<Control>(form, "intestazioneFatturaRiga1").Text);
				Find<Control>(form, "cardnumInvoice").Text = "999";
				Assert.Equal("", Find<Control>(form, "intestazioneFatturaRiga1").Text);
			}, "Plugin.MELDANIA.Admin.dll");
			Assert.Empty(problems);
		}

		[Fact]
		public void AShopPricelevelSchedulingRowIsSaved()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM shop_pricelevel_schedules");
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.dll")); // 068's references, found by the plug-in loader beside the Admin's exe
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.OOXML.dll"));
			int listed = 0;
			var problems = WithPlugins(mainForm =>
			{
				Func<FormBase> open = () =>
				{
					mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "ShopSchedulesForm").PerformClick();
					Application.DoEvents();
					return (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "ShopSchedulesForm");
				};
				var scheduling = open();
				var view = (ColumnView)Find<GridControl>(scheduling, "grdShopsPricelevelScheduling").MainView;
				view.AddNewRow(); // the row is left open, as the operator leaves it when pressing Update
				view.SetRowCellValue(view.FocusedRowHandle, "SHOP_ID", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "PRICELEVEL_ID", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "IS_DEPLOY_ENABLED", (short)1);
				Assert.True(scheduling.ActionUpdate());
				scheduling.Close();
				Application.DoEvents();
				listed = Find<GridControl>(open(), "grdShopsPricelevelScheduling").MainView.DataRowCount;
			}, "Plugin.PricelevelsDeployer.Admin.dll", "Plugin.PricelevelsDeployer.SharedClasses.dll");
			Assert.Empty(problems);
			Assert.Equal(1, listed);
			Assert.Equal("1 1 1", Convert.ToString(AdminTestHost.Scalar("SELECT shop_id || ' ' || pricelevel_id || ' ' || is_deploy_enabled FROM shop_pricelevel_schedules")));
		}

		[Fact]
		public void ADeletedShopPricelevelSchedulingRowIsDeleted()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM shop_pricelevel_schedules");
			AdminTestHost.Execute("INSERT INTO shop_pricelevel_schedules (id, shop_id, pricelevel_id, is_deploy_enabled) VALUES (1, 1, 1, 1)");
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.dll")); // 068's references, as in AShopPricelevelSchedulingRowIsSaved
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.OOXML.dll"));
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "ShopSchedulesForm").PerformClick();
				Application.DoEvents();
				var scheduling = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "ShopSchedulesForm");
				var view = (ColumnView)Find<GridControl>(scheduling, "grdShopsPricelevelScheduling").MainView;
				view.DeleteRow(view.GetRowHandle(0));
				Assert.True(scheduling.ActionUpdate());
			}, "Plugin.PricelevelsDeployer.Admin.dll", "Plugin.PricelevelsDeployer.SharedClasses.dll");
			Assert.Empty(problems);
			Assert.Equal(0L, Convert.ToInt64(AdminTestHost.Scalar("SELECT COUNT(*) FROM shop_pricelevel_schedules")));
		}

		[Fact]
		public void ATimeSlotsStartIsStored()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM ond_time_slots WHERE ond_time_slot_set_id IN (SELECT id FROM ond_time_slot_sets WHERE code = 'PF7')");
			AdminTestHost.Execute("DELETE FROM ond_time_slot_sets WHERE code = 'PF7'");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "TimeSlotsForm").PerformClick();
				Application.DoEvents();
				var slots = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "TimeSlotsForm");
				slots.ActionInsert();
				Set(slots, "CODE", "PF7");
				Set(slots, "DESCRIPTION", "Plugin forms slots");
				var view = Find<DbGrid>(slots, "grdTimeSlots").MainView;
				view.AddNewRow();
				view.SetRowCellValue(view.FocusedRowHandle, "DAY_OF_WEEK", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "VALUE", 10); // the production capacity the form's check reads
				foreach (string[] cell in new[] { new[] { "START_TIME", "720" }, new[] { "END_TIME", "840" } }) // minutes from midnight, typed in
				{
					view.FocusedColumn = view.Columns[cell[0]];
					view.ShowEditor();
					view.ActiveEditor.Text = cell[1];
					Assert.True(view.CloseEditor(), cell[0] + ": " + view.ActiveEditor?.ErrorText);
				}
				Assert.True(view.UpdateCurrentRow());
				Assert.True(slots.ActionUpdate());
			}, "Plugin.OrderAndDelivery.Admin.dll", "Plugin.OrderAndDelivery.SharedClasses.dll");
			Assert.Empty(problems);
			Assert.Equal("720 840", Convert.ToString(AdminTestHost.Scalar("SELECT start_time || ' ' || end_time FROM ond_time_slots WHERE ond_time_slot_set_id IN (SELECT id FROM ond_time_slot_sets WHERE code = 'PF7')")));
		}

		[Fact]
		public void AScheduledActivitysColumnStaysAfterAReload()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM profit_actischeddetails WHERE activityschedule_id IN (SELECT id FROM profit_actischeds WHERE code = 'PF8')");
			AdminTestHost.Execute("DELETE FROM profit_actischeds WHERE code = 'PF8'");
			AdminTestHost.Execute("DELETE FROM profit_activities WHERE id IN (98801, 98802)");
			AdminTestHost.Execute("INSERT INTO profit_activities (id, code, description) VALUES (98801, 'PF8A', 'Breakfast'), (98802, 'PF8B', 'Lunch')");
			var shown = new List<string>();
			var problems = WithPlugins(mainForm =>
			{
				mainForm.Bounds = new System.Drawing.Rectangle(0, 0, 1402, 1000); // about the README's 1400x1000: here the grid's five filled columns round up two pixels past its width, as in the hand run
				mainForm.Show();
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "ActivitySchedulingForm").PerformClick();
				Application.DoEvents();
				var scheduling = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "ActivitySchedulingForm");
				var view = Find<DbGrid>(scheduling, "GrdScheduling").MainView;
				Action<int, int> addSlot = (activity, from) =>
				{
					view.AddNewRow();
					view.SetRowCellValue(view.FocusedRowHandle, "ACTIVITY_ID", activity);
					view.SetRowCellValue(view.FocusedRowHandle, "TIME_FROM", from);
					view.SetRowCellValue(view.FocusedRowHandle, "TIME_TO", from + 60);
					view.SetRowCellValue(view.FocusedRowHandle, "DAY_OF_WEEK", 1);
					view.FocusedColumn = view.Columns["DAY_OF_WEEK"]; // the day is chosen last
					Assert.True(view.UpdateCurrentRow());
					Assert.True(scheduling.ActionUpdate());
					Application.DoEvents();
				};
				Func<string> leftColumn = () => view.CalcHitInfo(view.IndicatorWidth + 5, 5).Column?.FieldName; // the header at the grid's left
				scheduling.ActionInsert();
				Set(scheduling, "CODE", "PF8");
				Set(scheduling, "DESCRIPTION", "Plugin forms schedule");
				addSlot(98801, 600);
				shown.Add(leftColumn());
				addSlot(98802, 700);
				scheduling.ActionSearch(); // the record loaded again
				Application.DoEvents();
				shown.Add(leftColumn());
			}, "Plugin.ProfitCenters.dll");
			Assert.Empty(problems);
			Assert.Equal(new[] { "ACTIVITY_ID", "ACTIVITY_ID" }, shown);
			Assert.Equal("98801 98802", Convert.ToString(AdminTestHost.Scalar("SELECT string_agg(activity_id::text, ' ' ORDER BY time_from) FROM profit_actischeddetails WHERE activityschedule_id IN (SELECT id FROM profit_actischeds WHERE code = 'PF8')")));
		}

		[Fact]
		public void AnEnabledOperatorsPastExpiryAsksItsQuestion()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM operators WHERE code = 97");
			var messages = WithPlugins(mainForm =>
			{
				var operators = AdminTestHost.Open<OperatorsForm>(mainForm);
				operators.ActionInsert(); // enabled, as a new operator is
				Set(operators, "CODE", 97);
				Set(operators, "DESCRIPTION", "Expired operator");
				Set(operators, "PERMISSION_PROFILE_ID", 1);
				Set(operators, "PASSCODE_EXPIRY_DATE", DateTime.Today.AddDays(-1));
				Assert.True(operators.ActionUpdate()); // the driver's OK goes on
			});
			Assert.Contains(messages, m => m.Contains("will force operator to immediately change password"));
			Assert.Equal(1L, Convert.ToInt64(AdminTestHost.Scalar("SELECT COUNT(*) FROM operators WHERE code = 97 AND enabled = 1")));
			AdminTestHost.Execute("DELETE FROM operators WHERE code = 97");
		}

		[Fact]
		public void ThePricelistExportListsItsShops()
		{
			AdminTestHost.Connect();
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.dll")); // 068's references, as in AShopPricelevelSchedulingRowIsSaved
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.OOXML.dll"));
			List<string> shops = null;
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pricelist-export-" + Guid.NewGuid().ToString("N"))).FullName;
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "PricelistExportForm").PerformClick();
				Application.DoEvents();
				var export = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "PricelistExportForm");
				export.ActionSearch(); // the shops listed, shop 1 shown: its price levels with the shops of each
				var tree = Find<DevExpress.XtraTreeList.TreeList>(export, "twPricelevelsShops");
				var standard = tree.Nodes.Single(n => Equals(n.GetValue("Description"), "Standard"));
				shops = standard.Nodes.Select(n => Convert.ToString(n.GetValue("Description"))).ToList();
				// Checked and exported: its next price level is written to a file in the destination folder
				export.GetType().GetProperty("DestinationFolder").SetValue(export, folder);
				standard.Checked = true;
				Find<DevExpress.XtraEditors.SimpleButton>(export, "btnExport").PerformClick();
				Application.DoEvents();
			}, "Plugin.PricelevelsDeployer.Admin.dll", "Plugin.PricelevelsDeployer.SharedClasses.dll");
			int next = Convert.ToInt32(AdminTestHost.Scalar("SELECT COALESCE(MAX(next_pricelevel_id), 0) FROM pricelevels WHERE id = 1"));
			AdminTestHost.Execute("UPDATE pricelevels SET next_pricelevel_id = NULL WHERE id = 1");
			AdminTestHost.Execute("DELETE FROM prices WHERE pricelevel_id = " + next);
			AdminTestHost.Execute("DELETE FROM pricelevels WHERE id = " + next);
			Assert.Empty(problems);
			Assert.Equal(new[] { "Shop 1" }, shops);
			Assert.Single(Directory.GetFiles(folder, "PRICELEVEL_CODE-*.xlsx"));
		}

		/// <summary>
		/// Beside price lists coded 7 and with letters, the Standard list checked and exported gets
		/// the next free code, 8, in its file's name (the letters were read as a number, so no code was found).
		/// </summary>
		[Fact]
		public void ThePricelistExportBesideALetterCodeTakesTheNextFreeCode()
		{
			AdminTestHost.Connect();
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.dll")); // 068's references, as in AShopPricelevelSchedulingRowIsSaved
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.OOXML.dll"));
			AdminTestHost.Execute("INSERT INTO pricelevels (id, code, description) VALUES (98906, 'WEB', 'Plugin forms price list'), (98907, '7', 'Plugin forms price list 7')");
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pricelist-export-" + Guid.NewGuid().ToString("N"))).FullName;
			List<string> problems;
			try
			{
				problems = WithPlugins(mainForm =>
				{
					mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "PricelistExportForm").PerformClick();
					Application.DoEvents();
					var export = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "PricelistExportForm");
					export.ActionSearch();
					export.GetType().GetProperty("DestinationFolder").SetValue(export, folder);
					Find<DevExpress.XtraTreeList.TreeList>(export, "twPricelevelsShops").Nodes.Single(n => Equals(n.GetValue("Description"), "Standard")).Checked = true;
					Find<DevExpress.XtraEditors.SimpleButton>(export, "btnExport").PerformClick();
					Application.DoEvents();
				}, "Plugin.PricelevelsDeployer.Admin.dll", "Plugin.PricelevelsDeployer.SharedClasses.dll");
			}
			finally
			{
				int next = Convert.ToInt32(AdminTestHost.Scalar("SELECT COALESCE(MAX(next_pricelevel_id), 0) FROM pricelevels WHERE id = 1"));
				AdminTestHost.Execute("UPDATE pricelevels SET next_pricelevel_id = NULL WHERE id = 1");
				AdminTestHost.Execute("DELETE FROM prices WHERE pricelevel_id = " + next);
				AdminTestHost.Execute("DELETE FROM pricelevels WHERE id IN (98906, 98907, " + next + ")");
			}
			Assert.Empty(problems);
			Assert.Single(Directory.GetFiles(folder, "PRICELEVEL_CODE-8_*.xlsx"));
		}

		/// <summary>
		/// An exported price list whose first article's new price is typed as text imports: the
		/// price is stored and the annotated _IMPORT copy is written.
		/// </summary>
		[Fact]
		public void APriceTypedAsTextIsImported()
		{
			AdminTestHost.Connect();
			Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.dll")); // 068's references, as in AShopPricelevelSchedulingRowIsSaved
			Assembly npoi = Assembly.LoadFrom(Path.Combine(AdminFolder, "NPOI.OOXML.dll"));
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pricelist-import-" + Guid.NewGuid().ToString("N"))).FullName;
			string file = null;
			int priceId = 0;
			decimal price;
			List<string> problems;
			try
			{
				problems = WithPlugins(mainForm =>
				{
					Func<string, FormBase> open = name =>
					{
						mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == name).PerformClick();
						Application.DoEvents();
						return (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == name);
					};
					var export = open("PricelistExportForm"); // exported as in ThePricelistExportListsItsShops
					export.ActionSearch();
					export.GetType().GetProperty("DestinationFolder").SetValue(export, folder);
					Find<DevExpress.XtraTreeList.TreeList>(export, "twPricelevelsShops").Nodes.Single(n => Equals(n.GetValue("Description"), "Standard")).Checked = true;
					Find<DevExpress.XtraEditors.SimpleButton>(export, "btnExport").PerformClick();
					Application.DoEvents();
					file = Directory.GetFiles(folder, "PRICELEVEL_CODE-*.xlsx").Single();
					dynamic workbook;
					using (var read = File.OpenRead(file))
						workbook = Activator.CreateInstance(npoi.GetType("NPOI.XSSF.UserModel.XSSFWorkbook"), read);
					dynamic row = workbook.GetSheet("Pricelevel Articles").GetRow(1);
					priceId = (int)row.GetCell(0).NumericCellValue;
					row.CreateCell(14).SetCellValue(2.75.ToString()); // the new price typed in
					using (var write = File.Create(file))
						workbook.Write(write);
					var import = open("PricelistImportForm");
					import.GetType().GetField("_filesSelected", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(import, new List<string> { file });
					Find<DevExpress.XtraEditors.SimpleButton>(import, "btnImportFiles").PerformClick();
				}, "Plugin.PricelevelsDeployer.Admin.dll", "Plugin.PricelevelsDeployer.SharedClasses.dll");
				price = Convert.ToDecimal(AdminTestHost.Scalar("SELECT price FROM prices WHERE id = " + priceId));
			}
			finally
			{
				int next = Convert.ToInt32(AdminTestHost.Scalar("SELECT COALESCE(MAX(next_pricelevel_id), 0) FROM pricelevels WHERE id = 1"));
				AdminTestHost.Execute("UPDATE pricelevels SET next_pricelevel_id = NULL WHERE id = 1");
				AdminTestHost.Execute("DELETE FROM shop_pricelevel_schedules WHERE pricelevel_id IN (1, " + next + ")");
				AdminTestHost.Execute("DELETE FROM prices WHERE pricelevel_id = " + next);
				AdminTestHost.Execute("DELETE FROM pricelevels WHERE id = " + next);
			}
			Assert.Empty(problems);
			Assert.Equal(2.75m, price);
			Assert.True(File.Exists(string.Format(@"{0}\{1}{2}", Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_IMPORT", Path.GetExtension(file))));
		}

		[Fact]
		public void AMeasureUnitWithoutDescriptionIsRefused()
		{
			AdminTestHost.Connect();
			bool saved = true;
			var messages = WithPlugins(mainForm =>
			{
				var units = AdminTestHost.Open<MeasureUnitsForm>(mainForm);
				units.ActionInsert();
				Set(units, "CODE", "PF9");
				Set(units, "INPUT_FACTOR", 1);
				Set(units, "MAX_VALUE", 999);
				saved = units.ActionUpdate();
			});
			Assert.False(saved);
			Assert.Contains(messages, m => m.Contains("description")); // DbErrorForm: the column the row needs
			Assert.Equal(0L, Convert.ToInt64(AdminTestHost.Scalar("SELECT COUNT(*) FROM measure_units WHERE code = 'PF9'")));
		}

		/// <summary>
		/// A report scheduling made in its form mails its report, under the scheduling's subject,
		/// when the Admin runs with /GenerateReport, as README says (to an SMTP sink here), its dates
		/// in the System parameters' format.
		/// </summary>
		[Fact]
		public void AScheduledReportIsGeneratedAndMailed()
		{
			var sink = new TcpListener(IPAddress.Loopback, 0);
			sink.Start();
			int port = ((IPEndPoint)sink.LocalEndpoint).Port;
			Task<string> mail = Task.Run(() => ReceiveMail(sink));
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM report_scheduling WHERE code = 0");
			var problems = WithPlugins(mainForm =>
			{
				var scheduling = AdminTestHost.Open<ReportSchedulingForm>(mainForm);
				scheduling.ActionInsert();
				object[] fields = { "CODE", 0, "DESCRIPTION", "Plugin forms scheduling", "OPERATOR_ID", 1, "HOST", Environment.MachineName,
					"SCHEDULE_ACTION", 2, "MAIL_SENDER", "admin@localhost", "SMTP_SERVER", "127.0.0.1", "SMTP_PORT", port };
				for (int i = 0; i < fields.Length; i += 2)
					Set(scheduling, (string)fields[i], fields[i + 1]);
				AddRow(Find<DbGrid>(scheduling, "grdDetails"), "REPORT_NAME", "DailyTurnover", "REPORT_TYPE", "Report.DailyTurnover.DailyTurnoverParametersForm");
				AddRow(Find<DbGrid>(scheduling, "grdRecipients"), "MAIL_RECIPIENT", "boss@localhost");
				Assert.True(scheduling.ActionUpdate());
			});
			Assert.Empty(problems);

			string folder = Path.Combine(Path.GetTempPath(), "quavorix-generate-" + Guid.NewGuid().ToString("N"));
			CoordinatorFixture.CopyFolder(AdminFolder, folder);
			File.WriteAllText(Path.Combine(folder, "dbaliases.config"), "QUAVORIX = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);
			var start = new ProcessStartInfo("mono", "QUAVORIX.Admin.Runner.exe /GenerateReport ReportFullName=Report.DailyTurnover.DailyTurnoverParametersForm User=1 Password=1234") { WorkingDirectory = folder, UseShellExecute = false };
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process admin = Process.Start(start))
				Assert.True(admin.WaitForExit(180000), "the Admin did not end");
			Assert.True(mail.Wait(10000), "no mail");
			Assert.Contains("Subject: Scheduled report: Plugin forms scheduling (DailyTurnover)\n", mail.Result);
			// Its dates in the System parameters' format (dd/MM/yyyy in the seed), not the machine's.
			int at = mail.Result.IndexOf("\n\n", mail.Result.IndexOf("filename=\"Daily turnover report.pdf\"")) + 2;
			string pdf = Path.Combine(folder, "mailed.pdf");
			File.WriteAllBytes(pdf, Convert.FromBase64String(mail.Result.Substring(at, mail.Result.IndexOf("\n--", at) - at)));
			Assert.Contains(DateTime.Today.ToString("dd/MM/yyyy"), ReportPreviewTests.Run("pdftotext", "-layout " + pdf + " -"));
			sink.Stop();
		}

		/// <summary>
		/// One message taken as an SMTP server takes it.
		/// </summary>
		private static string ReceiveMail(TcpListener sink)
		{
			using (TcpClient client = sink.AcceptTcpClient())
			using (var reader = new StreamReader(client.GetStream()))
			using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
			{
				writer.WriteLine("220 sink");
				string line, data = null;
				while ((line = reader.ReadLine()) != null)
				{
					if (data != null)
					{
						if (line == ".")
						{
							writer.WriteLine("250 ok");
							return data;
						}
						data += line + "\n";
					}
					else if (line.StartsWith("DATA"))
					{
						data = "";
						writer.WriteLine("354 go");
					}
					else
						writer.WriteLine(line.StartsWith("EHLO") ? "250 sink" : "250 ok");
				}
				return data;
			}
		}

		[Fact]
		public void TheDeviceDashboardShowsADevicesName()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM device_health_status WHERE id = 98901");
			AdminTestHost.Execute("INSERT INTO device_health_status (id, device_name, device_status, device_type, health_status_description, till_id) VALUES (98901, 'PRINTER PF', 2, 1, 'Paper out', 1)");
			string name = null;
			var problems = WithPlugins(mainForm =>
			{
				var dashboard = AdminTestHost.Open<QUAVORIX.Admin.DeviceDashboard.DeviceDashboardForm>(mainForm);
				dashboard.ActionSearch(); // the devices in error
				var view = (ColumnView)Find<GridControl>(dashboard, "grdDevices").MainView;
				name = view.GetRowCellDisplayText(0, view.Columns["colDeviceName"]);
			});
			AdminTestHost.Execute("DELETE FROM device_health_status WHERE id = 98901");
			Assert.Empty(problems);
			Assert.Equal("PRINTER PF", name);
		}

		[Fact]
		public void AnRTTillUpdateIsStoredWithItsVersionAndSerial()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM rt_tills_upd");
			AdminTestHost.Execute("DELETE FROM closings WHERE id = 98902");
			AdminTestHost.Execute("INSERT INTO closings (id, till_id, shop_id, closing_level, closing_date, fiscal_printer_serial_num) VALUES (98902, 1, 1, 1, now(), 'SN98902')");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "RTUpdateTIllForm").PerformClick();
				Application.DoEvents();
				var update = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "RTUpdateTIllForm"); // till 1, closed on printer SN98902
				Find<DbDateEdit>(update, "dbUpdDate").DbValue = DateTime.Today.AddDays(1);
				Find<Control>(update, "cbUpdNewVersion").Text = "1.2";
				Find<DevExpress.XtraEditors.SimpleButton>(update, "btnApplyPluginSet").PerformClick();
				Assert.True(update.ActionUpdate());
			}, "Plugin.EpsonFP90IIIRT.Admin.dll");
			AdminTestHost.Execute("DELETE FROM closings WHERE id = 98902");
			Assert.Empty(problems);
			Assert.Equal("1 1.2 SN98902", Convert.ToString(AdminTestHost.Scalar("SELECT till_id || ' ' || upd_new_version || ' ' || upd_serial_to_update FROM rt_tills_upd")));
		}

		[Fact]
		public void AVatSavedUnderACommaDecimalCultureIsLinkedToTheRTVatOfItsPercent()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM rt_vats WHERE id = 98905");
			AdminTestHost.Execute("DELETE FROM vats WHERE id = 98905");
			AdminTestHost.Execute("INSERT INTO rt_vats (id, dep, rt_sale_types, vat_description, vat_percent) VALUES (98905, '9', '1', '22.5%', 22.5)");
			AdminTestHost.Execute("INSERT INTO vats (id, code, description, vat_percent, visibility_criteria_id) VALUES (98905, 'PF5', 'Plugin forms VAT', 22.5, 1)");
			var problems = WithPlugins(mainForm =>
			{
				var culture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT"); // 22,5
				try
				{
					var vats = AdminTestHost.Open<VatsForm>(mainForm);
					vats.dbController.LoadRecords(new[] { 98905 }); // not linked to an RT VAT yet
					Find<DbComboBox>(vats, "cbSaleType").DbValue = 1;
					Assert.True(vats.ActionUpdate());
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = culture;
				}
			}, "Plugin.EpsonFP90IIIRT.Admin.dll");
			object linked = AdminTestHost.Scalar("SELECT rt_vat_id FROM vats WHERE id = 98905");
			AdminTestHost.Execute("DELETE FROM vats WHERE id = 98905");
			AdminTestHost.Execute("DELETE FROM rt_vats WHERE id = 98905");
			Assert.Empty(problems);
			Assert.Equal(98905, Convert.ToInt32(linked));
		}

		[Fact]
		public void PromotionsFirstSearchListsASavedPromotion()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM promotions WHERE id = 98903");
			AdminTestHost.Execute("INSERT INTO promotions (id, code, description) VALUES (98903, 'PF3', 'Plugin forms promotion')");
			var listed = new List<int>();
			var problems = WithPlugins(mainForm =>
			{
				var promotions = AdminTestHost.Open<PromotionsForm>(mainForm);
				promotions.ActionSearch(); // the item groups' grid shows no record yet
				listed = ((System.Data.DataTable)AdminTestHost.Control<GridControl>(promotions, "grdSearch").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
			});
			AdminTestHost.Execute("DELETE FROM promotions WHERE id = 98903");
			Assert.Empty(problems);
			Assert.Contains(98903, listed);
		}

		/// <summary>
		/// 050's Dashboard Tills: a till's business channel changed in the grid and saved by the
		/// dashboard, with a retroactive effect: the retroactive form shows the till's shop, and the
		/// dashboard then closes without asking.
		/// </summary>
		[Fact]
		public void TheTillDashboardShowsTheShopAndClosesAfterItsSave()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("DELETE FROM concept_stores WHERE id = 98904");
			AdminTestHost.Execute("INSERT INTO concept_stores (id, code, description) VALUES (98904, 'PF4', 'Plugin forms store')");
			AdminTestHost.Execute("DELETE FROM profit_centers WHERE id = 98904");
			AdminTestHost.Execute("INSERT INTO profit_centers (id, code, description) VALUES (98904, 98904, 'Plugin forms centre')");
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = 98904, default_profit_center_id = 98904, business_channel = 1 WHERE id = 1");
			string shop = null;
			bool closed = false;
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "DashboardTillForm").PerformClick();
				Application.DoEvents();
				var dashboard = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "DashboardTillForm");
				dashboard.ActionSearch();
				var view = (ColumnView)Find<GridControl>(dashboard, "grdDashboard").MainView;
				AdminTestHost.Claim = f =>
				{
					if (f.GetType().Name == "RetroactiveTransactionsForm")
					{
						shop = AdminTestHost.Control<Control>(f, "lblShopCodeDescription").Text;
						f.DialogResult = DialogResult.Cancel;
						return true;
					}
					if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) is string text) || !text.StartsWith("Do") || !text.Contains("till"))
						return false;
					f.DialogResult = DialogResult.Yes; // save the till, with a retroactive effect
					return true;
				};
				try
				{
					view.FocusedRowHandle = view.LocateByValue("ID", 1);
					view.SetRowCellValue(view.FocusedRowHandle, "BUSINESS_CHANNEL", 2);
					Assert.True(view.UpdateCurrentRow());
				}
				finally { AdminTestHost.Claim = null; }
				dashboard.Close();
				Application.DoEvents();
				closed = dashboard.IsDisposed;
			}, "Plugin.Calrafen.TransactionExtension.Admin.dll");
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = NULL, default_profit_center_id = NULL, business_channel = NULL WHERE id = 1");
			AdminTestHost.Execute("DELETE FROM concept_stores WHERE id = 98904");
			AdminTestHost.Execute("DELETE FROM profit_centers WHERE id = 98904");
			Assert.Empty(problems);
			Assert.Equal("1 - Shop 1", shop);
			Assert.True(closed);
		}

		[Fact]
		public void TheTillDashboardCommitsItsChangedRowWhenItCloses()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = 1, default_profit_center_id = 1, business_channel = 1 WHERE id = 1");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "DashboardTillForm").PerformClick();
				Application.DoEvents();
				var dashboard = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "DashboardTillForm");
				dashboard.ActionSearch();
				var view = (ColumnView)Find<GridControl>(dashboard, "grdDashboard").MainView;
				view.FocusedRowHandle = view.LocateByValue("ID", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "BUSINESS_CHANNEL", 3); // the row stays in edit
				AdminTestHost.Claim = f =>
				{
					string text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string;
					if (text == null || !text.StartsWith("Do"))
						return false;
					f.DialogResult = text.StartsWith("Do you want to save till") ? DialogResult.Yes : DialogResult.No; // saved, no retroactive effect
					return true;
				};
				try
				{
					dashboard.Close(); // its X
					Application.DoEvents();
				}
				finally { AdminTestHost.Claim = null; }
			}, "Plugin.Calrafen.TransactionExtension.Admin.dll");
			object channel = AdminTestHost.Scalar("SELECT business_channel FROM tills WHERE id = 1");
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = NULL, default_profit_center_id = NULL, business_channel = NULL WHERE id = 1");
			Assert.Empty(problems);
			Assert.Equal(3, Convert.ToInt32(channel));
		}

		[Fact]
		public void TheTillDashboardAsksNothingForARowCommittedUnchanged()
		{
			AdminTestHost.Connect();
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = 1, default_profit_center_id = 1, business_channel = 1 WHERE id = 1");
			var problems = WithPlugins(mainForm =>
			{
				mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (b.Tag as Type)?.Name == "DashboardTillForm").PerformClick();
				Application.DoEvents();
				var dashboard = (FormBase)mainForm.MdiChildren.First(f => f.GetType().Name == "DashboardTillForm");
				dashboard.ActionSearch();
				var view = (ColumnView)Find<GridControl>(dashboard, "grdDashboard").MainView;
				view.FocusedRowHandle = view.LocateByValue("ID", 1);
				view.SetRowCellValue(view.FocusedRowHandle, "BUSINESS_CHANNEL", 1); // the stored channel again
				Assert.True(view.UpdateCurrentRow());
				dashboard.Close();
				Application.DoEvents();
			}, "Plugin.Calrafen.TransactionExtension.Admin.dll");
			AdminTestHost.Execute("UPDATE tills SET concept_store_id = NULL, default_profit_center_id = NULL, business_channel = NULL WHERE id = 1");
			Assert.Empty(problems); // no question to save the till
		}
	}
}
#endif
