/*
 * Finds the web service profile assigned to a query result by reading a profile id from the result
 * and looking it up in preloaded settings keyed by id.
 */
namespace Plugin.Obrolix.SharedClasses.Extensions
{
    using System.Collections.Generic;
    using System.Data;
    using QUAVORIX.Utilities;

    public static class DataTableExtension
    {
        public static ObrolixSettings ObrolixWsProfile(this DataTable table, Dictionary<int, ObrolixSettings> wsSettings)
        {
            if (table == null)
            {
                return null;
            }

            if (table.Rows.Count == 0)
            {
                return null;
            }

            // Only the first row is read; a null or empty table, or an id missing from the map,
            // yields null.
            var profileId = SafeConvert.ToInt32(table.Rows[0]["obrolix_ws_profiles"]);

            if (!wsSettings.ContainsKey(profileId))
            {
                return null;
            }

            return wsSettings[profileId];
        }
    }
}
