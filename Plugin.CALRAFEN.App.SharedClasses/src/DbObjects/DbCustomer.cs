/*
 * Adds a DbCustomer subclass with no extra members, and a format string that builds the name of a
 * per-campaign points-balance column.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    public class DbCustomerEx : DbCustomer
    {
        public DbCustomerEx()
        {

        }
    }

    public class DbCustomerFields
    {
        /// <summary>
        /// Format it with a campaign ID: string.Format with 7 gives "points_balance_7".
        /// </summary>
        public const string POINTS_BALANCE_CAMPAIGN_FIELD_PREFIX = "points_balance_{0}";
    }
}
