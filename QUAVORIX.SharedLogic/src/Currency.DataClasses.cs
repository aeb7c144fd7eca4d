/*
 * Defines the currency data classes and the loader that maps each currency to shops. Currency
 * holds a code, a display mode stored as an int and a system-currency flag, and writes itself as a
 * JSON object. CurrencyShops.GetCurrencies reads the system parameters and builds a base currency
 * that covers every shop. In multi-country setups where some region has a local currency, it also
 * groups the requested shops by their location region's currency. The base currency entry is
 * written last, so it replaces any region-derived entry with the same code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
    public class Currency : LocalDBClassBase
    {

        [DbFieldAttribute("currCode")]
        public string Code;

        /// <summary>
        /// Stored as an int for the database mapping and exposed as DisplayCurrencyMode through the
        /// cast in DisplayMode.
        /// </summary>
        [DbFieldAttribute("displayMode")]
        protected int displayMode;

        /// <summary>
        /// Carries no DbFieldAttribute; GetCurrencies sets it to true for the base currency.
        /// </summary>
        public bool IsSystemCurrency;

        public DisplayCurrencyMode DisplayMode
        {
            get { return (DisplayCurrencyMode)displayMode; }

            set { displayMode = (int)value; }
        }

        /// <summary>
        /// Writes a named "currency" object, so the serializer must be at a point where a property
        /// name is allowed, as it is inside CurrencyShops.JsonSerialize. A null serializer writes
        /// nothing.
        /// </summary>
        public void JsonSerialize(JsonSerializer serializer)
        {
            if (serializer != null)
            {
                serializer.WriteName("currency");
                serializer.WriteStartObject();
                serializer.WritePair("currCode", Code, false);
                serializer.WritePair("isSystemCurrency", IsSystemCurrency, false);
                serializer.WritePair("displayMode", displayMode, false);           

                serializer.WriteEndObject();
            }
        }

    }

    public class CurrencyShops
    {
        public Currency CurrencyInformations;
        public List<int> ShopIds;

        public CurrencyShops()
        {
            ShopIds = new List<int>();
        }

        /// <summary>
        /// Writes an object holding "currencyShops", which contains the currency object when one is
        /// set, followed by "shopIds".
        /// </summary>
        public void JsonSerialize(JsonSerializer serializer)
        {
            if (serializer != null)
            {
                serializer.WriteStartObject();
                serializer.WriteName("currencyShops");
                serializer.WriteStartObject();

                if (CurrencyInformations != null)
                {
                    CurrencyInformations.JsonSerialize(serializer);
                }
                serializer.WriteName("shopIds");
                serializer.WriteValue(ShopIds, true, false); serializer.WriteEndObject();

                serializer.WriteEndObject();
            }
        }

        /// <summary>
        /// Get All valid currency
        /// </summary>
        /// <param name="myCommand"></param>
        /// <returns></returns>
        public static List<CurrencyShops> GetCurrencies(GenericDbCommand myCommand, IEnumerable<int> shopIds)
        {
            // Wraps the command in a DataMgr and uses the main overload.
            return GetCurrencies(new DataMgr(new DbDataAccess(myCommand)), shopIds);
        }

        public static List<CurrencyShops> GetCurrencies(DataMgr dataMgr, IEnumerable<int> shopIds)
        {
            Dictionary<string, CurrencyShops> currenciesByCode = new Dictionary<string, CurrencyShops>();
            
            // Reads the system parameters record with key 0; without it, an empty list is
            // returned.
            DbSystemParameters systemParameters = dataMgr.SelectRecord<DbSystemParameters>(0);

            // The base currency and its shops
            if (systemParameters != null)
            {
                CurrencyShops baseCurrency = new CurrencyShops()
                {
                    CurrencyInformations = new Currency()
                    {
                        Code = systemParameters.SystemCurrency.ToUpperInvariant(),
                        DisplayMode = systemParameters.DisplayCurrency,
                        IsSystemCurrency = true
                    }
                };
                // The base currency lists every shop, not only those in shopIds.
                baseCurrency.ShopIds.AddRange(dataMgr.SelectDataTable("SELECT id FROM shops").Select().Cast<DataRow>().Select(myRow => Convert.ToInt32(myRow[0])));

                // Only if multicountries, currency of shops is determined by regions local_currency_description
                if (systemParameters.MultiCountry)
                {
                    ShopRegionCurrency[] currencyByShop = dataMgr.SelectRecordsFullSQL<ShopRegionCurrency>(@"
            SELECT s.id shopId, 
            UPPER(r.local_currency_description) currCode, 
            r.display_currency_symbol displayMode, 
            r.owner_region_id ownRegId
            FROM shops s  
	            INNER JOIN locations l ON s.location_id = l.id
	            INNER JOIN regions r ON l.region_id = r.id
            WHERE 1=1 " + SqlHelper.GetFilterList(shopIds.ToStringCollection(), "s.id")); 
                    // The grouping runs only when at least one region has a local currency.
                    bool isAssigned = SafeConvert.ToBoolean(dataMgr.ExecuteScalar("SELECT 1 FROM regions WHERE local_currency_description IS NOT NULL"));

                    if (currencyByShop != null && isAssigned)
                    {
                        RegionsHelper myRegionsHelper = new RegionsHelper(dataMgr);

                        foreach (ShopRegionCurrency item in currencyByShop)
                        {
                            // A region without a currency defers to RegionsHelper, using the owner
                            // region id or -1 when there is no owner.
                            if (String.IsNullOrEmpty(item.Code))
                                item.Code = myRegionsHelper.GetCurrency(item.OwnerRegionId > 0 ? item.OwnerRegionId : -1);

                            if (!currenciesByCode.ContainsKey(item.Code))
                            {
                                // The query row itself becomes the currency, so its display mode
                                // comes from display_currency_symbol and IsSystemCurrency stays
                                // false.
                                currenciesByCode.Add(item.Code, new CurrencyShops() { CurrencyInformations = item, ShopIds = new List<int>() { item.ShopId } });
                            }
                            else
                            {
                                CurrencyShops existingCurrency = currenciesByCode[item.Code];
                                if (existingCurrency.ShopIds != null && !existingCurrency.ShopIds.Contains(item.ShopId))
                                    existingCurrency.ShopIds.Add(item.ShopId);
                            }
                        }

                    }
                }

                // Overwrites any region entry with the system code. Example: with system currency
                // EUR and region results EUR {1} and CHF {2}, the result is EUR with all shops and
                // CHF with {2}.
                if (baseCurrency != null)
                    currenciesByCode[baseCurrency.CurrencyInformations.Code] = baseCurrency;
            }

            List<CurrencyShops> currencies = new List<CurrencyShops>();
            currencies.AddRange(currenciesByCode.Values);

            return currencies;
        }

        /// <summary>
        /// Follows owner_region_id upward until a region has a currency code, then copies that code
        /// and display mode. If no row is found, it uses the system base currency when one is
        /// given.
        /// </summary>
        protected static void GetCurrencyFromRegionTree(DataMgr dataMgr, ShopRegionCurrency shopRegionCurrency, Currency systemBaseCurrency)
        {
            ShopRegionCurrency[] regions = new ShopRegionCurrency[] { shopRegionCurrency };
            while (regions != null && regions.Length > 0 && regions[0] != null && String.IsNullOrEmpty(regions[0].Code))
            {
                regions = dataMgr.SelectRecordsFullSQL<ShopRegionCurrency>(@"SELECT 
  UPPER(r.local_currency_description) currCode, r.owner_region_id ownRegId, r.display_currency_symbol displayMode 
FROM
	regions r 
WHERE 
	id = " + regions[0].OwnerRegionId);
            }

            if (regions != null && regions.Length > 0 && regions[0] != null && !String.IsNullOrEmpty(regions[0].Code))
            {
                shopRegionCurrency.Code = regions[0].Code;
                shopRegionCurrency.DisplayMode = regions[0].DisplayMode;
            }
            else if (systemBaseCurrency != null)
            {
                shopRegionCurrency.Code = systemBaseCurrency.Code;
                shopRegionCurrency.DisplayMode = systemBaseCurrency.DisplayMode;
            }
        }

        /// <summary>
        /// A currency row extended with the shop id and the owner region id read by the
        /// multi-country query.
        /// </summary>
        protected class ShopRegionCurrency : Currency
        {
            [DbFieldAttribute("shopId")]
            public int ShopId;

            [DbFieldAttribute("ownRegId")] 
            public int OwnerRegionId;
        }
    }
}
