// Compiled once the Admin (002, 118) builds: the test project defines ADMIN_TESTS then.
#if ADMIN_TESTS
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using Xunit;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// The jobs of the Admin's article, price, payment, promotion, shop/till, designer and hall
	/// forms on the seeded central database: each form opened from its ribbon button after
	/// operator 1 logged in, a record added through its own editors and saved by its own update
	/// action, and found in the database (removed again at the end).
	/// </summary>
	public class AdminPurposeTestsA
	{
		private const string Marker = "PurposeA";

		/// <summary>
		/// The texts of the messages the Admin showed (the host's list).
		/// </summary>
		private static List<string> shown;

		/// <summary>
		/// The work on the main window after login; the messages it shows and the exceptions on the
		/// UI thread fail the test. The records of the tables are deleted before and after.
		/// </summary>
		private static void WithAdmin(Action<MainForm> work, params string[] tables)
		{
			var failures = AdminTestHost.Run(host =>
			{
				var problems = new List<string>();
				shown = host.Messages;
				Application.ThreadException += (sender, e) => problems.Add(e.Exception.ToString());
				var mainForm = host.LoggedInMainForm(); // the licence agreement, when none was approved yet, answered and forgotten
				try
				{
					Cleanup(tables);
					work(mainForm);
				}
				finally
				{
					Cleanup(tables);
				}
				problems.AddRange(host.Messages);
				mainForm.Dispose();
				return problems;
			}, new[] { "1", "1234" });
			Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
		}

		/// <summary>
		/// Deletes the records of the tests: a table name stands for its records whose description
		/// starts with the marker; other text is a statement.
		/// </summary>
		private static void Cleanup(string[] tables)
		{
			foreach (string table in tables)
				AdminTestHost.Execute(table.Contains(" ") ? table : "DELETE FROM " + table + " WHERE description LIKE '" + Marker + "%'");
		}

		/// <summary>
		/// The form as its ribbon button opens it.
		/// </summary>
		private static T Open<T>(MainForm mainForm) where T : FormBase
		{
			mainForm.rcMain.Items.OfType<BarButtonItem>().First(b => (Type)b.Tag == typeof(T)).PerformClick();
			Application.DoEvents();
			return mainForm.MdiChildren.OfType<T>().Single();
		}

		/// <summary>
		/// A new record with the editors of the given DbFieldNames set, saved by the form's update
		/// action and read back from the database.
		/// </summary>
		private static DbDataRecord Add(FormBase form, params object[] fieldsAndValues)
		{
			Fill(form, fieldsAndValues);
			return Save(form, fieldsAndValues);
		}

		private static void Fill(FormBase form, params object[] fieldsAndValues)
		{
			form.ActionInsert();
			List<IDbControl> controls = form.dbController.GetDbControls();
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				controls.First(c => c.DbFieldName == (string)fieldsAndValues[i]).DbValue = fieldsAndValues[i + 1];
		}

		private static DbDataRecord Save(FormBase form, params object[] fieldsAndValues)
		{
			Assert.True(form.ActionUpdate(), form.Name + " saved nothing: " + string.Join(" | ", shown));
			DbDataRecord saved = Globals.SelectRecord(form.dbController.DbTableName.ToLower(), form.dbController.SelectedRecords.GetRecord(0).ID);
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				Assert.Equal(Convert.ToString(fieldsAndValues[i + 1]), Convert.ToString(saved[((string)fieldsAndValues[i]).ToLower()]));
			return saved;
		}

		/// <summary>
		/// A row typed into a grid of the form (its new-item row).
		/// </summary>
		private static void AddRow(FormBase form, string grid, params object[] fieldsAndValues)
		{
			var view = (ColumnView)Field<DbGrid>(form, grid).MainView;
			int rows = view.DataRowCount;
			view.AddNewRow();
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				view.SetRowCellValue(view.FocusedRowHandle, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
			Assert.True(view.UpdateCurrentRow());
			Assert.True(rows + 1 == view.DataRowCount, grid + " took no row: " + string.Join(" | ", shown));
		}

		/// <summary>
		/// The form's search list, for the value typed into the editor of the DbFieldName, holds the record.
		/// </summary>
		private static void Listed(FormBase form, string field, object value, int id)
		{
			form.ActionClear();
			form.dbController.GetDbControls().First(c => c.DbFieldName == field).DbValue = value;
			form.ActionSearch();
			var rows = (System.Data.DataTable)((DevExpress.XtraGrid.GridControl)typeof(FormBase).GetField("grdSearch", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).DataSource;
			Assert.True(rows != null, form.Name + " listed nothing: " + string.Join(" | ", shown));
			Assert.Contains(rows.Rows.Cast<System.Data.DataRow>(), r => Convert.ToInt32(r[0]) == id);
		}

		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		private static object Scalar(string sql)
		{
			return Globals.Server.ExecuteScalar(Globals.DbAlias, sql);
		}

		[Fact]
		public void PaymentsCurrenciesCardsVouchersCausalsAndDiscountsAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<PaymentsForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " cash");
				Add(Open<CreditCardsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " card");
				Add(Open<VouchersForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " voucher");
				Add(Open<ArticleCausalsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " causal");
				Add(Open<TransactionCausalsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " causal");
				DiscountsForm discounts = Open<DiscountsForm>(mainForm);
				Fill(discounts, "CODE", "PA1", "DESCRIPTION", Marker + " discount");
				AddRow(discounts, "grdDiscountValues", "THRESHOLD", 0m, "DISCOUNT", 10m);
				int discount = Save(discounts).ID;
				Assert.Equal(10m, Convert.ToDecimal(Scalar("SELECT discount FROM discount_values WHERE discount_id = " + discount)));
				Add(Open<CurrenciesForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " currency");
				Add(Open<PaymentsDigitalForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " digital");
			}, "DELETE FROM discount_values WHERE discount_id IN (SELECT id FROM discounts WHERE description LIKE 'PurposeA%')", "digital_payments", "currencies", "payments", "credit_cards", "vouchers", "article_causals", "transaction_causals", "discounts");
		}

		[Fact]
		public void ArticlesMenusAndGroupsAreAdded()
		{
			WithAdmin(mainForm =>
			{
				GroupCategories categories = Open<GroupCategories>(mainForm);
				Fill(categories, "CODE", "PA1", "DESCRIPTION", Marker + " category");
				AddRow(categories, "grdAssociations", "ITEM_TYPE_ID", Scalar("SELECT MIN(id) FROM ad_item_types"));
				int category = Save(categories).ID;
				Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM grp_categories_item_types WHERE group_category_id = " + category)));
				GroupsForm groups = Open<GroupsForm>(mainForm);
				Listed(groups, "CODE", "PA1", Add(groups, "CODE", "PA1", "DESCRIPTION", Marker + " group", "GROUP_CATEGORY_ID", category).ID);
				ArticlesForm articles = Open<ArticlesForm>(mainForm);
				Fill(articles, "CODE", "PA1", "DESCRIPTION", Marker + " article", "VISIBILITY_CRITERIA_ID", 1);
				Field<DbComboBox>(articles, "cbArticleBehavior").EditValue = ArticlesForm.ArticleBehaviors.Normal;
				Listed(articles, "CODE", "PA1", Save(articles, "CODE", "PA1", "DESCRIPTION", Marker + " article").ID);
				MenusForm menus = Open<MenusForm>(mainForm);
				Listed(menus, "CODE", "PA1", Add(menus, "CODE", "PA1", "DESCRIPTION", Marker + " menu").ID);
			}, "menus", "articles", "groups", "DELETE FROM grp_categories_item_types WHERE group_category_id IN (SELECT id FROM group_categories WHERE description LIKE 'PurposeA%')", "group_categories");
		}

		[Fact]
		public void PricelevelsAndPriceModificationsAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<PricelevelsForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " pricelevel");
				int causal = Add(Open<PriceModificationCausalForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " causal").ID;

				// A price modification typed into the list of the price modifications form (it has no table of its own).
				var modifications = Open<PriceModificationsForm>(mainForm);
				AddRow(modifications, "grdArticlePriceModifications", "MODIFICATION_DATE", DateTime.Today.AddDays(30), "ARTICLE_ID", 1, "PRICELEVEL_ID", 1, "NEW_PRICE", 9.5m, "PRICE_MOD_CAUSAL_ID", causal);
				Assert.True(modifications.ActionUpdate(), "price modifications saved nothing: " + string.Join(" | ", shown));
				Assert.Equal(9.5m, Convert.ToDecimal(Scalar("SELECT new_price FROM price_modifications WHERE article_id = 1 AND price_mod_causal_id = " + causal)));
			}, "pricelevels", "DELETE FROM price_modifications WHERE price_mod_causal_id IN (SELECT id FROM price_modification_causals WHERE description LIKE 'PurposeA%')", "price_modification_causals");
		}

		[Fact]
		public void PromotionsAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<PromotionsForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " promotion");
				Add(Open<PromoItemsComplexFiltersForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " filter");
				Add(Open<PromotionalPicturesForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " pictures");
			}, "promotions", "promo_items_complex_filter", "promo_pictures");
		}

		[Fact]
		public void ShopsTillsTemplatesSkinsAndMacrosAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<SkinsForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " skin");
				Add(Open<MacrosForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " macro");
				Add(Open<TillTemplatesForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " template", "TILL_TYPE", 7);
				int shopType = Add(Open<ShopTypesForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " shop type").ID;
				int shopOwner = Add(Open<ShopOwnersForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " owner").ID;
				ShopsForm shops = Open<ShopsForm>(mainForm);
				Fill(shops, "CODE", "PA1", "DESCRIPTION", Marker + " shop", "LOCATION_ID", 1);
				AddRow(shops, "grdShopTypes", "SHOP_TYPE_ID", shopType);
				AddRow(shops, "grdShopOwners", "SHOP_OWNER_ID", shopOwner);
				int shop = Save(shops, "CODE", "PA1", "DESCRIPTION", Marker + " shop").ID;
				Assert.Equal(shopType, Convert.ToInt32(Scalar("SELECT shop_type_id FROM shops_shop_types WHERE shop_id = " + shop)));
				TillsForm tills = Open<TillsForm>(mainForm);
				// The printout drop-down of the payments' printouts: each value once, under its name.
				var printouts = (DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox)Field<DbGrid>(tills, "grdPrinterOverrides").MainView.Columns["PRINTOUT_TYPE"].ColumnEdit;
				Assert.Equal(new[] { "Keep default", "No printout", "Bill", "Receipt", "Invoice", "SlipRG", "SlipRS", "itcert" }, printouts.Items.Cast<ImageComboBoxItem>().Select(i => i.Description));
				// A new touch screen till is refused without 050's business channel; with it, it takes the first template offered and is saved, changed and saved again.
				Fill(tills, "CODE", "PA1", "DESCRIPTION", Marker + " till", "SHOP_ID", shop, "TILL_TYPE", 7);
				Field<DbComboBox>(tills, "cbTillTemplate").SelectedIndex = 1; // the first template offered, after None
				Assert.False(tills.ActionUpdate(), "a till without its business channel was saved");
				Assert.True(shown.RemoveAll(m => m.Contains("CALRAFEN - field is mandatory")) == 1, string.Join(" | ", shown));
				tills.dbController.GetDbControls().First(c => c.DbFieldName == "BUSINESS_CHANNEL").DbValue = 1;
				Save(tills, "CODE", "PA1", "TILL_TYPE", 7);
				tills.dbController.GetDbControls().First(c => c.DbFieldName == "DESCRIPTION").DbValue = Marker + " till changed";
				Save(tills, "DESCRIPTION", Marker + " till changed");
			}, "tills", "DELETE FROM shops_shop_types WHERE shop_id IN (SELECT id FROM shops WHERE description LIKE 'PurposeA%')",
				"DELETE FROM shops_shop_owners WHERE shop_id IN (SELECT id FROM shops WHERE description LIKE 'PurposeA%')", "shops", "shop_types", "shop_owners", "till_templates", "macros", "skins");
		}

		/// <summary>A new shop's check boxes, 119's among them, are criteria of its Search and are saved by Update.</summary>
		[Fact]
		public void ANewShopIsSearchedAndSavedWithTheAppPluginsCheckBoxes()
		{
			WithAdmin(mainForm =>
			{
				int shopType = Add(Open<ShopTypesForm>(mainForm), "CODE", "PA2", "DESCRIPTION", Marker + " shop type").ID;
				int shopOwner = Add(Open<ShopOwnersForm>(mainForm), "CODE", "PA2", "DESCRIPTION", Marker + " owner").ID;
				ShopsForm shops = Open<ShopsForm>(mainForm);
				shops.ActionInsert();
				shops.ActionSearch();
				Fill(shops, "CODE", "PA2", "DESCRIPTION", Marker + " shop", "LOCATION_ID", 1, "IS_ENABLED_FOR_EXPORT", 1, "IS_VOICE_ORDER_ACTIVE", 1);
				AddRow(shops, "grdShopTypes", "SHOP_TYPE_ID", shopType);
				AddRow(shops, "grdShopOwners", "SHOP_OWNER_ID", shopOwner);
				Save(shops, "CODE", "PA2", "IS_ENABLED_FOR_EXPORT", 1, "IS_VOICE_ORDER_ACTIVE", 1);
			}, "DELETE FROM shops_shop_types WHERE shop_id IN (SELECT id FROM shops WHERE description LIKE 'PurposeA%')",
				"DELETE FROM shops_shop_owners WHERE shop_id IN (SELECT id FROM shops WHERE description LIKE 'PurposeA%')", "shops", "shop_types", "shop_owners");
		}

		/// <summary>The shops' visibility search combo, reset by Clear, keeps the criteria listed.</summary>
		[Fact]
		public void ClearKeepsTheShopsVisibilitySearchCriteriaListed()
		{
			WithAdmin(mainForm =>
			{
				ShopsForm shops = Open<ShopsForm>(mainForm);
				shops.ActionClear();
				Assert.True(Field<DbSearchComboBox>(shops, "cbVisibilityCriteriaSearch").RecordCount > 0);
			});
		}

		/// <summary>A shop in Portugal, whose fiscal plugin is not loaded, is read only; the seed shop found next may be saved again.</summary>
		[Fact]
		public void AShopFoundAfterAPortugalShopWithoutItsFiscalPluginMayBeSaved()
		{
			WithAdmin(mainForm =>
			{
				AdminTestHost.Execute("INSERT INTO regions (id, code, description, country) VALUES (9701, 9701, '" + Marker + " Portugal', 620)");
				AdminTestHost.Execute("INSERT INTO locations (id, code, description, region_id) VALUES (9701, 9701, '" + Marker + " Lisbon', 9701)");
				AdminTestHost.Execute("INSERT INTO shops (id, code, description, location_id, end_of_day_offset) VALUES (9701, 9701, '" + Marker + " Lisbon', 9701, 0)");
				ShopsForm shops = Open<ShopsForm>(mainForm);
				Listed(shops, "CODE", 9701, 9701);
				Assert.True(shown.RemoveAll(m => m.Contains("fiscal certification")) > 0 && !shops.EnableToolbarUpdate);
				Listed(shops, "CODE", 1, 1);
				Assert.True(shops.EnableToolbarUpdate);
			}, "shops", "locations", "regions");
		}

		/// <summary>A shop's end of day cleared in its editor counts as midnight; 29 February picked as its yearly cashflow date leaves the stored day.</summary>
		[Fact]
		public void AClearedEndOfDayIsMidnightAndFebruary29LeavesTheYearlyCashflowDay()
		{
			WithAdmin(mainForm =>
			{
				ShopsForm shops = Open<ShopsForm>(mainForm);
				shops.ActionInsert();
				var endOfDay = Field<DbTimeEdit>(shops, "edEndOfDay");
				endOfDay.EditValue = new DateTime(2000, 1, 1, 6, 0, 0);
				endOfDay.EditValue = null;
				Assert.Equal(0.0, Convert.ToDouble(Field<DbFieldRepository>(shops, "frEndOfDay").DbValue));
				var yearDay = Field<DbFieldRepository>(shops, "frCashFlowYearDay");
				yearDay.DbValue = 59;
				Field<DbDateEdit>(shops, "edtCashFlowYearDay").EditValue = new DateTime(2024, 2, 29);
				Assert.Equal(59, Convert.ToInt32(yearDay.DbValue));
			});
		}

		[Fact]
		public void ConfigureKeyboardOpensTheEditorOfASeedTemplate()
		{
			WithAdmin(mainForm =>
			{
				TillTemplatesForm templates = Open<TillTemplatesForm>(mainForm);
				templates.dbController.GetDbControls().First(c => c.DbFieldName == "CODE").DbValue = 3; // the seed's Touchscreen template
				templates.ActionSearch();
				// A new key drawn on the editor's panel (its designer answered with a text) is saved, and
				// the editor opened again shows it.
				Form first = null;
				int reloaded = -1;
				AdminTestHost.Claim = f =>
				{
					if (f is KeyDesigner2Form)
					{
						AdminTestHost.Control<Control>(f, "meKeyText").Text = Marker + " key";
						f.DialogResult = DialogResult.OK;
					}
					else if (!(f is EnhancedTouchKeyboardForm) || f == first || AdminTestHost.Control<Control>(f, "renderPanel") == null)
						return f is EnhancedTouchKeyboardForm;
					else if (first == null)
					{
						first = f;
						var draw = AdminTestHost.Control<Control>(f, "renderPanel");
						AdminTestHost.Control<BarButtonItem>(f, "biNewButton").PerformClick();
						AdminSecondDisplayPluginTests.Mouse(draw, "OnMouseDown", 400, 300);
						AdminSecondDisplayPluginTests.Mouse(draw, "OnMouseMove", 500, 360);
						f.BeginInvoke(() => { AdminSecondDisplayPluginTests.Mouse(draw, "OnMouseUp", 500, 360); AdminTestHost.Control<BarButtonItem>(f, "biSave").PerformClick(); });
					}
					else
					{
						reloaded = AdminTestHost.Control<Panel>(f, "pnlButtons").Controls.Cast<Control>().Count(c => c.GetType().Name == "PosButton2");
						f.DialogResult = DialogResult.Cancel;
					}
					return true;
				};
				try
				{
					Field<SimpleButton>(templates, "btnKeyboardConfig").PerformClick();
					Assert.Equal(1, Convert.ToInt32(AdminTestHost.Scalar("SELECT COUNT(*) FROM tilltpl_enhanced_keys WHERE till_template_id = 3 AND key_text = '" + Marker + " key'")));
					Field<SimpleButton>(templates, "btnKeyboardConfig").PerformClick();
				}
				finally { AdminTestHost.Claim = null; }
				Assert.Equal(1, reloaded);
			}, "DELETE FROM tilltpl_enhanced_keys WHERE till_template_id = 3");
		}

		[Fact]
		public void DeletedAbcAreaColourIsSavedEmpty()
		{
			WithAdmin(mainForm =>
			{
				var areas = Open<AbcAreasForm>(mainForm);
				Fill(areas, "CODE", "PA3", "DESCRIPTION", Marker + " colour");
				var colour = Field<ColorPickEdit>(areas, "cpeBackground");
				colour.Color = Color.Red;
				colour.PerformClick(colour.Properties.Buttons.Cast<EditorButton>().Last());
				Assert.Equal(DBNull.Value, Save(areas)["background_color"]);
			}, "abc_areas");
		}

		[Fact]
		public void KeyboardAndScreenDesignsAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<KeyPlaceholdersForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " placeholder");
				Add(Open<PopupLayersForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " layer");
				Add(Open<AbcForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " abc", "BUTTONS_GRID_X", 4, "BUTTONS_GRID_Y", 3);
				Add(Open<AbcAreasForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " area");

				// The keyboard designer of a macro (its button in the macros form) loads the macro's keys.
				int macro = Add(Open<MacrosForm>(mainForm), "CODE", "PA2", "DESCRIPTION", Marker + " keys").ID;
				AdminTestHost.Execute("INSERT INTO macro_keys (id, macro_id, key_num, function_num, key_text) VALUES (" +
					Globals.Server.SelectNextval(Globals.DbAlias, "macro_keys") + ", " + macro + ", 3, 1, 'PurposeA key')");
				using (var designer = new KeyboardConfig())
				{
					designer.InitializeConfigurator(macro, KeyboardConfig.KeyboardTypes.Macro, KeyboardConfig.AspectRatios.Format_4_3, KeyboardConfig.PopupTypeEnum.None, false, out _);
					DbDataTable keys = Field<DbDataTable>(designer, "Keys");
					Assert.Equal(1, keys.RecordCount);
					Assert.Equal("PurposeA key", keys.GetRecord(0)["KEY_TEXT"]);
				}
			}, "abc_areas", "abc", "popup_layers", "key_placeholders", "DELETE FROM macro_keys WHERE macro_id IN (SELECT id FROM macros WHERE description LIKE 'PurposeA%')", "macros");
		}

		[Fact]
		public void KeyPlaceholderConversionReachesTheTillsKey()
		{
			// Shop 1's conversions of placeholder 1 (Coffee today, Salad from tomorrow) and till template 1's
			// placeholder key (function 20) on it; the till's snapshot, from the server it starts, holds them.
			string[] cleanup = { "DELETE FROM placeholder_conv_items WHERE placeholder_conv_group_id <> 1", "DELETE FROM placeholder_conv_groups WHERE id <> 1", "DELETE FROM tilltpl_enhanced_keys WHERE function_num = 20" };
			int key = 0;
			try
			{
				WithAdmin(mainForm =>
				{
					var conversions = Open<KeyPlaceholderConversionsForm>(mainForm);
					Fill(conversions, "SHOP_ID", 1);
					AddRow(conversions, "grdKeyPlaceholderConversions", "KEY_PLACEHOLDER_ID", 1, "CONVERSION_DATE", DateTime.Today, "FUNCTION_NUM", 2, "DATA_ID", 2);
					AddRow(conversions, "grdKeyPlaceholderConversions", "KEY_PLACEHOLDER_ID", 1, "CONVERSION_DATE", DateTime.Today.AddDays(1), "FUNCTION_NUM", 2, "DATA_ID", 4);
					var view = (ColumnView)Field<DbGrid>(conversions, "grdKeyPlaceholderConversions").MainView;
					view.AddNewRow(); // a new row takes the last row's date
					Assert.Equal(DateTime.Today.AddDays(1), view.GetFocusedRowCellValue("CONVERSION_DATE"));
					view.CancelUpdateCurrentRow();
					int group = Save(conversions, "SHOP_ID", 1).ID;
					Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM placeholder_conv_items WHERE key_placeholder_id = 1 AND placeholder_conv_group_id = " + group)));
					key = Globals.Server.SelectNextval(Globals.DbAlias, "tilltpl_enhanced_keys");
					AdminTestHost.Execute("INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id, key_text, location_x, location_y, width, height) VALUES (" + key + ", 1, 1, 20, 1, 'PH1', 620, 10, 140, 80)");
				});
				using (var till = new Till.TillFixture())
				{
					Assert.Equal(2L, Convert.ToInt64(till.BL.DB.ExecuteScalar("SELECT COUNT(*) FROM placeholder_conversions WHERE key_placeholder_id = 1 AND data_id IN (2, 4)")));
					var placeholder = till.BL.DB.GetKeyboardEnhancedKeys(1).Single(k => k.ID == key);
					Assert.Equal(new object[] { 2, 2, "Coffee" }, new object[] { placeholder.FunctionNum, placeholder.DataID, placeholder.KeyText });
					till.UI.KeypadAnswers.Enqueue("1");
					till.UI.KeypadAnswers.Enqueue("1234");
					till.BL.OperatorLogin();
					till.BL.ProcessKey(new QUAVORIX.Core.DataClasses.KeyData(placeholder.FunctionNum, placeholder.DataID) { ArticleCode = placeholder.ArticleCode });
					Assert.Equal("Coffee", till.BL.CurrentTransaction.GetTransactionItems<QUAVORIX.FrontEnd.BusinessLogic.TransArticle>(false).Single().Data.Description);
					till.BL.ProcessVoidAllArticles(true);
				}
			}
			finally
			{
				TestDatabases.Execute(new QUAVORIX.DbHelper.GenericDbConnection(QUAVORIX.DbHelper.ProviderType.Postgres, TestDatabases.PostgresConnectionString), cleanup);
			}
		}

		[Fact]
		public void HallsTablesAndCoursesAreAdded()
		{
			WithAdmin(mainForm =>
			{
				Add(Open<TableGroupsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " tables");
				Add(Open<CoursesForm>(mainForm), "COURSE_ORDER", 98761, "CALLER_TEXT", Marker + " course");
				// 050's Calrafen tab wants every hall's concept store, profit centre and business channel.
				int conceptStore = Add(Open<ConceptStoresForm>(mainForm), "CODE", "PA1", "DESCRIPTION", Marker + " concept store").ID;
				int profitCenter = Globals.Server.SelectNextval(Globals.DbAlias, "profit_centers");
				AdminTestHost.Execute("INSERT INTO profit_centers (id, code, description) VALUES (" + profitCenter + ", 98761, '" + Marker + " profit centre')");
				int hall = Add(Open<HallsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " hall", "CONCEPT_STORE_ID", conceptStore, "PROFIT_CENTER_ID", profitCenter, "BUSINESS_CHANNEL", 1).ID;
				var picture = new System.IO.MemoryStream();
				new Bitmap(8, 8).Save(picture, System.Drawing.Imaging.ImageFormat.Png);
				int icon = Add(Open<TableIconsForm>(mainForm), "CODE", 98761, "DESCRIPTION", Marker + " icon", "ICON_TYPE", 1, "BITMAP_FILE", picture.ToArray()).ID;

				// The table plan designer offers the hall and the icon.
				var design = Open<HallDesignForm>(mainForm);
				Assert.Contains(Field<ImageComboBoxEdit>(design, "cbCurrentHall").Properties.Items.Cast<ImageComboBoxItem>(), i => (int)i.Value == hall);
				Assert.Contains(Field<Control>(design, "tabSimpleTables").Controls.Cast<Control>(), c => (c.Tag as DbDataRecord)?.ID == icon);
				shown.RemoveAll(m => m.Contains("suspended transactions")); // the designer's warning on opening
			}, "restaurant_halls", "concept_stores", "profit_centers", "table_groups", "table_icons", "DELETE FROM courses WHERE caller_text LIKE 'PurposeA%'");
		}

		/// <summary>Monday, Friday and March clicked in a new scheduling group are stored and shown again.</summary>
		[Fact]
		public void ASchedulingGroupsDaysAreStored()
		{
			WithAdmin(mainForm =>
			{
				var groups = Open<ReportSchedulingGroupsForm>(mainForm);
				Fill(groups, "CODE", "PA1", "DESCRIPTION", Marker + " group");
				var schedule = Field<DbSchedulingControl>(groups, "dbServiceSchedule");
				foreach (var box in new[] { Tuple.Create("clbDaysOfWeek", 0), Tuple.Create("clbDaysOfWeek", 4), Tuple.Create("clbMonths", 2) })
				{
					// A click on the box: the list's own check box list checks it.
					Field<DbCheckedListBox>(schedule, box.Item1).Controls.OfType<CheckedListBox>().Single().SetItemChecked(box.Item2, true);
					Application.DoEvents();
				}
				int group = Save(groups, "EXP_DAYSOFWEEK", "1,5", "EXP_MONTHS", "3").ID;
				Listed(groups, "CODE", "PA1", group);
				Assert.Equal(new[] { "1", "5" }, schedule.SelectedDaysOfWeek);
				Assert.Equal(new[] { "3" }, schedule.SelectedMonths);
			}, "report_ss_sched_groups");
		}

		/// <summary>
		/// The outline of two table pieces laid side by side from the hall's origin, and of the same
		/// pieces while the right one is dragged below the left: four corners each, none missing.
		/// </summary>
		[Fact]
		public void ATablesOutlineFromTheOriginAndWhileAPieceMovesHasItsFourCorners()
		{
			var left = new ImageRectangle(new Rectangle(0, 0, 40, 40));
			var right = new ImageRectangle(new Rectangle(40, 0, 40, 40));
			var pieces = new List<ImageRectangle> { left, right };
			bool invalid;
			Point[] outline = TablePolygon.GetPolygon(out invalid, null, Rectangle.Empty, null, pieces);
			Assert.False(invalid);
			Assert.Equal(new[] { "0,0", "0,40", "80,0", "80,40" }, outline.Select(p => p.X + "," + p.Y).Distinct().OrderBy(p => p));
			outline = TablePolygon.GetPolygon(out invalid, right, new Rectangle(0, 40, 40, 40), null, pieces);
			Assert.False(invalid);
			Assert.Equal(new[] { "0,0", "0,80", "40,0", "40,80" }, outline.Select(p => p.X + "," + p.Y).Distinct().OrderBy(p => p));
		}

		/// <summary>A simple table icon dragged onto the seed's hall is placed there as a new table and stored.</summary>
		[Fact]
		public void ADraggedTableIsPlaced()
		{
			WithAdmin(mainForm =>
			{
				var design = Open<HallDesignForm>(mainForm);
				shown.RemoveAll(m => m.Contains("suspended transactions")); // the designer's warning on opening
				var hall = Field<Panel>(design, "pnlHallDesign");
				var icon = Field<Control>(design, "tabSimpleTables").Controls.Cast<Control>().First(c => (c.Tag as DbDataRecord)?.ID == 1);
				Cursor.Position = hall.PointToScreen(new Point(300, 200)); // where the designer reads the drop
				foreach (string step in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
				{
					typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hall, new object[] { new DragEventArgs(new DataObject(icon), 1, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
					hall.Refresh();
				}
				Assert.True(design.ActionUpdate(), string.Join(" | ", shown));
				// The new table's icon, centred on the drop and snapped to the grid; shown again on reopening.
				Assert.Equal("1 260 160", Scalar("SELECT e.icon_id || ' ' || e.position_x || ' ' || e.position_y FROM tables_elements e JOIN restaurant_tables t ON t.id = e.table_id WHERE t.hall_id = 1 AND t.id <> 1"));
				design.Close();
				Assert.Equal(2, ((System.Collections.IList)typeof(HallDesignForm).GetField("tables", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Open<HallDesignForm>(mainForm))).Count);
				shown.RemoveAll(m => m.Contains("suspended transactions"));
			}, "DELETE FROM tables_elements WHERE table_id IN (SELECT id FROM restaurant_tables WHERE hall_id = 1 AND id <> 1)",
				"DELETE FROM table_texts WHERE table_id IN (SELECT id FROM restaurant_tables WHERE hall_id = 1 AND id <> 1)", "DELETE FROM restaurant_tables WHERE hall_id = 1 AND id <> 1");
		}

		/// <summary>A picture loaded by the images form's Load image keeps its file's name as its Description.</summary>
		[Fact]
		public void ALoadedPictureKeepsItsFileNameAsDescription()
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Marker + "Picture", Marker + " terrace.png");
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
			new Bitmap(8, 8).Save(file, System.Drawing.Imaging.ImageFormat.Png);
			WithAdmin(mainForm =>
			{
				var bitmaps = Open<BitmapsForm>(mainForm);
				Fill(bitmaps, "CODE", "PA1");
				var dialog = Field<OpenFileDialog>(bitmaps, "openFileDialog");
				// Opened on a folder with no pictures: Mono's dialog makes no thumbnail, whose Invoke after the dialog closed ends the process.
				dialog.InitialDirectory = System.IO.Directory.CreateDirectory(file + " folder").FullName;
				// Mono's dialog (its own window) is answered, as soon as it shows and before the driver's tick, with the file's path typed and its Open button.
				var window = (Form)typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				window.VisibleChanged += (sender, e) => { if (window.Visible) { ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = file; AdminTestHost.AllControls(window).OfType<Button>().First(b => b.Text == "Open").PerformClick(); } };
				AdminTestHost.Claim = f => f == window;
				try { Field<SimpleButton>(bitmaps, "btnLoadBitmap").PerformClick(); }
				finally { AdminTestHost.Claim = null; }
				Save(bitmaps, "CODE", "PA1", "DESCRIPTION", Marker + " terrace");
			}, "bitmaps");
		}

		/// <summary>A bitmap the chooser's list is moved to (as the arrow keys do, without a click) and confirmed with OK is the one chosen.</summary>
		[Fact]
		public void TheBitmapMovedToAndConfirmedIsChosen()
		{
			WithAdmin(mainForm =>
			{
				var png = new System.IO.MemoryStream();
				new Bitmap(8, 8).Save(png, System.Drawing.Imaging.ImageFormat.Png);
				int id = Convert.ToInt32(Scalar("SELECT get_unique_key('BITMAPS') FROM dual"));
				AdminTestHost.Execute("INSERT INTO bitmaps (id, code, description, bitmap_file, layer_image, button_image, transparent) VALUES (" + id + ", 'PA1', '" + Marker + " floor', decode('" + BitConverter.ToString(png.ToArray()).Replace("-", "") + "', 'hex'), 1, 0, 0)");
				using (var chooser = new ChooseBitmapForm())
				{
					var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(chooser, "vwImages");
					chooser.Shown += (sender, e) => chooser.BeginInvoke(() =>
					{
						view.FocusedRowHandle = Enumerable.Range(0, view.DataRowCount).Single(h => Equals(((DbDataRecord)view.GetDataRow(h)[0])["ID"], id));
						Field<SimpleButton>(chooser, "btnOK").PerformClick();
                    });
					AdminTestHost.Claim = f => f == chooser;
					try { Assert.Equal(DialogResult.OK, chooser.GetBitmap(new Point(10, 10), DBNull.Value, true, false, true, 0)); }
					finally { AdminTestHost.Claim = null; }
					Assert.Equal(id, chooser.SelectedImageID);
				}
			}, "bitmaps");
		}

		[Fact]
		public void SupplementsGridLoadsTheSeedSupplement()
		{
			WithAdmin(mainForm =>
			{
				// Its computed columns name the menu's (m1) and the supplement article's (a2) tables.
				SupplementsForm supplements = Open<SupplementsForm>(mainForm);
				Field<SimpleButton>(supplements, "btnLoadGrid").PerformClick();
				var view = Field<DbGrid>(supplements, "grdSupplements").MainView;
				Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM supplements")), view.DataRowCount);
				// Menu 1's Sandwich takes extra cheese, a valid supplement article.
				Assert.Equal("1 3 6 0", string.Join(" ", new[] { "MENU_ID", "ARTICLE_ID", "SUPPLEMENT_ID", "IS_INVALID_SUPPLEMENT" }.Select(c => Convert.ToInt32(view.GetRowCellValue(0, c)))));
			});
		}

		/// <summary>The supplements wizard's delete mode, with a supplement article chosen and its price left at 0, deletes only that supplement's rows.</summary>
		[Fact]
		public void TheSupplementsWizardDeletesOnlyTheChosenSupplement()
		{
			WithAdmin(mainForm =>
			{
				// Water on menu 1 takes extra cheese (6) and, written directly, coffee (2).
				int id = Convert.ToInt32(Scalar("SELECT COALESCE(MAX(id), 0) FROM supplements"));
				AdminTestHost.Execute("INSERT INTO supplements (id, menu_id, article_id, pricelevel_id, supplement_id, price) VALUES (" + (id + 1) + ", 1, 1, 1, 6, 0.5), (" + (id + 2) + ", 1, 1, 1, 2, 0.5)");
				SupplementsForm supplements = Open<SupplementsForm>(mainForm);
				bool started = false;
				AdminTestHost.Claim = f =>
				{
					if (!(f is SupplementsWizardDefinitionsForm wizard))
						return false;
					if (!started)
					{
						started = true;
						foreach (var list in new[] { "ckListMenu", "ckListArticles" })
						{
							var clb = Field<DbBoundCheckedListBox>(wizard, list).CLB;
							clb.SetItemChecked(clb.Items.Cast<CheckedListBoxItem>().ToList().FindIndex(i => ((DbCheckedListBox.ListboxItem)i.Value).ID == 1), true);
						}
						Field<DbSearchComboBox>(wizard, "cmbArticleSupplement").DbValue = 6;
						Field<CheckEdit>(wizard, "chkDeleteRecords").Checked = true;
						wizard.BeginInvoke(new Action(() => Field<SimpleButton>(wizard, "btnSave").PerformClick())); // in the wizard's own loop, as a click
					}
					return true;
				};
				try
				{
					Field<SimpleButton>(supplements, "btnWizard").PerformClick();
				}
				finally { AdminTestHost.Claim = null; }
				Assert.True(shown.RemoveAll(m => m.Contains("There are 1 records to be deleted")) == 1, string.Join(" | ", shown));
				Assert.Equal("2", Convert.ToString(Scalar("SELECT string_agg(CAST(supplement_id AS varchar), ',') FROM supplements WHERE article_id = 1")));
			}, "DELETE FROM supplements WHERE article_id = 1");
		}

		[Fact]
		public void ANewCustomAttributeCategoryIsEnteredAndTheDietaryOnesStayLocked()
		{
			WithAdmin(mainForm =>
			{
				CustomAttributesForm attributes = Open<CustomAttributesForm>(mainForm);
				Fill(attributes, "CODE", "PA1", "DESCRIPTION", Marker + " category");
				Assert.True(Field<DbTextEdit>(attributes, "edCode").Enabled);
				AddRow(attributes, "grdCustomAttributes", "ATTRIBUTE_NAME", "Red");
				int category = Save(attributes, "CODE", "PA1").ID;
				Assert.Equal("Red", Scalar("SELECT attribute_name FROM custom_attributes WHERE category_id = " + category));
				Listed(attributes, "CODE", "PA1", category);
				Assert.True(Field<DbTextEdit>(attributes, "edCode").Enabled);
				// Allergens, a dietary category of the system parameters.
				Listed(attributes, "CODE", "1", Convert.ToInt32(Scalar("SELECT dietary_allergens_id FROM system_parameters")));
				Assert.False(Field<DbTextEdit>(attributes, "edCode").Enabled);
			}, "DELETE FROM custom_attributes WHERE category_id IN (SELECT id FROM custom_attr_categories WHERE description LIKE 'PurposeA%')", "custom_attr_categories");
		}

		[Fact]
		public void ADietaryAttributesPictureIsSavedAndReadBackAsBytes()
		{
			WithAdmin(mainForm =>
			{
				DietaryInfoForm dietary = Open<DietaryInfoForm>(mainForm);
				int allergens = Convert.ToInt32(Scalar("SELECT dietary_allergens_id FROM system_parameters"));
				Listed(dietary, "CODE", "1", allergens);
				AddRow(dietary, "grdDietary", "ATTRIBUTE_NAME", Marker + " gluten");
				Assert.True(dietary.ActionUpdate(), string.Join(" | ", shown));
				// The attribute's small picture, given in its cell's picture editor (as the editor's Load or Paste gives it).
				var view = (ColumnView)Field<DbGrid>(dietary, "grdDietary").MainView;
				Func<int> attribute = () => Enumerable.Range(0, view.DataRowCount).Single(h => Equals(view.GetRowCellValue(h, "ATTRIBUTE_NAME"), Marker + " gluten"));
				GiveSmallPicture(view, attribute());
				Assert.True(dietary.ActionUpdate(), string.Join(" | ", shown));
				var saved = (byte[])Scalar("SELECT i.bitmap_file FROM custom_attr_images i JOIN custom_attributes a ON a.id = i.custom_attribute_id WHERE a.attribute_name = '" + Marker + " gluten'");
				// Shown again from the database.
				Listed(dietary, "CODE", "1", allergens);
				var read = (byte[])view.GetRowCellValue(attribute(), "SMALLIMAGE");
				Assert.Equal(saved, read);
				using (Image picture = Image.FromStream(new System.IO.MemoryStream(read)))
					Assert.Equal(new Size(16, 8), picture.Size);
			}, "DELETE FROM custom_attr_images WHERE custom_attribute_id IN (SELECT id FROM custom_attributes WHERE attribute_name LIKE 'PurposeA%')", "DELETE FROM custom_attributes WHERE attribute_name LIKE 'PurposeA%'");
		}

		/// <summary>
		/// Gives the attribute row a 16x8 small picture in its cell's picture editor (as the editor's Load or Paste gives it).
		/// </summary>
		private static void GiveSmallPicture(ColumnView view, int row)
		{
			view.FocusedRowHandle = row;
			view.FocusedColumn = view.Columns["SMALLIMAGE"];
			view.ShowEditor();
			((PictureEdit)view.ActiveEditor).Image = new Bitmap(16, 8);
			Assert.True(view.UpdateCurrentRow());
		}

		[Fact]
		public void ANewDietaryAttributesPictureIsSavedUnderItsNewId()
		{
			WithAdmin(mainForm =>
			{
				DietaryInfoForm dietary = Open<DietaryInfoForm>(mainForm);
				int properties = Convert.ToInt32(Scalar("SELECT dietary_properties_id FROM system_parameters"));
				Listed(dietary, "CODE", "2", properties);
				AddRow(dietary, "grdDietary", "ATTRIBUTE_NAME", Marker + " vegan");
				// The new attribute's small picture, given before the attribute was ever saved.
				var view = (ColumnView)Field<DbGrid>(dietary, "grdDietary").MainView;
				Func<int> attribute = () => Enumerable.Range(0, view.DataRowCount).Single(h => Equals(view.GetRowCellValue(h, "ATTRIBUTE_NAME"), Marker + " vegan"));
				GiveSmallPicture(view, attribute());
				Assert.True(dietary.ActionUpdate(), string.Join(" | ", shown));
				Assert.True(dietary.DiscardModifiedFormData(), string.Join(" | ", shown)); // closing asks nothing
				var saved = (byte[])Scalar("SELECT i.bitmap_file FROM custom_attr_images i JOIN custom_attributes a ON a.id = i.custom_attribute_id WHERE a.attribute_name = '" + Marker + " vegan'");
				Assert.NotNull(saved);
				// Shown again from the database.
				Listed(dietary, "CODE", "2", properties);
				Assert.Equal(saved, (byte[])view.GetRowCellValue(attribute(), "SMALLIMAGE"));
			}, "DELETE FROM custom_attr_images WHERE custom_attribute_id IN (SELECT id FROM custom_attributes WHERE attribute_name LIKE 'PurposeA%') OR custom_attribute_id < 0", "DELETE FROM custom_attributes WHERE attribute_name LIKE 'PurposeA%'");
		}

		/// <summary>
		/// Articles > Other parameters: a right click on an article's second popup layer, Move Up in its
		/// menu, then Update: that layer is stored first.
		/// </summary>
		[Fact]
		public void ThePopupLayersMoveUpIsStored()
		{
			WithAdmin(mainForm =>
			{
				int article = Globals.Server.SelectNextval(Globals.DbAlias, "articles");
				AdminTestHost.Execute("INSERT INTO articles (id, code, description, measure_unit_id, visibility_criteria_id, article_type, is_valid) VALUES (" + article + ", 'PA7020', '" + Marker + " popup', 1, 1, 1, 1)");
				var layers = new int[2];
				for (int i = 0; i < 2; i++)
				{
					layers[i] = Globals.Server.SelectNextval(Globals.DbAlias, "popup_layers");
					AdminTestHost.Execute("INSERT INTO popup_layers (id, code, description) VALUES (" + layers[i] + ", " + (98770 + i) + ", '" + Marker + " layer')");
					AdminTestHost.Execute("INSERT INTO article_popup_layers (id, article_id, order_num, popup_layer_id) VALUES (" + Globals.Server.SelectNextval(Globals.DbAlias, "article_popup_layers") + ", " + article + ", " + (i + 1) + ", " + layers[i] + ")");
				}
				ArticlesForm articles = Open<ArticlesForm>(mainForm);
				Listed(articles, "CODE", "PA7020", article);
				var page = Field<DevExpress.XtraTab.XtraTabPage>(articles, "tabOtherParameters");
				((DevExpress.XtraTab.XtraTabControl)page.Parent).SelectedTabPage = page;
				Application.DoEvents();

				// Mono's menu tracks in a loop of its own, which runs no timers here: a call posted to the form
				// chooses Move Up there, as the mouse does.
				var rows = AdminTestHost.AllControls(Field<DbGrid>(articles, "grdPopuplayers")).OfType<DataGridView>().Single();
				Rectangle cell = rows.GetCellDisplayRectangle(rows.ColumnCount - 1, 1, false);
				var chosen = new List<string>();
				using (new System.Threading.Timer(state => articles.BeginInvoke(() =>
				{
					object tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(articles);
					if (tracker == null || chosen.Count > 0)
						return;
					var menu = (Menu)tracker.GetType().GetField("TopMenu").GetValue(tracker);
					MenuItem moveUp = menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Move Up");
					chosen.Add(moveUp.Text + (moveUp.Enabled ? "" : " (disabled)"));
					tracker.GetType().GetMethod("ExecFocusedItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, new object[] { menu, moveUp });
                }), null, 200, 200))
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 3, cell.Y + 3, 0) });
				Assert.Equal(new[] { "Move Up" }, chosen);
				Assert.True(articles.ActionUpdate(), "articles saved nothing: " + string.Join(" | ", shown));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT order_num FROM article_popup_layers WHERE popup_layer_id = " + layers[1])));
				Assert.Equal(2, Convert.ToInt32(Scalar("SELECT order_num FROM article_popup_layers WHERE popup_layer_id = " + layers[0])));
			}, "DELETE FROM article_popup_layers WHERE article_id IN (SELECT id FROM articles WHERE code = 'PA7020')", "DELETE FROM articles WHERE code = 'PA7020'", "popup_layers");
		}

		/// <summary>
		/// Articles > Import/Export: an article exported to a file, its price changed there and the file
		/// imported again, has the new price; its code stays once.
		/// </summary>
		[Fact]
		public void AnExportedArticleImportedWithAChangedPriceIsUpdated()
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "quavorix-import-" + Guid.NewGuid().ToString("N") + ".xlsx");
			WithAdmin(mainForm =>
			{
				var configuration = Open<ImportExportArticlesForm>(mainForm);
				Fill(configuration, "CODE", "PA1", "DESCRIPTION", Marker + " import", "HAS_HEADER", 1);
				AddRow(configuration, "grdMapping", "SRC_COLUMN", 1, "DEST_TABLE_NAME", "articles", "DEST_FIELD_NAME", "code");
				AddRow(configuration, "grdMapping", "SRC_COLUMN", 2, "DEST_TABLE_NAME", "articles", "DEST_FIELD_NAME", "description");
				AddRow(configuration, "grdMapping", "SRC_COLUMN", 3, "DEST_TABLE_NAME", "prices", "DEST_FIELD_NAME", "pricelevel_id", "REFERENCE_TABLE", "pricelevels", "REFERENCE_FIELD", "code");
				AddRow(configuration, "grdMapping", "SRC_COLUMN", 4, "DEST_TABLE_NAME", "prices", "DEST_FIELD_NAME", "price");
				int map = Save(configuration).ID;
				int article = Globals.Server.SelectNextval(Globals.DbAlias, "articles");
				AdminTestHost.Execute("INSERT INTO articles (id, code, description, measure_unit_id, visibility_criteria_id, article_type, is_valid) VALUES (" + article + ", 'PA7010', '" + Marker + " import', 1, 1, 1, 1)");
				AdminTestHost.Execute("INSERT INTO prices (id, article_id, pricelevel_id, price) VALUES (" + Globals.Server.SelectNextval(Globals.DbAlias, "prices") + ", " + article + ", 1, 2.5)");
				int priceless = Globals.Server.SelectNextval(Globals.DbAlias, "articles"); // listed by the same search, with no price
				AdminTestHost.Execute("INSERT INTO articles (id, code, description, measure_unit_id, visibility_criteria_id, article_type, is_valid) VALUES (" + priceless + ", 'PA70100', '" + Marker + " import', 1, 1, 1, 1)");
				ArticlesForm articles = Open<ArticlesForm>(mainForm);
				Listed(articles, "CODE", "PA7010", article); // the search is what the dialog exports

				// The dialog, once its worker is done: Export, then the file's price changed and Import, then closed.
				var lines = new List<string>();
				DateTime end = DateTime.Now.AddMinutes(1);
				AdminTestHost.Claim = f =>
				{
					if (!(f is ImportExportArticlesLaunchForm dialog) || Field<System.ComponentModel.BackgroundWorker>(dialog, "backgroundWorker1").IsBusy && DateTime.Now < end)
						return f is ImportExportArticlesLaunchForm;
					string[] shownLines = dialog.tvFilesStatus.Items.Cast<object>().Select(Convert.ToString).ToArray();
					if (lines.Count == 0)
					{
						Field<DbComboBox>(dialog, "cbImpExpConfiguration").DbValue = map;
						Field<DbTextEdit>(dialog, "edExportFile").Text = file;
						Field<SimpleButton>(dialog, "btnDoExport").PerformClick();
					}
					else if (lines.Count == 1 && shownLines.Length > 1 && DateTime.Now < end)
					{
						using (var workbook = new ClosedXML.Excel.XLWorkbook(file))
						{
							workbook.Worksheets.First().Cell(2, 4).Value = "3.75";
							workbook.Save();
						}
						Field<DbTextEdit>(dialog, "edImportFile").Text = file;
						Field<SimpleButton>(dialog, "btnDoImport").PerformClick();
					}
					else if (shownLines.Length > 1 || DateTime.Now > end)
						dialog.DialogResult = DialogResult.OK;
					else
						return true;
					lines.Add(string.Join(" | ", shownLines));
					return true;
				};
				try { Field<SimpleButton>(articles, "btnImportExport").PerformClick(); }
				finally { AdminTestHost.Claim = null; }
				Assert.True(lines.Count == 3 && lines[1].Contains("2 articles exported") && lines[2].Contains("2 of 2 rows imported"), string.Join(Environment.NewLine, lines));
				Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM articles WHERE code = 'PA7010'")));
				Assert.Equal(3.75m, Convert.ToDecimal(Scalar("SELECT price FROM prices WHERE article_id = " + article)));
				Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM prices WHERE article_id = " + priceless)));
			}, "DELETE FROM prices WHERE article_id IN (SELECT id FROM articles WHERE code IN ('PA7010', 'PA70100'))", "DELETE FROM articles WHERE code IN ('PA7010', 'PA70100')",
				"DELETE FROM articles_impexp_map_fields WHERE articles_mapping_id IN (SELECT id FROM articles_impexp_map WHERE description LIKE 'PurposeA%')", "articles_impexp_map");
			System.IO.File.Delete(file);
		}

		/// <summary>
		/// Sale items > Manual Taxes (offered for US taxes): a saved tax's description changed in its
		/// languages dialog is saved, in the tax and in its language row.
		/// </summary>
		[Fact]
		public void ASavedManualTaxTranslatedIsSaved()
		{
			AdminTestHost.Connect();
			object country = AdminTestHost.Scalar("SELECT country FROM system_parameters");
			AdminTestHost.Execute("UPDATE system_parameters SET country = 840");
			QUAVORIX.Admin.Admin.SystemParameters = null; // read again at the login
			try
			{
				WithAdmin(mainForm =>
				{
					var taxes = Open<ManualTaxesForm>(mainForm);
					int id = Add(taxes, "CODE", 9301, "DESCRIPTION", Marker + " city tax").ID;
					AdminTestHost.Claim = f =>
					{
						if (!(f is DbMultiLanguageMemoForm))
							return false;
						f.Controls.OfType<TextEdit>().First().Text = Marker + " town tax";
						f.DialogResult = DialogResult.OK;
						return true;
					};
					try { Field<DbMultiLanguageEdit>(taxes, "dbMultiLanguageEdit1").PerformClick(Field<DbMultiLanguageEdit>(taxes, "dbMultiLanguageEdit1").Properties.Buttons[0]); }
					finally { AdminTestHost.Claim = null; }
					Assert.True(taxes.ActionUpdate(), "manual taxes saved nothing: " + string.Join(" | ", shown));
					Assert.Equal(Marker + " town tax", Scalar("SELECT description FROM manual_taxes WHERE id = " + id));
					Assert.Equal(Marker + " town tax", Scalar("SELECT description FROM lan_manual_taxes WHERE parent_id = " + id));
				}, "DELETE FROM lan_manual_taxes WHERE parent_id IN (SELECT id FROM manual_taxes WHERE description LIKE '" + Marker + "%')", "manual_taxes");
			}
			finally
			{
				AdminTestHost.Execute("UPDATE system_parameters SET country = " + country);
				QUAVORIX.Admin.Admin.SystemParameters = null;
			}
		}

		/// <summary>
		/// System > Production centers: the button of a production center's printer opens the
		/// Shared printers form on that printer.
		/// </summary>
		[Fact]
		public void TheButtonOfAProductionCentersPrinterOpensIt()
		{
			WithAdmin(mainForm =>
			{
				int printer = Globals.Server.SelectNextval(Globals.DbAlias, "shared_printers");
				AdminTestHost.Execute("INSERT INTO shared_printers (id, code, description) VALUES (" + printer + ", 9401, '" + Marker + " printer')");
				var centers = Open<ProductionCentersForm>(mainForm);
				Add(centers, "CODE", 9401, "DESCRIPTION", Marker + " kitchen", "PRINTER1_ID", printer);
				var code = Field<DbTextEdit>(Field<DbSearchComboBox>(centers, "cbPrinter1"), "edit");
				code.PerformClick(code.Properties.Buttons.Cast<EditorButton>().Single(b => b.Kind == ButtonPredefines.Glyph));
				Application.DoEvents();
				Assert.Equal(printer, mainForm.MdiChildren.OfType<SharedPrintersForm>().Single().dbController.SelectedRecords.GetRecord(0).ID);
			}, "production_centers", "shared_printers");
		}

		/// <summary>
		/// Sale items > UOM sizes: the error mark of a refused factor belongs to its row: that row
		/// corrected and left, the row then focused shows no mark, and the sizes are saved.
		/// </summary>
		[Fact]
		public void ARefusedUomFactorsMarkGoesWithItsRow()
		{
			WithAdmin(mainForm =>
			{
				var uoms = Open<UOMsForm>(mainForm);
				Fill(uoms, "CODE", "PA1", "DESCRIPTION", Marker + " sizes");
				AddRow(uoms, "grdUOMUnits", "DESCRIPTION", "piece", "FACTOR", 1m);
				AddRow(uoms, "grdUOMUnits", "DESCRIPTION", "box", "FACTOR", 0m);
				Assert.False(uoms.ActionUpdate());
				Assert.Contains("The UOM factor value must be more than zero", string.Join(" | ", shown));
				shown.Clear();
				var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(uoms, "vwUOMUnits");
				view.SetRowCellValue(1, "FACTOR", 12m);
				view.FocusedRowHandle = 0;
				Assert.Equal("", view.GetColumnError(view.Columns.ColumnByFieldName("FACTOR")));
				Save(uoms);
			}, "DELETE FROM uom_units WHERE uom_group_id IN (SELECT id FROM uom_groups WHERE description LIKE '" + Marker + "%')", "uom_groups");
		}
	}
}
#endif
