/*
 * Reads keyboard and popup layer layouts from the local database and builds arrays of keys, info
 * panels, graphic controls, ABC areas and device areas, plus voucher, digital payment, font and
 * column lookups. Each getter builds a SQL string with its layer number or ID written into it,
 * then maps the rows with SelectObjectArray or SelectObject. GetPopupLayerData calls the popup
 * getters in turn and checks that the layer has keys and, when needed, a close key. For popup keys
 * the order is fixed: base rows first, then translations, then date-based scheduling, then
 * placeholder conversions, so each later step overwrites the earlier ones. ABC areas come only
 * from _abcAreaCache, and fonts and columns come from arrays already held by the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Local database
    /// </summary>
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {
        /// <summary>
        /// Loads the device areas of one layer of a till template and fills each area's
        /// TillDeviceAreaItems with its own query, so a layer with n areas costs n+1 queries.
        /// </summary>
        public DbTillDeviceArea[] GetKeyboardDeviceAreas(int layerNum)
        {
            // Both tables are needed because the per-area item query reads the second one; if
            // either is missing an empty array is returned and no query is run.
            if(!TableExists("tilltpl_device_areas") || !TableExists("tilltpl_device_area_items"))
            {
                return new DbTillDeviceArea[]{};
            }
            
            // The template ID comes from GetTillTemplateIDForLayer, so the same layer number can
            // give different areas depending on the template that helper resolves.
            var tillTplID = GetTillTemplateIDForLayer(layerNum);
            var query = "SELECT id\n" +
                        ",location_x,\n" +
                        "location_y,\n" +
                        "width,\n" +
                        "height,\n" +
                        "font_name,\n" +
                        "font_size,\n" +
                        "font_attributes,\n" +
                        "fg_color,\n" +
                        "bg_color,\n" +
                        "image_size,\n" +
                        "ok_color,\n" +
                        "ok_color_opacity,\n" +
                        "warning_color,\n" +
                        "warning_color_opacity,\n" +
                        "error_color,\n" +
                        "error_color_opacity,\n" +
                        "disabled_color,\n" +
                        "disabled_color_opacity \n" +
                        "FROM tilltpl_device_areas \n" +
                        $"WHERE layer_num = {layerNum} AND till_template_id = {tillTplID}";
            
            // Areas come back in the database's row order, because the query has no ORDER BY.
            var deviceAreas = SelectObjectArray<DbTillDeviceArea>(query);

            foreach (var deviceArea in deviceAreas)
            {
                // The LEFT JOIN keeps items that have no custom bitmap; for those,
                // custom_bitmap_file is null instead of the item being dropped.
                query = "SELECT tilltpl_device_area_items.id, \n" +
                        "tilltpl_device_area_items.device_type, \n" +
                        "tilltpl_device_area_items.order_num, \n" +
                        "tilltpl_device_area_items.show_text, \n" +
                        "tilltpl_device_area_items.device_text, \n" +
                        "b.bitmap_file AS custom_bitmap_file \n" +
                        "FROM tilltpl_device_area_items\n" +
                        "LEFT JOIN bitmaps b ON tilltpl_device_area_items.custom_bitmap_id = b.id " +
                        $"WHERE tilltpl_device_area_id = {deviceArea.ID}";
                // Each area gets its own item array, which is empty when the area has no items.
                deviceArea.TillDeviceAreaItems = SelectObjectArray<DbTillDeviceAreaItem>(query);
            }
            
            return deviceAreas;
        }
        /// <summary>
        /// Returns the single parameter row for a layer of the resolved till template; the LEFT
        /// JOIN on bitmaps keeps layers without a background bitmap, leaving bitmap_file and
        /// icon_transparent null.
        /// </summary>
        private DbTillLayerParameter GetTillTemplateLayerParameters(int layerNum)
        {
            int tillTplID = GetTillTemplateIDForLayer(layerNum);
            string query = string.Format(
                "SELECT\n" +
                "tilltpl_layer_parameters.id,\n" +
                "tilltpl_layer_parameters.till_template_id,\n" +
                "tilltpl_layer_parameters.layer_num,\n" +
                "tilltpl_layer_parameters.label,\n" +
                "tilltpl_layer_parameters.selling_list_x,\n" +
                "tilltpl_layer_parameters.selling_list_y,\n" +
                "tilltpl_layer_parameters.selling_list_width,\n" +
                "tilltpl_layer_parameters.selling_list_height,\n" +
                "tilltpl_layer_parameters.selling_list_scrollsize,\n" +
                "tilltpl_layer_parameters.selling_list_scalefont,\n" +
                "tilltpl_layer_parameters.op_display_x,\n" +
                "tilltpl_layer_parameters.op_display_y,\n" +
                "tilltpl_layer_parameters.op_display_width,\n" +
                "tilltpl_layer_parameters.op_display_height,\n" +
                "tilltpl_layer_parameters.op_display_fgcolor,\n" +
                "tilltpl_layer_parameters.op_display_bgcolor,\n" +
                "tilltpl_layer_parameters.print_buttons_x,\n" +
                "tilltpl_layer_parameters.print_buttons_y,\n" +
                "tilltpl_layer_parameters.print_buttons_width,\n" +
                "tilltpl_layer_parameters.print_buttons_height,\n" +
                "tilltpl_layer_parameters.printbtn_fg_color,\n" +
                "tilltpl_layer_parameters.printbtn_bg_color,\n" +
                "tilltpl_layer_parameters.bitmap_id,\n" +
                "tilltpl_layer_parameters.bitmap_position,\n" +
                "bitmaps.bitmap_file,\n" +
                "tilltpl_layer_parameters.apply_skin,\n" +
                " display_apply_skin,\n" +
                " listbox_apply_skin,\n" +
                "tilltpl_layer_parameters.background_color_1,\n" +
                "tilltpl_layer_parameters.background_color_2,\n" +
                "tilltpl_layer_parameters.selling_list_backcolor,\n" +
                "tilltpl_layer_parameters.selling_list_altcolor,\n" +
                "bitmaps.transparent as icon_transparent \n" +
                "FROM tilltpl_layer_parameters LEFT JOIN bitmaps ON tilltpl_layer_parameters.bitmap_id=bitmaps.id\n" +
                "WHERE tilltpl_layer_parameters.layer_num={0}\n" +
                "AND tilltpl_layer_parameters.till_template_id={1}\n",
                layerNum,
                tillTplID);
            // The query can match at most one layer_num and till_template_id pair per row set
            // given here, and SelectObject maps it to one object.
            return SelectObject<DbTillLayerParameter>(query);
        }
        /// <summary>
        /// The filter is on popup_layer_id, not on the parameter row's own id, so layerID must be
        /// the popup layer's ID, as in the other popup getters.
        /// </summary>
        public DbPopupLayerParameter GetPopupLayerParameters(int layerID)
        {
            string query = string.Format(
                "SELECT\n" +
                "popup_layer_parameters.id,\n" +
                "popup_layer_parameters.popup_layer_id,\n" +
                "popup_layer_parameters.selling_list_x,\n" +
                "popup_layer_parameters.selling_list_y,\n" +
                "popup_layer_parameters.selling_list_width,\n" +
                "popup_layer_parameters.selling_list_height,\n" +
                "popup_layer_parameters.selling_list_scrollsize,\n" +
                "popup_layer_parameters.op_display_x,\n" +
                "popup_layer_parameters.op_display_y,\n" +
                "popup_layer_parameters.op_display_width,\n" +
                "popup_layer_parameters.op_display_height,\n" +
                "popup_layer_parameters.op_display_fgcolor,\n" +
                "popup_layer_parameters.op_display_bgcolor,\n" +
                "popup_layer_parameters.selling_list_scalefont,\n" +
                "popup_layer_parameters.selling_list_backcolor,\n" +
                "popup_layer_parameters.selling_list_altcolor,\n" +
                "popup_layer_parameters.bitmap_id,\n" +
                "popup_layer_parameters.bitmap_position,\n" +
                "popup_layer_parameters.apply_skin,\n" +
                "popup_layer_parameters.display_apply_skin,\n" +
                "popup_layer_parameters.listbox_apply_skin,\n" +
                "bitmaps.bitmap_file,\n" +
                "popup_layer_parameters.background_color_1,\n" +
                " popup_layer_parameters.background_color_2, bitmaps.transparent as icon_transparent \n" +
                "FROM popup_layer_parameters LEFT JOIN bitmaps ON popup_layer_parameters.bitmap_id=bitmaps.id\n" +
                "WHERE popup_layer_parameters.popup_layer_id={0}", layerID);
            // As with the template version, a popup layer without a bitmap still yields a row
            // through the LEFT JOIN, with null bitmap_file.
            return SelectObject<DbPopupLayerParameter>(query);
        }

        /// <summary>
        /// Retrieves the popup layer data.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="modal">if set to <c>true</c> [modal].</param>
        /// <param name="keys">The keys.</param>
        /// <param name="infoPanels">The information panels.</param>
        /// <param name="graphicControls">The graphic controls.</param>
        public bool GetPopupLayerData(DbPopupLayer layer, bool modal, out DbEnhancedKey[] keys, out DbTillInfoText[] infoPanels, out DbTillGraphicControl[] graphicControls)
        {
            // The ABC and device areas are still loaded and checked by the full overload; this
            // overload only drops them.
            DbTillAbcArea[] abcAreas;
            DbTillDeviceArea[] deviceAreas;
            return GetPopupLayerData(layer, modal, out keys, out infoPanels, out graphicControls, out abcAreas, out deviceAreas);
        }

        public bool GetPopupLayerData(DbPopupLayer layer, bool modal, out DbEnhancedKey[] keys, out DbTillInfoText[] infoPanels, out DbTillGraphicControl[] graphicControls, out DbTillAbcArea[] abcAreas)
        {
            // Same as the shorter overload, keeping the ABC areas and dropping only the device
            // areas.
            DbTillDeviceArea[] deviceAreas;
            return GetPopupLayerData(layer, modal, out keys, out infoPanels, out graphicControls, out abcAreas, out deviceAreas);
        }

        /// <summary>
        /// All five out arrays are assigned before any return, so callers get them even when false
        /// is returned. False is returned only when the layer has no keys of its own and no key in
        /// any ABC area; a missing close key only shows an error and changes the layer.
        /// </summary>
        public bool GetPopupLayerData(DbPopupLayer layer, bool modal, out DbEnhancedKey[] keys, out DbTillInfoText[] infoPanels, out DbTillGraphicControl[] graphicControls, out DbTillAbcArea[] abcAreas, out DbTillDeviceArea[] deviceAreas)
        {
            // Every collection is looked up by layer.ID; the keys already include translations,
            // scheduling and placeholder changes when they come back.
            keys = GetEnhancedPopupLayerKeys(layer.ID);
            infoPanels = GetPopupInfoPanels(layer.ID);
            graphicControls = GetPopupGraphicControls(layer.ID);
            abcAreas = GetPopupAbcAreas(layer.ID);
            deviceAreas = GetPopupDeviceAreas(layer.ID);
            // Example: no direct keys and no ABC areas gives true from All on an empty sequence,
            // so the error is shown and false is returned. If one ABC area holds two enhanced
            // keys, All is false and loading goes on.
            if (keys.Length == 0)
                if (abcAreas.All(abcArea => abcArea.Abc.AbcEnhancedKeys.Count == 0))
                {
                    BL.MsgError(Trl.T("The popup layer {0}-{1} doesn't contain any key!",layer.Code,layer.Description));
                    return false;
                }

            // Only layers that neither close by themselves nor run modally need a close key. The
            // loop stops at the first key whose FunctionNum is 31 or 32, so i equals keys.Length
            // only when no key has either value.
            if (!layer.AutoClose && !modal)
            {
                int i;
                for (i = 0; i < keys.Length; ++i)
                    if (keys[i].FunctionNum == 31 || keys[i].FunctionNum == 32)
                        break;
                // Example: three keys with functions 2, 2 and 89 leave i at 3, so the error is
                // shown. AutoClose is then set on the caller's own layer object, and the method
                // still returns true.
                if (i == keys.Length)
                {
                    BL.MsgError(Trl.T("The popup layer {0}-{1} doesn't the popup close key!",layer.Code, layer.Description));
                    layer.AutoClose = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Looks a popup layer up by its primary key with all columns mapped onto DbPopupLayer.
        /// </summary>
        public DbPopupLayer GetPopupLayerByID(int ID)
        {
            string query = string.Format("SELECT * FROM popup_layers WHERE id={0}", ID);
            return SelectObject<DbPopupLayer>(query);
        }

        /// <summary>
        /// Same as the ID lookup, but matches the integer code column instead.
        /// </summary>
        public DbPopupLayer GetPopupLayerByCode(int code)
        {
            string query = string.Format("SELECT * FROM popup_layers WHERE code={0}", code);
            return SelectObject<DbPopupLayer>(query);
        }

        /// <summary>
        /// Gets the enhanced popup layer keys.
        /// </summary>
        /// <param name="layerID">The layer ID.</param>
        public DbEnhancedKey[] GetEnhancedPopupLayerKeys(int layerID)
        {
            // The CASE picks the key image in order: the key's own bitmap, then the article image
            // when the article has show_image_in_keys set, then the menu image the same way,
            // otherwise null. Articles are joined only for function 2 and menus only for 89.
            // Conversions are joined only for function 2 and only when their date equals the
            // bookkeeping date. A key that matches several conversion or image rows comes back
            // once per match. The ORDER BY sorts by position, then by shop_id, with missing
            // conversions sorted as 0.
            string query = string.Format(
                "SELECT\n" +
                "epk.id,\n" +
                "epk.function_num,\n" +
                "epk.data_id,\n" +
                "epk.secondary_data_id,\n" +
                "epk.access_level,\n" +
                "epk.fg_color,\n" +
                "epk.bg_color,\n" +
                "epk.border_color,\n" +
                "epk.font_name,\n" +
                "epk.font_size,\n" +
                "epk.font_attributes,\n" +
                "epk.key_text,\n" +
                "epk.bitmap_position,\n" +
                "articles.code AS article_code,\n" +
                "CASE WHEN (bitmaps.bitmap_file IS NOT NULL) THEN bitmaps.bitmap_file \n" +
                "     WHEN (articles.show_image_in_keys = 1) THEN article_images.bitmap_file \n" +
                "     WHEN (menus.show_image_in_keys = 1) THEN menu_images.bitmap_file \n" +
                "END bitmap_file,\n" +
                "bitmaps.transparent as icon_transparent,\n" +
                "article_conversions.from_article_id,\n" +
                "article_conversions.to_article_id,\n" +
                "article_conversions.touch_key_text,\n" +
                "epk.location_x,\n" +
                "epk.location_y,\n" +
                "epk.width,\n" +
                "epk.height,\n" +
                "epk.fill_mode,\n" +
                "epk.corner_topleft,\n" +
                "epk.corner_bottomleft,\n" +
                "epk.corner_topright,\n" +
                "epk.corner_bottomright,\n" +
                "epk.draw_shadow,\n" +
                "epk.draw_borders,\n" +
                "epk.corner_radius,\n" +
                "epk.apply_skin,\n" +
                "epk.border_width,\n" +
                "epk.bitmap_transparency,\n" +
                "epk.left_border,\n" +
                "epk.top_border,\n" +
                "epk.right_border,\n" +
                "epk.bottom_border,\n" +
                "epk.bitmap_sizemode,\n" +
                "epk.text_area,\n" +
                "0 key_placeholder_id\n" +
                "FROM enhanced_popup_keys epk LEFT JOIN bitmaps ON epk.bitmap_id=bitmaps.id\n" +
                "   LEFT JOIN article_conversions ON (epk.data_id=article_conversions.from_article_id" +
                "      AND epk.function_num = 2 AND DATE(article_conversions.conversion_date)=DATE('{1}'))\n" +
                "   LEFT JOIN articles ON epk.data_id=articles.id AND epk.function_num=2\n" +
                "   LEFT JOIN article_images ON article_images.article_id = articles.id\n" +
                "   LEFT JOIN menus ON epk.data_id = menus.id and epk.function_num=89\n" +
                "   LEFT JOIN menu_images ON menu_images.menu_id = menus.id\n" +
                "WHERE epk.popup_layer_id={0}\n" +
                "ORDER BY epk.location_y, epk.location_x, COALESCE(article_conversions.shop_id, 0)",
                layerID, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
            // key_placeholder_id is selected as a constant 0 so the field always maps;
            // MergePlaceHolders sets it later for article placeholders.
            DbEnhancedKey[] keys = SelectObjectArray<DbEnhancedKey>(query);

            // The ORDER BY on k.id keeps each key's translations next to each other, which
            // MergeEnhancedTranslations needs because it reads them in runs of equal KeyID.
            query = string.Format("SELECT l.key_id, l.language_id, l.key_text FROM enhanced_popup_keys k, lan_enhanced_popup_keys l " +
                                  "WHERE k.popup_layer_id={0} AND l.key_id=k.id ORDER BY k.id", layerID);
            DbKeyTranslation[] translations = SelectObjectArray<DbKeyTranslation>(query);
            MergeEnhancedTranslations(keys, translations);

            // Scheduling is applied only where its table exists. The query keeps rows starting on
            // or before the bookkeeping date and orders them by key, then start date, so for each
            // key the latest row that applies comes last.
            if(TableExists("popenh_keys_scheduling"))
            {
                query = string.Format("SELECT s.id, s.key_id, s.from_date, s.function_num, s.data_id, s.secondary_data_id, s.key_text, articles.code AS article_code, 0 AS key_placeholder_id\n" +
                                      " FROM enhanced_popup_keys k, popenh_keys_scheduling s" +
                                      "    LEFT JOIN articles ON s.data_id=articles.id AND s.function_num=2\n" +
                                      "WHERE s.key_id=k.id\n" +
                                      " AND k.popup_layer_id={0}\n" +
                                      " AND DATE(s.from_date) <= DATE('{1}')\n" +
                                      " ORDER BY s.key_id, s.from_date", layerID, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                DbKeyScheduling[] schedulings = SelectObjectArray<DbKeyScheduling>(query);
                // This stays null when the scheduling translation table is missing;
                // GetSchedulingTranslations then returns null, so each scheduled key ends with
                // Translations null.
                DbSchedulingTranslation[] schedulingTranslations = null;
                if(TableExists("lan_popenh_keys_sched"))
                {
                    // The ORDER BY on scheduling_id lets GetSchedulingTranslations stop scanning
                    // once it passes the ID it is looking for.
                    query = string.Format("SELECT l.scheduling_id, l.language_id, l.key_text FROM lan_popenh_keys_sched l, enhanced_popup_keys k, popenh_keys_scheduling s WHERE s.key_id=k.id\n" +
                                          " AND k.popup_layer_id={0}\n" +
                                          " AND DATE(s.from_date) <= DATE('{1}')\n" +
                                          " AND l.scheduling_id = s.id ORDER BY l.scheduling_id", layerID, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                    schedulingTranslations = SelectObjectArray<DbSchedulingTranslation>(query);
                }

                // Scheduling runs after the base translations, so a scheduled key's translations
                // replace the ones merged before.
                MergeEnhancedKeyScheduling(keys, schedulings, schedulingTranslations);
            }

            // The enhanced key array is passed as a DbKeyBase array, so MergePlaceHolders changes
            // the same key objects that are returned.
            DbKeyBase[] keyBases = keys;
            // Placeholders are resolved last, so a placeholder conversion overrides both the
            // scheduled values and the translations of a key.
            MergePlaceHolders(keyBases);

            return keys;
        }

        /// <summary>
        /// Loads the info panels of a popup layer ordered by id, with an optional bitmap taken from
        /// the LEFT JOIN.
        /// </summary>
        public DbTillInfoText[] GetPopupInfoPanels(int layerID)
        {
            string query = string.Format("SELECT\n" +
                                         "popup_info_texts.id,\n" +
                                         "popup_info_texts.function_num,\n" +
                                         "popup_info_texts.data_id,\n" +
                                         "popup_info_texts.border_style,\n" +
                                         "popup_info_texts.title_text,\n" +
                                         "popup_info_texts.title_position,\n" +
                                         "popup_info_texts.title_fg_color,\n" +
                                         "popup_info_texts.title_bg_color,\n" +
                                         "popup_info_texts.title_font_name,\n" +
                                         "popup_info_texts.title_font_size,\n" +
                                         "popup_info_texts.title_font_attributes,\n" +
                                         "popup_info_texts.fg_color,\n" +
                                         "popup_info_texts.bg_color,\n" +
                                         "popup_info_texts.font_name,\n" +
                                         "popup_info_texts.font_size,\n" +
                                         "popup_info_texts.font_attributes,\n" +
                                         "popup_info_texts.text,\n" +
                                         "popup_info_texts.bitmap_position,\n" +
                                         "bitmaps.bitmap_file,\n" +
                                         "bitmaps.transparent as icon_transparent,\n" +
                                         "popup_info_texts.location_x,\n" +
                                         "popup_info_texts.location_y,\n" +
                                         "popup_info_texts.width,\n" +
                                         "popup_info_texts.height,\n" +
                                         "popup_info_texts.apply_skin \n" +
                                         "FROM popup_info_texts LEFT JOIN bitmaps ON popup_info_texts.bitmap_id=bitmaps.id\n" +
                                         "WHERE popup_info_texts.popup_layer_id={0}\n" +
                                         "ORDER BY popup_info_texts.id", layerID);
            DbTillInfoText[] panels = SelectObjectArray<DbTillInfoText>(query);

            // The INNER JOIN returns translation rows only for panels that have them, ordered by
            // parent_id, for MergeInfoTextTranslations to attach to the panels.
            query = string.Format("SELECT lan_popup_info_texts.* FROM popup_info_texts " +
                                  " INNER JOIN lan_popup_info_texts ON popup_info_texts.id = lan_popup_info_texts.parent_id" +
                                  " WHERE popup_info_texts.popup_layer_id = {0}" +
                                  " ORDER BY lan_popup_info_texts.parent_id", layerID);
            DbTillInfoTextTranslation[] translations = SelectObjectArray<DbTillInfoTextTranslation>(query);
            MergeInfoTextTranslations(panels, translations);

            return panels;
        }

        /// <summary>
        /// Graphic items have no translations or bitmaps, so one query ordered by id is enough.
        /// </summary>
        public DbTillGraphicControl[] GetPopupGraphicControls(int layerID)
        {
            string query = string.Format("SELECT\n" +
                                         "popup_graphic_items.id,\n" +
                                         "popup_graphic_items.graphic_type,\n" +
                                         "popup_graphic_items.border_color,\n" +
                                         "popup_graphic_items.fill_color,\n" +
                                         "popup_graphic_items.radius,\n" +
                                         "popup_graphic_items.arrow_shape,\n" +
                                         "popup_graphic_items.line_direction,\n" +
                                         "popup_graphic_items.border_width,\n" +
                                         "popup_graphic_items.location_x,\n" +
                                         "popup_graphic_items.location_y,\n" +
                                         "popup_graphic_items.width,\n" +
                                         "popup_graphic_items.height\n" +
                                         "FROM popup_graphic_items\n" +
                                         "WHERE popup_graphic_items.popup_layer_id={0}\n" +
                                         "ORDER BY popup_graphic_items.id", layerID);
            DbTillGraphicControl[] panels = SelectObjectArray<DbTillGraphicControl>(query);

            return panels;
        }

        /// <summary>
        /// ABC areas are not queried here even though the tables are checked; they are read from
        /// _abcAreaCache under the key "Popup-" plus the layer ID, and a cache miss returns an
        /// empty array.
        /// </summary>
        public DbTillAbcArea[] GetPopupAbcAreas(int layerID, bool loadDefaultAbc = false)
        {
            if(!TableExists("popup_abc_areas") || !TableExists("abc_areas"))
            {
                return new DbTillAbcArea[]{};
            }
            
            string popupAbcArea = "Popup-"+layerID;
            if (_abcAreaCache.ContainsKey(popupAbcArea))
            {
                // ToArray gives a new array, but it holds the same area objects, so assigning Abc
                // below also changes the entries kept in the cache.
                DbTillAbcArea[] abcAreas = _abcAreaCache[popupAbcArea].ToArray();
                foreach (var f in abcAreas)
                {
                    // The first time an area is seen, its default ABC is recorded; an entry
                    // already in DefaultAbc is never replaced.
                    if (!DefaultAbc.ContainsKey(f.AbcAreaID))
                    {
                        DefaultAbc.Add(f.AbcAreaID, f.DefaultAbcID);
                    }
                    int currentAbc;
                    if (!CurrentAbc.TryGetValue(f.AbcAreaID, out currentAbc))
                        currentAbc = f.DefaultAbcID;
                    // Example: area 5 with default 10 and CurrentAbc[5] = 12 loads ABC 12, or ABC
                    // 10 when loadDefaultAbc is true. With no CurrentAbc entry it loads 10 either
                    // way.
                    f.Abc = GetAbcByID(loadDefaultAbc ? f.DefaultAbcID : currentAbc);
                }

                return abcAreas;
            }
            else
            {
                return new DbTillAbcArea[]{};
            }
        }

        /// <summary>
        /// Same two-step load as GetKeyboardDeviceAreas, but areas are filtered directly by popup
        /// layer ID, with no till template lookup.
        /// </summary>
        public DbTillDeviceArea[] GetPopupDeviceAreas(int layerID)
        {
            if(!TableExists("popup_device_areas") || !TableExists("popup_device_area_items"))
            {
                return new DbTillDeviceArea[]{};
            }
            
            var query = "SELECT id\n" +
                        ",location_x,\n" +
                        "location_y,\n" +
                        "width,\n" +
                        "height,\n" +
                        "font_name,\n" +
                        "font_size,\n" +
                        "font_attributes,\n" +
                        "fg_color,\n" +
                        "bg_color,\n" +
                        "image_size,\n" +
                        "ok_color,\n" +
                        "ok_color_opacity,\n" +
                        "warning_color,\n" +
                        "warning_color_opacity,\n" +
                        "error_color,\n" +
                        "error_color_opacity,\n" +
                        "disabled_color,\n" +
                        "disabled_color_opacity \n" +
                        "FROM popup_device_areas \n" +
                        $"WHERE popup_layer_id = {layerID}";
            
            var deviceAreas = SelectObjectArray<DbTillDeviceArea>(query);

            foreach (var deviceArea in deviceAreas)
            {
                query = "SELECT popup_device_area_items.id, \n" +
                        "popup_device_area_items.device_type, \n" +
                        "popup_device_area_items.order_num, \n" +
                        "popup_device_area_items.show_text, \n" +
                        "popup_device_area_items.device_text, \n" +
                        "b.bitmap_file AS custom_bitmap_file \n" +
                        "FROM popup_device_area_items\n" +
                        "LEFT JOIN bitmaps b ON popup_device_area_items.custom_bitmap_id = b.id " +
                        $"WHERE popup_device_area_id = {deviceArea.ID}";
                deviceArea.TillDeviceAreaItems = SelectObjectArray<DbTillDeviceAreaItem>(query);
            }
            
            return deviceAreas;
        }

        /// <summary>
        /// Walks the sorted translations in runs of equal KeyID and copies each run into every key
        /// with that ID whose FromArticleID is 0. Keys built from a conversion keep whatever
        /// translations they had. Example: KeyIDs [4, 4, 7] give key 4 two entries (i=0, j=2) and
        /// key 7 one (i=2, j=3). An empty array does nothing.
        /// </summary>
        private void MergeEnhancedTranslations(DbEnhancedKey[] keys, DbKeyTranslation[] translations)
        {
            for (int i = 0; i < translations.Length;)
            {
                int j = i;
                DbKeyTranslation translation = translations[i];
                // The break stops j from going past the end when the last run reaches the final
                // element.
                while (translation.KeyID == translations[j].KeyID)
                {
                    ++j;
                    if (j >= translations.Length)
                        break;
                }

                for(int k=0;k<keys.Length;++k)
                {
                    if(keys[k].ID == translation.KeyID && keys[k].FromArticleID == 0)
                    {
                        // Each matching key gets its own new array, so duplicate rows for the same
                        // key ID each hold a separate copy of the run.
                        keys[k].Translations = new DbKeyTranslation[j-i];
                        for (int n=0;n<keys[k].Translations.Length;++n)
                        {
                            keys[k].Translations[n] = translations[i+n];
                        }
                    }
                }

                i = j;
            }
        }

        /// <summary>
        /// Collects the translations of one scheduling row and gives them back as key translations
        /// carrying the key's ID. It returns null on null or empty input and when nothing matches.
        /// </summary>
        private DbKeyTranslation[] GetSchedulingTranslations(int schedulingID, int keyID, DbSchedulingTranslation[] schedulingTranslations)
        {
            if(schedulingTranslations == null || schedulingTranslations.Length == 0)
            {
                return null;
            }

            List<DbSchedulingTranslation> translations = new List<DbSchedulingTranslation>();
            for (int i = 0; i < schedulingTranslations.Length; ++i)
            {
                // Input is sorted by SchedulingID, so the scan stops at the first larger ID; any
                // matches come before it.
                if (schedulingTranslations[i].SchedulingID > schedulingID)
                {
                    break;
                }

                if (schedulingTranslations[i].SchedulingID == schedulingID)
                {
                    translations.Add(schedulingTranslations[i]);
                }
            }
            
            if(translations.Count == 0)
            {
                return null;
            }

            DbKeyTranslation[] result = new DbKeyTranslation[translations.Count];
            int index = 0;
            foreach (var translation in translations)
            {
                DbKeyTranslation scheduleTranslation = new DbKeyTranslation();
                scheduleTranslation.KeyID = keyID;
                scheduleTranslation.LanguageID = translation.LanguageID;
                scheduleTranslation.KeyText = translation.KeyText;
                result[index++] = scheduleTranslation;
            }

            return result;
        }

        /// <summary>
        /// Only keys with FunctionNum 20 are changed, using the first PlaceholderConversions entry
        /// whose KeyPlaceholderID equals the key's DataID. A non-zero ToMenuID wins over
        /// ToArticleID, and with neither set, the conversion's own function and data are copied.
        /// Any match clears Translations. With no match, or with PlaceholderConversions null,
        /// FunctionNum is set to 0.
        /// </summary>
        private void MergePlaceHolders(DbKeyBase[] keys)
        {
            foreach (var key in keys)
            {
                if (key.FunctionNum == 20)
                {
                    bool foundPlaceholder = false;
                    if (PlaceholderConversions != null)
                    {
                        for (int i = 0; i < PlaceholderConversions.Length; i++)
                        {
                            if (PlaceholderConversions[i].KeyPlaceholderID == key.DataID)
                            {
                                if (PlaceholderConversions[i].ToMenuID != 0)
                                {
                                    key.FunctionNum = 89;
                                    key.DataID = PlaceholderConversions[i].ToMenuID;
                                    // For menu and article targets, an empty conversion text falls
                                    // back to the target's description.
                                    if(!string.IsNullOrEmpty(PlaceholderConversions[i].KeyText))
                                    {
                                        key.KeyText = PlaceholderConversions[i].KeyText;
                                    }
                                    else
                                    {
                                        key.KeyText = PlaceholderConversions[i].ToMenuDescription;
                                    }
                                }
                                else if (PlaceholderConversions[i].ToArticleID != 0)
                                {
                                    // Only the article branch records the placeholder ID.
                                    // AfterAssignKeyplaceholderArticle is called after all article
                                    // fields are set, so it sees the converted key.
                                    key.KeyPlaceholderID = PlaceholderConversions[i].KeyPlaceholderID;
                                    key.FunctionNum = 2;
                                    key.DataID = PlaceholderConversions[i].ToArticleID;
                                    key.SecondaryDataID = PlaceholderConversions[i].ToUomUnitID;
                                    key.ArticleCode = PlaceholderConversions[i].ToArticleCode;
                                    if (!string.IsNullOrEmpty(PlaceholderConversions[i].KeyText))
                                    {
                                        key.KeyText = PlaceholderConversions[i].KeyText;
                                    }
                                    else
                                    {
                                        key.KeyText = PlaceholderConversions[i].ToArticleDescription;
                                    }

                                    BL.PM.AfterAssignKeyplaceholderArticle(key);
                                }
                                else
                                {
                                    key.FunctionNum = PlaceholderConversions[i].FunctionNum;
                                    key.DataID = PlaceholderConversions[i].DataID;
                                    key.SecondaryDataID = PlaceholderConversions[i].SecondaryDataID;
                                    // In the generic branch an empty conversion text leaves the
                                    // key's existing text unchanged.
                                    if (!string.IsNullOrEmpty(PlaceholderConversions[i].KeyText))
                                    {
                                        key.KeyText = PlaceholderConversions[i].KeyText;
                                    }
                                }

                                key.Translations = null;
                                foundPlaceholder = true;
                                break;
                            }
                        }
                    }

                    if (!foundPlaceholder)
                    {
                        key.FunctionNum = 0;
                    }
                }
            }
        }

        /// <summary>
        /// For each key, scans the schedulings from the start, sorted by KeyID and then FromDate,
        /// and stops at the first row for a larger key. Each row for the key overwrites function,
        /// data, article code, text and translations, so the last row that applies wins. Example:
        /// rows from the 1st and 5th with a bookkeeping date of the 10th leave the 5th's values.
        /// </summary>
        private void MergeEnhancedKeyScheduling(DbEnhancedKey[] keys, DbKeyScheduling[] schedulings, DbSchedulingTranslation[] schedulingTranslations)
        {
            if (schedulings == null || schedulings.Length == 0)
            {
                return;
            }

            // Keys are ordered by position, not ID, so the inner scan restarts at 0 for every key,
            // costing keys times schedulings comparisons.
            for (int i = 0; i < keys.Length; ++i)
            {
                DbEnhancedKey key = keys[i];
                for (int j = 0; j < schedulings.Length; ++j)
                {
                    DbKeyScheduling scheduling = schedulings[j];
                    if (scheduling.KeyID > key.ID)
                    {
                        break;
                    }

                    if (scheduling.KeyID == key.ID)
                    {
                        // This compares full DateTime values, while the query compared dates only;
                        // the first row for the key that starts after BookkeepingDate ends the
                        // scan for that key.
                        if (!(scheduling.FromDate <= BL.BookkeepingDate))
                        {
                            break;
                        }

                        key.FunctionNum = scheduling.FunctionNum;
                        key.DataID = scheduling.DataID;
                        key.SecondaryDataID = scheduling.SecondaryDataID;
                        key.ArticleCode = scheduling.ArticleCode;
                        // KeyText is replaced even when the scheduled text is empty or null.
                        key.KeyText = scheduling.KeyText;
                        key.Translations = GetSchedulingTranslations(scheduling.ID, key.ID, schedulingTranslations);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first held font of the requested type; when none matches, or itemFonts is
        /// null, DbItemFont.DefaultItemFont is returned, so the result is never null from this
        /// method itself.
        /// </summary>
        public DbItemFont GetItemFont(DbItemFont.Types itemType)
        {
            DbItemFont fnt = null;
            if (itemFonts != null)
            {
                for (int i = 0; i < itemFonts.Length; i++)
                {
                    if (itemFonts[i].ItemType == itemType)
                    {
                        fnt = itemFonts[i];
                        break;
                    }
                }
            }
            return fnt ?? DbItemFont.DefaultItemFont;
        }

        /// <summary>
        /// Returns the first column set of the requested type only when it has at least one column;
        /// an empty one gives null without looking at later entries of the same type.
        /// </summary>
        public DbItemColumns GetItemColumns(DbItemColumns.Types itemType)
        {
            if (ItemColumns == null)
                return null;

            for (int i = 0; i < ItemColumns.Length; i++)
            {
                if (ItemColumns[i].ItemType == itemType)
                {
                    if (ItemColumns[i].GetColumns().Count > 0)
                        return ItemColumns[i];
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Takes the voucher from DbCache and then applies CheckItemMultiLanguage to it before
        /// returning.
        /// </summary>
        public DbVoucher GetVoucherByID(int ID)
        {
            var dbVoucher = DbCache.GetItemById<DbVoucher>(ID);
            CheckItemMultiLanguage(dbVoucher);
            return dbVoucher;
        }
        public int GetVoucherIdByCode(string code)
        {
            // 0 stands for no voucher with that code.
            var item = DbCache.GetItemByCode<DbVoucher>(code);
            return item is null ? 0 : item.ID;
        }
        public DbVoucher[] GetVouchers(bool prepaymentOnly, int languageID)
        {
            // A payment ID of 0 means no payment filter.
            return GetVouchers(0, prepaymentOnly, languageID);
        }

        public DbVoucher[] GetVouchers(int paymentID, bool prepaymentOnly, int languageID)
        {
            // "WHERE 1=1" lets each optional filter be appended with a leading AND, whether or not
            // the other filter is present.
            string query = "SELECT * FROM vouchers WHERE 1=1 ";
            if (paymentID != 0)
                query += string.Format("AND payment_id = {0} ", paymentID);
            if (prepaymentOnly)
                query += "AND use_in_prepayment = 1 ";
            query += "ORDER BY code";
            DbVoucher[] vouchers = SelectObjectArray<DbVoucher>(query);
            // Language text is applied to each voucher from lan_vouchers only when multi-language
            // is active; otherwise the base columns are returned as read.
            if (MultiLanguageActive)
            {
                for (int i = 0; i < vouchers.Length; i++)
                    CheckLanguage("lan_vouchers", vouchers[i], languageID);
            }
            return vouchers;
        }

        /// <summary>
        /// Same as GetVoucherByID, but for digital payments.
        /// </summary>
        public DbDigitalPayment GetDigitalPaymentByID(int ID)
        {
            var dbDigitalPayment = DbCache.GetItemById<DbDigitalPayment>(ID);
            CheckItemMultiLanguage(dbDigitalPayment);
            return dbDigitalPayment;
        }
    }
}
