/*
 * Format template naming a points-balance field, with {0} taking the campaign.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.Transactions
{
    public class TransCustomerFields
    {
        public const string POINTS_BALANCE_CAMPAIGN_FIELD_PREFIX = "POINTS_BALANCE_CAMPAIGN_FIELD_{0}";
    }
}
