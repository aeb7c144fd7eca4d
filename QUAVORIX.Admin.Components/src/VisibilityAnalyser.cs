using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The visibility of the records for a visibility criterion, and the SQL macros that filter by
    /// it. A criterion names regions, locations, shop types and shop owners (region_criteria ...);
    /// a record with criterion V is visible when V asks for nothing outside them, and read-only when
    /// V is reached only through a parent region or asks for less. No restriction at all is full
    /// visibility: the filters are empty.
    /// Macros: VisibilityTableFilter, VisibilityChildFilter ({0} = table prefix),
    /// FullAccessVisibilityTableFilter/ChildFilter, ReadOnlyVisibilityTable, ReadOnlyVisibility,
    /// ReadOnlyPricelevels, ReadOnlyPricelevelChildFilter and ShopsFilter; for the tables the
    /// criteria are made of: RegionsFilter, ReadOnlyRegions, LocationsFilter, ReadOnlyLocations,
    /// ShopTypesFilter, ShopOwnersFilter, and for the currencies (shared by every region)
    /// CurrencyVisibilityFilter and ReadOnlyCurrency.
    /// </summary>
    public static class VisibilityAnalyser
    {
        private class Visibility
        {
            public StringCollection Visible = new StringCollection();
            public StringCollection ReadOnly = new StringCollection();
            public StringCollection Shops = new StringCollection();
            public bool Full;

            /// <summary>True when the criterion names regions, locations, shop types or owners.</summary>
            public bool Restricted;

            /// <summary>The regions, locations, shop types and owners seen (null: all of them).</summary>
            public StringCollection Regions, Locations, ShopTypes, ShopOwners;

            /// <summary>The regions and locations seen but not to be changed (null: all of them).</summary>
            public StringCollection ReadOnlyRegions = new StringCollection(), ReadOnlyLocations = new StringCollection();

            public StringCollection FullAccess
            {
                get
                {
                    var list = new StringCollection();
                    foreach (string id in Visible)
                        if (!ReadOnly.Contains(id))
                            list.Add(id);
                    return list;
                }
            }
        }

        private static StringCollection Ids(string sql)
        {
            var list = new StringCollection();
            foreach (DataRow row in Globals.SelectDataTable(sql).Rows)
                if (!(row[0] is DBNull) && !list.Contains(Convert.ToString(row[0])))
                    list.Add(Convert.ToString(row[0]));
            return list;
        }

        private static string IdList(IEnumerable<string> ids)
        {
            string list = string.Join(",", ids.Select(id => SafeConvert.ToInt32(id).ToString()));
            return list == "" ? "-1" : list;
        }

        /// <summary>
        /// The visibility of a criterion: its regions, locations, shop types and owners.
        /// </summary>
        private static Visibility ForCriterion(string visibilityCriteriaId)
        {
            int id = SafeConvert.ToInt32(visibilityCriteriaId);
            return Analyse(
                Ids("SELECT region_id FROM region_criteria WHERE visibility_criteria_id = " + id),
                Ids("SELECT location_id FROM location_criteria WHERE visibility_criteria_id = " + id),
                Ids("SELECT shop_type_id FROM shop_type_criteria WHERE visibility_criteria_id = " + id),
                Ids("SELECT shop_owner_id FROM shop_owner_criteria WHERE visibility_criteria_id = " + id));
        }

        /// <summary>
        /// The visibility of shops: their locations (with the regions above them), types and owners.
        /// </summary>
        private static Visibility ForShops(string shopIds)
        {
            string list = IdList(shopIds.Split(','));
            StringCollection locations = Ids("SELECT location_id FROM shops WHERE id IN (" + list + ")");
            StringCollection regions = new StringCollection();
            AddParentRegions(Ids("SELECT region_id FROM locations WHERE id IN (" + IdList(locations.Cast<string>()) + ")"), regions);
            return Analyse(regions, locations,
                Ids("SELECT shop_type_id FROM shops_shop_types WHERE shop_id IN (" + list + ")"),
                Ids("SELECT shop_owner_id FROM shops_shop_owners WHERE shop_id IN (" + list + ")"));
        }

        /// <summary>
        /// Adds the regions and all the regions they belong to.
        /// </summary>
        private static void AddParentRegions(StringCollection regions, StringCollection result)
        {
            DataTable all = Globals.SelectDataTable("SELECT id, owner_region_id FROM regions");
            var owner = all.Rows.Cast<DataRow>().ToDictionary(r => Convert.ToString(r[0]), r => Convert.ToString(r[1]));
            foreach (string region in regions)
                for (string r = region; !string.IsNullOrEmpty(r) && !result.Contains(r); owner.TryGetValue(r, out r))
                    result.Add(r);
        }

        /// <summary>
        /// Keeps the criteria whose entries of one kind (lookup rows VISID, LOOKID[, LOOKID2])
        /// lie in the list; those reached only partly or through the derived list are read-only.
        /// </summary>
        private static void CheckLists(StringCollection mainList, StringCollection derivedList, Visibility visibility, DataTable lookup, bool locationsCheck)
        {
            bool hasLookId2 = lookup.Columns.Count > 2;
            foreach (var group in lookup.Rows.Cast<DataRow>().GroupBy(r => Convert.ToString(r[0])))
            {
                bool added = false, readOnly = false;
                foreach (DataRow row in group)
                {
                    string lookId = Convert.ToString(row[1]), lookId2 = hasLookId2 ? Convert.ToString(row[2]) : "";
                    bool inMain2 = lookId2 != "" && (mainList.Contains(lookId2) || derivedList.Contains(lookId2));
                    if (lookId == "")
                    {
                        if (hasLookId2 && !locationsCheck && lookId2 != "")
                        {
                            added |= inMain2;
                            readOnly |= !inMain2;
                        }
                        else
                        {
                            added = true;
                            readOnly |= mainList.Count > 0;
                        }
                    }
                    else if (!locationsCheck)
                    {
                        readOnly |= !mainList.Contains(lookId);
                        added |= mainList.Contains(lookId) || derivedList.Contains(lookId) || inMain2;
                    }
                    else if (mainList.Contains(lookId) || derivedList.Contains(lookId))
                        added = true;
                    else
                    {
                        added |= inMain2;
                        readOnly = true;
                    }
                }
                if (!added)
                    visibility.Visible.Remove(group.Key);
                else if (readOnly && !visibility.ReadOnly.Contains(group.Key))
                    visibility.ReadOnly.Add(group.Key);
            }
        }

        private static Visibility Analyse(StringCollection regions, StringCollection locations, StringCollection shopTypes, StringCollection shopOwners)
        {
            var visibility = new Visibility { Visible = Ids("SELECT id FROM visibility_criteria ORDER BY id") };
            int total = visibility.Visible.Count;
            var derivedRegions = new StringCollection();
            foreach (string region in regions)
                AddParentRegions(Ids("SELECT owner_region_id FROM regions WHERE id = " + SafeConvert.ToInt32(region)), derivedRegions);
            foreach (string region in regions)
                derivedRegions.Remove(region);
            var none = new StringCollection();
            if (regions.Count > 0)
                CheckLists(regions, derivedRegions, visibility, Globals.SelectDataTable("SELECT v.id VISID, r.id LOOKID, r2.id LOOKID2 FROM visibility_criteria v " +
                    "LEFT JOIN region_criteria c ON c.visibility_criteria_id = v.id LEFT JOIN regions r ON r.id = c.region_id " +
                    "LEFT JOIN location_criteria lc ON lc.visibility_criteria_id = v.id LEFT JOIN locations l ON l.id = lc.location_id " +
                    "LEFT JOIN regions r2 ON r2.id = l.region_id ORDER BY v.id"), false);
            if (shopTypes.Count > 0)
                CheckLists(shopTypes, none, visibility, Globals.SelectDataTable("SELECT v.id VISID, s.id LOOKID FROM visibility_criteria v " +
                    "LEFT JOIN shop_type_criteria c ON c.visibility_criteria_id = v.id LEFT JOIN shop_types s ON s.id = c.shop_type_id ORDER BY v.id"), false);
            if (locations.Count > 0)
                CheckLists(locations, none, visibility, Globals.SelectDataTable("SELECT v.id VISID, l.id LOOKID, l2.id LOOKID2 FROM visibility_criteria v " +
                    "LEFT JOIN location_criteria c ON c.visibility_criteria_id = v.id LEFT JOIN locations l ON l.id = c.location_id " +
                    "LEFT JOIN region_criteria rc ON rc.visibility_criteria_id = v.id LEFT JOIN regions r ON r.id = rc.region_id " +
                    "LEFT JOIN locations l2 ON l2.region_id = r.id ORDER BY v.id"), true);
            if (shopOwners.Count > 0)
                CheckLists(shopOwners, none, visibility, Globals.SelectDataTable("SELECT v.id VISID, s.id LOOKID FROM visibility_criteria v " +
                    "LEFT JOIN shop_owner_criteria c ON c.visibility_criteria_id = v.id LEFT JOIN shop_owners s ON s.id = c.shop_owner_id ORDER BY v.id"), false);
            visibility.Full = visibility.Visible.Count == total;

            var shopLocations = new StringCollection();
            foreach (string location in locations)
                shopLocations.Add(location);
            if (regions.Count > 0)
            {
                var subRegions = new StringCollection();
                DataTable all = Globals.SelectDataTable("SELECT id, owner_region_id FROM regions");
                foreach (string region in regions)
                    subRegions.Add(region);
                for (int added = 1; added > 0;)
                {
                    added = 0;
                    foreach (DataRow row in all.Rows)
                        if (subRegions.Contains(Convert.ToString(row[1])) && !subRegions.Contains(Convert.ToString(row[0])))
                        {
                            subRegions.Add(Convert.ToString(row[0]));
                            added++;
                        }
                }
                foreach (string location in Ids("SELECT id FROM locations WHERE region_id IN (" + IdList(subRegions.Cast<string>()) + ")"))
                    if (!shopLocations.Contains(location))
                        shopLocations.Add(location);
            }
            visibility.Shops = Ids("SELECT DISTINCT s.id FROM shops s LEFT JOIN shops_shop_types t ON t.shop_id = s.id LEFT JOIN shops_shop_owners o ON o.shop_id = s.id WHERE 1 = 1 " +
                (regions.Count > 0 || locations.Count > 0 ? SqlHelper.GetIdListSqlFilter("s.location_id", shopLocations) : "") +
                SqlHelper.GetIdListSqlFilter("t.shop_type_id", shopTypes) +
                SqlHelper.GetIdListSqlFilter("o.shop_owner_id", shopOwners));
            AnalyseTables(visibility, regions, locations, shopTypes, shopOwners, shopLocations);
            return visibility;
        }

        /// <summary>
        /// What the criterion sees of the tables criteria are made of. A criterion naming regions
        /// sees them and the regions under them, and may change them; the regions above them, and
        /// those of the locations it names, it sees read-only. It sees the locations it names and
        /// those of its regions. Naming only shop types or owners, it sees every region read-only
        /// and the locations of its shops read-only. Shop types and owners are filtered when
        /// named.
        /// </summary>
        private static void AnalyseTables(Visibility visibility, StringCollection regions, StringCollection locations, StringCollection shopTypes, StringCollection shopOwners, StringCollection shopLocations)
        {
            visibility.Restricted = regions.Count > 0 || locations.Count > 0 || shopTypes.Count > 0 || shopOwners.Count > 0;
            visibility.ShopTypes = shopTypes.Count > 0 ? shopTypes : null;
            visibility.ShopOwners = shopOwners.Count > 0 ? shopOwners : null;
            if (!visibility.Restricted)
                return;
            if (regions.Count == 0 && locations.Count == 0)
            {
                visibility.ReadOnlyRegions = null;
                visibility.Locations = Ids("SELECT DISTINCT location_id FROM shops WHERE id IN (" + IdList(visibility.Shops.Cast<string>()) + ")");
                visibility.ReadOnlyLocations = null;
                return;
            }
            var subRegions = new StringCollection();
            subRegions.AddRange(regions.Cast<string>().ToArray());
            DataTable all = Globals.SelectDataTable("SELECT id, owner_region_id FROM regions");
            for (int added = 1; added > 0;)
            {
                added = 0;
                foreach (DataRow row in all.Rows)
                    if (subRegions.Contains(Convert.ToString(row[1])) && !subRegions.Contains(Convert.ToString(row[0])))
                    {
                        subRegions.Add(Convert.ToString(row[0]));
                        added++;
                    }
            }
            var seen = new StringCollection();
            AddParentRegions(regions, seen);
            AddParentRegions(Ids("SELECT region_id FROM locations WHERE id IN (" + IdList(locations.Cast<string>()) + ")"), seen);
            foreach (string region in subRegions)
                if (!seen.Contains(region))
                    seen.Add(region);
            visibility.Regions = seen;
            foreach (string region in seen)
                if (!subRegions.Contains(region))
                    visibility.ReadOnlyRegions.Add(region);
            visibility.Locations = shopLocations;
        }

        private static string TableFilter(Visibility v) => v.Full ? "" : SqlHelper.GetFilterList(v.Visible, "visibility_criteria.id");

        private static string ChildFilter(Visibility v) => v.Full ? "" : SqlHelper.GetFilterList(v.Visible, "{0}visibility_criteria_id");

        private static string ShopsFilter(Visibility v) => " " + SqlHelper.GetFilterList(v.Shops, "SHOPS.ID") + " ";

        /// <summary>
        /// Sets the visibility macros for the criterion (the operator's, or the one chosen on a
        /// report) and fills readOnlyPricelevelIDs with the price levels the criterion may not
        /// change (global ones and those of read-only criteria).
        /// </summary>
        public static void RefreshVisibilityMacros(string visibilityCriteriaId, StringCollection readOnlyPricelevelIDs)
        {
            Visibility v = ForCriterion(visibilityCriteriaId);
            StringCollection fullAccess = v.FullAccess;
            SqlParser.AddMacro("VisibilityTableFilter", TableFilter(v));
            SqlParser.AddMacro("VisibilityChildFilter", ChildFilter(v));
            SqlParser.AddMacro("FullAccessVisibilityTableFilter", v.Full ? "" : fullAccess.Count == 0 ? "AND visibility_criteria.id = -1" : SqlHelper.GetFilterList(fullAccess, "visibility_criteria.id"));
            SqlParser.AddMacro("FullAccessVisibilityChildFilter", v.Full ? "" : fullAccess.Count == 0 ? "AND {0}visibility_criteria_id = -1" : SqlHelper.GetFilterList(fullAccess, "{0}visibility_criteria_id"));
            SqlParser.AddMacro("ReadOnlyVisibilityTable", SqlHelper.GetCaseFromIdList("visibility_criteria.id", v.ReadOnly));
            SqlParser.AddMacro("ReadOnlyVisibility", SqlHelper.GetCaseFromIdList("{0}visibility_criteria_id", v.ReadOnly));
            SqlParser.AddMacro("ReadOnlyPricelevels", PricelevelCase(v.ReadOnly, ""));
            SqlParser.AddMacro("ReadOnlyPricelevelChildFilter", PricelevelCase(v.ReadOnly, "pricelevels."));
            SqlParser.AddMacro("ShopsFilter", ShopsFilter(v));
            SqlParser.AddMacro("RegionsFilter", IdFilter(v.Regions));
            SqlParser.AddMacro("ReadOnlyRegions", ReadOnlyCase(v.ReadOnlyRegions));
            SqlParser.AddMacro("LocationsFilter", IdFilter(v.Locations));
            SqlParser.AddMacro("ReadOnlyLocations", ReadOnlyCase(v.ReadOnlyLocations));
            SqlParser.AddMacro("ShopTypesFilter", IdFilter(v.ShopTypes));
            SqlParser.AddMacro("ShopOwnersFilter", IdFilter(v.ShopOwners));
            SqlParser.AddMacro("CurrencyVisibilityFilter", "");
            SqlParser.AddMacro("ReadOnlyCurrency", ReadOnlyCase(v.Restricted ? null : new StringCollection()));
            if (readOnlyPricelevelIDs != null)
            {
                readOnlyPricelevelIDs.Clear();
                foreach (string id in Ids("SELECT id FROM pricelevels WHERE global_pricelevel = 1" + (v.ReadOnly.Count > 0 ? " OR " + SqlHelper.GetFilterList(v.ReadOnly, "visibility_criteria_id", false, false) : "")))
                    readOnlyPricelevelIDs.Add(id);
            }
        }

        /// <summary>
        /// " AND (id IN (...)) " on the table the query reads; empty for no filter (null).
        /// </summary>
        private static string IdFilter(StringCollection ids) => ids == null ? "" : " " + SqlHelper.GetFilterList(ids, "id") + " ";

        /// <summary>
        /// The READONLY column: '1' for the listed IDs, for every row when the list is null.
        /// </summary>
        private static string ReadOnlyCase(StringCollection ids) => ids == null ? " CAST('1' AS VARCHAR(1)) AS READONLY " : SqlHelper.GetCaseFromIdList("id", ids);

        private static string PricelevelCase(StringCollection readOnly, string prefix)
        {
            return " CASE WHEN " + prefix + "global_pricelevel = 1 " + (readOnly.Count > 0 ? "OR " + SqlHelper.GetFilterList(readOnly, prefix + "visibility_criteria_id", false, false) : "") + " THEN '1' ELSE '0' END AS READONLY ";
        }

        /// <summary>
        /// The filters of the criterion: on the criteria table, on a table's visibility_criteria_id
        /// ({0} = table prefix) and the READONLY column of a table's rows.
        /// </summary>
        public static void PrepareVisibilityMacros(string visibilityCriteriaId, out string tableFilter, out string childFilter, out string readOnlyFilter)
        {
            Prepare(ForCriterion(visibilityCriteriaId), out tableFilter, out childFilter, out readOnlyFilter);
        }

        /// <summary>
        /// The same filters for what the shops (comma separated IDs) can see.
        /// </summary>
        public static void PrepareVisibilityMacrosFromShopId(string shopIds, out string tableFilter, out string childFilter, out string readOnlyFilter)
        {
            Prepare(ForShops(shopIds), out tableFilter, out childFilter, out readOnlyFilter);
        }

        /// <summary>
        /// The same filters for what the given shops can see.
        /// </summary>
        public static void PrepareVisibilityMacrosFromShopId(string[] shopIds, out string tableFilter, out string childFilter, out string readOnlyFilter)
        {
            PrepareVisibilityMacrosFromShopId(string.Join(",", shopIds), out tableFilter, out childFilter, out readOnlyFilter);
        }

        /// <summary>
        /// The same filters for a shop not saved yet: its location, types and owners.
        /// </summary>
        public static void PrepareVisibilityMacrosFromShopData(int locationId, StringCollection shopTypeIDs, StringCollection shopOwnerIDs, out string tableFilter, out string childFilter, out string readOnlyFilter)
        {
            var regions = new StringCollection();
            AddParentRegions(Ids("SELECT region_id FROM locations WHERE id = " + locationId), regions);
            Prepare(Analyse(regions, new StringCollection { locationId.ToString() }, shopTypeIDs ?? new StringCollection(), shopOwnerIDs ?? new StringCollection()), out tableFilter, out childFilter, out readOnlyFilter);
        }

        private static void Prepare(Visibility v, out string tableFilter, out string childFilter, out string readOnlyFilter)
        {
            tableFilter = TableFilter(v);
            childFilter = ChildFilter(v);
            readOnlyFilter = SqlHelper.GetCaseFromIdList("{0}visibility_criteria_id", v.ReadOnly);
        }

        /// <summary>
        /// "AND (visibility_criteria_id IN (...))" with the criteria visible for the criterion; empty
        /// for full visibility.
        /// </summary>
        public static string GetCompatibleVisibilities(string visibilityCriteriaId)
        {
            Visibility v = ForCriterion(visibilityCriteriaId);
            return v.Full ? "" : SqlHelper.GetFilterList(v.Visible, "visibility_criteria_id");
        }

        /// <summary>
        /// The same with only the criteria the criterion may change (not read-only).
        /// </summary>
        public static string GetCompatibleVisibilitiesReadWrite(string visibilityCriteriaId)
        {
            Visibility v = ForCriterion(visibilityCriteriaId);
            return v.Full && v.ReadOnly.Count == 0 ? "" : SqlHelper.GetFilterList(v.FullAccess, "visibility_criteria_id");
        }

        /// <summary>
        /// The criteria visible for every one of the criteria together.
        /// </summary>
        public static string GetCompatibleVisibilitiesByIds(string[] visibilityCriteriaIds)
        {
            IEnumerable<string> common = null;
            bool full = true;
            foreach (string id in visibilityCriteriaIds.Distinct())
            {
                Visibility v = ForCriterion(id);
                full &= v.Full;
                common = common == null ? v.Visible.Cast<string>().ToList() : common.Intersect(v.Visible.Cast<string>()).ToList();
            }
            if (common == null || full)
                return "";
            var list = new StringCollection();
            list.AddRange(common.ToArray());
            return SqlHelper.GetFilterList(list, "visibility_criteria_id");
        }

        /// <summary>
        /// " AND (shops.id IN (...)) " with the shops the criterion sees.
        /// </summary>
        public static string GetShopIDMacroFromVisibility(string visibilityCriteriaId)
        {
            return ShopsFilter(ForCriterion(visibilityCriteriaId));
        }

        public static bool IsFullVisibility(string visibilityCriteriaId)
        {
            return ForCriterion(visibilityCriteriaId).Full;
        }

        /// <summary>
        /// True when the current macros let the operator see every shop.
        /// </summary>
        public static bool IsCurrentVisibilityForAllShops()
        {
            string current = SqlParser.Macros["SHOPSFILTER"];
            return current == null || current.Trim() == "" || Ids("SELECT id FROM shops WHERE 1 = 1 " + current).Count == Ids("SELECT id FROM shops").Count;
        }

        /// <summary>
        /// True when a record with criterion recordCriteriaId is visible for criterion
        /// visibilityCriteriaId.
        /// </summary>
        public static bool VisibilityCompatibilityCheck(int recordCriteriaId, int visibilityCriteriaId)
        {
            return ForCriterion(visibilityCriteriaId.ToString()).Visible.Contains(recordCriteriaId.ToString());
        }

        /// <summary>
        /// True when a shop with this location, these owners and types sees criterion
        /// visibilityCriteriaId.
        /// </summary>
        public static bool ShopVisibilityCompatibilityCheck(int locationId, StringCollection ownerIds, StringCollection typeIds, int visibilityCriteriaId)
        {
            var regions = new StringCollection();
            AddParentRegions(Ids("SELECT region_id FROM locations WHERE id = " + locationId), regions);
            return Analyse(regions, new StringCollection { locationId.ToString() }, typeIds ?? new StringCollection(), ownerIds ?? new StringCollection()).Visible.Contains(visibilityCriteriaId.ToString());
        }
    }
}
