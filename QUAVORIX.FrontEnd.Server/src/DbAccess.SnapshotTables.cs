/*
 * Builds, on each call, a new ordered list of TableSnapshotData entries. Each entry wraps one SQL
 * SELECT against the central database, plus optional index statements, an explicit result table
 * name, a skip-if-missing flag or a till-type list. Nothing is executed here: the queries carry
 * named placeholders such as :TillID, :ShopID, :RegionList, :VisibilityList, :TillType, :TillDate
 * and :AheadDaysNum, which whatever consumes the list must fill in before running them. Most
 * entries narrow rows to the requested tills, shops, regions or visibility criteria, and
 * date-bound entries keep a window around the till date. Two SQL fragments are built once as
 * strings and spliced into several entries, so editing either one changes every query that uses
 * it.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper.DataAccess;
using System.ServiceModel;
using QUAVORIX.Core.Debug;
using System.Collections.Concurrent;
using QUAVORIX.Utilities;
using System.Net.Http;
using System.Runtime.Caching;
using Microsoft.IdentityModel.Tokens;

namespace QUAVORIX.FrontEnd.Server
{
  public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
  {
    /// <summary>
    /// Returns the default snapshot definitions. The method keeps no state of its own, so every
    /// call builds fresh TableSnapshotData objects, and a caller can change the returned entries
    /// without affecting the list a later call produces.
    /// </summary>
    private List<TableSnapshotData> GetDefaultTableSnapshotData()
    {
      // Entries are appended in source order and the returned list keeps that order, so a
      // definition's place in this method is its place for any consumer that walks the list.
      List<TableSnapshotData> tableList = new List<TableSnapshotData>();
      
      // One variable is reused for every entry: each new TableSnapshotData is configured through
      // it, added, and then the variable is pointed at the next one. TableSnapshotData is a class,
      // since the variable starts as null. The list therefore holds references, and a property set
      // on dsInfo before the next assignment still lands on the entry just added.
      TableSnapshotData dsInfo = null;

      // An entry with no placeholder and no WHERE clause copies every row of its table, whichever
      // tills, shops or regions are requested.
      dsInfo = new TableSnapshotData("SELECT * FROM ad_versions");
      tableList.Add(dsInfo);

      // Only five named columns are read, so any other column of ad_license_info46 is not carried
      // unless it is added to this list. The check_mode expression in the system_parameters entry
      // reads license_data from this same table, but on the server side inside its own query.
      dsInfo = new TableSnapshotData("SELECT license_id, license_owner, global_expiry_date, license_data, signature FROM ad_license_info46");
      tableList.Add(dsInfo);

      // Like the license header entry, this reads a fixed column list with no WHERE clause, so
      // every license detail row is included whatever the scope.
      dsInfo = new TableSnapshotData("SELECT id, module_id, is_global, license_mode, show_extra_number FROM ad_license_details46");
      tableList.Add(dsInfo);

      // :TillID sits inside IN (...), so its substituted value must form a valid IN list. The same
      // placeholder shape is used by every per-till entry in the method. Only license rows for the
      // requested tills are kept.
      dsInfo = new TableSnapshotData("SELECT * FROM ad_license_det_tills46 WHERE till_id IN (:TillID)");
      tableList.Add(dsInfo);

      // Per-shop license rows are narrowed the same way through :ShopID. The lower-case "in" has
      // no effect on the SQL, but any text replacement of the placeholder has to match the
      // placeholder name exactly.
      dsInfo = new TableSnapshotData("SELECT * FROM ad_license_det_shops46 WHERE shop_id in (:ShopID)");
      tableList.Add(dsInfo);


      // Only visibility criteria whose id is in :VisibilityList are kept, and that same list
      // narrows most entries that follow. The index is declared UNIQUE on id, so the rows this
      // query returns must have distinct ids for the index statement to succeed.
      dsInfo = new TableSnapshotData("SELECT * FROM visibility_criteria WHERE id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_visibility_criteria ON visibility_criteria(id)");
      tableList.Add(dsInfo);


      // Appends a computed check_mode column to every system_parameters row. The CASE tests the
      // license rows in order: 1 if any license_data contains '<InternalLicense>true', else 2 if
      // any contains '<Demo>true', else 0. For example, with one internal and one demo license
      // present, the first WHEN matches and check_mode is 1. The LIKE patterns match anywhere in
      // the text, and the counts span the whole license table, so every system_parameters row gets
      // the same value.
      dsInfo = new TableSnapshotData("SELECT system_parameters.*, \r\n" +
                                      "CASE WHEN (SELECT COUNT(*) FROM ad_license_info46 WHERE license_data LIKE '%<InternalLicense>true%') > 0 THEN 1\r\n" +
                                      "WHEN (SELECT COUNT(*) FROM ad_license_info46 WHERE license_data LIKE '%<Demo>true%') > 0 THEN 2\r\n" +
                                      "ELSE 0 END check_mode FROM system_parameters");


      tableList.Add(dsInfo);

      // security_parameters and sysparam_rounded_payments are global settings, copied whole with
      // no till, shop or region scope.
      dsInfo = new TableSnapshotData("SELECT * FROM security_parameters");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM sysparam_rounded_payments");
      tableList.Add(dsInfo);

      // Only enabled languages are copied. The same enabled=1 test reappears inside every lan_
      // entry that filters by language, and those entries also require main_language=0.
      dsInfo = new TableSnapshotData("SELECT * FROM system_languages WHERE enabled=1");
      tableList.Add(dsInfo);

      // Drawer warnings are scoped to the requested shops only, not to every shop at their
      // locations as the shops entry is.
      dsInfo = new TableSnapshotData("SELECT * FROM shop_drawer_warnings where shop_id in (:ShopID)");
      tableList.Add(dsInfo);

      // Keeps note amounts for the requested regions plus rows that have no region at all. The IS
      // NULL branch is needed because a NULL region_id never satisfies an IN test, so region-less
      // rows would otherwise be lost.
      dsInfo = new TableSnapshotData("SELECT * FROM note_amounts WHERE region_id IN (:RegionList) OR region_id IS NULL");
      tableList.Add(dsInfo);

      // Resolves each requested shop to its location_id and keeps only those locations. A shop id
      // that matches no shop adds nothing, and several requested shops at one location yield that
      // location once, because IN does not multiply rows.
      dsInfo = new TableSnapshotData("SELECT * FROM locations WHERE id IN (SELECT location_id FROM shops WHERE id in (:ShopID))");
      tableList.Add(dsInfo);

      // This and the next three entries are narrowed by :RegionList alone, so the regions copied
      // are exactly the ones listed, whatever the shops or tills.
      dsInfo = new TableSnapshotData("SELECT * FROM regions WHERE id IN (:RegionList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM region_rounded_payments WHERE region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM region_discounts WHERE region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM region_taxes WHERE region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      // Tax overrides are copied whole, while region_tax_overrides is restricted to the requested
      // regions.
      dsInfo = new TableSnapshotData("SELECT * FROM tax_overrides");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM tax_override_items");
      // The index on tax_override_id serves lookups of the override items that belong to one
      // parent override.
      dsInfo.AddIndex("CREATE INDEX idx_tax_override_items on tax_override_items(tax_override_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM region_tax_overrides WHERE region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      // Keeps currency rates that become valid before the till date plus :AheadDaysNum days, with
      // no lower bound, so all older rates stay in. For example, with till date D and AheadDaysNum
      // 7, a rate valid from D+6 is kept and one valid from D+7 is not, because the comparison is
      // strict. The ORDER BY and the index both use (region_id, valid_from).
      dsInfo = new TableSnapshotData("SELECT * FROM region_currency_rates WHERE valid_from < ADD_DAYS(:TillDate, :AheadDaysNum) AND region_id IN (:RegionList) ORDER BY region_id, valid_from");
      dsInfo.AddIndex("CREATE INDEX idx_region_currency_rates ON region_currency_rates(region_id, valid_from)");
      tableList.Add(dsInfo);

      // Copies every shop that shares a location with any requested shop, not only the requested
      // shops. For example, if :ShopID is 5, shop 5 sits at location 2, and shops 6 and 7 are also
      // at location 2, then shops 5, 6 and 7 are all copied. TableName is set explicitly to shops.
      dsInfo = new TableSnapshotData("SELECT * FROM shops WHERE location_id IN (SELECT location_id FROM shops WHERE id in (:ShopID))");
      dsInfo.TableName = "shops";
      tableList.Add(dsInfo);

      // The index on shop_id serves lookups of the images of one shop in the copied rows.
      dsInfo = new TableSnapshotData("SELECT * FROM shop_images WHERE EXISTS (SELECT id FROM shops WHERE location_id IN (SELECT location_id FROM shops WHERE id in (:ShopID)))");
      dsInfo.AddIndex("CREATE INDEX idx_shop_images ON shop_images(shop_id)");
      tableList.Add(dsInfo);

      // Joins tills to shops and locations with comma syntax and WHERE conditions, keeping tills
      // whose type is in :TillType and whose shop lies at a location of a requested shop. Tills in
      // sibling shops of the same location are therefore included. Because the SELECT is t.*,
      // TableName is set explicitly to tills.
      dsInfo = new TableSnapshotData("SELECT t.* FROM tills t, shops s, locations l WHERE t.till_type IN (:TillType) AND l.id IN (SELECT location_id FROM shops WHERE id in (:ShopID)) AND s.location_id=l.id AND t.shop_id=s.id ");
      dsInfo.TableName = "tills";
      tableList.Add(dsInfo);

      // Self-service clients are matched through client_identifier against the guid of the same
      // set of tills as the tills entry: type in :TillType, at a location of a requested shop.
      // TableName is ss_clients.
      dsInfo = new TableSnapshotData(@"SELECT sc.* FROM ss_clients sc WHERE client_identifier IN (" +
                                     @"  SELECT guid FROM tills t JOIN shops s ON t.shop_id = s.id " +
                                     @"  JOIN locations l ON s.location_id = l.id " +
                                     @"  WHERE t.till_type IN (:TillType) AND l.id IN (SELECT location_id FROM shops WHERE id in (:ShopID)))");
      dsInfo.TableName = "ss_clients";
      tableList.Add(dsInfo);

      // Unlike the tills entry, this reaches only tills of the requested shops themselves, since
      // the inner subquery just echoes :ShopID back. Of those tills' local setups, only rows with
      // enabled = 1 are kept.
      dsInfo = new TableSnapshotData(@"SELECT tls.* FROM tills_local_setup tls "
                                     + "WHERE tls.till_id IN "
                                     + "(SELECT t.id FROM tills t "
                                     + "WHERE t.shop_id IN "
                                     + "(SELECT id FROM shops WHERE id IN (:ShopID))) "
                                     + "AND tls.enabled = 1");
      dsInfo.TableName = "tills_local_setup";
      tableList.Add(dsInfo);

      // Setup details are joined to their setup through local_setup_id and use the same till scope
      // and enabled test as tills_local_setup. As a result, details of a disabled setup are not
      // copied even when the till qualifies.
      dsInfo = new TableSnapshotData(@"SELECT tlsd.* FROM tills_local_setup tls, "
                                     + "tills_local_setup_details tlsd "
                                     + "WHERE tls.till_id IN "
                                     + "(SELECT t.id FROM tills t "
                                     + "WHERE t.shop_id IN "
                                     + "(SELECT id FROM shops WHERE id IN (:ShopID))) "
                                     + "AND tls.id = tlsd.local_setup_id "
                                     + "AND tls.enabled = 1");
      dsInfo.TableName = "tills_local_setup_details";
      tableList.Add(dsInfo);

      // Till IP addresses use the same requested-shop till scope, with no till-type test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM ad_till_ip_addresses WHERE till_id IN " +
                                      "(SELECT t.id FROM tills t WHERE t.shop_id IN (SELECT id FROM shops WHERE id IN (:ShopID)))");
      tableList.Add(dsInfo);

      // Template item fonts and columns are reached through till_templates whose
      // visibility_criteria_id is in :VisibilityList. The same subquery is repeated verbatim in
      // many template-related entries, so a change to how templates are selected has to be made in
      // each one.
      dsInfo = new TableSnapshotData(@"SELECT * FROM template_item_fonts WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM template_item_columns WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      tableList.Add(dsInfo);


      // Info texts, their details, and the distribution sets and items are global tables copied
      // whole. Each gets an index on its key columns, for example info_text_details on
      // (info_text_id, operation_id) and distribution_items on (distribution_set_id, order_num).
      dsInfo = new TableSnapshotData("SELECT * FROM info_texts");
      dsInfo.AddIndex("CREATE INDEX idx_info_texts ON info_texts(ID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM info_text_details");
      dsInfo.AddIndex("CREATE INDEX idx_info_text_details ON info_text_details(info_text_id, operation_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM distribution_sets");
      dsInfo.AddIndex("CREATE INDEX idx_distribution_sets ON distribution_sets(ID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM distribution_items");
      dsInfo.AddIndex("CREATE INDEX idx_distribution_items ON distribution_items(distribution_set_id, order_num)");
      tableList.Add(dsInfo);

      //relevant snapshot tables for distribution_groups
      string sqlWhereFilter = @"WHERE EXISTS (
          SELECT 1 FROM distribution_groups_items x
            JOIN tills t ON ( x.till_id = t.id OR x.till_id IS NULL )
                        AND ( x.shop_id = t.shop_id OR x.shop_id IS NULL )
                        AND ( x.till_type = t.till_type OR x.till_type IS NULL )
           WHERE t.id IN (:TillID)
		         AND {0} )";

      // The shared filter keeps a row only if some distribution_groups_items row x, joined to a
      // requested till t, has the correlated group. In that join, a NULL till_id, shop_id or
      // till_type on x acts as a wildcard. For example, an item with till_id NULL, shop_id 4 and
      // till_type NULL matches every requested till in shop 4. String.Format puts the correlating
      // condition into {0}, here tying x to distribution_groups through u.id.
      dsInfo = new TableSnapshotData(@"SELECT u.* FROM distribution_groups u
           " + String.Format(sqlWhereFilter, "x.distribution_group_id = u.id"));
      dsInfo.TableName = "distribution_groups";
      tableList.Add(dsInfo);

      // For the child tables, the {0} condition compares group ids instead. Every item of a group
      // is therefore copied once the group qualifies through any one of its items, not only the
      // items that match a till themselves.
      dsInfo = new TableSnapshotData(@"SELECT u.* FROM distribution_groups_items u
           " + String.Format(sqlWhereFilter, "x.distribution_group_id = u.distribution_group_id"));
      dsInfo.TableName = "distribution_groups_items";
      tableList.Add(dsInfo);

      // Articles assigned to distribution groups use the same group-level test, so all rows of a
      // qualifying group come along.
      dsInfo = new TableSnapshotData(@"SELECT u.* FROM article_distributed_group u
           " + String.Format(sqlWhereFilter, "x.distribution_group_id = u.distribution_group_id"));
      dsInfo.TableName = "article_distributed_group";
      tableList.Add(dsInfo);

      // Menus assigned to distribution groups follow the same pattern, with TableName repeating
      // the source table name.
      dsInfo = new TableSnapshotData(@"SELECT u.* FROM menu_distributed_group u
           " + String.Format(sqlWhereFilter, "x.distribution_group_id = u.distribution_group_id"));
      dsInfo.TableName = "menu_distributed_group";
      tableList.Add(dsInfo);

      // Group media use the same group-level filter. Because the filter text goes through
      // String.Format, any literal brace added to sqlWhereFilter would have to be doubled.
      dsInfo = new TableSnapshotData(@"SELECT u.* FROM distribution_groups_media u
           " + String.Format(sqlWhereFilter, "x.distribution_group_id = u.distribution_group_id"));
      dsInfo.TableName = "distribution_groups_media";
      tableList.Add(dsInfo);

      // Rather than the table's own columns, this returns four columns and exposes the key's
      // popup_layer_id under the name owner_id. The index names owner_id, a column that exists in
      // this query's result through that alias. Only translations in enabled languages other than
      // the main language are kept, and only for keys on visible popup layers.
      dsInfo = new TableSnapshotData(@"SELECT l.language_id, l.key_id, l.key_text, k.popup_layer_id owner_id "+
                                     @"FROM enhanced_popup_keys k, lan_enhanced_popup_keys l "+
                                     @"WHERE k.popup_layer_id IN(SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList)) "+
                                     @"AND l.key_id=k.id AND l.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.TableName = "lan_enhanced_popup_keys";
      dsInfo.AddIndex("CREATE INDEX idx_lan_enhanced_popup_keys ON lan_enhanced_popup_keys(owner_id, key_id)");
      tableList.Add(dsInfo);


      // Till events, till actions and till monitor messages are copied only for the requested
      // tills.
      dsInfo = new TableSnapshotData("SELECT * FROM till_events WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM till_actions WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM till_monitor_messages WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      // Only till templates whose visibility_criteria_id is in :VisibilityList are copied. Many
      // later entries reach their rows through this same template test.
      dsInfo = new TableSnapshotData("SELECT * FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Inheritable layers of visible templates, indexed on till_template_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_inheritable_layers WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_inheritable_layers ON tilltpl_inheritable_layers(till_template_id)");
      tableList.Add(dsInfo);

      // Template enhanced keys of visible templates are indexed on (till_template_id, layer_num).
      // Their ids drive the scheduling entries and the lan_tilltpl_enhanced_keys translations.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_enhanced_keys WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_enhanced_keys ON tilltpl_enhanced_keys(till_template_id, layer_num)");
      tableList.Add(dsInfo);

      // Keeps key schedules for keys on visible templates whose from_date is before the till date
      // plus :AheadDaysNum, with no end bound. The ORDER BY and the index share (key_id,
      // from_date). SkipIfTableNotPresent is set on this entry, on the three scheduling entries
      // after it, and on a few others, while most entries leave it as constructed.
      dsInfo = new TableSnapshotData(@"SELECT tilltplenh_keys_scheduling.* FROM tilltpl_enhanced_keys k, tilltplenh_keys_scheduling "
                                     + "WHERE tilltplenh_keys_scheduling.from_date < ADD_DAYS(:TillDate, :AheadDaysNum) "
                                     + "AND k.id=tilltplenh_keys_scheduling.key_id AND k.till_template_id IN "
                                     + "(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )"
                                     + "ORDER BY tilltplenh_keys_scheduling.key_id, tilltplenh_keys_scheduling.from_date");
      dsInfo.AddIndex("CREATE INDEX idx_tilltplenh_keys_scheduling ON tilltplenh_keys_scheduling (key_id, from_date)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // Three-way join: the translation row to its schedule, and the schedule to its key, with the
      // same date cut-off and template visibility as tilltplenh_keys_scheduling. The key's
      // till_template_id is exposed as owner_id, and the index uses that alias together with
      // scheduling_id.
      dsInfo = new TableSnapshotData(@"SELECT l.language_id, l.scheduling_id, l.key_text, k.till_template_id owner_id "
                                    + "FROM lan_tilltplenh_keys_sched l, tilltpl_enhanced_keys k, tilltplenh_keys_scheduling s "
                                    + "WHERE l.scheduling_id = s.id AND s.from_date < ADD_DAYS(:TillDate, :AheadDaysNum) "
                                    + "AND l.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) "
                                    + "AND k.id=s.key_id AND k.till_template_id IN "
                                    + "(SELECT id FROM till_templates "
                                    + "WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.TableName = "lan_tilltplenh_keys_sched";
      dsInfo.AddIndex("CREATE INDEX idx_lan_tilltplenh_keys_sched ON lan_tilltplenh_keys_sched(owner_id, scheduling_id)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // The popup counterpart of template key scheduling: keys are reached through popup_layers in
      // :VisibilityList, the cut-off is the till date plus :AheadDaysNum, and rows are ordered and
      // indexed by (key_id, from_date).
      dsInfo = new TableSnapshotData(@"SELECT popenh_keys_scheduling.* FROM enhanced_popup_keys k, popenh_keys_scheduling "
                                     + "WHERE popenh_keys_scheduling.from_date < ADD_DAYS(:TillDate, :AheadDaysNum) "
                                     + "AND k.id=popenh_keys_scheduling.key_id AND k.popup_layer_id IN "
                                     + "( SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList) ) "
                                     + "ORDER BY popenh_keys_scheduling.key_id, popenh_keys_scheduling.from_date");
      dsInfo.AddIndex("CREATE INDEX idx_popenh_keys_scheduling ON popenh_keys_scheduling (key_id, from_date)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // Popup schedule translations use the same joins and cut-off as popenh_keys_scheduling. Here
      // owner_id is the key's popup_layer_id, and only enabled non-main languages are kept.
      dsInfo = new TableSnapshotData(@"SELECT l.language_id, l.scheduling_id, l.key_text, k.popup_layer_id owner_id "
                                     + "FROM lan_popenh_keys_sched l, enhanced_popup_keys k, popenh_keys_scheduling s "
                                     + "WHERE l.scheduling_id = s.id AND s.from_date < ADD_DAYS(:TillDate, :AheadDaysNum) "
                                     + "AND l.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) "
                                     + "AND k.id=s.key_id AND k.popup_layer_id IN "
                                     + "( SELECT id FROM popup_layers "
                                     + "WHERE visibility_criteria_id IN (:VisibilityList) ) ");
      dsInfo.TableName = "lan_popenh_keys_sched";
      dsInfo.AddIndex("CREATE INDEX idx_lan_popenh_keys_sched ON lan_popenh_keys_sched(owner_id, scheduling_id)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // Info texts placed on visible templates, indexed by (till_template_id, layer_num) like the
      // graphic items, ABC areas and device areas.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_info_texts WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_info_texts ON tilltpl_info_texts(till_template_id, layer_num)");
      tableList.Add(dsInfo);

      // Graphic items of visible templates use the same template subquery and index shape.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_graphic_items WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_graphic_items ON tilltpl_graphic_items(till_template_id, layer_num)");
      tableList.Add(dsInfo);

      // Unlike its sibling template tables, this index leads with id rather than till_template_id,
      // although the query narrows by till_template_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_layer_parameters WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_layer_parameters ON tilltpl_layer_parameters(id, layer_num)");
      tableList.Add(dsInfo);

      // Template key translations expose the key's till_template_id as owner_id and keep enabled
      // non-main languages. As with the other owner_id entries, the index depends on that alias,
      // so renaming it in the SELECT would also require changing the index statement.
      dsInfo = new TableSnapshotData(@"SELECT l.language_id, l.key_id, l.key_text, k.till_template_id owner_id "
                                     + "FROM tilltpl_enhanced_keys k, lan_tilltpl_enhanced_keys l "
                                     + "WHERE k.till_template_id IN (SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )"
                                     + "AND l.key_id=k.id AND l.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.TableName = "lan_tilltpl_enhanced_keys";
      dsInfo.AddIndex("CREATE INDEX idx_lan_tilltpl_enhanced_keys ON lan_tilltpl_enhanced_keys(owner_id, key_id)");
      tableList.Add(dsInfo);

      // Template scheduling is keyed directly by till, so it is narrowed by :TillID rather than by
      // template visibility.
      dsInfo = new TableSnapshotData(@"SELECT * FROM till_template_scheduling WHERE till_id IN (:TillID)");
      dsInfo.AddIndex("CREATE INDEX idx_till_template_scheduling ON till_template_scheduling(till_id)");
      tableList.Add(dsInfo);

      // ABC areas placed on visible templates. These rows also feed the abc and abc_items unions
      // through their abc_area_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_abc_areas WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_abc_areas ON tilltpl_abc_areas(till_template_id, layer_num)");
      tableList.Add(dsInfo);

      // ABC areas placed on popup layers, narrowed by popup layer visibility and indexed on
      // popup_layer_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_abc_areas WHERE popup_layer_id IN " +
                                      "(SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_popup_abc_areas ON popup_abc_areas(popup_layer_id)");
      tableList.Add(dsInfo);

      // Device areas of visible templates, with TableName set explicitly.
      dsInfo = new TableSnapshotData(@"SELECT * FROM tilltpl_device_areas WHERE till_template_id IN " +
                                     @"(SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.TableName = "tilltpl_device_areas";
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_device_areas ON tilltpl_device_areas(till_template_id, layer_num)");
      tableList.Add(dsInfo);

      // Items are reached through an INNER JOIN to their device area, so items whose area is not
      // on a visible template are left out. The popup device area items follow the same pattern
      // through popup_layers.
      dsInfo = new TableSnapshotData(@"SELECT i.* FROM tilltpl_device_area_items i INNER JOIN " +
                                      "tilltpl_device_areas a ON i.tilltpl_device_area_id = a.id " +
                                      "WHERE a.till_template_id IN (SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.TableName = "tilltpl_device_area_items";
      dsInfo.AddIndex("CREATE INDEX idx_tilltpl_dev_area_items ON tilltpl_device_area_items(tilltpl_device_area_id)");
      tableList.Add(dsInfo);


      // Popup device areas narrowed by popup layer visibility, indexed on popup_layer_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_device_areas WHERE popup_layer_id IN " +
                                      "(SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.TableName = "popup_device_areas";
      dsInfo.AddIndex("CREATE INDEX idx_popup_device_areas ON popup_device_areas(popup_layer_id)");
      tableList.Add(dsInfo);

      // Popup device area items, joined to their area so that only items of visible popup layers
      // remain.
      dsInfo = new TableSnapshotData(@"SELECT i.* FROM popup_device_area_items i INNER JOIN " +
                                      "popup_device_areas a ON i.popup_device_area_id = a.id " +
                                      "WHERE a.popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.TableName = "popup_device_area_items";
      dsInfo.AddIndex("CREATE INDEX idx_popup_dev_area_items ON popup_device_area_items(popup_device_area_id)");
      tableList.Add(dsInfo);


      // Collects key_properties from two sources. The first is any abc_items row whose validity
      // overlaps the till date: valid_from empty or at most D plus :AheadDaysNum, and valid_to
      // empty or at least D minus 2. For example, valid_to D-2 qualifies and D-3 does not. The
      // second is the default properties of visible abc rows in the inner id set. string.Format
      // puts Property into {0}, {1} and {3} and AddProperty into {2}, so the last branch follows
      // an AddProperty template key to its popup layer, then takes that layer's Property keys.
      dsInfo = new TableSnapshotData(string.Format(@"SELECT * FROM key_properties WHERE id IN (
          SELECT key_properties_id 
          FROM abc_items 
          WHERE (valid_from IS NULL OR valid_from <= ADD_DAYS(:TillDate, :AheadDaysNum)) 
          AND (valid_to IS NULL OR valid_to >= ADD_DAYS(:TillDate, -2)) 
          UNION 
          SELECT default_key_properties_id key_properties_id 
          FROM abc 
          WHERE visibility_criteria_id IN (:VisibilityList)
          AND abc.id IN (
            SELECT default_abc_id abc_id FROM abc_areas WHERE abc_areas.visibility_criteria_id IN (:VisibilityList)
            UNION 
            SELECT to_abc_id abc_id FROM abc_conversions WHERE shop_id IN (:ShopID) 
            UNION 
            SELECT data_id abc_id FROM macro_keys m WHERE m.function_num = {0} 
            UNION 
            SELECT data_id abc_id FROM tilltpl_enhanced_keys k 
            WHERE k.function_num = {1} 
            AND k.till_template_id IN (SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList))
            UNION
            SELECT epk.data_id abc_id FROM tilltpl_enhanced_keys k 
            JOIN popup_layers pl ON k.data_id = pl.id AND k.function_num = {2}
            JOIN enhanced_popup_keys epk ON pl.id = epk.popup_layer_id AND epk.function_num = {3}
            AND k.till_template_id IN (SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList))
          )
        )", (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.AddProperty, (int)KeyFunctionEnum.Property));
      tableList.Add(dsInfo);

      // Only ABC areas whose visibility_criteria_id is in :VisibilityList are copied.
      dsInfo = new TableSnapshotData(@"SELECT * FROM abc_areas WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);


      // An abc row is kept if it is visible and its id is among the ids referenced from: every
      // abc_areas default (this first branch has no visibility test), conversions of the requested
      // shops, Property macro and template keys, ABC areas on visible templates or popup layers,
      // Property popup keys, and complex filters of visible promotions. All four format slots
      // receive Property, and UNION removes duplicate ids. Because the text goes through
      // string.Format, any literal brace added here must be doubled.
      dsInfo = new TableSnapshotData(string.Format(@"SELECT * FROM abc 
        WHERE visibility_criteria_id IN (:VisibilityList)
        AND id IN ( 
          SELECT default_abc_id abc_id FROM abc_areas 
          UNION 
          SELECT to_abc_id abc_id FROM abc_conversions WHERE shop_id IN (:ShopID) 
          UNION 
          SELECT data_id abc_id FROM macro_keys m WHERE m.function_num = {0} 
          UNION 
          SELECT data_id abc_id FROM tilltpl_enhanced_keys k WHERE k.function_num = {1} AND k.till_template_id IN (
            SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList)
          )
          UNION 
          SELECT aa.default_abc_id abc_id FROM tilltpl_abc_areas t 
            INNER JOIN abc_areas aa ON aa.id = t.abc_area_id AND aa.visibility_criteria_id IN (:VisibilityList)
            INNER JOIN till_templates tp ON tp.id = t.till_template_id 
            AND tp.visibility_criteria_id IN (:VisibilityList) 
          UNION 
          SELECT ac.from_abc_id abc_id FROM abc_conversions ac 
          WHERE ac.shop_id IN (:ShopID) 
          UNION 
          SELECT ac.to_abc_id abc_id FROM abc_conversions ac 
          WHERE ac.shop_id IN (:ShopID) 
          UNION 
          SELECT aa.default_abc_id abc_id FROM popup_abc_areas t 
            INNER JOIN abc_areas aa ON aa.id = t.abc_area_id AND aa.visibility_criteria_id IN (:VisibilityList)
            INNER JOIN popup_layers tp ON tp.id = t.popup_layer_id 
          WHERE tp.visibility_criteria_id IN (:VisibilityList) 
          UNION 
          SELECT t.data_id abc_id FROM enhanced_popup_keys t 
        	  INNER JOIN popup_layers tp ON tp.id = t.popup_layer_id 
          WHERE tp.visibility_criteria_id IN (:VisibilityList) 
          AND t.function_num = {2} 
          UNION 
          SELECT t.data_id abc_id FROM tilltpl_enhanced_keys t 
        	  INNER JOIN till_templates tp ON tp.id = t.till_template_id 
          WHERE tp.visibility_criteria_id IN (:VisibilityList) 
          AND t.function_num = {3} 
          UNION 
          SELECT t.abc_id abc_id FROM promo_complex_filter_abc t 
        	  INNER JOIN promo_items_complex_filter tp ON tp.id = t.promo_items_filter_id 
        	  INNER JOIN promotion_items pri ON pri.item_complex_filter_id = t.promo_items_filter_id 
        	  INNER JOIN promotion_item_groups pig ON pig.id = pri.promotion_item_group_id 
        	  INNER JOIN promotions p ON p.id = pig.promotion_id 
          WHERE p.visibility_criteria_id IN (:VisibilityList)
        )", (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property));
      tableList.Add(dsInfo);


      // Uses nearly the same union of abc ids as the abc entry, except that its first branch keeps
      // only visible ABC areas. It adds the key_properties date window: valid_from up to D plus
      // :AheadDaysNum and valid_to down to D minus 2, where NULL on either side leaves that side
      // open. Each of the three entries spells out its own copy of these branches, so a new source
      // of abc ids has to be added to every entry it should affect.
      dsInfo = new TableSnapshotData(string.Format(@"SELECT * FROM abc_items WHERE 
          (valid_from IS NULL OR valid_from <= ADD_DAYS(:TillDate, :AheadDaysNum)) 
          AND (valid_to IS NULL OR valid_to >= ADD_DAYS(:TillDate, -2)) 
          AND abc_id IN ( 
          SELECT default_abc_id abc_id FROM abc_areas
            WHERE abc_areas.visibility_criteria_id IN (:VisibilityList) UNION 
          SELECT to_abc_id abc_id FROM abc_conversions WHERE shop_id IN (:ShopID) UNION 
          SELECT data_id abc_id FROM macro_keys m WHERE m.function_num = {0} UNION 
          SELECT data_id abc_id FROM tilltpl_enhanced_keys k WHERE k.function_num = {1} AND k.till_template_id IN (SELECT id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList)) UNION 
          SELECT aa.default_abc_id abc_id FROM tilltpl_abc_areas t 
            INNER JOIN abc_areas aa ON aa.id = t.abc_area_id AND aa.visibility_criteria_id IN (:VisibilityList)
            INNER JOIN till_templates tp ON tp.id = t.till_template_id 
            AND tp.visibility_criteria_id IN (:VisibilityList) UNION 
          SELECT ac.from_abc_id abc_id FROM abc_conversions ac 
          	WHERE ac.shop_id IN (:ShopID) UNION 
          SELECT ac.to_abc_id abc_id FROM abc_conversions ac 
          	WHERE ac.shop_id IN (:ShopID) UNION 
          SELECT aa.default_abc_id abc_id FROM popup_abc_areas t 
            INNER JOIN abc_areas aa ON aa.id = t.abc_area_id AND aa.visibility_criteria_id IN (:VisibilityList)
            INNER JOIN popup_layers tp ON tp.id = t.popup_layer_id 
            WHERE tp.visibility_criteria_id IN (:VisibilityList) UNION 
          SELECT t.data_id abc_id FROM enhanced_popup_keys t 
          	INNER JOIN popup_layers tp ON tp.id = t.popup_layer_id 
          	WHERE tp.visibility_criteria_id IN (:VisibilityList) 
          	AND t.function_num = {2} UNION 
          SELECT t.data_id abc_id FROM tilltpl_enhanced_keys t 
          	INNER JOIN till_templates tp ON tp.id = t.till_template_id 
          	WHERE tp.visibility_criteria_id IN (:VisibilityList) 
          	AND t.function_num = {3} UNION 
          SELECT t.abc_id abc_id FROM promo_complex_filter_abc t 
          	INNER JOIN promo_items_complex_filter tp ON tp.id = t.promo_items_filter_id 
          	INNER JOIN promotion_items pri ON pri.item_complex_filter_id = t.promo_items_filter_id 
          	INNER JOIN promotion_item_groups pig ON pig.id = pri.promotion_item_group_id 
          	INNER JOIN promotions p ON p.id = pig.promotion_id 
          	WHERE p.visibility_criteria_id IN (:VisibilityList))", (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property, (int)KeyFunctionEnum.Property));
      tableList.Add(dsInfo);

      // Item overrides are scoped to the requested shops.
      dsInfo = new TableSnapshotData(@"SELECT * FROM abc_item_overrides WHERE shop_id IN (:ShopID)");
      tableList.Add(dsInfo);

      // ABC conversions of the requested shops. The same shop test also decides which from and to
      // abc ids enter the abc unions.
      dsInfo = new TableSnapshotData(@"SELECT * FROM abc_conversions WHERE shop_id IN (:ShopID) ");
      tableList.Add(dsInfo);

      // Monitor production-center rows for the requested tills.
      dsInfo = new TableSnapshotData(@"SELECT * FROM monitor_prodcenters WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      // This is the only entry in the list that adds to TillTypes, here the VendingMachine type.
      // The query itself has no filter.
      dsInfo = new TableSnapshotData("SELECT * FROM vending_machine_articles");
      dsInfo.TillTypes.Add(DbTill.Types.VendingMachine);
      tableList.Add(dsInfo);

      // Adds a full_access_visibility column that is NULL in every row, cast to VARCHAR(1000), so
      // the result carries a text column of that size alongside the operator columns. Operators
      // are narrowed by visibility only.
      dsInfo = new TableSnapshotData(@"SELECT operators.*, CAST(NULL AS VARCHAR(1000)) full_access_visibility " +
                                     @"FROM operators WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Permission profiles by visibility, and the password policies copied whole.
      dsInfo = new TableSnapshotData(@"SELECT * FROM permission_profiles WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM password_policies");
      tableList.Add(dsInfo);

      // Password histories are kept only for operators that are both visible and enabled, so a
      // disabled operator's history is not copied.
      dsInfo = new TableSnapshotData(@"SELECT * FROM password_histories WHERE operator_id in (SELECT id FROM operators WHERE visibility_criteria_id IN (:VisibilityList) AND enabled=1)");
      tableList.Add(dsInfo);

      // Till permissions have no filter.
      dsInfo = new TableSnapshotData(@"SELECT * FROM till_permissions");
      tableList.Add(dsInfo);

      // Reads four columns of every till, whatever its shop or type, under the alias all_tills and
      // ordered by id. It is separate from the tills entry, which is scoped to the requested
      // locations and till types and is named tills explicitly.
      dsInfo = new TableSnapshotData(@"SELECT id, code, description, shop_id FROM tills all_tills ORDER BY id");
      tableList.Add(dsInfo);

      // Regular customers are those whose card_num contains neither '?' nor '*'.
      // :PartialLocalDBCustomersFilter follows the last condition with no joining keyword, so
      // whatever replaces it has to read as a continuation of the WHERE clause. The query declares
      // an index on card_num and a unique index on id, so the returned ids must be distinct.
      dsInfo = new TableSnapshotData(@"SELECT * FROM customers WHERE card_num NOT LIKE '%?%' AND card_num NOT LIKE '%*%' AND visibility_criteria_id IN (:VisibilityList) :PartialLocalDBCustomersFilter");
      dsInfo.AddIndex("CREATE INDEX idx_customers_cardnum ON customers(card_num)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_customers_id ON customers(id)");
      tableList.Add(dsInfo);

      // The complement of the customers entry: card numbers containing '?' or '*', valid customers
      // only, sorted by card_num. It reads the same customers table under the alias
      // jolly_customers and sets no TableName.
      dsInfo = new TableSnapshotData(@"SELECT * FROM customers jolly_customers WHERE (card_num LIKE '%?%' OR card_num LIKE '%*%') "
                                     + @"AND is_valid=1 AND visibility_criteria_id IN (:VisibilityList) "
                                     + @"ORDER BY card_num");
      tableList.Add(dsInfo);

      // Additional cards belong to customers chosen by the same card-number and visibility test as
      // regular customers. The unique index on card_num means the returned card numbers must not
      // repeat, and a second index serves lookups by customer_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM customer_additional_cards WHERE customer_id in (SELECT id FROM customers WHERE card_num NOT LIKE '%?%' AND card_num NOT LIKE '%*%' AND visibility_criteria_id IN (:VisibilityList)) ORDER BY card_num");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_custaddcards_cardnum ON customer_additional_cards(card_num)");
      dsInfo.AddIndex("CREATE INDEX idx_custaddcards_custid ON customer_additional_cards(customer_id)");
      tableList.Add(dsInfo);

      // Only valid, visible subsidies are copied, sorted by id, with a unique index on id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM subsidies WHERE is_valid = 1 AND visibility_criteria_id IN (:VisibilityList) ORDER BY id");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_subsidies_id ON subsidies(id)");
      tableList.Add(dsInfo);

      // A customer-subsidy link is kept only when both the subsidy and the customer are valid and
      // visible. The customer partial filter is placed after the last condition, where the
      // customers table is in scope. The unique index on (customer_id, subsidy_id) requires each
      // pair to appear once in the result.
      dsInfo = new TableSnapshotData(@"SELECT
	cs.*
FROM
	customer_subsidies cs
	INNER JOIN customers ON customers.id = cs.customer_id
	INNER JOIN subsidies s ON s.id = cs.subsidy_id
WHERE s.is_valid = 1
  AND s.visibility_criteria_id IN (:VisibilityList)
  AND customers.is_valid = 1
  AND customers.visibility_criteria_id IN (:VisibilityList)
  :PartialLocalDBCustomersFilter");
      dsInfo.TableName = "customer_subsidies";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_customersubsidies_customer ON customer_subsidies(customer_id, subsidy_id)");
      tableList.Add(dsInfo);

      // Subsidy translations are joined to subsidies with the same validity and visibility test,
      // plus the enabled non-main language filter.
      dsInfo = new TableSnapshotData(@"SELECT ls.* FROM lan_subsidies ls INNER JOIN subsidies s ON (ls.parent_id = s.id) WHERE ls.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) AND s.is_valid = 1 AND s.visibility_criteria_id IN (:VisibilityList)");
      dsInfo.TableName = "lan_subsidies";
      dsInfo.AddIndex("CREATE INDEX idx_lan_subsidies ON lan_subsidies(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Subsidy validities, groups and lunch value overrides are each joined to valid, visible
      // subsidies and sorted by subsidy_id. Children of an invalid subsidy are therefore left out.
      dsInfo = new TableSnapshotData(@"SELECT sv.* FROM subsidy_validities sv INNER JOIN subsidies s ON (sv.subsidy_id = s.id) WHERE s.is_valid = 1 AND s.visibility_criteria_id IN (:VisibilityList) ORDER BY sv.subsidy_id ");
      dsInfo.TableName = "subsidy_validities";
      dsInfo.AddIndex("CREATE INDEX idx_subsidy_validities_subsid ON subsidy_validities(subsidy_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT sg.* FROM subsidy_groups sg INNER JOIN subsidies s ON (sg.subsidy_id = s.id) WHERE s.is_valid = 1 AND s.visibility_criteria_id IN (:VisibilityList) ORDER BY sg.subsidy_id ");
      dsInfo.TableName = "subsidy_groups";
      dsInfo.AddIndex("CREATE INDEX idx_subsidiy_groups_subsid ON subsidy_groups(subsidy_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT slo.* FROM subsidy_lunchval_overrides slo INNER JOIN subsidies s ON (slo.subsidy_id = s.id) WHERE s.is_valid = 1 AND s.visibility_criteria_id IN (:VisibilityList) ORDER BY slo.subsidy_id ");
      dsInfo.TableName = "subsidy_lunchval_overrides";
      dsInfo.AddIndex("CREATE INDEX idx_subsidy_lunchval_overrides_subsid ON subsidy_lunchval_overrides(subsidy_id)");
      tableList.Add(dsInfo);

      // Subsidy conversions are scoped by shop, without the subsidy validity test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM subsidy_conversions WHERE shop_id IN (:ShopID) ");
      tableList.Add(dsInfo);

      // Badge decodes by visibility. The card price-level conversions are copied whole.
      dsInfo = new TableSnapshotData(@"SELECT * FROM badge_decodes WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM card_plevel_conversions");
      tableList.Add(dsInfo);

      // Global price levels (global_pricelevel = 1) are included regardless of visibility. The
      // same "visible or global" test recurs in the lan_pricelevels, prices and
      // pricelevel_fallbacks entries.
      dsInfo = new TableSnapshotData(@"SELECT * FROM pricelevels WHERE (global_pricelevel = 1 OR visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // Translations are joined to their price level, keeping those of visible or global levels in
      // enabled non-main languages.
      dsInfo = new TableSnapshotData(@"SELECT lan_pricelevels.* FROM pricelevels p, lan_pricelevels " +
                                      "WHERE p.id = lan_pricelevels.parent_id AND (p.global_pricelevel = 1 OR p.visibility_criteria_id IN (:VisibilityList)) "
                                    + "AND lan_pricelevels.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_pricelevels ON lan_pricelevels(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Price-level conversions and shop price-level conversions are scoped to the requested
      // shops.
      dsInfo = new TableSnapshotData(@"SELECT * FROM pricelevel_conversions WHERE shop_id IN(:ShopID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM shop_plevel_conversions WHERE shop_id IN(:ShopID)");
      tableList.Add(dsInfo);

      // Payment parameters per region. Of the payments, only rows with is_valid = 1 are copied.
      dsInfo = new TableSnapshotData(@"SELECT * FROM region_payment_parameters WHERE region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM payments WHERE is_valid = 1");
      tableList.Add(dsInfo);

      // lan_ translation tables keep rows only in languages that are enabled and not the main
      // language. This one is not joined to payments, so its rows are not narrowed by the payment
      // validity test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_payments WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_payments ON lan_payments(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Credit cards and digital payments are narrowed by visibility, and digital payment
      // translations by language only.
      dsInfo = new TableSnapshotData(@"SELECT * FROM credit_cards WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM digital_payments WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_digital_payments WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_dig_payments ON lan_digital_payments(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Printer overrides for payments, per requested till.
      dsInfo = new TableSnapshotData(@"SELECT * FROM till_pay_printer_overrides WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      // Currencies and their denominations are global. Currency rates are narrowed by visibility,
      // unlike the date-bounded region_currency_rates.
      dsInfo = new TableSnapshotData(@"SELECT * FROM currencies");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM currency_denominations");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM currency_rates WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Visible groups, with a unique index on id, so the returned group ids must be distinct.
      dsInfo = new TableSnapshotData(@"SELECT * FROM groups WHERE visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_groups_id ON groups(id)");
      tableList.Add(dsInfo);

      // Group translations are filtered by language alone, not by group visibility.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_groups WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_groups ON lan_groups(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // The correlated EXISTS keeps images only of visible groups. The index on group_id serves
      // lookups of a group's images.
      dsInfo = new TableSnapshotData(@"SELECT * FROM group_images WHERE EXISTS (SELECT id FROM groups WHERE groups.id = group_images.group_id AND groups.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_group_images ON group_images(group_id)");
      tableList.Add(dsInfo);

      // Valid, visible articles, with the optional :PartialLocalDBArticlesFilter appended after
      // the last condition. Indexes on code and fastcode serve lookups by either code, and the
      // unique index on id requires distinct ids. The same partial filter is appended to several
      // article-dependent entries.
      dsInfo = new TableSnapshotData(@"SELECT * FROM articles WHERE is_valid=1 AND visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "articles";
      dsInfo.AddIndex("CREATE INDEX idx_articles_code ON articles(code)");
      dsInfo.AddIndex("CREATE INDEX idx_articles_fastcode ON articles(fastcode)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_articles_id ON articles(id)");
      tableList.Add(dsInfo);

      // A swap row is kept when its owning article is valid and visible and either side of the
      // swap is an article flagged can_swap. The can_swap subqueries themselves have no visibility
      // test. The unique index on (swap_article_id, article_id) requires that pair not to repeat
      // in the result.
      dsInfo = new TableSnapshotData(@"SELECT article_swaps.* FROM article_swaps INNER JOIN articles on article_swaps.article_id = articles.id WHERE articles.is_valid = 1 AND (article_id IN (SELECT id FROM articles WHERE can_swap = 1) OR swap_article_id IN (SELECT id FROM articles WHERE can_swap = 1)) AND articles.visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "article_swaps";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_articles_swap_id ON article_swaps(swap_article_id, article_id)");
      tableList.Add(dsInfo);

      // Popup layers, images, production centers and auto additions of articles are each kept
      // through a correlated EXISTS on a valid, visible article, and each is indexed on
      // article_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM article_popup_layers WHERE EXISTS (SELECT id FROM articles WHERE articles.id = article_popup_layers.article_id AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_article_popup_layers ON article_popup_layers(article_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM article_images WHERE EXISTS (SELECT id FROM articles WHERE articles.id = article_images.article_id AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_article_images ON article_images(article_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM articles_prod_centers WHERE EXISTS (SELECT id FROM articles WHERE articles.id = articles_prod_centers.article_id AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_articles_prod_centers ON articles_prod_centers(article_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM article_auto_additions WHERE EXISTS (SELECT id FROM articles WHERE articles.id = article_auto_additions.article_id AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_article_auto_additions ON article_auto_additions(article_id)");
      tableList.Add(dsInfo);

      // Menu images follow the same correlated pattern against valid, visible menus.
      dsInfo = new TableSnapshotData(@"SELECT * FROM menu_images WHERE EXISTS (SELECT id FROM menus WHERE menus.id = menu_images.menu_id AND menus.is_valid=1 AND menus.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_menu_images ON menu_images(menu_id)");
      tableList.Add(dsInfo);
      
      // Promotion images are kept for valid, visible promotions. Unlike the promotions entry, they
      // have no date window.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotion_images WHERE EXISTS (SELECT id FROM promotions WHERE promotions.id = promotion_images.promotion_id AND promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList)) ");
      dsInfo.AddIndex("CREATE INDEX idx_promotion_images ON promotion_images(promotion_id)");
      tableList.Add(dsInfo);

      // BETWEEN is inclusive at both ends, so conversions dated from two days before the till date
      // up to thirty days after it are kept. For example, with till date D, conversions on D-2 and
      // on D+30 are both in, and D+31 is out. Rows with no shop are kept alongside those of the
      // requested shops.
      dsInfo = new TableSnapshotData(@"SELECT * FROM article_conversions WHERE conversion_date BETWEEN ADD_DAYS(:TillDate, -2) AND ADD_DAYS(:TillDate, 30) AND (shop_id IS null OR shop_id IN (:ShopID))");
      tableList.Add(dsInfo);

      // A conversion qualifies if it starts by D+30 and expires after D-2. A conversion with no
      // expiry qualifies only if it starts after D-2 and its start plus one day is before D+30,
      // meaning it starts before D+29. For example, with no expiry, a conversion on D+28 is kept,
      // and one on D+29 is not, because D+30 is not below D+30. TableName differs from the source
      // table, and the index names the TableName.
      dsInfo = new TableSnapshotData(@"SELECT placeholder_conv_items.* FROM placeholder_conv_items JOIN placeholder_conv_groups ON placeholder_conv_groups.id = placeholder_conv_items.placeholder_conv_group_id
WHERE
	((conversion_date <= ADD_DAYS(:TillDate,30) AND conversion_expirydate > ADD_DAYS(:TillDate,-2)) 
   OR (conversion_date > ADD_DAYS(:TillDate,-2) AND ADD_DAYS(conversion_date,1) < ADD_DAYS(:TillDate,30) AND conversion_expirydate IS NULL)
 ) 
	AND shop_id IN (:ShopID) 
 AND key_placeholder_id IN (SELECT id FROM key_placeholders WHERE visibility_criteria_id IN (:VisibilityList)) 
ORDER BY key_placeholder_id");
      dsInfo.TableName = "placeholder_conversions";
      dsInfo.AddIndex("CREATE INDEX idx_placeholder_conversions ON placeholder_conversions(key_placeholder_id)");
      tableList.Add(dsInfo);

      // Translations of valid, visible articles in enabled non-main languages. The language test
      // is written as a correlated EXISTS instead of IN, with the same result, and the article
      // partial filter is appended at the end.
      dsInfo = new TableSnapshotData(@"SELECT lan_articles.* FROM lan_articles JOIN articles ON articles.id=lan_articles.parent_id WHERE "
                                    + "articles.is_valid=1 AND "
                                    + "EXISTS (SELECT language_id FROM system_languages WHERE language_id=lan_articles.language_id AND enabled=1 AND main_language=0) "
                                    + "AND articles.visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "lan_articles";
      dsInfo.AddIndex("CREATE INDEX idx_lan_articles ON lan_articles(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Article containers of valid, visible articles, indexed on article_id. The partial article
      // filter is not appended here.
      dsInfo = new TableSnapshotData(@"SELECT aac.* FROM articles_art_containers aac " +
                                    @"JOIN articles a ON a.id=aac.article_id WHERE "
                                    + "a.is_valid=1 AND a.visibility_criteria_id IN (:VisibilityList)");
      dsInfo.TableName = "articles_art_containers";
      dsInfo.AddIndex("CREATE INDEX idx_art_containers ON articles_art_containers(article_id)");
      tableList.Add(dsInfo);

      // VAT overrides must belong to a valid, visible article and to a requested region, followed
      // by the article partial filter.
      dsInfo = new TableSnapshotData(@"SELECT avo.* FROM article_vat_overrides avo JOIN articles on articles.id=avo.article_id WHERE "
                                     + "articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) "
                                     + "AND avo.region_id IN (:RegionList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "article_vat_overrides";
      dsInfo.AddIndex("CREATE INDEX idx_article_vat_overrides_articleid ON article_vat_overrides(article_id)");
      tableList.Add(dsInfo);

      // Prices are kept only for valid, visible articles and for price levels that are visible or
      // global. A price on a hidden, non-global level is dropped even when the article qualifies.
      dsInfo = new TableSnapshotData(@"SELECT p.* FROM prices p JOIN articles ON articles.id=p.article_id JOIN pricelevels pl ON pl.id=p.pricelevel_id WHERE "
                                     + "articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) "
                                     + "AND (pl.visibility_criteria_id IN (:VisibilityList) OR pl.global_pricelevel = 1) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "prices";
      dsInfo.AddIndex("CREATE INDEX idx_prices_articleid ON prices(article_id)");
      tableList.Add(dsInfo);

      // A fallback is kept for the requested shops only when both its base level and its
      // alternative level are visible or global. The two pricelevels aliases, bpl and apl, let the
      // same table be tested on each side.
      dsInfo = new TableSnapshotData(@"SELECT	plf.* FROM pricelevel_fallbacks plf JOIN pricelevels bpl ON plf.pricelevel_id = bpl.id JOIN pricelevels apl ON plf.alt_pricelevel_id = apl.id WHERE plf.shop_id in (:ShopID) AND (bpl.visibility_criteria_id IN (:VisibilityList) OR bpl.global_pricelevel = 1) AND (apl.visibility_criteria_id IN (:VisibilityList) OR apl.global_pricelevel = 1)");
      dsInfo.TableName = "pricelevel_fallbacks";
      dsInfo.AddIndex("CREATE INDEX idx_pricelevels_fallbacks ON pricelevel_fallbacks(shop_id, pricelevel_id)");
      tableList.Add(dsInfo);

      // Price modifications dated before the till date plus :AheadDaysNum, on valid, visible
      // articles and on price levels in :VisibilityList. This entry has no global_pricelevel test,
      // and the article partial filter is appended.
      dsInfo = new TableSnapshotData(@"SELECT pm.* FROM price_modifications pm JOIN articles ON articles.id=pm.article_id JOIN pricelevels p ON p.id=pm.pricelevel_id WHERE "
                                     + "pm.modification_date < ADD_DAYS(:TillDate, :AheadDaysNum) AND articles.is_valid=1 AND "
                                     + "articles.visibility_criteria_id IN (:VisibilityList) AND "
                                     + "p.visibility_criteria_id in (:VisibilityList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "price_modifications";
      dsInfo.AddIndex("CREATE INDEX idx_pricemodifications_articleid ON price_modifications(article_id)");
      tableList.Add(dsInfo);

      // Menu price modifications use the same date cut-off, on valid, visible menus and visible
      // price levels, sorted by menu_id to match the index.
      dsInfo = new TableSnapshotData(@"SELECT menu_price_modifications.* FROM menus m, pricelevels p, menu_price_modifications WHERE " +
                                    "menu_price_modifications.modification_date < ADD_DAYS(:TillDate, :AheadDaysNum) " +
                                    "AND m.id=menu_price_modifications.menu_id AND m.is_valid=1 " +
                                    "and menu_price_modifications.pricelevel_id = p.id and p.visibility_criteria_id in (:VisibilityList) " +
                                    "AND m.visibility_criteria_id IN (:VisibilityList) " +
                                    "ORDER BY menu_price_modifications.menu_id");
      dsInfo.AddIndex("CREATE INDEX idx_menupricemodifications_menuid ON menu_price_modifications(menu_id)");
      tableList.Add(dsInfo);

      // An approval is kept when its shop is requested, both the shop and the article have
      // approve_price_change = 1, and it overlaps the window from one day before the till date up
      // to :AheadDaysNum days after. For example, valid_to D-1 is kept and D-2 is not.
      dsInfo = new TableSnapshotData(@"SELECT pc.* FROM price_change_approvals pc "
                                    + "JOIN shops s ON s.id=pc.shop_id JOIN articles a ON a.id=pc.article_id WHERE "
                                    + "pc.shop_id IN (:ShopID) "
                                    + "AND pc.valid_from < ADD_DAYS(:TillDate, :AheadDaysNum) "
                                    + "AND pc.valid_to >= ADD_DAYS(:TillDate, -1)"
                                    + "AND s.approve_price_change = 1 AND a.approve_price_change = 1 ORDER BY pc.article_id ");
      dsInfo.TableName = "price_change_approvals";
      dsInfo.AddIndex("CREATE INDEX idx_price_change_approvals ON price_change_approvals(article_id)");
      tableList.Add(dsInfo);

      // VAT rows by visibility. Prepayment VAT conversions are copied whole.
      dsInfo = new TableSnapshotData(@"SELECT * FROM vats WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM prepayment_vat_conversions");
      tableList.Add(dsInfo);

      // VAT overrides and modifications keep the requested regions plus rows with no region, for
      // the same NULL-versus-IN reason as note_amounts.
      dsInfo = new TableSnapshotData(@"SELECT * FROM vat_overrides WHERE region_id IN (:RegionList) OR region_id IS NULL");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_vat_overrides WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_vat_overrides ON lan_vat_overrides(parent_id, field_name, language_id)");
      // The two VAT translation tables that set SkipIfTableNotPresent are lan_vat_overrides and
      // lan_vat_modifications. lan_vats and lan_manual_taxes leave the flag as constructed.
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM vat_modifications WHERE region_id IN (:RegionList) OR region_id IS NULL");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_vat_modifications WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_vat_modifications ON lan_vat_modifications(parent_id, field_name, language_id)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // VAT and manual-tax translations, filtered by language only.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_vats WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM manual_taxes");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_manual_taxes WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      tableList.Add(dsInfo);

      // Barcodes of valid, visible articles. The barcode is returned upper-cased and the article's
      // code replaces article_id, so a copied row names its article by code. The index is on the
      // upper-cased barcode column, and the article partial filter is appended.
      dsInfo = new TableSnapshotData(@"SELECT b.id, UPPER(b.barcode) AS barcode, b.quantity, b.price, articles.code article_code, b.uom_unit_id FROM barcodes b JOIN articles ON articles.id=b.article_id "
                                    + "WHERE articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter");
      dsInfo.TableName = "barcodes";
      dsInfo.AddIndex("CREATE INDEX idx_barcodes ON barcodes(barcode)");
      tableList.Add(dsInfo);

      // Menu barcodes are also upper-cased and paired with the menu code instead of the menu id,
      // for valid, visible menus, sorted by barcode. The index statement names menu_barcodes
      // explicitly, matching the TableName set after it.
      dsInfo = new TableSnapshotData(@"SELECT UPPER(barcode) AS barcode, m.code menu_code FROM menus m JOIN menu_barcodes "
                                    + "ON m.id=menu_barcodes.menu_id WHERE m.is_valid=1 AND m.visibility_criteria_id IN (:VisibilityList) ORDER BY barcode");
      dsInfo.AddIndex("CREATE INDEX idx_menubarcodes ON menu_barcodes(barcode)");
      dsInfo.TableName = "menu_barcodes";
      tableList.Add(dsInfo);

      // Units of measure are global, indexed by their uom_group_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM uom_units");
      dsInfo.AddIndex("CREATE INDEX idx_uom_units ON uom_units(uom_group_id)");
      tableList.Add(dsInfo);

      // Valid, visible discounts sorted by id, with a unique index on id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM discounts WHERE is_valid=1 AND visibility_criteria_id IN (:VisibilityList) ORDER BY id");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_discount_id ON discounts(id)");
      tableList.Add(dsInfo);

      // Translations joined to valid, visible discounts, in enabled non-main languages.
      dsInfo = new TableSnapshotData(@"SELECT lan_discounts.* FROM discounts d, lan_discounts WHERE d.id = lan_discounts.parent_id AND d.is_valid=1 AND "
                                    + "lan_discounts.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) "
                                    + "AND d.visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE INDEX idx_lan_discounts ON lan_discounts(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Discount values with no price level are kept alongside values for visible price levels.
      // The IS NULL branch is needed because NULL never matches IN.
      dsInfo = new TableSnapshotData(@"SELECT * FROM discount_values WHERE pricelevel_id IN (SELECT id FROM pricelevels WHERE visibility_criteria_id IN (:VisibilityList)) OR pricelevel_id IS NULL");
      dsInfo.AddIndex("CREATE INDEX idx_discount_values ON discount_values(discount_id)");
      tableList.Add(dsInfo);

      // Comments by visibility; their translations by language only.
      dsInfo = new TableSnapshotData(@"SELECT * FROM comments WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_comments WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_comments ON lan_comments(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Printout templates by visibility. Report templates and their translations have no
      // visibility test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM printout_templates WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM report_templates");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_report_templates WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_report_templates ON lan_report_templates(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Keeps every bitmap flagged force_transmission, plus any bitmap referenced by the requested
      // tills' printer bitmaps; by keys, info texts or parameters of visible popup layers; by
      // template keys, info texts or layer parameters (with no template visibility test); or as
      // the floor of a visible hall linked to a requested till with used 1 or 2. Each branch drops
      // NULL ids, and the unique index on id requires distinct ids.
      dsInfo = new TableSnapshotData(@"SELECT * FROM bitmaps WHERE force_transmission=1 OR id IN "
                                    + "(SELECT DISTINCT bitmap_id FROM till_printer_bitmaps WHERE bitmap_id IS NOT NULL AND till_id IN (:TillID) "
                                    + "UNION SELECT DISTINCT bitmap_id FROM enhanced_popup_keys WHERE bitmap_id IS NOT NULL AND popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList)) "
                                    + "UNION SELECT DISTINCT bitmap_id FROM popup_info_texts WHERE bitmap_id IS NOT NULL AND popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList)) "
                                    + "UNION SELECT DISTINCT bitmap_id FROM popup_layer_parameters WHERE bitmap_id IS NOT NULL AND popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList)) "
                                    + "UNION SELECT DISTINCT bitmap_id FROM tilltpl_enhanced_keys WHERE bitmap_id IS NOT NULL "
                                    + "UNION SELECT DISTINCT bitmap_id FROM tilltpl_info_texts WHERE bitmap_id IS NOT NULL "
                                    + "UNION SELECT DISTINCT bitmap_id FROM tilltpl_layer_parameters WHERE bitmap_id IS NOT NULL "
                                    + "UNION SELECT DISTINCT floor_bitmap_id FROM restaurant_halls WHERE floor_bitmap_id IS NOT NULL "
                                    + "AND id IN(SELECT hall_id FROM till_halls WHERE till_id IN (:TillID) AND used in (1,2) ) AND visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_bitmaps ON bitmaps(id)");
      tableList.Add(dsInfo);

      // Visible popup layers, with a unique index on id. Many popup entries select their rows
      // through this same visibility subquery.
      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_popup_layers ON popup_layers(id)");
      tableList.Add(dsInfo);

      // Popup layer translations joined to visible layers, in enabled non-main languages.
      dsInfo = new TableSnapshotData(@"SELECT lan_popup_layers.* FROM popup_layers p, lan_popup_layers " +
                                      "WHERE p.id = lan_popup_layers.parent_id " +
                                      "AND lan_popup_layers.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) " +
                                      "AND p.visibility_criteria_id IN (:VisibilityList) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_popup_layers ON lan_popup_layers(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Enhanced keys, info texts, graphic items and parameters of visible popup layers, each
      // indexed on popup_layer_id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM enhanced_popup_keys WHERE popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_enhanced_popup_keys ON enhanced_popup_keys(popup_layer_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_info_texts WHERE popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_popup_info_texts ON popup_info_texts(popup_layer_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_graphic_items WHERE popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_popup_graphic_items ON popup_graphic_items(popup_layer_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM popup_layer_parameters WHERE popup_layer_id IN (SELECT id FROM popup_layers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_popup_layer_parameters ON popup_layer_parameters(popup_layer_id)");
      tableList.Add(dsInfo);

      // Visible macros with a unique index on id. Their keys are indexed on (macro_id, key_num).
      dsInfo = new TableSnapshotData(@"SELECT * FROM macros WHERE visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_macros ON macros(id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM macro_keys WHERE macro_id IN (SELECT id FROM macros WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_macro_keys ON macro_keys(macro_id,key_num)");
      tableList.Add(dsInfo);

      // Only valid, visible vouchers, with their translations joined to them.
      dsInfo = new TableSnapshotData(@"SELECT * FROM vouchers WHERE visibility_criteria_id IN (:VisibilityList) AND is_valid = 1 ");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT lv.* FROM lan_vouchers lv INNER JOIN vouchers v ON (lv.parent_id = v.id) WHERE v.visibility_criteria_id IN (:VisibilityList) AND v.is_valid = 1 AND lv.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.TableName = "lan_vouchers";
      dsInfo.AddIndex("CREATE INDEX idx_lan_vouchers ON lan_vouchers(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Valid, visible menus, with a unique index on id.
      dsInfo = new TableSnapshotData(@"SELECT * FROM menus WHERE is_valid=1 AND visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_menus ON menus(id)");
      tableList.Add(dsInfo);

      // Menu translations joined to valid, visible menus, in enabled non-main languages.
      dsInfo = new TableSnapshotData(@"SELECT lan_menus.* FROM menus m, lan_menus " +
                                    "WHERE m.id = lan_menus.parent_id " +
                                    "AND m.is_valid=1 AND m.visibility_criteria_id IN (:VisibilityList) AND lan_menus.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_menus ON lan_menus(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Menu validities and general validities are kept for any valid menu through a correlated
      // EXISTS. There is no visibility test here.
      dsInfo = new TableSnapshotData(@"SELECT * FROM menu_validities WHERE exists (SELECT id FROM menus WHERE is_valid=1 AND id=menu_id)");
      dsInfo.AddIndex("CREATE INDEX idx_menu_validities ON menu_validities(menu_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM menu_gen_validities WHERE exists (SELECT id FROM menus WHERE is_valid=1 AND id=menu_id)");
      dsInfo.AddIndex("CREATE INDEX idx_menu_gen_validities ON menu_gen_validities(menu_id)");
      tableList.Add(dsInfo);

      // Menu prices of valid, visible menus, sorted by menu_id to match the index.
      dsInfo = new TableSnapshotData(@"SELECT menu_prices.* FROM menus m, menu_prices WHERE m.id=menu_prices.menu_id AND m.is_valid=1 "
                                    + "AND m.visibility_criteria_id IN (:VisibilityList) ORDER BY menu_prices.menu_id");
      dsInfo.AddIndex("CREATE INDEX idx_menus_menuid ON menu_prices(menu_id)");
      tableList.Add(dsInfo);

      // Menu items of valid menus, indexed by (menu_id, order_num) to follow item order within a
      // menu.
      dsInfo = new TableSnapshotData(@"SELECT * FROM menu_items WHERE exists (SELECT id FROM menus WHERE is_valid=1 AND id=menu_id)");
      dsInfo.AddIndex("CREATE INDEX idx_menu_items ON menu_items(menu_id,order_num)");
      tableList.Add(dsInfo);

      // Secondary items are kept when their parent menu item belongs to a valid menu, and are
      // indexed by (menu_item_id, order_num).
      dsInfo = new TableSnapshotData(@"SELECT * FROM menu_secondary_items WHERE exists (SELECT menu_items.id FROM menus INNER JOIN menu_items ON (menu_items.menu_id = menus.id) WHERE menus.is_valid = 1 AND menu_items.id = menu_item_id)");
      dsInfo.AddIndex("CREATE INDEX idx_menu_secondary_items ON menu_secondary_items(menu_item_id, order_num)");
      tableList.Add(dsInfo);

      // Menu swaps mirror article swaps: the owning menu must be valid and visible, either side
      // must be flagged can_swap, and the unique index on (swap_menu_id, menu_id) requires each
      // pair once.
      dsInfo = new TableSnapshotData(@"SELECT menu_swaps.* FROM menu_swaps INNER JOIN menus on menu_swaps.menu_id = menus.id WHERE menus.is_valid = 1 AND (menu_id IN (SELECT id FROM menus WHERE can_swap = 1) OR swap_menu_id IN (SELECT id FROM menus WHERE can_swap = 1)) AND menus.visibility_criteria_id IN (:VisibilityList) ");
      dsInfo.TableName = "menu_swaps";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_menu_swap_id ON menu_swaps(swap_menu_id, menu_id)");
      tableList.Add(dsInfo);

      // Transaction causals, article causals and price modification causals are global, each with
      // a unique index on id. Their translations are filtered by language.
      dsInfo = new TableSnapshotData(@"SELECT * FROM transaction_causals");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_transaction_causals ON transaction_causals(id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM article_causals");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_article_causals ON article_causals (id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_transaction_causals WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_transcausals ON lan_transaction_causals(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_article_causals WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_article_causals ON lan_article_causals(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM price_modification_causals");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_price_modification_causals ON price_modification_causals (id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_price_mod_causals WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_price_mod_causals ON lan_price_mod_causals(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Visible cost centers. The unique index is on code, so the returned codes must be distinct.
      dsInfo = new TableSnapshotData(@"SELECT * FROM cost_centers WHERE visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_cost_centers ON cost_centers(code)");
      tableList.Add(dsInfo);

      // Visible companies with a unique id index. Withdrawals are global with a unique index on
      // code.
      dsInfo = new TableSnapshotData(@"SELECT * FROM companies WHERE visibility_criteria_id IN (:VisibilityList)");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_companies ON companies(id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM withdrawals");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_withdrawals ON withdrawals(code)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_withdrawals WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_withdrawals ON lan_withdrawals(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Withdrawal items are global, indexed by withdrawal_id. Courses and their translations
      // follow with no scope.
      dsInfo = new TableSnapshotData(@"SELECT * FROM withdrawal_items");
      dsInfo.AddIndex("CREATE INDEX idx_withdrawal_items ON withdrawal_items(withdrawal_id)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM courses");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_courses WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_courses ON lan_courses(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Shared printers, shared counters and production centers are narrowed by visibility only.
      dsInfo = new TableSnapshotData(@"SELECT * FROM shared_printers WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM shared_counters WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Production center translations are kept only for visible production centers, as well as
      // enabled non-main languages.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_production_centers WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) AND parent_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_lan_production_centers ON lan_production_centers(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Article production center overrides for the requested shops. The source center may be
      // visible or absent, and the target center must be visible.
      dsInfo = new TableSnapshotData(@"SELECT * FROM art_prodcenter_overrides WHERE shop_id IN(:ShopID) " +
                                     @"AND ( from_prod_center_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList)) " +
                                      " OR from_prod_center_id IS NULL ) " +
                                      "AND production_center_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList))");
      dsInfo.AddIndex("CREATE INDEX idx_art_prodcenter_overrides ON art_prodcenter_overrides(article_id)");
      tableList.Add(dsInfo);

      // Till production center overrides for the requested tills. Either end may be NULL or must
      // be a visible production center.
      dsInfo = new TableSnapshotData(@"SELECT * FROM till_prodcenter_overrides WHERE till_id IN(:TillID) " +
                                     @"AND ( from_prod_center_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList)) OR from_prod_center_id IS NULL )" +
                                     @"AND ( to_prod_center_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList)) OR to_prod_center_id IS NULL )");
      tableList.Add(dsInfo);

      // Shared printer overrides require both the source and the target printer to be visible.
      // There is no NULL branch, so an override with a missing end is not copied.
      dsInfo = new TableSnapshotData(@"SELECT * FROM shared_printer_overrides WHERE till_id IN(:TillID) " +
                                     "AND from_shared_printer_id IN (SELECT ID FROM shared_printers WHERE visibility_criteria_id IN (:VisibilityList)) " +
                                     "AND to_shared_printer_id IN (SELECT ID FROM shared_printers WHERE visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // Production center notify links are kept only when both linked production centers are
      // visible.
      dsInfo = new TableSnapshotData(@"SELECT * FROM production_center_notifies WHERE production_center_id IN " +
                                     "(SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList)) " +
                                      "AND prodcenter_notify_id IN (SELECT ID FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // External programs, drink dispensers and dispenser op codes are copied whole.
      dsInfo = new TableSnapshotData(@"SELECT * FROM external_programs");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM drink_dispensers");
      tableList.Add(dsInfo);

      // The implicit join replaces article_id with the article's code as converted_article_code. A
      // dispenser article whose article_id has no article row is left out.
      dsInfo = new TableSnapshotData(@"SELECT da.drink_dispenser_id,da.dispenser_article_code, a.code converted_article_code, da.quantity_factor FROM articles a, drink_dispenser_articles da WHERE a.id=da.article_id");
      dsInfo.TableName = "drink_dispenser_articles";
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM dispenser_op_codes");
      tableList.Add(dsInfo);

      // Icons used by table elements, hall floors or decorative elements of halls linked to the
      // requested tills with used 1 or 2. There is no visibility test on the halls in this entry,
      // and the unique index on id requires distinct ids.
      dsInfo = new TableSnapshotData(@"SELECT * FROM table_icons WHERE id IN("
                                   + "SELECT DISTINCT tables_elements.icon_id FROM tables_elements, restaurant_tables, till_halls "
                                   + "WHERE restaurant_tables.id=tables_elements.table_id AND till_halls.hall_id=restaurant_tables.hall_id "
                                   + "AND till_halls.used in (1,2) AND till_halls.till_id IN(:TillID)"
                                   + "UNION SELECT DISTINCT restaurant_halls.floor_icon_id FROM restaurant_halls, till_halls "
                                   + "WHERE restaurant_halls.id=till_halls.hall_id AND till_halls.used in (1,2) AND till_halls.till_id IN(:TillID)"
                                   + "UNION SELECT DISTINCT decorative_elements.icon_id FROM decorative_elements, till_halls "
                                   + "WHERE till_halls.hall_id=decorative_elements.hall_id AND till_halls.used in (1,2) AND till_halls.till_id IN(:TillID))");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_tableicons ON table_icons(id)");
      tableList.Add(dsInfo);

      // Halls linked to a requested till with used 1 or 2 that are also visible. The same hall
      // test gates the override, table, element, text and decorative entries that follow.
      dsInfo = new TableSnapshotData("SELECT * FROM restaurant_halls WHERE id IN \r\n" +
                                    "                                   (SELECT hall_id FROM till_halls WHERE till_id IN(:TillID) \r\n" +
                                    "                                   AND used IN (1,2)) \r\n" +
                                    "                                   AND visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Hall production center overrides use the same hall test, expressed as a join from
      // till_halls to restaurant_halls.
      dsInfo = new TableSnapshotData("SELECT * FROM hall_prodcenter_overrides WHERE hall_id IN \r\n" +
                                    "                                    (SELECT hall_id FROM till_halls \r\n" +
                                    "                                    JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                    WHERE till_id IN (:TillID) AND used IN (1,2)\r\n" +
                                    "                                    AND restaurant_halls.visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // The till-hall links themselves are kept for the requested tills and visible halls. This
      // entry does not test the used column.
      dsInfo = new TableSnapshotData("SELECT till_halls.* FROM till_halls \r\n" +
                                    "                                    JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                    WHERE till_id IN(:TillID)\r\n" +
                                    "                                    AND restaurant_halls.visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Tables of the qualifying halls.
      dsInfo = new TableSnapshotData("SELECT * FROM restaurant_tables WHERE hall_id IN \r\n" +
                                    "                                    (SELECT hall_id FROM till_halls \r\n" +
                                    "                                    JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                    WHERE till_id IN (:TillID) AND used IN (1,2)\r\n" +
                                    "                                    AND restaurant_halls.visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // Table elements are reached through their table's hall, two subqueries deep, and indexed on
      // table_id.
      dsInfo = new TableSnapshotData("SELECT * FROM tables_elements WHERE table_id IN \r\n" +
                                    "                                    (SELECT id FROM restaurant_tables WHERE hall_id IN \r\n" +
                                    "                                      (SELECT hall_id FROM till_halls \r\n" +
                                    "                                      JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                      WHERE till_id IN (:TillID) AND used IN (1,2)\r\n" +
                                    "                                      AND restaurant_halls.visibility_criteria_id IN (:VisibilityList)\r\n" +
                                    "                                      )\r\n" +
                                    "                                    )");
      dsInfo.AddIndex("CREATE INDEX idx_tableelements ON tables_elements(table_id)");
      tableList.Add(dsInfo);

      // Table texts use the same two-level hall scope, indexed on (table_id, text_type).
      dsInfo = new TableSnapshotData("SELECT * FROM table_texts WHERE table_id IN \r\n" +
                                    "                                    (SELECT id FROM restaurant_tables WHERE hall_id IN \r\n" +
                                    "                                      (SELECT hall_id FROM till_halls \r\n" +
                                    "                                      JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                      WHERE till_id IN(:TillID) AND used IN (1,2)\r\n" +
                                    "                                      AND restaurant_halls.visibility_criteria_id IN (:VisibilityList))\r\n" +
                                    "                                    )");
      dsInfo.AddIndex("CREATE INDEX idx_tabletexts ON table_texts(table_id,text_type)");
      tableList.Add(dsInfo);

      // Decorative elements are scoped directly by hall.
      dsInfo = new TableSnapshotData("SELECT * FROM decorative_elements WHERE hall_id IN \r\n" +
                                    "                                    (SELECT hall_id FROM till_halls \r\n" +
                                    "                                    JOIN restaurant_halls ON restaurant_halls.id = till_halls.hall_id\r\n" +
                                    "                                    WHERE till_id IN(:TillID) AND used IN (1,2)\r\n" +
                                    "                                    AND restaurant_halls.visibility_criteria_id IN (:VisibilityList))");
      tableList.Add(dsInfo);

      // Table groups of operators that are visible and enabled, and the visible table groups.
      dsInfo = new TableSnapshotData(@"SELECT * FROM operator_tablegroups WHERE operator_id IN (SELECT id FROM operators WHERE visibility_criteria_id IN (:VisibilityList) AND enabled=1)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM table_groups WHERE visibility_criteria_id IN (:VisibilityList)");
      tableList.Add(dsInfo);

      // Extra printers and printer bitmaps of the requested tills.
      dsInfo = new TableSnapshotData(@"SELECT * FROM till_extra_printers WHERE till_id IN(:TillID)");
      dsInfo.TableName = "till_extra_printers";
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM till_printer_bitmaps WHERE till_id IN(:TillID)");
      tableList.Add(dsInfo);

      // A promotion qualifies when it is valid and visible, and its own window overlaps D-2 to
      // D+14, or a shop validity of a requested shop overlaps that window. NULL bounds are open.
      // For example, valid_from D+10 with no end is kept, and valid_from D+20 is kept only through
      // a matching shop validity. This predicate is repeated verbatim in many entries below, so
      // changing the window means editing each of them.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotions WHERE promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) "
                                     + "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))"
                                     + "OR EXISTS (SELECT promotion_shop_validities.promotion_id "
                                     + "FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id "
                                     + "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))");
      tableList.Add(dsInfo);

      // Promotion translations, filtered by language only.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_promotions WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_promotions ON lan_promotions(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // Template and popup info text translations are filtered by language only, with TableName
      // set explicitly.
      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_tilltpl_info_texts WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_tilltpl_info_texts ON lan_tilltpl_info_texts(parent_id, field_name, language_id)");
      dsInfo.TableName = "lan_tilltpl_info_texts";
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM lan_popup_info_texts WHERE language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0) ");
      dsInfo.AddIndex("CREATE INDEX idx_lan_popup_info_texts ON lan_popup_info_texts(parent_id, field_name, language_id)");
      dsInfo.TableName = "lan_popup_info_texts";
      tableList.Add(dsInfo);

      // Time validities are kept through a correlated EXISTS on a promotion that passes the
      // repeated validity, visibility and window test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotion_time_validities WHERE EXISTS "
                                     + "(SELECT id FROM promotions WHERE promotion_time_validities.promotion_id=promotions.id "
                                     + "AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) "
                                     + "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))"
                                     + "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities " +
                                     "WHERE promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND " +
                                     "(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // The LEFT OUTER JOIN gives one row per time slot of a shop validity. A validity with no
      // time slots still appears once, with day_of_week turned from NULL to 0 and empty start and
      // end times. The closing sv.shop_id condition sits outside the EXISTS, so only validities of
      // the requested shops are returned, and only for qualifying promotions.
      dsInfo = new TableSnapshotData("SELECT sv.id, sv.shop_id, sv.promotion_id, " +
                                     "sv.valid_from, sv.valid_to," +
                                     "COALESCE(st.day_of_week,0) day_of_week, " +
                                     "st.start_time, st.end_time " +
                                     "FROM promotion_shop_validities sv " +
                                     "LEFT OUTER JOIN promotion_shop_timevals st ON (st.promotion_shop_validity_id=sv.id)" +
                                     "WHERE EXISTS (SELECT id from promotions " +
                                     "WHERE id=sv.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))) AND sv.shop_id IN (:ShopID) ");
      dsInfo.TableName = "promotion_shop_validities";
      tableList.Add(dsInfo);

      // Promotion cost centers, companies, subsidies, group price levels, price levels and
      // exclusions each repeat the full promotion test through a correlated EXISTS on
      // promotion_id.
      dsInfo = new TableSnapshotData("SELECT * FROM promotion_cost_centers WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_cost_centers.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM promotion_companies WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_companies.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM promotion_subsidies WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_subsidies.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM promotion_grppricelevels WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_grppricelevels.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM promotion_pricelevels WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_pricelevels.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM promotion_exclusions WHERE EXISTS (SELECT id FROM promotions WHERE id=promotion_exclusions.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Promotion barcodes additionally require activation_mode = 3 on the promotion, on top of
      // the usual promotion test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotion_barcodes WHERE EXISTS "
                                     + "(SELECT id FROM promotions WHERE id=promotion_barcodes.promotion_id AND activation_mode=3 "
                                     + "AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) "
                                     + "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))"
                                     + "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities " +
                                     "WHERE promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND " +
                                     "(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Each item row is prefixed with its group's columns, with the group code renamed group_code
      // and the group id exposed as promo_group_id. Because of the LEFT JOIN, a group with no
      // items still yields one row, whose item columns are NULL. TableName is promotion_items even
      // though the row is group-led.
      dsInfo = new TableSnapshotData(@"SELECT g.promotion_id, g.code group_code, g.no_item_mix, g.from_quantity, g.to_quantity, g.min_group_amount, g.id AS promo_group_id, i.* " +
                                     @"FROM promotion_item_groups g LEFT JOIN promotion_items i ON g.id=i.promotion_item_group_id " +
                                     @"WHERE EXISTS (SELECT id from promotions WHERE id=g.promotion_id AND  promotions.is_valid=1 AND " +
                                     @"promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     @"OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     @"promotion_shop_validities.promotion_id=promotions.id " +
                                     @"AND shop_id IN(:ShopID) AND " +
                                     @"(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      dsInfo.TableName = "promotion_items";
      tableList.Add(dsInfo);

      // Promotion actions of qualifying promotions.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotion_actions WHERE EXISTS (SELECT id from promotions WHERE id=promotion_actions.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                      "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                      "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                      "promotion_shop_validities.promotion_id=promotions.id " +
                                      "AND shop_id IN(:ShopID) AND " +
                                      "(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                      "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Action translations are joined to their action, and the action's promotion must pass the
      // usual test. The language condition follows the closing EXISTS, at the top level of the
      // WHERE clause.
      dsInfo = new TableSnapshotData(@"SELECT lan.* " +
                                    "FROM lan_promotion_actions lan " +
                                    "JOIN promotion_actions ON promotion_actions.id=lan.parent_id " +
                                    "WHERE EXISTS (SELECT id from promotions WHERE id=promotion_actions.promotion_id AND  " +
                                     "promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND " +
                                     "(promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))" +
                                     "AND lan.language_id IN (SELECT language_id FROM system_languages WHERE enabled=1 AND main_language=0)");
 
      dsInfo.TableName = "lan_promotion_actions";
      tableList.Add(dsInfo);

      // Simple actions use the same correlated promotion test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promotion_simple_actions WHERE EXISTS (SELECT id from promotions WHERE id=promotion_simple_actions.promotion_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) " +
                                     "AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                     "OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                     "promotion_shop_validities.promotion_id=promotions.id " +
                                     "AND shop_id IN(:ShopID) AND " +
                                     "(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                     "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Each picture detail is paired with the promotion_id of every action that uses its picture.
      // A picture shared by two actions yields two rows. Because the EXISTS compares promotions.id
      // with pa.promotion_id, only details matched to an action of a qualifying promotion remain.
      dsInfo = new TableSnapshotData(@"SELECT ppd.*, pa.promotion_id " +
                                      @"FROM promo_picture_details ppd LEFT JOIN promotion_actions pa ON pa.promo_picture_id = ppd.promo_picture_id " +
                                      @"WHERE EXISTS (SELECT id from promotions WHERE id=pa.promotion_id AND  promotions.is_valid=1 AND " +
                                      @"promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))" +
                                      @"OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE " +
                                      @"promotion_shop_validities.promotion_id=promotions.id " +
                                      @"AND shop_id IN(:ShopID) AND " +
                                      @"(promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) " +
                                      "\tAND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      dsInfo.TableName = "promo_picture_details";
      tableList.Add(dsInfo);

      // A complex filter is kept if it is referenced by an item of a qualifying promotion, or by a
      // simple action of one. The two EXISTS blocks are joined by a top-level OR, and each repeats
      // the full promotion test.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promo_items_complex_filter WHERE EXISTS (SELECT ipi.item_complex_filter_id FROM promotions INNER JOIN promotion_item_groups ipg ON (ipg.promotion_id = promotions.id) INNER JOIN promotion_items ipi ON (ipi.promotion_item_group_id = ipg.id) WHERE promo_items_complex_filter.id = ipi.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))) OR EXISTS (SELECT ipsa.item_complex_filter_id FROM promotions INNER JOIN promotion_simple_actions ipsa ON (ipsa.promotion_id = promotions.id) WHERE promo_items_complex_filter.id = ipsa.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Filter cases and filter abc rows use the same two-branch test through
      // promo_items_filter_id. The filter abc rows also contribute abc ids to the abc and
      // abc_items unions.
      dsInfo = new TableSnapshotData(@"SELECT * FROM promo_complex_filter_cases WHERE EXISTS (SELECT ipi.item_complex_filter_id FROM promotions INNER JOIN promotion_item_groups ipg ON (ipg.promotion_id = promotions.id) INNER JOIN promotion_items ipi ON (ipi.promotion_item_group_id = ipg.id) WHERE promo_complex_filter_cases.promo_items_filter_id = ipi.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))) OR EXISTS (SELECT ipsa.item_complex_filter_id FROM promotions INNER JOIN promotion_simple_actions ipsa ON (ipsa.promotion_id = promotions.id) WHERE promo_complex_filter_cases.promo_items_filter_id = ipsa.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM promo_complex_filter_abc WHERE EXISTS (SELECT ipi.item_complex_filter_id FROM promotions INNER JOIN promotion_item_groups ipg ON (ipg.promotion_id = promotions.id) INNER JOIN promotion_items ipi ON (ipi.promotion_item_group_id = ipg.id) WHERE promo_complex_filter_abc.promo_items_filter_id = ipi.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))) OR EXISTS (SELECT ipsa.item_complex_filter_id FROM promotions INNER JOIN promotion_simple_actions ipsa ON (ipsa.promotion_id = promotions.id) WHERE promo_complex_filter_abc.promo_items_filter_id = ipsa.item_complex_filter_id AND  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2)))))");
      tableList.Add(dsInfo);

      // Drawer count tolerances are scoped by shop. Currency parameter overrides are kept when
      // either their shop or their region is requested.
      dsInfo = new TableSnapshotData(@"SELECT * FROM drawer_count_tolerances WHERE shop_id IN(:ShopID)");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData(@"SELECT * FROM currency_params_overrides WHERE shop_id IN(:ShopID) OR region_id IN (:RegionList)");
      tableList.Add(dsInfo);

      // Reads column definitions from the user_tab_columns catalog view for transaction-related
      // tables: TRANSACTIONS, names starting with TRANS_, names matching the _TRANS_ pattern,
      // TRANSACTION_LINKS, names starting with WITHDRAWAL_TRANS, and ACTIVITY_LOG. Names
      // containing '#' or '$' are excluded. Table, column and type names are returned upper-cased
      // under the result name transaction_tables_fields.
      dsInfo = new TableSnapshotData("SELECT UPPER(table_name) AS table_name,UPPER(column_name) AS column_name, column_id, nullable, UPPER(data_type) AS data_type, char_length, data_precision, data_scale FROM user_tab_columns " +
                                       "WHERE (UPPER(table_name) = 'TRANSACTIONS' OR " +
                                       "UPPER(SUBSTR(table_name,1,6)) = 'TRANS_' OR " +
                                       "UPPER(table_name) LIKE '%_TRANS_%' OR " +
                                       "UPPER(table_name) = 'TRANSACTION_LINKS' OR " +
                                       "UPPER(table_name) LIKE 'WITHDRAWAL_TRANS%' OR " +
                                       "UPPER(table_name) = 'ACTIVITY_LOG') " +
                                       "AND table_name NOT LIKE '%#%' AND table_name NOT LIKE '%$%'");
      dsInfo.TableName = "transaction_tables_fields";
      tableList.Add(dsInfo);

      // The three keyboard tables are copied whole.
      dsInfo = new TableSnapshotData("SELECT * FROM keyboard_layouts2");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM keyboard_keys2");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM keyboard_key_diacritics2");
      tableList.Add(dsInfo);


      // Skins used by visible templates, and the icons of those same skins.
      dsInfo = new TableSnapshotData("SELECT * FROM skins WHERE  id IN (SELECT skin_id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.TableName = "skins";
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM skin_icons WHERE skin_id IN (SELECT skin_id FROM till_templates WHERE visibility_criteria_id IN (:VisibilityList) )");
      dsInfo.TableName = "skin_icons";
      tableList.Add(dsInfo);

      // Custom attributes are global, and their translations are filtered by language with a
      // correlated EXISTS.
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attributes");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM lan_custom_attributes" +
                                     "\t WHERE EXISTS ( SELECT 1 FROM system_languages" +
                                     "\t                 WHERE language_id = lan_custom_attributes.language_id" +
                                     "\t                   AND enabled = 1" +
                                     "\t                   AND main_language = 0) ");
      tableList.Add(dsInfo);


      // List values of custom attributes are global, and their translations are filtered by
      // language in the same way.
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attr_list_values");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM lan_custom_attr_list_vals" +
                                     "\t WHERE EXISTS ( SELECT 1 FROM system_languages" +
                                     "\t                 WHERE language_id = lan_custom_attr_list_vals.language_id" +
                                     "\t                   AND enabled = 1" +
                                     "\t                   AND main_language = 0)");
      tableList.Add(dsInfo);

      // Each persistence is joined to its till links, so a persistence linked to two tills in
      // requested shops appears twice, once with each link's shop_id and till_id appended.
      dsInfo = new TableSnapshotData("SELECT p.*, pt.shop_id, pt.till_id " +
                                     "FROM persistences p " +
                                     "INNER JOIN persistence_tills pt " +
                                     "ON pt.persistence_id = p.id " +
                                     "WHERE pt.shop_id in (:ShopID) ");
      dsInfo.TableName = "persistences";
      tableList.Add(dsInfo);

      // CouchDB persistence settings are joined to the same till links, so a setting can appear
      // once per link for the requested shops.
      dsInfo = new TableSnapshotData("SELECT couch.* " +
                                     "FROM persistence_couchdb couch " +
                                     "INNER JOIN persistence_tills pt " +
                                     "ON pt.persistence_id = couch.persistence_id " +
                                     "WHERE pt.shop_id in (:ShopID) ");
      dsInfo.TableName = "persistence_couchdb";
      tableList.Add(dsInfo);

      // Persistence parameters are copied whole, with TableName set.
      dsInfo = new TableSnapshotData("SELECT * " +
                                     "FROM persistence_parameters ");
      dsInfo.TableName = "persistence_parameters";
      tableList.Add(dsInfo);

      // Custom attribute categories are global.
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attr_categories");
      tableList.Add(dsInfo);

      // Shared condition for the custom attribute data entries. A row is kept if it belongs to a
      // valid, visible article (with the partial article filter), a valid, visible menu, or a
      // valid, visible customer. It is also kept if it is a system-category attribute not tied to
      // any article, menu or customer. The text refers to the alias attr, so every query that
      // splices it in must name its custom_attr_data table attr.
      string custom_attr_categories_inclause = " EXISTS (SELECT 1 FROM articles " +
                                               "  WHERE articles.id = attr.article_id " +
                                               " AND articles.is_valid = 1 " +
                                               " AND articles.visibility_criteria_id IN (:VisibilityList)" +
                                               "   :PartialLocalDBArticlesFilter) " +
                                               " OR EXISTS (SELECT 1 FROM menus " +
                                               " WHERE menus.id = attr.menu_id " +
                                               " AND menus.is_valid = 1 " +
                                               " AND menus.visibility_criteria_id IN (:VisibilityList)) " +
                                               " OR EXISTS (SELECT 1 FROM customers " +
                                               " WHERE customers.id = attr.customer_id " +
                                               " AND customers.is_valid = 1 " +
                                               " AND customers.visibility_criteria_id IN (:VisibilityList)) " +
                                               " OR EXISTS (SELECT 1 FROM custom_attributes ca " +
                                               " INNER JOIN custom_attr_categories cat ON ca.category_id = cat.id " +
                                               " WHERE attr.custom_attribute_id = ca.id " +
                                               " AND cat.is_system = 1 " +
                                               " AND attr.article_id IS NULL " +
                                               " AND attr.menu_id IS NULL " +
                                               " AND attr.customer_id IS NULL)";

      // The condition follows WHERE directly, so its ORs form the whole filter. The unique index
      // spans custom_attribute_id, article_id, menu_id and customer_id.
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attr_data attr WHERE " + custom_attr_categories_inclause);
      dsInfo.TableName = "custom_attr_data";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_custom_attr_data ON custom_attr_data(custom_attribute_id, article_id, menu_id, customer_id)");
      tableList.Add(dsInfo);

      // The shared condition is wrapped in parentheses here because it is ANDed with the language
      // test. Without them, AND would bind tighter than the condition's ORs, and the language
      // filter would cover only its first branch.
      dsInfo = new TableSnapshotData("SELECT lan.* FROM lan_custom_attr_data lan" +
                                     " INNER JOIN custom_attr_data attr ON lan.parent_id = attr.id" +
                                     " WHERE EXISTS (SELECT s.language_id FROM system_languages s WHERE s.language_id = lan.language_id AND enabled = 1 AND main_language = 0)" +
                                     " AND (" + custom_attr_categories_inclause + ")");
      dsInfo.TableName = "lan_custom_attr_data";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_lan_custom_attr_data ON lan_custom_attr_data(parent_id, field_name, language_id)");
      tableList.Add(dsInfo);

      // List-value selections are joined to their custom_attr_data row under the alias attr, which
      // the shared condition then tests. The unique index is on (custom_attr_data_id,
      // custom_attr_list_value_id).
      dsInfo = new TableSnapshotData("SELECT cadv.*" +
                                     " FROM custom_attr_data_values cadv" +
                                     " INNER JOIN custom_attr_data attr ON attr.id = cadv.custom_attr_data_id" +
                                     " WHERE " + custom_attr_categories_inclause);
      dsInfo.TableName = "custom_attr_data_values";
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_custom_attr_data_values ON custom_attr_data_values(custom_attr_data_id, custom_attr_list_value_id)");
      tableList.Add(dsInfo);

      // Category translations and measure-unit translations are copied in every language. They
      // lack the enabled non-main language test used by most other translation tables.
      dsInfo = new TableSnapshotData("SELECT * FROM lan_custom_attr_categories");
      tableList.Add(dsInfo);

      // Attribute case data, measure units and the customer show and search field tables are
      // global.
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attr_cases_data");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM measure_units");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM lan_measure_units");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM customer_show_fields");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM customer_search_fields");
      tableList.Add(dsInfo);

      // Translations of search fields keep only enabled non-main languages.
      dsInfo = new TableSnapshotData("SELECT * FROM lan_customer_search_fields " +
                                     "WHERE EXISTS ( SELECT 1 FROM system_languages " +
                                     "               WHERE language_id = lan_customer_search_fields.language_id " +
                                     "               AND enabled = 1 " +
                                     "               AND main_language = 0)");
      tableList.Add(dsInfo);

      // Plugin sets and their plugins and functions are copied whole.
      dsInfo = new TableSnapshotData("SELECT * FROM plugin_sets");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM pluginset_plugins");
      tableList.Add(dsInfo);

      dsInfo = new TableSnapshotData("SELECT * FROM pluginset_functions");
      tableList.Add(dsInfo);

      // Concept stores are joined to promotions with an INNER JOIN and use the same validity,
      // visibility and window test, written directly in the WHERE clause instead of through
      // EXISTS.
      dsInfo = new TableSnapshotData(@"SELECT PCS.*
                                      FROM promotion_conceptstores PCS
                                        INNER JOIN promotions ON PCS.promotion_id = promotions.id
                                      WHERE  promotions.is_valid=1 AND promotions.visibility_criteria_id IN (:VisibilityList) AND (((promotions.valid_from IS NULL OR promotions.valid_from < ADD_DAYS(:TillDate, 14) ) AND (promotions.valid_to IS NULL OR promotions.valid_to >= ADD_DAYS(:TillDate, -2)))OR EXISTS (SELECT promotion_shop_validities.promotion_id FROM promotion_shop_validities WHERE promotion_shop_validities.promotion_id=promotions.id AND shop_id IN(:ShopID) AND (promotion_shop_validities.valid_from IS NULL OR promotion_shop_validities.valid_from < ADD_DAYS(:TillDate, 14)) 	AND (promotion_shop_validities.valid_to IS NULL OR promotion_shop_validities.valid_to >= ADD_DAYS(:TillDate, -2))))");
      dsInfo.TableName = "promotion_conceptstores";
      tableList.Add(dsInfo);

      // Custom attribute images are global, with SkipIfTableNotPresent set and a unique index on
      // (custom_attribute_id, image_number).
      dsInfo = new TableSnapshotData("SELECT * FROM custom_attr_images");
      dsInfo.AddIndex("CREATE UNIQUE INDEX idx_custom_attr_images ON custom_attr_images(custom_attribute_id, image_number)");
      dsInfo.SkipIfTableNotPresent = true;
      tableList.Add(dsInfo);

      // Adds priority_date: the absolute days from valid_from to the current date plus from the
      // current date to valid_to, with each missing bound treated as the current date. A total of
      // 0 becomes 9999. For example, from three days ago to five days ahead gives 3 + 5 = 8, while
      // both bounds missing gives 9999. Rows are kept if the article or price level is visible and
      // valid_to is empty or not before the till date.
      dsInfo = new TableSnapshotData(@" SELECT s.*, 
                                        CASE WHEN (ABS(CAST(DIFF_DAYS(COALESCE(s.valid_from, GETDATE()),GETDATE()) as int)) + ABS(CAST(DIFF_DAYS(COALESCE(s.valid_to, GETDATE()),GETDATE()) as int))) = 0 
                                          THEN 9999 
				                                  ELSE (ABS(CAST(DIFF_DAYS(COALESCE(s.valid_from, GETDATE()),GETDATE()) as int)) + ABS(CAST(DIFF_DAYS(GETDATE(), COALESCE(s.valid_to, GETDATE())) as int))) 
                                        END as priority_date
                                      FROM supplements s
                                        INNER JOIN articles ar on(ar.id = s.article_id)
                                        LEFT JOIN pricelevels p on(p.id = s.pricelevel_id)
                                      WHERE (ar.visibility_criteria_id in (:VisibilityList) OR p.visibility_criteria_id in (:VisibilityList))
									                      AND COALESCE(s.valid_to, :TillDate) >= :TillDate
                                      ORDER BY article_id, pricelevel_id, menu_id");
      dsInfo.TableName = "supplements";
      dsInfo.AddIndex("CREATE INDEX idx_supplements ON supplements(article_id, pricelevel_id, menu_id)");
      tableList.Add(dsInfo);

      // Customer links are kept only when both the ancestor and the descendant are visible
      // customers.
      dsInfo = new TableSnapshotData(@"SELECT * FROM customer_links
WHERE ancestor_id IN(SELECT id FROM customers WHERE visibility_criteria_id IN(:VisibilityList))
AND descendant_id IN(SELECT id FROM customers WHERE visibility_criteria_id IN(:VisibilityList))");
      dsInfo.TableName = "customer_links";
      tableList.Add(dsInfo);

      // Shop translations for the requested shops in enabled non-main languages. The object
      // initializer sets TableName, just as an assignment after construction would.
      dsInfo = new TableSnapshotData(@"SELECT lan_shops.*
FROM lan_shops
JOIN shops ON shops.id = lan_shops.parent_id
WHERE shops.id IN (:ShopID)
  AND EXISTS(
    SELECT language_id
    FROM system_languages
    WHERE language_id = lan_shops.language_id
          AND enabled = 1
          AND main_language = 0)")
      { TableName = "lan_shops" };
      tableList.Add(dsInfo);

      // Till translations cover every till of the requested shops, not only the tills in :TillID,
      // and are filtered by language in the same way.
      dsInfo = new TableSnapshotData(@"SELECT lan_tills.*
FROM lan_tills
JOIN tills ON tills.id = lan_tills.parent_id
JOIN shops ON tills.shop_id = shops.id
WHERE shops.id IN (:ShopID)
  AND EXISTS(
    SELECT language_id
    FROM system_languages
    WHERE language_id = lan_tills.language_id
          AND enabled = 1
          AND main_language = 0)")
      { TableName = "lan_tills" };
      tableList.Add(dsInfo);

      // The caller receives the list in the order the entries were appended.
      return tableList;
    }
  }
} 
