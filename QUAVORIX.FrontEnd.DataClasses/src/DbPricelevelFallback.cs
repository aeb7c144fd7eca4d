/*
 * Record for a fallback, at one shop, from a price level to an alternative price level with a
 * priority. It also builds the SQL that reads these priorities for one target price level.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;
    using System.Collections.Generic;
    using QUAVORIX.Utilities;

    [DbTable("pricelevel_fallbacks")]
    public class DbPricelevelFallback : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("shop_id")]
        public int ShopId;
        [DbField("pricelevel_id")]
        public int PricelevelId;
        [DbField("alt_pricelevel_id")]
        public int AltPricelevelId;
        [DbField("priority")]
        public decimal Priority;

        /// <summary>
        /// Generates an SQL statement that can be used to read stored fallback priorities
        /// </summary>
        public static string GetSqlStatSelectFallbacks(DbSystemParameters.CountryCodes targetCountry, DbPricelevel.TaxingMode? taxMode, int targetPricelevelID, int targetShopID)
        {
            List<DbPricelevel.TaxingMode> allowedTaxingModes;
            // Lists price levels that are the target, have a fallback row for this shop and
            // target, or are global. Each gets a priority: the stored one when a fallback row
            // joins, 0 for the target itself, otherwise int.MinValue. The join skips rows whose
            // alternative equals the target, so the target always gets 0. With target 5 and shop
            // 2, level 7 with stored priority 3 gives 3, and global level 9 without a row gives
            // -2147483648. A tax_mode filter built from the compliant modes is appended only when
            // taxMode has a value.
            return string.Format(
                "SELECT pl99.id, " +
                    "COALESCE(plf99.priority, " +
                        "CASE WHEN pl99.id = {0} THEN 0 ELSE {2} END" +
                ") priority FROM pricelevels pl99 " +
                    "LEFT JOIN pricelevel_fallbacks plf99 ON (plf99.alt_pricelevel_id = pl99.id " +
                    "AND plf99.shop_id = {1} " +
                    "AND plf99.pricelevel_id = {0} " +
                    "AND plf99.alt_pricelevel_id <> plf99.pricelevel_id) " +
                    "WHERE ((pl99.id = {0} OR plf99.id IS NOT NULL OR pl99.global_pricelevel = 1) " +
                        "{3}) ",
                        targetPricelevelID, targetShopID, int.MinValue,
                        taxMode.HasValue ? SqlHelper.GetFilterList<DbPricelevel.TaxingMode>(DbSystemParameters.GetCompliantTaxingModes(targetCountry, taxMode.Value, out allowedTaxingModes), "pl99.tax_mode") : "");
        }
    }
}
