/*
 * Loads keyboard layout data for a till layer from the local database and turns rows into display
 * objects: enhanced keys, ABC areas and their keys, info panels, graphic items, layer parameters
 * and dietary reminder images. Layer queries first resolve which till template owns the layer
 * through GetTillTemplateIDForLayer, so a template can reuse layers that its owner template marks
 * as inheritable. Key translations and schedulings are loaded in separate queries and merged into
 * the key arrays afterwards. ABC areas are read once into a cache by InitializeAbcAreaCache, and
 * GetKeyboardAbcAreas reads from it, so the cache must be initialized first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.IO;
using QUAVORIX.Core;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Persist.Base;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Serialization;
using QUAVORIX.Compression;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Core.Configuration;
using QUAVORIX.SharedData;
using System.Xml.Serialization;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository,
        IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {
        /// <summary>
        /// Picks the template whose rows should be read for a layer. For example, if the converted
        /// template is 12 and its owner is 3, and template 3 lists layer 4 as inheritable, layer 4
        /// is read from template 3. Otherwise template 12 is kept, including when the owner has no
        /// entry for the layer or lists it as not inheritable.
        /// </summary>
        private int GetTillTemplateIDForLayer(int layerNum)
        {
            var tillTemplateId = GetConvertedTillTemplateID();

            var tillTemplate = GetTillTemplateByID(tillTemplateId);
            // An OwnerTemplateID of zero or below means the template has no owner, so its own ID
            // is used.
            if (tillTemplate != null && tillTemplate.OwnerTemplateID > 0)
            {
                var ownerTemplate = GetTillTemplateByID(tillTemplate.OwnerTemplateID);
                for (int i = 0; i < ownerTemplate.InheritableLayers.Length; i++)
                {
                    if (ownerTemplate.InheritableLayers[i].LayerNum == layerNum)
                    {
                        if (ownerTemplate.InheritableLayers[i].IsInheritable)
                        {
                            tillTemplateId = tillTemplate.OwnerTemplateID;
                        }
                        // Only the first entry matching the layer number is used, whether or not
                        // it is inheritable.
                        break;
                    }
                }
            }

            return tillTemplateId;
        }

        /// <summary>
        /// Fills the two caller-owned collections rather than returning a result: image ID to
        /// decoded Bitmap, and (type, article or menu ID, image ID) tuples. Entries already present
        /// are kept and not duplicated, so repeated calls only add new rows. Nothing is changed
        /// when the custom_attr_images table is missing or the reminders are turned off.
        /// </summary>
        public void GetImagesReminder(List<Tuple<Type, int, int>> ImagesReminderItemsDictionary, Dictionary<int, Image> ImagesReminderDictionary)
        {
            if (!BL.DB.TableExists("custom_attr_images"))
                return;

            // Because && binds tighter than ||, reminders are on when the shop sets 1, or when the
            // shop leaves 0 and the system parameter is true; any other shop value turns them off.
            if (Shop.EnableImagesReminders == 1 ||
                Shop.EnableImagesReminders == 0 && SystemParameters.EnableImagesReminders)
            {
                string sql;
                // Selects images of custom attributes set to 1 whose category is the dietary
                // allergens or dietary properties category in system_parameters; the format
                // argument fills the image_number filter.
                sql = string.Format(@"SELECT cai.id ID, cai.bitmap_file BITMAP_FILE, ca.id FROM custom_attr_images cai
                                    INNER JOIN custom_attributes ca ON(cai.custom_attribute_id = ca.id)
                                    INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id)
                                    INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id)
                                    WHERE EXISTS(SELECT * FROM system_parameters WHERE (dietary_allergens_id = cac.id OR dietary_properties_id = cac.id))
                                    AND cai.image_number = {0}
                                    AND cad.custom_attribute_value = 1
                                    ORDER BY ca.id ASC", transactionTransmissionTimeout);

                var images = ExecuteDataTable(sql);

                if (images != null)
                {
                    foreach (DataRow row in images.Rows)
                    {
                        if (!ImagesReminderDictionary.ContainsKey(Convert.ToInt32(row["ID"])))
                        {
                            // The BITMAP_FILE column is read as a byte array and decoded into a
                            // Bitmap, which is keyed by image ID for later lookups.
                            ImagesReminderDictionary.Add(Convert.ToInt32(row["ID"]), new Bitmap(new MemoryStream((byte[])row["BITMAP_FILE"])));
                        }
                    }

                    // Uses the same filters as the image query, but joins through articles to link
                    // each article to each of its reminder image IDs.
                    sql = string.Format(@"SELECT art.id ARTICLE_ID, cai.id IMAGE_ID, ca.id FROM custom_attr_images cai INNER JOIN custom_attributes ca ON(cai.custom_attribute_id = ca.id)
                                        INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id)
                                        INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id)
                                        INNER JOIN articles art ON(art.id = cad.article_id)
                                        WHERE EXISTS(SELECT * FROM system_parameters WHERE (dietary_allergens_id = cac.id OR dietary_properties_id = cac.id))
                                        AND cai.image_number = {0}
                                        AND cad.custom_attribute_value = 1
                                        ORDER BY ca.id ASC", transactionTransmissionTimeout);

                    DataTable dataTable = ExecuteDataTable(sql);

                    if (dataTable != null)
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            Tuple<Type, int, int> item = Tuple.Create(typeof(DbArticle), Convert.ToInt32(row["ARTICLE_ID"]), Convert.ToInt32(row["IMAGE_ID"]));

                            // List.Contains compares tuples by value, so the same article and
                            // image pair is added only once, though each check scans the whole
                            // list.
                            if (!ImagesReminderItemsDictionary.Contains(item))
                            {
                                ImagesReminderItemsDictionary.Add(item);
                            }
                        }
                    }

                    // Same as the article query, but joins through menus and tags the tuples with
                    // DbMenu.
                    sql = string.Format(@"SELECT menu.id MENU_ID, cai.id IMAGE_ID, ca.id FROM custom_attr_images cai INNER JOIN custom_attributes ca ON(cai.custom_attribute_id = ca.id)
                                        INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id)
                                        INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id)
                                        INNER JOIN menus menu ON(menu.id = cad.menu_id)
                                        WHERE EXISTS(SELECT * FROM system_parameters WHERE (dietary_allergens_id = cac.id OR dietary_properties_id = cac.id))
                                        AND cai.image_number = {0}
                                        AND cad.custom_attribute_value = 1
                                        ORDER BY ca.id ASC", transactionTransmissionTimeout);

                    DataTable menudataTable = ExecuteDataTable(sql);

                    if (menudataTable != null)
                    {
                        foreach (DataRow row in menudataTable.Rows)
                        {
                            Tuple<Type, int, int> item = Tuple.Create(typeof(DbMenu), Convert.ToInt32(row["MENU_ID"]), Convert.ToInt32(row["IMAGE_ID"]));

                            if (!ImagesReminderItemsDictionary.Contains(item))
                            {
                                ImagesReminderItemsDictionary.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the enhanced keys of a layer in four passes: the base key rows, their
        /// translations, schedulings that apply on the bookkeeping date, and placeholder merging.
        /// Each later pass changes the key objects returned by the first query.
        /// </summary>
        public DbEnhancedKey[] GetKeyboardEnhancedKeys(int layerNum)
        {
            int tillTemplateID = GetTillTemplateIDForLayer(layerNum);

            string sql;
            // The bitmap_file CASE uses the key's own bitmap first, then the article image when
            // the key is an article key (function 2) that shows images, then the menu image for
            // menu keys (function 89). Article conversions are joined only for article keys whose
            // conversion date equals the bookkeeping date.
            sql = string.Format(@"SELECT
k.id,
k.function_num,
k.data_id,
k.secondary_data_id,
k.access_level,
k.fg_color,
k.bg_color,
k.border_color,
k.font_name,
k.font_size,
k.font_attributes,
k.key_text,
k.bitmap_position,
articles.code AS article_code,
CASE WHEN (bitmaps.bitmap_file IS NOT NULL) THEN bitmaps.bitmap_file WHEN (articles.show_image_in_keys = 1) THEN article_images.bitmap_file WHEN (menus.show_image_in_keys = 1) THEN menu_images.bitmap_file END bitmap_file,
bitmaps.transparent as icon_transparent,
article_conversions.from_article_id,
article_conversions.to_article_id,
article_conversions.touch_key_text,
k.location_x,
k.location_y,
k.width,
k.height,
k.fill_mode,
k.corner_topleft,
k.corner_bottomleft,
k.corner_topright,
k.corner_bottomright,
k.draw_shadow,
k.draw_borders,
k.corner_radius,
k.apply_skin,
k.border_width,
k.bitmap_transparency,
0 key_placeholder_id,
k.text_area,
k.left_border,
k.top_border,
k.right_border,
k.bottom_border,
k.bitmap_sizemode
 FROM tilltpl_enhanced_keys k LEFT JOIN bitmaps ON k.bitmap_id=bitmaps.id
   LEFT JOIN article_conversions ON (k.data_id=article_conversions.from_article_id
      AND k.function_num = 2 AND DATE(article_conversions.conversion_date)=DATE('{0}'))
   LEFT JOIN articles ON k.data_id=articles.id and k.function_num=2
   LEFT JOIN article_images ON article_images.article_id = articles.id
   LEFT JOIN menus ON k.data_id = menus.id and k.function_num=89
   LEFT JOIN menu_images ON menu_images.menu_id = menus.id
WHERE k.layer_num={1}
AND k.till_template_id={2}
ORDER BY k.id, COALESCE(article_conversions.shop_id, 0)", BL.BookkeepingDate.ToString("yyyy-MM-dd"), layerNum, tillTemplateID);
            var keys = SelectObjectArray<DbEnhancedKey>(sql, int.MaxValue, false);
            sql = string.Format(@"SELECT l.key_id, l.language_id, l.key_text FROM lan_tilltpl_enhanced_keys l JOIN tilltpl_enhanced_keys k ON l.key_id=k.id WHERE k.layer_num={0}
AND k.till_template_id={1}", layerNum, tillTemplateID);
            DbKeyTranslation[] translations = SelectObjectArray<DbKeyTranslation>(sql, int.MaxValue, false);
            // Sort for faster merges
            translations = translations.OrderBy(i => i.KeyID).ToArray();
            MergeEnhancedTranslations(keys, translations);
            #region Key scheduling
            // time schedulings
            if (TableExists("tilltplenh_keys_scheduling"))
            {
                // Only schedulings whose from_date is on or before the bookkeeping date are read,
                // ordered by key and then by date. Later dates for the same key therefore come
                // last in the array.
                sql = string.Format(@"SELECT s.id, s.key_id, s.from_date, s.function_num, s.data_id, s.secondary_data_id, s.key_text, articles.code AS article_code, 0 key_placeholder_id
 FROM tilltpl_enhanced_keys k JOIN tilltplenh_keys_scheduling s ON s.key_id=k.id    LEFT JOIN articles ON s.data_id=articles.id AND s.function_num=2
WHERE k.layer_num={0}
 AND k.till_template_id={1}
 AND DATE(s.from_date) <= DATE('{2}')
 ORDER BY s.key_id, s.from_date", layerNum, tillTemplateID, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                DbKeyScheduling[] schedulings = SelectObjectArray<DbKeyScheduling>(sql, int.MaxValue, false);
                // translations
                DbSchedulingTranslation[] schedulingsTranslations = null;
                // Scheduling translations stay null when their table is missing, and that null is
                // passed on to the merge.
                if (TableExists("lan_tilltplenh_keys_sched"))
                {
                    sql = string.Format(@"SELECT l.scheduling_id, l.language_id, l.key_text FROM lan_tilltplenh_keys_sched l, tilltpl_enhanced_keys k, tilltplenh_keys_scheduling s WHERE s.key_id=k.id
 AND k.layer_num={0}
 AND k.till_template_id={1}
 AND DATE(s.from_date) <= DATE('{2}')
 AND l.scheduling_id = s.id ORDER BY l.scheduling_id", layerNum, tillTemplateID, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                    schedulingsTranslations = SelectObjectArray<DbSchedulingTranslation>(sql, int.MaxValue, false);
                }

                //Key scheduling articles and menus are merged into enhanced keys
                MergeEnhancedKeyScheduling(keys, schedulings, schedulingsTranslations);
            }
            #endregion
            // MergePlaceHolders takes the base key type, so the array is passed as DbKeyBase[]; it
            // is the same array that is then returned.
            DbKeyBase[] i_keys = keys;
            MergePlaceHolders(i_keys);
            return keys;
        }

        /// <summary>
        /// Initializes the ABC area cache
        /// </summary>
        public void InitializeAbcAreaCache()
        {
            // Replaces any earlier cache. Till areas are keyed
            // "Layer-{layer_num}-{till_template_id}" and popup areas are keyed
            // "Popup-{popup_layer_id}", so for example layer 2 of template 7 is stored under
            // "Layer-2-7".
            this._abcAreaCache = new Dictionary<string, List<DbTillAbcArea>>();

            // get the areas for tills
            string sql = @"SELECT
taa.id,
taa.abc_area_id,
areas.default_abc_id,
taa.location_x,
taa.location_y,
taa.width,
taa.height,
taa.layer_num,
taa.till_template_id,
";
            // The apply_skin column is selected only when the database has it, so the same query
            // works on schemas without that column.
            if (FieldExists("tilltpl_abc_areas", "apply_skin"))
            {
                sql += "taa.apply_skin,\n";
            }
            sql += @"areas.scroll_mode,
areas.background_color,
areas.draw_borders,
areas.margin
FROM tilltpl_abc_areas taa
INNER JOIN abc_areas areas ON taa.abc_area_id = areas.id
ORDER BY taa.id";

            var areas = this.SelectObjectArray<DbTillAbcArea>(sql, int.MaxValue, false);

            foreach (DbTillAbcArea area in areas)
            {
                // The layer and template numbers are read through the LocalDBClassBase indexer, so
                // these columns are needed to build the key even if they are not mapped
                // properties.
                string key = "Layer-" + ((LocalDBClassBase)area)["layer_num"] + "-" + ((LocalDBClassBase)area)["till_template_id"];
                if (this._abcAreaCache.ContainsKey(key))
                {
                    this._abcAreaCache[key].Add(area);
                }
                else
                {
                    var list = new List<DbTillAbcArea>();
                    list.Add(area);
                    this._abcAreaCache.Add(key, list);
                }
            }

            // get the areas for popups
            sql = @"SELECT
paa.id,
paa.abc_area_id,
areas.default_abc_id,
paa.location_x,
paa.location_y,
paa.width,
paa.height,
paa.popup_layer_id,
";
            if (FieldExists("popup_abc_areas", "apply_skin"))
            {
                sql += "paa.apply_skin,\n";
            }
            sql += @"areas.scroll_mode,
areas.background_color,
areas.draw_borders,
areas.margin
FROM popup_abc_areas paa
INNER JOIN abc_areas areas ON paa.abc_area_id = areas.id
";

            // Popup areas have no layer or template columns, so only the popup layer ID goes into
            // their cache key.
            areas = this.SelectObjectArray<DbTillAbcArea>(sql, int.MaxValue, false);

            foreach (DbTillAbcArea area in areas)
            {
                string key = "Popup-" + ((LocalDBClassBase)area)["popup_layer_id"];
                if (this._abcAreaCache.ContainsKey(key))
                {
                    this._abcAreaCache[key].Add(area);
                }
                else
                {
                    var list = new List<DbTillAbcArea>();
                    list.Add(area);
                    this._abcAreaCache.Add(key, list);
                }
            }
        }

        /// <summary>
        /// Returns an empty array when either ABC table is missing or the cache has no entry for
        /// the layer's template. It depends on InitializeAbcAreaCache having filled _abcAreaCache.
        /// </summary>
        public DbTillAbcArea[] GetKeyboardAbcAreas(int layerNum)
        {
            if (!TableExists("tilltpl_abc_areas") || !TableExists("abc_areas"))
            {
                return new DbTillAbcArea[0]; // return empty array instead of null
            }

            int tillTemplateId = GetTillTemplateIDForLayer(layerNum);

            // Must match the key format built in InitializeAbcAreaCache, using the template
            // resolved through inheritance.
            string cacheKey = "Layer-" + layerNum + "-" + tillTemplateId;

            if (this._abcAreaCache.ContainsKey(cacheKey))
            {
                // ToArray copies the list, but the area objects are still shared with the cache.
                // Setting Abc below therefore also changes the cached objects, and each call sets
                // it again.
                var result = this._abcAreaCache[cacheKey].ToArray();

                foreach (var area in result)
                {
                    // DefaultAbc records each area's default only the first time that area is
                    // seen.
                    if (!this.DefaultAbc.ContainsKey(area.AbcAreaID))
                    {
                        this.DefaultAbc.Add(area.AbcAreaID, area.DefaultAbcID);
                    }

                    // Retrieve overriden AbcID if existing
                    int abcId;
                    // An ABC chosen at runtime in CurrentAbc takes precedence over the area's
                    // default one.
                    if (!this.CurrentAbc.TryGetValue(area.AbcAreaID, out abcId))
                    {
                        abcId = area.DefaultAbcID;
                    }

                    // Assign it
                    area.Abc = GetAbcByID(abcId);
                }

                return result;
            }

            return new DbTillAbcArea[0];
        }

        /// <summary>
        /// Finds the language table name for the item table and calls the full overload.
        /// </summary>
        private DbAbcEnhancedKey[] GetAbcEnhancedKeys(int functionNum, string itemTableName)
        {
            return GetAbcEnhancedKeys(functionNum, itemTableName, GetLanguageTableName(itemTableName));
        }

        [Obsolete("From version 7.00 - Please use the overloads without languageTableName parameter")]
        private DbAbcEnhancedKey[] GetAbcEnhancedKeys(int functionNum, string itemTableName, string languageTableName)
        {
            // Combines items linked to a single record with items linked through a record's ABC
            // group. A record can appear in both parts, and the duplicates are removed further
            // down.
            var sql = $@"{GetAbcEnhancedKeysQuery(functionNum, itemTableName, true)}

UNION ALL

{GetAbcEnhancedKeysQuery(functionNum, itemTableName, false)}";

            DbAbcEnhancedKey[] keys = SelectObjectArray<DbAbcEnhancedKey>(sql, int.MaxValue, false);
            // retrieve translations
            if (TableExists(languageTableName))
            {
                // Loads description translations for both kinds of link. The table names and
                // function number are put straight into the SQL text.
                sql = string.Format(@"SELECT i.id, {0}.id key_id, l.language_id, l.description key_text
          FROM abc_items i
          INNER JOIN {0} ON {0}.abc_group_id = i.group_id
          INNER JOIN {1} l ON l.parent_id = {2}.id AND l.field_name = 'DESCRIPTION'
          WHERE function_num = {3}
          UNION
          SELECT i.id, {4}.id key_id, l.language_id, l.description key_text
          FROM abc_items i
          INNER JOIN {5} ON {6}.id = i.data_id
          INNER JOIN {7} l ON l.parent_id = {8}.id AND l.field_name = 'DESCRIPTION'
          WHERE function_num = {9}
          ORDER BY i.id", itemTableName, languageTableName, itemTableName, functionNum, itemTableName, itemTableName, itemTableName, languageTableName, itemTableName, functionNum);

                DbKeyTranslation[] translations = SelectObjectArray<DbKeyTranslation>(sql, int.MaxValue, false);
                MergeEnhancedTranslations(keys, translations);
            }

            // Keeps one key for each ABC and record ID. Rows are sorted by FromDate, newest first,
            // and then by item_priority, where direct items (0) come before group items (1).
            // GroupBy keeps this order, so First takes the best row. For example, if article 40 is
            // in ABC 2 both directly and through its group with the same date, the direct row is
            // kept.
            keys = keys.OrderByDescending(i => i.FromDate).ThenBy(i => i.ItemPriority).GroupBy(i => i.AbcID.ToString() + " " + i.ID.ToString()).Select(i => i.First()).ToArray();
            return keys;
        }

        private string GetAbcEnhancedKeysQuery(int functionNum, string itemTableName, bool joinOnSingleItem)
        {
            // Finds the language table name for the item table and calls the full overload.
            return GetAbcEnhancedKeysQuery(functionNum, itemTableName, GetLanguageTableName(itemTableName), joinOnSingleItem);
        }

        [Obsolete("From version 7.00 - Please use the overloads without languageTableName parameter")]
        private string GetAbcEnhancedKeysQuery(int functionNum, string itemTableName, string languageTableName, bool joinOnSingleItem)
        {
            string validWhereClause = string.Empty;
            if (itemTableName == "articles" || itemTableName == "menus")
            {
                // Only articles and menus have their own valid_from and valid_to dates. These are
                // checked against the bookkeeping date, while the ABC item dates further down are
                // checked against today's date.
                validWhereClause = $@"AND ({itemTableName}.valid_from IS NULL OR DATE({itemTableName}.valid_from) <= {SqlHelper.TO_DATE(this.BL.BookkeepingDate, false)})
          AND ({itemTableName}.valid_to IS NULL OR DATE({itemTableName}.valid_to) >= {SqlHelper.TO_DATE(this.BL.BookkeepingDate, false)}) ";
            }

            string imageJoin = string.Empty;
            string imagePos = "NULL";
            string imageFile = "NULL";
            string hideDesc = "NULL";
            string table2Join = "";
            string desc = itemTableName + ".description";
            if (itemTableName == "articles")
            {
                // Image columns are added only when the image table exists; otherwise position and
                // file stay as the text "NULL".
                if (TableExists("article_images"))
                {
                    imageJoin = "LEFT JOIN article_images ON article_images.article_id = articles.id";
                    imagePos = "CASE WHEN (article_images.bitmap_file IS NOT NULL AND articles.show_image_in_keys = 1) THEN articles.image_position ELSE NULL END";
                    imageFile = "CASE WHEN (articles.show_image_in_keys = 1) THEN article_images.bitmap_file ELSE NULL END";
                }
                hideDesc = "articles.hide_desc_in_abc_area";
            }
            if (itemTableName == "menus")
            {
                if (TableExists("menu_images"))
                {
                    imageJoin = "LEFT JOIN menu_images ON menu_images.menu_id = menus.id";
                    imagePos = "CASE WHEN (menu_images.bitmap_file IS NOT NULL AND menus.show_image_in_keys = 1) THEN menus.image_position ELSE NULL END";
                    imageFile = "CASE WHEN (menus.show_image_in_keys = 1) THEN menu_images.bitmap_file ELSE NULL END";
                }
                hideDesc = "menus.hide_desc_in_abc_area";
            }

            if (TableExists(languageTableName))
            {
                // Joins the description in a single language: the main multilanguage language when
                // multilanguage is on, otherwise the operator's language. COALESCE falls back to
                // the item's own description when no translation row exists.
                table2Join = $@"LEFT JOIN {languageTableName} l
                           ON l.parent_id = {itemTableName}.id
                           AND l.language_id = {(this.MultiLanguageActive ? this.MainMultilanguageLanguageID : Translation.Trl.OperatorLanguageID)}
                           AND l.field_name = 'DESCRIPTION' ";
                desc = "COALESCE(l.description, " + itemTableName + ".description)";
            }

            // Column names and order are matched to DbAbcEnhancedKey, so both queries in the UNION
            // ALL have the same columns. An override item_order for this shop takes precedence
            // over the item's own order. Key properties come from the item, or from the ABC's
            // default when the item has none.
            return $@"
        SELECT
        {itemTableName}.id,
        i.abc_id,
        i.function_num,
        i.valid_from,
        i.valid_to,
        {itemTableName}.id data_id,
        CASE WHEN i.data_id IS NOT NULL THEN 0 ELSE 1 END item_priority,
        {itemTableName}.code item_code,
        COALESCE(o.item_order, i.item_order) item_order,
        NULL secondary_data_id,
        NULL access_level,
        kp.fg_color,
        kp.bg_color,
        kp.border_color,
        kp.font_name,
        kp.font_size,
        kp.font_attributes,
        {desc} key_text,
        {imagePos} bitmap_position,
        {(itemTableName == "articles" ? "articles.code" : "NULL")} article_code,
        {imageFile} bitmap_file,
        {hideDesc} hide_desc_in_abc_area,
        NULL icon_transparent,
        NULL from_article_id,
        NULL to_article_id,
        NULL touch_key_text,
        NULL location_x,
        NULL location_y,
        NULL width,
        NULL height,
        kp.fill_mode,
        kp.corner_topleft,
        kp.corner_bottomleft,
        kp.corner_topright,
        kp.corner_bottomright,
        kp.draw_shadow,
        kp.draw_borders,
        kp.corner_radius,
        kp.apply_skin,
        kp.border_width,
        kp.left_border,
        kp.top_border,
        kp.right_border,
        kp.bottom_border,
        kp.bitmap_sizemode,
        kp.text_area,
        kp.bitmap_transparency,
        0 key_placeholder_id 
        FROM abc_items i
        INNER JOIN abc ON i.abc_id = abc.id
        LEFT JOIN abc_item_overrides o ON o.abc_item_id = i.id AND o.shop_id = {this.Shop.ID}
        LEFT JOIN key_properties kp ON COALESCE(i.key_properties_id, abc.default_key_properties_id) = kp.id
        INNER JOIN {itemTableName} ON {itemTableName}.{(joinOnSingleItem ? "id = i.data_id" : "abc_group_id = i.group_id")}
        {table2Join} 
        {imageJoin} 
        WHERE function_num = {functionNum} 
        AND (i.valid_from IS NULL OR DATE(i.valid_from) <= {SqlHelper.TO_DATE(DateTime.Today, false)}) 
        AND (i.valid_to IS NULL OR DATE(i.valid_to) >= {SqlHelper.TO_DATE(DateTime.Today, false)}) 
        {validWhereClause} ";
        }

        /// <summary>
        /// Loads the layer's info panels from the resolved template and attaches their
        /// translations. The translations are sorted by parent_id, which the merge depends on.
        /// </summary>
        public DbTillInfoText[] GetKeyboardInfoPanels(int layerNum)
        {
            int tillTemplateID = GetTillTemplateIDForLayer(layerNum);

            string sql;

            sql = string.Format(@"SELECT
i.id,
i.function_num,
i.data_id,
i.border_style,
i.title_text title_text,
i.title_position,
i.title_fg_color,
i.title_bg_color,
i.title_font_name,
i.title_font_size,
i.title_font_attributes,
i.fg_color,
i.bg_color,
i.border_color,
i.font_name,
i.font_size,
i.font_attributes,
i.text text,
i.bitmap_position,
bitmaps.bitmap_file,
bitmaps.transparent as icon_transparent,
i.location_x,
i.location_y,
i.width,
i.height,
i.apply_skin
FROM tilltpl_info_texts i LEFT JOIN bitmaps ON i.bitmap_id=bitmaps.id
WHERE i.till_template_id={0}
AND i.layer_num={1}
ORDER BY i.id", tillTemplateID, layerNum);

            DbTillInfoText[] infoTexts = SelectObjectArray<DbTillInfoText>(sql, int.MaxValue, false);

            sql = string.Format(@"SELECT language_id, parent_id, field_name, description FROM lan_tilltpl_info_texts WHERE parent_id IN (SELECT id FROM tilltpl_info_texts WHERE till_template_id={0} AND layer_num={1}) ORDER BY parent_id, language_id, field_name", tillTemplateID, layerNum);

            DbTillInfoTextTranslation[] translations = SelectObjectArray<DbTillInfoTextTranslation>(sql, int.MaxValue, false);

            MergeInfoTextTranslations(infoTexts, translations);
            return infoTexts;
        }

        /// <summary>
        /// Goes through translations one run at a time, where a run is a set of neighbouring rows
        /// with the same ParentID, and copies each run into the info text with that ID. The input
        /// must be sorted by ParentID, or one parent's rows are split and only the last run is
        /// kept. For example, parents [5,5,7] give t=0 to v=2, which is two rows for text 5, and
        /// then t=2 to v=3, which is one row for text 7. An empty array does nothing.
        /// </summary>
        protected static void MergeInfoTextTranslations(DbTillInfoText[] infoTexts, DbTillInfoTextTranslation[] translations)
        {
            int v;
            for (int t = 0; t < translations.Length; t = v)
            {
                v = t;
                int lastID = translations[t].ParentID;
                // The break at the end of the array stops v from reading past the last row. It
                // leaves v equal to the array length, and that ends the outer loop.
                while (lastID == translations[v].ParentID)
                {
                    v++;
                    if (v >= translations.Length)
                        break;
                }
                for (int i = 0; i < infoTexts.Length; i++)
                {

                    if (infoTexts[i].ID == lastID)
                    {
                        // The Translations array is replaced, not added to, and runs with no
                        // matching info text are ignored.
                        infoTexts[i].Translations = new DbTillInfoTextTranslation[v - t];
                        for (int j = 0; j < infoTexts[i].Translations.Length; j++)
                            infoTexts[i].Translations[j] = translations[t + j];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every info text detail row with its optional bitmap, with no template or layer
        /// filter. Rows are ordered by info text and then by operation.
        /// </summary>
        public DbInfoTextDetail[] GetAvailableInfoTexts()
        {
            string sql;
            sql = string.Format(@"SELECT
info_text_details.id,
info_text_details.info_text_id,
info_text_details.operation_id,
info_text_details.operation_param,
info_text_details.text,
info_text_details.use_detail_image,
bitmaps.bitmap_file,
bitmaps.transparent as icon_transparent
FROM info_text_details LEFT JOIN bitmaps ON info_text_details.bitmap_id=bitmaps.id
ORDER BY info_text_details.info_text_id, info_text_details.operation_id");
            return SelectObjectArray<DbInfoTextDetail>(sql, int.MaxValue, false);
        }

        /// <summary>
        /// Reads the shape items of the layer from the resolved template. These rows need no
        /// translations or merging.
        /// </summary>
        public DbTillGraphicControl[] GetKeyboardGraphicControls(int layerNum)
        {

            int tillTemplateID = GetTillTemplateIDForLayer(layerNum);

            string sql;
            sql = string.Format(@"SELECT
id,
graphic_type,
border_color,
fill_color,
radius,
arrow_shape,
line_direction,
border_width,
location_x,
location_y,
width,
height
FROM tilltpl_graphic_items
WHERE layer_num={0}
AND till_template_id={1}
ORDER BY id", layerNum, tillTemplateID);

            return SelectObjectArray<DbTillGraphicControl>(sql, int.MaxValue, false);
        }


        /// <summary>
        /// Returns null when there is no converted till template. It also returns null when reading
        /// the template parameters throws; the error is only logged, so callers must handle null.
        /// </summary>
        public DbTillLayerParameter GetLayerParameters(int layerNum)
        {
            // see if the required layer is available in the template, then return it.
            if (GetConvertedTillTemplateID() > 0)
            {
                try
                {
                    return GetTillTemplateLayerParameters(layerNum);
                }
                catch (Exception ex)
                {
                    Trace.Log("**** Error while retrieving parameters from template with ID {0}. Loading standard parameters.\nError: {1}",
                        new object[] { GetConvertedTillTemplateID(), ex.Message });
                }
            }

            return null;
        }

    }
}
