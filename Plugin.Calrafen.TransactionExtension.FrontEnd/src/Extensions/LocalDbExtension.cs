/*
 * Reads Calrafen settings from hall, till and shop rows by column name, converting each value with
 * SafeConvert. The concept-store and profit-center readers return null when the converted value is
 * 0. So 0 means unset, and the plugin moves on to the next fallback. The business-channel readers
 * only test the raw column for null, so a stored 0 comes back as 0 and ends the fallback chain.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.Calrafen.TransactionExtension.FrontEnd.Extensions
{
    public static class LocalDbExtension
    {
        public static int? ConceptStore(this DbHall hall)
        {
            if (SafeConvert.ToInt32(hall["concept_store_id"]) != 0)
                return SafeConvert.ToInt32(hall["concept_store_id"]);

            return null;
        }

        public static int? ProfitCenter(this DbHall hall)
        {
            if (SafeConvert.ToInt32(hall["profit_center_id"]) != 0)
            {
                if (SafeConvert.ToInt32(hall["profit_center_id"]) != 0)
                    return SafeConvert.ToInt32(hall["profit_center_id"]);

                return null;
            }
            return null;
        }

        public static int? DefaultProfitCenter(this DbTill till)
        {
            if (SafeConvert.ToInt32(till["default_profit_center_id"]) != 0)
                return SafeConvert.ToInt32(till["default_profit_center_id"]);

            return null;
        }

        /// <summary>
        /// This is the last source in the profit-center chain, and a null here stops the item from
        /// being built.
        /// </summary>
        public static int? DefaultProfitCenter(this DbShop shop)
        {
            if (SafeConvert.ToInt32(shop["default_profit_center_id"]) != 0)
                return SafeConvert.ToInt32(shop["default_profit_center_id"]);

            return null;
        }

        public static int? BusinessChannel(this DbHall hall)
        {
            if (hall["business_channel"] != null)
                return SafeConvert.ToInt32(hall["business_channel"]);

            return null;
        }

        
        public static int? BusinessChannel(this DbTill till)
        {
            if (till["business_channel"] != null)
                return SafeConvert.ToInt32(till["business_channel"]);

            return null;
        }
    }
}
