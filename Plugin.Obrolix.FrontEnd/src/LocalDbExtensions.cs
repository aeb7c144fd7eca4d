/*
 * Extension readers that take profit-center ids from hall, till and shop records by column name,
 * converting with SafeConvert.ToInt32. CurrentProfitCenter treats a zero result as unset.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.FrontEnd
{
    internal static class LocalDbExtensions
    {
        internal static int ProfitCenter(this DbHall hall)
        {
            return SafeConvert.ToInt32(hall["profit_center_id"]);
        }

        internal static int DefaultProfitCenter(this DbTill till)
        {
            return SafeConvert.ToInt32(till["default_profit_center_id"]);
        }

        internal static int DefaultProfitCenter(this DbShop shop)
        {
            return SafeConvert.ToInt32(shop["default_profit_center_id"]);
        }
    }
}
