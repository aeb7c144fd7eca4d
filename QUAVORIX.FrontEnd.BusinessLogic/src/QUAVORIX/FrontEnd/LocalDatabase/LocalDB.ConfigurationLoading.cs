/*
 * Reloads the till's whole configuration from the local database into in-memory caches, then
 * rebuilds number, date and time formatting from the loaded system parameters. LoadConfiguration
 * waits until no other access to the local database is in progress, then claims the shared
 * _dbm.AccessToLocalDBInProgress flag and releases it in a finally block. Inside that window it
 * reads, in a fixed order, languages, shop and till data, templates, taxes, tasks, conversions,
 * printers, tables, promotions, ABC data, plugin sets and menus, with many optional tables read
 * only when TableExists confirms them. After the window it applies formatting, purges old
 * transaction files, refreshes dependent managers and notifies BL, and AfterLoadConfiguration
 * fires on every exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
	///<summary>Hosts the local-database</summary>
	public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository,
						  ICreditCardRepository, IOperatorsRepository, ICausalRepository
	{
		/// <summary>
		/// Loads the entire configuration of the local database in memory.
		/// Must be called at instantiation.
		/// </summary>
		/// <param name="transaction">Current transaction</param>
		/// <returns></returns>
		public bool LoadConfiguration(ref Transaction transaction)
		{
			// The outer try exists only so that AfterLoadConfiguration is raised on every exit,
			// including exceptions thrown after the inner catch, such as while building the
			// culture.
			try
			{
				// The refresh request is cleared before loading starts, so a refresh requested
				// while this load runs sets the flag again and is not lost.
				_dbm.LocalDbToRefresh = false;
				// Lazily computed values are dropped here so that their next read recomputes them
				// against the freshly loaded tables.
				ResetExistenceCache();
				_promoItemComplexFiltersHelper = null;
				valueOfPricelevels = null;
				valueOfTaxExcluded = null;
				// This polls every 500 ms with no timeout until the other user of the local
				// database clears the shared flag; the flag is then set at the start of the inner
				// try and cleared in its finally.
				while(_dbm.AccessToLocalDBInProgress)
				{
					System.Threading.Thread.Sleep(500);
				}
				bool loadOk = false;	//loadOK will be true if we could load local ConfigurationFile
				try
				{
					_dbm.AccessToLocalDBInProgress = true;
					QUAVORIX.Core.Debug.Trace.Log("Access to local DB by LoadConfiguration");
					QUAVORIX.Core.Debug.Trace.Log("Loading configuration in memory");
					// The -1 values mark the last till template and layer as unknown, so the next
					// lookup cannot reuse a result tied to the previous configuration.
					lastTillTemplateID = -1;
					lastLayerNumber = -1;
					cachedDiscounts = new Dictionary<int, DbDiscount>();

					System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
					// The database cache is created on the first load and only emptied on later
					// loads.
					if (DbCache == null)
					{
						InitializeDBCache();
					}
					else
					{
						DbCache.Clear();
					}
					// add other unique languages from system_languages table
					var tempLanguagesUsed = new SortedSet<string>() {};

					// The set is sorted, so the SequenceEqual comparison below ignores the order
					// in which languages were found; for example, {en, de} read now equals a
					// previous {de, en}.
					if (!String.IsNullOrEmpty(Translation.Trl.GetSystemLanguage()))
					{
						tempLanguagesUsed.Add(Translation.Trl.GetSystemLanguage());
					}
					DataTable languagesInDb = ExecuteDataTable("SELECT language_id FROM system_languages WHERE enabled = 1 ORDER BY language_id ASC");
					foreach (DataRow row in languagesInDb.Rows)
					{
						// Each enabled language is stored as a numeric hash and mapped back to a
						// code; hashes that map to an empty code are skipped.
						string langCode = Translation.Trl.HashToLanguageCode(Utilities.SafeConvert.ToInt32(row[0]));
						if (!string.IsNullOrEmpty(langCode) && !tempLanguagesUsed.Contains(langCode))
						{
							tempLanguagesUsed.Add(langCode);
						}
					}
					// Languages changed since the last reload? Flush dictionary entries
					if (lastLanguagesUsed == null || !tempLanguagesUsed.SequenceEqual(lastLanguagesUsed))
					{
						// On the first load lastLanguagesUsed is null, so the dictionaries are
						// only cleaned. On a later load with a different language set, they are
						// renewed first and then cleaned.
						if ((lastLanguagesUsed != null) && !tempLanguagesUsed.SequenceEqual(lastLanguagesUsed))
						{
							Translation.Trl.RenewDictionaries();
						}
						lastLanguagesUsed = tempLanguagesUsed;
						Translation.Trl.CleanUnusedDictionaries(tempLanguagesUsed);
					}
					RefreshSystemLanguage();

					// A bitmaps table is created empty when it is missing, so later code can read
					// and write it without checking for it.
					if (!TableExists("bitmaps"))
					{
						string sqlCreateBitmapsTable = "CREATE TABLE bitmaps (id INTEGER, transparent INTEGER,layer_image INTEGER, button_image INTEGER, file_crc INTEGER, bitmap_file BLOB)";
						ExecuteNonQuery(sqlCreateBitmapsTable);
					}

					ReloadShopAndTillData();
					_tillsEnabledCount = Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM tills WHERE enabled = 1"));

					if (TableExists("tills_local_setup"))
					{
						// Each local setup record becomes one line, which is its parameter name
						// followed by its details. A detail whose field_name equals the parameter
						// name adds only its value, and any other detail adds name=value. For
						// example, PRINTER with details (PRINTER, COM1) and (BAUD, 9600) gives
						// "PRINTER COM1 BAUD=9600".
						string sql = string.Format("SELECT * FROM tills_local_setup WHERE till_id={0}", Till.ID);
						DbGenericRecord[] tillSpecificSetup = SelectObjectArray<DbGenericRecord>(sql);
						foreach(DbGenericRecord setup in tillSpecificSetup)
						{
							string completeSetup = "";
							sql = string.Format("SELECT * FROM tills_local_setup_details WHERE local_setup_id={0}", setup.ID);
							DbGenericRecord[] tillSpecificSetupParameters = SelectObjectArray<DbGenericRecord>(sql);
							completeSetup = setup["Parameter_name"].ToString();
							foreach(DbGenericRecord setupParameter in tillSpecificSetupParameters)
							{
								if (setup["Parameter_name"].ToString() != setupParameter["field_name"].ToString())
								{
									completeSetup += " " +  setupParameter["field_name"].ToString() + "=" + setupParameter["field_value"].ToString();
								}
								else
								{
									completeSetup += " " +  setupParameter["field_value"].ToString();
								}
							}
							// Lines are appended to Till.TillLocalSetupParameters with CRLF
							// endings rather than replacing its content.
							Till.TillLocalSetupParameters += completeSetup + "\r\n";
						}
					}

					int tillTemplateId = GetConvertedTillTemplateID();
					// Fonts and columns are loaded only when a converted template ID is positive
					// and their table exists; otherwise itemFonts and itemColumns keep their
					// previous values.
					if (tillTemplateId>0 && TableExists("template_item_fonts"))
					{
						string sql = "SELECT * FROM template_item_fonts WHERE till_template_id=" + tillTemplateId;
						itemFonts = SelectObjectArray<DbTillTemplateItemFont>(sql);
						string skinFont = "";
						sql = "SELECT s.sellinglist_font_name sellinglist_font_name FROM skins s WHERE s.id = (SELECT tpl.skin_id FROM till_templates tpl WHERE tpl.id = " + tillTemplateId + ")";
						DataTable dt = ExecuteDataTable(sql);
						if (dt != null && dt.Rows.Count > 0)
						{
							skinFont = Utilities.SafeConvert.ToString(dt.Rows[0]["sellinglist_font_name"]);
						}
						// When the template's skin has a selling-list font, every font flagged
						// UseSkinFont takes that name; an empty skin font leaves all names as
						// loaded.
						if (!string.IsNullOrEmpty(skinFont))
						{
							// override all UseSkinFont font names
							foreach(DbTillTemplateItemFont itemFont in itemFonts)
							{
								if (itemFont.UseSkinFont)
								{
									itemFont.FontName = skinFont;
								}
							}
						}
					}
					if (tillTemplateId>0 && TableExists("template_item_columns"))
					{
						string sql = "SELECT * FROM template_item_columns WHERE till_template_id=" + tillTemplateId;
						itemColumns = SelectObjectArray<DbTillTemplateItemColumns>(sql);
					}

					// When the converted template ID is not positive, the flag is read from the
					// till's own TillTemplateID instead.
					showCurrencyOnSellingList = Utilities.SafeConvert.ToBoolean(ExecuteScalar(string.Format("select show_currency_on_selling_list from till_templates where ID={0}", (tillTemplateId>0 ? tillTemplateId : Till.TillTemplateID)) ));

					shopDrawerWarnings = SelectObjectArray<DbShopDrawerWarnings>(string.Format("SELECT * FROM shop_drawer_warnings where shop_id = {0}", Shop.ID));
					foreach (DbShopDrawerWarnings shopDrawerWarning in shopDrawerWarnings)
					{
						// A negative counter type read from the database is replaced by a value
						// derived from offlineFilesSearchInterval.
						if(shopDrawerWarning.CounterType < 0)
							shopDrawerWarning.CounterType = (DbShopDrawerWarnings.CounterTypes)offlineFilesSearchInterval;
					}

					// Rounded payments and region settings are applied to the local object before
					// it is published through SystemParameters, so readers of the property never
					// see a partly built parameter set.
					DbSystemParameters systemParameters = SelectObject<DbSystemParameters>("SELECT * FROM system_parameters");
					DbSysParamRoundedPayments[] roundedPayments = SelectObjectArray<DbSysParamRoundedPayments>("SELECT * FROM sysparam_rounded_payments");
					systemParameters.RoundedPayments.AddRange(roundedPayments);
					ApplyRegionSettings(Shop.LocationID, systemParameters);
					SystemParameters = systemParameters;
					if (TableExists("security_parameters"))
					{
						securityParameters = SelectObject<DbSecurityParameters>("SELECT * FROM security_parameters");
					}
					// init MKTS first, as the BL class uses it to load country specific fiscal plugins
					BL.MC = BusinessLogic.MultiCountry.AMultiCountryFactory.FromCountryCode(SystemParameters?.Country);
					BL.MC.PrepaymentManager.SetBusinessLogic(BL);
					BL.InitKeyFunctionalityManager();
					// The server date is synced only when a time zone is configured and it differs
					// from the machine's local zone; the transaction's sale-item state is passed
					// along and becomes null when no transaction is given.
					if (!string.IsNullOrEmpty(SystemParameters.TimeZoneID) && SystemParameters.TimeZoneID != System.TimeZoneInfo.Local.Id)
					{
						_dbm.SyncServerDate(BL, SystemParameters?.TimeZoneID, transaction?.GetHasSaleItemsDefined(BL));
						// We don't need to validate shifts here, because later we do it when show the date in the gui
					}

					// A missing shop falls back to shop ID 0 for the visibility parameters.
					GetVisibilityParameters(Shop == null? 0:Shop.ID);
					RefreshCachedEntity(CachedEntity.Barcodes | CachedEntity.MenuBarcodes | CachedEntity.PromotionBarcodes);
					PricelevelConversions = SelectObjectArray<DbPricelevelConversion>("SELECT * FROM pricelevel_conversions ORDER BY day_of_week, start_time");
					jollyCustomers = SelectObjectArray<DbCustomer>("SELECT * FROM jolly_customers ORDER BY card_num");
					BadgeDecodes = SelectObjectArray<DbBadgeDecode>("SELECT * FROM badge_decodes ORDER BY code");
					CardPricelevelConversions = SelectObjectArray<DbCardPricelevelConversion>("SELECT * FROM card_plevel_conversions");
					SubsidyConversions = SelectObjectArray<DbSubsidyConversion>("SELECT * FROM subsidy_conversions ORDER BY day_of_week, start_time");
					ShopPricelevelConversions = SelectObjectArray<DbShopPricelevelConversion>("SELECT * FROM shop_plevel_conversions ORDER BY from_pricelevel_id");
					// ABC conversions are refreshed only when their table exists; otherwise the
					// repository keeps its previous conversions.
					if (TableExists("abc_conversions"))
						_abcRepository.AbcConversions = SelectObjectArray<DbAbcConversion>("SELECT * FROM abc_conversions ORDER BY day_of_week, start_time");

					if(ShopPricelevelConversions.Length > 0)
					{
						QUAVORIX.Core.Debug.Trace.Trc("Pricelevel conversions active in current configurations:");
						foreach(DbShopPricelevelConversion conversion in ShopPricelevelConversions)
							QUAVORIX.Core.Debug.Trace.Trc("  from ID: {0} to ID: {1}",conversion.FromPricelevelID,conversion.ToPricelevelID);
					}
					// VAT overrides and modifications are loaded into locals or properties here
					// and translated later, once MultiLanguageActive is known.
					DbVat[] vats = SelectObjectArray<DbVat>("SELECT * FROM vats ORDER BY code");
					string vatOverridesString = "SELECT * FROM vat_overrides";
					VatOverrides = SelectObjectArray<DbVatOverride>(vatOverridesString);
					Vats = vats;
					string vatModificationsString = "SELECT * FROM vat_modifications ";
					if (!SystemParameters.MultiCountry) // if we don't have to use Country, ignore vat_modifications.country
						vatModificationsString += "WHERE country is NULL ";
					vatModificationsString += "ORDER BY vat_id, modification_date DESC";
					VatModifications = SelectObjectArray<DbVatModification>(vatModificationsString);
					if (TableExists("manual_taxes"))
					{
						ManualTaxes = SelectObjectArray<DbManualTax>("SELECT * FROM manual_taxes ORDER BY code");
					}
					else
					{
						// A missing manual_taxes table yields an empty array, so ManualTaxes is
						// never null after a load.
						ManualTaxes = new DbManualTax[] {};
					}
					TaxOverrides = LoadTaxOverrides();

					string sqlGetTillEvents = string.Format("SELECT * FROM till_events WHERE till_id={0} ORDER BY event_time", Till.ID);
					ScheduledTasks = SelectObjectArray<DbSchedulableTillTask>(sqlGetTillEvents);

					// When no database snapshot is available, the OnUpdate action that deletes
					// local shifts is excluded from the query. When a snapshot is available, it is
					// kept and handled below.
					string sqlGetTillActions = string.Format("SELECT * FROM till_actions WHERE till_id={0}" + (!_dbm.DatabaseSnapshotAvailable ? " AND NOT (till_action = {1} AND action_function = {2})" : "") + " ORDER BY till_action, action_function", Till.ID, (int)DbEventDrivenTillTask.TillEvent.OnUpdate, (int)DbEventDrivenTillTask.ActionFunction.TillCommand_UpdateConfiguration_DeleteLocalShifts);
					EventDrivenTasks = SelectObjectArray<DbEventDrivenTillTask>(sqlGetTillActions);
					// With a snapshot, every till that has the delete-local-shifts OnUpdate action
					// is recorded once in DeleteLocalShiftsTillIds; IDs already present are not
					// added again.
					if (_dbm.DatabaseSnapshotAvailable)
					{
						foreach (DbEventDrivenTillTask ev in EventDrivenTasks)
						{
							if (ev.Event == DbEventDrivenTillTask.TillEvent.OnUpdate
								&& ev.TaskID == (int)DbEventDrivenTillTask.ActionFunction.TillCommand_UpdateConfiguration_DeleteLocalShifts)
							{
								if (!DeleteLocalShiftsTillIds.Contains(ev.TillID))
									DeleteLocalShiftsTillIds.Add(ev.TillID);
							}
						}
					}
					BL.MC.SetBillRcptRestartNumMode(Till);

					// A single stopwatch times each loading stage and is restarted after each
					// trace, so every logged value covers only its own stage.
					Core.Debug.Trace.Trc("Till parameters read in {0} ms", sw.ElapsedMilliseconds);
					sw.Restart();

					articleIsAdditionCache.Clear();
					// Conversions are ordered by date, with a NULL shop_id sorted as 999999999, so
					// on the same date shop-specific rows come before general ones. The target
					// article is left-joined, so to_article_code can be null.
					string articleConvString = @"SELECT from_art.code from_article_code,from_art.fastcode from_article_fastcode,to_art.code to_article_code,cvt.conversion_date FROM article_conversions cvt JOIN articles from_art ON (from_art.id=cvt.from_article_id)
LEFT JOIN articles to_art ON (to_art.id = cvt.to_article_id)
ORDER BY cvt.conversion_date, COALESCE(shop_id, 999999999)";
					articleConversions = SelectObjectArray<DbArticleConversion>(articleConvString);
					Core.Debug.Trace.Trc("Articles read in {0} ms", sw.ElapsedMilliseconds);
					sw.Restart();

					if (TableExists("placeholder_conversions"))
					{
						// For each placeholder and conversion group, this picks the row with the
						// latest conversion date among those valid on BL.BookkeepingDate. A row is
						// valid if it starts exactly that day and has no expiry, or if it has
						// started by then and expires that day or later. The article and menu
						// joins each apply only for one function_num value.
						string plchConvStrLatest = string.Format(
							@"SELECT 
	pc.key_placeholder_id,
	pc.conversion_date,
    pc.to_uom_unit_id,
	pc.touch_key_text,
	pc.function_num,
	pc.data_id,
	pc.secondary_data_id,
	articles.id AS to_article_id,
	articles.code AS to_article_code,
	articles.description AS to_article_description,
    menus.id AS to_menu_id,
    menus.description AS to_menu_description
FROM    
	placeholder_conversions pc
	LEFT JOIN articles ON (pc.function_num = 2 and pc.data_id = articles.id)
    LEFT JOIN menus ON (pc.function_num = 89 and pc.data_id = menus.id)
	INNER JOIN (
		SELECT
			pci.key_placeholder_id key_placeholder_id
			, pci.placeholder_conv_group_id placeholder_conv_group_id
			, MAX(pci.conversion_date) mostRecentConvDate
		FROM
			placeholder_conversions pci
		WHERE
			(DATE(pci.conversion_date) = DATE('{0:yyyy-MM-dd}') AND pci.conversion_expirydate IS NULL)
			OR (DATE(pci.conversion_date) <= DATE('{0:yyyy-MM-dd}') AND DATE(pci.conversion_expirydate) >= DATE('{0:yyyy-MM-dd}'))
		GROUP BY
			pci.key_placeholder_id, pci.placeholder_conv_group_id
	) validConversions ON validConversions.key_placeholder_id = pc.key_placeholder_id 
						AND validConversions.placeholder_conv_group_id = pc.placeholder_conv_group_id
						AND validConversions.mostRecentConvDate = pc.conversion_date
ORDER BY 
	pc.key_placeholder_id", BL.BookkeepingDate);
						// Any query error is swallowed, so PlaceholderConversions keeps whatever
						// it held before and loading continues.
						try { PlaceholderConversions = SelectObjectArray<DbPlaceholderConversion>(plchConvStrLatest); }
						catch { }
					}

					// The multi-language state found here decides whether the VAT items loaded
					// earlier are translated near the end of the load.
					CheckMultiLanguageTables(out MultiLanguageActive, out MainMultilanguageLanguageID);
					LoadCurrencies();
					ProductionCenters = SelectObjectArray<DbProductionCenter>("SELECT * FROM production_centers ORDER BY code");
					// Notifications are fetched with one query per production center and attached
					// to that center.
					for (int i = 0; i < productionCenters.Length; i++)
					{
						productionCenters[i].Notifications = SelectObjectArray<DbProductionCenterNotification>("SELECT * FROM production_center_notifies WHERE production_center_id=" + productionCenters[i].ID);
					}
					string s = string.Format("SELECT * FROM till_prodcenter_overrides WHERE till_id={0}",Till.ID);
					tillProductionCenterOverrides = SelectObjectArray<DbTillProductionCenterOverride>(s);
					// The flag is set as soon as one template contains both markers at index 2 or
					// later, case-insensitively. A marker found at position 0 or 1 does not count,
					// and this code only ever sets the flag to true.
					foreach (DbPrintoutTemplate template in SelectObjectArray<DbPrintoutTemplate>("SELECT * FROM printout_templates WHERE template_type = 5"))
						if (template.Template != null && template.Template.ToUpper().IndexOf("ORIGIN-TABLE") > 1 && template.Template.ToUpper().IndexOf("DESTINATION-TABLE") > 1)
						{
							EnableTableMovementProductionCenterPrint = true;
							break;
						}

					if (TableExists("article_vat_overrides"))
					{
						// The flag is true only when the table exists and has at least one row;
						// otherwise it keeps its previous value.
						articleVatOverridesPresent = Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM article_vat_overrides")) > 0;
					}
					if (TableExists("hall_prodcenter_overrides"))
					{
						hallProductionCenterOverrides = SelectObjectArray<DbHallProductionCenterOverride>("SELECT * FROM hall_prodcenter_overrides");
					}
					else
					{
						// A missing table gives an empty array rather than null.
						hallProductionCenterOverrides = new DbHallProductionCenterOverride[0] { };
					}

					// The till's extra shared printers are split on printer_model: below 100 goes
					// to extraPrinters, and 100 or above goes to extraFiscalPrinters, each sorted
					// by code.
					s = string.Format("SELECT * FROM shared_printers WHERE EXISTS (SELECT shared_printer_id FROM till_extra_printers WHERE shared_printer_id=shared_printers.id AND printer_model < 100 AND till_id={0}) ORDER BY code", Till.ID);
					extraPrinters = SelectObjectArray<DbSharedPrinter>(s);
					s = string.Format("SELECT * FROM shared_printers WHERE EXISTS (SELECT shared_printer_id FROM till_extra_printers WHERE shared_printer_id=shared_printers.id AND printer_model >= 100 AND till_id={0}) ORDER BY code", Till.ID);
					extraFiscalPrinters = SelectObjectArray<DbSharedPrinter>(s);
					s = string.Format("SELECT * FROM till_printer_bitmaps WHERE till_id = {0} ORDER BY bitmap_index", Till.ID);
					tillPrinterBitmaps = SelectObjectArray<DbTillPrinterBitmap>(s);

					// Only tables in halls linked to this till with a used value of 1 or 2 are
					// loaded.
					s = string.Format("SELECT * FROM restaurant_tables WHERE hall_id IN (SELECT hall_id FROM till_halls WHERE till_id = {0} AND used in (1,2))", Till.ID);
					RestaurantTables = SelectObjectArray<DbTable>(s);

					s = "SELECT * FROM measure_units WHERE is_valid = 1 AND measure_unit_type = 1 ORDER BY id";
					DbMeasureUnit[] dbMeasureUnits = SelectObjectArray<DbMeasureUnit>(s);
					// The default counted unit is the valid counted unit with the lowest ID, or
					// null when there is none.
					if (dbMeasureUnits.Length > 0)
						DefaultCountedMeasureUnit = dbMeasureUnits[0];
					else
						DefaultCountedMeasureUnit = null;

					if (_dbm.Suspensions != null)
					{
						_dbm.Suspensions.CleanupUnusedTables();
					}
					Core.Debug.Trace.Trc("Table service parameters read in {0} ms", sw.ElapsedMilliseconds);
					sw.Restart();

					RefreshCachedEntity(CachedEntity.Promotions);

					// Owner templates get their inheritable layers ordered by layer number, and
					// all other templates get an empty array, so InheritableLayers is never null
					// on a loaded template.
					tillTemplates = SelectObjectArray<QUAVORIX.Core.DataClasses.DbTillTemplate>("SELECT * FROM till_templates ORDER BY id");
					if (tillTemplates != null)
					{
						foreach (DbTillTemplate t in tillTemplates)
						{
							if (t.IsOwnerTemplate)
							{
								string layers = "SELECT * FROM tilltpl_inheritable_layers WHERE till_template_id=" + t.ID + " ORDER BY layer_num";
								t.InheritableLayers = SelectObjectArray<DbTillTemplateInheritableLayers>(layers);
							}
							else
							{
								t.InheritableLayers = new DbTillTemplateInheritableLayers[] { };
							}
						}
					}
					if (TableExists("till_template_scheduling"))
					{
						// Schedulings are sorted by weekday and then by newest valid_from first.
						string templateSchedulings = "SELECT * FROM till_template_scheduling WHERE till_id=" + Till.ID + " ORDER BY day_of_week, valid_from DESC";
						tillTemplateSchedulings = SelectObjectArray<DbTillTemplateScheduling>(templateSchedulings);
					}

					// Both ABC collections are cleared before the repository is reloaded;
					// InitializeAbcAreaCache then rebuilds from the new data. A missing abc table
					// leaves the repository with an empty sequence.
					DefaultAbc.Clear();
					CurrentAbc.Clear();
					if (TableExists("abc"))
					{
						_abcRepository.Abc = SelectObjectArray<DbAbc>("SELECT * FROM abc");
						if (TableExists("abc_items") && TableExists("abc_item_overrides"))
						{
							// Enhanced keys are gathered for six key kinds and then split by
							// AbcID, so each ABC receives only the keys whose AbcID matches its
							// ID, and possibly an empty list.
							var eks = new List<DbAbcEnhancedKey>();
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyMenu, "menus"));
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyArticle, "articles"));
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyArticleComment, "comments"));
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyDiscount, "discounts"));
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyVoucher, "vouchers"));
							eks.AddRange(GetAbcEnhancedKeys(KeyData.KeyCustomer, "customers"));

							foreach (DbAbc abc in this.Abc)
							{
								abc.AbcEnhancedKeys = eks.Where(i => i.AbcID == abc.ID).ToList();
							}
						}
					}
					else
						_abcRepository.Abc = Enumerable.Empty<DbAbc>();

					InitializeAbcAreaCache();

					// The plugin set is cleared first, so it stays null when the table is missing,
					// the till has PluginSetID 0 or no row matches. When found, its plugins and
					// each plugin's functions are attached in turn.
					_pluginSetRepository.Data = null;
					if (TableExists("plugin_sets") && Till.PluginSetID != 0)
					{
						_pluginSetRepository.Data = SelectObject<DbPluginSet>("SELECT * FROM plugin_sets WHERE id = " + Till.PluginSetID);
						if (_pluginSetRepository.Data != null)
						{
							_pluginSetRepository.Data.Plugins = SelectObjectArray<DbPluginSetPlugin>("SELECT * FROM pluginset_plugins WHERE plugin_set_id = " + _pluginSetRepository.Data.ID);
							if (_pluginSetRepository.Data.Plugins != null)
							{
								foreach (DbPluginSetPlugin pSetPlugin in _pluginSetRepository.Data.Plugins)
								{
									pSetPlugin.Functions = SelectObjectArray<DbPluginSetFunction>("SELECT * FROM pluginset_functions WHERE pluginset_plugin_id = " + pSetPlugin.ID);
								}
							}
						}
					}

					// Now could translate from loaded strings the others ones
					// (to minimize table loadings, when language not active at this local loop)
					if (MultiLanguageActive)
					{
						Array.ForEach(VatOverrides, vo => CheckItemMultiLanguage(vo)); // Check on VAT overrides
						Array.ForEach(VatModifications, vm => CheckItemMultiLanguage(vm)); // Check on VAT modifications
					}

					// Persistence is reinitialized only when the persistence manager reports it is
					// already loaded.
					if (BL.PersistenceManager.IsLoaded())
					{
						BL.InitPersistence();
					}

					sw.Restart();
					// Menus are refreshed last in the window, after the promotions, templates and
					// ABC data loaded above.
					RefreshCachedEntity(CachedEntity.Menus);
					Core.Debug.Trace.Trc("Menu promotion parameters read in {0} ms", sw.ElapsedMilliseconds);

					// This is reached only when every step above completed without throwing.
					loadOk = true; // Everything ok
				}
				catch (Exception ex)
				{
					// A failure logs the exception, sets the sticky exception flag, counts the
					// failure and blocks the frontend with a warning; execution then continues
					// past the try.
					Core.Debug.Trace.LogException(ex);
					_exceptionReleved = true;
					_exceptionCounter++;
					var wfp = new UserInterface.Interfaces.WarningFormParameters(Translation.Trl.T("Problems occurred while loading the local DB.\n" +
						"The application cannot be used.\n" +
						"Please, Wait for the end of the copy of the basic data,\n" +
						"restart the program and if the problem persists contact the support!"));
					BlockFrontend(wfp);
				}
				finally
				{
					_dbm.AccessToLocalDBInProgress = false;
					QUAVORIX.Core.Debug.Trace.Log("Exit from local DB by LoadConfiguration");
				}
				// _exceptionReleved is set by the catch and not cleared in this method. If a
				// previous load failed and this one succeeded, the app closes with exit code 1. A
				// failed load closes it with exit code 100 only from the second failure on, while
				// a first failure only leaves the frontend blocked.
				if (_exceptionReleved)
				{
					if (loadOk)
					{
						BL.WarningClose(false);
						System.Environment.ExitCode = 1;
						BL.CoordinEvent(BLogic.BLogicEvents.CloseApp, null, null);
					}
					else if (_exceptionCounter > 1)
					{
						BL.WarningClose(false);
						System.Environment.ExitCode = 100;	// Last choice : force exit
						BL.CoordinEvent(BLogic.BLogicEvents.CloseApp, null, null);
					}
				}
				//build Number formatting configurations
				System.Globalization.CultureInfo c = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
				c.NumberFormat.CurrencyDecimalSeparator = SystemParameters.DecimalSeparator;
				c.NumberFormat.CurrencyGroupSeparator = SystemParameters.ThousandSeparator;
				c.NumberFormat.CurrencyDecimalDigits = SystemParameters.NumDecimals;
				// With no symbol, positive pattern 1 ("n$") and negative pattern 5 ("-n$") print
				// the bare number. With a symbol shown AFTER, patterns 3 and 8 give "12.50 €" and
				// "-12.50 €"; otherwise patterns 2 and 12 give "€ 12.50" and "€ -12.50".
				if (string.IsNullOrWhiteSpace(SystemParameters.CurrencySymbol))
				{
					c.NumberFormat.CurrencySymbol = "";
					c.NumberFormat.CurrencyPositivePattern = 1;
					c.NumberFormat.CurrencyNegativePattern = 5;
				}
				else
				{
					c.NumberFormat.CurrencySymbol = SystemParameters.CurrencySymbol;
					c.NumberFormat.CurrencyPositivePattern = (SystemParameters.DisplayCurrency == DisplayCurrencyMode.AFTER) ? 3 : 2;
					c.NumberFormat.CurrencyNegativePattern = (SystemParameters.DisplayCurrency == DisplayCurrencyMode.AFTER) ? 8 : 12;
				}
				c.NumberFormat.NumberDecimalSeparator = SystemParameters.DecimalSeparator;
				c.NumberFormat.NumberGroupSeparator = SystemParameters.ThousandSeparator;
				c.NumberFormat.NumberDecimalDigits = SystemParameters.NumDecimals;
				// build Date formatting configurations
				c.DateTimeFormat.DateSeparator = SystemParameters.DateSeparator;
				// The short date order follows DateFormat, and any value other than YYYYMMDD or
				// MMDDYYYY falls back to day-month-year; the separator is passed through
				// StringFormatEscapeDateTimeSeparator before it is placed in the pattern.
				if (SystemParameters.DateFormat == DbSystemParameters.DateFormats.YYYYMMDD)
					c.DateTimeFormat.ShortDatePattern = string.Format("yyyy{0}MM{0}dd", StringFormatEscapeDateTimeSeparator(SystemParameters.DateSeparator));
				else if (SystemParameters.DateFormat == DbSystemParameters.DateFormats.MMDDYYYY)
					c.DateTimeFormat.ShortDatePattern = string.Format("MM{0}dd{0}yyyy", StringFormatEscapeDateTimeSeparator(SystemParameters.DateSeparator));
				else
					c.DateTimeFormat.ShortDatePattern = string.Format("dd{0}MM{0}yyyy", StringFormatEscapeDateTimeSeparator(SystemParameters.DateSeparator));
				c.DateTimeFormat.TimeSeparator = SystemParameters.TimeSeparator;
				// The 12-hour format uses hh with tt and sets the AM and PM designators
				// explicitly, so they do not depend on the base culture. Any other time format
				// uses 24-hour HH patterns.
				if (SystemParameters.TimeFormat == DbSystemParameters.TimeFormats.OFTDAY_12_HOUR)
				{
					c.DateTimeFormat.LongTimePattern = string.Format("hh{0}mm{0}ss tt", StringFormatEscapeDateTimeSeparator(SystemParameters.TimeSeparator));
					c.DateTimeFormat.ShortTimePattern = string.Format("hh{0}mm tt", StringFormatEscapeDateTimeSeparator(SystemParameters.TimeSeparator));
					c.DateTimeFormat.AMDesignator = "AM";
					c.DateTimeFormat.PMDesignator = "PM";
				}
				else
				{
					c.DateTimeFormat.LongTimePattern = string.Format("HH{0}mm{0}ss", StringFormatEscapeDateTimeSeparator(SystemParameters.TimeSeparator));
					c.DateTimeFormat.ShortTimePattern = string.Format("HH{0}mm", StringFormatEscapeDateTimeSeparator(SystemParameters.TimeSeparator));
				}
				//save locale format info
				QUAVORIX.Translation.Trl.SetLocalFormat(c, SystemParameters.OptionalDecimals);
				CleanDbMenusItemsInMemory();

				if (ShouldLimitLocalShifts)
				{
					RefreshLastTransactionsCache();
				}
				// Transactions older than TransactionDays are purged from the database transaction
				// folder and the transactions folder, and also from the offline folder under the
				// backup path when a backup path is set.
				DeleteOldTransactions(DbTransactionsBaseDir, SystemParameters.TransactionDays, true);
				DeleteOldTransactions(TransactionsBaseDir, SystemParameters.TransactionDays, false);
				if (_dbm.BackupPath != null)
				{
					DeleteOldTransactions(_dbm.BackupPath + OfflineTransactionsDir, SystemParameters.TransactionDays, false); //< (O86-1) delete old transactions from backup folder
				}

				Core.Debug.CoreDebugConfiguration traceConfiguration = Core.Debug.Trace.Configuration;
				// The trace retention days come from the loaded parameters and take effect through
				// ApplyConfiguration.
				traceConfiguration.Days=SystemParameters.TraceDays;
				QUAVORIX.Core.Debug.Trace.ApplyConfiguration(traceConfiguration);

				// The subsidy manager is created only once, when it is still null and valid
				// subsidies exist. Existing till transactions are then loaded on a thread-pool
				// thread, so this method does not wait for them.
				if (OSM == null && Utilities.SafeConvert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM subsidies WHERE is_valid=1")) > 0)
				{
					OSM = new OfflineSubsidyValuesManager(BL);
					System.Threading.ThreadPool.QueueUserWorkItem((OSM.AddAllTillTransactions), true); //< (O908-3) parallel existing files loading
				}
				AlphanumericKeyboardLayout = null;
				// The flag becomes true when at least one table code differs from its cast to
				// LONG, and false when every code passes.
				useAlphaTableCodes = Utilities.SafeConvert.ToBoolean(ExecuteScalar("SELECT COUNT(*) FROM restaurant_tables WHERE CAST(code AS LONG) != code"));
				cachedValueClosedShiftMaxDays = null;
				BL.PM.RemoveFiscalPlugins(true);
				// Fiscal plugins are removed before the protocol connection is modified and the
				// country-specific overload runs, and the license fields are cleared so they are
				// read again later.
				_dbm.ModifyProtocolConnection(BL, ref transaction, _dbm.ConnectionParameter?.ConnectionString);
				_licenseInfo = null;
				_licenseData = null;
				BL.MC.OverloadConfiguration(BL);
				QUAVORIX.Core.Debug.Trace.Trc("Local database loaded in memory");
				// BL receives the snapshot state first, and only then is the snapshot flag
				// cleared, so the snapshot is reported for this one load only.
				BL.DataAvailable(_dbm.DatabaseSnapshotAvailable);
				_dbm.DatabaseSnapshotAvailable = false;
				BL.RefreshTransactionItems(false);

				// When the fiscal plugin check fails, the frontend is blocked with a warning that
				// names the configured country.
				if (!(BL.PM.IsFiscalPluginVerified()))
				{
					var wfp = new UserInterface.Interfaces.WarningFormParameters(
						Translation.Trl.T("The country of the till '{0}' require a plugin implementing fiscal certification\nand no plugin implementing fiscal certification is loaded!", BL.DB.SystemParameters.Country));
					BlockFrontend(wfp);
				}

				// The result is true whenever this line is reached, including after a failed load.
				// Failure is signalled only through the blocked frontend, the exception flag and
				// the closing of the app.
				return true;
			}
			finally
			{
				// The event fires on every exit, whether the method returns normally or an
				// exception escapes it.
				AfterLoadConfiguration?.Invoke();
			}
		}
	}
}
