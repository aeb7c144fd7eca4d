/*
 * Runs the shop form's save checks and keeps its combo boxes, VAT controls and cash-flow section
 * in step with the selected shops. The save hooks query the database for open closings, drawer
 * warnings and VAT usage, ask before local database encryption changes, and then leave the final
 * answer to cash-flow validation. When records are assigned, or the location, shop-type or
 * shop-owner inputs change, ResetCombos and UpdateVatFilters rebuild named SQL macros from
 * visibility analysis and then refill the combos and grid columns that read them, so each macro
 * must be set before its refill. The country, found through the location's region, decides which
 * prepayment, VAT-exemption and cash-flow controls are enabled or visible.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Admin.StandardForms.Extensions;

namespace QUAVORIX.Admin
{
		public partial class ShopsForm : FormBase
		{
				private void dbController_ClearExtraControls()
				{
						// Clearing sets the key editor to DBNull so that no placeholder password
						// from a previous record is left showing.
						frEndOfDay.DbValue = 0;
						edDBEncryptionKey.DbValue = DBNull.Value;

						vwTolerances.Columns["WARNING_TOLERANCE"].AppearanceHeader.ForeColor = System.Drawing.Color.DarkOrange;
						vwTolerances.Columns["ERROR_TOLERANCE"].AppearanceHeader.ForeColor = System.Drawing.Color.Red;
				}

				/// <summary>
				/// Save hook for edits: returning false cancels the save. The selected records are
				/// checked in order, and the first failed check returns at once without looking at
				/// the remaining records.
				/// </summary>
				bool dbController_BeforeUpdate()
				{
						for (var i = 0; i < dbController.SelectedRecords.RecordCount; i++)
						{
								var record = dbController.SelectedRecords.GetRecord(i);

								if (record.GetField("PRIMARY_CLOSING_TYPE").Modified)
								{
										// A level-1 closing whose closing_date is still NULL on
										// any till of this shop blocks changing the primary type.
										if (Globals.Server.HasDataDefined(Globals.DbAlias, $"SELECT * FROM closings WHERE closing_level=1 AND closing_date IS NULL AND till_id IN (SELECT id FROM tills WHERE shop_id={record.ID})"))
										{
												QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to change the primary shift type when shifts are open!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
												return false;
										}
										else if (SafeConvert.ToInt32(record.GetField("PRIMARY_CLOSING_TYPE").NewValue) == 0
												 && Globals.Server.HasDataDefined(Globals.DbAlias, $"SELECT * FROM shop_drawer_warnings WHERE shop_id = {record.ID}"))
										{
												// When the new primary type is 0 and the shop has
												// drawer-warning rows, the combo is put back to the
												// stored original value before the error is shown.
												cbPrimaryClosing.DbValue = RestorePrimaryClosingValue();
												QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to change the Primary Shift Type to End Of Day when Drawer Warnings are set!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
												return false;
										}
								}
								// The same open-shift rule as above, applied to level-2 closings
								// and the secondary type.
								if (record.GetField("SECONDARY_CLOSING_TYPE").Modified && Globals.Server.HasDataDefined(Globals.DbAlias, $"SELECT * FROM closings WHERE closing_level=2 AND closing_date IS NULL AND till_id IN (SELECT id FROM tills WHERE shop_id={record.ID})"))
								{
										QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to change the secondary shift type when shifts are open!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
								}
								// Only when the system country is Belgium: a changed, non-null
								// prepay article VAT is refused if any article uses it in any of
								// its four VAT columns, for example new id 7 matched against
								// vat1_id through vat4_id = 7.
								if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.BELGIUM_380 &&
									record.GetField("PREPAY_ARTICLE_VAT_ID").NewValue != DBNull.Value &&
										record.GetField("PREPAY_ARTICLE_VAT_ID").Modified &&
										Globals.Server.HasDataDefined(Globals.DbAlias, $"SELECT * FROM articles WHERE vat1_id = {record.GetField("PREPAY_ARTICLE_VAT_ID").NewValue} OR vat2_id = {record.GetField("PREPAY_ARTICLE_VAT_ID").NewValue} OR vat3_id = {record.GetField("PREPAY_ARTICLE_VAT_ID").NewValue} OR vat4_id = {record.GetField("PREPAY_ARTICLE_VAT_ID").NewValue}"))
								{
										QUAVORIXMessageBox.Show(this, Trl.T("It is not possible to use this vat because it is already used in some articles!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
								}
								// This check reads only form controls and never the record, so it
								// gives the same result on every pass of the loop.
								if (!CheckEncryptionPassword())
								{
										return false;
								}

								if (record.GetField("ENCRYPT_LOCAL_DB").Modified)
								{
										// Button2 (No) is the default, so pressing Enter cancels
										// the save.
										if (QUAVORIXMessageBox.Show(this, Trl.T("You are changing the encryption status of the local database.\nAre you sure you want to proceed ?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
										{
												return false;
										}
								}
								else if (chkEncryptLocalDB.CheckState == CheckState.Checked && edDBEncryptionKey.Text != FakeDBPassword)
								{
										// The key editor holds FakeDBPassword after load whenever
										// a key is stored, so any other text means the user typed
										// a new password.
										if (QUAVORIXMessageBox.Show(this, Trl.T("You are changing the encryption password of the local database.\nAre you sure you want to proceed ?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
										{
												return false;
										}
								}
						}
						// Runs only after every selected record has passed; false marks the update
						// path, while the insert hook passes true.
						return ValidateCashFlowConfiguration(false);
				}

				/// <summary>
				/// Returns false when encryption is ticked but no key is entered, after switching
				/// to the parameters tab and focusing the key editor so the user can fill it in.
				/// </summary>
				private bool CheckEncryptionPassword()
				{
						if (chkEncryptLocalDB.CheckState == CheckState.Checked && edDBEncryptionKey.DbValue == DBNull.Value)
						{
								tabControl.SelectedTabPage = tabParameters;
								QUAVORIXMessageBox.Show(this, Trl.T("Local database encryption is enabled.\nYou must provide an encryption password!"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								edDBEncryptionKey.Focus();
								return false;
						}
						return true;
				}
				/// <summary>
				/// The insert path skips the closing, drawer-warning and VAT database checks and
				/// runs only the password and cash-flow validations.
				/// </summary>
				bool dbController_BeforeInsert()
				{
						if (!CheckEncryptionPassword())
						{
								return false;
						}
						return ValidateCashFlowConfiguration(true);
				}

				/// <summary>
				/// Reads the value stored in the database for the first selected record, not the
				/// edited one, so a refused change can be undone in the combo.
				/// </summary>
				int RestorePrimaryClosingValue()
				{
						return Convert.ToInt32(dbController.SelectedRecords.GetRecord(0).GetField("PRIMARY_CLOSING_TYPE").OriginalValue);
				}

				void cbLocation_OnFieldChanged(string fieldName, object fieldValue)
				{
						// The location feeds the visibility macros, so the dependent combos are
						// rebuilt before the country-based controls are recalculated.
						ResetCombos();

						var country = GetCountry(SafeConvert.ToInt32(cbLocation.DbValue));

						// The cash-flow flag comes from the first selected record's stored
						// location_id, while the country passed below comes from the combo's
						// current value.
						bool isCashFlowEnabled = dbController.SelectedRecords.RecordCount != 0 ? IsCashflowEnabledForFrance(dbController.SelectedRecords.GetRecord(0)) : false;
						ManageCashflowsConfigurationAccessibility(GetCountry(SafeConvert.ToInt32(cbLocation.DbValue)), isCashFlowEnabled);
						CheckVATExemptedEnabled(country);
				}

				private void grdShopTypes_Leave(object sender, EventArgs e)
				{
						// The shop-type rows feed the visibility macros, so leaving the grid
						// rebuilds the filtered combos.
						ResetCombos();
				}

				private void grdShopOwners_Leave(object sender, EventArgs e)
				{
						// The shop-owner rows feed the visibility macros, so leaving the grid
						// rebuilds the filtered combos.
						ResetCombos();
				}

				private void UpdateVatFilters(DbDataTable table)
				{
						// Clean up previously added macros, and abort if the view has no record.
						// Useless combo boxes will be filtered accordingly.
						SqlParser.RemoveMacro("ShopVatFilter");
						if (table.RecordCount == 0)
								return;

						var shopIds = new string[0];
						// The ids come from the controller's selected records, not from the table
						// argument, which is only used for the empty check above.
						foreach (DbDataRecord record in dbController.SelectedRecords)
						{
								// The ids are kept as strings. Sorting and joining them without a
								// separator forms the cache key, for example ids "3" and "12" sort
								// to "12","3" and give "123", so the same selection in any order
								// reuses one entry.
								shopIds = shopIds.Concat(new string[] { SafeConvert.ToString(record[FldNameId]) }).ToArray();
						}

						// Sorted list of concatenated shopIds
						var shopIdsConcat = string.Join("", shopIds.OrderBy(shopId => shopId));

						// Use cache result if data module's shop configuration is identical
						var vatVisibility = shopVisibilityCache.GetOrAdd(shopIdsConcat, s =>
						{
								// Longer code called only once for same shopIds list
								VisibilityAnalyser.PrepareVisibilityMacrosFromShopId(shopIds, out string _, out string newVatVisibility, out string _);
								// Only the VAT output of the analysis is kept, and a repeated
								// selection returns the cached string without running the analysis
								// again.
								return newVatVisibility;
						});

						// The macro must exist before the fills below, because the VAT combos'
						// queries expand it.
						SqlParser.AddMacro("ShopVatFilter", vatVisibility);

						cbDefaultVat.FillComboBox();
						cbPrepayArticleVAT.FillComboBox();
						cbPrepaymentVat.FillComboBox();
						cbPrepayRechargeVAT.FillComboBox();
						cbVoucherInvoiceVat.FillComboBox();
				}

				/// <summary>
				/// Called when the controller assigns records. It rebuilds the filters, loads the
				/// ABC override grid for the first selected shop, sets the Belgium-only layout, and
				/// puts the placeholder into the encryption key editor.
				/// </summary>
				void dbController_AssignUnboundedControls(DbDataTable table)
				{
						ResetCombos();
						UpdateVatFilters(table);

						//fill Article override grid
						var myDataTable = Globals.SelectTable("ABC_ITEM_OVERRIDES",
								$@"SELECT COALESCE(o.id, 0) AS id, CAST(abc.code AS VARCHAR(30))||' '||abc.description AS abc_desc, i.id AS abc_item_id,
CASE i.function_num 
	WHEN 89 THEN '{Trl.T("Menu").Replace("'", "''")}'
	WHEN 2 THEN '{Trl.T("Article").Replace("'", "''")}'
	WHEN 29 THEN '{Trl.T("Article comment").Replace("'", "''")}'
	WHEN 55 THEN '{Trl.T("Discount").Replace("'", "''")}'
 END function_desc,
CASE i.function_num 
	WHEN 89 THEN CAST(m.code AS VARCHAR(30))||' '||m.description
	WHEN 2 THEN CAST(a.code AS VARCHAR(30))||' '||a.description
	WHEN 29 THEN CAST(c.code AS VARCHAR(30))||' '||c.description
	WHEN 55 THEN CAST(d.code AS VARCHAR(30))||' '||d.description
END item_desc,
CAST(g.code AS VARCHAR(30))||' '||g.description AS group_desc, {dbController.SelectedRecords.GetRecord(0).ID} AS shop_id, i.item_order as base_item_order, 
COALESCE(o.item_order, i.item_order) AS item_order, CASE WHEN o.id IS NULL THEN 1 ELSE 0 END default_order 
FROM abc 
INNER JOIN abc_items i ON abc.id = i.abc_id 
LEFT JOIN abc_item_overrides o ON i.id = o.abc_item_id AND o.shop_id = {dbController.SelectedRecords.GetRecord(0).ID}
LEFT JOIN groups g ON i.group_id = g.id
LEFT JOIN menus m ON i.function_num = 89 AND i.data_id = m.id
LEFT JOIN articles a ON i.function_num = 2 AND i.data_id = a.id
LEFT JOIN comments c ON i.function_num = 29 AND i.data_id = c.id
LEFT JOIN discounts d on i.function_num = 55 AND i.data_id = d.id ");

						// The grid lists every ABC item. An item without a shop override gets id 0
						// and default_order 1, and its item_order falls back to the base order.
						// Translated labels have quotes doubled so they can sit inside SQL
						// literals.
						grdAbcItemsOverrides.DataSource = myDataTable;
						// The NF525 section follows the first selected shop's country, even when
						// several shops are selected.
						InitNF525Section(myDataAccess.GetCountryByShopID(dbController.SelectedRecords.GetRecord(0).ID), table);

						// One non-Belgian shop in the selection is enough to switch to the
						// non-Belgian layout; the loop stops at the first one found.
						var onlyBelgiumShops = true;
						for (var i = 0; i < dbController.SelectedRecords.RecordCount; i++)
						{
								var country = myDataAccess.GetCountryByShopID(dbController.SelectedRecords.GetRecord(i).ID);
								if (country != DbSystemParameters.CountryCodes.BELGIUM_380)
								{
										onlyBelgiumShops = false;
										break;
								}
						}

						if (!onlyBelgiumShops)
						{
								cbPrepayRechargeVAT.Enabled = false;
								cbPrepayArticleMode.Enabled = false;
								cbVoucherInvoiceVat.Enabled = false;
								cbPrepayPrecollectVATArticle.Enabled = false;
								cbVATExemptionPriority.Enabled = true;
								cbPrepaymentVat.Visible = true;
								lblPrepaymentVat.Visible = true;
						}
						else
						{
								cbPrepayRechargeVAT.Enabled = true;
								cbPrepayArticleMode.Enabled = true;
								cbVoucherInvoiceVat.Enabled = true;
								cbPrepayPrecollectVATArticle.Enabled = true;
								cbVATExemptionPriority.Enabled = false;
								cbPrepaymentVat.Visible = false;
								lblPrepaymentVat.Visible = false;
						}

						// Tolerance panel state is re-evaluated after the layout changes above.
						CheckPnlTolerancesEnabling();

						// Updating fake database encryption password
						if (SafeConvert.ToString(table["LOCAL_DB_ENCRYPTION_KEY"]) != "")
						{
								// The real key is never loaded into the editor. The placeholder
								// only shows that a key exists, and BeforeUpdate compares against
								// it to detect a new password.
								edDBEncryptionKey.DbValue = FakeDBPassword;
						}
						else
						{
								edDBEncryptionKey.DbValue = DBNull.Value;
						}
				}

				private void ResetCombos()
				{
						// With no location, only the visibility combos are reset, and the macros
						// keep whatever values they were last given.
						if (cbLocation.DbValue is DBNull)
						{
								ResetVisibilityCombos();
								return;
						}
						var locationId = Convert.ToInt32(cbLocation.DbValue);
						var shopOwnerIDs = new StringCollection();
						// Owner ids are read from the grid view rows, so rows not yet saved are
						// counted too; null data rows are skipped.
						for (var i = 0; i < vwShopOwners.DataRowCount; i++)
						{
								var owner = vwShopOwners.GetDataRow(i);
								if (owner != null)
								{
										shopOwnerIDs.Add(owner["SHOP_OWNER_ID"].ToString());
								}
						}
						var shopTypeIDs = new StringCollection();
						for (var i = 0; i < vwShopTypes.DataRowCount; i++)
						{
								var type = vwShopTypes.GetDataRow(i);
								if (type != null)
								{
										shopTypeIDs.Add(type["SHOP_TYPE_ID"].ToString());
								}
						}

						// Fill visibility macros
						VisibilityAnalyser.PrepareVisibilityMacrosFromShopData(locationId, shopTypeIDs, shopOwnerIDs, out string _, out string newPricelevelVisibility, out string _);
						// One price-level visibility string drives three macros: price levels,
						// subsidies and articles.
						SqlParser.AddMacro("ShopPricelevelFilter", newPricelevelVisibility);
						SqlParser.AddMacro("ShopSubsidyFilter", newPricelevelVisibility);
						SqlParser.AddMacro("ShopArticlesFilter", newPricelevelVisibility);
						// ABC areas use their own location-based visibility query instead of the
						// shop-data analysis.
						SqlParser.AddMacro("ShopAbcAreasFilter", GetShopAbcAreasVisibility(locationId));

						// Refresh pricelevel lists
						grdPricelevelConversions.RefreshComboValues("FROM_PRICELEVEL_ID");
						// Each conversion grid column re-queries its combo list so that it picks
						// up the new macros.
						grdPricelevelConversions.RefreshComboValues("TO_PRICELEVEL_ID");

						// Refresh discounts
						grdSubsidyConversions.RefreshComboValues("FROM_SUBSIDY_ID");
						grdSubsidyConversions.RefreshComboValues("TO_SUBSIDY_ID");

						// Refresh ABC profiles
						grdAbcConversions.RefreshComboValues("FROM_ABC_ID");
						grdAbcConversions.RefreshComboValues("TO_ABC_ID");

						// Refresh reference pricelivel
						grdPLChain.RefreshDataSource();

						// The cover article combo is cleared and set up again so it re-queries
						// through the updated articles macro.
						cbCoverArticle.Clear();
						cbCoverArticle.SetupComboBox();

						// Runs on both branches, so the visibility combos are refreshed whether or
						// not a location is set.
						ResetVisibilityCombos();
				}

				private string GetShopAbcAreasVisibility(int locationID)
				{
						// Matches visibility criteria tied to the location directly (l) or to its
						// region (l2 through r), and returns their ids.
						var query_location_visibility = $@"SELECT v.id
        FROM visibility_criteria v 
          LEFT JOIN region_criteria c ON (c.visibility_criteria_id = v.id) 
          LEFT JOIN regions r ON (r.id = c.region_id) 
          LEFT JOIN location_criteria lc ON (lc.visibility_criteria_id = v.id) 
          LEFT JOIN locations l ON (l.id = lc.location_id) 
          LEFT JOIN regions r2 ON (r2.id = l.region_id) 
          LEFT JOIN locations l2 ON (l2.region_id = r.id) 
        WHERE l.id = {locationID} OR l2.id = {locationID}";
						// ExecuteScalar yields only the first matching id, so a single criterion
						// is passed to the compatibility lookup.
						var query_visibilities = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, query_location_visibility)).ToString();
						return VisibilityAnalyser.GetCompatibleVisibilities(query_visibilities);
				}

				void ShopsForm_Load(object sender, EventArgs e)
				{
						LoadingForm();
				}

				public void LoadingForm()
				{
						// Skipped in the designer, where the database queries below would fail.
						if (!DesignMode)
						{
								cbVisibilityCriteriaSearch.FillComboBox();

								SetCustomerPrepaymentSection(null);

								cbMainPricelevel.FillComboBox();
								cbAlternativePricelevel.FillComboBox();
								currencies = Globals.SelectDataTable("select id, code, description from currencies");
								foreach (DataRow currency in currencies.Rows)
								{
										// Counter types get one extra item per currency, using the
										// negated currency id as the value, for example currency 4
										// becomes -4, with "code description" as the text.
										dbgShopCounters.DbColumns["COUNTER_TYPE"].ComboItems.Add(
												new ComboItem(-SafeConvert.ToInt32(currency["id"]), $"{currency["code"]?.ToString() + " " + currency["description"]?.ToString()}")
										);
								}

								// At load no record exists yet, so the section starts from the
								// system country with the cash flow off.
								InitNF525Section(Admin.SystemParameters.Country, null);
								cbVATExemptionPriority.Properties.Items.AddRange(new ImageComboBoxItem[]
								{
										new ImageComboBoxItem(VatSuspensionPriority.BothPrepaymentAndVATRulesEnabled.GetDescription(), (int)VatSuspensionPriority.BothPrepaymentAndVATRulesEnabled, -1),
										new ImageComboBoxItem(VatSuspensionPriority.VatPrepaymentRulesOnly.GetDescription(), (int)VatSuspensionPriority.VatPrepaymentRulesOnly, -1),
										new ImageComboBoxItem(VatSuspensionPriority.PrepaymentVatRulesOnly.GetDescription(), (int)VatSuspensionPriority.PrepaymentVatRulesOnly, -1)
								});
								// POSW-2085
								cbVocherDiffRecharge.Properties.Items.AddRange(new ImageComboBoxItem[]
								{
										new ImageComboBoxItem(VoucherDifferenceRecharge.AsVoucher.GetDescription(), (int)VoucherDifferenceRecharge.AsVoucher, -1),
										new ImageComboBoxItem(VoucherDifferenceRecharge.AsRecharge.GetDescription(), (int)VoucherDifferenceRecharge.AsRecharge, -1),
										new ImageComboBoxItem(VoucherDifferenceRecharge.AsVatException.GetDescription(), (int)VoucherDifferenceRecharge.AsVatException, -1)
								});

								// The recharge-difference combo defaults to 1 for new records.
								cbVocherDiffRecharge.DefaultValue = 1; //POSW-2085

								if (Admin.GetPermission("admin_permissions", nameof(LicenseDataForm)) == Permissions.NoAccess)
								{
										// Without access to license data the tab is removed and
										// the license queries are not run at all.
										tabControl.TabPages.Remove(tabLicensedModules);
								}
								else
								{
										LicenseData licenseData = Admin.FrontEndServer.GetLicenseData(Globals.DbAlias);

										LicenseInfo licenseInfo = Admin.FrontEndServer.GetLicenseInfo2(Globals.DbAlias);

										// The shop and tills license grids share the same license
										// data and info, fetched once.
										lmgShop.Initialize(licenseData, licenseInfo);
										lmgTills.Initialize(licenseData, licenseInfo);
								}
						}
				}

				private void SetCustomerPrepaymentSection(DbDataRecord record)
				{
						// Belgium is checked first, then France, using either the system country
						// or the record's country; with a null record only the system country
						// counts. Only the Belgian branch shows the recharge-difference controls.
						if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.BELGIUM_380 ||
							record != null && GetCountry(record) == DbSystemParameters.CountryCodes.BELGIUM_380)
						{
								cbPrepayRechargeVAT.Enabled = true;
								cbPrepayArticleMode.Enabled = true;
								cbVoucherInvoiceVat.Enabled = true;
								cbPrepayPrecollectVATArticle.Enabled = true;
								cbVATExemptionPriority.Enabled = true;
								cbPrepaymentVat.Visible = true;
								lblPrepaymentVat.Visible = true;
								cbVocherDiffRecharge.Visible = true;
								lblVocherDiffRecharge.Visible = true;
						}
						else if (Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.FR ||
							(record != null && GetCountry(record) == DbSystemParameters.CountryCodes.FR))
						{
								cbPrepayRechargeVAT.Enabled = true;
								cbPrepayArticleMode.Enabled = false;
								cbVoucherInvoiceVat.Enabled = false;
								cbPrepayPrecollectVATArticle.Enabled = false;
								cbVATExemptionPriority.Enabled = false;
								cbPrepaymentVat.Visible = false;
								lblPrepaymentVat.Visible = false;
								cbVocherDiffRecharge.Visible = false;
								lblVocherDiffRecharge.Visible = false;
						}
						else
						{
								cbPrepayRechargeVAT.Enabled = true;
								cbPrepayArticleMode.Enabled = true;
								cbVoucherInvoiceVat.Enabled = true;
								cbPrepayPrecollectVATArticle.Enabled = true;
								cbVATExemptionPriority.Enabled = true;
								cbPrepaymentVat.Visible = true;
								lblPrepaymentVat.Visible = true;
								cbVocherDiffRecharge.Visible = false;
								lblVocherDiffRecharge.Visible = false;
						}
				}

				#region NF525

				private void InitNF525Section(DbSystemParameters.CountryCodes country, DbDataTable table)
				{
						// The combos are cleared before they are filled, so calling this again on
						// each record assignment does not duplicate items.
						edtCashFlowScheduledTime.EditType = DbTimeEdit.EditTypes.Time;

						// Pour le DayOfWeek : lundi à dimanche sont définis dans l'enum
						cbCashFlowWeekDay.Properties.Items.Clear();
						foreach (Days day in Enum.GetValues(typeof(Days)))
						{
								// The INVALID value and the two Thursday values are left out,
								// leaving only the plain weekdays.
								if (day != Days.INVALID && day != Days.FIRST_THURSDAY && day != Days.SECOND_THURSDAY)
								{
										cbCashFlowWeekDay.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(day), (int)day));
								}
						}

						// Pour le monthDay
						cbCashFlowMonthDay.Properties.Items.Clear();
						// Month days 1 to 31 are offered with the day number as both text and
						// value.
						for (int day = 1; day <= 31; day++)
						{
								cbCashFlowMonthDay.Properties.Items.Add(new ImageComboBoxItem(day.ToString(), day));
						}

						// The cash flow counts as enabled only when the table has a first record
						// that passes the France check; a null or empty table gives false.
						bool isCashFlowEnabled = (table != null && table.RecordCount > 0 && IsCashflowEnabledForFrance(table.GetRecord(0)));
						ManageCashflowsConfigurationAccessibility(country, isCashFlowEnabled);
						CheckVATExemptedEnabled(country);
				}

				private void CheckVATExemptedEnabled(DbSystemParameters.CountryCodes country)
				{
						if (country == DbSystemParameters.CountryCodes.FR)
						{
								// For France the exemption priority is forced back to its default
								// and the prepay article VAT is emptied and locked.
								cbVATExemptionPriority.DbValue = cbVATExemptionPriority.DbDefaultValue;
								cbVATExemptionPriority.Enabled = false;
								cbPrepayArticleVAT.DbValue = null;
								cbPrepayArticleVAT.Enabled = false;
						}
						else
						{
								cbVATExemptionPriority.Enabled = true;
								cbPrepayArticleVAT.Enabled = true;
						}
				}

				private DbSystemParameters.CountryCodes GetCountry(int locationId)
				{
						// The country is taken from the location's region; the location id is
						// inserted straight into the SQL text.
						var regionId = SafeConvert.ToInt32(myDataMgr.ExecuteScalar("SELECT l.region_id FROM locations l WHERE l.id = " + locationId.ToString()));
						return myDataAccess.GetCountryByRegionId(regionId);
				}

				private DbSystemParameters.CountryCodes GetCountry(DbDataRecord myRecord)
				{
						if (myRecord == null)
						{
								// A null record maps to INVALID, so the Belgian and French
								// branches elsewhere are not taken.
								return DbSystemParameters.CountryCodes.INVALID;
						}

						return GetCountry(Convert.ToInt32(myRecord["location_id"]));
				}

				// Get if the cash flow config applies to french shops only and if shop has been enabled for cash flow
				private bool IsCashflowEnabledForFrance(DbDataRecord myRecord)
				{
						bool result = false;

						if (myRecord != null)
						{
								// Uses the record's stored location_id, not the location combo, so
								// a location changed but not yet saved is not reflected here.
								if (Convert.ToBoolean(myRecord["cashflow_enabled"]))
								{
										result = GetCountry(myRecord) == DbSystemParameters.CountryCodes.FR;
								}
						}

						return result;
				}

				#endregion

		}
}
