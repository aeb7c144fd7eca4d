/*
 * Works out which currencies apply to a set of shops, tills or visibility criteria, and which
 * visibility criteria belong to a currency. Two lazily built caches underpin this.
 * currencyAndShops loads the currency-to-shops list from CurrencyShops.GetCurrencies.
 * regionsByCurrency expands that list into the region ids, including qualifying ancestors, that
 * each currency covers. The region tree parser and the local cache feed that expansion. Reset
 * refreshes them and drops both caches, so it is needed after region, shop or currency data
 * changes. Queries are built as SQL text, and SqlHelper supplies quoted values and id filter
 * clauses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
    public class CurrenciesHelper
    {

        public DataMgr myDataMgr;
        public RegionTreeParser myRegionTreeParser;
        public LocalDbCache myDbCache;

        /// <summary>
        /// Null until first read through currencyAndShops; Reset sets it back to null.
        /// </summary>
        private IEnumerable<CurrencyShops> valueOfCurrencyAndShops;
        /// <summary>
        /// Null until first read through regionsByCurrency; Reset sets it back to null.
        /// </summary>
        private Dictionary<Currency, List<int>> valueOfRegionsByCurrency;

        public CurrenciesHelper(DataMgr dataMgr)
        {
            myDataMgr = dataMgr;
            myRegionTreeParser = new RegionTreeParser(dataMgr.DataAccess);
            myDbCache = new LocalDbCache(dataMgr);
        }

        /// <summary>
        /// Clears every cached piece, so the next call rebuilds both currency caches from the
        /// database.
        /// </summary>
        public void Reset()
        {
            myRegionTreeParser.Refresh();
            myDbCache.Clear();
            valueOfCurrencyAndShops = null;
            valueOfRegionsByCurrency = null;
        }

        /// <summary>
        /// A currency is returned when it is the system currency or when its shop list contains
        /// every requested shop. Example: for shops {1,2}, a currency with shops {1,2,3} is kept
        /// and one with only {2} is dropped. A null or empty list means all shops.
        /// </summary>
        public IEnumerable<Currency> GetCurrenciesForShops(IEnumerable<int> shopIds)
        {
            List<Currency> currencies = new List<Currency>();

            // Count() enumerates the sequence once here, and the HashSet below enumerates it
            // again.
            if (shopIds == null || shopIds.Count() == 0)
                shopIds = allShopIds;

            HashSet<int> valueOfShopIds = new HashSet<int>(shopIds);

            foreach (CurrencyShops currencyAndShops in currencyAndShops)
            {
                HashSet<int> shopIdsFromCurrency = new HashSet<int>(currencyAndShops.ShopIds);

                if (currencyAndShops.CurrencyInformations.IsSystemCurrency || valueOfShopIds.IsSubsetOf(shopIdsFromCurrency))
                {
                    currencies.Add(currencyAndShops.CurrencyInformations);
                }
            }
            return currencies;
        }

        /// <summary>
        /// Maps tills to their distinct shops and then applies the shop rule. A null or empty list
        /// means every till.
        /// </summary>
        public IEnumerable<Currency> GetCurrenciesForTills(IEnumerable<int> tillIds)
        {
            if (tillIds == null || tillIds.Count() == 0)
                tillIds = allTillIds;

            StringCollection idCollection = new System.Collections.Specialized.StringCollection();
            idCollection.AddRange(tillIds.Select(id => id.ToString()).ToArray());

            // The "1=1" gives the WHERE clause a base that the filter text is appended to.
            DataTable tills = myDataMgr.SelectDataTable("SELECT DISTINCT shop_id FROM tills WHERE 1=1 " + SqlHelper.GetFilterList(idCollection, "id"));

            return GetCurrenciesForShops(tills.Select().Select(myRow => Convert.ToInt32(myRow[0])));
        }

        /// <summary>
        /// Collects the regions the criteria span. A currency is kept when all of those regions
        /// appear in its region list.
        /// </summary>
        public IEnumerable<Currency> GetCurrenciesForVisibilityCriteria(IEnumerable<int> visibilityCriteriaIds)
        {
            List<Currency> currenciesByVisibilityCriteria = new List<Currency>();

            HashSet<int> spannedRegions = new HashSet<int>(myDataMgr.SelectDataTable(SQLStatRegionsSpanned(visibilityCriteriaIds.Select(id => id.ToString())))
                                                                    .Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0])));

            // When the criteria span no region, every region is used. Only currencies whose list
            // holds all regions then qualify, as the system currency's list does.
            if (spannedRegions.Count == 0) spannedRegions.UnionWith(GetAllIds("regions"));

            foreach (Currency currency in regionsByCurrency.Keys)
            {
                if (spannedRegions.IsSubsetOf(regionsByCurrency[currency]))
                    currenciesByVisibilityCriteria.Add(currency);
            }

            return currenciesByVisibilityCriteria;
        }

        /// <summary>
        /// Returns the ids of report-relevant visibility criteria that fit a currency. A
        /// criterion's category must apply to reports, or the criterion must have no category.
        /// </summary>
        public IEnumerable<int> GetVisibilitiesForCurrency(Currency myCurrency)
        {
            List<int> visibilitiesByCurrency = new List<int>();

            // A null or system currency gets every report-relevant criterion, ordered by code.
            if (myCurrency == null || myCurrency.IsSystemCurrency)
                visibilitiesByCurrency.AddRange(myDataMgr.SelectDataTable(@"SELECT vc.id, vc.code 
FROM 
	visibility_criteria vc 
	LEFT OUTER JOIN visibility_categories vcat ON vcat.id = vc.visibility_category_id
WHERE 
	COALESCE (vcat.apply_reports, 1) = 1 
ORDER BY vc.code")?.Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0])));
            else
            {
                // Würden wir nur die Regionen einer Währung verwenden, kämen wir nie auf die übergeordneten Regionen, die zwar die Währung bestimmen aber nicht stationiert sind
                HashSet<int> regionIds = new HashSet<int>(
                    myDataMgr.SelectDataTable("SELECT id FROM regions WHERE UPPER(local_currency_description) = " + SqlHelper.Quote(myCurrency.Code.ToUpperInvariant()))
                             ?.Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0])));

                // Descendants of the regions that name this currency as their local currency.
                HashSet<int> valueOfDescendantRegions = new HashSet<int>();

                // Add all descendants
                foreach (HashSet<int> regionTreeParser in regionIds.Select(regionId => myRegionTreeParser.GetDescendants(regionId))) foreach (int descendant in regionTreeParser)
                        valueOfDescendantRegions.Add(descendant);

                // The allowed set is now the matching regions plus their whole subtrees.
                regionIds.UnionWith(valueOfDescendantRegions);

                // Remove all candidates having a local_currency_description <> ?currency and dont null
                foreach (int regionId in new HashSet<int>(myDataMgr.SelectDataTable(@"SELECT id 
FROM regions 
WHERE 
  local_currency_description IS NOT NULL AND local_currency_description <> '' AND UPPER(local_currency_description) <> " + SqlHelper.Quote(myCurrency.Code.ToUpperInvariant()) + " " + SqlHelper.GetFilterList(valueOfDescendantRegions.ToStringCollection(), "id"))
                                                          .Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0]))))
                {
                    regionIds.ExceptWith(myRegionTreeParser.GetDescendants(regionId));
                    regionIds.Remove(regionId);
                }

                // On commence par faire la liste des regions que doit avoir rejetées un preset
                HashSet<int> regionsForRejectedVisibility = new HashSet<int>();
                // Every region outside the allowed set is rejected.
                regionsForRejectedVisibility.UnionWith(GetAllIds("regions"));
                regionsForRejectedVisibility.ExceptWith(regionIds);

                // "vc1.id" is passed as the id text, so the spanned-regions subquery filters on
                // the outer query's current row and the EXISTS becomes correlated.
                List<string> myVisibilities = new List<string>() { "vc1.id" };

                // A criterion is kept when it spans at least one allowed region and no rejected
                // region.
                visibilitiesByCurrency.AddRange(
                    myDataMgr.SelectDataTable(@"SELECT vc1.id, vc1.code 
FROM 
	visibility_criteria vc1 
	LEFT OUTER JOIN visibility_categories vcat ON vcat.id = vc1.visibility_category_id
WHERE 
	COALESCE (vcat.apply_reports, 1) = 1 
	-- At least one of allowed regions is included in visibility criteria
	AND " + SQLStatExistRegionsFromVisibilitiesAndRegionsSet(myVisibilities, regionIds) + @"
	-- None of not allowed regions is included in visibility criteria
	AND NOT " + SQLStatExistRegionsFromVisibilitiesAndRegionsSet(myVisibilities, regionsForRejectedVisibility) + @"
ORDER BY vc1.code
")
.Select()
.Cast<DataRow>()
.Select(myRow => Convert.ToInt32(myRow[0])));
            }

            return visibilitiesByCurrency;
        }

        /// <summary>
        /// Loaded once for all shops, whatever the caller asks for, and reused until Reset.
        /// </summary>
        protected IEnumerable<CurrencyShops> currencyAndShops
        {
            get
            {
                if (valueOfCurrencyAndShops == null)
                    valueOfCurrencyAndShops = CurrencyShops.GetCurrencies(myDataMgr, allShopIds);

                return valueOfCurrencyAndShops;
            }
        }

        /// <summary>
        /// Built once per Reset. The system currency maps to every region, and any other currency
        /// maps to the regions of its shops' locations. Each such region's ancestors are then
        /// walked, and an ancestor is added when it belongs to the currency.
        /// </summary>
        protected Dictionary<Currency, List<int>> regionsByCurrency
        {
            get
            {
                if (valueOfRegionsByCurrency == null)
                {
                    valueOfRegionsByCurrency = new Dictionary<Currency, List<int>>();

                    foreach (CurrencyShops currencyAndShops in currencyAndShops)
                    {
                        Currency currency = currencyAndShops.CurrencyInformations;

                        if (!valueOfRegionsByCurrency.ContainsKey(currency))
                            valueOfRegionsByCurrency.Add(currency, new List<int>());

                        // Both branches return distinct ids from the query, so a region appears
                        // only once per currency at this stage.
                        IEnumerable<int> regionIdsByCurrency = currency.IsSystemCurrency ? GetAllIds("regions")
                            : myDataMgr.SelectDataTable(@"SELECT DISTINCT l.region_id
FROM shops s
  INNER JOIN locations l ON s.location_id = l.id
WHERE " + SqlHelper.GetFilterList(currencyAndShops.ShopIds.ToStringCollection(), "s.id", false, false) + @"
")
  .Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0]));

                        valueOfRegionsByCurrency[currency].AddRange(regionIdsByCurrency);

                        // If there are any option whose does not know its local Currency
                        foreach (int regionId in regionIdsByCurrency)
                        {
                            string currencyCodeFromRegion = null;

                            // currencyCodeFromRegion keeps the latest non-empty SystemCurrency
                            // seen during the walk. A later ancestor with no code leaves it
                            // unchanged, while one with a code replaces it.
                            foreach (int regionAncestorId in myRegionTreeParser.GetAncestors(regionId))
                            {
                                string currencyCodeFromParent = myDbCache.GetItemById<DbRegion>(regionAncestorId)?.SystemCurrency;

                                if (string.IsNullOrEmpty(currencyCodeFromRegion) || !string.IsNullOrEmpty(currencyCodeFromParent))
                                    currencyCodeFromRegion = currencyCodeFromParent;

                                // L'ancêtre appartient à la devise si
                                // - Le régime monétaire est inconnu et qu'il possède comme parent la devise de référence
                                // - Le régime monétaire est connu et que c'est la région qui correspond
                                if ((string.IsNullOrEmpty(currencyCodeFromRegion) && currency.IsSystemCurrency)
                                    || (!string.IsNullOrEmpty(currencyCodeFromRegion) && currencyCodeFromRegion.Equals(currency.Code, StringComparison.InvariantCultureIgnoreCase))
                                    )
                                {
                                    // Stops an ancestor reached from several regions from being
                                    // listed twice.
                                    if (!valueOfRegionsByCurrency[currency].Contains(regionAncestorId))
                                        valueOfRegionsByCurrency[currency].Add(regionAncestorId);
                                }
                            }
                        }
                    }
                }
                return valueOfRegionsByCurrency;
            }
        }

        /// <summary>
        /// The first key flagged as system currency, or null when there is none. Reading it builds
        /// regionsByCurrency if that has not happened yet.
        /// </summary>
        protected Currency BaseCurrency
        {
            get { return regionsByCurrency.Keys.Cast<Currency>().Select(myCurrency => myCurrency).Where(myCurrency => myCurrency.IsSystemCurrency).FirstOrDefault(); }
        }

        /// <summary>
        /// Yields the distinct regions reached from the given criteria in two ways: through their
        /// locations' regions and through direct region links. UNION merges the two results without
        /// duplicates.
        /// </summary>
        protected string SQLStatRegionsSpanned(IEnumerable<string> visibilityCriteriaIds)
        {
            string strVisibilityCriteriIds = SqlHelper.GetFilterList(visibilityCriteriaIds.ToStringCollection(), "vc.id", false, false);

            return @"SELECT
  DISTINCT l.region_id id
FROM
  visibility_criteria vc
  INNER JOIN location_criteria lc ON lc.visibility_criteria_id = vc.id
  INNER JOIN locations l ON lc.location_id = l.id
WHERE " + strVisibilityCriteriIds + @"
UNION
SELECT
  DISTINCT rc.region_id
FROM
  visibility_criteria vc
  INNER JOIN region_criteria rc ON vc.id = rc.visibility_criteria_id
WHERE " + strVisibilityCriteriIds;
        }

        /// <summary>
        /// Builds a SQL EXISTS test that is true when any region spanned by the criteria is in
        /// myRegions.
        /// </summary>
        protected string SQLStatExistRegionsFromVisibilitiesAndRegionsSet(List<string> myVisibilities, IEnumerable<int> myRegions)
        {
            return "EXISTS(SELECT id FROM (" + SQLStatRegionsSpanned(myVisibilities) + ") q WHERE " + SqlHelper.GetFilterList(myRegions.ToStringCollection(), "q.id", false, false) + ")";
        }

        /// <summary>
        /// Queries the shops table on each read; this result is not cached.
        /// </summary>
        protected IEnumerable<int> allShopIds
        {
            get { return GetAllIds("shops"); }
        }

        /// <summary>
        /// Queries the tills table on each read; this result is not cached.
        /// </summary>
        protected IEnumerable<int> allTillIds
        {
            get { return GetAllIds("tills"); }
        }

        /// <summary>
        /// Rows with a null id are skipped, and the rest are converted to int.
        /// </summary>
        private IEnumerable<int> GetAllIds(string tableName)
        {
            DataTable result = myDataMgr.SelectDataTable("SELECT DISTINCT id FROM " + tableName);

            List<int> ids = new List<int>();
            ids.AddRange(result.Select().Where(myDataRow => myDataRow != null && myDataRow[0] != null && myDataRow[0] != DBNull.Value)
                                             .Select(myDataRow => Convert.ToInt32(myDataRow[0])).ToArray());

            return ids;
        }
    }
}
